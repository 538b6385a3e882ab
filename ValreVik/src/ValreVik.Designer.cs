namespace ValreVik
{
    partial class ValreVik
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValreVik));
            this.Devices = new System.Windows.Forms.TabControl();
            this.Device1 = new System.Windows.Forms.TabPage();
            this.tbOutput = new System.Windows.Forms.TextBox();
            this.deviceLogLabel = new System.Windows.Forms.Label();
            this.executeTransactionButton = new System.Windows.Forms.Button();
            this.sdkOutput = new System.Windows.Forms.TextBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.connectedDevicesList = new System.Windows.Forms.ListBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.connectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uSBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rescanForDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bTMagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kioskIIIIVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.k100ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.l100ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miniSmartIIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nEO2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.secureMagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spectrumProToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vendiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vendIIIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vP8800ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vP3300ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.l80ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nEO2ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.connectUsingTLS12ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectWithoutTLS12ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureSelectedDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.useDefaultBaudRateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.baudRateToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.bDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.b2400 = new System.Windows.Forms.ToolStripMenuItem();
            this.b4800 = new System.Windows.Forms.ToolStripMenuItem();
            this.b9600 = new System.Windows.Forms.ToolStripMenuItem();
            this.b19200 = new System.Windows.Forms.ToolStripMenuItem();
            this.b38400 = new System.Windows.Forms.ToolStripMenuItem();
            this.b57600 = new System.Windows.Forms.ToolStripMenuItem();
            this.b115200 = new System.Windows.Forms.ToolStripMenuItem();
            this.baudRateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.standbyModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wakeAllDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wakeDeviceByMACToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.addTags = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.authAmount = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.interfaceOverride = new System.Windows.Forms.ComboBox();
            this.declinePartial = new System.Windows.Forms.CheckBox();
            this.simulated = new System.Windows.Forms.CheckBox();
            this.bypassNetworkChecking = new System.Windows.Forms.CheckBox();
            this.cbStore = new System.Windows.Forms.CheckBox();
            this.returnRequest = new System.Windows.Forms.CheckBox();
            this.cbDelete = new System.Windows.Forms.CheckBox();
            this.forwardID = new System.Windows.Forms.TextBox();
            this.tbTransactionID = new System.Windows.Forms.TextBox();
            this.tbMemo = new System.Windows.Forms.TextBox();
            this.cbMemo = new System.Windows.Forms.CheckBox();
            this.pingWorldPayButton = new System.Windows.Forms.Button();
            this.retrieveStoredTransactionsButton = new System.Windows.Forms.Button();
            this.usePassword = new System.Windows.Forms.CheckBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.forwardTransaction = new System.Windows.Forms.CheckBox();
            this.storeTransaction = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbReceiptLabel = new System.Windows.Forms.TextBox();
            this.enableCTLS = new System.Windows.Forms.CheckBox();
            this.duplicateoverrideflag = new System.Windows.Forms.CheckBox();
            this.duplicatecheckdisableflag = new System.Windows.Forms.CheckBox();
            this.lcdMessageLabel = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.license = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.acceptorID = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.accountToken = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.accountID = new System.Windows.Forms.TextBox();
            this.Amount = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.terminalid = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ticketnumber = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.referencenumber = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.transactiontype = new System.Windows.Forms.ComboBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.live = new System.Windows.Forms.RadioButton();
            this.demo = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.msronly = new System.Windows.Forms.RadioButton();
            this.emvplusmsr = new System.Windows.Forms.RadioButton();
            this.timeout = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Devices.SuspendLayout();
            this.Device1.SuspendLayout();
            this.panel7.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // Devices
            // 
            this.Devices.Controls.Add(this.Device1);
            this.Devices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Devices.Location = new System.Drawing.Point(334, 654);
            this.Devices.Margin = new System.Windows.Forms.Padding(4);
            this.Devices.Name = "Devices";
            this.Devices.SelectedIndex = 0;
            this.Devices.Size = new System.Drawing.Size(1378, 677);
            this.Devices.TabIndex = 81;
            this.Devices.Tag = "message";
            // 
            // Device1
            // 
            this.Device1.BackColor = System.Drawing.Color.LightGray;
            this.Device1.Controls.Add(this.tbOutput);
            this.Device1.Controls.Add(this.deviceLogLabel);
            this.Device1.Controls.Add(this.executeTransactionButton);
            this.Device1.Location = new System.Drawing.Point(8, 39);
            this.Device1.Margin = new System.Windows.Forms.Padding(4);
            this.Device1.Name = "Device1";
            this.Device1.Padding = new System.Windows.Forms.Padding(4);
            this.Device1.Size = new System.Drawing.Size(1362, 630);
            this.Device1.TabIndex = 0;
            this.Device1.Text = "No Device";
            // 
            // tbOutput
            // 
            this.tbOutput.BackColor = System.Drawing.SystemColors.HighlightText;
            this.tbOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbOutput.Font = new System.Drawing.Font("Courier New", 10.125F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbOutput.Location = new System.Drawing.Point(4, 41);
            this.tbOutput.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.tbOutput.Multiline = true;
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.ReadOnly = true;
            this.tbOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbOutput.Size = new System.Drawing.Size(1354, 525);
            this.tbOutput.TabIndex = 63;
            this.tbOutput.Tag = "result";
            // 
            // deviceLogLabel
            // 
            this.deviceLogLabel.AutoSize = true;
            this.deviceLogLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.deviceLogLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceLogLabel.Location = new System.Drawing.Point(4, 4);
            this.deviceLogLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.deviceLogLabel.Name = "deviceLogLabel";
            this.deviceLogLabel.Size = new System.Drawing.Size(195, 37);
            this.deviceLogLabel.TabIndex = 80;
            this.deviceLogLabel.Text = "Device Log:";
            // 
            // executeTransactionButton
            // 
            this.executeTransactionButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.executeTransactionButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.executeTransactionButton.Location = new System.Drawing.Point(4, 566);
            this.executeTransactionButton.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.executeTransactionButton.Name = "executeTransactionButton";
            this.executeTransactionButton.Size = new System.Drawing.Size(1354, 60);
            this.executeTransactionButton.TabIndex = 83;
            this.executeTransactionButton.Tag = "No Device";
            this.executeTransactionButton.Text = "Execute Transaction";
            this.executeTransactionButton.UseVisualStyleBackColor = true;
            this.executeTransactionButton.Click += new System.EventHandler(this.executeTransactionButton_Click);
            // 
            // sdkOutput
            // 
            this.sdkOutput.BackColor = System.Drawing.SystemColors.HighlightText;
            this.sdkOutput.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.sdkOutput.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sdkOutput.Location = new System.Drawing.Point(0, 1331);
            this.sdkOutput.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.sdkOutput.Multiline = true;
            this.sdkOutput.Name = "sdkOutput";
            this.sdkOutput.ReadOnly = true;
            this.sdkOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.sdkOutput.Size = new System.Drawing.Size(1712, 248);
            this.sdkOutput.TabIndex = 110;
            this.sdkOutput.Tag = "log";
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.SeaShell;
            this.panel7.Controls.Add(this.connectedDevicesList);
            this.panel7.Controls.Add(this.menuStrip1);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 142);
            this.panel7.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(334, 1189);
            this.panel7.TabIndex = 108;
            // 
            // connectedDevicesList
            // 
            this.connectedDevicesList.BackColor = System.Drawing.Color.Honeydew;
            this.connectedDevicesList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.connectedDevicesList.FormattingEnabled = true;
            this.connectedDevicesList.ItemHeight = 25;
            this.connectedDevicesList.Location = new System.Drawing.Point(0, 40);
            this.connectedDevicesList.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.connectedDevicesList.Name = "connectedDevicesList";
            this.connectedDevicesList.Size = new System.Drawing.Size(334, 1149);
            this.connectedDevicesList.TabIndex = 110;
            this.connectedDevicesList.SelectedIndexChanged += new System.EventHandler(this.connectedDevicesList_SelectedIndexChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.menuStrip1.GripMargin = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectionToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(334, 40);
            this.menuStrip1.TabIndex = 114;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // connectionToolStripMenuItem
            // 
            this.connectionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.configureSelectedDeviceToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.toolStripMenuItem1,
            this.useDefaultBaudRateToolStripMenuItem,
            this.baudRateToolStripMenuItem});
            this.connectionToolStripMenuItem.Name = "connectionToolStripMenuItem";
            this.connectionToolStripMenuItem.Size = new System.Drawing.Size(227, 36);
            this.connectionToolStripMenuItem.Text = "Connection Menu";
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uSBToolStripMenuItem,
            this.serialToolStripMenuItem,
            this.iPToolStripMenuItem});
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(442, 44);
            this.connectToolStripMenuItem.Text = "Connect To Device";
            // 
            // uSBToolStripMenuItem
            // 
            this.uSBToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rescanForDevicesToolStripMenuItem});
            this.uSBToolStripMenuItem.Name = "uSBToolStripMenuItem";
            this.uSBToolStripMenuItem.Size = new System.Drawing.Size(254, 44);
            this.uSBToolStripMenuItem.Text = "USB";
            // 
            // rescanForDevicesToolStripMenuItem
            // 
            this.rescanForDevicesToolStripMenuItem.Name = "rescanForDevicesToolStripMenuItem";
            this.rescanForDevicesToolStripMenuItem.Size = new System.Drawing.Size(346, 44);
            this.rescanForDevicesToolStripMenuItem.Text = "Rescan for Devices";
            this.rescanForDevicesToolStripMenuItem.Click += new System.EventHandler(this.rescanForDevicesToolStripMenuItem_Click);
            // 
            // serialToolStripMenuItem
            // 
            this.serialToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bTMagToolStripMenuItem,
            this.kioskIIIIVToolStripMenuItem,
            this.k100ToolStripMenuItem,
            this.l100ToolStripMenuItem,
            this.miniSmartIIToolStripMenuItem,
            this.nEO2ToolStripMenuItem,
            this.secureMagToolStripMenuItem,
            this.spectrumProToolStripMenuItem,
            this.vendiToolStripMenuItem,
            this.vendIIIToolStripMenuItem,
            this.vP8800ToolStripMenuItem,
            this.vP3300ToolStripMenuItem,
            this.l80ToolStripMenuItem});
            this.serialToolStripMenuItem.Name = "serialToolStripMenuItem";
            this.serialToolStripMenuItem.Size = new System.Drawing.Size(254, 44);
            this.serialToolStripMenuItem.Text = "Serial Port";
            // 
            // bTMagToolStripMenuItem
            // 
            this.bTMagToolStripMenuItem.Name = "bTMagToolStripMenuItem";
            this.bTMagToolStripMenuItem.Size = new System.Drawing.Size(284, 44);
            this.bTMagToolStripMenuItem.Text = "BTMag";
            this.bTMagToolStripMenuItem.Click += new System.EventHandler(this.serialDeviceToolStripMenuItem_Click);
            // 
            // kioskIIIIVToolStripMenuItem
            // 
            this.kioskIIIIVToolStripMenuItem.Name = "kioskIIIIVToolStripMenuItem";
            this.kioskIIIIVToolStripMenuItem.Size = new System.Drawing.Size(284, 44);
            this.kioskIIIIVToolStripMenuItem.Text = "KioskIII";
            this.kioskIIIIVToolStripMenuItem.Click += new System.EventHandler(this.serialDeviceToolStripMenuItem_Click);
            // 
            // k100ToolStripMenuItem
            // 
            this.k100ToolStripMenuItem.Name = "k100ToolStripMenuItem";
            this.k100ToolStripMenuItem.Size = new System.Drawing.Size(284, 44);
            this.k100ToolStripMenuItem.Text = "K100";
            this.k100ToolStripMenuItem.Click += new System.EventHandler(this.serialDeviceToolStripMenuItem_Click);
            // 
            // l100ToolStripMenuItem
            // 
            this.l100ToolStripMenuItem.Name = "l100ToolStripMenuItem";
            this.l100ToolStripMenuItem.Size = new System.Drawing.Size(284, 44);
            this.l100ToolStripMenuItem.Text = "L100";
            this.l100ToolStripMenuItem.Click += new System.EventHandler(this.serialDeviceToolStripMenuItem_Click);
            // 
            // miniSmartIIToolStripMenuItem
            // 
            this.miniSmartIIToolStripMenuItem.Name = "miniSmartIIToolStripMenuItem";
            this.miniSmartIIToolStripMenuItem.Size = new System.Drawing.Size(284, 44);
            this.miniSmartIIToolStripMenuItem.Text = "MiniSmartII";
            this.miniSmartIIToolStripMenuItem.Click += new System.EventHandler(this.serialDeviceToolStripMenuItem_Click);
            // 
            // nEO2ToolStripMenuItem
            // 
            this.nEO2ToolStripMenuItem.Name = "nEO2ToolStripMenuItem";
            this.nEO2ToolStripMenuItem.Size = new System.Drawing.Size(284, 44);
            this.nEO2ToolStripMenuItem.Text = "NEO2";
            this.nEO2ToolStripMenuItem.Click += new System.EventHandler(this.serialDeviceToolStripMenuItem_Click);
            // 
            // secureMagToolStripMenuItem
            // 
            this.secureMagToolStripMenuItem.Name = "secureMagToolStripMenuItem";
            this.secureMagToolStripMenuItem.Size = new System.Drawing.Size(284, 44);
            this.secureMagToolStripMenuItem.Text = "SecureMag";
            this.secureMagToolStripMenuItem.Click += new System.EventHandler(this.serialDeviceToolStripMenuItem_Click);
            // 
            // spectrumProToolStripMenuItem
            // 
            this.spectrumProToolStripMenuItem.Name = "spectrumProToolStripMenuItem";
            this.spectrumProToolStripMenuItem.Size = new System.Drawing.Size(284, 44);
            this.spectrumProToolStripMenuItem.Text = "SpectrumPro";
            this.spectrumProToolStripMenuItem.Click += new System.EventHandler(this.serialDeviceToolStripMenuItem_Click);
            // 
            // vendiToolStripMenuItem
            // 
            this.vendiToolStripMenuItem.Name = "vendiToolStripMenuItem";
            this.vendiToolStripMenuItem.Size = new System.Drawing.Size(284, 44);
            this.vendiToolStripMenuItem.Text = "Vendi";
            this.vendiToolStripMenuItem.Click += new System.EventHandler(this.serialDeviceToolStripMenuItem_Click);
            // 
            // vendIIIToolStripMenuItem
            // 
            this.vendIIIToolStripMenuItem.Name = "vendIIIToolStripMenuItem";
            this.vendIIIToolStripMenuItem.Size = new System.Drawing.Size(284, 44);
            this.vendIIIToolStripMenuItem.Text = "VendIII";
            this.vendIIIToolStripMenuItem.Click += new System.EventHandler(this.serialDeviceToolStripMenuItem_Click);
            // 
            // vP8800ToolStripMenuItem
            // 
            this.vP8800ToolStripMenuItem.Name = "vP8800ToolStripMenuItem";
            this.vP8800ToolStripMenuItem.Size = new System.Drawing.Size(284, 44);
            this.vP8800ToolStripMenuItem.Text = "VP8800";
            this.vP8800ToolStripMenuItem.Click += new System.EventHandler(this.serialDeviceToolStripMenuItem_Click);
            // 
            // vP3300ToolStripMenuItem
            // 
            this.vP3300ToolStripMenuItem.Name = "vP3300ToolStripMenuItem";
            this.vP3300ToolStripMenuItem.Size = new System.Drawing.Size(284, 44);
            this.vP3300ToolStripMenuItem.Text = "VP3300";
            this.vP3300ToolStripMenuItem.Click += new System.EventHandler(this.serialDeviceToolStripMenuItem_Click);
            // 
            // l80ToolStripMenuItem
            // 
            this.l80ToolStripMenuItem.Name = "l80ToolStripMenuItem";
            this.l80ToolStripMenuItem.Size = new System.Drawing.Size(284, 44);
            this.l80ToolStripMenuItem.Text = "L80";
            this.l80ToolStripMenuItem.Click += new System.EventHandler(this.serialDeviceToolStripMenuItem_Click);
            // 
            // iPToolStripMenuItem
            // 
            this.iPToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nEO2ToolStripMenuItem1});
            this.iPToolStripMenuItem.Name = "iPToolStripMenuItem";
            this.iPToolStripMenuItem.Size = new System.Drawing.Size(254, 44);
            this.iPToolStripMenuItem.Text = "IP";
            // 
            // nEO2ToolStripMenuItem1
            // 
            this.nEO2ToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectUsingTLS12ToolStripMenuItem,
            this.connectWithoutTLS12ToolStripMenuItem});
            this.nEO2ToolStripMenuItem1.Name = "nEO2ToolStripMenuItem1";
            this.nEO2ToolStripMenuItem1.Size = new System.Drawing.Size(227, 44);
            this.nEO2ToolStripMenuItem1.Text = "VP6800";
            // 
            // connectUsingTLS12ToolStripMenuItem
            // 
            this.connectUsingTLS12ToolStripMenuItem.Name = "connectUsingTLS12ToolStripMenuItem";
            this.connectUsingTLS12ToolStripMenuItem.Size = new System.Drawing.Size(241, 44);
            this.connectUsingTLS12ToolStripMenuItem.Text = "TLS 1.2";
            this.connectUsingTLS12ToolStripMenuItem.Click += new System.EventHandler(this.connectUsingTLS12ToolStripMenuItem_Click);
            // 
            // connectWithoutTLS12ToolStripMenuItem
            // 
            this.connectWithoutTLS12ToolStripMenuItem.Name = "connectWithoutTLS12ToolStripMenuItem";
            this.connectWithoutTLS12ToolStripMenuItem.Size = new System.Drawing.Size(241, 44);
            this.connectWithoutTLS12ToolStripMenuItem.Text = "Standard";
            this.connectWithoutTLS12ToolStripMenuItem.Click += new System.EventHandler(this.connectWithoutTLS12ToolStripMenuItem_Click);
            // 
            // configureSelectedDeviceToolStripMenuItem
            // 
            this.configureSelectedDeviceToolStripMenuItem.Name = "configureSelectedDeviceToolStripMenuItem";
            this.configureSelectedDeviceToolStripMenuItem.Size = new System.Drawing.Size(442, 44);
            this.configureSelectedDeviceToolStripMenuItem.Text = "Configure Selected Device";
            this.configureSelectedDeviceToolStripMenuItem.Click += new System.EventHandler(this.configureSelectedDeviceToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(442, 44);
            this.disconnectToolStripMenuItem.Text = "Disconnect Selected Device";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(439, 6);
            // 
            // useDefaultBaudRateToolStripMenuItem
            // 
            this.useDefaultBaudRateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.baudRateToolStripMenuItem1});
            this.useDefaultBaudRateToolStripMenuItem.Name = "useDefaultBaudRateToolStripMenuItem";
            this.useDefaultBaudRateToolStripMenuItem.Size = new System.Drawing.Size(442, 44);
            this.useDefaultBaudRateToolStripMenuItem.Text = "Serial Port Options";
            // 
            // baudRateToolStripMenuItem1
            // 
            this.baudRateToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bDefault,
            this.b2400,
            this.b4800,
            this.b9600,
            this.b19200,
            this.b38400,
            this.b57600,
            this.b115200});
            this.baudRateToolStripMenuItem1.Name = "baudRateToolStripMenuItem1";
            this.baudRateToolStripMenuItem1.Size = new System.Drawing.Size(255, 44);
            this.baudRateToolStripMenuItem1.Text = "Baud Rate";
            // 
            // bDefault
            // 
            this.bDefault.Checked = true;
            this.bDefault.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bDefault.Name = "bDefault";
            this.bDefault.Size = new System.Drawing.Size(415, 44);
            this.bDefault.Text = "Use Device Default Value";
            this.bDefault.Click += new System.EventHandler(this.baudRate_Click);
            // 
            // b2400
            // 
            this.b2400.Name = "b2400";
            this.b2400.Size = new System.Drawing.Size(415, 44);
            this.b2400.Text = "2400";
            this.b2400.Click += new System.EventHandler(this.baudRate_Click);
            // 
            // b4800
            // 
            this.b4800.Name = "b4800";
            this.b4800.Size = new System.Drawing.Size(415, 44);
            this.b4800.Text = "4800";
            this.b4800.Click += new System.EventHandler(this.baudRate_Click);
            // 
            // b9600
            // 
            this.b9600.Name = "b9600";
            this.b9600.Size = new System.Drawing.Size(415, 44);
            this.b9600.Text = "9600";
            this.b9600.Click += new System.EventHandler(this.baudRate_Click);
            // 
            // b19200
            // 
            this.b19200.Name = "b19200";
            this.b19200.Size = new System.Drawing.Size(415, 44);
            this.b19200.Text = "19200";
            this.b19200.Click += new System.EventHandler(this.baudRate_Click);
            // 
            // b38400
            // 
            this.b38400.Name = "b38400";
            this.b38400.Size = new System.Drawing.Size(415, 44);
            this.b38400.Text = "38400";
            this.b38400.Click += new System.EventHandler(this.baudRate_Click);
            // 
            // b57600
            // 
            this.b57600.Name = "b57600";
            this.b57600.Size = new System.Drawing.Size(415, 44);
            this.b57600.Text = "57600";
            this.b57600.Click += new System.EventHandler(this.baudRate_Click);
            // 
            // b115200
            // 
            this.b115200.Name = "b115200";
            this.b115200.Size = new System.Drawing.Size(415, 44);
            this.b115200.Text = "115200";
            this.b115200.Click += new System.EventHandler(this.baudRate_Click);
            // 
            // baudRateToolStripMenuItem
            // 
            this.baudRateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.standbyModeToolStripMenuItem,
            this.wakeAllDevicesToolStripMenuItem,
            this.wakeDeviceByMACToolStripMenuItem});
            this.baudRateToolStripMenuItem.Name = "baudRateToolStripMenuItem";
            this.baudRateToolStripMenuItem.Size = new System.Drawing.Size(442, 44);
            this.baudRateToolStripMenuItem.Text = "IP Options";
            // 
            // standbyModeToolStripMenuItem
            // 
            this.standbyModeToolStripMenuItem.Name = "standbyModeToolStripMenuItem";
            this.standbyModeToolStripMenuItem.Size = new System.Drawing.Size(467, 44);
            this.standbyModeToolStripMenuItem.Text = "Put Device In Standby Mode";
            this.standbyModeToolStripMenuItem.Click += new System.EventHandler(this.standbyModeToolStripMenuItem_Click);
            // 
            // wakeAllDevicesToolStripMenuItem
            // 
            this.wakeAllDevicesToolStripMenuItem.Name = "wakeAllDevicesToolStripMenuItem";
            this.wakeAllDevicesToolStripMenuItem.Size = new System.Drawing.Size(467, 44);
            this.wakeAllDevicesToolStripMenuItem.Text = "Wake Device by IP Address";
            this.wakeAllDevicesToolStripMenuItem.Click += new System.EventHandler(this.wakeAllDevicesToolStripMenuItem_Click);
            // 
            // wakeDeviceByMACToolStripMenuItem
            // 
            this.wakeDeviceByMACToolStripMenuItem.Name = "wakeDeviceByMACToolStripMenuItem";
            this.wakeDeviceByMACToolStripMenuItem.Size = new System.Drawing.Size(467, 44);
            this.wakeDeviceByMACToolStripMenuItem.Text = "Wake Device by MAC Address";
            this.wakeDeviceByMACToolStripMenuItem.Click += new System.EventHandler(this.wakeDeviceByMACToolStripMenuItem_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel7);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(334, 1331);
            this.panel3.TabIndex = 70;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(6);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(334, 142);
            this.panel2.TabIndex = 110;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ValreVik.Properties.Resources.IDTech;
            this.pictureBox1.Location = new System.Drawing.Point(-6, 8);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(348, 162);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 109;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.addTags);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.authAmount);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.interfaceOverride);
            this.panel1.Controls.Add(this.declinePartial);
            this.panel1.Controls.Add(this.simulated);
            this.panel1.Controls.Add(this.bypassNetworkChecking);
            this.panel1.Controls.Add(this.cbStore);
            this.panel1.Controls.Add(this.returnRequest);
            this.panel1.Controls.Add(this.cbDelete);
            this.panel1.Controls.Add(this.forwardID);
            this.panel1.Controls.Add(this.tbTransactionID);
            this.panel1.Controls.Add(this.tbMemo);
            this.panel1.Controls.Add(this.cbMemo);
            this.panel1.Controls.Add(this.pingWorldPayButton);
            this.panel1.Controls.Add(this.retrieveStoredTransactionsButton);
            this.panel1.Controls.Add(this.usePassword);
            this.panel1.Controls.Add(this.tbPassword);
            this.panel1.Controls.Add(this.forwardTransaction);
            this.panel1.Controls.Add(this.storeTransaction);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.tbReceiptLabel);
            this.panel1.Controls.Add(this.enableCTLS);
            this.panel1.Controls.Add(this.duplicateoverrideflag);
            this.panel1.Controls.Add(this.duplicatecheckdisableflag);
            this.panel1.Controls.Add(this.lcdMessageLabel);
            this.panel1.Controls.Add(this.panel6);
            this.panel1.Controls.Add(this.Amount);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.terminalid);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.ticketnumber);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.referencenumber);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.transactiontype);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.timeout);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(334, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1378, 654);
            this.panel1.TabIndex = 83;
            // 
            // addTags
            // 
            this.addTags.Location = new System.Drawing.Point(194, 598);
            this.addTags.Margin = new System.Windows.Forms.Padding(6);
            this.addTags.Name = "addTags";
            this.addTags.Size = new System.Drawing.Size(1094, 31);
            this.addTags.TabIndex = 66;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(28, 608);
            this.label16.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(161, 25);
            this.label16.TabIndex = 65;
            this.label16.Text = "Additional Tags";
            // 
            // authAmount
            // 
            this.authAmount.Location = new System.Drawing.Point(1180, 57);
            this.authAmount.Margin = new System.Windows.Forms.Padding(6);
            this.authAmount.Name = "authAmount";
            this.authAmount.Size = new System.Drawing.Size(128, 31);
            this.authAmount.TabIndex = 63;
            this.authAmount.Text = "0.00";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(1061, 21);
            this.label15.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(255, 25);
            this.label15.TabIndex = 64;
            this.label15.Text = "Original Pre-Auth Amount";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(1024, 460);
            this.label14.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(183, 25);
            this.label14.TabIndex = 62;
            this.label14.Text = "Interface Override";
            // 
            // interfaceOverride
            // 
            this.interfaceOverride.FormattingEnabled = true;
            this.interfaceOverride.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7"});
            this.interfaceOverride.Location = new System.Drawing.Point(1220, 454);
            this.interfaceOverride.Margin = new System.Windows.Forms.Padding(6);
            this.interfaceOverride.Name = "interfaceOverride";
            this.interfaceOverride.Size = new System.Drawing.Size(68, 33);
            this.interfaceOverride.TabIndex = 61;
            this.interfaceOverride.Text = "0";
            // 
            // declinePartial
            // 
            this.declinePartial.AutoSize = true;
            this.declinePartial.Checked = true;
            this.declinePartial.CheckState = System.Windows.Forms.CheckState.Checked;
            this.declinePartial.Location = new System.Drawing.Point(590, 98);
            this.declinePartial.Margin = new System.Windows.Forms.Padding(6);
            this.declinePartial.Name = "declinePartial";
            this.declinePartial.Size = new System.Drawing.Size(183, 29);
            this.declinePartial.TabIndex = 60;
            this.declinePartial.Text = "Decline Partial";
            this.declinePartial.UseVisualStyleBackColor = true;
            // 
            // simulated
            // 
            this.simulated.AutoSize = true;
            this.simulated.Location = new System.Drawing.Point(1066, 537);
            this.simulated.Margin = new System.Windows.Forms.Padding(6);
            this.simulated.Name = "simulated";
            this.simulated.Size = new System.Drawing.Size(139, 29);
            this.simulated.TabIndex = 59;
            this.simulated.Text = "Simulated";
            this.simulated.UseVisualStyleBackColor = true;
            // 
            // bypassNetworkChecking
            // 
            this.bypassNetworkChecking.AutoSize = true;
            this.bypassNetworkChecking.Checked = true;
            this.bypassNetworkChecking.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bypassNetworkChecking.Location = new System.Drawing.Point(1066, 504);
            this.bypassNetworkChecking.Margin = new System.Windows.Forms.Padding(6);
            this.bypassNetworkChecking.Name = "bypassNetworkChecking";
            this.bypassNetworkChecking.Size = new System.Drawing.Size(232, 29);
            this.bypassNetworkChecking.TabIndex = 58;
            this.bypassNetworkChecking.Text = "Don't verify network";
            this.bypassNetworkChecking.UseVisualStyleBackColor = true;
            // 
            // cbStore
            // 
            this.cbStore.AutoSize = true;
            this.cbStore.Location = new System.Drawing.Point(782, 537);
            this.cbStore.Margin = new System.Windows.Forms.Padding(6);
            this.cbStore.Name = "cbStore";
            this.cbStore.Size = new System.Drawing.Size(266, 29);
            this.cbStore.TabIndex = 56;
            this.cbStore.Text = "Store On Network Error";
            this.cbStore.UseVisualStyleBackColor = true;
            // 
            // returnRequest
            // 
            this.returnRequest.AutoSize = true;
            this.returnRequest.Checked = true;
            this.returnRequest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.returnRequest.Location = new System.Drawing.Point(36, 554);
            this.returnRequest.Margin = new System.Windows.Forms.Padding(6);
            this.returnRequest.Name = "returnRequest";
            this.returnRequest.Size = new System.Drawing.Size(300, 29);
            this.returnRequest.TabIndex = 41;
            this.returnRequest.Text = "Return request with results";
            this.returnRequest.UseVisualStyleBackColor = true;
            // 
            // cbDelete
            // 
            this.cbDelete.AutoSize = true;
            this.cbDelete.Location = new System.Drawing.Point(782, 504);
            this.cbDelete.Margin = new System.Windows.Forms.Padding(6);
            this.cbDelete.Name = "cbDelete";
            this.cbDelete.Size = new System.Drawing.Size(251, 29);
            this.cbDelete.TabIndex = 55;
            this.cbDelete.Text = "Delete, Dont' Forward";
            this.cbDelete.UseVisualStyleBackColor = true;
            // 
            // forwardID
            // 
            this.forwardID.Location = new System.Drawing.Point(528, 412);
            this.forwardID.Margin = new System.Windows.Forms.Padding(6);
            this.forwardID.Name = "forwardID";
            this.forwardID.Size = new System.Drawing.Size(426, 31);
            this.forwardID.TabIndex = 54;
            // 
            // tbTransactionID
            // 
            this.tbTransactionID.Location = new System.Drawing.Point(176, 325);
            this.tbTransactionID.Margin = new System.Windows.Forms.Padding(6);
            this.tbTransactionID.Name = "tbTransactionID";
            this.tbTransactionID.Size = new System.Drawing.Size(330, 31);
            this.tbTransactionID.TabIndex = 53;
            // 
            // tbMemo
            // 
            this.tbMemo.Location = new System.Drawing.Point(194, 454);
            this.tbMemo.Margin = new System.Windows.Forms.Padding(6);
            this.tbMemo.Name = "tbMemo";
            this.tbMemo.Size = new System.Drawing.Size(254, 31);
            this.tbMemo.TabIndex = 52;
            // 
            // cbMemo
            // 
            this.cbMemo.AutoSize = true;
            this.cbMemo.CausesValidation = false;
            this.cbMemo.Location = new System.Drawing.Point(38, 458);
            this.cbMemo.Margin = new System.Windows.Forms.Padding(6);
            this.cbMemo.Name = "cbMemo";
            this.cbMemo.Size = new System.Drawing.Size(147, 29);
            this.cbMemo.TabIndex = 51;
            this.cbMemo.Text = "Use Memo";
            this.cbMemo.UseVisualStyleBackColor = true;
            // 
            // pingWorldPayButton
            // 
            this.pingWorldPayButton.Location = new System.Drawing.Point(396, 504);
            this.pingWorldPayButton.Margin = new System.Windows.Forms.Padding(6);
            this.pingWorldPayButton.Name = "pingWorldPayButton";
            this.pingWorldPayButton.Size = new System.Drawing.Size(284, 44);
            this.pingWorldPayButton.TabIndex = 50;
            this.pingWorldPayButton.Text = "Ping WorldPay Servers";
            this.pingWorldPayButton.UseVisualStyleBackColor = true;
            this.pingWorldPayButton.Click += new System.EventHandler(this.pingWorldPayButton_Click);
            // 
            // retrieveStoredTransactionsButton
            // 
            this.retrieveStoredTransactionsButton.Location = new System.Drawing.Point(36, 504);
            this.retrieveStoredTransactionsButton.Margin = new System.Windows.Forms.Padding(6);
            this.retrieveStoredTransactionsButton.Name = "retrieveStoredTransactionsButton";
            this.retrieveStoredTransactionsButton.Size = new System.Drawing.Size(352, 44);
            this.retrieveStoredTransactionsButton.TabIndex = 49;
            this.retrieveStoredTransactionsButton.Text = "Retrieve Stored Transactions List";
            this.retrieveStoredTransactionsButton.UseVisualStyleBackColor = true;
            this.retrieveStoredTransactionsButton.Click += new System.EventHandler(this.retrieveStoredTransactionsButton_Click);
            // 
            // usePassword
            // 
            this.usePassword.AutoSize = true;
            this.usePassword.Location = new System.Drawing.Point(492, 458);
            this.usePassword.Margin = new System.Windows.Forms.Padding(6);
            this.usePassword.Name = "usePassword";
            this.usePassword.Size = new System.Drawing.Size(182, 29);
            this.usePassword.TabIndex = 48;
            this.usePassword.Text = "Use Password";
            this.usePassword.UseVisualStyleBackColor = true;
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(758, 454);
            this.tbPassword.Margin = new System.Windows.Forms.Padding(6);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(196, 31);
            this.tbPassword.TabIndex = 47;
            // 
            // forwardTransaction
            // 
            this.forwardTransaction.AutoSize = true;
            this.forwardTransaction.Location = new System.Drawing.Point(290, 417);
            this.forwardTransaction.Margin = new System.Windows.Forms.Padding(6);
            this.forwardTransaction.Name = "forwardTransaction";
            this.forwardTransaction.Size = new System.Drawing.Size(241, 29);
            this.forwardTransaction.TabIndex = 46;
            this.forwardTransaction.Text = "Forward Transaction";
            this.forwardTransaction.UseVisualStyleBackColor = true;
            this.forwardTransaction.CheckedChanged += new System.EventHandler(this.forwardTransaction_CheckedChanged);
            // 
            // storeTransaction
            // 
            this.storeTransaction.AutoSize = true;
            this.storeTransaction.Location = new System.Drawing.Point(38, 417);
            this.storeTransaction.Margin = new System.Windows.Forms.Padding(6);
            this.storeTransaction.Name = "storeTransaction";
            this.storeTransaction.Size = new System.Drawing.Size(214, 29);
            this.storeTransaction.TabIndex = 45;
            this.storeTransaction.Text = "Store Transaction";
            this.storeTransaction.UseVisualStyleBackColor = true;
            this.storeTransaction.CheckedChanged += new System.EventHandler(this.storeTransaction_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(536, 373);
            this.label5.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(144, 25);
            this.label5.TabIndex = 44;
            this.label5.Text = "Receipt Label";
            // 
            // tbReceiptLabel
            // 
            this.tbReceiptLabel.Location = new System.Drawing.Point(688, 362);
            this.tbReceiptLabel.Margin = new System.Windows.Forms.Padding(6);
            this.tbReceiptLabel.Name = "tbReceiptLabel";
            this.tbReceiptLabel.Size = new System.Drawing.Size(244, 31);
            this.tbReceiptLabel.TabIndex = 43;
            // 
            // enableCTLS
            // 
            this.enableCTLS.AutoSize = true;
            this.enableCTLS.Checked = true;
            this.enableCTLS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableCTLS.Location = new System.Drawing.Point(580, 315);
            this.enableCTLS.Margin = new System.Windows.Forms.Padding(6);
            this.enableCTLS.Name = "enableCTLS";
            this.enableCTLS.Size = new System.Drawing.Size(171, 29);
            this.enableCTLS.TabIndex = 42;
            this.enableCTLS.Text = "Enable CTLS";
            this.enableCTLS.UseVisualStyleBackColor = true;
            // 
            // duplicateoverrideflag
            // 
            this.duplicateoverrideflag.AutoSize = true;
            this.duplicateoverrideflag.Location = new System.Drawing.Point(582, 287);
            this.duplicateoverrideflag.Margin = new System.Windows.Forms.Padding(6);
            this.duplicateoverrideflag.Name = "duplicateoverrideflag";
            this.duplicateoverrideflag.Size = new System.Drawing.Size(270, 29);
            this.duplicateoverrideflag.TabIndex = 40;
            this.duplicateoverrideflag.Text = "Duplicate Override Flag";
            this.duplicateoverrideflag.UseVisualStyleBackColor = true;
            // 
            // duplicatecheckdisableflag
            // 
            this.duplicatecheckdisableflag.AutoSize = true;
            this.duplicatecheckdisableflag.Checked = true;
            this.duplicatecheckdisableflag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.duplicatecheckdisableflag.Location = new System.Drawing.Point(584, 256);
            this.duplicatecheckdisableflag.Margin = new System.Windows.Forms.Padding(6);
            this.duplicatecheckdisableflag.Name = "duplicatecheckdisableflag";
            this.duplicatecheckdisableflag.Size = new System.Drawing.Size(327, 29);
            this.duplicatecheckdisableflag.TabIndex = 39;
            this.duplicatecheckdisableflag.Text = "Duplicate Check Disable Flag";
            this.duplicatecheckdisableflag.UseVisualStyleBackColor = true;
            // 
            // lcdMessageLabel
            // 
            this.lcdMessageLabel.AutoSize = true;
            this.lcdMessageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lcdMessageLabel.Location = new System.Drawing.Point(26, 13);
            this.lcdMessageLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lcdMessageLabel.Name = "lcdMessageLabel";
            this.lcdMessageLabel.Size = new System.Drawing.Size(447, 48);
            this.lcdMessageLabel.TabIndex = 37;
            this.lcdMessageLabel.Text = "Worldpay Transaction";
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel6.Controls.Add(this.label10);
            this.panel6.Controls.Add(this.license);
            this.panel6.Controls.Add(this.label13);
            this.panel6.Controls.Add(this.label11);
            this.panel6.Controls.Add(this.acceptorID);
            this.panel6.Controls.Add(this.label12);
            this.panel6.Controls.Add(this.accountToken);
            this.panel6.Controls.Add(this.label9);
            this.panel6.Controls.Add(this.accountID);
            this.panel6.Location = new System.Drawing.Point(16, 88);
            this.panel6.Margin = new System.Windows.Forms.Padding(6);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(556, 229);
            this.panel6.TabIndex = 36;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 192);
            this.label10.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(87, 25);
            this.label10.TabIndex = 36;
            this.label10.Text = "License";
            // 
            // license
            // 
            this.license.Location = new System.Drawing.Point(178, 187);
            this.license.Margin = new System.Windows.Forms.Padding(6);
            this.license.Name = "license";
            this.license.Size = new System.Drawing.Size(350, 31);
            this.license.TabIndex = 35;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(6, 4);
            this.label13.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(154, 30);
            this.label13.TabIndex = 0;
            this.label13.Text = "Credentials";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 142);
            this.label11.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(123, 25);
            this.label11.TabIndex = 32;
            this.label11.Text = "Acceptor ID";
            // 
            // acceptorID
            // 
            this.acceptorID.Location = new System.Drawing.Point(178, 137);
            this.acceptorID.Margin = new System.Windows.Forms.Padding(6);
            this.acceptorID.Name = "acceptorID";
            this.acceptorID.Size = new System.Drawing.Size(350, 31);
            this.acceptorID.TabIndex = 4;
            this.acceptorID.Text = "YOUR_ACCEPTOR_ID";
            this.acceptorID.TextChanged += new System.EventHandler(this.saveSettings);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(10, 92);
            this.label12.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(156, 25);
            this.label12.TabIndex = 34;
            this.label12.Text = "Account Token";
            // 
            // accountToken
            // 
            this.accountToken.Location = new System.Drawing.Point(178, 87);
            this.accountToken.Margin = new System.Windows.Forms.Padding(6);
            this.accountToken.Name = "accountToken";
            this.accountToken.Size = new System.Drawing.Size(350, 31);
            this.accountToken.TabIndex = 2;
            this.accountToken.Text = "YOUR_ACCOUNT_TOKEN";
            this.accountToken.TextChanged += new System.EventHandler(this.saveSettings);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(10, 42);
            this.label9.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(116, 25);
            this.label9.TabIndex = 28;
            this.label9.Text = "Account ID";
            // 
            // accountID
            // 
            this.accountID.Location = new System.Drawing.Point(178, 37);
            this.accountID.Margin = new System.Windows.Forms.Padding(6);
            this.accountID.Name = "accountID";
            this.accountID.Size = new System.Drawing.Size(350, 31);
            this.accountID.TabIndex = 1;
            this.accountID.Text = "YOUR_ACCOUNT_ID";
            this.accountID.TextChanged += new System.EventHandler(this.saveSettings);
            // 
            // Amount
            // 
            this.Amount.Location = new System.Drawing.Point(936, 58);
            this.Amount.Margin = new System.Windows.Forms.Padding(6);
            this.Amount.Name = "Amount";
            this.Amount.Size = new System.Drawing.Size(104, 31);
            this.Amount.TabIndex = 6;
            this.Amount.Text = "1.00";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(842, 63);
            this.label3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 25);
            this.label3.TabIndex = 26;
            this.label3.Text = "Amount";
            // 
            // terminalid
            // 
            this.terminalid.Location = new System.Drawing.Point(1093, 152);
            this.terminalid.Margin = new System.Windows.Forms.Padding(6);
            this.terminalid.Name = "terminalid";
            this.terminalid.Size = new System.Drawing.Size(215, 31);
            this.terminalid.TabIndex = 19;
            this.terminalid.Text = "002";
            this.terminalid.TextChanged += new System.EventHandler(this.saveSettings);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(959, 158);
            this.label2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(121, 25);
            this.label2.TabIndex = 24;
            this.label2.Text = "Terminal ID";
            // 
            // ticketnumber
            // 
            this.ticketnumber.Location = new System.Drawing.Point(1093, 201);
            this.ticketnumber.Margin = new System.Windows.Forms.Padding(6);
            this.ticketnumber.Name = "ticketnumber";
            this.ticketnumber.Size = new System.Drawing.Size(215, 31);
            this.ticketnumber.TabIndex = 23;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(987, 206);
            this.label8.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 25);
            this.label8.TabIndex = 22;
            this.label8.Text = "Ticket #";
            // 
            // referencenumber
            // 
            this.referencenumber.Location = new System.Drawing.Point(176, 367);
            this.referencenumber.Margin = new System.Windows.Forms.Padding(6);
            this.referencenumber.Name = "referencenumber";
            this.referencenumber.Size = new System.Drawing.Size(330, 31);
            this.referencenumber.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(32, 373);
            this.label7.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(129, 25);
            this.label7.TabIndex = 20;
            this.label7.Text = "Reference #";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 335);
            this.label6.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(151, 25);
            this.label6.TabIndex = 18;
            this.label6.Text = "Transaction ID";
            // 
            // transactiontype
            // 
            this.transactiontype.FormattingEnabled = true;
            this.transactiontype.Items.AddRange(new object[] {
            "Sale",
            "Pre-Authorization",
            "Completion",
            "Void",
            "Return",
            "Credit",
            "QuickChip Start",
            "QuickChip Finish",
            "Reversal - Full",
            "Reversal - Partial"});
            this.transactiontype.Location = new System.Drawing.Point(802, 13);
            this.transactiontype.Margin = new System.Windows.Forms.Padding(6);
            this.transactiontype.Name = "transactiontype";
            this.transactiontype.Size = new System.Drawing.Size(238, 33);
            this.transactiontype.TabIndex = 5;
            this.transactiontype.Text = "Sale";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.live);
            this.panel5.Controls.Add(this.demo);
            this.panel5.Location = new System.Drawing.Point(584, 146);
            this.panel5.Margin = new System.Windows.Forms.Padding(6);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(124, 102);
            this.panel5.TabIndex = 3;
            // 
            // live
            // 
            this.live.AutoSize = true;
            this.live.Location = new System.Drawing.Point(6, 50);
            this.live.Margin = new System.Windows.Forms.Padding(6);
            this.live.Name = "live";
            this.live.Size = new System.Drawing.Size(83, 29);
            this.live.TabIndex = 9;
            this.live.Text = "Live";
            this.live.UseVisualStyleBackColor = true;
            // 
            // demo
            // 
            this.demo.AutoSize = true;
            this.demo.Checked = true;
            this.demo.Location = new System.Drawing.Point(6, 6);
            this.demo.Margin = new System.Windows.Forms.Padding(6);
            this.demo.Name = "demo";
            this.demo.Size = new System.Drawing.Size(85, 29);
            this.demo.TabIndex = 8;
            this.demo.TabStop = true;
            this.demo.Text = "Test";
            this.demo.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.msronly);
            this.panel4.Controls.Add(this.emvplusmsr);
            this.panel4.Location = new System.Drawing.Point(720, 142);
            this.panel4.Margin = new System.Windows.Forms.Padding(6);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(216, 102);
            this.panel4.TabIndex = 2;
            // 
            // msronly
            // 
            this.msronly.AutoSize = true;
            this.msronly.Location = new System.Drawing.Point(6, 50);
            this.msronly.Margin = new System.Windows.Forms.Padding(6);
            this.msronly.Name = "msronly";
            this.msronly.Size = new System.Drawing.Size(140, 29);
            this.msronly.TabIndex = 11;
            this.msronly.Text = "MSR Only";
            this.msronly.UseVisualStyleBackColor = true;
            // 
            // emvplusmsr
            // 
            this.emvplusmsr.AutoSize = true;
            this.emvplusmsr.Checked = true;
            this.emvplusmsr.Location = new System.Drawing.Point(6, 6);
            this.emvplusmsr.Margin = new System.Windows.Forms.Padding(6);
            this.emvplusmsr.Name = "emvplusmsr";
            this.emvplusmsr.Size = new System.Drawing.Size(160, 29);
            this.emvplusmsr.TabIndex = 10;
            this.emvplusmsr.TabStop = true;
            this.emvplusmsr.Text = "EMV + MSR";
            this.emvplusmsr.UseVisualStyleBackColor = true;
            // 
            // timeout
            // 
            this.timeout.Location = new System.Drawing.Point(936, 98);
            this.timeout.Margin = new System.Windows.Forms.Padding(6);
            this.timeout.Name = "timeout";
            this.timeout.Size = new System.Drawing.Size(104, 31);
            this.timeout.TabIndex = 7;
            this.timeout.Text = "30";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(842, 104);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "Timeout";
            // 
            // ValreVik
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.ClientSize = new System.Drawing.Size(1712, 1579);
            this.Controls.Add(this.Devices);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.sdkOutput);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.Name = "ValreVik";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ValreVik";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ValreVik_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ValreVik_FormClosed);
            this.Devices.ResumeLayout(false);
            this.Device1.ResumeLayout(false);
            this.Device1.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TabControl Devices;
        private System.Windows.Forms.TabPage Device1;
        private System.Windows.Forms.TextBox tbOutput;
        private System.Windows.Forms.Button executeTransactionButton;
        private System.Windows.Forms.Label deviceLogLabel;
        private System.Windows.Forms.TextBox sdkOutput;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.ListBox connectedDevicesList;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem connectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uSBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rescanForDevicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serialToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bTMagToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kioskIIIIVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem k100ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem l100ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miniSmartIIToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nEO2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem secureMagToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem spectrumProToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vendiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vendIIIToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vP8800ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vP3300ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem l80ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nEO2ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem connectUsingTLS12ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectWithoutTLS12ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem useDefaultBaudRateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem baudRateToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem bDefault;
        private System.Windows.Forms.ToolStripMenuItem b2400;
        private System.Windows.Forms.ToolStripMenuItem b4800;
        private System.Windows.Forms.ToolStripMenuItem b9600;
        private System.Windows.Forms.ToolStripMenuItem b19200;
        private System.Windows.Forms.ToolStripMenuItem b38400;
        private System.Windows.Forms.ToolStripMenuItem b57600;
        private System.Windows.Forms.ToolStripMenuItem b115200;
        private System.Windows.Forms.ToolStripMenuItem baudRateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem standbyModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wakeAllDevicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wakeDeviceByMACToolStripMenuItem;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ComboBox transactiontype;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton live;
        private System.Windows.Forms.RadioButton demo;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton msronly;
        private System.Windows.Forms.RadioButton emvplusmsr;
        private System.Windows.Forms.TextBox timeout;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox ticketnumber;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox referencenumber;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox acceptorID;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox accountID;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox Amount;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox terminalid;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox accountToken;
        private System.Windows.Forms.Label lcdMessageLabel;
        private System.Windows.Forms.CheckBox duplicateoverrideflag;
        private System.Windows.Forms.CheckBox duplicatecheckdisableflag;
        private System.Windows.Forms.CheckBox returnRequest;
        private System.Windows.Forms.ToolStripMenuItem configureSelectedDeviceToolStripMenuItem;
        private System.Windows.Forms.CheckBox enableCTLS;
        private System.Windows.Forms.TextBox tbReceiptLabel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox storeTransaction;
        private System.Windows.Forms.CheckBox forwardTransaction;
        private System.Windows.Forms.CheckBox usePassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Button pingWorldPayButton;
        private System.Windows.Forms.Button retrieveStoredTransactionsButton;
        private System.Windows.Forms.CheckBox cbMemo;
        private System.Windows.Forms.TextBox tbMemo;
        private System.Windows.Forms.TextBox tbTransactionID;
        private System.Windows.Forms.TextBox forwardID;
        private System.Windows.Forms.CheckBox cbDelete;
        private System.Windows.Forms.CheckBox cbStore;
        private System.Windows.Forms.CheckBox bypassNetworkChecking;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox license;
        private System.Windows.Forms.CheckBox simulated;
        private System.Windows.Forms.CheckBox declinePartial;
        private System.Windows.Forms.ComboBox interfaceOverride;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox authAmount;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox addTags;
        private System.Windows.Forms.Label label16;
    }
}
