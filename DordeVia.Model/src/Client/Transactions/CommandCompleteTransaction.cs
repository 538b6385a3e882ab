using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Tells the terminal how the transaction was authorised, so it can finish it.
    /// </summary>
    public class CommandCompleteTransaction : ClientCommandTargeted
    {
        public CommandCompleteTransaction() : base()
        {
        }

        /// <summary>
        /// Constructor of CommandCompleteTransaction
        /// Constructs a Transaction Workflow command to send to specified terminal
        /// </summary>
        /// <param name="getTargetAction">Delegate return transaction target</param>
        /// <param name="getTargetIdentifierAction">Delegate return transaction target identifier</param>
        /// <param name="receiveResponseAction">Response Event Handler</param>
        /// <param name="commandFinishedAction">Commmand Finish Event Handler</param>
        public CommandCompleteTransaction(Func<string> getTargetAction,
                             bool wentOnline,
                             byte[] authCode,
                             Func<string> getTargetIdentifierAction = null,
                             EventHandler receiveResponseAction = null,
                             EventHandler<ResponseStatus> commandFinishedAction = null)
             : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            _timeout = new TimeSpan(0, 0, 10);

            // dynamic is used so the property names WentOnline and AuthCode become the JSON keys.
            dynamic transactionResult = new JObject();
            transactionResult.WentOnline = wentOnline;
            // A null authCode throws ArgumentNullException. Bytes go out as plain ints, so { 0x30,
            // 0x31 } becomes [48, 49] rather than a base64 string.
            transactionResult.AuthCode = new JArray(authCode.Select(s => (int)s).ToList());

            _attachedContent.Add("Data", transactionResult);
        }

        /// <summary>
        /// Parses the reply with the same shape as the start transaction reply. Null input gives
        /// null.
        /// </summary>
        public override IServerResponseData GetResponse(object response)
        {
            IServerResponseData returnResponse = null;
            if (response != null)
            {
                returnResponse = JObject.FromObject(response).ToObject<StartTransactionResponseData>();
            }

            return returnResponse;
        }

        [JsonIgnore]
        public StartTransactionResponseData CurrentResponsePayload
        {
            get
            {
                return CurrentResponse.Payload as StartTransactionResponseData;
            }
        }
    }
}
