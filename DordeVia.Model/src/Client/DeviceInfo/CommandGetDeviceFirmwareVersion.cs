using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using System;

namespace DordeVia.Model.Client.DeviceInfo
{
    /// <summary>
    /// Reads the firmware version of the target terminal. The reply payload is text.
    /// </summary>
    public class CommandGetDeviceFirmwareVersion : ClientCommandTargeted
    {
        public CommandGetDeviceFirmwareVersion() : base()
        {
        }

        public CommandGetDeviceFirmwareVersion(Func<string> getTargetAction,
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
