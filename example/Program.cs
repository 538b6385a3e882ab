// Example caller of the ZSDK client library: connects to a ZSDK server (the first argument, else
// the stand-in's default address), logs in, reads the server information and the devices, and
// runs one swipe transaction on the first device.
using DordeVia.Model;
using DordeVia.Model.Client;
using System;
using System.Threading;
using ZalmeRix.Control;
using ZalmeRix.Model.Client;

string address = args.Length > 0 ? args[0] : "tcp://127.0.0.1:5555";
using var connector = new ZSDKServerConnector(address);

T Run<T>(T command) where T : ClientCommand
{
    var finished = new ManualResetEventSlim();
    command.CommandFinishedHandler += (sender, status) => finished.Set();
    connector.SendCommand(command);
    finished.Wait();
    Console.WriteLine($"{command.CommandName}: {command.Status}");
    return command;
}

var login = Run(new CommandClientLogin());
if (login.Status != ZalmeRix.Model.Server.ResponseStatus.OK)
{
    Console.WriteLine($"Could not log in to the ZSDK server at {address}.");
    return;
}
Console.WriteLine($"Application id: {login.CurrentResponsePayload?.ApplicationUniqueId}");

var info = Run(new CommandServerInformation()).CurrentResponsePayload;
Console.WriteLine($"Server: {info?.ServerName} {info?.ServerVersion} on {info?.ServerOSInfo?.OSName}, time {info?.ServerCurrentTime}");

var devices = Run(new CommandEnumerateDevices()).CurrentResponsePayload?.Devices;
Console.WriteLine($"Devices: {string.Join(", ", devices ?? new System.Collections.Generic.List<string>())}");
if (devices == null || devices.Count == 0) return;

var device = new PeripheralDevice(devices[0], connector);
Console.WriteLine($"{device.ID} firmware: {device.GetFirmwareVersion()}");
Console.WriteLine($"{device.ID} serial number: {device.GetSerialNumber()}");
Console.WriteLine($"{device.ID} device time (UTC): {device.GetDeviceTime():yyyy-MM-dd HH:mm:ss}");

var swiped = new ManualResetEventSlim();
var swipe = device.StartTransactionMSRAsync(30, null, (sender, status) => swiped.Set());
swiped.Wait();
var card = swipe.CurrentResponse?.Status == ZalmeRix.Model.Server.ResponseStatus.OK ? swipe.CurrentResponsePayload : null;
Console.WriteLine($"MSR transaction: {swipe.Status}, card data: {(card == null ? "none" : System.Text.Encoding.ASCII.GetString(card.CardData.ToArray()))}");
