using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;


namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Sends the online authorisation outcome for the terminal to display.
    /// </summary>
    public class CommandDisplayOnlineAuth : ClientCommandTargeted
    {
        public CommandDisplayOnlineAuth() : base()
        {
        }

        /// <summary>
        /// Constructor of CommandDisplayOnlineAuth
        /// Constructs a Transaction Workflow command to send to specified terminal
        /// </summary>
        /// <param name="getTargetAction">Delegate return transaction target</param>
        /// <param name="getTargetIdentifierAction">Delegate return transaction target identifier</param>
        /// <param name="receiveResponseAction">Response Event Handler</param>
        /// <param name="commandFinishedAction">Commmand Finish Event Handler</param>
        public CommandDisplayOnlineAuth(Func<string> getTargetAction,
                             byte statusCode,
                             byte[] onlineAuthCode,
                             byte[] transactionDate,
                             byte[] transactionTime,
                             Func<string> getTargetIdentifierAction = null,
                             EventHandler receiveResponseAction = null,
                             EventHandler<ResponseStatus> commandFinishedAction = null)
             : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            _timeout = new TimeSpan(0, 0, 10);

            // The payload keys are the dynamic property names. Every byte array is sent as an int
            // list, for example { 0x24, 0x01 } becomes [36, 1], and each array must be non-null or
            // Select throws.
            dynamic transactionResult = new JObject();
            // The status byte is widened to int so it serializes as a number.
            transactionResult.StatusCode = (int)statusCode;
            transactionResult.OnlineAuthCode = new JArray(onlineAuthCode.Select(s => (int)s).ToList());
            transactionResult.TransactionDate = new JArray(transactionDate.Select(s => (int)s).ToList());
            transactionResult.TransactionTime = new JArray(transactionTime.Select(s => (int)s).ToList());

            _attachedContent.Add("Data", transactionResult);
        }

        [JsonIgnore]
        public ServerResponseDataLong CurrentResponsePayload
        {
            get
            {
                return CurrentResponse.Payload as ServerResponseDataLong;
            }
        }

    }
}
