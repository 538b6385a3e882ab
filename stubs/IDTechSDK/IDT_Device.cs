// Stand-in for the IDTechSDK reader library (not the real SDK): simulated readers that connect
// and disconnect through the registered callback. It talks to no device and sends nothing to any
// address.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace IDTechSDK
{
    /// <summary>
    /// The connection to one reader.
    /// </summary>
    public class IDTechComm
    {
        public string ident;
        public bool isKB;
        public bool verifyWarning;
        internal IDT_DEVICE_Types type;
        internal DEVICE_INTERFACE_Types connection;

        public DEVICE_INTERFACE_Types getDeviceConnection()
        {
            return connection;
        }
    }

    public class IDT_Device
    {
        /// <summary>
        /// The simulated USB reader, plugged in from the start.
        /// </summary>
        internal static readonly IDTechComm UsbReader = new IDTechComm { ident = "VP3300-USB-0001", type = IDT_DEVICE_Types.IDT_DEVICE_VP3300, connection = DEVICE_INTERFACE_Types.SDK_HID };
        internal static readonly List<IDTechComm> Connections = new List<IDTechComm>();
        /// <summary>
        /// The reader that is telling of its disconnect.
        /// </summary>
        internal static IDTechComm Leaving;
        private static CallBackIP _callback;
        private static string _current = "";

        /// <summary>
        /// The ident of the current device.
        /// </summary>
        public static string _path = "";

        public static IDT_Device SharedController { get; } = new IDT_Device();

        /// <summary>
        /// The last answer given to a callback prompt.
        /// </summary>
        public string LastLCDResponse { get; private set; }

        public static void setCallbackIP(CallBackIP callback, string ip)
        {
            _callback = callback;
        }

        internal static void Raise(IDTechComm comm, DeviceState state, byte[] data = null, IDTTransactionData cardData = null, EMV_Callback emvCallback = null, RETURN_CODE code = RETURN_CODE.DO_SUCCESS)
        {
            _callback?.Invoke(comm.type, state, data, cardData, emvCallback, code, comm.ident);
        }

        public static string SDK_Version()
        {
            return "Stand-in " + typeof(IDT_Device).Assembly.GetName().Version;
        }

        /// <summary>
        /// The stand-in has no USB bus to watch; readers appear through discoverDevice.
        /// </summary>
        public static void startUSBMonitoring()
        {
        }

        public static string currentIdent()
        {
            return _current;
        }

        /// <summary>
        /// Makes the reader with this ident the current device and reports it as SELECTED.
        /// </summary>
        public static bool setDeviceType(string ident)
        {
            var comm = Profile.getComm(ident);
            if (comm == null) return false;
            _current = _path = ident;
            Raise(comm, DeviceState.SELECTED);
            return true;
        }

        /// <summary>
        /// Makes the newest reader of this type and connection the current device.
        /// </summary>
        public static bool setDeviceType(IDT_DEVICE_Types type, DEVICE_INTERFACE_Types connection, DEVICE_PROTOCOL_Types protocol, string ident, int port)
        {
            IDTechComm comm;
            lock (Connections) comm = Connections.LastOrDefault(c => c.type == type && c.connection == connection);
            return comm != null && setDeviceType(comm.ident);
        }

        internal static IDTechComm Connect(IDTechComm comm)
        {
            lock (Connections)
            {
                if (Connections.Any(c => c.ident == comm.ident)) return null;
                Connections.Add(comm);
            }
            if (_current.Length == 0) _current = _path = comm.ident;
            Raise(comm, DeviceState.CONNECTED);
            return comm;
        }

        /// <summary>
        /// Closes a reader. It tells of its disconnect while getComm still knows it, but no longer
        /// among the connections, so a list rebuilt on the event leaves it out.
        /// </summary>
        internal static void Disconnect(IDTechComm comm)
        {
            lock (Connections) Connections.Remove(comm);
            if (_current == comm.ident) _current = _path = "";
            Leaving = comm;
            Raise(comm, DeviceState.DISCONNECTED);
            Leaving = null;
        }

        /// <summary>
        /// Opens a reader of this type on COM port number port; the baud rate 0 is the reader's
        /// default.
        /// </summary>
        public static bool useSerialPort(IDT_DEVICE_Types type, int port, int baud, string name)
        {
            if (port <= 0 || baud < 0) return false;
            string model = type.ToString().Replace("IDT_DEVICE_", "");
            return Connect(new IDTechComm { ident = model + " " + (baud == 0 ? "default baud" : baud + " baud") + " COM" + port, type = type, connection = DEVICE_INTERFACE_Types.SDK_UART }) != null;
        }

        /// <summary>
        /// Opens a reader at an IP address: SOCKET_CONNECTED, then CONNECTED; an address that does
        /// not parse gives SOCKET_FAILED with the reason.
        /// </summary>
        public bool ip_connectToSocket(string ip, bool useTLS, int timeoutSec, IDT_DEVICE_Types type, DEVICE_PROTOCOL_Types protocol, bool keepAlive, int readTimeout, int writeTimeout, int retries, int port)
        {
            var comm = new IDTechComm { ident = ip, type = type, connection = DEVICE_INTERFACE_Types.SDK_IP };
            if (!IPAddress.TryParse(ip, out _))
            {
                Raise(comm, DeviceState.SOCKET_FAILED, Encoding.ASCII.GetBytes("'" + ip + "' is not an IP address"));
                return false;
            }
            comm.ident = (useTLS ? "TLS " : "") + ip;
            Raise(comm, DeviceState.SOCKET_CONNECTED);
            return Connect(comm) != null;
        }

        /// <summary>
        /// Puts the reader at this address into standby; a reader connected there disconnects.
        /// </summary>
        public RETURN_CODE device_enterStandbyMode(string ip)
        {
            if (!IPAddress.TryParse(ip, out _)) return RETURN_CODE.INVALID_PARAMETER;
            IDTechComm comm;
            lock (Connections) comm = Connections.FirstOrDefault(c => c.connection == DEVICE_INTERFACE_Types.SDK_IP && c.ident.EndsWith(ip));
            if (comm != null) Disconnect(comm);
            return RETURN_CODE.DO_SUCCESS;
        }

        /// <summary>
        /// Wakes a reader by its MAC address (12 hex digits) or else by its IP address.
        /// </summary>
        public static RETURN_CODE device_wakeDevice(string mac, string ip)
        {
            if (!string.IsNullOrEmpty(mac))
            {
                return mac.Length == 12 && mac.All(Uri.IsHexDigit) ? RETURN_CODE.DO_SUCCESS : RETURN_CODE.INVALID_PARAMETER;
            }
            return IPAddress.TryParse(ip ?? "", out _) ? RETURN_CODE.DO_SUCCESS : RETURN_CODE.INVALID_PARAMETER;
        }

        /// <summary>
        /// Writes a JSON configuration to the reader; the reader then reports VC_COMPLETE with a
        /// log of what it wrote.
        /// </summary>
        public RETURN_CODE device_sendConfiguration(string json, VC_OPERATION_TYPE operation, bool verify, string ident, bool stopOnError)
        {
            var comm = Profile.getComm(ident ?? "");
            if (comm == null) return RETURN_CODE.NO_DEVICE;
            JObject config;
            try
            {
                config = JObject.Parse(json);
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return RETURN_CODE.INVALID_JSON;
            }
            var log = new StringBuilder("Configuration " + operation + " to " + ident + ":\r\n");
            foreach (var section in config.Properties())
            {
                int count = section.Value is JContainer container ? container.Count : 1;
                log.Append("  " + section.Name + ": " + count + " written\r\n");
            }
            new Thread(() => Raise(comm, DeviceState.VC_COMPLETE, Encoding.UTF8.GetBytes(log.ToString()), code: RETURN_CODE.WRITE_SUCCESS)) { IsBackground = true }.Start();
            return RETURN_CODE.DO_SUCCESS;
        }

        public RETURN_CODE emv_callbackResponseLCD(EMV_LCD_DISPLAY_MODE mode, byte selection, string text)
        {
            LastLCDResponse = mode + " " + selection + " " + text;
            return RETURN_CODE.DO_SUCCESS;
        }
    }

    public static class Profile
    {
        /// <summary>
        /// Connects the readers found: the USB reader, unless it is connected already.
        /// </summary>
        public static void discoverDevice()
        {
            IDT_Device.Connect(IDT_Device.UsbReader);
        }

        public static List<string> getAllConnections()
        {
            lock (IDT_Device.Connections) return IDT_Device.Connections.Select(c => c.ident).ToList();
        }

        public static IDTechComm getComm(string ident)
        {
            lock (IDT_Device.Connections) return IDT_Device.Connections.FirstOrDefault(c => c.ident == ident) ?? (IDT_Device.Leaving?.ident == ident ? IDT_Device.Leaving : null);
        }

        public static IDTechComm getComm(IDT_DEVICE_Types type, DEVICE_INTERFACE_Types connection, string ident)
        {
            var comm = getComm(ident);
            return comm != null && comm.type == type && comm.connection == connection ? comm : null;
        }

        public static void closeDevice(string ident)
        {
            var comm = getComm(ident);
            if (comm != null) IDT_Device.Disconnect(comm);
        }

        public static void closeAllCommConnections()
        {
            foreach (var ident in getAllConnections())
            {
                closeDevice(ident);
            }
        }

        public static string IDT_DEVICE_String(IDT_DEVICE_Types type, DEVICE_INTERFACE_Types connection, string ident, string extra = null)
        {
            return type.ToString().Replace("IDT_DEVICE_", "").Replace("IDT_Device_", "") + " (" + connection + ") " + ident;
        }

        /// <summary>
        /// The reader type of a menu name such as "VP3300"; an unknown name gives IDT_DEVICE_NONE.
        /// </summary>
        public static IDT_DEVICE_Types deviceTypeFromName(string name)
        {
            return Enum.TryParse("IDT_DEVICE_" + name, out IDT_DEVICE_Types type) ? type : IDT_DEVICE_Types.IDT_DEVICE_NONE;
        }
    }
}
