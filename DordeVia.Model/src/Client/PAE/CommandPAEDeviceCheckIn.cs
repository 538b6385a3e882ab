using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DordeVia.Model.Client.PAE
{
    /// <summary>
    /// HttpCommand PAE function for Device Check in
    /// </summary>
    public class CommandPAEDeviceCheckIn : CommandCallServiceFunction
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceIdent">The Device Identifier</param>
        /// <param name="paeClientName">Can be set to null to allow any client on the device.  Set to a configured PAE client name to force the device to have a particular
        /// client configured and enabled for payment activation</param>
        public CommandPAEDeviceCheckIn(
                   string deviceIdent,
                   string paeClientName,                       
                   EventHandler receiveResponseEventAction = null) : base(receiveResponseEventAction)
        {

            // Same body as the current-config command without an Ack field; a null paeClientName
            // is serialized as JSON null.
            dynamic data = new JObject();
            data.DeviceIdent = deviceIdent;
            data.PAEClientName = paeClientName;
            // Uses the same service name and function number as the other PAE commands.
            GenerateData(ServiceName.IDTECHCLIENT_PAE, 1, JsonConvert.SerializeObject(data));

        }

        /// <summary>
        /// Callback to get the parsed data
        /// </summary>
        /// <param name="response">response (serialzed data)</param>
        public override IServerResponseData GetResponse(object response)
        {
            if (response != null)
            {
                var obj = JObject.FromObject(response);

                // The parsed call response is discarded, so this command always yields a null
                // result even when the service replies.
                var callDataResponse = obj.ToObject<CommandCallServiceFunctionResponseData>();
            }
            return null;
        }
    }
}
