using IDTechSDK;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValreVik.Tests
{
    public class ValreVikTests
    {
        private const string UsbReader = "VP3300-USB-0001";

        private static string[] Listed(ValreVikApp app)
        {
            return app.UI(() => app.Get<ListBox>("connectedDevicesList").Items.Cast<string>().ToArray());
        }

        private static string[] Tabs(ValreVikApp app)
        {
            return app.UI(() => app.Get<TabControl>("Devices").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray());
        }

        private static void Check(ValreVikApp app, string box, bool value)
        {
            app.UI(() =>
            {
                var control = app.Get<Control>(box);
                if (control is RadioButton radio) radio.Checked = value; else ((CheckBox)control).Checked = value;
            });
        }

        private static void Type(ValreVikApp app, string box, string text)
        {
            app.UI(() => app.Get<TextBox>(box).Text = text);
        }

        private static void ConnectIP(ValreVikApp app, string menuItem, string address)
        {
            app.Click(menuItem);
            app.Answer("IP Address", address);
        }

        private static string StoreTransaction(ValreVikApp app, string amount)
        {
            Check(app, "storeTransaction", true);
            Type(app, "Amount", amount);
            app.Click("executeTransactionButton");
            app.WaitFor(UsbReader, "</StoredTransaction>");
            Check(app, "storeTransaction", false);
            return Regex.Match(app.Log(UsbReader), "<GUID>(.*)</GUID>").Groups[1].Value;
        }

        [Fact]
        public void StartListsTheReaderWithItsTab()
        {
            using (var app = new ValreVikApp())
            {
                Assert.StartsWith("ID Tech ValreVik: SDK: Stand-in", app.UI(() => app.Form.Text));
                Assert.Contains("  /  App: ", app.UI(() => app.Form.Text));
                Assert.Equal(new[] { UsbReader }, Listed(app));
                Assert.Equal(new[] { UsbReader }, Tabs(app));
            }
        }

        [Fact]
        public void SelectingAReaderBringsItsTabAndMakesItTheSDKDevice()
        {
            using (var app = new ValreVikApp())
            {
                ConnectIP(app, "connectWithoutTLS12ToolStripMenuItem", "127.0.0.1");
                Assert.True(System.Threading.SpinWait.SpinUntil(() => Listed(app).Contains("127.0.0.1"), 5000));

                app.UI(() => app.Get<ListBox>("connectedDevicesList").SelectedItem = "127.0.0.1");
                Assert.Equal("127.0.0.1", app.UI(() => app.Get<TabControl>("Devices").SelectedTab.Text));
                Assert.Equal("127.0.0.1", IDT_Device.currentIdent());

                app.UI(() => app.Get<ListBox>("connectedDevicesList").SelectedItem = UsbReader);
                Assert.Equal(UsbReader, app.UI(() => app.Get<TabControl>("Devices").SelectedTab.Text));
                Assert.Equal(UsbReader, IDT_Device.currentIdent());
            }
        }

        [Fact]
        public void RescanFindsTheUSBReaderAgainWithATabOfItsOwn()
        {
            using (var app = new ValreVikApp())
            {
                ConnectIP(app, "connectWithoutTLS12ToolStripMenuItem", "127.0.0.1");
                Assert.True(System.Threading.SpinWait.SpinUntil(() => Listed(app).Contains("127.0.0.1"), 5000));
                foreach (string reader in new[] { UsbReader, "127.0.0.1" })
                {
                    app.UI(() => app.Get<ListBox>("connectedDevicesList").SelectedItem = reader);
                    app.Click("disconnectToolStripMenuItem");
                    Assert.True(System.Threading.SpinWait.SpinUntil(() => !Listed(app).Contains(reader), 5000));
                }
                Assert.Equal(new[] { "No Device" }, Tabs(app));

                app.Click("rescanForDevicesToolStripMenuItem");

                Assert.True(System.Threading.SpinWait.SpinUntil(() => Listed(app).Contains(UsbReader), 5000));
                Assert.Equal(new[] { UsbReader }, Tabs(app));
                Type(app, "Amount", "21.60");
                var button = app.UI(() => app.Get<TabControl>("Devices").TabPages[0].Controls.OfType<Button>().Single());
                app.Form.BeginInvoke(new Action(button.PerformClick));
                app.WaitFor(UsbReader, "TRANSACTION SUCCESSFUL");
                Assert.Matches("Approved Amount: +21.60", app.Log(UsbReader));
            }
        }

        [Fact]
        public void SerialPortOpensAtTheChosenBaudRate()
        {
            using (var app = new ValreVikApp())
            {
                app.Click("b57600");
                app.Click("nEO2ToolStripMenuItem");

                var ports = System.IO.Ports.SerialPort.GetPortNames().Where(p => p.StartsWith("COM")).ToArray();
                if (ports.Length == 0)
                {
                    // Mono names serial ports /dev/tty*, so the window finds no COM port to open.
                    app.Answer("No COM Ports");
                }
                else
                {
                    if (ports.Length > 1) app.Answer("Data");
                    Assert.True(System.Threading.SpinWait.SpinUntil(() => Listed(app).Any(i => i.StartsWith("NEO2 57600 baud COM")), 5000));
                }
                Assert.True(app.UI(() => app.Get<ToolStripMenuItem>("b57600").Checked));
                Assert.False(app.UI(() => app.Get<ToolStripMenuItem>("bDefault").Checked));
            }
        }

        [Fact]
        public void IPConnectAddsAReaderWithOrWithoutTLS()
        {
            using (var app = new ValreVikApp())
            {
                ConnectIP(app, "connectUsingTLS12ToolStripMenuItem", "127.0.0.1");
                ConnectIP(app, "connectWithoutTLS12ToolStripMenuItem", "127.0.0.2");

                Assert.True(System.Threading.SpinWait.SpinUntil(() => Tabs(app).Length == 3, 5000));
                Assert.Equal(new[] { UsbReader, "TLS 127.0.0.1", "127.0.0.2" }, Listed(app));
                app.WaitFor("app", "Socket connection established to: TLS 127.0.0.1");
            }
        }

        [Fact]
        public void DisconnectRemovesTheTabAndTheLastBecomesNoDevice()
        {
            using (var app = new ValreVikApp())
            {
                ConnectIP(app, "connectWithoutTLS12ToolStripMenuItem", "127.0.0.1");
                Assert.True(System.Threading.SpinWait.SpinUntil(() => Tabs(app).Length == 2, 5000));

                app.UI(() => app.Get<ListBox>("connectedDevicesList").SelectedItem = "127.0.0.1");
                app.Click("disconnectToolStripMenuItem");
                Assert.True(System.Threading.SpinWait.SpinUntil(() => Tabs(app).SequenceEqual(new[] { UsbReader }), 5000));
                app.WaitFor("app", "Disconnected UniPayIII (SDK_IP) 127.0.0.1");

                app.Click("disconnectToolStripMenuItem");
                Assert.True(System.Threading.SpinWait.SpinUntil(() => Tabs(app).SequenceEqual(new[] { "No Device" }), 5000));
                Assert.Empty(Listed(app));
                app.WaitFor("app", "Disconnected VP3300 (SDK_HID) " + UsbReader);

                app.Click("disconnectToolStripMenuItem");
                app.Answer("No Device");
            }
        }

        [Fact]
        public void ConfigureSelectedDeviceWritesTheConfigurationFile()
        {
            using (var app = new ValreVikApp())
            {
                app.Click("configureSelectedDeviceToolStripMenuItem");
                app.Answer("Configure Device?");
                app.Answer("Write Success");

                app.WaitFor(UsbReader, "ViVOconfig Success");
                app.WaitFor(UsbReader, "TerminalSettings: 5 written");
                app.WaitFor(UsbReader, "CAPKs: 2 written");
            }
        }

        [Fact]
        public void ConfigureWithoutTheFileSaysSo()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(ValreVik).Assembly.Location), "Worldpay_Device_Config.json");
            File.Move(file, file + ".away");
            try
            {
                using (var app = new ValreVikApp())
                {
                    app.Click("configureSelectedDeviceToolStripMenuItem");
                    app.Answer("Configure Device?");

                    app.WaitFor(UsbReader, "Could not read configuration file from disk.");
                }
            }
            finally
            {
                File.Move(file + ".away", file);
            }
        }

        [Fact]
        public void IPOptionsStandbyAndWake()
        {
            using (var app = new ValreVikApp())
            {
                app.Click("standbyModeToolStripMenuItem");
                app.Answer("Close IP Address", "127.0.0.1");
                app.Click("wakeAllDevicesToolStripMenuItem");
                app.Answer("IP Address", "127.0.0.1");
                app.Click("wakeDeviceByMACToolStripMenuItem");
                app.Answer("MAC Address", "001C7A000001");

                app.WaitFor(UsbReader, "Standby Mode Successful");
                Assert.True(System.Threading.SpinWait.SpinUntil(() => Regex.Matches(app.Log(UsbReader), "Wake Executed Successful").Count == 2, 5000));

                app.Click("wakeDeviceByMACToolStripMenuItem");
                app.Answer("MAC Address", "00:1C:7A:00:00:01");
                app.WaitFor(UsbReader, "Invalid MAC address.");
            }
        }

        [Fact]
        public void ExecuteTransactionLogsCardDataResponseAndReceipt()
        {
            using (var app = new ValreVikApp())
            {
                Type(app, "timeout", "");
                app.Click("executeTransactionButton");
                app.WaitFor("app", "Invalid Timeout provided");

                Type(app, "timeout", "30");
                Type(app, "Amount", "12.34");
                app.Click("executeTransactionButton");

                app.WaitFor(UsbReader, "Start Transaction Successful");
                app.WaitFor(UsbReader, "TRANSACTION SUCCESSFUL");
                string log = app.Log(UsbReader);
                Assert.Contains("9F0206000000001234", log);
                Assert.Contains("Response received from Worldpay: DO_SUCCESS", log);
                Assert.Contains("<ApprovedAmount>12.34</ApprovedAmount>", log);
                Assert.Contains("CTLS Capture: TRUE", log);
                Assert.Matches("Approved Amount: +12.34", log);
                Assert.Contains("NO CVM", log);
            }
        }

        [Fact]
        public void PartialApprovalAboveTheLimitAsksForTheSignature()
        {
            using (var app = new ValreVikApp())
            {
                Type(app, "Amount", "1500.00");
                Check(app, "declinePartial", false);
                Check(app, "msronly", true);

                app.Click("executeTransactionButton");
                app.Answer("Bypass Signature", button: "Yes");

                app.WaitFor(UsbReader, "SIGNATURE BYPASS");
                string log = app.Log(UsbReader);
                Assert.Contains("PARTIAL AMOUNT APPROVED", log);
                Assert.Matches("Approved Amount: +1000.00", log);
                Assert.Contains("Track 2: ;4111111111111111=", log);
            }
        }

        [Fact]
        public void StoredTransactionIsListedForwardedOrDeleted()
        {
            using (var app = new ValreVikApp())
            {
                Check(app, "usePassword", true);
                Type(app, "tbPassword", "secret");
                string forwarded = StoreTransaction(app, "3.21");
                string deleted = StoreTransaction(app, "4.32");

                app.Click("retrieveStoredTransactionsButton");
                app.WaitFor("app", forwarded);
                app.WaitFor("app", deleted);

                Check(app, "forwardTransaction", true);
                Type(app, "forwardID", forwarded);
                app.Click("executeTransactionButton");
                app.WaitFor(UsbReader, "Forward Transaction Request Sent Successful");
                app.WaitFor(UsbReader, "<ApprovedAmount>3.21</ApprovedAmount>");

                Check(app, "cbDelete", true);
                Type(app, "forwardID", deleted);
                Type(app, "tbPassword", "wrong");
                app.Click("executeTransactionButton");
                app.WaitFor(UsbReader, "Delete Stored Transaction failed Error Code: 0x31: WRONG_PASSWORD");
                Type(app, "tbPassword", "secret");
                app.Click("executeTransactionButton");
                app.WaitFor(UsbReader, "Transaction successfully deleted from stored transactions");

                app.UI(() => app.Get<TextBox>("sdkOutput").Text = "");
                app.Click("retrieveStoredTransactionsButton");
                Assert.True(System.Threading.SpinWait.SpinUntil(() => app.Log("app").Length > 0, 5000));
                Assert.DoesNotContain(forwarded, app.Log("app"));
                Assert.DoesNotContain(deleted, app.Log("app"));
            }
        }

        [Fact]
        public void MalformedStoredTransactionGUIDIsReported()
        {
            using (var app = new ValreVikApp())
            {
                Check(app, "forwardTransaction", true);
                Type(app, "forwardID", "not-a-guid");

                app.Click("executeTransactionButton");

                app.WaitFor("app", "Invalid Stored Transaction GUID provided");
            }
        }

        [Fact]
        public void PingAndTransactionsFollowTheGateway()
        {
            using (var app = new ValreVikApp())
            {
                app.Click("pingWorldPayButton");
                app.WaitFor("app", "Worldpay Servers Can Be Reached");

                Environment.SetEnvironmentVariable("IDTECHSDK_WORLDPAY_HOST", "down");
                try
                {
                    app.Click("pingWorldPayButton");
                    app.WaitFor("app", "Worldpay Servers Cannot Be Reached");

                    app.Click("executeTransactionButton");
                    app.WaitFor(UsbReader, "Response received from Worldpay: HOST_UNREACHABLE");
                    Assert.Contains("9F0206000000000100", app.Log(UsbReader));

                    Check(app, "cbStore", true);
                    app.Click("executeTransactionButton");
                    app.WaitFor(UsbReader, "</StoredTransaction>");
                }
                finally
                {
                    Environment.SetEnvironmentVariable("IDTECHSDK_WORLDPAY_HOST", null);
                }
            }
        }

        [Fact]
        public void ReaderEventsAreShownAsTheyCome()
        {
            using (var app = new ValreVikApp())
            {
                Check(app, "msronly", true);
                app.Click("executeTransactionButton");
                app.WaitFor(UsbReader, "PLEASE SWIPE CARD");
                app.WaitFor(UsbReader, "Raw Data (HEX):");
                Assert.Contains("PLEASE SWIPE CARD", app.UI(() => app.Get<Label>("lcdMessageLabel").Text));

                ConnectIP(app, "connectWithoutTLS12ToolStripMenuItem", "no.such.reader");
                app.WaitFor("app", "Socket connection failed to: no.such.reader");
                app.WaitFor("no.such.reader", "'no.such.reader' is not an IP address");
                app.WaitFor(UsbReader, "Attempted connection to \"no.such.reader\" failed.");

                ConnectIP(app, "connectWithoutTLS12ToolStripMenuItem", "");
                app.WaitFor(UsbReader, "No IP Address specified.");
            }
        }

        [Fact]
        public void ClosingTheWindowClosesEveryConnectionAndEnds()
        {
            var app = new ValreVikApp();
            ConnectIP(app, "connectWithoutTLS12ToolStripMenuItem", "127.0.0.1");
            Assert.True(System.Threading.SpinWait.SpinUntil(() => Profile.getAllConnections().Count == 2, 5000));

            app.UI(() => app.Form.Close());

            Assert.True(app.Ended);
            Assert.Empty(Profile.getAllConnections());
        }
    }
}
