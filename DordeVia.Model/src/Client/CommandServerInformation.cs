using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DordeVia.Model.Client
{
    public class CommandServerInformation : ClientCommand
    {
        public CommandServerInformation(EventHandler receiveResponseEventAction = null)
            : base(receiveResponseEventAction)
        {

        }

        /// <summary>
        /// Only a JObject reply is parsed; a reply of any other type, including null, yields null
        /// rather than an exception.
        /// </summary>
        public override IServerResponseData GetResponse(object response)
        {
            JObject jobj = response as JObject;
            IServerResponseData returnResponse = null;
            if (jobj != null)
            {
                returnResponse = jobj.ToObject<ServerInformationResponseData>();
            }

            return returnResponse;
        }

        [JsonIgnore]
        public ServerInformationResponseData CurrentResponsePayload
        {
            get
            {
                return CurrentResponse.Payload as ServerInformationResponseData;
            }
        }
    }

    public class ServerInformationResponseData : IServerResponseData
    {
        public class ServerOperatingSystemInfo
        {
            public string OSName { get; set; }
            public string OSVersion { get; set; }
            public string Architecture { get; set; }
        }
        public class ServerHardwareInformation
        {
            public string Model { get; set; }
            public string DeviceId { get; set; }
        }

        /// <summary>
        /// The numeric fields are nullable so a reply without them parses as null instead of 0.
        /// </summary>
        public int? ProtocolVersion { get; set; }
        public string ServerCurrentTime { get; set; }
        public ServerHardwareInformation ServerHardwareInfo { get; set; }
        public string ServerMode { get; set; }
        public string ServerName { get; set; }
        public ServerOperatingSystemInfo ServerOSInfo { get; set; }
        public string ServerStartTime { get; set; }
        public string ServerVersion { get; set; }
        public int? ServerVersionCode { get; set; }
    }
}
