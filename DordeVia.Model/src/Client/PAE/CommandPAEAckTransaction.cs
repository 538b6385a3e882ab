using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DordeVia.Model.Client.PAE
{
    /// <summary>
    /// callService command to acknowledge a payment activation transaction
    /// </summary>
    public class CommandPAEAckTransaction : CommandCallServiceFunction
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceIdent">The Device Identifier</param>
        /// <param name="paeClientName">Can be set to null to allow any client on the device.  Set to a configured PAE client name to force the device to have a particular
        /// client configured and enabled for payment activation</param>
        /// <param name="Ack">True/False for callback</param>
        public CommandPAEAckTransaction(string deviceIdent,
                                  string paeClientName,
                                  bool Ack,
                                   EventHandler receiveResponseEventAction = null) : base(receiveResponseEventAction)
        {
            // The request body is built as a JObject and serialized, so a null paeClientName is
            // sent as an explicit JSON null rather than omitted.
            dynamic data = new JObject();
            data.DeviceIdent = deviceIdent;
            data.PAEClientName = paeClientName;
            data.Ack = Ack;
            // Every PAE command targets the same service with function 1; only the body fields
            // differ, so the payload shape decides the operation.
            GenerateData(ServiceName.IDTECHCLIENT_PAE, 1, JsonConvert.SerializeObject(data));
        }

        #endregion

        #region Response

        /// <summary>
        /// Callback to get the parsed data
        /// </summary>
        /// <param name="response">response (serialzed data)</param>
        public override IServerResponseData GetResponse(object response)
        {
            // Stays null when the response is null or carries no payload, so callers get null
            // rather than an empty result.
            IServerResponseData result = null;
            if (response != null)
            {
                var obj = JObject.FromObject(response);

                var callDataResponse = obj.ToObject<CommandCallServiceFunctionResponseData>();
                if (callDataResponse != null && !string.IsNullOrEmpty(callDataResponse.Payload))
                {
                    // The payload is itself a JSON string nested inside the call response, so it
                    // needs a second deserialization into the typed model.
                    result = JsonConvert.DeserializeObject<PAEAckResponseData>(callDataResponse.Payload);
                }
            }

            return result;
        }

        /// <summary>
        /// Http Response in a typized form
        /// </summary>
        [JsonIgnore]
        public new PAEAckResponseData CurrentResponsePayload
        {
            get
            {
                // The as cast yields null when the stored payload is not a PAEAckResponseData,
                // such as when GetResponse returned null.
                return CurrentResponse.Payload as PAEAckResponseData;
            }
        }
        #endregion

        #region Models
        /// <summary>
        /// PAERespCode is nullable so a reply without a code stays distinguishable from a code of
        /// zero.
        /// </summary>
        public class PAEAckResponseData : IServerResponseData
        {
            /// <summary>
            /// PAE Response Code
            /// </summary>
            public uint? PAERespCode { get; set; }
            public bool Ok { get; set; }
            public string ErrorMsg { get; set; }
        }
        #endregion
    }
}
