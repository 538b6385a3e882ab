using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Immutable request body for a chip transaction. Its public property names are serialized as
    /// the field names sent to the reader.
    /// </summary>
    public class TransactionEMVDataRequest
    {
        public TransactionEMVDataRequest(double amount, double amountOther, byte transactionType, ushort transactionTimeout, bool forceOnline)
        {
            Amount = amount;
            AmountOther = amountOther;
            TransactionType = transactionType;
            TransactionTimeout = transactionTimeout;
            ForceOnline = forceOnline;
        }

        public double Amount { get; private set; }
        public double AmountOther { get; private set; }
        public byte TransactionType { get; private set; }
        public ushort TransactionTimeout { get; private set; }
        public bool ForceOnline { get; private set; }
    }

    /// <summary>
    /// Starts a chip transaction. The reply is read as StartTransactionResponseData, the same type
    /// used by the other start commands.
    /// </summary>
    public class CommandStartEMVTransaction : ClientCommandTargeted
    {
        public CommandStartEMVTransaction() : base() { }
        public CommandStartEMVTransaction(Func<String> getTargetAction, TransactionEMVDataRequest data,
            Func<string> getTargetIdentifierAction = null,
            EventHandler receiveResponseAction = null,
            EventHandler<ResponseStatus> commandFinishedAction = null) : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            // The client waits three seconds longer than the reader's own timeout, so a
            // reader-side timeout can still be reported. For example, 60 gives 63 seconds.
            _timeout = new TimeSpan(0, 0, data.TransactionTimeout + 3);
            _attachedContent.Add("Data", data);
        }

        public override IServerResponseData GetResponse(object response)
        {
            IServerResponseData ret = null;

            // A null response gives null. Otherwise the reply is reshaped through a JObject into
            // the typed result.
            if (response != null)
                ret = JObject.FromObject(response).ToObject<StartTransactionResponseData>();

            return ret;
        }

        [JsonIgnore]
        public StartTransactionResponseData CurrentResponsePayload
        {
            get { return CurrentResponse.Payload as StartTransactionResponseData; }
        }
    }
}
