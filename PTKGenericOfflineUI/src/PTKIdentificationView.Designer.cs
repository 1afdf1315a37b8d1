using PTKGenericOfflineUI.Helpers;

namespace PTKGenericOfflineUI
{
    partial class PTKIdentificationView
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
            ReleaseViewModelElement();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.picDeviceImage = new System.Windows.Forms.PictureBox();
            this.webBrowserCharacteristics = new System.Windows.Forms.WebBrowser();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cPanel1 = new System.Windows.Forms.Panel();
            this.rackIdenComboBox = new System.Windows.Forms.ComboBox();
            this.rackIdenLbl = new System.Windows.Forms.Label();
            this.deviceNameLbl = new System.Windows.Forms.Label();
            this.slotNum = new System.Windows.Forms.NumericUpDown();
            this.slotNumLbl = new System.Windows.Forms.Label();
            this.deviceNameValLbl = new System.Windows.Forms.TextBox();
            this.cappPictureBox = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.rackNum = new System.Windows.Forms.NumericUpDown();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblHeaderProductName = new System.Windows.Forms.Label();
            this.lblHeaderProductID = new System.Windows.Forms.Label();
            this.lblHeaderVendorName = new System.Windows.Forms.Label();
            this.lblHeaderProductFamily = new System.Windows.Forms.Label();
            this.lblHeaderDeviceFamily = new System.Windows.Forms.Label();
            this.lblHeaderVersion = new System.Windows.Forms.Label();
            this.lblProductName = new System.Windows.Forms.TextBox();
            this.lblProductID = new System.Windows.Forms.TextBox();
            this.lblVendorName = new System.Windows.Forms.TextBox();
            this.lblProductFamily = new System.Windows.Forms.TextBox();
            this.lblDeviceFamily = new System.Windows.Forms.TextBox();
            this.lblVersion = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.picDeviceImage)).BeginInit();
            this.cPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slotNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cappPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rackNum)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBox.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // picDeviceImage
            // 
            this.picDeviceImage.ErrorImage = null;
            this.picDeviceImage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.picDeviceImage.Location = new System.Drawing.Point(3, 3);
            this.picDeviceImage.Name = "picDeviceImage";
            this.picDeviceImage.Size = new System.Drawing.Size(158, 136);
            this.picDeviceImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picDeviceImage.TabIndex = 1;
            this.picDeviceImage.TabStop = false;
            // 
            // webBrowserCharacteristics
            // 
            this.webBrowserCharacteristics.AllowWebBrowserDrop = false;
            this.webBrowserCharacteristics.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserCharacteristics.Location = new System.Drawing.Point(3, 253);
            this.webBrowserCharacteristics.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserCharacteristics.Name = "webBrowserCharacteristics";
            this.webBrowserCharacteristics.ScriptErrorsSuppressed = true;
            this.webBrowserCharacteristics.Size = new System.Drawing.Size(972, 304);
            this.webBrowserCharacteristics.TabIndex = 4;
            this.webBrowserCharacteristics.WebBrowserShortcutsEnabled = false;
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.tableLayoutPanel4);
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(74)))), ((int)(((byte)(147)))));
            this.groupBox1.Location = new System.Drawing.Point(493, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.groupBox1.Size = new System.Drawing.Size(340, 166);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Device Name (For DHCP discovery)";
            // 
            // cPanel1
            // 
            this.cPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cPanel1.AutoScroll = true;
            this.cPanel1.BackColor = System.Drawing.Color.White;
            this.cPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cPanel1.Controls.Add(this.tableLayoutPanel1);
            this.cPanel1.Location = new System.Drawing.Point(10, 10);
            this.cPanel1.Name = "cPanel1";
            this.cPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.cPanel1.Size = new System.Drawing.Size(1023, 611);
            this.cPanel1.TabIndex = 3;
            // 
            // rackIdenComboBox
            // 
            this.rackIdenComboBox.BackColor = System.Drawing.Color.White;
            this.rackIdenComboBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.rackIdenComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rackIdenComboBox.ForeColor = System.Drawing.Color.Black;
            this.rackIdenComboBox.Items.AddRange(new object[] {
            "Mx80",
            "M58A",
            "M58B",
            "CRA"});
            this.rackIdenComboBox.Location = new System.Drawing.Point(0, 1);
            this.rackIdenComboBox.Margin = new System.Windows.Forms.Padding(0, 1, 3, 3);
            this.rackIdenComboBox.Name = "rackIdenComboBox";
            this.rackIdenComboBox.Size = new System.Drawing.Size(81, 21);
            this.rackIdenComboBox.TabIndex = 19;
            // 
            // rackIdenLbl
            // 
            this.rackIdenLbl.AutoEllipsis = true;
            this.rackIdenLbl.AutoSize = true;
            this.rackIdenLbl.ForeColor = System.Drawing.Color.Black;
            this.rackIdenLbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rackIdenLbl.Location = new System.Drawing.Point(3, 16);
            this.rackIdenLbl.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.rackIdenLbl.Name = "rackIdenLbl";
            this.rackIdenLbl.Size = new System.Drawing.Size(120, 13);
            this.rackIdenLbl.TabIndex = 1;
            this.rackIdenLbl.Text = "Rack Identification :";
            this.rackIdenLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceNameLbl
            // 
            this.deviceNameLbl.AutoEllipsis = true;
            this.deviceNameLbl.AutoSize = true;
            this.deviceNameLbl.ForeColor = System.Drawing.Color.Black;
            this.deviceNameLbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.deviceNameLbl.Location = new System.Drawing.Point(3, 76);
            this.deviceNameLbl.Name = "deviceNameLbl";
            this.deviceNameLbl.Size = new System.Drawing.Size(86, 13);
            this.deviceNameLbl.TabIndex = 22;
            this.deviceNameLbl.Text = "Device Name :";
            // 
            // slotNum
            // 
            this.slotNum.Location = new System.Drawing.Point(158, 42);
            this.slotNum.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.slotNum.Maximum = new decimal(new int[] {
            11,
            0,
            0,
            0});
            this.slotNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.slotNum.Name = "slotNum";
            this.slotNum.Size = new System.Drawing.Size(59, 21);
            this.slotNum.TabIndex = 0;
            this.slotNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // slotNumLbl
            // 
            this.slotNumLbl.AutoEllipsis = true;
            this.slotNumLbl.AutoSize = true;
            this.slotNumLbl.ForeColor = System.Drawing.Color.Black;
            this.slotNumLbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.slotNumLbl.Location = new System.Drawing.Point(3, 47);
            this.slotNumLbl.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.slotNumLbl.Name = "slotNumLbl";
            this.slotNumLbl.Size = new System.Drawing.Size(82, 13);
            this.slotNumLbl.TabIndex = 20;
            this.slotNumLbl.Text = "Slot Number :";
            // 
            // deviceNameValLbl
            // 
            this.deviceNameValLbl.BackColor = System.Drawing.Color.White;
            this.deviceNameValLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.deviceNameValLbl.ForeColor = System.Drawing.Color.Green;
            this.deviceNameValLbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.deviceNameValLbl.Location = new System.Drawing.Point(158, 76);
            this.deviceNameValLbl.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.deviceNameValLbl.Name = "deviceNameValLbl";
            this.deviceNameValLbl.ReadOnly = true;
            this.deviceNameValLbl.Size = new System.Drawing.Size(150, 14);
            this.deviceNameValLbl.TabIndex = 23;
            this.deviceNameValLbl.Text = "##";
            this.deviceNameValLbl.WordWrap = false;
            this.deviceNameValLbl.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // cappPictureBox
            // 
            this.cappPictureBox.ErrorImage = null;
            this.cappPictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cappPictureBox.Location = new System.Drawing.Point(3, 145);
            this.cappPictureBox.Name = "cappPictureBox";
            this.cappPictureBox.Size = new System.Drawing.Size(158, 58);
            this.cappPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.cappPictureBox.TabIndex = 20;
            this.cappPictureBox.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(129, 16);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(23, 16);
            this.pictureBox1.TabIndex = 24;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(129, 47);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(23, 16);
            this.pictureBox2.TabIndex = 25;
            this.pictureBox2.TabStop = false;
            // 
            // rackNum
            // 
            this.rackNum.Location = new System.Drawing.Point(87, 1);
            this.rackNum.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.rackNum.Maximum = new decimal(new int[] {
            159,
            0,
            0,
            0});
            this.rackNum.Name = "rackNum";
            this.rackNum.Size = new System.Drawing.Size(40, 21);
            this.rackNum.TabIndex = 26;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.Controls.Add(this.webBrowserCharacteristics, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 13);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(979, 560);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.groupBox);
            this.flowLayoutPanel1.Controls.Add(this.tableLayoutPanel3);
            this.flowLayoutPanel1.Controls.Add(this.groupBox1);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(836, 244);
            this.flowLayoutPanel1.TabIndex = 7;
            // 
            // groupBox
            // 
            this.groupBox.AutoSize = true;
            this.groupBox.Controls.Add(this.tableLayoutPanel2);
            this.groupBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(74)))), ((int)(((byte)(147)))));
            this.groupBox.Location = new System.Drawing.Point(3, 3);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(302, 138);
            this.groupBox.TabIndex = 111;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Device Identity Parameters";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel2.Controls.Add(this.lblHeaderProductName, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblHeaderProductID, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblHeaderVendorName, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblHeaderProductFamily, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblHeaderDeviceFamily, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.lblHeaderVersion, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.lblProductName, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblProductID, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblVendorName, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblProductFamily, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblDeviceFamily, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.lblVersion, 1, 5);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(296, 118);
            this.tableLayoutPanel2.TabIndex = 8;
            // 
            // lblHeaderProductName
            // 
            this.lblHeaderProductName.AutoEllipsis = true;
            this.lblHeaderProductName.AutoSize = true;
            this.lblHeaderProductName.ForeColor = System.Drawing.Color.Black;
            this.lblHeaderProductName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHeaderProductName.Location = new System.Drawing.Point(3, 10);
            this.lblHeaderProductName.Name = "lblHeaderProductName";
            this.lblHeaderProductName.Size = new System.Drawing.Size(89, 13);
            this.lblHeaderProductName.TabIndex = 1;
            this.lblHeaderProductName.Text = "Module Name :";
            this.lblHeaderProductName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHeaderProductID
            // 
            this.lblHeaderProductID.AutoEllipsis = true;
            this.lblHeaderProductID.AutoSize = true;
            this.lblHeaderProductID.ForeColor = System.Drawing.Color.Black;
            this.lblHeaderProductID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHeaderProductID.Location = new System.Drawing.Point(3, 27);
            this.lblHeaderProductID.Name = "lblHeaderProductID";
            this.lblHeaderProductID.Size = new System.Drawing.Size(128, 13);
            this.lblHeaderProductID.TabIndex = 2;
            this.lblHeaderProductID.Text = "Module Part Number :";
            // 
            // lblHeaderVendorName
            // 
            this.lblHeaderVendorName.AutoEllipsis = true;
            this.lblHeaderVendorName.AutoSize = true;
            this.lblHeaderVendorName.ForeColor = System.Drawing.Color.Black;
            this.lblHeaderVendorName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHeaderVendorName.Location = new System.Drawing.Point(3, 44);
            this.lblHeaderVendorName.Name = "lblHeaderVendorName";
            this.lblHeaderVendorName.Size = new System.Drawing.Size(91, 13);
            this.lblHeaderVendorName.TabIndex = 3;
            this.lblHeaderVendorName.Text = "Partner Name :";
            // 
            // lblHeaderProductFamily
            // 
            this.lblHeaderProductFamily.AutoEllipsis = true;
            this.lblHeaderProductFamily.AutoSize = true;
            this.lblHeaderProductFamily.ForeColor = System.Drawing.Color.Black;
            this.lblHeaderProductFamily.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHeaderProductFamily.Location = new System.Drawing.Point(3, 61);
            this.lblHeaderProductFamily.Name = "lblHeaderProductFamily";
            this.lblHeaderProductFamily.Size = new System.Drawing.Size(97, 13);
            this.lblHeaderProductFamily.TabIndex = 4;
            this.lblHeaderProductFamily.Text = "Product Family :";
            // 
            // lblHeaderDeviceFamily
            // 
            this.lblHeaderDeviceFamily.AutoEllipsis = true;
            this.lblHeaderDeviceFamily.AutoSize = true;
            this.lblHeaderDeviceFamily.ForeColor = System.Drawing.Color.Black;
            this.lblHeaderDeviceFamily.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHeaderDeviceFamily.Location = new System.Drawing.Point(3, 78);
            this.lblHeaderDeviceFamily.Name = "lblHeaderDeviceFamily";
            this.lblHeaderDeviceFamily.Size = new System.Drawing.Size(91, 13);
            this.lblHeaderDeviceFamily.TabIndex = 5;
            this.lblHeaderDeviceFamily.Text = "Device Family :";
            // 
            // lblHeaderVersion
            // 
            this.lblHeaderVersion.AutoEllipsis = true;
            this.lblHeaderVersion.AutoSize = true;
            this.lblHeaderVersion.ForeColor = System.Drawing.Color.Black;
            this.lblHeaderVersion.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHeaderVersion.Location = new System.Drawing.Point(3, 95);
            this.lblHeaderVersion.Name = "lblHeaderVersion";
            this.lblHeaderVersion.Size = new System.Drawing.Size(55, 13);
            this.lblHeaderVersion.TabIndex = 7;
            this.lblHeaderVersion.Text = "Version :";
            // 
            // lblProductName
            // 
            this.lblProductName.BackColor = System.Drawing.SystemColors.Window;
            this.lblProductName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblProductName.ForeColor = System.Drawing.Color.Green;
            this.lblProductName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProductName.Location = new System.Drawing.Point(137, 11);
            this.lblProductName.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.ReadOnly = true;
            this.lblProductName.Size = new System.Drawing.Size(156, 14);
            this.lblProductName.TabIndex = 13;
            this.lblProductName.Text = "##";
            this.lblProductName.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // lblProductID
            // 
            this.lblProductID.BackColor = System.Drawing.SystemColors.Window;
            this.lblProductID.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblProductID.ForeColor = System.Drawing.Color.Green;
            this.lblProductID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProductID.Location = new System.Drawing.Point(137, 28);
            this.lblProductID.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.lblProductID.Name = "lblProductID";
            this.lblProductID.ReadOnly = true;
            this.lblProductID.Size = new System.Drawing.Size(97, 14);
            this.lblProductID.TabIndex = 14;
            this.lblProductID.Text = "No";
            this.lblProductID.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // lblVendorName
            // 
            this.lblVendorName.BackColor = System.Drawing.SystemColors.Window;
            this.lblVendorName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblVendorName.ForeColor = System.Drawing.Color.Green;
            this.lblVendorName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblVendorName.Location = new System.Drawing.Point(137, 45);
            this.lblVendorName.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.lblVendorName.Name = "lblVendorName";
            this.lblVendorName.ReadOnly = true;
            this.lblVendorName.Size = new System.Drawing.Size(156, 14);
            this.lblVendorName.TabIndex = 15;
            this.lblVendorName.Text = "##";
            this.lblVendorName.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // lblProductFamily
            // 
            this.lblProductFamily.BackColor = System.Drawing.SystemColors.Window;
            this.lblProductFamily.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblProductFamily.ForeColor = System.Drawing.Color.Green;
            this.lblProductFamily.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProductFamily.Location = new System.Drawing.Point(137, 62);
            this.lblProductFamily.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.lblProductFamily.Name = "lblProductFamily";
            this.lblProductFamily.ReadOnly = true;
            this.lblProductFamily.Size = new System.Drawing.Size(156, 14);
            this.lblProductFamily.TabIndex = 16;
            this.lblProductFamily.Text = "##";
            this.lblProductFamily.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // lblDeviceFamily
            // 
            this.lblDeviceFamily.BackColor = System.Drawing.SystemColors.Window;
            this.lblDeviceFamily.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblDeviceFamily.ForeColor = System.Drawing.Color.Green;
            this.lblDeviceFamily.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDeviceFamily.Location = new System.Drawing.Point(137, 79);
            this.lblDeviceFamily.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.lblDeviceFamily.Name = "lblDeviceFamily";
            this.lblDeviceFamily.ReadOnly = true;
            this.lblDeviceFamily.Size = new System.Drawing.Size(154, 14);
            this.lblDeviceFamily.TabIndex = 17;
            this.lblDeviceFamily.Text = "##########";
            this.lblDeviceFamily.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = System.Drawing.SystemColors.Window;
            this.lblVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblVersion.ForeColor = System.Drawing.Color.Green;
            this.lblVersion.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblVersion.Location = new System.Drawing.Point(137, 96);
            this.lblVersion.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.ReadOnly = true;
            this.lblVersion.Size = new System.Drawing.Size(156, 14);
            this.lblVersion.TabIndex = 18;
            this.lblVersion.Text = "##";
            this.lblVersion.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Controls.Add(this.picDeviceImage, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.cappPictureBox, 0, 1);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(311, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(176, 268);
            this.tableLayoutPanel3.TabIndex = 21;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel5, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.pictureBox2, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.pictureBox1, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.deviceNameValLbl, 2, 2);
            this.tableLayoutPanel4.Controls.Add(this.deviceNameLbl, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.slotNum, 2, 1);
            this.tableLayoutPanel4.Controls.Add(this.slotNumLbl, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.rackIdenLbl, 0, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(6, 20);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(311, 126);
            this.tableLayoutPanel4.TabIndex = 22;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.AutoSize = true;
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel5.Controls.Add(this.rackIdenComboBox, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.rackNum, 1, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(158, 13);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(150, 25);
            this.tableLayoutPanel5.TabIndex = 22;
            // 
            // PTKIdentificationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.cPanel1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "PTKIdentificationView";
            this.Padding = new System.Windows.Forms.Padding(12);
            this.Size = new System.Drawing.Size(1048, 636);
            ((System.ComponentModel.ISupportInitialize)(this.picDeviceImage)).EndInit();
            this.cPanel1.ResumeLayout(false);
            this.cPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slotNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cappPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rackNum)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion	

        private System.Windows.Forms.PictureBox picDeviceImage;
        private System.Windows.Forms.WebBrowser webBrowserCharacteristics;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel cPanel1;
        private System.Windows.Forms.ComboBox rackIdenComboBox;
        private System.Windows.Forms.Label rackIdenLbl;
        private System.Windows.Forms.Label deviceNameLbl;
        private System.Windows.Forms.NumericUpDown slotNum;
        private System.Windows.Forms.Label slotNumLbl;
        private System.Windows.Forms.TextBox deviceNameValLbl;
        private System.Windows.Forms.PictureBox cappPictureBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.NumericUpDown rackNum;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.TextBox lblVersion;
        private System.Windows.Forms.TextBox lblDeviceFamily;
        private System.Windows.Forms.TextBox lblProductFamily;
        private System.Windows.Forms.TextBox lblVendorName;
        private System.Windows.Forms.TextBox lblProductID;
        private System.Windows.Forms.TextBox lblProductName;
        private System.Windows.Forms.Label lblHeaderVersion;
        private System.Windows.Forms.Label lblHeaderDeviceFamily;
        private System.Windows.Forms.Label lblHeaderProductFamily;
        private System.Windows.Forms.Label lblHeaderVendorName;
        private System.Windows.Forms.Label lblHeaderProductID;
        private System.Windows.Forms.Label lblHeaderProductName;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
    }
}
