using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using System;

namespace DordeVia.Model.Client.PAE
{
    /// <summary>
    /// Reuses the transaction result type of CommandPAEProcessTransaction, so the last stored
    /// result parses the same way as a live transaction reply.
    /// </summary>
    public class CommandPAEGetLastTransactionResponse : CommandCallServiceFunction
    {
        public CommandPAEGetLastTransactionResponse(string deviceIdent, string paeClientName, EventHandler receiveResponseEventAction = null)
            : base(receiveResponseEventAction)
        {
            dynamic jObject = new Newtonsoft.Json.Linq.JObject();
            jObject.DeviceIdent = deviceIdent;
            jObject.PAEClientName = paeClientName;

            GenerateData(ServiceName.PAEGetLastTransactionResponse, 1, JsonConvert.SerializeObject(jObject));
        }

        /// <summary>
        /// Yields null for a null reply or an empty payload; the payload is a JSON string parsed as
        /// a second step.
        /// </summary>
        public override IServerResponseData GetResponse(object response)
        {
            IServerResponseData serverResponseData = null;
            if (response != null)
            {
                var serviceResponseData = Newtonsoft.Json.Linq.JObject.FromObject(response).ToObject<CommandCallServiceFunctionResponseData>();
                if (serviceResponseData != null && !string.IsNullOrEmpty(serviceResponseData.Payload))
                {
                    // Any change to PAETransactionResponseData's shape also changes how this reply
                    // is read.
                    serverResponseData = JsonConvert.DeserializeObject<CommandPAEProcessTransaction.PAETransactionResponseData>(serviceResponseData.Payload);
                }
            }
            return serverResponseData;
        }

        [JsonIgnore]
        public CommandPAEProcessTransaction.PAETransactionResponseData CurrentResponsePayload { get { return CurrentResponse.Payload as CommandPAEProcessTransaction.PAETransactionResponseData; } }
    }
}
