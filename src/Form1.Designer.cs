namespace LorusFree
{
    partial class Form1
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            numericUpDownCOM = new System.Windows.Forms.NumericUpDown();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            comboBoxBaudrate = new System.Windows.Forms.ComboBox();
            numericUpDownPrimAdr = new System.Windows.Forms.NumericUpDown();
            buttonPolski = new System.Windows.Forms.Button();
            buttonGermany = new System.Windows.Forms.Button();
            buttonEnglish = new System.Windows.Forms.Button();
            buttonOpenCOM = new System.Windows.Forms.Button();
            buttonReadout = new System.Windows.Forms.Button();
            comboBoxBaudrateOpto = new System.Windows.Forms.ComboBox();
            labelCOMPort = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            toolStripStatusLabelCOMInfo = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelInfo = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            toolStripStatusLabelLorusAevent = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelLorusAdll = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelDevicesCounter = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            labelBusAddress = new System.Windows.Forms.Label();
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            errorProvider1 = new System.Windows.Forms.ErrorProvider(components);
            checkBoxOpto = new System.Windows.Forms.CheckBox();
            labelStatus = new System.Windows.Forms.Label();
            numericUpDownOptoLen = new System.Windows.Forms.NumericUpDown();
            labelMs = new System.Windows.Forms.Label();
            buttonPrint = new System.Windows.Forms.Button();
            printDocument1 = new System.Drawing.Printing.PrintDocument();
            pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            printDialog1 = new System.Windows.Forms.PrintDialog();
            buttonTest = new System.Windows.Forms.Button();
            groupBoxSearch = new System.Windows.Forms.GroupBox();
            checkBoxSearchSecAdr = new System.Windows.Forms.CheckBox();
            labelTimer = new System.Windows.Forms.Label();
            labelSearchSecInfo = new System.Windows.Forms.Label();
            labelElapsedMS = new System.Windows.Forms.Label();
            labelInfo2 = new System.Windows.Forms.Label();
            labelMaxTelegramms = new System.Windows.Forms.Label();
            numericUpDownMaxTelegrams = new System.Windows.Forms.NumericUpDown();
            checkBoxEnableLogFile = new System.Windows.Forms.CheckBox();
            buttonReadoutAll = new System.Windows.Forms.Button();
            buttonSearch = new System.Windows.Forms.Button();
            buttonDeleteDeviceList = new System.Windows.Forms.Button();
            listViewDevices = new System.Windows.Forms.ListView();
            columnHeaderNr = new System.Windows.Forms.ColumnHeader();
            columnHeaderAddress = new System.Windows.Forms.ColumnHeader();
            columnHeaderID = new System.Windows.Forms.ColumnHeader();
            columnHeaderMAN = new System.Windows.Forms.ColumnHeader();
            columnHeaderGeneration = new System.Windows.Forms.ColumnHeader();
            columnHeaderDeviceType = new System.Windows.Forms.ColumnHeader();
            columnHeaderDeviceTypeString = new System.Windows.Forms.ColumnHeader();
            columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            columnHeaderBaudrate = new System.Windows.Forms.ColumnHeader();
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            toolStripMenuItem1_Delete = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem_Edit = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem_Reset = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem_DeleteAll = new System.Windows.Forms.ToolStripMenuItem();
            listBox1 = new System.Windows.Forms.ListBox();
            checkBoxPC = new System.Windows.Forms.CheckBox();
            checkBoxRC = new System.Windows.Forms.CheckBox();
            groupBoxOpto = new System.Windows.Forms.GroupBox();
            labelOptoFlags = new System.Windows.Forms.Label();
            checkBoxOpto7 = new System.Windows.Forms.CheckBox();
            checkBoxOpto00 = new System.Windows.Forms.CheckBox();
            checkBoxOptoIgnoreSendError = new System.Windows.Forms.CheckBox();
            checkBoxOptoReadCom = new System.Windows.Forms.CheckBox();
            checkBoxOptoPurgeCom = new System.Windows.Forms.CheckBox();
            label3 = new System.Windows.Forms.Label();
            timer1 = new System.Windows.Forms.Timer(components);
            panel1 = new System.Windows.Forms.Panel();
            menuStrip1 = new System.Windows.Forms.MenuStrip();
            dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            beendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            einstellungenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            funktionenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            sMLOptokopfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            listeLöschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            pREMIUMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            kommunikationLoggenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            hilfeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            richTextBox2 = new RichTextBoxPrintCtrl.RichTextBoxPrintCtrl();
            ((System.ComponentModel.ISupportInitialize)numericUpDownCOM).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownPrimAdr).BeginInit();
            statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)errorProvider1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownOptoLen).BeginInit();
            groupBoxSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownMaxTelegrams).BeginInit();
            contextMenuStrip1.SuspendLayout();
            groupBoxOpto.SuspendLayout();
            panel1.SuspendLayout();
            menuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // numericUpDownCOM
            // 
            numericUpDownCOM.Location = new System.Drawing.Point(49, 11);
            numericUpDownCOM.Maximum = new decimal(new int[] { 256, 0, 0, 0 });
            numericUpDownCOM.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownCOM.Name = "numericUpDownCOM";
            numericUpDownCOM.Size = new System.Drawing.Size(58, 20);
            numericUpDownCOM.TabIndex = 1;
            toolTip1.SetToolTip(numericUpDownCOM, "select serial port ( COM )");
            numericUpDownCOM.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownCOM.ValueChanged += numericUpDownCOM_ValueChanged;
            // 
            // comboBoxBaudrate
            // 
            comboBoxBaudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxBaudrate.FormattingEnabled = true;
            comboBoxBaudrate.Items.AddRange(new object[] { "300", "2400", "9600" });
            comboBoxBaudrate.Location = new System.Drawing.Point(364, 10);
            comboBoxBaudrate.Name = "comboBoxBaudrate";
            comboBoxBaudrate.Size = new System.Drawing.Size(66, 21);
            comboBoxBaudrate.TabIndex = 4;
            toolTip1.SetToolTip(comboBoxBaudrate, "seletc baud rate");
            comboBoxBaudrate.SelectedIndexChanged += comboBoxBaudrate_SelectedIndexChanged;
            // 
            // numericUpDownPrimAdr
            // 
            numericUpDownPrimAdr.Location = new System.Drawing.Point(374, 40);
            numericUpDownPrimAdr.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            numericUpDownPrimAdr.Name = "numericUpDownPrimAdr";
            numericUpDownPrimAdr.Size = new System.Drawing.Size(56, 20);
            numericUpDownPrimAdr.TabIndex = 13;
            toolTip1.SetToolTip(numericUpDownPrimAdr, "select primary bus address");
            numericUpDownPrimAdr.Value = new decimal(new int[] { 254, 0, 0, 0 });
            numericUpDownPrimAdr.ValueChanged += numericUpDownPrimAdr_ValueChanged;
            // 
            // buttonPolski
            // 
            buttonPolski.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonPolski.BackgroundImage = Properties.Resources.FLPOL;
            buttonPolski.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            buttonPolski.Location = new System.Drawing.Point(1087, 155);
            buttonPolski.Name = "buttonPolski";
            buttonPolski.Size = new System.Drawing.Size(51, 30);
            buttonPolski.TabIndex = 7;
            toolTip1.SetToolTip(buttonPolski, "Polish");
            buttonPolski.UseVisualStyleBackColor = true;
            buttonPolski.Click += buttonPolski_Click;
            // 
            // buttonGermany
            // 
            buttonGermany.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonGermany.BackgroundImage = Properties.Resources.FLGGERM;
            buttonGermany.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            buttonGermany.Location = new System.Drawing.Point(1087, 119);
            buttonGermany.Name = "buttonGermany";
            buttonGermany.Size = new System.Drawing.Size(51, 30);
            buttonGermany.TabIndex = 6;
            toolTip1.SetToolTip(buttonGermany, "Germany");
            buttonGermany.UseVisualStyleBackColor = true;
            buttonGermany.Click += buttonGermany_Click;
            // 
            // buttonEnglish
            // 
            buttonEnglish.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonEnglish.BackgroundImage = Properties.Resources.FLGUK;
            buttonEnglish.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            buttonEnglish.Location = new System.Drawing.Point(1087, 83);
            buttonEnglish.Name = "buttonEnglish";
            buttonEnglish.Size = new System.Drawing.Size(51, 30);
            buttonEnglish.TabIndex = 5;
            toolTip1.SetToolTip(buttonEnglish, "English");
            buttonEnglish.UseVisualStyleBackColor = true;
            buttonEnglish.Click += buttonEnglish_Click;
            // 
            // buttonOpenCOM
            // 
            buttonOpenCOM.Location = new System.Drawing.Point(160, 8);
            buttonOpenCOM.Name = "buttonOpenCOM";
            buttonOpenCOM.Size = new System.Drawing.Size(142, 23);
            buttonOpenCOM.TabIndex = 10;
            buttonOpenCOM.Text = "Open COM";
            toolTip1.SetToolTip(buttonOpenCOM, "open or close serial port");
            buttonOpenCOM.UseVisualStyleBackColor = true;
            buttonOpenCOM.Click += buttonOpenCOM_Click;
            // 
            // buttonReadout
            // 
            buttonReadout.Enabled = false;
            buttonReadout.Location = new System.Drawing.Point(161, 37);
            buttonReadout.Name = "buttonReadout";
            buttonReadout.Size = new System.Drawing.Size(141, 23);
            buttonReadout.TabIndex = 11;
            buttonReadout.Text = "Readout";
            toolTip1.SetToolTip(buttonReadout, "readout M-Bus meter");
            buttonReadout.UseVisualStyleBackColor = true;
            buttonReadout.Click += buttonReadout_Click;
            // 
            // comboBoxBaudrateOpto
            // 
            comboBoxBaudrateOpto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxBaudrateOpto.FormattingEnabled = true;
            comboBoxBaudrateOpto.Items.AddRange(new object[] { "-1", "300", "2400", "9600" });
            comboBoxBaudrateOpto.Location = new System.Drawing.Point(62, 39);
            comboBoxBaudrateOpto.Name = "comboBoxBaudrateOpto";
            comboBoxBaudrateOpto.Size = new System.Drawing.Size(66, 21);
            comboBoxBaudrateOpto.TabIndex = 20;
            toolTip1.SetToolTip(comboBoxBaudrateOpto, "seletc baud rate");
            // 
            // labelCOMPort
            // 
            labelCOMPort.AutoSize = true;
            labelCOMPort.Location = new System.Drawing.Point(12, 18);
            labelCOMPort.Name = "labelCOMPort";
            labelCOMPort.Size = new System.Drawing.Size(31, 13);
            labelCOMPort.TabIndex = 2;
            labelCOMPort.Text = "COM";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(308, 13);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(50, 13);
            label2.TabIndex = 3;
            label2.Text = "Baudrate";
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripStatusLabelCOMInfo, toolStripStatusLabelInfo, toolStripProgressBar1, toolStripStatusLabelLorusAevent, toolStripStatusLabelLorusAdll, toolStripStatusLabelDevicesCounter, toolStripSplitButton1 });
            statusStrip1.Location = new System.Drawing.Point(0, 650);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(1138, 22);
            statusStrip1.TabIndex = 8;
            statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelCOMInfo
            // 
            toolStripStatusLabelCOMInfo.Name = "toolStripStatusLabelCOMInfo";
            toolStripStatusLabelCOMInfo.Size = new System.Drawing.Size(118, 17);
            toolStripStatusLabelCOMInfo.Text = "toolStripStatusLabel1";
            // 
            // toolStripStatusLabelInfo
            // 
            toolStripStatusLabelInfo.Name = "toolStripStatusLabelInfo";
            toolStripStatusLabelInfo.Size = new System.Drawing.Size(28, 17);
            toolStripStatusLabelInfo.Text = "Info";
            // 
            // toolStripProgressBar1
            // 
            toolStripProgressBar1.Maximum = 60;
            toolStripProgressBar1.Name = "toolStripProgressBar1";
            toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            toolStripProgressBar1.Step = 1;
            toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // toolStripStatusLabelLorusAevent
            // 
            toolStripStatusLabelLorusAevent.Name = "toolStripStatusLabelLorusAevent";
            toolStripStatusLabelLorusAevent.Size = new System.Drawing.Size(13, 17);
            toolStripStatusLabelLorusAevent.Text = "0";
            // 
            // toolStripStatusLabelLorusAdll
            // 
            toolStripStatusLabelLorusAdll.Name = "toolStripStatusLabelLorusAdll";
            toolStripStatusLabelLorusAdll.Size = new System.Drawing.Size(54, 17);
            toolStripStatusLabelLorusAdll.Text = "lorusAdll";
            // 
            // toolStripStatusLabelDevicesCounter
            // 
            toolStripStatusLabelDevicesCounter.Name = "toolStripStatusLabelDevicesCounter";
            toolStripStatusLabelDevicesCounter.Size = new System.Drawing.Size(13, 17);
            toolStripStatusLabelDevicesCounter.Text = "0";
            // 
            // toolStripSplitButton1
            // 
            toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripSplitButton1.Image = (System.Drawing.Image)resources.GetObject("toolStripSplitButton1.Image");
            toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripSplitButton1.Name = "toolStripSplitButton1";
            toolStripSplitButton1.Size = new System.Drawing.Size(32, 20);
            toolStripSplitButton1.Text = "toolStripSplitButton1";
            toolStripSplitButton1.ButtonClick += toolStripSplitButton1_ButtonClick;
            // 
            // labelBusAddress
            // 
            labelBusAddress.AutoSize = true;
            labelBusAddress.Location = new System.Drawing.Point(308, 42);
            labelBusAddress.Name = "labelBusAddress";
            labelBusAddress.Size = new System.Drawing.Size(45, 13);
            labelBusAddress.TabIndex = 12;
            labelBusAddress.Text = EN_ADDRESS;
            // 
            // backgroundWorker1
            // 
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.DoWork += backgroundWorker1_DoWork;
            backgroundWorker1.ProgressChanged += backgroundWorker1_ProgressChanged;
            backgroundWorker1.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
            // 
            // errorProvider1
            // 
            errorProvider1.ContainerControl = this;
            // 
            // checkBoxOpto
            // 
            checkBoxOpto.AutoSize = true;
            checkBoxOpto.Enabled = false;
            checkBoxOpto.Location = new System.Drawing.Point(12, 89);
            checkBoxOpto.Name = "checkBoxOpto";
            checkBoxOpto.Size = new System.Drawing.Size(49, 17);
            checkBoxOpto.TabIndex = 14;
            checkBoxOpto.Text = "Opto";
            checkBoxOpto.UseVisualStyleBackColor = true;
            checkBoxOpto.CheckedChanged += checkBoxOpto_CheckedChanged;
            // 
            // labelStatus
            // 
            labelStatus.BackColor = System.Drawing.Color.Wheat;
            labelStatus.ForeColor = System.Drawing.Color.Black;
            labelStatus.Location = new System.Drawing.Point(215, 70);
            labelStatus.Name = "labelStatus";
            labelStatus.Size = new System.Drawing.Size(223, 34);
            labelStatus.TabIndex = 16;
            labelStatus.Text = "Status byte";
            // 
            // numericUpDownOptoLen
            // 
            numericUpDownOptoLen.Enabled = false;
            numericUpDownOptoLen.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            numericUpDownOptoLen.Location = new System.Drawing.Point(6, 16);
            numericUpDownOptoLen.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            numericUpDownOptoLen.Minimum = new decimal(new int[] { 200, 0, 0, 0 });
            numericUpDownOptoLen.Name = "numericUpDownOptoLen";
            numericUpDownOptoLen.Size = new System.Drawing.Size(73, 20);
            numericUpDownOptoLen.TabIndex = 17;
            numericUpDownOptoLen.Value = new decimal(new int[] { 2000, 0, 0, 0 });
            // 
            // labelMs
            // 
            labelMs.AutoSize = true;
            labelMs.Location = new System.Drawing.Point(90, 20);
            labelMs.Name = "labelMs";
            labelMs.Size = new System.Drawing.Size(20, 13);
            labelMs.TabIndex = 19;
            labelMs.Text = "ms";
            // 
            // buttonPrint
            // 
            buttonPrint.Location = new System.Drawing.Point(7, 80);
            buttonPrint.Name = "buttonPrint";
            buttonPrint.Size = new System.Drawing.Size(139, 23);
            buttonPrint.TabIndex = 23;
            buttonPrint.Text = "PRINT";
            buttonPrint.UseVisualStyleBackColor = true;
            buttonPrint.Click += buttonPrint_Click;
            // 
            // printDocument1
            // 
            printDocument1.BeginPrint += printDocument1_BeginPrint;
            printDocument1.EndPrint += printDocument1_EndPrint;
            printDocument1.PrintPage += printDocument1_PrintPage;
            // 
            // pageSetupDialog1
            // 
            pageSetupDialog1.Document = printDocument1;
            // 
            // printDialog1
            // 
            printDialog1.Document = printDocument1;
            printDialog1.UseEXDialog = true;
            // 
            // buttonTest
            // 
            buttonTest.Location = new System.Drawing.Point(1089, 54);
            buttonTest.Name = "buttonTest";
            buttonTest.Size = new System.Drawing.Size(49, 23);
            buttonTest.TabIndex = 25;
            buttonTest.Text = "TEST";
            buttonTest.UseVisualStyleBackColor = true;
            buttonTest.Visible = false;
            buttonTest.Click += buttonTest_Click;
            // 
            // groupBoxSearch
            // 
            groupBoxSearch.Controls.Add(checkBoxSearchSecAdr);
            groupBoxSearch.Controls.Add(labelTimer);
            groupBoxSearch.Controls.Add(labelSearchSecInfo);
            groupBoxSearch.Controls.Add(labelElapsedMS);
            groupBoxSearch.Controls.Add(labelInfo2);
            groupBoxSearch.Controls.Add(labelMaxTelegramms);
            groupBoxSearch.Controls.Add(numericUpDownMaxTelegrams);
            groupBoxSearch.Controls.Add(checkBoxEnableLogFile);
            groupBoxSearch.Controls.Add(buttonReadoutAll);
            groupBoxSearch.Controls.Add(buttonSearch);
            groupBoxSearch.Controls.Add(buttonDeleteDeviceList);
            groupBoxSearch.Controls.Add(buttonPrint);
            groupBoxSearch.Location = new System.Drawing.Point(449, 25);
            groupBoxSearch.Name = "groupBoxSearch";
            groupBoxSearch.Size = new System.Drawing.Size(634, 192);
            groupBoxSearch.TabIndex = 26;
            groupBoxSearch.TabStop = false;
            groupBoxSearch.Visible = false;
            // 
            // checkBoxSearchSecAdr
            // 
            checkBoxSearchSecAdr.AutoSize = true;
            checkBoxSearchSecAdr.Location = new System.Drawing.Point(435, 47);
            checkBoxSearchSecAdr.Name = "checkBoxSearchSecAdr";
            checkBoxSearchSecAdr.Size = new System.Drawing.Size(96, 17);
            checkBoxSearchSecAdr.TabIndex = 72;
            checkBoxSearchSecAdr.Text = "search sec adr";
            checkBoxSearchSecAdr.UseVisualStyleBackColor = true;
            // 
            // labelTimer
            // 
            labelTimer.BackColor = System.Drawing.Color.Black;
            labelTimer.Font = new System.Drawing.Font("Courier New", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            labelTimer.ForeColor = System.Drawing.Color.GreenYellow;
            labelTimer.Location = new System.Drawing.Point(6, 111);
            labelTimer.Name = "labelTimer";
            labelTimer.Size = new System.Drawing.Size(135, 38);
            labelTimer.TabIndex = 71;
            labelTimer.Text = "00:00";
            labelTimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelSearchSecInfo
            // 
            labelSearchSecInfo.AutoSize = true;
            labelSearchSecInfo.Location = new System.Drawing.Point(524, 128);
            labelSearchSecInfo.Name = "labelSearchSecInfo";
            labelSearchSecInfo.Size = new System.Drawing.Size(13, 13);
            labelSearchSecInfo.TabIndex = 70;
            labelSearchSecInfo.Text = "0";
            // 
            // labelElapsedMS
            // 
            labelElapsedMS.AutoSize = true;
            labelElapsedMS.Location = new System.Drawing.Point(524, 112);
            labelElapsedMS.Name = "labelElapsedMS";
            labelElapsedMS.Size = new System.Drawing.Size(20, 13);
            labelElapsedMS.TabIndex = 68;
            labelElapsedMS.Text = "ms";
            // 
            // labelInfo2
            // 
            labelInfo2.BackColor = System.Drawing.Color.Black;
            labelInfo2.Font = new System.Drawing.Font("Courier New", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            labelInfo2.ForeColor = System.Drawing.Color.Chartreuse;
            labelInfo2.Location = new System.Drawing.Point(147, 111);
            labelInfo2.Name = "labelInfo2";
            labelInfo2.Size = new System.Drawing.Size(277, 38);
            labelInfo2.TabIndex = 40;
            labelInfo2.Text = "00000000";
            labelInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelMaxTelegramms
            // 
            labelMaxTelegramms.AutoSize = true;
            labelMaxTelegramms.Location = new System.Drawing.Point(209, 26);
            labelMaxTelegramms.Name = "labelMaxTelegramms";
            labelMaxTelegramms.Size = new System.Drawing.Size(77, 13);
            labelMaxTelegramms.TabIndex = 5;
            labelMaxTelegramms.Text = "max. telegrams";
            // 
            // numericUpDownMaxTelegrams
            // 
            numericUpDownMaxTelegrams.Location = new System.Drawing.Point(147, 19);
            numericUpDownMaxTelegrams.Maximum = new decimal(new int[] { 48, 0, 0, 0 });
            numericUpDownMaxTelegrams.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownMaxTelegrams.Name = "numericUpDownMaxTelegrams";
            numericUpDownMaxTelegrams.Size = new System.Drawing.Size(56, 20);
            numericUpDownMaxTelegrams.TabIndex = 4;
            numericUpDownMaxTelegrams.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // checkBoxEnableLogFile
            // 
            checkBoxEnableLogFile.AutoSize = true;
            checkBoxEnableLogFile.Location = new System.Drawing.Point(7, 61);
            checkBoxEnableLogFile.Name = "checkBoxEnableLogFile";
            checkBoxEnableLogFile.Size = new System.Drawing.Size(56, 17);
            checkBoxEnableLogFile.TabIndex = 3;
            checkBoxEnableLogFile.Text = "log file";
            checkBoxEnableLogFile.UseVisualStyleBackColor = true;
            // 
            // buttonReadoutAll
            // 
            buttonReadoutAll.Enabled = false;
            buttonReadoutAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            buttonReadoutAll.Location = new System.Drawing.Point(7, 19);
            buttonReadoutAll.Name = "buttonReadoutAll";
            buttonReadoutAll.Size = new System.Drawing.Size(134, 41);
            buttonReadoutAll.TabIndex = 2;
            buttonReadoutAll.Text = "Readout All";
            buttonReadoutAll.UseVisualStyleBackColor = true;
            buttonReadoutAll.Click += buttonReadoutAll_Click;
            // 
            // buttonSearch
            // 
            buttonSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonSearch.Enabled = false;
            buttonSearch.Location = new System.Drawing.Point(435, 16);
            buttonSearch.Name = "buttonSearch";
            buttonSearch.Size = new System.Drawing.Size(193, 23);
            buttonSearch.TabIndex = 0;
            buttonSearch.Text = "Search";
            buttonSearch.UseVisualStyleBackColor = true;
            buttonSearch.Click += buttonSearch_Click;
            // 
            // buttonDeleteDeviceList
            // 
            buttonDeleteDeviceList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonDeleteDeviceList.Location = new System.Drawing.Point(435, 78);
            buttonDeleteDeviceList.Name = "buttonDeleteDeviceList";
            buttonDeleteDeviceList.Size = new System.Drawing.Size(193, 23);
            buttonDeleteDeviceList.TabIndex = 1;
            buttonDeleteDeviceList.Text = "Delete Device List";
            buttonDeleteDeviceList.UseVisualStyleBackColor = true;
            buttonDeleteDeviceList.Click += buttonDeleteDeviceList_Click;
            // 
            // listViewDevices
            // 
            listViewDevices.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            listViewDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeaderNr, columnHeaderAddress, columnHeaderID, columnHeaderMAN, columnHeaderGeneration, columnHeaderDeviceType, columnHeaderDeviceTypeString, columnHeaderDescription, columnHeaderBaudrate });
            listViewDevices.ContextMenuStrip = contextMenuStrip1;
            listViewDevices.FullRowSelect = true;
            listViewDevices.GridLines = true;
            listViewDevices.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            listViewDevices.Location = new System.Drawing.Point(570, 225);
            listViewDevices.MultiSelect = false;
            listViewDevices.Name = "listViewDevices";
            listViewDevices.Size = new System.Drawing.Size(568, 422);
            listViewDevices.TabIndex = 27;
            listViewDevices.UseCompatibleStateImageBehavior = false;
            listViewDevices.View = System.Windows.Forms.View.Details;
            listViewDevices.SelectedIndexChanged += listViewDevices_SelectedIndexChanged;
            // 
            // columnHeaderNr
            // 
            columnHeaderNr.Text = "Nr";
            columnHeaderNr.Width = 35;
            // 
            // columnHeaderAddress
            // 
            columnHeaderAddress.Text = EN_ADDRESS;
            columnHeaderAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            columnHeaderAddress.Width = 50;
            // 
            // columnHeaderID
            // 
            columnHeaderID.Text = "ID";
            columnHeaderID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            columnHeaderID.Width = 80;
            // 
            // columnHeaderMAN
            // 
            columnHeaderMAN.Text = "MAN";
            columnHeaderMAN.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            columnHeaderMAN.Width = 42;
            // 
            // columnHeaderGeneration
            // 
            columnHeaderGeneration.Text = "Gen.";
            columnHeaderGeneration.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            columnHeaderGeneration.Width = 42;
            // 
            // columnHeaderDeviceType
            // 
            columnHeaderDeviceType.Text = EN_TYP;
            columnHeaderDeviceType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            columnHeaderDeviceType.Width = 42;
            // 
            // columnHeaderDeviceTypeString
            // 
            columnHeaderDeviceTypeString.Text = "Medium";
            columnHeaderDeviceTypeString.Width = 100;
            // 
            // columnHeaderDescription
            // 
            columnHeaderDescription.Text = EN_DESCRIPTION;
            columnHeaderDescription.Width = 200;
            // 
            // columnHeaderBaudrate
            // 
            columnHeaderBaudrate.Text = "Baudrate";
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripMenuItem1_Delete, toolStripMenuItem_Edit, toolStripMenuItem_Reset, toolStripMenuItem_DeleteAll });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new System.Drawing.Size(122, 92);
            contextMenuStrip1.Opening += contextMenuStrip1_Opening;
            // 
            // toolStripMenuItem1_Delete
            // 
            toolStripMenuItem1_Delete.Name = "toolStripMenuItem1_Delete";
            toolStripMenuItem1_Delete.Size = new System.Drawing.Size(121, 22);
            toolStripMenuItem1_Delete.Text = "del";
            toolStripMenuItem1_Delete.Click += toolStripMenuItem1_Delete_Click;
            // 
            // toolStripMenuItem_Edit
            // 
            toolStripMenuItem_Edit.Enabled = false;
            toolStripMenuItem_Edit.Name = "toolStripMenuItem_Edit";
            toolStripMenuItem_Edit.Size = new System.Drawing.Size(121, 22);
            toolStripMenuItem_Edit.Text = "edit";
            toolStripMenuItem_Edit.Click += toolStripMenuItem_Edit_Click;
            // 
            // toolStripMenuItem_Reset
            // 
            toolStripMenuItem_Reset.Name = "toolStripMenuItem_Reset";
            toolStripMenuItem_Reset.Size = new System.Drawing.Size(121, 22);
            toolStripMenuItem_Reset.Text = "reset";
            toolStripMenuItem_Reset.Click += toolStripMenuItem_Reset_Click;
            // 
            // toolStripMenuItem_DeleteAll
            // 
            toolStripMenuItem_DeleteAll.Name = "toolStripMenuItem_DeleteAll";
            toolStripMenuItem_DeleteAll.Size = new System.Drawing.Size(121, 22);
            toolStripMenuItem_DeleteAll.Text = "delete all";
            toolStripMenuItem_DeleteAll.Click += toolStripMenuItem_DeleteAll_Click;
            // 
            // listBox1
            // 
            listBox1.FormattingEnabled = true;
            listBox1.Location = new System.Drawing.Point(13, 259);
            listBox1.Name = "listBox1";
            listBox1.Size = new System.Drawing.Size(303, 316);
            listBox1.TabIndex = 28;
            listBox1.Visible = false;
            // 
            // checkBoxPC
            // 
            checkBoxPC.AutoSize = true;
            checkBoxPC.Location = new System.Drawing.Point(115, 35);
            checkBoxPC.Name = "checkBoxPC";
            checkBoxPC.Size = new System.Drawing.Size(40, 17);
            checkBoxPC.TabIndex = 29;
            checkBoxPC.Text = "PC";
            checkBoxPC.UseVisualStyleBackColor = true;
            // 
            // checkBoxRC
            // 
            checkBoxRC.AutoSize = true;
            checkBoxRC.Checked = true;
            checkBoxRC.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBoxRC.Location = new System.Drawing.Point(115, 12);
            checkBoxRC.Name = "checkBoxRC";
            checkBoxRC.Size = new System.Drawing.Size(41, 17);
            checkBoxRC.TabIndex = 30;
            checkBoxRC.Text = "RC";
            checkBoxRC.UseVisualStyleBackColor = true;
            // 
            // groupBoxOpto
            // 
            groupBoxOpto.Controls.Add(labelOptoFlags);
            groupBoxOpto.Controls.Add(checkBoxOpto7);
            groupBoxOpto.Controls.Add(checkBoxOpto00);
            groupBoxOpto.Controls.Add(checkBoxOptoIgnoreSendError);
            groupBoxOpto.Controls.Add(checkBoxOptoReadCom);
            groupBoxOpto.Controls.Add(checkBoxOptoPurgeCom);
            groupBoxOpto.Controls.Add(label3);
            groupBoxOpto.Controls.Add(comboBoxBaudrateOpto);
            groupBoxOpto.Controls.Add(numericUpDownOptoLen);
            groupBoxOpto.Controls.Add(labelMs);
            groupBoxOpto.Location = new System.Drawing.Point(6, 135);
            groupBoxOpto.Name = "groupBoxOpto";
            groupBoxOpto.Size = new System.Drawing.Size(435, 84);
            groupBoxOpto.TabIndex = 31;
            groupBoxOpto.TabStop = false;
            groupBoxOpto.Text = "Optokopf";
            // 
            // labelOptoFlags
            // 
            labelOptoFlags.AutoSize = true;
            labelOptoFlags.Location = new System.Drawing.Point(137, 47);
            labelOptoFlags.Name = "labelOptoFlags";
            labelOptoFlags.Size = new System.Drawing.Size(13, 13);
            labelOptoFlags.TabIndex = 27;
            labelOptoFlags.Text = "0";
            // 
            // checkBoxOpto7
            // 
            checkBoxOpto7.AutoSize = true;
            checkBoxOpto7.Location = new System.Drawing.Point(191, 65);
            checkBoxOpto7.Name = "checkBoxOpto7";
            checkBoxOpto7.Size = new System.Drawing.Size(141, 17);
            checkBoxOpto7.TabIndex = 26;
            checkBoxOpto7.Text = "ZVEI - 7 Bits, Evenparity";
            checkBoxOpto7.UseVisualStyleBackColor = true;
            // 
            // checkBoxOpto00
            // 
            checkBoxOpto00.AutoSize = true;
            checkBoxOpto00.Location = new System.Drawing.Point(191, 42);
            checkBoxOpto00.Name = "checkBoxOpto00";
            checkBoxOpto00.Size = new System.Drawing.Size(233, 17);
            checkBoxOpto00.TabIndex = 25;
            checkBoxOpto00.Text = "00 senden für ZVEI, sonst wird 55 gesendet";
            checkBoxOpto00.UseVisualStyleBackColor = true;
            // 
            // checkBoxOptoIgnoreSendError
            // 
            checkBoxOptoIgnoreSendError.AutoSize = true;
            checkBoxOptoIgnoreSendError.Location = new System.Drawing.Point(321, 17);
            checkBoxOptoIgnoreSendError.Name = "checkBoxOptoIgnoreSendError";
            checkBoxOptoIgnoreSendError.Size = new System.Drawing.Size(103, 17);
            checkBoxOptoIgnoreSendError.TabIndex = 24;
            checkBoxOptoIgnoreSendError.Text = "IgnoreSendError";
            checkBoxOptoIgnoreSendError.UseVisualStyleBackColor = true;
            checkBoxOptoIgnoreSendError.CheckedChanged += checkBoxOptoPurgeCom_CheckedChanged;
            // 
            // checkBoxOptoReadCom
            // 
            checkBoxOptoReadCom.AutoSize = true;
            checkBoxOptoReadCom.Location = new System.Drawing.Point(237, 16);
            checkBoxOptoReadCom.Name = "checkBoxOptoReadCom";
            checkBoxOptoReadCom.Size = new System.Drawing.Size(73, 17);
            checkBoxOptoReadCom.TabIndex = 23;
            checkBoxOptoReadCom.Text = "ReadCom";
            checkBoxOptoReadCom.UseVisualStyleBackColor = true;
            checkBoxOptoReadCom.CheckedChanged += checkBoxOptoPurgeCom_CheckedChanged;
            // 
            // checkBoxOptoPurgeCom
            // 
            checkBoxOptoPurgeCom.AutoSize = true;
            checkBoxOptoPurgeCom.Location = new System.Drawing.Point(154, 16);
            checkBoxOptoPurgeCom.Name = "checkBoxOptoPurgeCom";
            checkBoxOptoPurgeCom.Size = new System.Drawing.Size(75, 17);
            checkBoxOptoPurgeCom.TabIndex = 22;
            checkBoxOptoPurgeCom.Text = "PurgeCom";
            checkBoxOptoPurgeCom.UseVisualStyleBackColor = true;
            checkBoxOptoPurgeCom.CheckedChanged += checkBoxOptoPurgeCom_CheckedChanged;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(6, 47);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(50, 13);
            label3.TabIndex = 21;
            label3.Text = "Baudrate";
            // 
            // timer1
            // 
            timer1.Tick += timer1_Tick;
            // 
            // panel1
            // 
            panel1.Controls.Add(checkBoxOpto);
            panel1.Controls.Add(labelStatus);
            panel1.Controls.Add(labelCOMPort);
            panel1.Controls.Add(checkBoxPC);
            panel1.Controls.Add(checkBoxRC);
            panel1.Controls.Add(numericUpDownCOM);
            panel1.Controls.Add(buttonOpenCOM);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(comboBoxBaudrate);
            panel1.Controls.Add(numericUpDownPrimAdr);
            panel1.Controls.Add(buttonReadout);
            panel1.Controls.Add(labelBusAddress);
            panel1.Location = new System.Drawing.Point(0, 25);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(441, 109);
            panel1.TabIndex = 32;
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { dateiToolStripMenuItem, funktionenToolStripMenuItem, pREMIUMToolStripMenuItem, hilfeToolStripMenuItem });
            menuStrip1.Location = new System.Drawing.Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new System.Drawing.Size(1138, 24);
            menuStrip1.TabIndex = 33;
            menuStrip1.Text = "menuStrip1";
            // 
            // dateiToolStripMenuItem
            // 
            dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { einstellungenToolStripMenuItem, beendenToolStripMenuItem });
            dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
            dateiToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            dateiToolStripMenuItem.Text = "Datei";
            // 
            // einstellungenToolStripMenuItem
            // 
            einstellungenToolStripMenuItem.Name = "einstellungenToolStripMenuItem";
            einstellungenToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            einstellungenToolStripMenuItem.Text = "Einstellungen";
            einstellungenToolStripMenuItem.Click += einstellungenToolStripMenuItem_Click;
            // 
            // beendenToolStripMenuItem
            // 
            beendenToolStripMenuItem.Name = "beendenToolStripMenuItem";
            beendenToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            beendenToolStripMenuItem.Text = "Beenden";
            beendenToolStripMenuItem.Click += beendenToolStripMenuItem_Click;
            // 
            // funktionenToolStripMenuItem
            // 
            funktionenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { sMLOptokopfToolStripMenuItem, listeLöschenToolStripMenuItem });
            funktionenToolStripMenuItem.Name = "funktionenToolStripMenuItem";
            funktionenToolStripMenuItem.Size = new System.Drawing.Size(79, 20);
            funktionenToolStripMenuItem.Text = "Funktionen";
            // 
            // sMLOptokopfToolStripMenuItem
            // 
            sMLOptokopfToolStripMenuItem.Name = "sMLOptokopfToolStripMenuItem";
            sMLOptokopfToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Alt;
            sMLOptokopfToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            sMLOptokopfToolStripMenuItem.Text = "SML Optokopf";
            sMLOptokopfToolStripMenuItem.Click += sMLOptokopfToolStripMenuItem_Click;
            // 
            // listeLöschenToolStripMenuItem
            // 
            listeLöschenToolStripMenuItem.Name = "listeLöschenToolStripMenuItem";
            listeLöschenToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            listeLöschenToolStripMenuItem.Text = "Liste löschen";
            listeLöschenToolStripMenuItem.Click += listeLöschenToolStripMenuItem_Click;
            // 
            // pREMIUMToolStripMenuItem
            // 
            pREMIUMToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { printToolStripMenuItem, kommunikationLoggenToolStripMenuItem });
            pREMIUMToolStripMenuItem.Name = "pREMIUMToolStripMenuItem";
            pREMIUMToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            pREMIUMToolStripMenuItem.Text = "PREMIUM";
            // 
            // printToolStripMenuItem
            // 
            printToolStripMenuItem.Name = "printToolStripMenuItem";
            printToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            printToolStripMenuItem.Text = "Print";
            printToolStripMenuItem.Click += buttonPrint_Click;
            // 
            // kommunikationLoggenToolStripMenuItem
            // 
            kommunikationLoggenToolStripMenuItem.Name = "kommunikationLoggenToolStripMenuItem";
            kommunikationLoggenToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            kommunikationLoggenToolStripMenuItem.Text = "KommunikationLoggen";
            kommunikationLoggenToolStripMenuItem.Click += kommunikationLoggenToolStripMenuItem_Click;
            // 
            // hilfeToolStripMenuItem
            // 
            hilfeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { infoToolStripMenuItem });
            hilfeToolStripMenuItem.Name = "hilfeToolStripMenuItem";
            hilfeToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            hilfeToolStripMenuItem.Text = "Hilfe";
            // 
            // infoToolStripMenuItem
            // 
            infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            infoToolStripMenuItem.Size = new System.Drawing.Size(95, 22);
            infoToolStripMenuItem.Text = "Info";
            infoToolStripMenuItem.Click += infoToolStripMenuItem_Click;
            // 
            // richTextBox2
            // 
            richTextBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            richTextBox2.Location = new System.Drawing.Point(0, 225);
            richTextBox2.Name = "richTextBox2";
            richTextBox2.Size = new System.Drawing.Size(564, 422);
            richTextBox2.TabIndex = 22;
            richTextBox2.Text = "";
            // 
            // Form1
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(1138, 672);
            Controls.Add(panel1);
            Controls.Add(groupBoxOpto);
            Controls.Add(listBox1);
            Controls.Add(listViewDevices);
            Controls.Add(groupBoxSearch);
            Controls.Add(buttonTest);
            Controls.Add(richTextBox2);
            Controls.Add(statusStrip1);
            Controls.Add(menuStrip1);
            Controls.Add(buttonPolski);
            Controls.Add(buttonGermany);
            Controls.Add(buttonEnglish);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuStrip1;
            Name = "Form1";
            Text = "LorusFree";
            FormClosing += Form1_FormClosing;
            Load += Form1_Load;
            ((System.ComponentModel.ISupportInitialize)numericUpDownCOM).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownPrimAdr).EndInit();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)errorProvider1).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownOptoLen).EndInit();
            groupBoxSearch.ResumeLayout(false);
            groupBoxSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownMaxTelegrams).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            groupBoxOpto.ResumeLayout(false);
            groupBoxOpto.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.NumericUpDown numericUpDownCOM;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labelCOMPort;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxBaudrate;
        private System.Windows.Forms.Button buttonEnglish;
        private System.Windows.Forms.Button buttonGermany;
        private System.Windows.Forms.Button buttonPolski;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCOMInfo;
        private System.Windows.Forms.Button buttonOpenCOM;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelInfo;
        private System.Windows.Forms.Button buttonReadout;
        private System.Windows.Forms.Label labelBusAddress;
        private System.Windows.Forms.NumericUpDown numericUpDownPrimAdr;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.CheckBox checkBoxOpto;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.NumericUpDown numericUpDownOptoLen;
        private System.Windows.Forms.Label labelMs;
        private RichTextBoxPrintCtrl.RichTextBoxPrintCtrl richTextBox2;
        private System.Windows.Forms.Button buttonPrint;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.Button buttonTest;
        private System.Windows.Forms.GroupBox groupBoxSearch;
        private System.Windows.Forms.ListView listViewDevices;
        public System.Windows.Forms.ColumnHeader columnHeaderNr;
        public System.Windows.Forms.ColumnHeader columnHeaderAddress;
        public System.Windows.Forms.ColumnHeader columnHeaderID;
        public System.Windows.Forms.ColumnHeader columnHeaderMAN;
        public System.Windows.Forms.ColumnHeader columnHeaderGeneration;
        public System.Windows.Forms.ColumnHeader columnHeaderDeviceType;
        public System.Windows.Forms.ColumnHeader columnHeaderDescription;
        private System.Windows.Forms.ColumnHeader columnHeaderBaudrate;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.Button buttonDeleteDeviceList;
        private System.Windows.Forms.Button buttonReadoutAll;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLorusAevent;
        private System.Windows.Forms.CheckBox checkBoxEnableLogFile;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1_Delete;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Edit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Reset;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_DeleteAll;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.NumericUpDown numericUpDownMaxTelegrams;
        private System.Windows.Forms.Label labelMaxTelegramms;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLorusAdll;
        private System.Windows.Forms.CheckBox checkBoxRC;
        private System.Windows.Forms.CheckBox checkBoxPC;        
        private System.Windows.Forms.ColumnHeader columnHeaderDeviceTypeString;
        private System.Windows.Forms.GroupBox groupBoxOpto;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxBaudrateOpto;
        private System.Windows.Forms.CheckBox checkBoxOptoPurgeCom;
        private System.Windows.Forms.CheckBox checkBoxOptoReadCom;
        private System.Windows.Forms.CheckBox checkBoxOptoIgnoreSendError;
        private System.Windows.Forms.CheckBox checkBoxOpto00;
        private System.Windows.Forms.CheckBox checkBoxOpto7;
        private System.Windows.Forms.Label labelOptoFlags;
        private System.Windows.Forms.Label labelInfo2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label labelElapsedMS;
        private System.Windows.Forms.Label labelSearchSecInfo;
        private System.Windows.Forms.Label labelTimer;

        private System.Windows.Forms.Panel panel1;        
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem dateiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem beendenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem einstellungenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hilfeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem funktionenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sMLOptokopfToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pREMIUMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listeLöschenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kommunikationLoggenToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDevicesCounter;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        private System.Windows.Forms.CheckBox checkBoxSearchSecAdr;
    }
}
