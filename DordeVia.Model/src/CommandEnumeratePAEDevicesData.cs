using DordeVia.Model.Client;
using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

/// <summary>
/// Maps JSON field names exactly, including the lowercase fwVersion.
/// </summary>
public class CommandEnumeratePAEDevicesData : IServerResponseData
{
    public List<PAEDevice> Devices { get; set; }

    public class PAEDevice
    {
        public String fwVersion { get; set; }
        public String Identifier { get; set; }
        public Boolean IsCompatible { get; set; }
        public Boolean IsConnected { get; set; }
        public Boolean IsOperational { get; set; }
        public String DeviceModel { get; set; }
        public String SerialNo { get; set; }
    }
}

/// <summary>
/// ServiceVersionCode is numeric so it can be compared, and ServiceVersion is the version for
/// display.
/// </summary>
public class CommandGetPAEServiceProviderInfoData : IServerResponseData
{
    public bool IsRunning { get; set; }
    public String ServiceName { get; set; }
    public String ServiceVersion { get; set; }
    public int ServiceVersionCode { get; set; }
}
