using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DordeVia.Model.Client.PAE
{
    /// <summary>
    /// callService command to find out the current payment activation configuration on the device
    /// </summary>
    public class CommandPAEGetCurrentConfig : CommandCallServiceFunction
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceIdent">The Device Identifier</param>
        /// <param name="paeClientName">Can be set to null to allow any client on the device.  Set to a configured PAE client name to force the device to have a particular
        /// client configured and enabled for payment activation</param>
        public CommandPAEGetCurrentConfig(string deviceIdent,
                                          string paeClientName,                                        
                                           EventHandler receiveResponseEventAction = null) : base(receiveResponseEventAction)
        {
            // A null paeClientName goes out as an explicit JSON null in the request body.
            dynamic data = new JObject();
            data.DeviceIdent = deviceIdent;
            data.PAEClientName = paeClientName;
            // Shares service name and function 1 with the other PAE commands; the fields present
            // in the body distinguish this request.
            GenerateData(ServiceName.IDTECHCLIENT_PAE, 1, JsonConvert.SerializeObject(data));
        }

        #region Response

        /// <summary>
        /// Callback to get the parsed data
        /// </summary>
        /// <param name="response">response (serialzed data)</param>
        public override IServerResponseData GetResponse(object response)
        {
            // Remains null for a null response or an empty payload, which callers must handle.
            IServerResponseData result = null;
            if (response != null)
            {
                var obj = JObject.FromObject(response);

                var callDataResponse = obj.ToObject<CommandCallServiceFunctionResponseData>();
                if (callDataResponse != null && !string.IsNullOrEmpty(callDataResponse.Payload))
                {
                    // The payload is a JSON string inside the outer response and is parsed a
                    // second time into the config model.
                    result = JsonConvert.DeserializeObject<CommandPAEGetCurrentConfigData>(callDataResponse.Payload);
                }
            }

            return result;
        }

        /// <summary>
        /// Http Response in a typized form
        /// </summary>
        [JsonIgnore]
        public new CommandPAEGetCurrentConfigData CurrentResponsePayload
        {
            get
            {
                // Returns null rather than throwing when the stored payload is absent or of
                // another type.
                return CurrentResponse.Payload as CommandPAEGetCurrentConfigData;
            }
        }
        #endregion

    }
}
