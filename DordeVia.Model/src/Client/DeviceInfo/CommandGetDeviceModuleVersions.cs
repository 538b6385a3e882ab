using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using System;

namespace DordeVia.Model.Client.DeviceInfo
{
    /// <summary>
    /// Reads the module versions of the target terminal. The reply payload is text.
    /// </summary>
    public class CommandGetDeviceModuleVersions : ClientCommandTargeted
    {
        public CommandGetDeviceModuleVersions() : base()
        {
        }

        public CommandGetDeviceModuleVersions(Func<string> getTargetAction,
                             Func<string> getTargetIdentifierAction = null,
                             EventHandler receiveResponseAction = null,
                             EventHandler<ResponseStatus> commandFinishedAction = null)
             : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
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
