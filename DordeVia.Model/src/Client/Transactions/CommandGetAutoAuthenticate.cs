using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using System;

namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Reads whether automatic authentication is on; the reply payload is a boolean wrapper.
    /// </summary>
    public class CommandGetAutoAuthenticate : ClientCommandTargeted
    {
        public CommandGetAutoAuthenticate() : base()
        {
        }

        public CommandGetAutoAuthenticate(Func<string> getTargetAction,
                             Func<string> getTargetIdentifierAction = null,
                             EventHandler receiveResponseAction = null,
                             EventHandler<ResponseStatus> commandFinishedAction = null)
             : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {

        }

        [JsonIgnore]
        public ServerResponseDataBool CurrentResponsePayload
        {
            get
            {
                // Returns null when the payload is not a ServerResponseDataBool.
                return CurrentResponse.Payload as ServerResponseDataBool;
            }
        }
    }
}
