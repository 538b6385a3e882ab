using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DordeVia.Model.Client.PAE
{
    /// <summary>
    /// This command can be used to query for information about the devices and
    /// some devices states.
    /// </summary>
    public class CommandPAEGetTerminalInfo : CommandCallServiceFunction
    {
        /// <summary>
        /// Sends DeviceIdent and PAEClientName to the PEA service, function 1; the reply is read
        /// through GetResponse.
        /// </summary>
        public CommandPAEGetTerminalInfo(string deviceIdent, string paeClientName, EventHandler receiveResponseEventAction = null)
            : base(receiveResponseEventAction)
        {
            // A dynamic JObject lets the JSON property names come straight from the member names
            // set below.
            dynamic data = new JObject();
            data.DeviceIdent = deviceIdent;
            data.PAEClientName = paeClientName;

            this.GenerateData(ServiceName.PEA, 1, JsonConvert.SerializeObject(data));
        }

        public override IServerResponseData GetResponse(object response)
        {
            IServerResponseData serverResponse = null;

            if (response != null)
            {
                JObject data = JObject.FromObject(response);
                CommandCallServiceFunctionResponseData payload = data.ToObject<CommandCallServiceFunctionResponseData>();

                // Yields null when the response has no payload string, and when the response
                // itself is null.
                if (payload != null && !string.IsNullOrEmpty(payload.Payload))
                {
                    serverResponse = JsonConvert.DeserializeObject<CommandPAEGetTerminalInfoData>(payload.Payload);
                }
            }

            return serverResponse;
        }

        /// <summary>
        /// Ignored so serializing the command does not also write the decoded reply.
        /// </summary>
        [JsonIgnore]
        public CommandPAEGetTerminalInfoData CurrentResponsePayload { get => this.CurrentResponse.Payload as CommandPAEGetTerminalInfoData; }
    }
}
