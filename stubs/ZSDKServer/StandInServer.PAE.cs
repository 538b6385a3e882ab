// Stand-in for the ZSDK server's PAE service (not the real service): the service functions of
// CallServiceFunction, answered from the simulated terminals.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace ZSDKServer
{
    public partial class StandInServer
    {
        /// <summary>
        /// Runs the named function; its reply Data holds the result as a JSON string in Payload.
        /// </summary>
        private bool CallServiceFunction(Request request)
        {
            string function = (string)request.Data["FunctionName"];
            string text = (string)request.Data["FunctionParams"];
            var parameters = string.IsNullOrEmpty(text) ? new JObject() : JObject.Parse(text);
            if (function == "EnumeratePAEDevices")
            {
                return Payload(request, new JObject { ["Devices"] = new JArray(Terminals().Select(PaeDevice)) });
            }
            if (function == "GetPAEServiceProviderInfo")
            {
                return Payload(request, new JObject { ["IsRunning"] = true, ["ServiceName"] = "PAEService", ["ServiceVersion"] = "1.0.0", ["ServiceVersionCode"] = 100 });
            }
            string deviceId = (string)parameters["DeviceIdent"];
            var terminal = Terminals().FirstOrDefault(t => t.Id == deviceId);
            if (terminal == null)
            {
                Reply(request, "Failed", null, 0x10002, $"Unknown device {deviceId}");
                return false;
            }
            switch (function)
            {
                case "PAEGetTerminalInfo":
                    return Payload(request, new JObject
                    {
                        ["IsRegistered"] = true, ["PAE_Version"] = "1.0." + terminal.Index, ["AppLoader_Version"] = terminal.BootLoaderVersion,
                        ["FW_Version"] = terminal.FirmwareVersion, ["K81_FW_Version"] = "K81 v1.0." + terminal.Index,
                        ["RT1050_FW_Version"] = terminal.RT1050FirmwareVersion, ["HW_Version"] = terminal.HardwareInformation,
                        ["SerialNum"] = terminal.SerialNumber, ["CompanyID"] = "STANDIN", ["ApplicationID"] = (string)parameters["PAEClientName"],
                        ["SDK_Version"] = "1.0.0", ["GatewayName"] = "StandInGateway",
                    });
                case "PAEGetCurrentConfig":
                    return Payload(request, new JObject { ["paeRespCode"] = 0, ["paeConfig"] = terminal.PaeConfig });
                case "PAESetConfiguration":
                    foreach (var setting in parameters.Properties().Where(p => p.Name != "DeviceIdent" && p.Name != "PAEClientName"))
                    {
                        terminal.PaeConfig[setting.Name] = setting.Value;
                    }
                    return Payload(request, new JObject { ["Ok"] = true });
                case "PAEGetCurrentStatus":
                    return Payload(request, new JObject
                    {
                        ["Started"] = true, ["Registered"] = true, ["Connected"] = true, ["Encryption"] = true,
                        ["CardInReader"] = false, ["InPayment"] = false, ["OfflineRecovery"] = terminal.OfflineTransactions.Count > 0,
                    });
                case "PAEProcessTransaction":
                    terminal.LastPaeTransaction = Process(terminal, (JObject)parameters["TransactionData"]);
                    return Payload(request, terminal.LastPaeTransaction);
                case "PAEAckTransaction":
                    return Payload(request, new JObject { ["PAERespCode"] = 0, ["Ok"] = (bool)parameters["Ack"], ["ErrorMsg"] = "" });
                case "PAEDeviceCheckIn":
                    return Payload(request, new JObject { ["Ok"] = true });
                case "PAEGetLastTransactionResponse":
                    return Ok(request, new JObject { ["Payload"] = terminal.LastPaeTransaction?.ToString(Formatting.None) ?? "" });
                case "PAEGetOfflineTransactions":
                    string Id(JObject t) => (string)t["PaymentResponse"]["OfflineTransactionId"];
                    var emv = terminal.OfflineTransactions.Where(t => (string)t["POSCardType"] != "MSR").Select(Id).ToList();
                    var msr = terminal.OfflineTransactions.Where(t => (string)t["POSCardType"] == "MSR").Select(Id).ToList();
                    string type = (string)parameters["PaymentType"];
                    return Payload(request, new JObject
                    {
                        ["OfflineTxnsStored"] = terminal.OfflineTransactions.Count, ["Total"] = emv.Count + msr.Count,
                        ["EMVPaymentCount"] = emv.Count, ["MSRPaymentCount"] = msr.Count,
                        ["EMVPayments"] = type == null || type == "EMV" ? new JArray(emv) : new JArray(),
                        ["MSRPayments"] = type == null || type == "MSR" ? new JArray(msr) : new JArray(),
                    });
            }
            Reply(request, "Unsupported", null, 0x10001, $"Function {function} is not supported");
            return false;
        }

        private System.Collections.Generic.List<SimulatedTerminal> Terminals()
        {
            lock (_terminals) return _terminals.Values.ToList();
        }

        private static JObject PaeDevice(SimulatedTerminal terminal)
        {
            return new JObject
            {
                ["fwVersion"] = terminal.FirmwareVersion, ["Identifier"] = terminal.Id, ["IsCompatible"] = true,
                ["IsConnected"] = true, ["IsOperational"] = true, ["DeviceModel"] = "NEO2", ["SerialNo"] = terminal.SerialNumber,
            };
        }

        private bool Payload(Request request, JObject payload)
        {
            return Ok(request, new JObject { ["Payload"] = payload.ToString(Formatting.None) });
        }

        /// <summary>
        /// The stand-in gateway authorises the whole amount. With store and forward on
        /// (SF_Disabled false) the transaction is kept offline instead of sent.
        /// </summary>
        private static JObject Process(SimulatedTerminal terminal, JObject transaction)
        {
            bool offline = !(bool)terminal.PaeConfig["SF_Disabled"];
            string id = (string)transaction["transactionid"];
            var payment = new JObject
            {
                ["Authorized"] = "Y",
                ["TransactionId"] = id,
                ["ExternalTransactionId"] = transaction["externaltransactionid"],
                ["PaymentId"] = Guid.NewGuid().ToString("N"),
                ["AmountAuthorized"] = ((long)transaction["amount"]).ToString(),
                ["Authorization"] = (Math.Abs((id + terminal.Id).GetHashCode()) % 1000000).ToString("D6"),
                ["ProcessorMsg"] = offline ? "STORED" : "APPROVED",
                ["ProcessorCode"] = "00",
                ["MerchantID"] = (string)transaction["PaymentUser"],
                ["Expiry"] = DateTime.UtcNow.AddYears(3).ToString("MMyy"),
                ["BinInfo"] = terminal.Pan.Substring(0, 6),
            };
            if (transaction["Tokenize"] != null && (bool)transaction["Tokenize"])
            {
                payment["CardToken"] = "TKN" + terminal.Pan.Substring(terminal.Pan.Length - 4) + Guid.NewGuid().ToString("N").Substring(0, 8);
            }
            if (offline)
            {
                payment["OfflineTransactionId"] = Guid.NewGuid().ToString();
                terminal.OfflineTransactions.Add(new JObject { ["POSCardType"] = transaction["POSCardType"], ["PaymentResponse"] = payment });
            }
            return new JObject { ["PAERespCode"] = 0, ["HTTPResponseCode"] = 200, ["PaymentResponse"] = payment };
        }
    }
}
