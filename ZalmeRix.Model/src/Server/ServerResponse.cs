using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalmeRix.Model.Server
{
    /// <summary>
    /// the central ServerResponse class that encapsulates the basic network response
    /// from the ZSDK server.
    /// </summary>
    public class ServerResponse
    {
        /// <summary>
        /// Set by ClientCommand.ReceivedResponse so that the owning command decides how the raw
        /// payload becomes typed data.
        /// </summary>
        private Func<object, IServerResponseData> _getResponsePayloadHandler;
        private IServerResponseData _payload;
        public void SetResponseDataFunc(Func<object, IServerResponseData> getResponsePayloadAction)
        {
            _getResponsePayloadHandler = getResponsePayloadAction;
        }

        /// <summary>
        /// the constructor of a ServerResponse object
        /// </summary>
        /// <param name="error">base error class that defines the error code and error message</param>
        /// <param name="progress">the progress of a command execution</param>
        /// <param name="responseId">the response id matching the unique request id of the original <see cref="ServerCommand.Id"/></param>
        /// <param name="status">the status of the current response. The server may inform the client the current status of the
        /// progress of the executed command</param>
        /// <param name="warnings">the warning list</param>
        /// <param name="timestamp">timstamp in UTC format in one of the following form:
        /// YYYY-MM-DDTHH:mm:ss.ssZ or YYYY-MM-DDTHH:mm:ss.ss+/-HH:mm</param>
        /// <param name="data">the response data</param>
        public ServerResponse(Error error, Progress progress, int responseId, string status, List<object> warnings, string timestamp, object data)
        {
            Error = error;
            Progress = progress;
            ResponseId = responseId;
            // Any status string that is null or does not match a ResponseStatus name leaves the
            // status as Unknown.
            Status = ResponseStatus.Unknown;
            if (Enum.TryParse<ResponseStatus>(status, out var responseStatus))
            {
                Status = responseStatus;
            }

            Warnings = warnings;
            // The local receive time is stored in place of the server timestamp argument; the
            // Timestamp property is built from this value.
            ReceiveTime = DateTime.UtcNow;
            if (data != null)
            {
                // Primitive values and arrays are kept as they are so that GetResponse can switch
                // on the exact runtime type. Everything else is normalised to a JObject. An int or
                // double payload would go to JObject.FromObject, which throws for primitives.
                if (data.GetType() == typeof(string) || data.GetType() == typeof(bool) || data.GetType() == typeof(JArray) || data.GetType() == typeof(long))
                {
                    _payloadObject = data;
                }
                else
                {
                    // Converting to JObject lets the typed payload classes read named fields with
                    // GetValue.
                    _payloadObject = JObject.FromObject(data);
                }
            }
        }

        /// <summary>
        /// the base error class that defines the error code and error message
        /// </summary>
        public Error Error { get; set; }

        /// <summary>
        /// the progress of a command execution
        /// </summary>
        public Progress Progress { get; set; }

        /// <summary>
        /// the response id matching the unique request id of the original <see cref="ServerCommand.Id"/>
        /// </summary>
        public int ResponseId { get; set; }

        /// <summary>
        /// the status of the current response, the server may inform the client of the current status of the
        /// progress of the executed command
        /// </summary>
        public ResponseStatus Status { get; set; }

        /// <summary>
        /// the additional notice
        /// </summary>
        public List<object> Warnings { get; set; }

        /// <summary>
        /// timstamp in UTC format in one of the following form:
        /// YYYY-MM-DDTHH:mm:ss.ssZ or YYYY-MM-DDTHH:mm:ss.ss+/-HH:mm
        /// </summary>
        public string Timestamp => ReceiveTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// receive time in UTC format
        /// </summary>
        [JsonIgnore]
        public DateTime ReceiveTime { get; private set; }

        /// <summary>
        /// the response payload body
        /// </summary>
        [JsonIgnore]
        public IServerResponseData Payload 
        { 
            get
            {
                // The payload is converted once and cached. If no handler was set it stays null,
                // and conversion is retried on every access.
                if (_payload == null)
                {
                    // A null payload with a handler still reaches the handler; the base
                    // GetResponse would throw on response.GetType() in that case.
                    _payload = _getResponsePayloadHandler?.Invoke(_payloadObject);
                }
                return _payload;
            }
        }

        private object _payloadObject { get; set; }
    }

    /// <summary>
    /// Wrappers that turn the raw payload object into typed IServerResponseData values.
    /// </summary>
    public class ServerReponseDataString : IServerResponseData
    {
        public ServerReponseDataString(string data)
        {
            StringData = data;
        }

        public string StringData { get; private set; }

        public override string ToString()
        {
            return StringData;
        }
    }

    public class ServerResponseDataLong : IServerResponseData
    {
        public ServerResponseDataLong(long data)
        {
            Data = data;
        }

        public long Data { get; private set; }
    }

    public class ServerResponseDataBool : IServerResponseData
    {
        public ServerResponseDataBool(bool data)
        {
            Data = data;
        }

        public bool Data { get; private set; }
    }

    public class ServerResponseDataDateTime : IServerResponseData
    {
        public ServerResponseDataDateTime(JArray data)
        {
            // Each element must be a string holding a decimal byte value from 0 to 255. Otherwise
            // Byte.Parse throws.
            var intArr = data.Select(s => Byte.Parse((string)s));
            // Each byte becomes two hex digits and the digits are joined as BCD, so the bytes must
            // hold decimal digits as nibbles. For example [0x24, 0x01, 0x15, 0x13, 0x05, 0x09]
            // gives "240115130509", which is 2024-01-15 13:05:09 UTC.
            var dateTimeStr = BitConverter.ToString(intArr.ToArray()).Replace("-", string.Empty);
            // The text must be exactly yyMMddHHmmss, so exactly 6 bytes are needed; ParseExact
            // throws on any other length or an invalid date. The reader time is taken to be UTC.
            _time = DateTime.SpecifyKind(DateTime.ParseExact(dateTimeStr, "yyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture), DateTimeKind.Utc);
        }

        public DateTime Time => _time;
        private DateTime _time = DateTime.MinValue;
    }

    public class ServerResponseDataSelfCheckTime : IServerResponseData
    {
        public ServerResponseDataSelfCheckTime(JObject data)
        {
            // A missing key makes GetValue return null, and Value<byte> then throws. Values above
            // 255 also fail.
            _hours = data.GetValue("Hours").Value<byte>();
            _minutes = data.GetValue("Minutes").Value<byte>();
        }

        public Byte Hours => _hours;
        public Byte Minutes => _minutes;

        private Byte _hours = 0;
        private Byte _minutes = 0;
    }

    public class ServerResponseDataDeviceVIDPID : IServerResponseData
    {
        public ServerResponseDataDeviceVIDPID(JObject data)
        {
            // A missing VID or PID key throws, so the "0" field defaults are only seen if the
            // constructor does not finish.
            _vid = data.GetValue("VID").Value<string>();
            _pid = data.GetValue("PID").Value<string>();
        }

        public string VID => _vid;
        public string PID => _pid;

        private string _vid = "0";
        private string _pid = "0";
    }

    public class ServerResponseDataTMSInfo : IServerResponseData
    {
        public ServerResponseDataTMSInfo(JObject data)
        {
            // Every key must be present. A missing key or a count that does not fit in uint
            // throws, and the whole object is then not created.
            _dateTime = data.GetValue("DateTime").ToObject<List<byte>>();
            _readerModelNumber = data.GetValue("ReaderModelNumber").Value<string>();
            _firmwareVersion = data.GetValue("FirmwareVersion").Value<string>();
            _hardwareVersion = data.GetValue("HardwareVersion").Value<string>();
            _serialNumber = data.GetValue("SerialNumber").Value<string>();
            _lastSwipe = data.GetValue("LastSwipe").ToObject<List<byte>>();
            _lifetimeTotalSwipe = data.GetValue("LifetimeTotalSwipe").Value<uint>();
            _lastDip = data.GetValue("LastDip").ToObject<List<byte>>();
            _lifetimeTotalDip = data.GetValue("LifetimeTotalDip").Value<uint>();
            _lastTap = data.GetValue("LastTap").ToObject<List<byte>>();
            _lifetimeTotalTap = data.GetValue("LifetimeTotalTap").Value<uint>();
            _rebootCount = data.GetValue("RebootCount").Value<uint>();
            _readerUptimeSinceLastReboot = data.GetValue("ReaderUptimeSinceLastReboot").Value<uint>();
            _readerLifetimeUptime = data.GetValue("ReaderLifetimeUptime").Value<uint>();
            _tamperStatus = data.GetValue("TamperStatus").Value<string>();
            _insertRemoveICCCardCounter = data.GetValue("InsertRemoveICCCardCounter").ToObject<List<byte>>();
        }

        /// <summary>
        /// The byte-list fields are private and are not exposed decoded.
        /// </summary>
        private List<byte> DateTime => _dateTime;
        public String ReaderModelNumber => _readerModelNumber;
        public String FirmwareVersion => _firmwareVersion;
        public String HardwareVersion => _hardwareVersion;
        public String SerialNumber => _serialNumber;
        private List<byte> LastSwipe => _lastSwipe;
        public uint LifetimeTotalSwipe => _lifetimeTotalSwipe;
        private List<byte> LastDip => _lastDip;
        public uint LifetimeTotalDip => _lifetimeTotalDip;
        private List<byte> LastTap => _lastTap;
        public uint LifetimeTotalTap => _lifetimeTotalTap;
        public uint RebootCount => _rebootCount;
        public uint ReaderUptimeSinceLastReboot => _readerUptimeSinceLastReboot;
        public uint ReaderLifetimeUptime => _readerLifetimeUptime;
        public string TamperStatus => _tamperStatus;
        private List<byte> InsertRemoveICCCardCounter => _insertRemoveICCCardCounter;

        private List<byte> _dateTime = new List<byte>();
        private string _readerModelNumber = "0";
        private string _firmwareVersion = "0";
        private string _hardwareVersion = "0";
        private string _serialNumber = "0";
        private List<byte> _lastSwipe = new List<byte>();
        private uint _lifetimeTotalSwipe;
        private List<byte> _lastDip = new List<byte>();
        private uint _lifetimeTotalDip;
        private List<byte> _lastTap = new List<byte>();
        private uint _lifetimeTotalTap;
        private uint _rebootCount;
        private uint _readerUptimeSinceLastReboot;
        private uint _readerLifetimeUptime;
        private string _tamperStatus = "0";
        private List<byte> _insertRemoveICCCardCounter = new List<byte>();
    }

    public class ServerResponseDataMacAddress : IServerResponseData
    {
        public ServerResponseDataMacAddress(JObject data)
        {
            // Only stored privately; the class exposes no public view of the address.
            _macAddress = data.GetValue("MacAddress").ToObject<List<byte>>();
        }

        private List<byte> MacAddress => _macAddress;

        private List<byte> _macAddress = new List<byte>();
    }

    /// <summary>
    /// defines the server returned error
    /// </summary>
    public class Error
    {
        /// <summary>
        /// the error code defined in server side
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// the error message returned from the server side
        /// </summary>
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// the progress of a command execution defined in the server
    /// </summary>
    public class Progress
    {
        /// <summary>
        /// the command name on the server
        /// </summary>
        public string CommandName { get; set; }

        /// <summary>
        /// the current stage of the command execution
        /// </summary>
        public int ProgressCurrent { get; set; }

        /// <summary>
        /// the entire progress length, progress is defined as ..of... i.e. 2 of 3 which means second out of the total three stages in the command
        /// </summary>
        public int ProgressFull { get; set; }

        /// <summary>
        /// the additional notices returned from the sevrer
        /// </summary>
        public List<object> Stages { get; set; }
    }
}
