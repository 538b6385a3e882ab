using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using System;

namespace DordeVia.Model.Client.DeviceInfo
{
    /// <summary>
    /// Reads the RT1050 firmware version of the target terminal. The reply payload is text.
    /// </summary>
    public class CommandGetDeviceRT1050FirmwareVersion : ClientCommandTargeted
    {
        public CommandGetDeviceRT1050FirmwareVersion() : base()
        {
        }

        public CommandGetDeviceRT1050FirmwareVersion(Func<string> getTargetAction,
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
