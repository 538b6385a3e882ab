using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Authenticates the started transaction on the target terminal and parses the reply as
    /// StartTransactionResponseData.
    /// </summary>
    public class CommandAuthenticateTransaction : ClientCommandTargeted
    {
        public CommandAuthenticateTransaction() : base()
        {
        }

        /// <summary>
        /// Constructor of CommandAuthenticateTransaction
        /// Constructs a Transaction Workflow command to send to specified terminal
        /// </summary>
        /// <param name="getTargetAction">Delegate return transaction target</param>
        /// <param name="getTargetIdentifierAction">Delegate return transaction target identifier</param>
        /// <param name="receiveResponseAction">Response Event Handler</param>
        /// <param name="commandFinishedAction">Commmand Finish Event Handler</param>
        public CommandAuthenticateTransaction(Func<string> getTargetAction,
                             Func<string> getTargetIdentifierAction = null,
                             EventHandler receiveResponseAction = null,
                             EventHandler<ResponseStatus> commandFinishedAction = null)
             : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            // Ten second timeout; the parameterless constructor keeps the base default.
            _timeout = new TimeSpan(0, 0, 10);
        }

        /// <summary>
        /// The reply shares StartTransactionResponseData with the start command. Null input gives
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
