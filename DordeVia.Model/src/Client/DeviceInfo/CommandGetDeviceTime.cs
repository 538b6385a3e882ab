using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DordeVia.Model.Client.DeviceInfo
{
    /// <summary>
    /// Reads the clock of the target terminal. The reply is six BCD bytes, yyMMddHHmmss in UTC.
    /// </summary>
    public class CommandGetDeviceTime : ClientCommandTargeted
    {
        public CommandGetDeviceTime() : base()
        {
        }

        public CommandGetDeviceTime(Func<string> getTargetAction,
                             Func<string> getTargetIdentifierAction = null,
                             EventHandler receiveResponseAction = null,
                             EventHandler<ResponseStatus> commandFinishedAction = null)
             : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
        }

        /// <summary>
        /// A reply that is not an array gives null.
        /// </summary>
        public override IServerResponseData GetResponse(object response)
        {
            JArray data = response as JArray;
            return data == null ? null : new ServerResponseDataDateTime(data);
        }

        [JsonIgnore]
        public ServerResponseDataDateTime CurrentResponsePayload
        {
            get
            {
                return CurrentResponse.Payload as ServerResponseDataDateTime;
            }
        }
    }
}
