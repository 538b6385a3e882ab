using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using System;

namespace DordeVia.Model.Client.PAE
{
    public class CommandPAEGetOfflineTransactions : CommandCallServiceFunction
    {
        /// <summary>
        /// Page and payment type are optional filters; when null they are left out of the request
        /// rather than sent as null values.
        /// </summary>
        public CommandPAEGetOfflineTransactions(string deviceIdent, string paeClientName, EventHandler receiveResponseEventAction = null, int? page = null, string paymentType = null)
            : base(receiveResponseEventAction)
        {
            dynamic jObject = new Newtonsoft.Json.Linq.JObject();
            jObject.DeviceIdent = deviceIdent;
            jObject.PAEClientName = paeClientName;
            // Omitting Page entirely lets the service apply its own default paging.
            if (page != null)
            {
                jObject.Page = page;
            }
            if (paymentType != null)
            {
                jObject.PaymentType = paymentType;
            }

            GenerateData(ServiceName.PAEGetOfflineTransactions, 1, JsonConvert.SerializeObject(jObject));
        }

        /// <summary>
        /// Returns null if the reply is null, cannot be mapped, or carries an empty payload; only
        /// then is the payload string parsed as offline transaction data.
        /// </summary>
        public override IServerResponseData GetResponse(object response)
        {
            IServerResponseData serverResponseData = null;
            if (response != null)
            {
                var serviceResponseData = Newtonsoft.Json.Linq.JObject.FromObject(response).ToObject<CommandCallServiceFunctionResponseData>();
                if (serviceResponseData != null && !string.IsNullOrEmpty(serviceResponseData.Payload))
                {
                    serverResponseData = JsonConvert.DeserializeObject<CommandPAEGetOfflineTransactionsData>(serviceResponseData.Payload);
                }
            }
            return serverResponseData;
        }

        [JsonIgnore]
        public CommandPAEGetOfflineTransactionsData CurrentResponsePayload { get { return CurrentResponse.Payload as CommandPAEGetOfflineTransactionsData; } }
    }
}
