using DordeVia.Model.Client.PAE;
using System.Linq;
using ZalmeRix.Model.Server;

namespace ZSDK.Tests
{
    public class PAETests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public PAETests(StandInFixture standIn)
        {
            _standIn = standIn;
        }

        [Fact]
        public void EnumeratePAEDevicesListsTheTerminals()
        {
            var devices = _standIn.Run(new CommandEnumeratePAEDevices()).CurrentResponsePayload.Devices;

            Assert.Equal(new[] { "NEO2-0001", "NEO2-0002" }, devices.Take(2).Select(d => d.Identifier));
            Assert.Equal("SN00000002", devices[1].SerialNo);
            Assert.Equal("NEO v2.0.2", devices[1].fwVersion);
        }

        [Fact]
        public void ServiceProviderInfoDescribesTheService()
        {
            var info = _standIn.Run(new CommandGetPAEServiceProviderInfo()).CurrentResponsePayload;

            Assert.True(info.IsRunning);
            Assert.Equal("PAEService", info.ServiceName);
        }

        [Fact]
        public void TerminalInfoIsPerDevice()
        {
            var info = _standIn.Run(new CommandPAEGetTerminalInfo("NEO2-0002", "Client")).CurrentResponsePayload;

            Assert.Equal("SN00000002", info.SerialNum);
            Assert.Equal("RT1050 v1.1.2", info.RT1050_FW_Version);
            Assert.Equal("Client", info.ApplicationID);
        }

        [Fact]
        public void ConfigurationSetIsReadBack()
        {
            var set = _standIn.Run(new CommandPAESetConfiguration("NEO2-0001", null, null, emvDisabled: true, sfMaxAmt: 4321, displaySystemScreenDisabled: true, transactionsServerAddr: "https://127.0.0.1/txn"));
            var config = _standIn.Run(new CommandPAEGetCurrentConfig("NEO2-0001", null)).CurrentResponsePayload.paeConfig;
            var other = _standIn.Run(new CommandPAEGetCurrentConfig("NEO2-0002", null)).CurrentResponsePayload.paeConfig;

            Assert.True(set.CurrentResponsePayload.Ok);
            Assert.True(config.EMV_Disabled);
            Assert.Equal(4321, config.SF_MaxAmt);
            Assert.True(config.DisplaySystemScreen_Disabled);
            Assert.Equal("https://127.0.0.1/txn", config.ITSCO_Transaction_URL);
            Assert.False(other.DisplaySystemScreen_Disabled);
        }

        [Fact]
        public void CurrentStatusIsReported()
        {
            var status = _standIn.Run(new CommandPAEGetCurrentStatus("NEO2-0001", null)).CurrentResponsePayload;

            Assert.True(status.Started);
            Assert.False(status.InPayment);
        }

        [Fact]
        public void ProcessedTransactionIsAuthorisedAndBecomesTheLastResponse()
        {
            var processed = _standIn.Run(new CommandPAEProcessTransaction("NEO2-0002", null, 1, "user", "T-1", "EXT-1", 1234, false, "EMV", tokenize: true)).CurrentResponsePayload;
            var last = _standIn.Run(new CommandPAEGetLastTransactionResponse("NEO2-0002", null)).CurrentResponsePayload;

            Assert.Equal("1234", processed.PaymentResponse.AmountAuthorized);
            Assert.Equal("T-1", processed.PaymentResponse.TransactionId);
            Assert.Equal("EXT-1", processed.PaymentResponse.ExternalTransactionId);
            Assert.StartsWith("TKN", processed.PaymentResponse.CardToken);
            Assert.Equal(processed.PaymentResponse.PaymentId, last.PaymentResponse.PaymentId);
        }

        [Fact]
        public void AckTransactionEchoesTheAck()
        {
            var ack = _standIn.Run(new CommandPAEAckTransaction("NEO2-0001", null, true)).CurrentResponsePayload;

            Assert.True(ack.Ok);
            Assert.Equal(0u, ack.PAERespCode);
        }

        [Fact]
        public void DeviceCheckInSucceeds()
        {
            var checkIn = _standIn.Run(new CommandPAEDeviceCheckIn("NEO2-0001", null));

            Assert.Equal(ResponseStatus.OK, checkIn.Status);
        }

        [Fact]
        public void StoredTransactionsAreListedOffline()
        {
            _standIn.Server.HandleConsoleLine("plug NEO2-0077");
            _standIn.Run(new CommandPAESetConfiguration("NEO2-0077", null, null, sfDisabled: false));
            _standIn.Run(new CommandPAEProcessTransaction("NEO2-0077", null, 1, "user", "T-2", null, 500, false, "MSR"));

            var offline = _standIn.Run(new CommandPAEGetOfflineTransactions("NEO2-0077", null)).CurrentResponsePayload;

            Assert.Equal(1, offline.MSRPaymentCount);
            Assert.Equal(0, offline.EMVPaymentCount);
            Assert.Single(offline.MSRPayments);
        }

        [Fact]
        public void EmptyPayloadGivesNoPayload()
        {
            var last = _standIn.Run(new CommandPAEGetLastTransactionResponse("NEO2-0001", null));

            Assert.Equal(ResponseStatus.OK, last.Status);
            Assert.Null(last.CurrentResponsePayload);
        }

        [Fact]
        public void UnknownDeviceFails()
        {
            var status = _standIn.Run(new CommandPAEGetCurrentStatus("NEO2-9999", null));

            Assert.Equal(ResponseStatus.Failed, status.Status);
            Assert.Contains("NEO2-9999", status.CurrentResponse.Error.ErrorMessage);
        }
    }
}
