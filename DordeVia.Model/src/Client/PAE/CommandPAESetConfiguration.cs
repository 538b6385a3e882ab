using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DordeVia.Model.Client.PAE
{
    public class CommandPAESetConfiguration : CommandCallServiceFunction
    {
        public CommandPAESetConfiguration(String deviceIdent, String paeClientName, EventHandler receiveResponseEventAction = null
        , bool? emvDisabled = null
        , bool? nfcDisabled = null
        , bool? msrDisabled = null
        , bool? sfDisabled = null
        , String authorizationServerAddr = null // Authorization (core) server address
        , String transactionsServerAddr = null // Transactions server address
        , int? nonTxnReqTimeout = null // non-transaction requests (login, logout, touch) timeout in seconds
        , int? txnReqTimeout = null // transaction requests (payments) timeout in seconds
        , int? cardCaptureTimeout = null // idle timeout during card reading
        , int? sfMaxAmt = null //Store and Forward max amount
        , int? sfMaxTime = null // Store and Forward max time
        , int? checkinDelay = null // check-in delay between the device checking for updates (seconds)
        , bool? adfLogging = null // Advice File Logging
        , bool? notAcceptedEnabled = null // Sets transaction not accepted log enabled/disabled
        , bool? displaySystemScreenDisabled = null // Sets 'Display System Screen' to enabled/disabled
        , int? posActiveAck = null // Sets the value 'POS Active ACK'
        , int? posActiveAckRepeat = null // Sets the value 'POS Active ACK Repeat'
        , bool? emvFallbackAllowed = null // Sets the value 'EMV Fallback Allowed'
        , bool? fullEmvEnabled= null // Sets the value 'Full EMV Mode Enabled'
        )
          : base(receiveResponseEventAction)
        {
            // Built as a dynamic JObject so only the settings that were given become properties;
            // any argument left null is left out of the JSON, and the terminal keeps its current
            // value for that setting.
            dynamic payload = new JObject();
            payload.DeviceIdent = deviceIdent;
            payload.PAEClientName = paeClientName;
            // Each check tests the nullable argument itself, so a false or 0 that is passed in is
            // still sent, and only an omitted argument is skipped.
            if (emvDisabled != null) payload.EMV_Disabled = emvDisabled;
            if (nfcDisabled != null) payload.NFC_Disabled = nfcDisabled;
            if (msrDisabled != null) payload.MSR_Disabled = msrDisabled;
            if (sfDisabled != null) payload.SF_Disabled = sfDisabled;
            if (authorizationServerAddr != null) payload.ITSCO_Core_URL = authorizationServerAddr;
            if (transactionsServerAddr != null) payload.ITSCO_Transaction_URL = transactionsServerAddr;
            if (nonTxnReqTimeout != null) payload.ITSCO_Req_Timeout = nonTxnReqTimeout;
            if (txnReqTimeout != null) payload.Payment_Req_Timeout = txnReqTimeout;
            if (cardCaptureTimeout != null) payload.CardCaptureTimeout = cardCaptureTimeout;
            if (sfMaxAmt != null) payload.SF_MaxAmt = sfMaxAmt;
            if (sfMaxTime != null) payload.SF_MaxTime = sfMaxTime;
            if (checkinDelay != null) payload.Checkin_Delay = checkinDelay;
            if (adfLogging != null) payload.ADFLogging = adfLogging;
            if (notAcceptedEnabled != null) payload.NotAccepted_Enabled = notAcceptedEnabled;
            // The displaySystemScreenDisabled value is written under the
            // DisplaySystemScreen_Disabled key, the name the configuration is read back under;
            // true and false are sent as given, with no inversion.
            if (displaySystemScreenDisabled != null) payload.DisplaySystemScreen_Disabled = displaySystemScreenDisabled;
            if (posActiveAck != null) payload.POS_ActiveAck = posActiveAck;
            if (posActiveAckRepeat != null) payload.POS_ActiveAck_Repeat = posActiveAckRepeat;
            if (fullEmvEnabled != null) payload.FullEMVMode_Enabled = fullEmvEnabled;
            if (emvFallbackAllowed != null) payload.EMV_FallbackAllowed = emvFallbackAllowed;
           
            // The payload is serialized to a JSON string before it is handed to the service call,
            // so it travels as text inside the request and is not a nested object.
            base.GenerateData(ServiceName.PAE_UpdateConfiguration, 1,
                JsonConvert.SerializeObject((object)payload)
            );
        }

        // Convert a RESP to the values required by command
        public override IServerResponseData GetResponse(object response)
        {
            IServerResponseData outData = null;
            if (response != null)
            {
                // The response comes in as an untyped object, so it is round-tripped through
                // JObject to read it as the common service-function wrapper.
                JObject responseObj = JObject.FromObject(response);
                var wrapped = responseObj.ToObject<CommandCallServiceFunctionResponseData>();
                // A null response, or a wrapper whose Payload is null or empty, gives a null
                // result and not an exception.
                if (wrapped != null && !String.IsNullOrEmpty(wrapped.Payload))
                {
                    outData = JsonConvert.DeserializeObject<CommandPAESetConfigurationData>(wrapped.Payload);
                }
            }
            return outData;
        }

        /// <summary>
        /// Kept out of serialization so this derived view of the response is not written back into
        /// the command's JSON.
        /// </summary>
        [JsonIgnore]
        // Access the Payload
        public CommandPAESetConfigurationData CurrentResponsePayload
        {
            get
            {
                // Returns null when there is no result of this type, for example before a reply
                // has been stored.
                if (CurrentResponse.Payload is CommandPAESetConfigurationData)
                    return CurrentResponse.Payload as CommandPAESetConfigurationData;
                else
                    return null;

            }
        }
    }
}
