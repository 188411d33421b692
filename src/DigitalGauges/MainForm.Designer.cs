namespace DigitalGauges
{
    partial class MainForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tcPages = new System.Windows.Forms.TabControl();
            this.tabPageConnection = new System.Windows.Forms.TabPage();
            this.cbOgAutoCfg = new System.Windows.Forms.CheckBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.btnOgPortRemove = new System.Windows.Forms.Button();
            this.lbOgPorts = new System.Windows.Forms.ListBox();
            this.btnOgPortAdd = new System.Windows.Forms.Button();
            this.label22 = new System.Windows.Forms.Label();
            this.nbOgNewPort = new System.Windows.Forms.NumericUpDown();
            this.gbOutGauge = new System.Windows.Forms.GroupBox();
            this.rbOgIndirect = new System.Windows.Forms.RadioButton();
            this.rbOgDirect = new System.Windows.Forms.RadioButton();
            this.label21 = new System.Windows.Forms.Label();
            this.nbOgRecvPort = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.nbIsRecvPort = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.tbAdminPass = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nbIsSendPort = new System.Windows.Forms.NumericUpDown();
            this.btnLfsPath = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbLfsPath = new System.Windows.Forms.TextBox();
            this.tabPageGauges = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.btnColor = new System.Windows.Forms.Button();
            this.pnlColor = new System.Windows.Forms.Panel();
            this.rbColorCustom = new System.Windows.Forms.RadioButton();
            this.rbColorLfs = new System.Windows.Forms.RadioButton();
            this.cbSpecHide = new System.Windows.Forms.CheckBox();
            this.lbCars = new System.Windows.Forms.ListBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbRpmVisible = new System.Windows.Forms.ComboBox();
            this.pnlRpmPosSize = new System.Windows.Forms.Panel();
            this.nbRpmX = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.nbRpmY = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.nbRpmSize = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlLedPosSize = new System.Windows.Forms.Panel();
            this.nbLedX = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.nbLedY = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.nbLedSize = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.cbLedVisible = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cbGearVisible = new System.Windows.Forms.ComboBox();
            this.pnlGearPosSize = new System.Windows.Forms.Panel();
            this.nbGearX = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.nbGearY = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.nbGearSize = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbSpeedVisible = new System.Windows.Forms.ComboBox();
            this.pnlSpeedPosSize = new System.Windows.Forms.Panel();
            this.nbSpeedX = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.nbSpeedY = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.nbSpeedSize = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.tabPageStartup = new System.Windows.Forms.TabPage();
            this.cbClosePrograms = new System.Windows.Forms.CheckBox();
            this.cbAutoClose = new System.Windows.Forms.CheckBox();
            this.btnProgramMoveDown = new System.Windows.Forms.Button();
            this.btnProgramMoveUp = new System.Windows.Forms.Button();
            this.btnProgramRemove = new System.Windows.Forms.Button();
            this.btnProgramAdd = new System.Windows.Forms.Button();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.cbWindowState = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.tbProgramPath = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.btnProgramPath = new System.Windows.Forms.Button();
            this.label25 = new System.Windows.Forms.Label();
            this.tbProgramParameters = new System.Windows.Forms.TextBox();
            this.lvPrograms = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.cbStartMinimized = new System.Windows.Forms.CheckBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsConnectState = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerConnect = new System.Windows.Forms.Timer(this.components);
            this.timerIsConnected = new System.Windows.Forms.Timer(this.components);
            this.btnSave = new System.Windows.Forms.Button();
            this.fbDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.ofDlg = new System.Windows.Forms.OpenFileDialog();
            this.clrDlg = new System.Windows.Forms.ColorDialog();
            this.tcPages.SuspendLayout();
            this.tabPageConnection.SuspendLayout();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbOgNewPort)).BeginInit();
            this.gbOutGauge.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbOgRecvPort)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbIsRecvPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbIsSendPort)).BeginInit();
            this.tabPageGauges.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.pnlRpmPosSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbRpmX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRpmY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRpmSize)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.pnlLedPosSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbLedX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbLedY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbLedSize)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.pnlGearPosSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbGearX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbGearY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbGearSize)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.pnlSpeedPosSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbSpeedX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSpeedY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSpeedSize)).BeginInit();
            this.tabPageStartup.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcPages
            // 
            this.tcPages.Controls.Add(this.tabPageConnection);
            this.tcPages.Controls.Add(this.tabPageGauges);
            this.tcPages.Controls.Add(this.tabPageStartup);
            this.tcPages.Location = new System.Drawing.Point(0, 0);
            this.tcPages.Name = "tcPages";
            this.tcPages.SelectedIndex = 0;
            this.tcPages.Size = new System.Drawing.Size(510, 375);
            this.tcPages.TabIndex = 0;
            // 
            // tabPageConnection
            // 
            this.tabPageConnection.Controls.Add(this.cbOgAutoCfg);
            this.tabPageConnection.Controls.Add(this.groupBox9);
            this.tabPageConnection.Controls.Add(this.gbOutGauge);
            this.tabPageConnection.Controls.Add(this.groupBox1);
            this.tabPageConnection.Controls.Add(this.btnLfsPath);
            this.tabPageConnection.Controls.Add(this.label1);
            this.tabPageConnection.Controls.Add(this.tbLfsPath);
            this.tabPageConnection.Location = new System.Drawing.Point(4, 22);
            this.tabPageConnection.Name = "tabPageConnection";
            this.tabPageConnection.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageConnection.Size = new System.Drawing.Size(502, 349);
            this.tabPageConnection.TabIndex = 0;
            this.tabPageConnection.Text = "Connection";
            this.tabPageConnection.UseVisualStyleBackColor = true;
            // 
            // cbOgAutoCfg
            // 
            this.cbOgAutoCfg.AutoSize = true;
            this.cbOgAutoCfg.Location = new System.Drawing.Point(253, 146);
            this.cbOgAutoCfg.Name = "cbOgAutoCfg";
            this.cbOgAutoCfg.Size = new System.Drawing.Size(132, 17);
            this.cbOgAutoCfg.TabIndex = 11;
            this.cbOgAutoCfg.Text = "Auto-config OutGauge";
            this.cbOgAutoCfg.UseVisualStyleBackColor = true;
            this.cbOgAutoCfg.CheckedChanged += new System.EventHandler(this.cbOgAutoCfg_CheckedChanged);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label23);
            this.groupBox9.Controls.Add(this.btnOgPortRemove);
            this.groupBox9.Controls.Add(this.lbOgPorts);
            this.groupBox9.Controls.Add(this.btnOgPortAdd);
            this.groupBox9.Controls.Add(this.label22);
            this.groupBox9.Controls.Add(this.nbOgNewPort);
            this.groupBox9.Location = new System.Drawing.Point(6, 141);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(240, 150);
            this.groupBox9.TabIndex = 10;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "OutGauge Gateway";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 45);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(31, 13);
            this.label23.TabIndex = 13;
            this.label23.Text = "Ports";
            // 
            // btnOgPortRemove
            // 
            this.btnOgPortRemove.Enabled = false;
            this.btnOgPortRemove.Location = new System.Drawing.Point(165, 45);
            this.btnOgPortRemove.Name = "btnOgPortRemove";
            this.btnOgPortRemove.Size = new System.Drawing.Size(65, 20);
            this.btnOgPortRemove.TabIndex = 12;
            this.btnOgPortRemove.Text = "Remove";
            this.btnOgPortRemove.UseVisualStyleBackColor = true;
            this.btnOgPortRemove.Click += new System.EventHandler(this.btnOgPortRemove_Click);
            // 
            // lbOgPorts
            // 
            this.lbOgPorts.FormattingEnabled = true;
            this.lbOgPorts.Location = new System.Drawing.Point(70, 45);
            this.lbOgPorts.Name = "lbOgPorts";
            this.lbOgPorts.Size = new System.Drawing.Size(89, 95);
            this.lbOgPorts.TabIndex = 11;
            this.lbOgPorts.SelectedIndexChanged += new System.EventHandler(this.lbOgPorts_SelectedIndexChanged);
            // 
            // btnOgPortAdd
            // 
            this.btnOgPortAdd.Location = new System.Drawing.Point(165, 19);
            this.btnOgPortAdd.Name = "btnOgPortAdd";
            this.btnOgPortAdd.Size = new System.Drawing.Size(65, 20);
            this.btnOgPortAdd.TabIndex = 10;
            this.btnOgPortAdd.Text = "Add";
            this.btnOgPortAdd.UseVisualStyleBackColor = true;
            this.btnOgPortAdd.Click += new System.EventHandler(this.btnOgPortAdd_Click);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(6, 21);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(51, 13);
            this.label22.TabIndex = 9;
            this.label22.Text = "New Port";
            // 
            // nbOgNewPort
            // 
            this.nbOgNewPort.Location = new System.Drawing.Point(70, 19);
            this.nbOgNewPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nbOgNewPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nbOgNewPort.Name = "nbOgNewPort";
            this.nbOgNewPort.Size = new System.Drawing.Size(89, 20);
            this.nbOgNewPort.TabIndex = 8;
            this.nbOgNewPort.Value = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            // 
            // gbOutGauge
            // 
            this.gbOutGauge.Controls.Add(this.rbOgIndirect);
            this.gbOutGauge.Controls.Add(this.rbOgDirect);
            this.gbOutGauge.Controls.Add(this.label21);
            this.gbOutGauge.Controls.Add(this.nbOgRecvPort);
            this.gbOutGauge.Enabled = false;
            this.gbOutGauge.Location = new System.Drawing.Point(253, 36);
            this.gbOutGauge.Name = "gbOutGauge";
            this.gbOutGauge.Size = new System.Drawing.Size(240, 101);
            this.gbOutGauge.TabIndex = 9;
            this.gbOutGauge.TabStop = false;
            this.gbOutGauge.Text = "OutGauge";
            // 
            // rbOgIndirect
            // 
            this.rbOgIndirect.AutoSize = true;
            this.rbOgIndirect.Location = new System.Drawing.Point(9, 38);
            this.rbOgIndirect.Name = "rbOgIndirect";
            this.rbOgIndirect.Size = new System.Drawing.Size(103, 17);
            this.rbOgIndirect.TabIndex = 10;
            this.rbOgIndirect.TabStop = true;
            this.rbOgIndirect.Text = "New connection";
            this.rbOgIndirect.UseVisualStyleBackColor = true;
            this.rbOgIndirect.CheckedChanged += new System.EventHandler(this.rbOgIndirect_CheckedChanged);
            // 
            // rbOgDirect
            // 
            this.rbOgDirect.AutoSize = true;
            this.rbOgDirect.Location = new System.Drawing.Point(9, 19);
            this.rbOgDirect.Name = "rbOgDirect";
            this.rbOgDirect.Size = new System.Drawing.Size(104, 17);
            this.rbOgDirect.TabIndex = 9;
            this.rbOgDirect.TabStop = true;
            this.rbOgDirect.Text = "Main connection";
            this.rbOgDirect.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(7, 63);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(55, 13);
            this.label21.TabIndex = 8;
            this.label21.Text = "Recv Port";
            // 
            // nbOgRecvPort
            // 
            this.nbOgRecvPort.Enabled = false;
            this.nbOgRecvPort.Location = new System.Drawing.Point(70, 61);
            this.nbOgRecvPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nbOgRecvPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nbOgRecvPort.Name = "nbOgRecvPort";
            this.nbOgRecvPort.Size = new System.Drawing.Size(160, 20);
            this.nbOgRecvPort.TabIndex = 7;
            this.nbOgRecvPort.Value = new decimal(new int[] {
            30003,
            0,
            0,
            0});
            this.nbOgRecvPort.ValueChanged += new System.EventHandler(this.nbOgRecvPort_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.nbIsRecvPort);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbAdminPass);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.nbIsSendPort);
            this.groupBox1.Location = new System.Drawing.Point(6, 36);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(240, 101);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "InSim";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(6, 47);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(55, 13);
            this.label20.TabIndex = 8;
            this.label20.Text = "Recv Port";
            // 
            // nbIsRecvPort
            // 
            this.nbIsRecvPort.Location = new System.Drawing.Point(70, 45);
            this.nbIsRecvPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nbIsRecvPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nbIsRecvPort.Name = "nbIsRecvPort";
            this.nbIsRecvPort.Size = new System.Drawing.Size(160, 20);
            this.nbIsRecvPort.TabIndex = 7;
            this.nbIsRecvPort.Value = new decimal(new int[] {
            30011,
            0,
            0,
            0});
            this.nbIsRecvPort.ValueChanged += new System.EventHandler(this.nbIsRecvPort_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Admin pass";
            // 
            // tbAdminPass
            // 
            this.tbAdminPass.Location = new System.Drawing.Point(70, 71);
            this.tbAdminPass.Name = "tbAdminPass";
            this.tbAdminPass.Size = new System.Drawing.Size(160, 20);
            this.tbAdminPass.TabIndex = 5;
            this.tbAdminPass.TextChanged += new System.EventHandler(this.tbAdminPass_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Send Port";
            // 
            // nbIsSendPort
            // 
            this.nbIsSendPort.Location = new System.Drawing.Point(70, 19);
            this.nbIsSendPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nbIsSendPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nbIsSendPort.Name = "nbIsSendPort";
            this.nbIsSendPort.Size = new System.Drawing.Size(160, 20);
            this.nbIsSendPort.TabIndex = 4;
            this.nbIsSendPort.Value = new decimal(new int[] {
            29999,
            0,
            0,
            0});
            this.nbIsSendPort.ValueChanged += new System.EventHandler(this.nbIsSendPort_ValueChanged);
            // 
            // btnLfsPath
            // 
            this.btnLfsPath.Location = new System.Drawing.Point(253, 8);
            this.btnLfsPath.Name = "btnLfsPath";
            this.btnLfsPath.Size = new System.Drawing.Size(75, 20);
            this.btnLfsPath.TabIndex = 2;
            this.btnLfsPath.Text = "Set";
            this.btnLfsPath.UseVisualStyleBackColor = true;
            this.btnLfsPath.Click += new System.EventHandler(this.btnLfsPath_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "LFS path";
            // 
            // tbLfsPath
            // 
            this.tbLfsPath.Location = new System.Drawing.Point(59, 8);
            this.tbLfsPath.Name = "tbLfsPath";
            this.tbLfsPath.ReadOnly = true;
            this.tbLfsPath.Size = new System.Drawing.Size(187, 20);
            this.tbLfsPath.TabIndex = 0;
            // 
            // tabPageGauges
            // 
            this.tabPageGauges.Controls.Add(this.groupBox6);
            this.tabPageGauges.Controls.Add(this.lbCars);
            this.tabPageGauges.Controls.Add(this.groupBox5);
            this.tabPageGauges.Controls.Add(this.groupBox4);
            this.tabPageGauges.Controls.Add(this.groupBox3);
            this.tabPageGauges.Controls.Add(this.groupBox2);
            this.tabPageGauges.Location = new System.Drawing.Point(4, 22);
            this.tabPageGauges.Name = "tabPageGauges";
            this.tabPageGauges.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGauges.Size = new System.Drawing.Size(502, 349);
            this.tabPageGauges.TabIndex = 1;
            this.tabPageGauges.Text = "Gauges";
            this.tabPageGauges.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.groupBox7);
            this.groupBox6.Controls.Add(this.cbSpecHide);
            this.groupBox6.Location = new System.Drawing.Point(6, 277);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(488, 63);
            this.groupBox6.TabIndex = 19;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Global settings";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.btnColor);
            this.groupBox7.Controls.Add(this.pnlColor);
            this.groupBox7.Controls.Add(this.rbColorCustom);
            this.groupBox7.Controls.Add(this.rbColorLfs);
            this.groupBox7.Location = new System.Drawing.Point(167, 10);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(312, 43);
            this.groupBox7.TabIndex = 19;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Digits color";
            // 
            // btnColor
            // 
            this.btnColor.Enabled = false;
            this.btnColor.Location = new System.Drawing.Point(231, 13);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(75, 23);
            this.btnColor.TabIndex = 2;
            this.btnColor.Text = "Set";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // pnlColor
            // 
            this.pnlColor.BackColor = System.Drawing.Color.LightGray;
            this.pnlColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlColor.Cursor = System.Windows.Forms.Cursors.Default;
            this.pnlColor.Location = new System.Drawing.Point(167, 13);
            this.pnlColor.Name = "pnlColor";
            this.pnlColor.Size = new System.Drawing.Size(58, 23);
            this.pnlColor.TabIndex = 18;
            // 
            // rbColorCustom
            // 
            this.rbColorCustom.AutoSize = true;
            this.rbColorCustom.Location = new System.Drawing.Point(101, 16);
            this.rbColorCustom.Name = "rbColorCustom";
            this.rbColorCustom.Size = new System.Drawing.Size(60, 17);
            this.rbColorCustom.TabIndex = 1;
            this.rbColorCustom.TabStop = true;
            this.rbColorCustom.Text = "Custom";
            this.rbColorCustom.UseVisualStyleBackColor = true;
            this.rbColorCustom.CheckedChanged += new System.EventHandler(this.rbColorCustom_CheckedChanged);
            // 
            // rbColorLfs
            // 
            this.rbColorLfs.AutoSize = true;
            this.rbColorLfs.Location = new System.Drawing.Point(8, 16);
            this.rbColorLfs.Name = "rbColorLfs";
            this.rbColorLfs.Size = new System.Drawing.Size(87, 17);
            this.rbColorLfs.TabIndex = 0;
            this.rbColorLfs.TabStop = true;
            this.rbColorLfs.Text = "Get from LFS";
            this.rbColorLfs.UseVisualStyleBackColor = true;
            // 
            // cbSpecHide
            // 
            this.cbSpecHide.AutoSize = true;
            this.cbSpecHide.Location = new System.Drawing.Point(8, 16);
            this.cbSpecHide.Name = "cbSpecHide";
            this.cbSpecHide.Size = new System.Drawing.Size(146, 17);
            this.cbSpecHide.TabIndex = 17;
            this.cbSpecHide.Text = "Hide gauges if spectating";
            this.cbSpecHide.UseVisualStyleBackColor = true;
            this.cbSpecHide.CheckedChanged += new System.EventHandler(this.cbSpecHide_CheckedChanged);
            // 
            // lbCars
            // 
            this.lbCars.FormattingEnabled = true;
            this.lbCars.Location = new System.Drawing.Point(6, 7);
            this.lbCars.Name = "lbCars";
            this.lbCars.Size = new System.Drawing.Size(109, 264);
            this.lbCars.Sorted = true;
            this.lbCars.TabIndex = 18;
            this.lbCars.SelectedIndexChanged += new System.EventHandler(this.lbCars_SelectedIndexChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.cbRpmVisible);
            this.groupBox5.Controls.Add(this.pnlRpmPosSize);
            this.groupBox5.Location = new System.Drawing.Point(123, 140);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(182, 131);
            this.groupBox5.TabIndex = 15;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "RPM";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Visible";
            // 
            // cbRpmVisible
            // 
            this.cbRpmVisible.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRpmVisible.FormattingEnabled = true;
            this.cbRpmVisible.Items.AddRange(new object[] {
            "Yes",
            "No"});
            this.cbRpmVisible.Location = new System.Drawing.Point(49, 19);
            this.cbRpmVisible.Name = "cbRpmVisible";
            this.cbRpmVisible.Size = new System.Drawing.Size(121, 21);
            this.cbRpmVisible.TabIndex = 1;
            this.cbRpmVisible.SelectedIndexChanged += new System.EventHandler(this.cbRpmVisible_SelectedIndexChanged);
            // 
            // pnlRpmPosSize
            // 
            this.pnlRpmPosSize.Controls.Add(this.nbRpmX);
            this.pnlRpmPosSize.Controls.Add(this.label17);
            this.pnlRpmPosSize.Controls.Add(this.nbRpmY);
            this.pnlRpmPosSize.Controls.Add(this.label18);
            this.pnlRpmPosSize.Controls.Add(this.nbRpmSize);
            this.pnlRpmPosSize.Controls.Add(this.label19);
            this.pnlRpmPosSize.Location = new System.Drawing.Point(0, 46);
            this.pnlRpmPosSize.Name = "pnlRpmPosSize";
            this.pnlRpmPosSize.Size = new System.Drawing.Size(173, 75);
            this.pnlRpmPosSize.TabIndex = 12;
            // 
            // nbRpmX
            // 
            this.nbRpmX.Location = new System.Drawing.Point(49, 0);
            this.nbRpmX.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nbRpmX.Name = "nbRpmX";
            this.nbRpmX.Size = new System.Drawing.Size(121, 20);
            this.nbRpmX.TabIndex = 6;
            this.nbRpmX.ValueChanged += new System.EventHandler(this.nbRpmX_ValueChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 54);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(27, 13);
            this.label17.TabIndex = 11;
            this.label17.Text = "Size";
            // 
            // nbRpmY
            // 
            this.nbRpmY.Location = new System.Drawing.Point(49, 26);
            this.nbRpmY.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nbRpmY.Name = "nbRpmY";
            this.nbRpmY.Size = new System.Drawing.Size(121, 20);
            this.nbRpmY.TabIndex = 7;
            this.nbRpmY.ValueChanged += new System.EventHandler(this.nbRpmY_ValueChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 28);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(35, 13);
            this.label18.TabIndex = 10;
            this.label18.Text = "Pos Y";
            // 
            // nbRpmSize
            // 
            this.nbRpmSize.Location = new System.Drawing.Point(49, 52);
            this.nbRpmSize.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.nbRpmSize.Name = "nbRpmSize";
            this.nbRpmSize.Size = new System.Drawing.Size(121, 20);
            this.nbRpmSize.TabIndex = 8;
            this.nbRpmSize.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.nbRpmSize.ValueChanged += new System.EventHandler(this.nbRpmSize_ValueChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 2);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(35, 13);
            this.label19.TabIndex = 9;
            this.label19.Text = "Pos X";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.pnlLedPosSize);
            this.groupBox4.Controls.Add(this.cbLedVisible);
            this.groupBox4.Location = new System.Drawing.Point(312, 140);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(182, 131);
            this.groupBox4.TabIndex = 16;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Led";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Visible";
            // 
            // pnlLedPosSize
            // 
            this.pnlLedPosSize.Controls.Add(this.nbLedX);
            this.pnlLedPosSize.Controls.Add(this.label14);
            this.pnlLedPosSize.Controls.Add(this.nbLedY);
            this.pnlLedPosSize.Controls.Add(this.label15);
            this.pnlLedPosSize.Controls.Add(this.nbLedSize);
            this.pnlLedPosSize.Controls.Add(this.label16);
            this.pnlLedPosSize.Location = new System.Drawing.Point(0, 46);
            this.pnlLedPosSize.Name = "pnlLedPosSize";
            this.pnlLedPosSize.Size = new System.Drawing.Size(173, 75);
            this.pnlLedPosSize.TabIndex = 12;
            // 
            // nbLedX
            // 
            this.nbLedX.Location = new System.Drawing.Point(49, 0);
            this.nbLedX.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nbLedX.Name = "nbLedX";
            this.nbLedX.Size = new System.Drawing.Size(121, 20);
            this.nbLedX.TabIndex = 6;
            this.nbLedX.ValueChanged += new System.EventHandler(this.nbLedX_ValueChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 54);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(27, 13);
            this.label14.TabIndex = 11;
            this.label14.Text = "Size";
            // 
            // nbLedY
            // 
            this.nbLedY.Location = new System.Drawing.Point(49, 26);
            this.nbLedY.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nbLedY.Name = "nbLedY";
            this.nbLedY.Size = new System.Drawing.Size(121, 20);
            this.nbLedY.TabIndex = 7;
            this.nbLedY.ValueChanged += new System.EventHandler(this.nbLedY_ValueChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 28);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(35, 13);
            this.label15.TabIndex = 10;
            this.label15.Text = "Pos Y";
            // 
            // nbLedSize
            // 
            this.nbLedSize.Location = new System.Drawing.Point(49, 52);
            this.nbLedSize.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.nbLedSize.Name = "nbLedSize";
            this.nbLedSize.Size = new System.Drawing.Size(121, 20);
            this.nbLedSize.TabIndex = 8;
            this.nbLedSize.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.nbLedSize.ValueChanged += new System.EventHandler(this.nbLedSize_ValueChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 2);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(35, 13);
            this.label16.TabIndex = 9;
            this.label16.Text = "Pos X";
            // 
            // cbLedVisible
            // 
            this.cbLedVisible.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLedVisible.FormattingEnabled = true;
            this.cbLedVisible.Items.AddRange(new object[] {
            "Yes",
            "No"});
            this.cbLedVisible.Location = new System.Drawing.Point(49, 19);
            this.cbLedVisible.Name = "cbLedVisible";
            this.cbLedVisible.Size = new System.Drawing.Size(121, 21);
            this.cbLedVisible.TabIndex = 3;
            this.cbLedVisible.SelectedIndexChanged += new System.EventHandler(this.cbLedVisible_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.cbGearVisible);
            this.groupBox3.Controls.Add(this.pnlGearPosSize);
            this.groupBox3.Location = new System.Drawing.Point(312, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(182, 131);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Gear";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(37, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Visible";
            // 
            // cbGearVisible
            // 
            this.cbGearVisible.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGearVisible.FormattingEnabled = true;
            this.cbGearVisible.Items.AddRange(new object[] {
            "Yes",
            "No"});
            this.cbGearVisible.Location = new System.Drawing.Point(49, 19);
            this.cbGearVisible.Name = "cbGearVisible";
            this.cbGearVisible.Size = new System.Drawing.Size(121, 21);
            this.cbGearVisible.TabIndex = 1;
            this.cbGearVisible.SelectedIndexChanged += new System.EventHandler(this.cbGearVisible_SelectedIndexChanged);
            // 
            // pnlGearPosSize
            // 
            this.pnlGearPosSize.Controls.Add(this.nbGearX);
            this.pnlGearPosSize.Controls.Add(this.label11);
            this.pnlGearPosSize.Controls.Add(this.nbGearY);
            this.pnlGearPosSize.Controls.Add(this.label12);
            this.pnlGearPosSize.Controls.Add(this.nbGearSize);
            this.pnlGearPosSize.Controls.Add(this.label13);
            this.pnlGearPosSize.Location = new System.Drawing.Point(0, 46);
            this.pnlGearPosSize.Name = "pnlGearPosSize";
            this.pnlGearPosSize.Size = new System.Drawing.Size(173, 75);
            this.pnlGearPosSize.TabIndex = 12;
            // 
            // nbGearX
            // 
            this.nbGearX.Location = new System.Drawing.Point(49, 0);
            this.nbGearX.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nbGearX.Name = "nbGearX";
            this.nbGearX.Size = new System.Drawing.Size(121, 20);
            this.nbGearX.TabIndex = 6;
            this.nbGearX.ValueChanged += new System.EventHandler(this.nbGearX_ValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 54);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(27, 13);
            this.label11.TabIndex = 11;
            this.label11.Text = "Size";
            // 
            // nbGearY
            // 
            this.nbGearY.Location = new System.Drawing.Point(49, 26);
            this.nbGearY.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nbGearY.Name = "nbGearY";
            this.nbGearY.Size = new System.Drawing.Size(121, 20);
            this.nbGearY.TabIndex = 7;
            this.nbGearY.ValueChanged += new System.EventHandler(this.nbGearY_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 28);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(35, 13);
            this.label12.TabIndex = 10;
            this.label12.Text = "Pos Y";
            // 
            // nbGearSize
            // 
            this.nbGearSize.Location = new System.Drawing.Point(49, 52);
            this.nbGearSize.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.nbGearSize.Name = "nbGearSize";
            this.nbGearSize.Size = new System.Drawing.Size(121, 20);
            this.nbGearSize.TabIndex = 8;
            this.nbGearSize.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.nbGearSize.ValueChanged += new System.EventHandler(this.nbGearSize_ValueChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 2);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(35, 13);
            this.label13.TabIndex = 9;
            this.label13.Text = "Pos X";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.cbSpeedVisible);
            this.groupBox2.Controls.Add(this.pnlSpeedPosSize);
            this.groupBox2.Location = new System.Drawing.Point(123, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(182, 131);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Speed";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Visible";
            // 
            // cbSpeedVisible
            // 
            this.cbSpeedVisible.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSpeedVisible.FormattingEnabled = true;
            this.cbSpeedVisible.Items.AddRange(new object[] {
            "Yes",
            "No",
            "Pitlane only"});
            this.cbSpeedVisible.Location = new System.Drawing.Point(49, 19);
            this.cbSpeedVisible.Name = "cbSpeedVisible";
            this.cbSpeedVisible.Size = new System.Drawing.Size(121, 21);
            this.cbSpeedVisible.TabIndex = 1;
            this.cbSpeedVisible.SelectedIndexChanged += new System.EventHandler(this.cbSpeedVisible_SelectedIndexChanged);
            // 
            // pnlSpeedPosSize
            // 
            this.pnlSpeedPosSize.Controls.Add(this.nbSpeedX);
            this.pnlSpeedPosSize.Controls.Add(this.label9);
            this.pnlSpeedPosSize.Controls.Add(this.nbSpeedY);
            this.pnlSpeedPosSize.Controls.Add(this.label8);
            this.pnlSpeedPosSize.Controls.Add(this.nbSpeedSize);
            this.pnlSpeedPosSize.Controls.Add(this.label7);
            this.pnlSpeedPosSize.Location = new System.Drawing.Point(0, 46);
            this.pnlSpeedPosSize.Name = "pnlSpeedPosSize";
            this.pnlSpeedPosSize.Size = new System.Drawing.Size(173, 75);
            this.pnlSpeedPosSize.TabIndex = 12;
            // 
            // nbSpeedX
            // 
            this.nbSpeedX.Location = new System.Drawing.Point(49, 0);
            this.nbSpeedX.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nbSpeedX.Name = "nbSpeedX";
            this.nbSpeedX.Size = new System.Drawing.Size(121, 20);
            this.nbSpeedX.TabIndex = 6;
            this.nbSpeedX.ValueChanged += new System.EventHandler(this.nbSpeedX_ValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 54);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(27, 13);
            this.label9.TabIndex = 11;
            this.label9.Text = "Size";
            // 
            // nbSpeedY
            // 
            this.nbSpeedY.Location = new System.Drawing.Point(49, 26);
            this.nbSpeedY.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nbSpeedY.Name = "nbSpeedY";
            this.nbSpeedY.Size = new System.Drawing.Size(121, 20);
            this.nbSpeedY.TabIndex = 7;
            this.nbSpeedY.ValueChanged += new System.EventHandler(this.nbSpeedY_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 28);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "Pos Y";
            // 
            // nbSpeedSize
            // 
            this.nbSpeedSize.Location = new System.Drawing.Point(49, 52);
            this.nbSpeedSize.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.nbSpeedSize.Name = "nbSpeedSize";
            this.nbSpeedSize.Size = new System.Drawing.Size(121, 20);
            this.nbSpeedSize.TabIndex = 8;
            this.nbSpeedSize.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.nbSpeedSize.ValueChanged += new System.EventHandler(this.nbSpeedSize_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 2);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "Pos X";
            // 
            // tabPageStartup
            // 
            this.tabPageStartup.Controls.Add(this.cbClosePrograms);
            this.tabPageStartup.Controls.Add(this.cbAutoClose);
            this.tabPageStartup.Controls.Add(this.btnProgramMoveDown);
            this.tabPageStartup.Controls.Add(this.btnProgramMoveUp);
            this.tabPageStartup.Controls.Add(this.btnProgramRemove);
            this.tabPageStartup.Controls.Add(this.btnProgramAdd);
            this.tabPageStartup.Controls.Add(this.groupBox8);
            this.tabPageStartup.Controls.Add(this.lvPrograms);
            this.tabPageStartup.Controls.Add(this.cbStartMinimized);
            this.tabPageStartup.Location = new System.Drawing.Point(4, 22);
            this.tabPageStartup.Name = "tabPageStartup";
            this.tabPageStartup.Size = new System.Drawing.Size(502, 349);
            this.tabPageStartup.TabIndex = 2;
            this.tabPageStartup.Text = "Startup";
            this.tabPageStartup.UseVisualStyleBackColor = true;
            // 
            // cbClosePrograms
            // 
            this.cbClosePrograms.AutoSize = true;
            this.cbClosePrograms.Location = new System.Drawing.Point(6, 318);
            this.cbClosePrograms.Name = "cbClosePrograms";
            this.cbClosePrograms.Size = new System.Drawing.Size(132, 17);
            this.cbClosePrograms.TabIndex = 22;
            this.cbClosePrograms.Text = "Close programs on exit";
            this.cbClosePrograms.UseVisualStyleBackColor = true;
            this.cbClosePrograms.CheckedChanged += new System.EventHandler(this.cbClosePrograms_CheckedChanged);
            // 
            // cbAutoClose
            // 
            this.cbAutoClose.AutoSize = true;
            this.cbAutoClose.Enabled = false;
            this.cbAutoClose.Location = new System.Drawing.Point(6, 296);
            this.cbAutoClose.Name = "cbAutoClose";
            this.cbAutoClose.Size = new System.Drawing.Size(132, 17);
            this.cbAutoClose.TabIndex = 21;
            this.cbAutoClose.Text = "Auto-close on LFS exit";
            this.cbAutoClose.UseVisualStyleBackColor = true;
            this.cbAutoClose.CheckedChanged += new System.EventHandler(this.cbAutoClose_CheckedChanged);
            // 
            // btnProgramMoveDown
            // 
            this.btnProgramMoveDown.Enabled = false;
            this.btnProgramMoveDown.Location = new System.Drawing.Point(398, 180);
            this.btnProgramMoveDown.Name = "btnProgramMoveDown";
            this.btnProgramMoveDown.Size = new System.Drawing.Size(94, 23);
            this.btnProgramMoveDown.TabIndex = 20;
            this.btnProgramMoveDown.Text = "Move Down";
            this.btnProgramMoveDown.UseVisualStyleBackColor = true;
            this.btnProgramMoveDown.Click += new System.EventHandler(this.btnProgramMoveDown_Click);
            // 
            // btnProgramMoveUp
            // 
            this.btnProgramMoveUp.Enabled = false;
            this.btnProgramMoveUp.Location = new System.Drawing.Point(398, 151);
            this.btnProgramMoveUp.Name = "btnProgramMoveUp";
            this.btnProgramMoveUp.Size = new System.Drawing.Size(94, 23);
            this.btnProgramMoveUp.TabIndex = 19;
            this.btnProgramMoveUp.Text = "Move up";
            this.btnProgramMoveUp.UseVisualStyleBackColor = true;
            this.btnProgramMoveUp.Click += new System.EventHandler(this.btnProgramMoveUp_Click);
            // 
            // btnProgramRemove
            // 
            this.btnProgramRemove.Enabled = false;
            this.btnProgramRemove.Location = new System.Drawing.Point(398, 113);
            this.btnProgramRemove.Name = "btnProgramRemove";
            this.btnProgramRemove.Size = new System.Drawing.Size(96, 23);
            this.btnProgramRemove.TabIndex = 18;
            this.btnProgramRemove.Text = "Remove";
            this.btnProgramRemove.UseVisualStyleBackColor = true;
            this.btnProgramRemove.Click += new System.EventHandler(this.btnProgramRemove_Click);
            // 
            // btnProgramAdd
            // 
            this.btnProgramAdd.Enabled = false;
            this.btnProgramAdd.Location = new System.Drawing.Point(396, 80);
            this.btnProgramAdd.Name = "btnProgramAdd";
            this.btnProgramAdd.Size = new System.Drawing.Size(96, 23);
            this.btnProgramAdd.TabIndex = 17;
            this.btnProgramAdd.Text = "Add";
            this.btnProgramAdd.UseVisualStyleBackColor = true;
            this.btnProgramAdd.Click += new System.EventHandler(this.btnProgramAdd_Click);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.cbWindowState);
            this.groupBox8.Controls.Add(this.label26);
            this.groupBox8.Controls.Add(this.tbProgramPath);
            this.groupBox8.Controls.Add(this.label24);
            this.groupBox8.Controls.Add(this.btnProgramPath);
            this.groupBox8.Controls.Add(this.label25);
            this.groupBox8.Controls.Add(this.tbProgramParameters);
            this.groupBox8.Location = new System.Drawing.Point(6, 4);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(381, 99);
            this.groupBox8.TabIndex = 16;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "New Program";
            // 
            // cbWindowState
            // 
            this.cbWindowState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWindowState.Enabled = false;
            this.cbWindowState.FormattingEnabled = true;
            this.cbWindowState.Location = new System.Drawing.Point(82, 68);
            this.cbWindowState.Name = "cbWindowState";
            this.cbWindowState.Size = new System.Drawing.Size(210, 21);
            this.cbWindowState.TabIndex = 16;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(6, 71);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(74, 13);
            this.label26.TabIndex = 15;
            this.label26.Text = "Window State";
            // 
            // tbProgramPath
            // 
            this.tbProgramPath.Location = new System.Drawing.Point(82, 16);
            this.tbProgramPath.Name = "tbProgramPath";
            this.tbProgramPath.ReadOnly = true;
            this.tbProgramPath.Size = new System.Drawing.Size(210, 20);
            this.tbProgramPath.TabIndex = 11;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(6, 19);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(70, 13);
            this.label24.TabIndex = 10;
            this.label24.Text = "Program path";
            // 
            // btnProgramPath
            // 
            this.btnProgramPath.Location = new System.Drawing.Point(298, 16);
            this.btnProgramPath.Name = "btnProgramPath";
            this.btnProgramPath.Size = new System.Drawing.Size(75, 20);
            this.btnProgramPath.TabIndex = 12;
            this.btnProgramPath.Text = "Set";
            this.btnProgramPath.UseVisualStyleBackColor = true;
            this.btnProgramPath.Click += new System.EventHandler(this.btnProgramPath_Click);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 45);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(60, 13);
            this.label25.TabIndex = 14;
            this.label25.Text = "Parameters";
            // 
            // tbProgramParameters
            // 
            this.tbProgramParameters.Enabled = false;
            this.tbProgramParameters.Location = new System.Drawing.Point(82, 42);
            this.tbProgramParameters.Name = "tbProgramParameters";
            this.tbProgramParameters.Size = new System.Drawing.Size(210, 20);
            this.tbProgramParameters.TabIndex = 13;
            // 
            // lvPrograms
            // 
            this.lvPrograms.CheckBoxes = true;
            this.lvPrograms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lvPrograms.FullRowSelect = true;
            this.lvPrograms.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvPrograms.HideSelection = false;
            this.lvPrograms.Location = new System.Drawing.Point(6, 113);
            this.lvPrograms.MultiSelect = false;
            this.lvPrograms.Name = "lvPrograms";
            this.lvPrograms.ShowGroups = false;
            this.lvPrograms.Size = new System.Drawing.Size(381, 155);
            this.lvPrograms.TabIndex = 15;
            this.lvPrograms.UseCompatibleStateImageBehavior = false;
            this.lvPrograms.View = System.Windows.Forms.View.Details;
            this.lvPrograms.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvPrograms_ItemChecked);
            this.lvPrograms.SelectedIndexChanged += new System.EventHandler(this.lvPrograms_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Program";
            this.columnHeader1.Width = 132;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Parameters";
            this.columnHeader2.Width = 127;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Window state";
            this.columnHeader3.Width = 100;
            // 
            // cbStartMinimized
            // 
            this.cbStartMinimized.AutoSize = true;
            this.cbStartMinimized.Location = new System.Drawing.Point(6, 276);
            this.cbStartMinimized.Name = "cbStartMinimized";
            this.cbStartMinimized.Size = new System.Drawing.Size(96, 17);
            this.cbStartMinimized.TabIndex = 9;
            this.cbStartMinimized.Text = "Start minimized";
            this.cbStartMinimized.UseVisualStyleBackColor = true;
            this.cbStartMinimized.CheckedChanged += new System.EventHandler(this.cbStartMinimized_CheckedChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsConnectState});
            this.statusStrip1.Location = new System.Drawing.Point(0, 412);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(508, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsConnectState
            // 
            this.tsConnectState.Name = "tsConnectState";
            this.tsConnectState.Size = new System.Drawing.Size(76, 17);
            this.tsConnectState.Text = "not connected";
            // 
            // timerConnect
            // 
            this.timerConnect.Interval = 10000;
            this.timerConnect.Tick += new System.EventHandler(this.timerConnectLfs_Tick);
            // 
            // timerIsConnected
            // 
            this.timerIsConnected.Interval = 10000;
            this.timerIsConnected.Tick += new System.EventHandler(this.timerIsConnected_Tick);
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(365, 381);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(133, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ofDlg
            // 
            this.ofDlg.Filter = "LFS|LFS.exe";
            this.ofDlg.InitialDirectory = "c:\\";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(508, 434);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tcPages);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = appName;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.tcPages.ResumeLayout(false);
            this.tabPageConnection.ResumeLayout(false);
            this.tabPageConnection.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbOgNewPort)).EndInit();
            this.gbOutGauge.ResumeLayout(false);
            this.gbOutGauge.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbOgRecvPort)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbIsRecvPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbIsSendPort)).EndInit();
            this.tabPageGauges.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.pnlRpmPosSize.ResumeLayout(false);
            this.pnlRpmPosSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbRpmX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRpmY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbRpmSize)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.pnlLedPosSize.ResumeLayout(false);
            this.pnlLedPosSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbLedX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbLedY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbLedSize)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.pnlGearPosSize.ResumeLayout(false);
            this.pnlGearPosSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbGearX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbGearY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbGearSize)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.pnlSpeedPosSize.ResumeLayout(false);
            this.pnlSpeedPosSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbSpeedX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSpeedY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbSpeedSize)).EndInit();
            this.tabPageStartup.ResumeLayout(false);
            this.tabPageStartup.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tcPages;
        private System.Windows.Forms.TabPage tabPageConnection;
        private System.Windows.Forms.TabPage tabPageGauges;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Timer timerConnect;
        private System.Windows.Forms.Timer timerIsConnected;
        private System.Windows.Forms.ToolStripStatusLabel tsConnectState;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbLfsPath;
        private System.Windows.Forms.Button btnLfsPath;
        private System.Windows.Forms.FolderBrowserDialog fbDlg;
        private System.Windows.Forms.OpenFileDialog ofDlg;
        private System.Windows.Forms.NumericUpDown nbIsSendPort;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbAdminPass;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbSpeedVisible;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbLedVisible;
        private System.Windows.Forms.NumericUpDown nbSpeedX;
        private System.Windows.Forms.NumericUpDown nbSpeedY;
        private System.Windows.Forms.NumericUpDown nbSpeedSize;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel pnlSpeedPosSize;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cbGearVisible;
        private System.Windows.Forms.Panel pnlGearPosSize;
        private System.Windows.Forms.NumericUpDown nbGearX;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown nbGearY;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown nbGearSize;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel pnlLedPosSize;
        private System.Windows.Forms.NumericUpDown nbLedX;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown nbLedY;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown nbLedSize;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.CheckBox cbSpecHide;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbRpmVisible;
        private System.Windows.Forms.Panel pnlRpmPosSize;
        private System.Windows.Forms.NumericUpDown nbRpmX;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown nbRpmY;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.NumericUpDown nbRpmSize;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ListBox lbCars;
        private System.Windows.Forms.Panel pnlColor;
        private System.Windows.Forms.ColorDialog clrDlg;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Button btnColor;
        private System.Windows.Forms.RadioButton rbColorCustom;
        private System.Windows.Forms.RadioButton rbColorLfs;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.NumericUpDown nbIsRecvPort;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.GroupBox gbOutGauge;
        private System.Windows.Forms.RadioButton rbOgIndirect;
        private System.Windows.Forms.RadioButton rbOgDirect;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.NumericUpDown nbOgRecvPort;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Button btnOgPortRemove;
        private System.Windows.Forms.ListBox lbOgPorts;
        private System.Windows.Forms.Button btnOgPortAdd;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.NumericUpDown nbOgNewPort;
        private System.Windows.Forms.CheckBox cbOgAutoCfg;
        private System.Windows.Forms.TabPage tabPageStartup;
        private System.Windows.Forms.CheckBox cbStartMinimized;
        private System.Windows.Forms.ListView lvPrograms;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox tbProgramParameters;
        private System.Windows.Forms.Button btnProgramPath;
        private System.Windows.Forms.TextBox tbProgramPath;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Button btnProgramMoveDown;
        private System.Windows.Forms.Button btnProgramMoveUp;
        private System.Windows.Forms.Button btnProgramRemove;
        private System.Windows.Forms.Button btnProgramAdd;
        private System.Windows.Forms.CheckBox cbClosePrograms;
        private System.Windows.Forms.CheckBox cbAutoClose;
        private System.Windows.Forms.ComboBox cbWindowState;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ColumnHeader columnHeader3;
    }
}
