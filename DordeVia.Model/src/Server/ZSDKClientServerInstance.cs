using DordeVia.Model.Client;
using ZalmeRix.Control;
using ZalmeRix.Model.Server;
using System.Collections.Generic;

namespace DordeVia.Model.Server
{
    /// <summary>
    /// Holds a server connector together with the devices reached through it.
    /// </summary>
    public class ZSDKClientServerInstance
    {
        private ZSDKServerConnector connector;
        public List<PeripheralDevice> devices;
    }
}
