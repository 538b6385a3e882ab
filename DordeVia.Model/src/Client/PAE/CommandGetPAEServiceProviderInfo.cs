using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DordeVia.Model.Client.PAE {
    public class CommandGetPAEServiceProviderInfo : CommandCallServiceFunction {
        /// <summary>
        /// Call service function type to enumerate supported PAE devices
        /// </summary>
        /// <param name="receiveResponseEventAction"></param>
        public CommandGetPAEServiceProviderInfo(EventHandler receiveResponseEventAction = null)
        : base(receiveResponseEventAction)
        {
            // No arguments are passed, so the service call carries no parameters.
            GenerateData(ServiceName.PAEService, CommandCallServiceFunctionType.EnumeratePAEDevices, null);
        }

        public override ZalmeRix.Model.Server.IServerResponseData GetResponse(object response) {
            ZalmeRix.Model.Server.IServerResponseData ret = null;
            if (response != null) {
                // The reply arrives wrapped. Its Payload is a JSON string that needs a second
                // deserialization.
                var res = JObject.FromObject(response).ToObject<CommandCallServiceFunctionResponseData>();
                // A null wrapper or an empty payload string leaves the result null. Only a
                // non-empty string is parsed into CommandGetPAEServiceProviderInfoData.
                if (res != null && !String.IsNullOrEmpty(res.Payload))
                    ret = JsonConvert.DeserializeObject<CommandGetPAEServiceProviderInfoData>(res.Payload);
            }
            return ret;
        }

        [JsonIgnore]
        public CommandGetPAEServiceProviderInfoData CurrentResponsePayload {
            // Null when the stored payload is not a CommandGetPAEServiceProviderInfoData.
            get { return this.CurrentResponse.Payload as CommandGetPAEServiceProviderInfoData; }
        }
    }
}
