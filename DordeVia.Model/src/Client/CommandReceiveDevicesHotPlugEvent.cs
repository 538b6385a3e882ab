using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DordeVia.Model.Client
{
    /// <summary>
    /// Listener for device plug and unplug events. Each reply carries the changed device, its new
    /// state and the full current device list.
    /// </summary>
    public class CommandReceiveDevicesHotPlugEvent : ClientCommand
    {
        public CommandReceiveDevicesHotPlugEvent(EventHandler receiveResponseEventAction = null)
            : base(receiveResponseEventAction)
        {
            // TimeSpan.MaxValue means the command never times out while it waits for events.
            _timeout = TimeSpan.MaxValue;
        }

        public override IServerResponseData GetResponse(object response)
        {
            IServerResponseData returnResponse = null;
            if (response != null)
            {
                returnResponse = JObject.FromObject(response).ToObject<DeviceHotPlugData>();
            }

            return returnResponse;
        }

        [JsonIgnore]
        public DeviceHotPlugData CurrentResponsePayload
        {
            get
            {
                return CurrentResponse.Payload as DeviceHotPlugData;
            }
        }
    }

    public class DeviceHotPlugData : IServerResponseData
    {
        public System.Collections.Generic.List<string> CurrentDeviceList { get; set; }

        public string DeviceId { get; set; }

        public bool IsConnected { get; set; }
    }
}
