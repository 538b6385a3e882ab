using DordeVia.Model;
using DordeVia.Model.Client;
using DordeVia.Model.Client.Transactions;
using NetMQ;
using NetMQ.Sockets;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Threading;
using ZalmeRix.Control;
using ZalmeRix.Model;
using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;

namespace ZSDK.Tests
{
    public class ClientTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public ClientTests(StandInFixture standIn)
        {
            _standIn = standIn;
        }

        private PeripheralDevice FirstDevice()
        {
            var devices = _standIn.Run(new CommandEnumerateDevices()).CurrentResponsePayload.Devices;
            return new PeripheralDevice(devices[0], _standIn.Connector);
        }

        private static T Finish<T>(Func<EventHandler<ResponseStatus>, T> start) where T : ClientCommand
        {
            var finished = new ManualResetEventSlim();
            var command = start((sender, status) => finished.Set());
            Assert.True(finished.Wait(TimeSpan.FromSeconds(10)));
            return command;
        }

        [Fact]
        public void LoginGivesAnApplicationId()
        {
            var login = _standIn.Run(new CommandClientLogin());

            Assert.Equal(ResponseStatus.OK, login.Status);
            Assert.True(Guid.TryParse(login.CurrentResponsePayload.ApplicationUniqueId, out _));

            TestApplicationInfo.Use("2.1.3");
            try
            {
                var shortVersion = _standIn.Run(new CommandClientLogin());
                Assert.Equal(ResponseStatus.OK, shortVersion.Status);
                Assert.Equal(300u, ((LoginData)shortVersion.GetAttachedContent()["Data"]).ApplicationVersionCode);
            }
            finally
            {
                TestApplicationInfo.Use(null);
            }
        }

        private sealed class TestApplicationInfo : ApplicationInfo
        {
            public static void Use(string version)
            {
                Instance = version == null ? null : new TestApplicationInfo { _version = version, _applicationName = "Tests" };
            }
        }

        [Fact]
        public void ServerInformationDescribesTheServerMachine()
        {
            var info = _standIn.Run(new CommandServerInformation()).CurrentResponsePayload;

            Assert.Equal(Environment.MachineName, info.ServerHardwareInfo.DeviceId);
            Assert.Equal(1, info.ProtocolVersion);
            Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d\.\d{3}Z$", info.ServerStartTime);
        }

        [Fact]
        public void EnumeratedDeviceCachesSerialNumberAndFirmwareVersion()
        {
            var device = FirstDevice();

            Assert.Equal("NEO2-0001", device.ID);
            Assert.True(SpinWait.SpinUntil(() => device.SerialNumber == "SN00000001" && device.FirmwareVersion == "NEO v2.0.1", 5000));
        }

        [Fact]
        public void HotPlugEventsArriveForEachPlugAndUnplug()
        {
            var events = new System.Collections.Concurrent.BlockingCollection<DeviceHotPlugData>();
            string firmware = null;
            CommandReceiveDevicesHotPlugEvent listener = null;
            listener = new CommandReceiveDevicesHotPlugEvent((sender, e) =>
            {
                var data = listener.CurrentResponsePayload;
                if (data.IsConnected) firmware = new PeripheralDevice(data.DeviceId, _standIn.Connector).GetFirmwareVersion();
                events.Add(data);
            });
            _standIn.Connector.SendCommand(listener);
            Thread.Sleep(300);

            _standIn.Server.HandleConsoleLine("plug NEO2-0042");
            Assert.True(events.TryTake(out var plugged, 5000));
            _standIn.Server.HandleConsoleLine("unplug NEO2-0042");
            Assert.True(events.TryTake(out var unplugged, 5000));

            Assert.True(plugged.IsConnected);
            Assert.StartsWith("NEO v2.0.", firmware);
            Assert.Contains("NEO2-0042", plugged.CurrentDeviceList);
            Assert.False(unplugged.IsConnected);
            Assert.DoesNotContain("NEO2-0042", unplugged.CurrentDeviceList);
            Assert.Equal(ResponseStatus.Executing, listener.Status);
            Assert.False(listener.IsTimeout);
        }

        [Fact]
        public void DeviceInformationIsReadThroughTheDevice()
        {
            var device = FirstDevice();

            Assert.Equal("NEO v2.0.1", device.GetFirmwareVersion());
            Assert.Equal("RT1050 v1.1.1", device.GetRT1050FirmwareVersion());
            Assert.Equal("SN00000001", device.GetSerialNumber());
            Assert.Equal("K81 v1.0.1; NFC v3.2.1", device.GetModuleVersions());
            Assert.Equal("BL v1.1", device.GetBootLoaderVersion());
            Assert.Equal("HW Rev A, NEO2-0001", device.GetHardwareInformation());
            Assert.Equal("00:1C:7A:00:00:01", device.GetEthernetMacAdressCommand());
            Assert.InRange(device.GetDeviceTime(), DateTime.UtcNow.AddSeconds(-5), DateTime.UtcNow.AddSeconds(1));
            var selfCheck = device.Get24HRSelfCheckTime();
            Assert.Equal(3, selfCheck.Hours);
            Assert.Equal(30, selfCheck.Minutes);
        }

