using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace DordeVia.Model.Client
{
    public class CommandEnumerateDevices : ClientCommand
    {
        public CommandEnumerateDevices(EventHandler receiveResponseEventAction = null) : base(receiveResponseEventAction) { }

        /// <summary>
        /// A payload that is not a JObject gives null instead of an exception.
        /// </summary>
        public override IServerResponseData GetResponse(object response)
        {
            JObject jobject = response as JObject;

            IServerResponseData data = null;

            if (jobject != null)
            {
                data = jobject.ToObject<EnumerateDevicesResponseData>();
            }

            return data;
        }

        /// <summary>
        /// Excluded from JSON so the command's own serialization does not include the response.
        /// </summary>
        [JsonIgnore]
        public EnumerateDevicesResponseData CurrentResponsePayload
        {
            get
            {
                // Null while no response has arrived or when the payload has another type.
                return CurrentResponse?.Payload as EnumerateDevicesResponseData;
            }
        }
    }

    public class EnumerateDevicesResponseData : IServerResponseData
    {
        public List<string> Devices { get; set; }
    }
}
