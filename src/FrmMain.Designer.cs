namespace BMS_Upgrade
{
    partial class FrmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.pbar = new System.Windows.Forms.ProgressBar();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblBinFile = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.btnFileOpen = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbpnlCmm = new System.Windows.Forms.TableLayoutPanel();
            this.cmbxPort = new System.Windows.Forms.ComboBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblRate = new System.Windows.Forms.Label();
            this.cmbxBaudRate = new System.Windows.Forms.ComboBox();
            this.lblAdr = new System.Windows.Forms.Label();
            this.cmbxAdr = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.cmbxLanguge = new System.Windows.Forms.ComboBox();
            this.lblPercent = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblPwd = new System.Windows.Forms.Label();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.btnPwdClear = new System.Windows.Forms.Button();
            this.lstbxMsg = new System.Windows.Forms.ListBox();
            this.btnMsgClear = new System.Windows.Forms.Button();
            this.lblCMM = new System.Windows.Forms.Label();
            this.lblLanguge = new System.Windows.Forms.Label();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblUpModel = new System.Windows.Forms.Label();
            this.cmbMaunalModel = new System.Windows.Forms.ComboBox();
            this.lblSuccessNumLbl = new System.Windows.Forms.Label();
            this.lblFailCount = new System.Windows.Forms.Label();
            this.lblSuccessNum = new System.Windows.Forms.Label();
            this.lblFailNum = new System.Windows.Forms.Label();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabRecord = new System.Windows.Forms.TableLayoutPanel();
            this.dgvRecord = new System.Windows.Forms.DataGridView();
            this.dgNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvPackSn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvBmsSN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvUpBeforeVer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvUpAfter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvUpResult = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvMark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnExportRecord = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tbpnlCmm.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabRecord.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecord)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbar
            // 
            this.pbar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.pbar, 4);
            this.pbar.Location = new System.Drawing.Point(181, 314);
            this.pbar.Margin = new System.Windows.Forms.Padding(0);
            this.pbar.Name = "pbar";
            this.pbar.Size = new System.Drawing.Size(572, 29);
            this.pbar.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AllowDrop = true;
            this.tableLayoutPanel1.ColumnCount = 8;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.pbar, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblBinFile, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblProgress, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.btnFileOpen, 6, 3);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnUpdate, 6, 7);
            this.tableLayoutPanel1.Controls.Add(this.cmbxLanguge, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblPercent, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.txtPath, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblPwd, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.txtPwd, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.btnPwdClear, 6, 4);
            this.tableLayoutPanel1.Controls.Add(this.lstbxMsg, 2, 8);
            this.tableLayoutPanel1.Controls.Add(this.btnMsgClear, 6, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblCMM, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblLanguge, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnExport, 6, 9);
            this.tableLayoutPanel1.Controls.Add(this.btnFind, 6, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnOpen, 6, 10);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 3, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 12;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(950, 493);
            this.tableLayoutPanel1.TabIndex = 2;
            this.tableLayoutPanel1.DragDrop += new System.Windows.Forms.DragEventHandler(this.TxtPath_DragDrop);
            this.tableLayoutPanel1.DragEnter += new System.Windows.Forms.DragEventHandler(this.TxtPath_DragEnter);
            // 
            // lblBinFile
            // 
            this.lblBinFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBinFile.AutoSize = true;
            this.lblBinFile.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblBinFile.Location = new System.Drawing.Point(117, 140);
            this.lblBinFile.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lblBinFile.Name = "lblBinFile";
            this.lblBinFile.Size = new System.Drawing.Size(64, 20);
            this.lblBinFile.TabIndex = 2;
            this.lblBinFile.Text = "BIN file:";
            this.lblBinFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblProgress.AutoSize = true;
            this.lblProgress.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblProgress.Location = new System.Drawing.Point(104, 319);
            this.lblProgress.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(77, 20);
            this.lblProgress.TabIndex = 2;
            this.lblProgress.Text = "Progress:";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnFileOpen
            // 
            this.btnFileOpen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFileOpen.AutoSize = true;
            this.btnFileOpen.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnFileOpen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFileOpen.FlatAppearance.BorderSize = 0;
            this.btnFileOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFileOpen.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnFileOpen.ForeColor = System.Drawing.Color.White;
            this.btnFileOpen.Location = new System.Drawing.Point(756, 140);
            this.btnFileOpen.Name = "btnFileOpen";
            this.btnFileOpen.Size = new System.Drawing.Size(94, 29);
            this.btnFileOpen.TabIndex = 3;
            this.btnFileOpen.Text = "Browse";
            this.btnFileOpen.UseVisualStyleBackColor = false;
            this.btnFileOpen.Click += new System.EventHandler(this.BtnFileOpen_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 4);
            this.groupBox1.Controls.Add(this.tbpnlCmm);
            this.groupBox1.Location = new System.Drawing.Point(181, 46);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(572, 88);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // tbpnlCmm
            // 
            this.tbpnlCmm.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbpnlCmm.ColumnCount = 7;
            this.tbpnlCmm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tbpnlCmm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tbpnlCmm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tbpnlCmm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tbpnlCmm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tbpnlCmm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tbpnlCmm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tbpnlCmm.Controls.Add(this.cmbxPort, 2, 1);
            this.tbpnlCmm.Controls.Add(this.lblPort, 0, 1);
            this.tbpnlCmm.Controls.Add(this.lblRate, 4, 1);
            this.tbpnlCmm.Controls.Add(this.cmbxBaudRate, 5, 1);
            this.tbpnlCmm.Controls.Add(this.lblAdr, 4, 2);
            this.tbpnlCmm.Controls.Add(this.cmbxAdr, 5, 2);
            this.tbpnlCmm.Controls.Add(this.label1, 1, 2);
            this.tbpnlCmm.Controls.Add(this.comboBox1, 2, 2);
            this.tbpnlCmm.Cursor = System.Windows.Forms.Cursors.Default;
            this.tbpnlCmm.Location = new System.Drawing.Point(6, 13);
            this.tbpnlCmm.Name = "tbpnlCmm";
            this.tbpnlCmm.RowCount = 4;
            this.tbpnlCmm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tbpnlCmm.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tbpnlCmm.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tbpnlCmm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tbpnlCmm.Size = new System.Drawing.Size(504, 69);
            this.tbpnlCmm.TabIndex = 0;
            // 
            // cmbxPort
            // 
            this.cmbxPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbxPort.BackColor = System.Drawing.Color.White;
            this.cmbxPort.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cmbxPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxPort.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmbxPort.FormattingEnabled = true;
            this.cmbxPort.Location = new System.Drawing.Point(148, 8);
            this.cmbxPort.Name = "cmbxPort";
            this.cmbxPort.Size = new System.Drawing.Size(81, 23);
            this.cmbxPort.TabIndex = 4;
            // 
            // lblPort
            // 
            this.lblPort.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPort.AutoSize = true;
            this.tbpnlCmm.SetColumnSpan(this.lblPort, 2);
            this.lblPort.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblPort.Location = new System.Drawing.Point(50, 12);
            this.lblPort.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(95, 15);
            this.lblPort.TabIndex = 2;
            this.lblPort.Text = "Serial port";
            this.lblPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblRate
            // 
            this.lblRate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblRate.AutoSize = true;
            this.lblRate.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRate.Location = new System.Drawing.Point(245, 12);
            this.lblRate.Name = "lblRate";
            this.lblRate.Size = new System.Drawing.Size(79, 15);
            this.lblRate.TabIndex = 2;
            this.lblRate.Text = "Baud rate";
            this.lblRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbxBaudRate
            // 
            this.cmbxBaudRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbxBaudRate.BackColor = System.Drawing.Color.White;
            this.cmbxBaudRate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cmbxBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxBaudRate.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmbxBaudRate.FormattingEnabled = true;
            this.cmbxBaudRate.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "14400",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cmbxBaudRate.Location = new System.Drawing.Point(330, 8);
            this.cmbxBaudRate.Name = "cmbxBaudRate";
            this.cmbxBaudRate.Size = new System.Drawing.Size(81, 23);
            this.cmbxBaudRate.TabIndex = 4;
            this.cmbxBaudRate.SelectedIndexChanged += new System.EventHandler(this.CmbxBaudRate_SelectedIndexChanged);
            // 
            // lblAdr
            // 
            this.lblAdr.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblAdr.AutoSize = true;
            this.lblAdr.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblAdr.Location = new System.Drawing.Point(288, 41);
            this.lblAdr.Margin = new System.Windows.Forms.Padding(0);
            this.lblAdr.Name = "lblAdr";
            this.lblAdr.Size = new System.Drawing.Size(39, 15);
            this.lblAdr.TabIndex = 2;
            this.lblAdr.Text = "ADDR";
            this.lblAdr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbxAdr
            // 
            this.cmbxAdr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbxAdr.BackColor = System.Drawing.Color.White;
            this.cmbxAdr.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cmbxAdr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxAdr.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmbxAdr.FormattingEnabled = true;
            this.cmbxAdr.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "63"});
            this.cmbxAdr.Location = new System.Drawing.Point(330, 37);
            this.cmbxAdr.Name = "cmbxAdr";
            this.cmbxAdr.Size = new System.Drawing.Size(81, 23);
            this.cmbxAdr.TabIndex = 4;
            this.cmbxAdr.SelectedIndexChanged += new System.EventHandler(this.CmbxAdr_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(90, 41);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Parity";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox1.BackColor = System.Drawing.Color.White;
            this.comboBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "None",
            "Odd",
            "Even",
            "Mark",
            "Space"});
            this.comboBox1.Location = new System.Drawing.Point(148, 37);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(81, 23);
            this.comboBox1.TabIndex = 4;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.ComboBox1_SelectedIndexChanged);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.AutoSize = true;
            this.btnUpdate.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUpdate.Enabled = false;
            this.btnUpdate.FlatAppearance.BorderSize = 0;
            this.btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdate.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUpdate.ForeColor = System.Drawing.Color.White;
            this.btnUpdate.Location = new System.Drawing.Point(756, 314);
            this.btnUpdate.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(94, 29);
            this.btnUpdate.TabIndex = 3;
            this.btnUpdate.Text = "Upgrade";
            this.btnUpdate.UseVisualStyleBackColor = false;
            this.btnUpdate.Click += new System.EventHandler(this.BtnUpdate_Click);
            // 
            // cmbxLanguge
            // 
            this.cmbxLanguge.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmbxLanguge.BackColor = System.Drawing.Color.White;
            this.cmbxLanguge.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cmbxLanguge.DropDownHeight = 111;
            this.cmbxLanguge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxLanguge.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmbxLanguge.FormattingEnabled = true;
            this.cmbxLanguge.IntegralHeight = false;
            this.cmbxLanguge.Items.AddRange(new object[] {
            "简体中文",
            "English"});
            this.cmbxLanguge.Location = new System.Drawing.Point(181, 15);
            this.cmbxLanguge.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmbxLanguge.Name = "cmbxLanguge";
            this.cmbxLanguge.Size = new System.Drawing.Size(115, 24);
            this.cmbxLanguge.TabIndex = 5;
            this.cmbxLanguge.SelectedIndexChanged += new System.EventHandler(this.CmbxLanguge_SelectedIndexChanged);
            // 
            // lblPercent
            // 
            this.lblPercent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.lblPercent, 4);
            this.lblPercent.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblPercent.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblPercent.Location = new System.Drawing.Point(184, 290);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(566, 22);
            this.lblPercent.TabIndex = 1;
            this.lblPercent.Text = "0/100";
            this.lblPercent.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // txtPath
            // 
            this.txtPath.AllowDrop = true;
            this.txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPath.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPath.CausesValidation = false;
            this.tableLayoutPanel1.SetColumnSpan(this.txtPath, 4);
            this.txtPath.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtPath.Location = new System.Drawing.Point(181, 140);
            this.txtPath.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.txtPath.Multiline = true;
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(572, 87);
            this.txtPath.TabIndex = 6;
            this.txtPath.DragDrop += new System.Windows.Forms.DragEventHandler(this.TxtPath_DragDrop);
            this.txtPath.DragEnter += new System.Windows.Forms.DragEventHandler(this.TxtPath_DragEnter);
            this.txtPath.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TxtPath_MouseDoubleClick);
            // 
            // lblPwd
            // 
            this.lblPwd.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPwd.AutoSize = true;
            this.lblPwd.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblPwd.Location = new System.Drawing.Point(99, 237);
            this.lblPwd.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new System.Drawing.Size(82, 20);
            this.lblPwd.TabIndex = 2;
            this.lblPwd.Text = "Password:";
            this.lblPwd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPwd
            // 
            this.txtPwd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPwd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.txtPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel1.SetColumnSpan(this.txtPwd, 4);
            this.txtPwd.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtPwd.Location = new System.Drawing.Point(181, 233);
            this.txtPwd.Margin = new System.Windows.Forms.Padding(0);
            this.txtPwd.MaxLength = 20;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new System.Drawing.Size(572, 29);
            this.txtPwd.TabIndex = 9;
            this.txtPwd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtPwd.UseSystemPasswordChar = true;
            this.txtPwd.WordWrap = false;
            this.txtPwd.TextChanged += new System.EventHandler(this.TxtPwd_TextChanged);
            this.txtPwd.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TxtPwd_MouseDoubleClick);
            // 
            // btnPwdClear
            // 
            this.btnPwdClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPwdClear.BackColor = System.Drawing.Color.White;
            this.btnPwdClear.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPwdClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPwdClear.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPwdClear.ForeColor = System.Drawing.Color.Black;
            this.btnPwdClear.Location = new System.Drawing.Point(756, 233);
            this.btnPwdClear.Name = "btnPwdClear";
            this.btnPwdClear.Size = new System.Drawing.Size(94, 29);
            this.btnPwdClear.TabIndex = 3;
            this.btnPwdClear.Text = "Clear";
            this.btnPwdClear.UseVisualStyleBackColor = false;
            this.btnPwdClear.Click += new System.EventHandler(this.BtnPwdClear_Click);
            // 
            // lstbxMsg
            // 
            this.lstbxMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstbxMsg.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.lstbxMsg, 4);
            this.lstbxMsg.Enabled = false;
            this.lstbxMsg.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lstbxMsg.FormattingEnabled = true;
            this.lstbxMsg.HorizontalExtent = 5000;
            this.lstbxMsg.HorizontalScrollbar = true;
            this.lstbxMsg.ItemHeight = 15;
            this.lstbxMsg.Location = new System.Drawing.Point(181, 347);
            this.lstbxMsg.Margin = new System.Windows.Forms.Padding(0, 1, 0, 3);
            this.lstbxMsg.Name = "lstbxMsg";
            this.tableLayoutPanel1.SetRowSpan(this.lstbxMsg, 3);
            this.lstbxMsg.ScrollAlwaysVisible = true;
            this.lstbxMsg.Size = new System.Drawing.Size(572, 124);
            this.lstbxMsg.TabIndex = 8;
            // 
            // btnMsgClear
            // 
            this.btnMsgClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMsgClear.BackColor = System.Drawing.Color.White;
            this.btnMsgClear.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMsgClear.Enabled = false;
            this.btnMsgClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMsgClear.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnMsgClear.ForeColor = System.Drawing.Color.Black;
            this.btnMsgClear.Location = new System.Drawing.Point(756, 347);
            this.btnMsgClear.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.btnMsgClear.Name = "btnMsgClear";
            this.btnMsgClear.Size = new System.Drawing.Size(94, 29);
            this.btnMsgClear.TabIndex = 3;
            this.btnMsgClear.Text = "Clear";
            this.btnMsgClear.UseVisualStyleBackColor = false;
            this.btnMsgClear.Click += new System.EventHandler(this.BtnMsgClear_Click);
            // 
            // lblCMM
            // 
            this.lblCMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCMM.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblCMM, 2);
            this.lblCMM.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCMM.Location = new System.Drawing.Point(128, 54);
            this.lblCMM.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.lblCMM.Name = "lblCMM";
            this.lblCMM.Size = new System.Drawing.Size(53, 20);
            this.lblCMM.TabIndex = 7;
            this.lblCMM.Text = "CMM:";
            this.lblCMM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblLanguge
            // 
            this.lblLanguge.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLanguge.AutoSize = true;
            this.lblLanguge.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblLanguge.Location = new System.Drawing.Point(105, 17);
            this.lblLanguge.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lblLanguge.Name = "lblLanguge";
            this.lblLanguge.Size = new System.Drawing.Size(76, 20);
            this.lblLanguge.TabIndex = 7;
            this.lblLanguge.Text = "Languge:";
            this.lblLanguge.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.BackColor = System.Drawing.Color.White;
            this.btnExport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExport.Enabled = false;
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnExport.ForeColor = System.Drawing.Color.Black;
            this.btnExport.Location = new System.Drawing.Point(756, 385);
            this.btnExport.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(94, 29);
            this.btnExport.TabIndex = 3;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new System.EventHandler(this.BtnExport_Click);
            // 
            // btnFind
            // 
            this.btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFind.AutoSize = true;
            this.btnFind.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnFind.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFind.FlatAppearance.BorderSize = 0;
            this.btnFind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFind.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnFind.ForeColor = System.Drawing.Color.White;
            this.btnFind.Location = new System.Drawing.Point(756, 53);
            this.btnFind.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(94, 29);
            this.btnFind.TabIndex = 3;
            this.btnFind.Text = "Flash light";
            this.btnFind.UseVisualStyleBackColor = false;
            this.btnFind.Visible = false;
            this.btnFind.Click += new System.EventHandler(this.BtnFind_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpen.AutoSize = true;
            this.btnOpen.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnOpen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOpen.FlatAppearance.BorderSize = 0;
            this.btnOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpen.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOpen.ForeColor = System.Drawing.Color.White;
            this.btnOpen.Location = new System.Drawing.Point(756, 438);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(94, 29);
            this.btnOpen.TabIndex = 3;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = false;
            this.btnOpen.Visible = false;
            this.btnOpen.Click += new System.EventHandler(this.BtnOpen_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 9;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 3);
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.lblUpModel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cmbMaunalModel, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblSuccessNumLbl, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblFailCount, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblSuccessNum, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblFailNum, 7, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(301, 10);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(450, 34);
            this.tableLayoutPanel2.TabIndex = 10;
            // 
            // lblUpModel
            // 
            this.lblUpModel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblUpModel.AutoSize = true;
            this.lblUpModel.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblUpModel.Location = new System.Drawing.Point(3, 7);
            this.lblUpModel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lblUpModel.Name = "lblUpModel";
            this.lblUpModel.Size = new System.Drawing.Size(73, 20);
            this.lblUpModel.TabIndex = 11;
            this.lblUpModel.Text = "升级模式:";
            this.lblUpModel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbMaunalModel
            // 
            this.cmbMaunalModel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmbMaunalModel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cmbMaunalModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMaunalModel.Font = new System.Drawing.Font("宋体", 11F);
            this.cmbMaunalModel.FormattingEnabled = true;
            this.cmbMaunalModel.Items.AddRange(new object[] {
            "自动",
            "手动"});
            this.cmbMaunalModel.Location = new System.Drawing.Point(78, 5);
            this.cmbMaunalModel.Margin = new System.Windows.Forms.Padding(2);
            this.cmbMaunalModel.Name = "cmbMaunalModel";
            this.cmbMaunalModel.Size = new System.Drawing.Size(86, 23);
            this.cmbMaunalModel.TabIndex = 12;
            this.cmbMaunalModel.SelectedIndexChanged += new System.EventHandler(this.CmbMaunalModel_SelectedIndexChanged);
            // 
            // lblSuccessNumLbl
            // 
            this.lblSuccessNumLbl.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSuccessNumLbl.AutoSize = true;
            this.lblSuccessNumLbl.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSuccessNumLbl.Location = new System.Drawing.Point(174, 7);
            this.lblSuccessNumLbl.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lblSuccessNumLbl.Name = "lblSuccessNumLbl";
            this.lblSuccessNumLbl.Size = new System.Drawing.Size(58, 20);
            this.lblSuccessNumLbl.TabIndex = 7;
            this.lblSuccessNumLbl.Text = "成功数:";
            this.lblSuccessNumLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFailCount
            // 
            this.lblFailCount.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblFailCount.AutoSize = true;
            this.lblFailCount.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFailCount.Location = new System.Drawing.Point(265, 7);
            this.lblFailCount.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lblFailCount.Name = "lblFailCount";
            this.lblFailCount.Size = new System.Drawing.Size(58, 20);
            this.lblFailCount.TabIndex = 13;
            this.lblFailCount.Text = "失败数:";
            this.lblFailCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSuccessNum
            // 
            this.lblSuccessNum.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSuccessNum.AutoSize = true;
            this.lblSuccessNum.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSuccessNum.ForeColor = System.Drawing.Color.Black;
            this.lblSuccessNum.Location = new System.Drawing.Point(232, 6);
            this.lblSuccessNum.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lblSuccessNum.Name = "lblSuccessNum";
            this.lblSuccessNum.Size = new System.Drawing.Size(22, 22);
            this.lblSuccessNum.TabIndex = 7;
            this.lblSuccessNum.Text = "0";
            this.lblSuccessNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFailNum
            // 
            this.lblFailNum.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblFailNum.AutoSize = true;
            this.lblFailNum.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFailNum.ForeColor = System.Drawing.Color.Black;
            this.lblFailNum.Location = new System.Drawing.Point(323, 6);
            this.lblFailNum.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lblFailNum.Name = "lblFailNum";
            this.lblFailNum.Size = new System.Drawing.Size(22, 22);
            this.lblFailNum.TabIndex = 14;
            this.lblFailNum.Text = "0";
            this.lblFailNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // serialPort1
            // 
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.Received);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("宋体", 11F);
            this.tabControl1.ItemSize = new System.Drawing.Size(72, 25);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(962, 530);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tableLayoutPanel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 29);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage1.Size = new System.Drawing.Size(954, 497);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "软件升级";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tabRecord);
            this.tabPage2.Location = new System.Drawing.Point(4, 29);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage2.Size = new System.Drawing.Size(954, 497);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "升级记录";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabRecord
            // 
            this.tabRecord.ColumnCount = 1;
            this.tabRecord.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tabRecord.Controls.Add(this.dgvRecord, 0, 0);
            this.tabRecord.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tabRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabRecord.Location = new System.Drawing.Point(2, 2);
            this.tabRecord.Margin = new System.Windows.Forms.Padding(2);
            this.tabRecord.Name = "tabRecord";
            this.tabRecord.RowCount = 2;
            this.tabRecord.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tabRecord.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tabRecord.Size = new System.Drawing.Size(950, 493);
            this.tabRecord.TabIndex = 0;
            // 
            // dgvRecord
            // 
            this.dgvRecord.AllowUserToAddRows = false;
            this.dgvRecord.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 11F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRecord.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvRecord.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRecord.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgNo,
            this.dgvMode,
            this.dgvTime,
            this.dgvPackSn,
            this.dgvBmsSN,
            this.dgvUpBeforeVer,
            this.dgvUpAfter,
            this.dgvUpResult,
            this.dgvMark});
            this.dgvRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRecord.GridColor = System.Drawing.Color.White;
            this.dgvRecord.Location = new System.Drawing.Point(2, 2);
            this.dgvRecord.Margin = new System.Windows.Forms.Padding(2);
            this.dgvRecord.MultiSelect = false;
            this.dgvRecord.Name = "dgvRecord";
            this.dgvRecord.ReadOnly = true;
            this.dgvRecord.RowHeadersWidth = 82;
            this.dgvRecord.RowTemplate.Height = 37;
            this.dgvRecord.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRecord.Size = new System.Drawing.Size(946, 439);
            this.dgvRecord.TabIndex = 1;
            // 
            // dgNo
            // 
            this.dgNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgNo.HeaderText = "序号";
            this.dgNo.MinimumWidth = 10;
            this.dgNo.Name = "dgNo";
            this.dgNo.ReadOnly = true;
            this.dgNo.Width = 62;
            // 
            // dgvMode
            // 
            this.dgvMode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvMode.HeaderText = "模式";
            this.dgvMode.MinimumWidth = 10;
            this.dgvMode.Name = "dgvMode";
            this.dgvMode.ReadOnly = true;
            this.dgvMode.Width = 62;
            // 
            // dgvTime
            // 
            this.dgvTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvTime.HeaderText = "升级时间";
            this.dgvTime.MinimumWidth = 10;
            this.dgvTime.Name = "dgvTime";
            this.dgvTime.ReadOnly = true;
            this.dgvTime.Width = 92;
            // 
            // dgvPackSn
            // 
            this.dgvPackSn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvPackSn.HeaderText = "Pack_SN";
            this.dgvPackSn.MinimumWidth = 10;
            this.dgvPackSn.Name = "dgvPackSn";
            this.dgvPackSn.ReadOnly = true;
            this.dgvPackSn.Width = 88;
            // 
            // dgvBmsSN
            // 
            this.dgvBmsSN.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvBmsSN.HeaderText = "Bms_SN";
            this.dgvBmsSN.MinimumWidth = 10;
            this.dgvBmsSN.Name = "dgvBmsSN";
            this.dgvBmsSN.ReadOnly = true;
            this.dgvBmsSN.Width = 80;
            // 
            // dgvUpBeforeVer
            // 
            this.dgvUpBeforeVer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvUpBeforeVer.HeaderText = "升级前版本";
            this.dgvUpBeforeVer.MinimumWidth = 10;
            this.dgvUpBeforeVer.Name = "dgvUpBeforeVer";
            this.dgvUpBeforeVer.ReadOnly = true;
            this.dgvUpBeforeVer.Width = 107;
            // 
            // dgvUpAfter
            // 
            this.dgvUpAfter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvUpAfter.HeaderText = "升级后版本";
            this.dgvUpAfter.MinimumWidth = 10;
            this.dgvUpAfter.Name = "dgvUpAfter";
            this.dgvUpAfter.ReadOnly = true;
            this.dgvUpAfter.Width = 107;
            // 
            // dgvUpResult
            // 
            this.dgvUpResult.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvUpResult.HeaderText = "升级结果";
            this.dgvUpResult.MinimumWidth = 10;
            this.dgvUpResult.Name = "dgvUpResult";
            this.dgvUpResult.ReadOnly = true;
            this.dgvUpResult.Width = 92;
            // 
            // dgvMark
            // 
            this.dgvMark.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvMark.HeaderText = "备注";
            this.dgvMark.MinimumWidth = 10;
            this.dgvMark.Name = "dgvMark";
            this.dgvMark.ReadOnly = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel3.Controls.Add(this.btnExportRecord, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(2, 445);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(946, 46);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // btnExportRecord
            // 
            this.btnExportRecord.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnExportRecord.AutoSize = true;
            this.btnExportRecord.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnExportRecord.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExportRecord.FlatAppearance.BorderSize = 0;
            this.btnExportRecord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportRecord.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnExportRecord.ForeColor = System.Drawing.Color.White;
            this.btnExportRecord.Location = new System.Drawing.Point(7, 8);
            this.btnExportRecord.Name = "btnExportRecord";
            this.btnExportRecord.Size = new System.Drawing.Size(86, 29);
            this.btnExportRecord.TabIndex = 4;
            this.btnExportRecord.Text = "导出记录";
            this.btnExportRecord.UseVisualStyleBackColor = false;
            this.btnExportRecord.Click += new System.EventHandler(this.BtnExportRecord_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(962, 530);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(613, 404);
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BMS Upgrade V2.0.2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tbpnlCmm.ResumeLayout(false);
            this.tbpnlCmm.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabRecord.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecord)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);

        }



        #endregion
        private System.Windows.Forms.ProgressBar pbar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblBinFile;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Button btnFileOpen;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.ComboBox cmbxPort;
        private System.Windows.Forms.Label lblRate;
        private System.Windows.Forms.ComboBox cmbxBaudRate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tbpnlCmm;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label lblCMM;
        private System.Windows.Forms.Label lblAdr;
        private System.Windows.Forms.ComboBox cmbxAdr;
        private System.Windows.Forms.ListBox lstbxMsg;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.Label lblPwd;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.Button btnPwdClear;
        private System.Windows.Forms.Button btnMsgClear;
        private System.Windows.Forms.ComboBox cmbxLanguge;
        private System.Windows.Forms.Label lblLanguge;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Label lblSuccessNumLbl;
        private System.Windows.Forms.Label lblSuccessNum;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblUpModel;
        private System.Windows.Forms.ComboBox cmbMaunalModel;
        private System.Windows.Forms.TableLayoutPanel tabRecord;
        private System.Windows.Forms.DataGridView dgvRecord;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button btnExportRecord;
        private System.Windows.Forms.Label lblFailCount;
        private System.Windows.Forms.Label lblFailNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvPackSn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvBmsSN;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvUpBeforeVer;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvUpAfter;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvUpResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvMark;
    }
}