        [Fact]
        public void TMSInfoAndMacAddressAreReadFromByteArrays()
        {
            var tms = new ServerResponseDataTMSInfo(JObject.Parse(@"{ DateTime: [36, 1, 21], ReaderModelNumber: 'NEO2', FirmwareVersion: 'NEO v2.0.1',
                HardwareVersion: 'A', SerialNumber: 'SN00000001', LastSwipe: [36, 1, 20], LifetimeTotalSwipe: 12, LastDip: [], LifetimeTotalDip: 0,
                LastTap: [], LifetimeTotalTap: 0, RebootCount: 3, ReaderUptimeSinceLastReboot: 60, ReaderLifetimeUptime: 600, TamperStatus: 'None',
                InsertRemoveICCCardCounter: [0, 2] }"));
            new ServerResponseDataMacAddress(JObject.Parse("{ MacAddress: [0, 28, 122, 0, 0, 1] }"));

            Assert.Equal("SN00000001", tms.SerialNumber);
            Assert.Equal(12u, tms.LifetimeTotalSwipe);
        }

        [Fact]
        public void RemoteKeyInjectionSucceeds()
        {
            FirstDevice().PkiRKI();
        }

        [Fact]
        public void TransactionCardDataFollowsTheRequest()
        {
            var device = FirstDevice();

            var start = Finish(done => device.StartTransactionAsync(new StartTransactionRequestData(12.34, 0, 0x00, 30, true), null, done));
            var emv = Finish(done => device.CommandStartEMVTransactionAsync(new TransactionEMVDataRequest(5, 1, 0x20, 30, false), null, done));
            var swipe = Finish(done => device.StartTransactionMSRAsync(30, null, done));

            Assert.StartsWith("9F0206000000001234", Convert.ToHexString(start.CurrentResponsePayload.CardData.ToArray()));
            Assert.Equal(1, start.CurrentResponsePayload.Attribute);
            Assert.StartsWith("9F02060000000005009F03060000000001009C0120", Convert.ToHexString(emv.CurrentResponsePayload.CardData.ToArray()));
            Assert.StartsWith(";4761739001010001=", System.Text.Encoding.ASCII.GetString(swipe.CurrentResponsePayload.CardData.ToArray()));
        }

        [Fact]
        public void TransactionIsAuthenticatedCompletedAndReported()
        {
            var device = FirstDevice();
            Finish(done => device.StartTransactionAsync(new StartTransactionRequestData(7, 0, 0x00, 30, false), null, done));

            var received = new ManualResetEventSlim();
            var finished = new ManualResetEventSlim();
            var authenticated = device.AuthenticateTransaction((sender, e) => received.Set(), (sender, status) => finished.Set());
            Assert.True(received.Wait(5000) && finished.Wait(5000));
            var completed = Finish(done => device.CompleteTransactionAsync(true, new byte[] { 0x30, 0x30 }, null, done));
            var display = _standIn.Run(new CommandDisplayOnlineAuth(device.GetID, 0x05, new byte[] { 0x30, 0x30 }, new byte[] { 0x26, 0x12, 0x18 }, new byte[] { 0x10, 0x00, 0x00 }));
            var result = _standIn.Run(new CommandRetrieveTransactionResult(device.GetID, new byte[] { 0x9F, 0x02, 0x8A }));
            var cancel = Finish(done => device.CancelTransactionAsync(true, null, done));

            Assert.StartsWith("9F0206000000000700", Convert.ToHexString(authenticated.CurrentResponsePayload.CardData.ToArray()));
            Assert.EndsWith("8A023030", Convert.ToHexString(completed.CurrentResponsePayload.CardData.ToArray()));
            Assert.Equal(1, completed.CurrentResponsePayload.Attribute);
            Assert.Equal(5, display.CurrentResponsePayload.Data);
            Assert.Equal("9F02060000000007008A023030", result.CurrentResponse.Payload.ToString());
            Assert.Equal(ResponseStatus.OK, cancel.Status);
        }

        [Fact]
        public void TransactionSettingsAreKeptPerDevice()
        {
            var device = FirstDevice();

            device.SetAutoAuthenticate(true);
            device.SetAllowFallback(true);
            _standIn.Run(new CommandSetAutoComplete(device.GetID, true));
            var autoComplete = _standIn.Run(new CommandGetAutoComplete(device.GetID, false));

            Assert.True(device.GetAutoAuthenticate());
            Assert.True(autoComplete.CurrentResponsePayload.Data);
            device.SetAutoAuthenticate(false);
            Assert.False(device.GetAutoAuthenticate());
            Assert.Throws<ZSDKNoimplementationException>(() => new CommandGetAllowFallback(device.GetID));
        }

        [Fact]
        public void RawCommandsAreSentByPresetOrByBytes()
        {
            var device = FirstDevice();

            var preset = Finish(done => device.MiscSendDataCommand(MiscCommand.UMFGStopSecureTask, null, null, done));
            var raw = Finish(done => device.MiscSendDataCommand(0x60, 0x01, new[] { 0xAA, 0xBB }, null, done));

            Assert.Equal(new[] { 0x90, 0x07, 0x01 }, preset.CurrentResponsePayload.ResponseFrames.Single().Data);
            Assert.Equal(new[] { 0x60, 0x01, 0xAA, 0xBB }, raw.CurrentResponsePayload.ResponseFrames.Single().Data);
        }

        [Fact]
        public void CancelCommandCancelsARunningCommand()
        {
            var device = FirstDevice();
            var swipe = device.StartTransactionMSRAsync(30, null, null);

            var cancel = _standIn.Run(new CommandCancelCommand(swipe.Id));

            Assert.Equal(ResponseStatus.OK, cancel.Status);
            Assert.True(SpinWait.SpinUntil(() => swipe.Status == ResponseStatus.Canceled, 5000));
        }

        [Fact]
        public void CommandWithoutReplyTimesOutAndFinishes()
        {
            using var connector = new ZSDKServerConnector("tcp://127.0.0.1:" + StandInFixture.FreePort());
            var finished = new ManualResetEventSlim();
            var command = new CommandServerInformation();
            command.CommandFinishedHandler += (sender, status) => finished.Set();
            command.setTimeout(1);

            connector.SendCommand(command);

            Assert.True(finished.Wait(5000));
            Assert.Equal(ResponseStatus.Timeout, command.Status);
        }

        [Fact]
        public void SynchronousCallOnUnknownDeviceThrowsWithTheServerError()
        {
            var device = new PeripheralDevice("NEO2-9999", _standIn.Connector);

            var error = Assert.Throws<ZSDKProcessException>(() => device.GetFirmwareVersion());

            Assert.Equal(ResponseStatus.Failed, error.Response.Status);
            Assert.Contains("NEO2-9999", error.Response.Error.ErrorMessage);
        }

        [Fact]
        public void ServerCommandIsAnsweredWithAClientResponse()
        {
            string address = "tcp://127.0.0.1:" + StandInFixture.FreePort();
            using var server = new RouterSocket(address);
            using var connector = new ZSDKServerConnector(address);
            connector.SendCommand(new CommandServerInformation());
            var request = server.ReceiveMultipartMessage();

            var serverCommand = new JObject { ["Id"] = 7, ["ServerCommandName"] = "Restart", ["Timestamp"] = DateTime.UtcNow, ["Data"] = null };
            server.SendMoreFrame(request[0].ToByteArray()).SendFrame(serverCommand.ToString());
            Assert.True(server.TryReceiveMultipartMessage(TimeSpan.FromSeconds(5), ref request));

            var answer = JObject.Parse(request[1].ConvertToString());
            Assert.Equal(7, (int)answer["ServerResponseId"]);
            Assert.Equal("Unsupported", (string)answer["Status"]);
        }

        [Fact]
        public void ErrorCodeHelpersSplitTheIDGAndWindowsRanges()
        {
            Assert.True(ZSDKErrorCodeHelpers.IsIDGErrorCode((ZSDKErrorCode)0x10105));
            Assert.Equal((IDGStatusCode)0x05, ZSDKErrorCodeHelpers.ConvertZSDKErrorCodeToIDGErrorCode((ZSDKErrorCode)0x10105));
            Assert.True(ZSDKErrorCodeHelpers.IsWindowsErrorCode((ZSDKErrorCode)0x1_00000005));
            Assert.Equal(5u, ZSDKErrorCodeHelpers.ConvertZSDKErrorCodeToUInt32((ZSDKErrorCode)0x1_00000005));
            Assert.Throws<InvalidCastException>(() => ZSDKErrorCodeHelpers.ConvertZSDKErrorCodeToIDGErrorCode((ZSDKErrorCode)0x1_00000005));
            Assert.Throws<InvalidCastException>(() => ZSDKErrorCodeHelpers.ConvertZSDKErrorCodeToUInt32((ZSDKErrorCode)0x10105));
        }
    }
}
