using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using System;

namespace DordeVia.Model.Client
{
    public class CommandUmfgSecureTaskControl : ClientCommandTargeted
    {
        public CommandUmfgSecureTaskControl(Func<string> getTargetAction,
                             bool enable,
                             Func<string> getTargetIdentifierAction = null,
                             EventHandler receiveResponseAction = null,
                             EventHandler<ResponseStatus> commandFinishedAction = null)
             : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            // The server reads the flag under the lowercase key "enabled"; true starts the secure
            // task and false stops it.
            _attachedContent.Add("enabled", enable);
        }

        [JsonIgnore]
        public ServerReponseDataString CurrentResponsePayload
        {
            get
            {
                return CurrentResponse.Payload as ServerReponseDataString;
            }
        }
    }
}
