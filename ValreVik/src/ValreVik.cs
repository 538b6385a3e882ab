/*
 * Main window of the terminal test tool, driven almost entirely by SDK callbacks. The constructor
 * registers MessageCallBack with the SDK and starts USB monitoring. Events from worker threads are
 * re-invoked on the UI thread and dispatched by device state. Connect and disconnect events
 * rebuild the device list and keep one log tab per device ident; each new tab is cloned by
 * reflection from the designer's first page, with resultsDict and buttonDict caching its output
 * box and button and tabLock guarding tab changes. A tab's button starts a Worldpay transaction,
 * or forwards or deletes a stored one, from the panel fields; results return through WPCallback as
 * card data, XML and a 32-column receipt. SetOutputText and tbOutputAppendText route text by ident
 * to a tab log, or to the shared sdkOutput box for "app" and unknown idents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using IDTechSDK;
using Microsoft.VisualBasic;

namespace ValreVik
{
    public partial class ValreVik : Form
    {
        /// <summary>
        /// Matches SetOutputText and tbOutputAppendText so either can re-enter itself through
        /// Control.Invoke when called off the UI thread.
        /// </summary>
        private delegate void SetTextCallback(string text, string ident);

        /// <summary>
        /// Parameterless wrapper used by refreshDevices to run _refreshDevices on the UI thread.
        /// </summary>
        private delegate void refreshAllDevices();

        private delegate void SetTextCallbackWithTextAlign(string text, string ident, bool withAlign = false);

        private delegate void DisplayMSRPrompt(string text, string ident);

        /// <summary>
        /// Lets SetTitleText re-invoke itself on the UI thread.
        /// </summary>
        private delegate void SetTitleTextCallback(string text);

        private bool inStartup = false;
        /// <summary>
        /// Number of SDK connections seen at the last rebuild of connectedDevicesList;
        /// _refreshDevices compares the new count against it to decide whether to rebuild the list.
        /// </summary>
        private int usbCount = 0;
        /// <summary>
        /// One Config per device ident, added the first time getLogTab gives that ident a tab
        /// (taken-over placeholder or new clone); entries are not removed in this class.
        /// </summary>
        private Dictionary<string, IDTechSDK.Config> config = new Dictionary<string, Config>();
        public int dialogResponse = -1;
        /// <summary>
        /// Last IP address that connected successfully; it pre-fills the next IP prompt in
        /// connectIP.
        /// </summary>
        private string _lastIP = "";
        private string _lastFW = "";
        private string _lastTransfer = "";
        private string _lastCAPK = "";
        private bool formIsClosing = false;
        /// <summary>
        /// Serial baud rate chosen in the Baud Rate menu; 0 means the device default and is what
        /// serialDeviceToolStripMenuItem_Click passes in that case.
        /// </summary>
        private int baud = 0;
        /// <summary>
        /// While true, saveSettings returns at once; the constructor sets it and then clears it.
        /// </summary>
        private bool inLoad = false;
        private bool lastOnline = false;
        private string NEONAME = "NEO2";

        /// <summary>
        /// Cache from device ident to the read-only log TextBox on that ident's tab, filled by
        /// getLogTab when it clones a tab and by getTabObject after a control scan, and emptied
        /// for a title when its tab is removed or renamed.
        /// </summary>
        private Dictionary<string, TextBox> resultsDict = new Dictionary<string, TextBox>();
        /// <summary>
        /// Cache from device ident to that tab's action button, kept the same way as resultsDict.
        /// </summary>
        private Dictionary<string, Button> buttonDict = new Dictionary<string, Button>();
        /// <summary>
        /// Whitelist of property names that getLogTab copies by reflection from the template
        /// controls to a new tab's controls. Anything not listed, such as Name, Controls or event
        /// handlers, is not copied, which is why the clone's Click handler and Tag are set by hand.
        /// </summary>
        private string[] properties = { "BackColor", "Dock", "Font", "Location", "Margin", "Multiline", "Size", "Tag", "Text", "TextAlign", "ReadOnly", "ScrollBars", "AutoSize", "Padding", "UseVisualStyleBackColor" };

        /// <summary>
        /// Ident of the device the user is working with: set from the list selection, or from the
        /// first CONNECTED event when nothing is selected, and emptied when that device
        /// disconnects. Never left null.
        /// </summary>
        private string sel = "";
        /// <summary>
        /// Static lock taken by getLogTab and removeTab so tab creation, takeover and removal do
        /// not interleave; Monitor locks are re-entrant, so nested calls on the same thread do not
        /// deadlock.
        /// </summary>
        private static object tabLock = new object();

        /// <summary>
        /// Read only by the standby prompt, which uses it as the default when it is not empty.
        /// </summary>
        string currentIPAddress = "";

        public ValreVik()
        {
            // inStartup brackets construction; it is false again once the title is set.
            inStartup = true;
            InitializeComponent();

            // The callback is registered before USB monitoring and discovery start, so CONNECTED
            // events raised by them reach MessageCallBack and populate the device list and tabs.
            IDTechSDK.IDT_Device.setCallbackIP(MessageCallBack, "");
            inLoad = true;
            inLoad = false;

            // SDK and application versions are read once and shown in the window title.
            string sdk = IDTechSDK.IDT_Device.SDK_Version();
            string app = Application.ProductVersion;

            inStartup = false;

            SetTitleText("ID Tech ValreVik: SDK: " + sdk + "  /  App: " + app);

            // Enable / Disable Connect To Device On The Fly
            IDT_Device.startUSBMonitoring();
            // Discovery results arrive asynchronously as CONNECTED events on MessageCallBack, not
            // as a return value.
            Profile.discoverDevice();
        }

        /// <summary>
        /// True when the selected list entry is exactly "VP8800" or the NEO2 name; a missing
        /// selection is treated as an empty string and gives false.
        /// </summary>
        private bool isVP8800()
        {
            string ident = (string)this.connectedDevicesList.SelectedItem;
            if (ident == null) ident = "";
            return ident.Equals("VP8800") || ident.Equals(NEONAME);
        }

        private void closeAllDevices()
        {
            Profile.closeAllCommConnections();
        }

        /// <summary>
        /// Closes every SDK connection while the form is closing; ValreVik_FormClosed then
        /// exits the application.
        /// </summary>
        private void ValreVik_FormClosing(object sender, FormClosingEventArgs e)
        {
            closeAllDevices();
        }

        /// <summary>
        /// Local time with milliseconds plus two trailing spaces, e.g. "14:05:09.123  ", used to
        /// prefix connect and disconnect lines.
        /// </summary>
        public static string GetTimestamp()
        {
            return DateTime.Now.ToString("HH:mm:ss.fff") + "  ";
        }

        /// <summary>
        /// SDK callbacks may call this from a worker thread, so the rebuild is marshalled to the UI
        /// thread that owns connectedDevicesList and the tab control.
        /// </summary>
        private void refreshDevices()
        {
            if (connectedDevicesList.InvokeRequired)
            {
                refreshAllDevices d = new refreshAllDevices(_refreshDevices);
                this.Invoke(d, new object[] { });
            }
            else
            {
                _refreshDevices();
            }
        }

        /// <summary>
        /// Syncs the device list and the log tabs with the SDK's connections. The list is rebuilt
        /// only when the set seems to have changed, the previous selection is restored if it
        /// survives (else the first entry is selected), and tabs are created or removed to match.
        /// Example: list A,B with B selected, SDK now reports A,C: counts match but B is missing,
        /// so the list becomes A,C, A is selected, C gets a new tab and B's tab is removed.
        /// </summary>
        private void _refreshDevices()
        {
            List<string> connectedUSB = IDTechSDK.Profile.getAllConnections();

            string lastSelection = "";
            bool prevSelectionFound = false;

            if (connectedDevicesList != null && connectedDevicesList.SelectedItem != null)
            {
                lastSelection = (string)connectedDevicesList.SelectedItem;
            }

            bool isDifferent = false;
            // A different number of connections always means the list is stale.
            if (connectedUSB.Count != usbCount)
            {
                isDifferent = true;
            }

            // Same count but the old selection is gone: a device was swapped for another.
            if (connectedUSB.Count == usbCount && lastSelection != null && !connectedUSB.Contains(lastSelection))
            {
                isDifferent = true;
            }

            // Same count: any listed ident the SDK no longer reports also means a swap.
            if (connectedUSB.Count == usbCount && connectedUSB.Count > 0)
            {
                foreach (string id in connectedDevicesList.Items)
                {
                    if (!connectedUSB.Contains(id))
                    {
                        isDifferent = true;
                    }
                }
            }
            // No selection, or an empty one, forces a rebuild so a first entry can be selected
            // below.
            if (connectedDevicesList.SelectedItem == null) isDifferent = true;
            if (connectedDevicesList.SelectedItem != null && ((string)connectedDevicesList.SelectedItem).Length == 0) isDifferent = true;

            // The rebuild clears the list and re-adds idents in SDK order, noting whether the
            // previous selection is still present so it can be reselected.
            if (isDifferent)
            {
                usbCount = connectedUSB.Count;
                connectedDevicesList.Items.Clear();
                if ((connectedUSB != null) && (connectedUSB.Count > 0))
                {
                    foreach (string ident in connectedUSB)
                    {
                        connectedDevicesList.Items.Add(ident);
                        if (lastSelection.Length > 0)
                        {
                            if (lastSelection.Equals(ident))
                            {
                                prevSelectionFound = true;
                            }
                        }
                    }
                }
            }

            // Setting SelectedItem or SelectedIndex raises SelectedIndexChanged, so
            // connectedDevicesList_SelectedIndexChanged updates sel, switches tab and sets the SDK
            // device type.
            if (connectedDevicesList.Items.Count > 0)
            {
                if (prevSelectionFound)
                {
                    connectedDevicesList.SelectedItem = lastSelection;
                }
                else if (connectedDevicesList.SelectedItem == null)
                {
                    connectedDevicesList.SelectedIndex = 0;
                }
            }

            // Every current tab title starts as a removal candidate; titles that match a listed
            // device are struck off below.
            List<string> toDelete = new List<string>();
            foreach (TabPage tab in this.Devices.TabPages)
            {
                toDelete.Add(tab.Text);
            }

            // With no devices left, every tab is removed; removeTab turns the last tab into the
            // "No Device" placeholder rather than deleting it. If only that placeholder remains
            // there is nothing to do.
            if (connectedDevicesList.Items.Count == 0)
            {
                if (toDelete.Count == 1 && toDelete[0].Equals("No Device"))
                {
                    return;
                }
                foreach (string id in toDelete)
                {
                    removeTab(id);
                }
                return;
            }

            // Tabs of listed devices are kept; a device without a tab gets one through getLogTab,
            // which is called only for that side effect.
            foreach (string id in connectedDevicesList.Items)
            {
                if (toDelete.Contains(id))
                {
                    toDelete.Remove(id);
                }
                else
                {
                    getLogTab(id);
                }
            }
            // Whatever is still in toDelete belongs to a device that has gone.
            foreach (string remove in toDelete)
            {
                removeTab(remove);
            }

            // Brings the tab of the current selection to the front; getLogTab returns null for an
            // empty ident, so nothing changes when no selection exists.
            if (connectedDevicesList != null && connectedDevicesList.SelectedItem != null)
            {
                lastSelection = (string)connectedDevicesList.SelectedItem;
            }
            TabPage selectedTab = getLogTab(lastSelection);
            if (selectedTab != null)
            {
                this.Devices.SelectedTab = selectedTab;
            }

        }


        /// <summary>
        /// Reports the outcome of a configuration write or verify with a message box, one per
        /// recognised return code, and clears the connection's verifyWarning flag in each case; any
        /// other code shows nothing. WRITE_SUCCESS_WARNING shows the same text as a plain write
        /// success.
        /// </summary>
        private void vcComplete(IDTechSDK.RETURN_CODE verify, string ident)
        {
            IDTechComm comm = Profile.getComm(ident);
            if (verify == RETURN_CODE.VERIFY_SUCCESS)
            {
                MessageBox.Show("Verification process completed successfully. No differences found.", "Verify Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                comm.verifyWarning = false;
            }


            if (verify == RETURN_CODE.DO_SUCCESS_WARNING)
            {
                MessageBox.Show("Verification process completed with warnings. Please evaluate the log.", "Verify with Errors", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comm.verifyWarning = false;
            }

            if (verify == RETURN_CODE.DO_FAIL)
            {
                MessageBox.Show("Verification process FAILED. Please evaluate the log.", "Verify Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comm.verifyWarning = false;
            }

            if (verify == RETURN_CODE.WRITE_SUCCESS)
            {
                MessageBox.Show("Write process completed successfully.", "Write Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                comm.verifyWarning = false;
            }

            if (verify == RETURN_CODE.WRITE_SUCCESS_WARNING)
            {
                MessageBox.Show("Write process completed successfully.", "Write Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                comm.verifyWarning = false;
            }


            if (verify == RETURN_CODE.WRITE_FAILED_NAK)
            {
                MessageBox.Show("Write process FAILED. Please evaluate the log.", "Write Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comm.verifyWarning = false;
            }
        }

        /// <summary>
        /// Single SDK event entry point. Off the UI thread it re-invokes itself there; the
        /// re-entered call sees InvokeRequired false and runs the body. It then finds the device's
        /// connection, drops keyboard-mode devices, and dispatches on state: connection changes go
        /// to the "app" log and refresh the device list; transaction data, LCD prompts and
        /// configuration results go to the device's own tab.
        /// </summary>
        private void MessageCallBack(IDT_DEVICE_Types type, DeviceState state, byte[] data, IDTTransactionData cardData, EMV_Callback emvCallback, RETURN_CODE transactionResultCode, string ident)
        {

            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        MessageCallBack(type, state, data, cardData, emvCallback, transactionResultCode, ident);
                    }));
                }
                catch { }
                return;
            }

            // The connection is looked up by interface in a fixed order (EZUSB, UART, HID,
            // UART_ANDROID, IP) and the first match wins; with no match the connection type stays
            // IDT_NONE in log messages.
            IDTechComm comm = Profile.getComm(type, DEVICE_INTERFACE_Types.SDK_EZUSB, ident);
            if (comm == null) comm = Profile.getComm(type, DEVICE_INTERFACE_Types.SDK_UART, ident);
            if (comm == null) comm = Profile.getComm(type, DEVICE_INTERFACE_Types.SDK_HID, ident);
            if (comm == null) comm = Profile.getComm(type, DEVICE_INTERFACE_Types.SDK_UART_ANDROID, ident);
            if (comm == null) comm = Profile.getComm(type, DEVICE_INTERFACE_Types.SDK_IP, ident);

            DEVICE_INTERFACE_Types deviceConnectionType = DEVICE_INTERFACE_Types.IDT_NONE;

            if (comm != null)
            {
                deviceConnectionType = comm.getDeviceConnection();
            }

            if (comm != null)
            {
                // A keyboard-mode device is closed on connect with a warning, and every event from
                // such a device is dropped here, before the state switch.
                if ((comm.isKB) && (state == DeviceState.CONNECTED))
                {
                    MessageBox.Show("KB-Mode device detected.  This application is for HID-Mode devices only. Please put your device into HID-Mode and try again", "KB Mode Device Detected", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    Profile.closeDevice(comm.ident);
                }

                if (comm.isKB)
                {
                    return;
                }
            }

            switch (state)
            {
                // Connect: logs to the shared box, refreshes list and tabs, and adopts this ident
                // as sel if nothing is selected yet.
                case DeviceState.CONNECTED:
                    SetOutputText(GetTimestamp() + "\nConnected " + Profile.IDT_DEVICE_String(type, deviceConnectionType, ident), "app");
                    refreshDevices();

                    if (sel == null || sel.Length == 0)
                    {
                        if (ident == null) ident = "";
                        sel = ident;
                    }
                    break;
                // Disconnect: sel is emptied only if it named this device, then the list and tabs
                // are refreshed so its tab goes away.
                case DeviceState.DISCONNECTED:
                    if (sel != null)
                    {
                        if (ident == null) ident = "";
                        if (sel.Equals(ident))
                        {
                            sel = "";
                        }
                    }
                    SetOutputText(GetTimestamp() + "\nDisconnected " + Profile.IDT_DEVICE_String(type, deviceConnectionType, ident), "app");
                    refreshDevices();


                    break;
                // The CONNECTING state is reported in the shared log as a failed connection.
                case DeviceState.CONNECTING:
                    SetOutputText("\nConnection Failed\n", "app");


                    break;

                case DeviceState.SELECTED:

                    SetOutputText("\nSDK Default Device =  " + Profile.IDT_DEVICE_String(type, deviceConnectionType, "", null), "app");

                    break;
                // Only FINISHED, MSR_DATA and PIN events are formatted by displayCardData; other
                // transaction events log just the EMV result code.
                case DeviceState.EVENT_TRANSACTION_DATA:

                    if (cardData == null)
                    {
                        SetOutputText("Card Data Null - Breaking", ident);
                        break;
                    }

                    SetOutputText("cardData.emv_resultCode = " + cardData.emv_resultCode.ToString(), ident);

                    if (cardData.Event == EVENT_TRANSACTION_DATA_Types.FINISHED ||
                        cardData.Event == EVENT_TRANSACTION_DATA_Types.MSR_DATA ||
                        cardData.Event == EVENT_TRANSACTION_DATA_Types.PIN)
                    {
                        displayCardData(cardData, ident);
                    }
                    break;
                // Only CLCD callbacks are handled. Text modes are shown by showMessageOnLCD;
                // CALLBACK mode is shown and then answered at once through emv_callbackResponseLCD
                // with 0 and an empty string. NO_DISPLAY returns without output.
                case DeviceState.EMV_CALLBACK:
                    if (emvCallback != null && emvCallback.callbackType == EMV_CALLBACK_TYPE.CLCD)
                    {
                        if (emvCallback.lcd_displayMode == EMV_LCD_DISPLAY_MODE.NO_DISPLAY)
                        {
                            return;
                        }

                        if (emvCallback.lcd_displayMode == EMV_LCD_DISPLAY_MODE.TEXT ||
                            emvCallback.lcd_displayMode == EMV_LCD_DISPLAY_MODE.TEXT_AMOUNT ||
                            emvCallback.lcd_displayMode == EMV_LCD_DISPLAY_MODE.TEXT_AMOUNT_NUMERIC_INPUT)
                        {
                            showMessageOnLCD(emvCallback.language, emvCallback.lcd_messages, ident);
                        }
                        else
                        {
                            if (emvCallback.lcd_displayMode == EMV_LCD_DISPLAY_MODE.CALLBACK)
                            {
                                showMessageOnLCD(emvCallback.language, emvCallback.lcd_messages, ident);
                                tbOutputAppendText("Mode 4 Callback - Awaiting Response.  \r\n", ident);
                                IDT_Device.SharedController.emv_callbackResponseLCD(EMV_LCD_DISPLAY_MODE.CALLBACK, 0, "");
                            }
                        }
                    }
                    break;
                case DeviceState.SOCKET_CONNECTED:
                    SetOutputText(" Socket connection established to: " + ident + " \r\n", "app");
                    break;
                case DeviceState.SOCKET_FAILED:
                    SetOutputText(" Socket connection failed to: " + ident + " \r\n", "app");
                    // For a failed socket, the SDK may pass the reason as ASCII bytes in data.
                    if (data != null)
                    {
                        string reason = Encoding.ASCII.GetString(data);
                        SetOutputText(reason + " \r\n", ident);
                    }
                    break;
                // Configuration results arrive as UTF-8 log text in data, followed by the return
                // code that vcComplete turns into a message box.
                case DeviceState.VC_COMPLETE:
                    {
                        string vcResult = Encoding.UTF8.GetString(data, 0, data.Length);
                        SetOutputText(vcResult, ident);
                        vcComplete(transactionResultCode, ident);
                    }
                    break;
            }
        }

        /// <summary>
        /// Formats one transaction event into the device's log. Most fields are gathered into
        /// result and written in one SetOutputText call at the end; PIN fields, MSR raw hex and the
        /// APPROVED or CALL YOUR BANK line are written at once, so they appear above the main
        /// block. Absent fields (null, empty, zero length) are left out rather than printed blank.
        /// </summary>
        private void displayCardData(IDTTransactionData cardData, string ident)
        {
            string result = "";
            if ((cardData != null) && (cardData.Base64 != null) && (cardData.Base64.Length > 0))
            {
                result += "Raw Data (Base 64):\r\n" + cardData.Base64 + "\r\n\r\n";
            }
            if ((cardData != null) && (cardData.fastEMV != null) && (cardData.fastEMV.Length > 0))
            {
                result += "Fast EMV Data: " + cardData.fastEMV + "\r\n\r\n";
            }

            // PIN events return here, writing only the KSN, PIN block and key entry fields that
            // are present.
            if (cardData.Event == EVENT_TRANSACTION_DATA_Types.PIN)
            {
                SetOutputText("PIN Data received:\r\n", ident);
                if (cardData.pin_KSN != null && cardData.pin_KSN.Length > 0)
                {
                    SetOutputText("KSN: " + cardData.pin_KSN + "\r\n", ident);
                }
                if (cardData.pin_pinblock != null && cardData.pin_pinblock.Length > 0)
                {
                    SetOutputText("PINBLOCK: " + cardData.pin_pinblock + "\r\n", ident);
                }
                if (cardData.pin_KeyEntry != null && cardData.pin_KeyEntry.Length > 0)
                {
                    SetOutputText("Key Entry: " + cardData.pin_KeyEntry + "\r\n", ident);
                }

                return;
            }

            if (cardData.Event == EVENT_TRANSACTION_DATA_Types.MSR_DATA)
            {
                if (cardData.msr_rawData != null)
                {
                    SetOutputText("Raw Data (HEX): \r\n" + Common.getHexStringFromBytes(cardData.msr_rawData) + "\r\n", ident);
                }
            }

            // With a captured KSN, the manually captured fields are encrypted bytes and are shown
            // as hex; without one, PAN, expiry and CSC are decoded as UTF-8 text instead.
            if (cardData.captured_KSN != null)
            {
                if (cardData.captured_InitialVector != null)
                {
                    result += "Man. Captured Initial Vector: " + Common.getHexStringFromBytes(cardData.captured_InitialVector) + "\r\n";
                }
                if (cardData.captured_KSN != null)
                {
                    result += "Man. Captured KSN: " + Common.getHexStringFromBytes(cardData.captured_KSN) + "\r\n";
                }

                if (cardData.captured_PAN != null)
                {
                    result += "Man. Captured Encrypted PAN: " + Common.getHexStringFromBytes(cardData.captured_PAN) + "\r\n";
                }
                if (cardData.captured_Expiry != null)
                {
                    result += "Man. Captured Encrypted Expiry: " + Common.getHexStringFromBytes(cardData.captured_Expiry) + "\r\n";
                }
                if (cardData.captured_CSC != null)
                {
                    result += "Man. Captured Encrypted CSC: " + Common.getHexStringFromBytes(cardData.captured_CSC) + "\r\n";
                }

                if (cardData.captured_firstPANDigits != null && cardData.captured_firstPANDigits.Length > 0)
                {
                    result += "PAN First Digits: " + cardData.captured_firstPANDigits + "\r\n";
                }
                if (cardData.captured_lastPANDigits != null && cardData.captured_lastPANDigits.Length > 0)
                {
                    result += "PAN Last Digits: " + cardData.captured_lastPANDigits + "\r\n";
                }


                if (cardData.captured_MACValue != null)
                {
                    result += "Man. Captured MAC: " + Common.getHexStringFromBytes(cardData.captured_MACValue) + "\r\n";
                }
                if (cardData.captured_MACKSN != null)
                {
                    result += "Man. Captured MAC KSN: " + Common.getHexStringFromBytes(cardData.captured_MACKSN) + "\r\n";
                }
            }
            else
            {
                if (cardData.captured_PAN != null)
                {
                    if (cardData.captured_PAN != null)
                    {
                        result += "Man. Captured  PAN: " + Encoding.UTF8.GetString(cardData.captured_PAN) + "\r\n";
                    }
                    if (cardData.captured_Expiry != null)
                    {
                        result += "Man. Captured  Expiry: " + Encoding.UTF8.GetString(cardData.captured_Expiry) + "\r\n";
                    }
                    if (cardData.captured_CSC != null)
                    {
                        result += "Man. Captured  CSC: " + Encoding.UTF8.GetString(cardData.captured_CSC) + "\r\n";
                    }
                }
            }

            if (cardData.device_RSN != null && cardData.device_RSN.Length > 0)
            {
                result += "Serial Number: " + cardData.device_RSN + "\r\n";
            }

            // A clear track is shown only when its length is above zero; encrypted and hash bytes
            // for the same track are shown as hex whenever present.
            if (cardData.msr_track1Length > 0)
            {
                result += "Track 1: " + cardData.msr_track1 + "\r\n";
            }
            if (cardData.msr_encTrack1 != null)
            {
                result += "Track 1 Encrypted: " + Common.getHexStringFromBytes(cardData.msr_encTrack1) + "\r\n";
            }
            if (cardData.msr_hashTrack1 != null)
            {
                result += "Track 1 Hash: " + Common.getHexStringFromBytes(cardData.msr_hashTrack1) + "\r\n";
            }

            if (cardData.msr_track2Length > 0)
            {
                result += "Track 2: " + cardData.msr_track2 + "\r\n";
            }
            if (cardData.msr_encTrack2 != null)
            {
                result += "Track 2 Encrypted: " + Common.getHexStringFromBytes(cardData.msr_encTrack2) + "\r\n";
            }
            if (cardData.msr_hashTrack2 != null)
            {
                result += "Track 2 Hash: " + Common.getHexStringFromBytes(cardData.msr_hashTrack2) + "\r\n";
            }

            if (cardData.msr_track3Length > 0)
            {
                result += "Track 3: " + cardData.msr_track3 + "\r\n";
            }
            if (cardData.msr_encTrack3 != null)
            {
                result += "Track 3 Encrypted: " + Common.getHexStringFromBytes(cardData.msr_encTrack3) + "\r\n";
            }
            if (cardData.msr_hashTrack3 != null)
            {
                result += "Track 3 Hash: " + Common.getHexStringFromBytes(cardData.msr_hashTrack3) + "\r\n";
            }

            if (cardData.msr_KSN != null)
            {
                result += "KSN: " + Common.getHexStringFromBytes(cardData.msr_KSN) + "\r\n";
            }

            // The contactless clearing record is shown as hex and then as parsed TLV entries, one
            // "tag: value" line each.
            if ((cardData.emv_clearingRecord != null) && (cardData.emv_clearingRecord.Length > 0))
            {
                result += "\r\nCTLS Clearing Record: \r\n";
                result += Common.getHexStringFromBytes(cardData.emv_clearingRecord) + "\r\n";
                Dictionary<string, string> lookup = Common.processTLVUnencrypted(cardData.emv_clearingRecord, false);
                foreach (KeyValuePair<string, string> entry in lookup)
                {
                    result += entry.Key + ": " + entry.Value + "\r\n";
                }
                result += "\r\n\r\n";
            }


            // Unencrypted, encrypted and masked tag blocks are each shown as hex followed by
            // tlvToValues lines, framed by separator rows.
            if (cardData.emv_unencryptedTags != null && cardData.emv_unencryptedTags.Length > 0)
            {
                result += "\r\n======================== \r\n";
                result += "\r\nUnencrypted Tags: \r\n";
                result += Common.getHexStringFromBytes(cardData.emv_unencryptedTags) + "\r\n\r\n";
                result += tlvToValues(cardData.emv_unencryptedTags);
                result += "\r\n======================== \r\n";
            }

            if (cardData.emv_encryptedTags != null && cardData.emv_encryptedTags.Length > 0)
            {
                result += "\r\n======================== \r\n";
                result += "\r\nEncrypted Tags: \r\n";
                result += Common.getHexStringFromBytes(cardData.emv_encryptedTags) + "\r\n\r\n";
                result += tlvToValues(cardData.emv_encryptedTags);
                result += "\r\n======================== \r\n";
            }
            if (cardData.emv_maskedTags != null && cardData.emv_maskedTags.Length > 0)
            {
                result += "\r\n======================== \r\n";
                result += "\r\nMasked Tags: \r\n";
                result += Common.getHexStringFromBytes(cardData.emv_maskedTags) + "\r\n\r\n";
                result += tlvToValues(cardData.emv_maskedTags);
                result += "\r\n======================== \r\n";
            }

            if (cardData.emv_hasAdvise)
            {
                result += "CARD RESPONSE HAS ADVISE\r\n";
            }
            if (cardData.emv_hasReversal)
            {
                result += "CARD RESPONSE HAS REVERSAL\r\n";
            }
            // iccPresent and isCTLS use 1 for true and 2 for false; any other value prints
            // nothing.
            if (cardData.iccPresent == 1)
            {
                result += "ICC Present: TRUE\r\n";
            }
            if (cardData.iccPresent == 2)
            {
                result += "ICC Present: FALSE\r\n";
            }

            if (cardData.isCTLS == 1)
            {
                result += "CTLS Capture: " + "TRUE\r\n";
            }
            if (cardData.isCTLS == 2)
            {
                result += "CTLS Capture: " + "FALSE\r\n";
            }
            if (cardData.msr_extendedField != null && cardData.msr_extendedField.Length > 0)
            {
                result += "Extended Field Bytes: " + Common.getHexStringFromBytes(cardData.msr_extendedField) + "\r\n";
            }
            if (cardData.captureEncryptType == CAPTURE_ENCRYPT_TYPE.TRANSARMOR_PKI)
            {
                result += "Encryption Type: TRANS_ARMOR_PKI\r\n";
            }

            if (cardData.captureEncryptType == CAPTURE_ENCRYPT_TYPE.TRANSARMOR_TDES)
            {
                result += "Encryption Type: TRANS_ARMOR_TDES\r\n";
            }

            if (cardData.captureEncryptType == CAPTURE_ENCRYPT_TYPE.VOLTAGE)
            {
                result += "Encryption Type: VOLTAGE\r\n";
            }

            if (cardData.captureEncryptType == CAPTURE_ENCRYPT_TYPE.VISA_FPE)
            {
                result += "Encryption Type: VISA_FPE\r\n";
            }

            if (cardData.captureEncryptType == CAPTURE_ENCRYPT_TYPE.VERIFONE_FPE)
            {
                result += "Encryption Type: VERIFONE_FPE\r\n";
            }

            if (cardData.captureEncryptType == CAPTURE_ENCRYPT_TYPE.DESJARDIN)
            {
                result += "Encryption Type: DESJARDIN\r\n";
            }

            if (cardData.captureEncryptType == CAPTURE_ENCRYPT_TYPE.NOENCRYPTION)
            {
                result += "Encryption Type: NONE\r\n";
            }

            // The key variant line is written only for encrypted captures, and only for the data
            // and PIN variants.
            if (cardData.captureEncryptType != CAPTURE_ENCRYPT_TYPE.NOENCRYPTION)
            {
                if (cardData.msr_keyVariantType == KEY_VARIANT_TYPE.DATA_VARIANT)
                {
                    result += "Key Type: Data Variant\r\n";
                }
                else if (cardData.msr_keyVariantType == KEY_VARIANT_TYPE.PIN)
                {
                    result += "Key Type: PIN Variant\r\n";
                }
            }

            if (cardData.mac != null)
            {
                result += "MAC: " + Common.getHexStringFromBytes(cardData.mac) + "\r\n";
            }
            if (cardData.macKSN != null)
            {
                result += "MAC KSN: " + Common.getHexStringFromBytes(cardData.macKSN) + "\r\n";
            }
            if (cardData.msr_sessionID != null)
            {
                result += "Session ID: " + Common.getHexStringFromBytes(cardData.msr_sessionID) + "\r\n";
            }

            // The EMV verdict is added only on FINISHED events; codes not listed fall to the
            // default branch and are named through errorCode.getErrorString.
            if (cardData.Event == EVENT_TRANSACTION_DATA_Types.FINISHED)
            {
                switch (cardData.emv_resultCode)
                {
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_APPROVED:
                        result += "EMV RESULT: EMV_RESULT_CODE_APPROVED\r\n";
                        SetOutputText("APPROVED", ident);
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_APPROVED_OFFLINE:
                        SetOutputText("APPROVED", ident);
                        result += "EMV RESULT: EMV_RESULT_CODE_APPROVED_OFFLINE\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_DECLINED_OFFLINE:
                        result += "EMV RESULT: EMV_RESULT_CODE_DECLINED_OFFLINE\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_DECLINED:
                        result += "EMV RESULT: EMV_RESULT_CODE_DECLINED\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_GO_ONLINE:
                        result += "EMV RESULT: EMV_RESULT_CODE_GO_ONLINE\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_CALL_YOUR_BANK:
                        SetOutputText("CALL YOUR BANK", ident);
                        result += "EMV RESULT: EMV_RESULT_CODE_CALL_YOUR_BANK\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_NOT_ACCEPTED:
                        result += "EMV RESULT: EMV_RESULT_CODE_NOT_ACCEPTED\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_FALLBACK_TO_MSR:
                        result += "EMV RESULT: EMV_RESULT_CODE_FALLBACK_TO_MSR\r\n";
                        // SetOutputText clears the target box on empty text, so this wipes the
                        // device log before the fallback prompt is written.
                        SetOutputText("", ident);
                        // Looks up a prompt through getLCDDisplayMessage with a fixed two-byte
                        // language code and message id.
                        SetOutputText(getLCDDisplayMessage(new byte[] { 0x45, 0x4E }, 35), ident);
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_TIMEOUT:
                        result += "EMV RESULT: EMV_RESULT_CODE_TIMEOUT\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_AUTHENTICATE_TRANSACTION:
                        result += "EMV RESULT: EMV_RESULT_CODE_AUTHENTICATE_TRANSACTION\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_SWIPE_NON_ICC:
                        result += "EMV RESULT: EMV_RESULT_CODE_SWIPE_NON_ICC\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_CTLS_TWO_CARDS:
                        result += "EMV RESULT: EMV_RESULT_CODE_CTLS_TWO_CARDS\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_CTLS_TERMINATE:
                        result += "EMV RESULT: EMV_RESULT_CODE_CTLS_TERMINATE\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_CTLS_TERMINATE_TRY_ANOTHER:
                        result += "EMV RESULT: EMV_RESULT_CODE_CTLS_TERMINATE_TRY_ANOTHER\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_GO_ONLINE_CTLS:
                        result += "EMV RESULT: EMV_RESULT_CODE_GO_ONLINE_CTLS\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_FAILED:
                        result += "EMV RESULT: EMV_RESULT_CODE_FAILED\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_MSR_SWIPE_CAPTURED:
                        result += "EMV RESULT: EMV_RESULT_CODE_MSR_SWIPE_CAPTURED\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_REQUEST_ONLINE_PIN:
                        result += "EMV RESULT: EMV_RESULT_CODE_REQUEST_ONLINE_PIN\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_REQUEST_SIGNATURE:
                        result += "EMV RESULT: EMV_RESULT_CODE_REQUEST_SIGNATURE\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_ADVISE_REQUIRED:
                        result += "EMV RESULT: EMV_RESULT_CODE_ADVISE_REQUIRED\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_REVERSAL_REQUIRED:
                        result += "EMV RESULT: EMV_RESULT_CODE_REVERSAL_REQUIRED\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_ADVISE_REVERSAL_REQUIRED:
                        result += "EMV RESULT: EMV_RESULT_CODE_ADVISE_REVERSAL_REQUIRED\r\n";
                        break;
                    case EMV_RESULT_CODE.EMV_RESULT_CODE_NO_ADVISE_REVERSAL_REQUIRED:
                        result += "EMV RESULT: EMV_RESULT_CODE_NO_ADVISE_REVERSAL_REQUIRED\r\n";
                        break;
                    //Unexpected Conditions:
                    default:
                        result = result + "EMV RESULT: " + errorCode.getErrorString(cardData.emv_resultCode) + "\r\n";
                        break;
                }
            }

            // Each diagnostic field is printed only when above zero and is turned into text by the
            // matching errorCode lookup.
            if (cardData.emv_transaction_Error_Code > 0)
            {
                result += "Transaction Error: " + errorCode.getTransError(cardData.emv_transaction_Error_Code) + "\r\n";
            }
            if (cardData.emv_RF_State > 0)
            {
                result += "RF State: " + errorCode.getRFState(cardData.emv_RF_State) + "\r\n";
            }
            if (cardData.emv_ESC > 0)
            {
                result += "Extended Status Code: " + errorCode.getExtendedStatusCode(cardData.emv_ESC) + "\r\n";
            }
            if (cardData.emv_appErrorFn > 0)
            {
                result += "App Error Function: " + errorCode.getEMVAppErrorFn(cardData.emv_appErrorFn) + "\r\n";
            }
            if (cardData.emv_appErrorState > 0)
            {
                result += "App Error State: " + errorCode.getEMVAppErrorState(cardData.emv_appErrorState) + "\r\n";
            }

            // The contactless application name is printed only for a value above zero, after a
            // "Contactless Application: " label.
            if (cardData.ctlsApplication > 0)
            {
                result += "Contactless Application: ";
                switch (cardData.ctlsApplication)
                {
                    case CTLS_APPLICATION.CTLS_APPLICATION_AMEX:
                        result += "CTLS_APPLICATION_AMEX\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_DISCOVER:
                        result += "CTLS_APPLICATION_DISCOVER\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_MASTERCARD:
                        result += "CTLS_APPLICATION_MASTERCARD\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_VISA:
                        result += "CTLS_APPLICATION_VISA\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_SPEEDPASS:
                        result += "CTLS_APPLICATION_SPEEDPASS\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_GIFT_CARD:
                        result += "CTLS_APPLICATION_GIFT_CARD\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_DINERS_CLUB:
                        result += "CTLS_APPLICATION_DINERS_CLUB\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_EN_ROUTE:
                        result += "CTLS_APPLICATION_EN_ROUTE\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_JCB:
                        result += "CTLS_APPLICATION_JCB\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_VIVO_DIAGNOSTIC:
                        result += "CTLS_APPLICATION_VIVO_DIAGNOSTIC\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_HID:
                        result += "CTLS_APPLICATION_HID\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_MSR_SWIPE:
                        result += "CTLS_APPLICATION_MSR_SWIPE\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_RESERVED:
                        result += "CTLS_APPLICATION_RESERVED\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_DES_FIRE_TRACK_DATA:
                        result += "CTLS_APPLICATION_DES_FIRE_TRACK_DATA\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_DES_FIRE_RAW_DATA:
                        result += "CTLS_APPLICATION_DES_FIRE_RAW_DATA\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_RBS:
                        result += "CTLS_APPLICATION_RBS\r\n";
                        break;
                    case CTLS_APPLICATION.CTLS_APPLICATION_VIVO_COMM:
                        result += "CTLS_APPLICATION_VIVO_COMM\r\n";
                        break;
                }

            }
            // SetOutputText trims trailing line breaks from the block and adds one CRLF.
            SetOutputText(result, ident);
            result = "";
        }

        /// <summary>
        /// Parses a TLV byte block with Common.processTLVUnencrypted and returns one "key: value"
        /// line per entry in dictionary order; an empty parse gives "".
        /// </summary>
        private string tlvToValues(byte[] tlv)
        {
            string tmpStr = "";
            Dictionary<string, string> unencrypted = Common.processTLVUnencrypted(tlv, false);
            foreach (KeyValuePair<string, string> entry in unencrypted)
            {
                tmpStr += entry.Key + ": " + entry.Value + "\r\n";
            }
            unencrypted.Clear();
            unencrypted = null;
            return tmpStr;
        }

        /// <summary>
        /// Renders an LCD message list into lcdMessageLabel and the device log. Bytes are read in pairs: a
        /// mode byte with the high bit set means the next byte is a message id, looked up by
        /// getLCDDisplayMessage and appended. A mode byte without it makes the array raw ASCII
        /// text, taken from index 1 and dropping the last byte. Example: {0x01,'H','i',0x00} gives
        /// "Hi". A lone trailing mode byte is skipped.
        /// </summary>
        private void showMessageOnLCD(byte[] language, byte[] message, string ident)
        {
            if (message == null) return;
            StringBuilder result = new StringBuilder();
            int idx = 0;
            while (idx < message.Length)
            {
                byte mode = message[idx++];
                if (idx < message.Length)
                {
                    if ((mode & 0x80) == 0x80)
                    {
                        result.Append(getLCDDisplayMessage(language, message[idx++]));
                    }
                    else
                    {
                        // rest has Length - 2 bytes copied from index 1, so both the first mode
                        // byte and the final byte are left out.
                        byte[] rest = new byte[message.Length - 2];
                        Array.Copy(message, 1, rest, 0, rest.Length);
                        lcdMessageLabel.Text = Encoding.ASCII.GetString(rest);
                        SetOutputText("\r\n" + Encoding.ASCII.GetString(rest) + "\r\n", ident);
                        return;
                    }
                }
            }
            lcdMessageLabel.Text = result.ToString();
            SetOutputText("\r\n" + result.ToString() + "\r\n", ident);
        }

        /// <summary>
        /// Turns an id and a language into display text: ids above 0x7E return "". The first two
        /// bytes of language are read as ASCII and upper-cased, so "fr" maps to French. FR, EF, ES,
        /// PT, ZH and JA select a language and anything else stays English. language must hold at
        /// least two bytes. The result is the message and the button text joined by CRLF.
        /// </summary>
        public static string getLCDDisplayMessage(byte[] language, int id)
        {
            if (id > 0x7E) return "";
            ASCIIEncoding enc = new ASCIIEncoding();
            string message = "";
            string button = "";
            string lang = enc.GetString(language, 0, 2).ToUpper();
            DisplayMessages.DISPLAY_MESSAGE_LANGUAGE langCode = DisplayMessages.DISPLAY_MESSAGE_LANGUAGE.ENGLISH;
            if (lang.Equals("FR"))
            {
                langCode = DisplayMessages.DISPLAY_MESSAGE_LANGUAGE.FRENCH;
            }
            if (lang.Equals("EF"))
            {
                langCode = DisplayMessages.DISPLAY_MESSAGE_LANGUAGE.ENGLISH_FRENCH;
            }
            if (lang.Equals("ES"))
            {
                langCode = DisplayMessages.DISPLAY_MESSAGE_LANGUAGE.SPANISH;
            }
            if (lang.Equals("PT"))
            {
                langCode = DisplayMessages.DISPLAY_MESSAGE_LANGUAGE.PORTUGUESE;
            }
            if (lang.Equals("ZH"))
            {
                langCode = DisplayMessages.DISPLAY_MESSAGE_LANGUAGE.CHINESE;
            }
            if (lang.Equals("JA"))
            {
                langCode = DisplayMessages.DISPLAY_MESSAGE_LANGUAGE.KANJI;
            }
            DisplayMessages.retrieveMessage(langCode, (DisplayMessages.DISPLAY_MESSAGE_IDENTIFIER)id, ref message, ref button);
            return message + "\r\n" + button;
        }

        /// <summary>
        /// Finds a tab control for an ident: type 1 is the log TextBox and type 3 the action
        /// button; other types give null. A cache hit returns at once. Otherwise the tab is fetched
        /// through getLogTab, which creates one for a new ident. Its controls are then scanned by
        /// Tag: the log box carries "result" and the button carries the ident. A hit refreshes the
        /// cache.
        /// </summary>
        private object getTabObject(string ident, int type)
        {
            if (type == 1 && resultsDict.ContainsKey(ident))
            {
                return resultsDict[ident];
            }
            if (type == 3 && buttonDict.ContainsKey(ident))
            {
                return buttonDict[ident];
            }
            TabPage page = getLogTab(ident);
            if (page == null) return null;
            foreach (Control c in page.Controls)
            {
                // Tags are read as strings; controls with no tag or an empty tag are skipped.
                string tag = (string)c.Tag;
                if (tag != null && tag.Length > 0)
                {
                    if (type == 1 && tag.Equals("result"))
                    {
                        if (resultsDict.ContainsKey(ident))
                        {
                            resultsDict.Remove(ident);
                        }
                        resultsDict.Add(ident, (TextBox)c);
                        return (TextBox)c;
                    }
                    if (type == 3 && tag.Equals(ident))
                    {
                        if (buttonDict.ContainsKey(ident))
                        {
                            buttonDict.Remove(ident);
                        }
                        buttonDict.Add(ident, (Button)c);
                        return (Button)c;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same lookup as the ident overload, but the ident comes from the page title and no tab is
        /// ever created.
        /// </summary>
        private object getTabObject(TabPage page, int type)
        {
            if (page == null) return null;
            string ident = page.Text;
            if (type == 1 && resultsDict.ContainsKey(ident))
            {

                return resultsDict[ident];
            }
            if (type == 3 && buttonDict.ContainsKey(ident))
            {
                return buttonDict[ident];
            }
            foreach (Control c in page.Controls)
            {
                string tag = (string)c.Tag;
                if (tag != null && tag.Length > 0)
                {
                    if (type == 1 && tag.Equals("result"))
                    {
                        if (resultsDict.ContainsKey(ident))
                        {
                            resultsDict.Remove(ident);
                        }
                        resultsDict.Add(ident, (TextBox)c);
                        return (TextBox)c;
                    }
                    if (type == 3 && tag.Equals(ident))
                    {
                        if (buttonDict.ContainsKey(ident))
                        {
                            buttonDict.Remove(ident);
                        }
                        buttonDict.Add(ident, (Button)c);
                        return (Button)c;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the tab titled ident. The last remaining tab is never removed: its log is
        /// cleared, it is retitled "No Device" and its button is retagged to match, so getLogTab
        /// can take it over for the next device. Either way the controls cached under ident are
        /// dropped. Exceptions inside are caught and the method returns.
        /// </summary>
        private void removeTab(string ident)
        {
            lock (tabLock)
            {
                try
                {
                    if ((Devices != null) &&
                    (Devices.TabCount == 1) &&
                    (Devices.TabPages[0].Text.Equals(ident))
                    )
                    {
                        TextBox results = (TextBox)getTabObject(Devices.TabPages[0], 1);
                        // Without a log box on the last tab, nothing is renamed.
                        if (results == null) return;
                        results.Text = "";

                        Button button = (Button)getTabObject(Devices.TabPages[0], 3);

                        Devices.TabPages[0].Text = "No Device";

                        if (button == null) return;
                        // Button tags must equal the tab title for getTabObject's type 3 scan to
                        // find them, so the tag follows the rename.
                        button.Tag = "No Device";
                        return;
                    }

                    TabPage removeTab = null;
                    foreach (TabPage page in Devices.TabPages)
                    {
                        if (page.Text.Equals(ident))
                        {
                            removeTab = page;
                            break;
                        }
                    }
                    if (removeTab != null)
                    {
                        this.Devices.TabPages.Remove(removeTab);
                    }
                    return;
                }
                catch { return; }
                finally
                {
                    // Controls cached under this title belong to a page that is gone or renamed.
                    resultsDict.Remove(ident);
                    buttonDict.Remove(ident);
                }
            }
        }

        /// <summary>
        /// True only when name is one of the whitelisted properties; null and empty names give
        /// false.
        /// </summary>
        private bool copySource(string name)
        {
            if (name == null || name.Length == 0) return false;
            foreach (string match in properties)
            {
                if (name.Equals(match)) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns, and if needed creates, the log tab for ident. null, "" and "app" give null, so
        /// their output goes to sdkOutput. A lone "No Device" placeholder is taken over and
        /// renamed; an existing tab is found by title. Otherwise a new page is cloned from the
        /// first page, with button, heading and log box cloned from the designer's executeTransactionButton,
        /// deviceLogLabel and tbOutput.
        /// </summary>
        private TabPage getLogTab(string ident)
        {
            lock (tabLock)
            {
                if (ident == null) return null;
                if (ident.Equals("app")) return null;
                if (ident.Length == 0) return null;
                if ((Devices.TabCount == 1) && (Devices.TabPages[0].Text.Equals("No Device")))
                {
                    // Takeover: the placeholder's log is cleared, the tab and its button are
                    // renamed to the ident, their "No Device" cache entries are dropped, and a
                    // Config is registered; the placeholder is assumed to still hold its log box
                    // and button.
                    TextBox results = (TextBox)getTabObject(Devices.TabPages[0], 1);
                    results.Text = "";

                    Button button = (Button)getTabObject(Devices.TabPages[0], 3);
                    Devices.TabPages[0].Text = ident;

                    button.Tag = ident;
                    resultsDict.Remove("No Device");
                    buttonDict.Remove("No Device");

                    if (!config.ContainsKey(ident))
                    {
                        config.Add(ident, new Config());
                    }
                    return Devices.TabPages[0];
                }

                foreach (TabPage page in Devices.TabPages)
                {
                    if (page.Text.Equals(ident))
                    {
                        return page;
                    }
                }

                TabPage newTab = new TabPage();
                // Only whitelisted public properties are copied from the first page, so child
                // controls are not; the button, heading and log box are built and added by hand
                // below.
                PropertyInfo[] sourceProperties = Devices.TabPages[0].GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty);
                foreach (PropertyInfo info in sourceProperties)
                {
                    if (copySource(info.Name))
                    {
                        object val = info.GetValue(Devices.TabPages[0], null);
                        info.SetValue(newTab, val, null);
                    }
                }
                // Overwrites the title copied from the template page; the title is how tabs are
                // found again.
                newTab.Text = ident;

                Button newButton = new Button();
                newTab.Controls.Add(newButton);

                Label deviceLogLabelCopy = new Label();
                newTab.Controls.Add(deviceLogLabelCopy);

                TextBox tbOutputCopy = new TextBox();
                newTab.Controls.Add(tbOutputCopy);

                // Any cached controls for this ident are replaced by the new tab's own.
                if (resultsDict.ContainsKey(ident))
                {
                    resultsDict.Remove(ident);
                }
                resultsDict.Add(ident, tbOutputCopy);

                if (buttonDict.ContainsKey(ident))
                {
                    buttonDict.Remove(ident);
                }
                buttonDict.Add(ident, newButton);

                PropertyInfo[] buttonInfo = this.executeTransactionButton.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty);
                foreach (PropertyInfo info in buttonInfo)
                {
                    if (copySource(info.Name))
                    {
                        object val = info.GetValue(executeTransactionButton, null);
                        info.SetValue(newButton, val, null);
                    }
                }

                // The copied Tag is replaced by the ident, which executeTransactionButton_Click reads on
                // click; Click must be wired here because handlers are not properties and are not
                // copied.
                newButton.Tag = ident;
                newButton.Click += new EventHandler(this.executeTransactionButton_Click);


                PropertyInfo[] labelInfo = this.deviceLogLabel.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty);
                foreach (PropertyInfo info in labelInfo)
                {
                    if (copySource(info.Name))
                    {
                        object val = info.GetValue(deviceLogLabel, null);
                        info.SetValue(deviceLogLabelCopy, val, null);
                    }
                }


                // The copied properties include Tag "result", Dock Fill, ReadOnly and the
                // monospaced font, so the clone is found and laid out like the template log.
                PropertyInfo[] tbOutputInfo = this.tbOutput.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty);
                foreach (PropertyInfo info in tbOutputInfo)
                {
                    if (copySource(info.Name))
                    {
                        object val = info.GetValue(tbOutput, null);
                        info.SetValue(tbOutputCopy, val, null);
                    }
                }

                if (!config.ContainsKey(ident))
                {
                    config.Add(ident, new Config());
                }

                // Text was copied from the template log and is cleared so the new device starts
                // with an empty log.
                tbOutputCopy.Text = "";
                Devices.Controls.Add(newTab);

                // WinForms docks controls from the back of the z-order forward, so bringing the
                // log box to the front last lets the Fill box take the space left between the Top
                // heading and the Bottom button.
                newButton.BringToFront();
                deviceLogLabelCopy.BringToFront();
                tbOutputCopy.BringToFront();
                return newTab;
            }
        }

        /// <summary>
        /// Enables the action button on ident's tab, marshalling to the UI thread first; getLogTab
        /// may create the tab if it does not exist yet.
        /// </summary>
        private void enableButton(string ident)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    enableButton(ident);
                }));
                return;
            }

            TabPage page = getLogTab(ident);
            if (page != null)
            {
                Button findButton = (Button)getTabObject(page, 3);
                if (findButton != null)
                {
                    findButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Disables the action button on ident's tab in the same way as enableButton.
        /// </summary>
        private void disableButton(string ident)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    disableButton(ident);
                }));
                return;
            }

            TabPage page = getLogTab(ident);
            if (page != null)
            {
                Button findButton = (Button)getTabObject(page, 3);
                if (findButton != null)
                {
                    findButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Receives a Worldpay result, marshalled to the UI thread. Card data, if any, is formatted
        /// by displayCardData; then the result code, the raw XML reply, the receipt label text and,
        /// when present, the built receipt are appended to the device log. getReceipt may open a
        /// signature dialog, so this can block on the user.
        /// </summary>
        private void WPCallback(IDTechSDK.IDT_DEVICE_Types sender, string xmlResponse, RETURN_CODE resultCode, EMV_RESULT_CODE emvCode, string ident, IDTTransactionData cardData, IDTechSDK.WorldPay.ReceiptData receipt)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    WPCallback(sender, xmlResponse, resultCode, emvCode, ident, cardData, receipt);
                }));
                return;
            }

            if (cardData != null)
            {
                SetOutputText("\r\n\r\n", "app");
                displayCardData(cardData, ident);
            }

            SetOutputText("\r\n\r\nResponse received from Worldpay: " + resultCode.ToString() + "\r\n\r\n", ident);
            // An empty text would clear the log, so a result without an XML reply writes none.
            if (!string.IsNullOrEmpty(xmlResponse)) SetOutputText(xmlResponse, ident);
            // The receipt label from tbReceiptLabel is written only when card data came back.
            if (cardData != null) SetOutputText(tbReceiptLabel.Text + "\r\n\r\n", ident);

            if (receipt != null)
            {
                SetOutputText(getReceipt(receipt), ident);
            }
        }

        /// <summary>
        /// Click handler shared by every tab's action button; the button's Tag carries the device
        /// ident. Each click applies the network-check setting and re-registers MessageCallBack. It
        /// then either forwards or deletes the stored transaction named in forwardID, or builds a
        /// new transaction from the panel fields. Start status is logged here; the final result
        /// comes back through WPCallback.
        /// </summary>
        private void executeTransactionButton_Click(object sender, EventArgs e)
        {
            IDTechSDK.WorldPay.bypassNetworkChecking = bypassNetworkChecking.Checked;
            IDTechSDK.IDT_Device.setCallbackIP(MessageCallBack, "");
            string ident = (string)((System.Windows.Forms.Button)sender).Tag;
            // A null text clears this device's log before the new run.
            SetOutputText(null, ident);
            WorldPay wp = new WorldPay();
            if (forwardTransaction.Checked)
            {
                try
                {
                    string pass = "";
                    if (usePassword.Checked)
                    {
                        pass = tbPassword.Text;
                    }

                    // The last argument of wp.forwardTransaction is false. cbDelete chooses between
                    // deleting and forwarding the stored transaction, and the password is sent
                    // only when usePassword is checked. Any exception, such as a malformed GUID,
                    // is reported as an invalid stored transaction GUID in the shared log.
                    RETURN_CODE rt = wp.forwardTransaction(WPCallback, forwardID.Text, pass, ident, cbDelete.Checked, false);
                    if (rt == RETURN_CODE.DO_SUCCESS)
                    {
                        if (cbDelete.Checked)
                        {
                            // Status lines go to the SDK's current ident, which need not be the
                            // device whose button was clicked.
                            tbOutputAppendText("Transaction successfully deleted from stored transactions\r\n", IDT_Device.currentIdent());
                        }
                        else
                        {
                            tbOutputAppendText("Forward Transaction Request Sent Successful\r\n", IDT_Device.currentIdent());
                        }
                    }
                    else
                    {
                        if (cbDelete.Checked)
                        {
                            // Error codes are shown as unsigned 16-bit hex without padding, e.g. a
                            // code of 31 prints as "0x1F", followed by the errorCode text.
                            tbOutputAppendText("Delete Stored Transaction failed Error Code: 0x" + String.Format("{0:X}", (ushort)rt) + ": " + errorCode.getErrorString(rt) + "\r\n", IDT_Device.currentIdent());
                        }
                        else
                        {
                            tbOutputAppendText("Forward Transaction Request Sent failed Error Code: 0x" + String.Format("{0:X}", (ushort)rt) + ": " + errorCode.getErrorString(rt) + "\r\n", IDT_Device.currentIdent());
                        }
                    }
                }
                catch
                {
                    SetOutputText("Invalid Stored Transaction GUID provided", "app");
                }
            }
            else
            {
                WorldPay.WorldPayData wpd = new WorldPay.WorldPayData();
                // Storage password and memo are set only when their check boxes are ticked;
                // otherwise the WorldPayData defaults remain.
                wpd.storeTransaction = storeTransaction.Checked;
                if (usePassword.Checked)
                {
                    wpd.storagePassword = tbPassword.Text;
                }
                if (cbMemo.Checked)
                {
                    wpd.storageMemo = tbMemo.Text;
                }
                wpd.declinePartial = declinePartial.Checked;
                wpd.transactionID = tbTransactionID.Text;
                wpd.deviceID = ident;
                wpd.accountID = accountID.Text;
                wpd.license = license.Text;
                wpd.storeOnHostNetworkError = cbStore.Checked;
                wpd.accountToken = accountToken.Text;
                wpd.acceptorID = acceptorID.Text;
                // The combo's list position is cast straight to WorldPay.TRANSACTION_TYPE, so the
                // item order in the designer must follow that enum's order.
                wpd.transactionType = (WorldPay.TRANSACTION_TYPE)transactiontype.SelectedIndex;
                wpd.amount = Amount.Text;
                // timeout must be an integer string such as "30"; otherwise the transaction is not
                // started and the shared log says so.
                int seconds;
                if (!int.TryParse(timeout.Text, out seconds))
                {
                    SetOutputText("Invalid Timeout provided", "app");
                    return;
                }
                wpd.timeout = seconds;
                wpd.isTest = demo.Checked;
                wpd.msrOnly = msronly.Checked;
                wpd.referenceNumber = referencenumber.Text;
                wpd.terminalID = terminalid.Text;
                wpd.ticketNumber = ticketnumber.Text;
                wpd.duplicateCheck = duplicatecheckdisableflag.Checked;
                wpd.duplicateOverride = duplicateoverrideflag.Checked;
                wpd.enableCTLS = enableCTLS.Checked;
                wpd.isSimulated = simulated.Checked;

                // returnRequest is a setting of the WorldPay object itself, not of the request
                // data.
                wp.returnRequest = returnRequest.Checked;


                // The interface override is the combo position 0 to 7, not its text.
                wpd.interfaceOverride = interfaceOverride.SelectedIndex;

                wpd.authAmount = this.authAmount.Text;
                wpd.additionalTags = this.addTags.Text;

                // executeTransaction only reports whether the transaction started; its outcome
                // arrives later in WPCallback.
                RETURN_CODE c = wp.executeTransaction(wpd, WPCallback, false, "");
                if (c == RETURN_CODE.DO_SUCCESS)
                {
                    tbOutputAppendText("\r\n\r\n\r\nStart Transaction Successful\r\n", IDT_Device.currentIdent());
                }
                else
                {
                    tbOutputAppendText("Start transaction failed Error Code: 0x" + String.Format("{0:X}", (ushort)c) + ": " + errorCode.getErrorString(c) + "\r\n", IDT_Device.currentIdent());
                }
            }
        }


        /// <summary>
        /// Ident the SDK currently treats as its device; used to route status messages from menu
        /// actions.
        /// </summary>
        private string getIdentValue()
        {
            return IDT_Device.currentIdent();
        }
        /// <summary>
        /// Keeps sel, the visible tab and the SDK's current device in step with the list; getLogTab
        /// may create a tab for the newly selected ident. A null selection empties sel and leaves
        /// the SDK device unchanged.
        /// </summary>
        private void connectedDevicesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            sel = (string)this.connectedDevicesList.SelectedItem;
            if (sel != null)
            {
                TabPage page = this.getLogTab(sel);
                if (page != null)
                {
                    Devices.SelectedTab = page;
                }

                IDTechSDK.IDT_Device.setDeviceType(sel);
            }
            else
            {
                sel = "";
            }
        }

        /// <summary>
        /// Runs after FormClosing has closed all devices; Application.Exit ends the message loop.
        /// </summary>
        private void ValreVik_FormClosed(object sender, FormClosedEventArgs e)
        {
            formIsClosing = true;
            Application.Exit();
        }


        /// <summary>
        /// Appends text unchanged to the log of ident, marshalling through tbOutput, which shares
        /// the form's UI thread. An empty ident falls back to IDT_Device._path. An ident with no
        /// tab and no cached box writes to sdkOutput, and "app" also ends there because getLogTab
        /// gives it no tab. Null or empty text clears the target box. Errors from AppendText are
        /// caught.
        /// </summary>
        private void tbOutputAppendText(string text, string ident)
        {
            if (this.tbOutput.InvokeRequired)
            {
                try
                {
                    SetTextCallback d = new SetTextCallback(tbOutputAppendText);
                    this.Invoke(d, new object[] { text, ident });
                }
                catch { }
            }
            else
            {
                if (ident == null || ident.Length == 0)
                {
                    ident = IDT_Device._path;
                }

                TextBox outputBox = (TextBox)getTabObject(ident, 1);
                if (outputBox == null)
                {
                    outputBox = this.sdkOutput;
                }

                if (text == null || text.Length == 0)
                {
                    outputBox.Text = "";
                    return;
                }

                try
                {
                    outputBox.AppendText(text);
                }
                catch (Exception)
                {
                }


            }
            text = "";
        }

        /// <summary>
        /// Like tbOutputAppendText, but "app" goes straight to sdkOutput and each text becomes
        /// exactly one line. Trailing CR and LF are trimmed and one CRLF added, e.g.
        /// "APPROVED\r\n\r\n" becomes "APPROVED\r\n". Null or empty text clears the target box,
        /// which callers use to wipe a device log.
        /// </summary>
        private void SetOutputText(string text, string ident = "app")
        {
            if (this.tbOutput.InvokeRequired)
            {
                try
                {
                    SetTextCallback d = new SetTextCallback(SetOutputText);
                    this.Invoke(d, new object[] { text, ident });
                }
                catch { }
            }
            else
            {
                if (ident == null || ident.Length == 0)
                {
                    ident = IDT_Device._path;
                }

                TextBox outputBox = null;

                if(ident.Equals("app"))
                    {
                    outputBox = this.sdkOutput;
                    }
                        else
                        {
                    outputBox = (TextBox)getTabObject(ident, 1);
                    }

                if (outputBox == null)
                {
                    outputBox = this.sdkOutput;
                }

                if (text == null || text.Length == 0)
                {
                    outputBox.Text = "";
                    return;
                }

                try
                {
                    text = text.TrimEnd('\r', '\n');
                    outputBox.AppendText(text + "\r\n");
                }
                catch (Exception)
                {
                }


            }
            text = "";
        }

        /// <summary>
        /// Sets the window title, re-invoking on the UI thread when needed.
        /// </summary>
        private void SetTitleText(string text)
        {
            if (this.InvokeRequired)
            {
                SetTitleTextCallback d = new SetTitleTextCallback(SetTitleText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.Text = text;
            }
        }

        /// <summary>
        /// New devices found by the scan are reported as CONNECTED events through MessageCallBack.
        /// </summary>
        private void rescanForDevicesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IDTechSDK.Profile.discoverDevice();
        }

        /// <summary>
        /// Lists numbers of COM ports that no listed device already uses: "COM3" gives 3, but it is
        /// skipped if any list entry ends with "COM3". Names whose suffix is not a number throw
        /// inside Convert.ToInt32 and are skipped; non-positive numbers are dropped.
        /// </summary>
        private List<int> getavailablePorts()
        {
            List<int> foundValues = new List<int>();
            string[] values = System.IO.Ports.SerialPort.GetPortNames();
            if (values != null && values.Length > 0)
            {
                foreach (String s in values)
                {
                    if (s != null && s.StartsWith("COM"))
                    {
                        int val = 0;
                        try
                        {
                            val = Convert.ToInt32(s.Substring(3));
                            if (connectedDevicesList.Items.Count > 0)
                            {
                                foreach (String t in connectedDevicesList.Items)
                                {
                                    if (t.EndsWith(s))
                                    {
                                        val = 0;
                                    }
                                }
                            }
                            if (val > 0)
                            {
                                foundValues.Add(val);
                            }
                        }
                        catch { }
                    }
                }
            }
            return foundValues;
        }

        /// <summary>
        /// Shared by every Serial Port menu item; the device type is taken from the item's text.
        /// With one free port it is used directly. With several, the user is prompted and the first
        /// port is the default; an entry that is empty, non-numeric or not above zero keeps that
        /// default. A number not in the list is still passed through. The chosen baud, 0 for the
        /// device default, goes to useSerialPort.
        /// </summary>
        private void serialDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<int> ports = getavailablePorts();

            if (ports == null || (ports != null && ports.Count == 0))
            {
                MessageBox.Show("No available COM ports to open", "No COM Ports", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            IDT_DEVICE_Types selectedType = Profile.deviceTypeFromName(((ToolStripMenuItem)sender).Text.Trim());
            int port = ports[0];
            if (ports.Count > 1)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Please choose from the following COM ports:");
                foreach (int x in ports)
                {
                    sb.Append(x.ToString() + "   ");
                }
                sb.AppendLine("");

                string input = Microsoft.VisualBasic.Interaction.InputBox(sb.ToString(), "Data", ports[0].ToString(), -1, -1);
                int entry = 0;
                try
                {
                    entry = Convert.ToInt32(input);
                }
                catch { }
                if (entry > 0)
                {
                    port = entry;
                }

            }

            bool success = false;
            if (baud == 0)
            {
                success = IDT_Device.useSerialPort(selectedType, port, 0, "");
            }
            else
            {
                success = IDT_Device.useSerialPort(selectedType, port, baud, "");
            }

            if (!success)
            {
                this.tbOutputAppendText("Failed to locate device on specified COM port", this.getIdentValue());
                return;
            }
            // The device type is set as UART only after useSerialPort succeeds.
            IDT_Device.setDeviceType(selectedType, DEVICE_INTERFACE_Types.SDK_UART, DEVICE_PROTOCOL_Types.IDTECH_DEFAULT, "", -1);
        }

        private void connectUsingTLS12ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            connectIP(true);
        }

        private void connectWithoutTLS12ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            connectIP(false);
        }

        /// <summary>
        /// Prompts for an address, pre-filled with the last one that worked, and opens a socket
        /// with or without TLS 1.2. A cancelled or empty prompt gives "", which is logged and stops
        /// the connect. The address is remembered only on success, and the device list is then
        /// refreshed.
        /// </summary>
        private void connectIP(bool useTLS)
        {
            string ident = this.getIdentValue();
            string entry = Interaction.InputBox("What IP Address Is The VP6800 Located At?", "IP Address", _lastIP, -1, -1);

            if (entry.Length == 0)
            {
                this.tbOutputAppendText("No IP Address specified.  \r\n", ident);
                return;
            }


            if (!IDT_Device.SharedController.ip_connectToSocket(entry, useTLS, 1, IDT_DEVICE_Types.IDT_Device_UniPayIII, DEVICE_PROTOCOL_Types.IDTECH_NEO, false, 6000, 6000, 15, 0))
            {
                tbOutputAppendText("Attempted connection to \"" + entry + "\" failed.  \r\n", ident);
                return;
            }
            _lastIP = entry;
            refreshDevices();
        }

        /// <summary>
        /// Closes the selected device and refreshes, which also removes or resets its tab.
        /// </summary>
        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.connectedDevicesList.SelectedItem != null)
            {
                IDTechSDK.Profile.closeDevice((string)this.connectedDevicesList.SelectedItem);
                refreshDevices();
            }
            else
            {
                MessageBox.Show("No device selected that can be disconnected.", "No Device", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

        }

        /// <summary>
        /// Baud Rate items act as a radio group: all are unchecked and the clicked one checked. The
        /// default item sets 0; any other item's text is the rate, e.g. "57600" gives 57600.
        /// </summary>
        private void baudRate_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            this.bDefault.Checked = false;
            this.b2400.Checked = false;
            this.b4800.Checked = false;
            this.b9600.Checked = false;
            this.b19200.Checked = false;
            this.b38400.Checked = false;
            this.b57600.Checked = false;
            this.b115200.Checked = false;
            item.Checked = true;
            if (item.Name.Equals("bDefault"))
            {
                baud = 0;
                return;
            }
            baud = Convert.ToInt32(item.Text);
        }

        /// <summary>
        /// Puts a networked device into standby by IP. The prompt defaults to currentIPAddress when
        /// set, otherwise to a fixed address; an empty reply is logged and nothing is sent.
        /// </summary>
        private void standbyModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string ident = this.getIdentValue();
            //check for current ip address
            string val = currentIPAddress;
            if (currentIPAddress == null || currentIPAddress.Length == 0)
            {
                val = "10.12.32.98";
            }

            string entry = Interaction.InputBox("What IP Address Is NEO 2 Device To Put Into Standby Located At?", "Close IP Address", val, -1, -1);


            if (entry.Length == 0)
            {
                this.tbOutputAppendText("No IP Address specified.  \r\n", ident);
                return;
            }


            RETURN_CODE rt = IDT_Device.SharedController.device_enterStandbyMode(entry);
            if (rt == RETURN_CODE.DO_SUCCESS)
            {
                this.tbOutputAppendText("Standby Mode Successful\r\n", ident);
            }
            else
            {
                this.tbOutputAppendText("Standby Mode Error Code: 0x" + String.Format("{0:X}", (ushort)rt) + ": " + errorCode.getErrorString(rt) + "\r\n", ident);
            }
        }

        /// <summary>
        /// Wakes a device by IP: device_wakeDevice takes the MAC first and the IP second, and the
        /// MAC is left empty here.
        /// </summary>
        private void wakeAllDevicesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string ident = this.getIdentValue();
            string entry = Interaction.InputBox("What IP Address To Wake?", "IP Address", "10.12.34.42", -1, -1);
            if (entry.Length == 0)
            {
                this.tbOutputAppendText("Invalid IP address.  \r\n", ident);
                return;
            }

            RETURN_CODE rt = IDT_Device.device_wakeDevice("", entry);
            if (rt == RETURN_CODE.DO_SUCCESS)
            {
                this.tbOutputAppendText("Wake Executed Successful\r\n", ident);
            }
            else
            {
                this.tbOutputAppendText("Wake  Error Code: 0x" + String.Format("{0:X}", (ushort)rt) + ": " + errorCode.getErrorString(rt) + "\r\n", ident);
            }
        }

        /// <summary>
        /// Wakes a device by MAC. Only the length is checked: exactly 12 characters pass, so a
        /// colon-separated form (17 characters) is rejected. The IP argument is left empty.
        /// </summary>
        private void wakeDeviceByMACToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string ident = this.getIdentValue();
            string entry = Interaction.InputBox("What MAC Address To Wake?", "MAC Address", "782079001028", -1, -1);
            if (entry.Length != 12)
            {
                this.tbOutputAppendText("Invalid MAC address.  \r\n", ident);
                return;
            }

            RETURN_CODE rt = IDT_Device.device_wakeDevice(entry, "");
            if (rt == RETURN_CODE.DO_SUCCESS)
            {
                this.tbOutputAppendText("Wake Executed Successful\r\n", ident);
            }
            else
            {
                this.tbOutputAppendText("Wake  Error Code: 0x" + String.Format("{0:X}", (ushort)rt) + ": " + errorCode.getErrorString(rt) + "\r\n", ident);
            }

        }

        /// <summary>
        /// Wired to TextChanged of the credential and terminal ID boxes; returns at once while
        /// inLoad is set.
        /// </summary>
        private void saveSettings(object sender, EventArgs e)
        {
            if (inLoad) return;
        }

        /// <summary>
        /// After confirmation, reads Worldpay_Device_Config.json from the executable's folder and
        /// sends it to the selected device as a configuration WRITE. Any read failure, such as a
        /// missing file, is logged and stops the send; with nothing selected, ident is null and is
        /// passed as is.
        /// </summary>
        private void configureSelectedDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult res = MessageBox.Show("Start device configuration with WorldPay Terminal Settings, AIDs and CAPKs?", "Configure Device?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (res != DialogResult.OK) return;

            string ident = (string)this.connectedDevicesList.SelectedItem;

            string json = "";
            try
            {
                json = System.IO.File.ReadAllText(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\Worldpay_Device_Config.json");
            }
            catch
            {
                this.tbOutputAppendText("Could not read configuration file from disk.\r\n", ident);
                return;
            }

            RETURN_CODE rt = IDT_Device.SharedController.device_sendConfiguration(json, IDTechSDK.VC_OPERATION_TYPE.WRITE, false, ident, false);
            if (rt == RETURN_CODE.DO_SUCCESS)
            {
                this.tbOutputAppendText("ViVOconfig Success: \r\n", ident);
            }
            else
            {
                this.tbOutputAppendText("ViVOconfig Result Code: 0x" + String.Format("{0:X}", (ushort)rt) + ": " + errorCode.getErrorString(rt) + "\r\n", ident);
            }
        }

        /// <summary>
        /// Builds a plain-text receipt 32 columns wide for monospaced output: header, sale type,
        /// outcome, entry method, card and amount fields, EMV data lines and a CVM footer. Empty
        /// approvedAmount and result on the receipt object are overwritten with "0.00" and "Unknown
        /// Response", so the caller sees the changed values. A signature CVM opens a modal Yes/No
        /// dialog before the footer is written.
        /// </summary>
        public string getReceipt(WorldPay.ReceiptData receipt)
        {
            if (receipt == null) return "";
            string result = "";
            result += "================================";
            // printCenter adds no line break of its own, so each centred part is followed by a
            // padded "\r\n".
            result += printCenter("\r\n");
            result += printCenter("RECEIPT");
            result += printCenter("\r\n");
            result += "================================";
            result += printCenter("\r\n");

            string dt = receipt.dateTime.ToString("yyyy/MM/dd HHmmss");

            result += printCenter("Sample Diner");
            result += printCenter("\r\n");
            result += printCenter("100 Example Avenue");
            result += printCenter("\r\n");
            result += printCenter("Anytown, ZZ 00000");
            result += printCenter("\r\n");
            result += printCenter("555-555-0100");
            result += printCenter("\r\n");
            result += printCenter("www.samplediner.example");
            result += printCenter("\r\n");



            result += "--------------------------------";
            result += "\r\n";
            switch (receipt.saleType)
            {
                case IDTechSDK.WorldPay.TRANSACTION_TYPE.SALE:
                    result += printCenter("SALE");
                    break;
                case IDTechSDK.WorldPay.TRANSACTION_TYPE.PRE_AUTH:
                    result += printCenter("PRE-AUTH");
                    break;
                case IDTechSDK.WorldPay.TRANSACTION_TYPE.COMPLETION:
                    result += printCenter("COMPLETION");
                    break;
                case IDTechSDK.WorldPay.TRANSACTION_TYPE.VOID:
                    result += printCenter("VOID");
                    break;
                case IDTechSDK.WorldPay.TRANSACTION_TYPE.RETURN:
                    result += printCenter("RETURN");
                    break;
                case IDTechSDK.WorldPay.TRANSACTION_TYPE.REVERSAL_FULL:
                    result += printCenter("FULL REVERSAL");
                    break;
                case IDTechSDK.WorldPay.TRANSACTION_TYPE.REVERSAL_PARTIAL:
                    result += printCenter("PARTIAL REVERSAL");
                    break;
                case IDTechSDK.WorldPay.TRANSACTION_TYPE.CREDIT:
                    result += printCenter("CREDIT");
                    break;
            }
            result += "\r\n";

            if (String.IsNullOrEmpty(receipt.approvedAmount))
            {
                receipt.approvedAmount = "0.00";
            }

            if (String.IsNullOrEmpty(receipt.result))
            {
                receipt.result = "Unknown Response";
            }

            // A result containing "PARTIAL" in any case is judged by approvedAmount alone: "0.00"
            // prints a failed, declined partial, any other amount a partial approval. Otherwise
            // isApproved picks success or failure and the result text is printed.
            if (!receipt.result.ToUpper().Contains("PARTIAL"))
            {
                if (!receipt.isApproved)
                {
                    result += printCenter("TRANSACTION FAILED");
                }
                else
                {
                    result += printCenter("TRANSACTION SUCCESSFUL");
                }
                result += "\r\n";

                result += printCenter(receipt.result);

            }
            else
            {
                if (receipt.approvedAmount.Equals("0.00"))
                {
                    result += printCenter("TRANSACTION FAILED");
                    result += "\r\n";
                    result += printCenter("PARTIAL APPROVAL DECLINED");
                }
                else
                {
                    result += printCenter("PARTIAL AMOUNT APPROVED");
                }

            }


            result += "\r\n";

            if (receipt.entryMethod == IDTechSDK.WorldPay.ENTRY_METHOD.MAG)
            {
                result += printJustified("Entry Method: ", "SWIPE");
            }

            if (receipt.entryMethod == IDTechSDK.WorldPay.ENTRY_METHOD.CTLS)
            {
                result += printJustified("Entry Method: ", "CTLS");
            }

            if (receipt.entryMethod == IDTechSDK.WorldPay.ENTRY_METHOD.EMV)
            {
                result += printJustified("Entry Method: ", "CONTACT");
            }


            result += "\r\n";
            result += "--------------------------------";


            if (!String.IsNullOrEmpty(receipt.card))
            {
                result += "\r\n";
                result += printJustified("Card:", receipt.card);
            }

            if (!String.IsNullOrEmpty(receipt.account))
            {
                result += "\r\n";
                result += printJustified("Account:", receipt.account);
            }

            if (!String.IsNullOrEmpty(receipt.transType))
            {
                result += "\r\n";
                result += printJustified("Transaction Type:", receipt.transType);
            }


            result += "\r\n";
            result += printJustified("Date/Time:", dt);


            // A non-zero approved amount is always printed; for an approved RETURN with "0.00"
            // approved, the requested amount is printed as the return amount instead.
            if (!receipt.approvedAmount.Equals("0.00"))
            {
                result += "\r\n";
                result += printJustified("Approved Amount:", receipt.approvedAmount);
            }
            else
            {
                if (receipt.saleType == IDTechSDK.WorldPay.TRANSACTION_TYPE.RETURN)
                {
                    if (receipt.isApproved)
                    {
                        result += "\r\n";
                        result += printJustified("Return Amount:", receipt.amount);
                    }
                }
            }

            result += "\r\n";

            if (!String.IsNullOrEmpty(receipt.iad))
            {
                result += printJustified("IAD:", receipt.iad);
                result += "\r\n";
            }

            if (!String.IsNullOrEmpty(receipt.aid))
            {
                result += printJustified("AID:", receipt.aid);
                result += "\r\n";
            }
            if (!String.IsNullOrEmpty(receipt.authCode))
            {
                result += printJustified("AUTH:", receipt.authCode);
                result += "\r\n";
            }
            if (!String.IsNullOrEmpty(receipt.transID))
            {
                result += printJustified("TRANS ID:", receipt.transID);
                result += "\r\n";
            }
            if (!String.IsNullOrEmpty(receipt.cert))
            {
                result += printJustified("TC:", receipt.cert);
                result += "\r\n";
            }
            if (!String.IsNullOrEmpty(receipt.authReversal))
            {
                result += printJustified("Reversal Amt:", receipt.authReversal);
                result += "\r\n";
            }

            if (!String.IsNullOrEmpty(receipt.tokenSubstitute))
            {
                result += printJustified("Token Sub:", receipt.tokenSubstitute);
                result += "\r\n";
            }

            // NONE prints a "NO CVM" line; SIGNATURE asks whether to bypass; other CVM types add
            // nothing.
            if (receipt.cvm == WorldPay.CVM_TYPE.NONE)
            {
                result += "\r\n\r\nNO CVM\r\n\r\n";
            }

            if (receipt.cvm == WorldPay.CVM_TYPE.SIGNATURE)
            {
                DialogResult dr = MessageBox.Show("Would you like to bypass signature collection?", "Bypass Signature", MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    result += "\r\n\r\nSIGNATURE BYPASS";
                }
                else
                {
                    result += "Card Holder Signature:\r\n\r\n\r\n\r\n------------------------------\r\n";
                    result += receipt.name + "\r\n\r\n";
                    result += "I Acknowledge Satisfactory Rec-\r\neipt Of Relative Goods/Services\r\n\r\n";
                }

            }
            result += "\r\n\r\n";
            return result;
        }

        /// <summary>
        /// Left-pads str to centre it in 32 columns, without right padding or a line break. Strings
        /// over 30 characters come back unchanged. Example: "RECEIPT" (7) gets (32 - 7) / 2 = 12
        /// spaces in integer division.
        /// </summary>
        private string printCenter(string str)
        {
            if (str == null) str = "";
            int len = str.Length;
            if (len > 30) return str;

            for (int i = 0; i < (32 - len) / 2; i++)
            {
                str = " " + str;
            }
            return str;
        }

        /// <summary>
        /// Places str at the left and str2 at the right of a 32-column line by padding str2 on its
        /// left. Example: "AUTH:" (5) + "123456" (6) = 11, so 21 spaces go between them. A combined
        /// length over 31 is returned joined with no gap; exactly 31 gets one space.
        /// </summary>
        private string printJustified(string str, string str2)
        {
            if (str == null) str = "";
            if (str2 == null) str2 = "";
            int len = str.Length + str2.Length;
            if (len > 31) return (str + str2);

            for (int i = len; i < 32; i++)
            {
                str2 = " " + str2;
            }
            return (str + str2);
        }

        /// <summary>
        /// Checks whether the Worldpay host can be reached and logs the answer to the shared box.
        /// </summary>
        private void pingWorldPayButton_Click(object sender, EventArgs e)
        {
            WorldPay wp = new WorldPay();
            if (wp.hostReachable(false))
            {
                SetOutputText("Worldpay Servers Can Be Reached", "app");
            }
            else
            {
                SetOutputText("Worldpay Servers Cannot Be Reached", "app");
            }
        }

        /// <summary>
        /// Lists stored transactions in the shared log; null or empty means none are stored.
        /// </summary>
        private void retrieveStoredTransactionsButton_Click(object sender, EventArgs e)
        {
            WorldPay wp = new WorldPay();
            string retVal = wp.getSAFListing();
            if (String.IsNullOrEmpty(retVal))
            {
                SetOutputText("No Stored Transactions Found", "app");
            }
            else
            {
                SetOutputText(retVal, "app");
            }
        }

        /// <summary>
        /// Store and Forward are mutually exclusive: checking one unchecks the other, whose own
        /// handler then sees it unchecked and does nothing.
        /// </summary>
        private void storeTransaction_CheckedChanged(object sender, EventArgs e)
        {
            if (storeTransaction.Checked)
            {
                forwardTransaction.Checked = false;
            }
        }

        private void forwardTransaction_CheckedChanged(object sender, EventArgs e)
        {
            if (forwardTransaction.Checked)
            {
                storeTransaction.Checked = false;
            }
        }
    }
}
