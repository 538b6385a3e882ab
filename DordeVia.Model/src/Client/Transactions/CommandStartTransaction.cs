using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Immutable request body for starting a transaction. Property names, including the lower-case
    /// transInterfaces, are sent as written.
    /// </summary>
    public class StartTransactionRequestData
    {
        /// <summary>
        /// transInterfaces is 7 unless the caller passes another value.
        /// </summary>
        public StartTransactionRequestData(double amount, double amountOther, byte transactionType, ushort transactionTimeout, bool forceOnline, byte transInterfaces = 7)
        {
            Amount = amount;
            AmountOther = amountOther;
            TransactionType = transactionType;
            TransactionTimeout = transactionTimeout;
            ForceOnline = forceOnline;
            this.transInterfaces = transInterfaces;
        }

        public double Amount { get; private set; }
        public double AmountOther { get; private set; }
        public byte TransactionType { get; private set; }
        public ushort TransactionTimeout { get; private set; }
        public bool ForceOnline { get; private set; }
        public Byte transInterfaces { get; private set; }
    }

    /// <summary>
    /// Typed reply shared by all start-transaction commands. Its field names must match the reply
    /// JSON for ToObject to fill them.
    /// </summary>
    public class StartTransactionResponseData : IServerResponseData
    {
        public TransactionResponseType RespType;
        public Byte Attribute;
        public System.Collections.Generic.List<Byte> CardData;
    }

    /// <summary>
    /// For starting any supported transaction type
    /// </summary>
    public class CommandStartTransaction : ClientCommandTargeted
    {
        public CommandStartTransaction() : base() { }

        public CommandStartTransaction(Func<String> getTargetAction, 
            StartTransactionRequestData data,
            Func<string> getTargetIdentifierAction = null,
            EventHandler receiveResponseAction = null,
            EventHandler<ResponseStatus> commandFinishedAction = null 
            ) : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            // Allows three seconds beyond the reader timeout before the client stops waiting. For
            // example, 30 gives 33 seconds, and the ushort maximum of 65535 gives 65538.
            _timeout = new TimeSpan(0, 0, data.TransactionTimeout + 3);
            _attachedContent.Add("Data", data);
        }

        public override IServerResponseData GetResponse(object response)
        {
            IServerResponseData ret = null;
            // A null response gives null. Otherwise the untyped reply is converted through a
            // JObject into StartTransactionResponseData.
            if (response != null)
                ret = JObject.FromObject(response).ToObject<StartTransactionResponseData>();
            return ret;
        }

        [JsonIgnore]
        public StartTransactionResponseData CurrentResponsePayload
        {
            // Null when the stored payload is not a StartTransactionResponseData.
            get { return CurrentResponse.Payload as StartTransactionResponseData; }
        }
    }
}
