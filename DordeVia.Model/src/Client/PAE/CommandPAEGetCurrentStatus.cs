using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using System;

namespace DordeVia.Model.Client.PAE
{
    public class CommandPAEGetCurrentStatus : CommandCallServiceFunction
    {
        /// <summary>
        /// Builds the request body from the device and client name and queues it as a call to the
        /// PAEGetCurrentStatus service function.
        /// </summary>
        public CommandPAEGetCurrentStatus(string deviceIdent, string paeClientName, EventHandler receiveResponseEventAction = null)
            : base(receiveResponseEventAction)
        {
            dynamic jObject = new Newtonsoft.Json.Linq.JObject();
            jObject.DeviceIdent = deviceIdent;
            jObject.PAEClientName = paeClientName;

            GenerateData(ServiceName.PAEGetCurrentStatus, 1, JsonConvert.SerializeObject(jObject));
        }

        /// <summary>
        /// Returns null when the reply is null or carries an empty payload, so callers must handle
        /// a missing status.
        /// </summary>
        public override IServerResponseData GetResponse(object response)
        {
            IServerResponseData serverResponseData = null;
            if (response != null)
            {
                // The reply is round-tripped through a JObject to map whatever object the
                // transport delivered onto the typed response wrapper.
                var serviceResponseData = Newtonsoft.Json.Linq.JObject.FromObject(response).ToObject<CommandCallServiceFunctionResponseData>();
                if (serviceResponseData != null && !string.IsNullOrEmpty(serviceResponseData.Payload))
                {
                    serverResponseData = JsonConvert.DeserializeObject<CommandPAEGetCurrentStatusData>(serviceResponseData.Payload);
                }
            }
            return serverResponseData;
        }

        [JsonIgnore]
        public CommandPAEGetCurrentStatusData CurrentResponsePayload { get { return CurrentResponse.Payload as CommandPAEGetCurrentStatusData; } }
    }
}
