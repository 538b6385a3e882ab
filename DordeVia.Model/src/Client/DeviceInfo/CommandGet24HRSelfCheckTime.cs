using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DordeVia.Model.Client.DeviceInfo
{
    /// <summary>
    /// Reads the time of day at which the target terminal runs its 24 hour self check.
    /// </summary>
    public class CommandGet24HRSelfCheckTime : ClientCommandTargeted
    {
        public CommandGet24HRSelfCheckTime() : base()
        {
        }

        public CommandGet24HRSelfCheckTime(Func<string> getTargetAction,
                             Func<string> getTargetIdentifierAction = null,
                             EventHandler receiveResponseAction = null,
                             EventHandler<ResponseStatus> commandFinishedAction = null)
             : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
        }

        /// <summary>
        /// A reply that is not an object gives null.
        /// </summary>
        public override IServerResponseData GetResponse(object response)
        {
            JObject data = response as JObject;
            return data == null ? null : new ServerResponseDataSelfCheckTime(data);
        }

        [JsonIgnore]
        public ServerResponseDataSelfCheckTime CurrentResponsePayload
        {
            get
            {
                return CurrentResponse.Payload as ServerResponseDataSelfCheckTime;
            }
        }
    }
}
