namespace TBOX_OBD_Tool
{
    partial class mainForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btn_Wcan = new System.Windows.Forms.Button();
            this.rtb_log = new System.Windows.Forms.RichTextBox();
            this.lb_probar = new System.Windows.Forms.Label();
            this.lb_result = new System.Windows.Forms.Label();
            this.gb_softa = new System.Windows.Forms.GroupBox();
            this.tb_softa = new System.Windows.Forms.TextBox();
            this.btn_loada = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btn_born = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_BLockSize = new System.Windows.Forms.TextBox();
            this.cb_RdbLog = new System.Windows.Forms.CheckBox();
            this.cb_LogHex = new System.Windows.Forms.CheckBox();
            this.bt_ComCheck = new System.Windows.Forms.Button();
            this.cb_ComNumList = new System.Windows.Forms.ComboBox();
            this.cb_ComBandList = new System.Windows.Forms.ComboBox();
            this.bt_ComOpen = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.rb_Log = new System.Windows.Forms.RichTextBox();
            this.bt_LoadFile = new System.Windows.Forms.Button();
            this.lab_UpdPross = new System.Windows.Forms.Label();
            this.tb_FilePath = new System.Windows.Forms.TextBox();
            this.cb_UpdObj = new System.Windows.Forms.ComboBox();
            this.bt_UpdOpt = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.pb_Upd = new System.Windows.Forms.ProgressBar();
            this.tb_StartAddr = new System.Windows.Forms.TextBox();
            this.lab_UpdSta = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.参数设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.btn_ReadVersion = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.lb_Version = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gb_softa.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 67);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(751, 453);
            this.tabControl1.TabIndex = 5;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lb_Version);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.btn_ReadVersion);
            this.tabPage1.Controls.Add(this.btn_Wcan);
            this.tabPage1.Controls.Add(this.rtb_log);
            this.tabPage1.Controls.Add(this.lb_probar);
            this.tabPage1.Controls.Add(this.lb_result);
            this.tabPage1.Controls.Add(this.gb_softa);
            this.tabPage1.Controls.Add(this.progressBar1);
            this.tabPage1.Controls.Add(this.btn_born);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(743, 427);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "CAN";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btn_Wcan
            // 
            this.btn_Wcan.BackColor = System.Drawing.Color.White;
            this.btn_Wcan.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btn_Wcan.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btn_Wcan.ForeColor = System.Drawing.Color.Red;
            this.btn_Wcan.Location = new System.Drawing.Point(601, 70);
            this.btn_Wcan.Name = "btn_Wcan";
            this.btn_Wcan.Size = new System.Drawing.Size(134, 23);
            this.btn_Wcan.TabIndex = 20;
            this.btn_Wcan.Text = "CAN:Not connected";
            this.btn_Wcan.UseVisualStyleBackColor = false;
            this.btn_Wcan.Click += new System.EventHandler(this.btn_Wcan_Click);
            // 
            // rtb_log
            // 
            this.rtb_log.Location = new System.Drawing.Point(3, 168);
            this.rtb_log.Name = "rtb_log";
            this.rtb_log.ReadOnly = true;
            this.rtb_log.Size = new System.Drawing.Size(737, 256);
            this.rtb_log.TabIndex = 9;
            this.rtb_log.Text = "";
            // 
            // lb_probar
            // 
            this.lb_probar.AutoSize = true;
            this.lb_probar.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_probar.ForeColor = System.Drawing.Color.Red;
            this.lb_probar.Location = new System.Drawing.Point(23, 111);
            this.lb_probar.Name = "lb_probar";
            this.lb_probar.Size = new System.Drawing.Size(21, 14);
            this.lb_probar.TabIndex = 19;
            this.lb_probar.Text = "0%";
            // 
            // lb_result
            // 
            this.lb_result.AutoSize = true;
            this.lb_result.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_result.Location = new System.Drawing.Point(525, 94);
            this.lb_result.Name = "lb_result";
            this.lb_result.Size = new System.Drawing.Size(0, 35);
            this.lb_result.TabIndex = 18;
            // 
            // gb_softa
            // 
            this.gb_softa.Controls.Add(this.tb_softa);
            this.gb_softa.Controls.Add(this.btn_loada);
            this.gb_softa.Controls.Add(this.label6);
            this.gb_softa.Location = new System.Drawing.Point(5, 9);
            this.gb_softa.Name = "gb_softa";
            this.gb_softa.Size = new System.Drawing.Size(737, 55);
            this.gb_softa.TabIndex = 16;
            this.gb_softa.TabStop = false;
            // 
            // tb_softa
            // 
            this.tb_softa.Location = new System.Drawing.Point(114, 20);
            this.tb_softa.Name = "tb_softa";
            this.tb_softa.ReadOnly = true;
            this.tb_softa.Size = new System.Drawing.Size(492, 21);
            this.tb_softa.TabIndex = 8;
            // 
            // btn_loada
            // 
            this.btn_loada.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_loada.Location = new System.Drawing.Point(639, 19);
            this.btn_loada.Name = "btn_loada";
            this.btn_loada.Size = new System.Drawing.Size(75, 23);
            this.btn_loada.TabIndex = 9;
            this.btn_loada.Text = "load";
            this.btn_loada.UseVisualStyleBackColor = true;
            this.btn_loada.Click += new System.EventHandler(this.btn_loada_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 13;
            this.label6.Text = "Application:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(7, 135);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(606, 23);
            this.progressBar1.TabIndex = 6;
            // 
            // btn_born
            // 
            this.btn_born.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_born.Enabled = false;
            this.btn_born.Location = new System.Drawing.Point(645, 113);
            this.btn_born.Name = "btn_born";
            this.btn_born.Size = new System.Drawing.Size(75, 44);
            this.btn_born.TabIndex = 5;
            this.btn_born.Text = "Firmware upgrade";
            this.btn_born.UseVisualStyleBackColor = true;
            this.btn_born.Click += new System.EventHandler(this.btn_born_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.tb_BLockSize);
            this.tabPage2.Controls.Add(this.cb_RdbLog);
            this.tabPage2.Controls.Add(this.cb_LogHex);
            this.tabPage2.Controls.Add(this.bt_ComCheck);
            this.tabPage2.Controls.Add(this.cb_ComNumList);
            this.tabPage2.Controls.Add(this.cb_ComBandList);
            this.tabPage2.Controls.Add(this.bt_ComOpen);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.rb_Log);
            this.tabPage2.Controls.Add(this.bt_LoadFile);
            this.tabPage2.Controls.Add(this.lab_UpdPross);
            this.tabPage2.Controls.Add(this.tb_FilePath);
            this.tabPage2.Controls.Add(this.cb_UpdObj);
            this.tabPage2.Controls.Add(this.bt_UpdOpt);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.pb_Upd);
            this.tabPage2.Controls.Add(this.tb_StartAddr);
            this.tabPage2.Controls.Add(this.lab_UpdSta);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(743, 427);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "serial port";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(380, 103);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 45;
            this.label3.Text = "data block length";
            // 
            // tb_BLockSize
            // 
            this.tb_BLockSize.Location = new System.Drawing.Point(450, 100);
            this.tb_BLockSize.Name = "tb_BLockSize";
            this.tb_BLockSize.Size = new System.Drawing.Size(91, 21);
            this.tb_BLockSize.TabIndex = 46;
            this.tb_BLockSize.Text = "4096";
            // 
            // cb_RdbLog
            // 
            this.cb_RdbLog.AutoSize = true;
            this.cb_RdbLog.Checked = true;
            this.cb_RdbLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_RdbLog.Location = new System.Drawing.Point(96, 96);
            this.cb_RdbLog.Name = "cb_RdbLog";
            this.cb_RdbLog.Size = new System.Drawing.Size(66, 16);
            this.cb_RdbLog.TabIndex = 43;
            this.cb_RdbLog.Text = "LOG开关";
            this.cb_RdbLog.UseVisualStyleBackColor = true;
            // 
            // cb_LogHex
            // 
            this.cb_LogHex.AutoSize = true;
            this.cb_LogHex.Location = new System.Drawing.Point(165, 96);
            this.cb_LogHex.Name = "cb_LogHex";
            this.cb_LogHex.Size = new System.Drawing.Size(66, 16);
            this.cb_LogHex.TabIndex = 44;
            this.cb_LogHex.Text = "LOG HEX";
            this.cb_LogHex.UseVisualStyleBackColor = true;
            // 
            // bt_ComCheck
            // 
            this.bt_ComCheck.Location = new System.Drawing.Point(150, 60);
            this.bt_ComCheck.Name = "bt_ComCheck";
            this.bt_ComCheck.Size = new System.Drawing.Size(75, 23);
            this.bt_ComCheck.TabIndex = 42;
            this.bt_ComCheck.Text = "识别串口";
            this.bt_ComCheck.UseVisualStyleBackColor = true;
            this.bt_ComCheck.Click += new System.EventHandler(this.bt_ComCheck_Click);
            // 
            // cb_ComNumList
            // 
            this.cb_ComNumList.FormattingEnabled = true;
            this.cb_ComNumList.Location = new System.Drawing.Point(65, 61);
            this.cb_ComNumList.Name = "cb_ComNumList";
            this.cb_ComNumList.Size = new System.Drawing.Size(74, 20);
            this.cb_ComNumList.TabIndex = 37;
            this.cb_ComNumList.SelectedIndexChanged += new System.EventHandler(this.cb_ComNumList_SelectedIndexChanged);
            // 
            // cb_ComBandList
            // 
            this.cb_ComBandList.FormattingEnabled = true;
            this.cb_ComBandList.Location = new System.Drawing.Point(197, 61);
            this.cb_ComBandList.Name = "cb_ComBandList";
            this.cb_ComBandList.Size = new System.Drawing.Size(74, 20);
            this.cb_ComBandList.TabIndex = 38;
            this.cb_ComBandList.Visible = false;
            // 
            // bt_ComOpen
            // 
            this.bt_ComOpen.Location = new System.Drawing.Point(283, 92);
            this.bt_ComOpen.Name = "bt_ComOpen";
            this.bt_ComOpen.Size = new System.Drawing.Size(75, 23);
            this.bt_ComOpen.TabIndex = 39;
            this.bt_ComOpen.Text = "打开串口";
            this.bt_ComOpen.UseVisualStyleBackColor = true;
            this.bt_ComOpen.Click += new System.EventHandler(this.bt_ComOpen_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 40;
            this.label1.Text = "串口号：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(148, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 41;
            this.label2.Text = "波特率：";
            this.label2.Visible = false;
            // 
            // rb_Log
            // 
            this.rb_Log.Location = new System.Drawing.Point(3, 172);
            this.rb_Log.MaxLength = 17073424;
            this.rb_Log.Name = "rb_Log";
            this.rb_Log.Size = new System.Drawing.Size(737, 252);
            this.rb_Log.TabIndex = 36;
            this.rb_Log.Text = "";
            // 
            // bt_LoadFile
            // 
            this.bt_LoadFile.Location = new System.Drawing.Point(648, 22);
            this.bt_LoadFile.Name = "bt_LoadFile";
            this.bt_LoadFile.Size = new System.Drawing.Size(75, 23);
            this.bt_LoadFile.TabIndex = 23;
            this.bt_LoadFile.Text = "load file";
            this.bt_LoadFile.UseVisualStyleBackColor = true;
            this.bt_LoadFile.Click += new System.EventHandler(this.bt_LoadFile_Click);
            // 
            // lab_UpdPross
            // 
            this.lab_UpdPross.AutoSize = true;
            this.lab_UpdPross.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_UpdPross.Location = new System.Drawing.Point(551, 92);
            this.lab_UpdPross.Name = "lab_UpdPross";
            this.lab_UpdPross.Size = new System.Drawing.Size(51, 35);
            this.lab_UpdPross.TabIndex = 35;
            this.lab_UpdPross.Text = "0%";
            // 
            // tb_FilePath
            // 
            this.tb_FilePath.Location = new System.Drawing.Point(19, 22);
            this.tb_FilePath.Name = "tb_FilePath";
            this.tb_FilePath.Size = new System.Drawing.Size(614, 21);
            this.tb_FilePath.TabIndex = 24;
            // 
            // cb_UpdObj
            // 
            this.cb_UpdObj.FormattingEnabled = true;
            this.cb_UpdObj.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cb_UpdObj.Items.AddRange(new object[] {
            "APP",
            "BOOT"});
            this.cb_UpdObj.Location = new System.Drawing.Point(631, 60);
            this.cb_UpdObj.Name = "cb_UpdObj";
            this.cb_UpdObj.Size = new System.Drawing.Size(99, 20);
            this.cb_UpdObj.TabIndex = 33;
            // 
            // bt_UpdOpt
            // 
            this.bt_UpdOpt.Location = new System.Drawing.Point(648, 104);
            this.bt_UpdOpt.Name = "bt_UpdOpt";
            this.bt_UpdOpt.Size = new System.Drawing.Size(75, 59);
            this.bt_UpdOpt.TabIndex = 25;
            this.bt_UpdOpt.Text = "Firmware upgrade";
            this.bt_UpdOpt.UseVisualStyleBackColor = true;
            this.bt_UpdOpt.Click += new System.EventHandler(this.bt_UpdOpt_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(573, 64);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 32;
            this.label5.Text = "upgrade object";
            // 
            // pb_Upd
            // 
            this.pb_Upd.Location = new System.Drawing.Point(20, 140);
            this.pb_Upd.Name = "pb_Upd";
            this.pb_Upd.Size = new System.Drawing.Size(613, 23);
            this.pb_Upd.TabIndex = 26;
            // 
            // tb_StartAddr
            // 
            this.tb_StartAddr.Location = new System.Drawing.Point(450, 60);
            this.tb_StartAddr.Name = "tb_StartAddr";
            this.tb_StartAddr.Size = new System.Drawing.Size(100, 21);
            this.tb_StartAddr.TabIndex = 31;
            this.tb_StartAddr.Text = "0x10000";
            // 
            // lab_UpdSta
            // 
            this.lab_UpdSta.AutoSize = true;
            this.lab_UpdSta.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_UpdSta.Location = new System.Drawing.Point(18, 104);
            this.lab_UpdSta.Name = "lab_UpdSta";
            this.lab_UpdSta.Size = new System.Drawing.Size(52, 21);
            this.lab_UpdSta.TabIndex = 27;
            this.lab_UpdSta.Text = "idle";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(392, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 30;
            this.label4.Text = "Download address";
            // 
            // timer2
            // 
            this.timer2.Interval = 2000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // 设置ToolStripMenuItem
            // 
            this.设置ToolStripMenuItem.Name = "Settings ToolStripMenuItem";
            this.设置ToolStripMenuItem.Size = new System.Drawing.Size(44, 22);
            this.设置ToolStripMenuItem.Text = "Settings";
            // 
            // 参数设置ToolStripMenuItem
            // 
            this.参数设置ToolStripMenuItem.Name = "Parameter setting ToolStripMenuItem";
            this.参数设置ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.参数设置ToolStripMenuItem.Text = "Parameter setting";
            this.参数设置ToolStripMenuItem.Click += new System.EventHandler(this.参数设置ToolStripMenuItem_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton3.ForeColor = System.Drawing.Color.Red;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(89, 22);
            this.toolStripButton3.Text = "CAN:Not connected";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton4.ForeColor = System.Drawing.Color.Red;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(89, 22);
            this.toolStripButton4.Text = "CAN:Not connected.";
            this.toolStripButton4.Click += new System.EventHandler(this.btn_Wcan_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.menuStrip1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(751, 67);
            this.panel1.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 16F);
            this.label7.Location = new System.Drawing.Point(295, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(342, 27);
            this.label7.TabIndex = 1;
            this.label7.Text = "WNP018 Firmware upgrade tool V1.0.4";
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
            this.menuStrip1.Size = new System.Drawing.Size(751, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(44, 22);
            this.toolStripMenuItem1.Text = "Settings";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem2.Text = "Parameter setting";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.参数设置ToolStripMenuItem_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.ForeColor = System.Drawing.Color.Red;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(89, 22);
            this.toolStripButton1.Text = "CAN:Not connected.";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton2.ForeColor = System.Drawing.Color.Red;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(89, 22);
            this.toolStripButton2.Text = "CAN:Not connected";
            // 
            // btn_ReadVersion
            // 
            this.btn_ReadVersion.Enabled = false;
            this.btn_ReadVersion.Location = new System.Drawing.Point(56, 70);
            this.btn_ReadVersion.Name = "btn_ReadVersion";
            this.btn_ReadVersion.Size = new System.Drawing.Size(132, 23);
            this.btn_ReadVersion.TabIndex = 21;
            this.btn_ReadVersion.Text = "Read ETH Firmware version number";
            this.btn_ReadVersion.UseVisualStyleBackColor = true;
            this.btn_ReadVersion.Click += new System.EventHandler(this.btn_ReadVersion_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(204, 75);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(47, 12);
            this.label8.TabIndex = 22;
            this.label8.Text = "version number:";
            // 
            // lb_Version
            // 
            this.lb_Version.AutoSize = true;
            this.lb_Version.Location = new System.Drawing.Point(257, 75);
            this.lb_Version.Name = "lb_Version";
            this.lb_Version.Size = new System.Drawing.Size(0, 12);
            this.lb_Version.TabIndex = 23;
            // 
            // mainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(751, 520);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "mainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WNP018_Firmware_Upgrade_ToolV1.0.4";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mainForm_FormClosing);
            this.Load += new System.EventHandler(this.mainForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.gb_softa.ResumeLayout(false);
            this.gb_softa.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 参数设置ToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.RichTextBox rtb_log;
        private System.Windows.Forms.Button btn_born;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btn_loada;
        private System.Windows.Forms.TextBox tb_softa;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.GroupBox gb_softa;
        private System.Windows.Forms.Label lb_result;
        private System.Windows.Forms.Label lb_probar;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button bt_ComCheck;
        private System.Windows.Forms.ComboBox cb_ComNumList;
        private System.Windows.Forms.ComboBox cb_ComBandList;
        private System.Windows.Forms.Button bt_ComOpen;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox rb_Log;
        private System.Windows.Forms.Button bt_LoadFile;
        private System.Windows.Forms.Label lab_UpdPross;
        private System.Windows.Forms.TextBox tb_FilePath;
        private System.Windows.Forms.ComboBox cb_UpdObj;
        private System.Windows.Forms.Button bt_UpdOpt;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ProgressBar pb_Upd;
        private System.Windows.Forms.TextBox tb_StartAddr;
        private System.Windows.Forms.Label lab_UpdSta;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox cb_RdbLog;
        private System.Windows.Forms.CheckBox cb_LogHex;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_BLockSize;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.Button btn_Wcan;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lb_Version;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btn_ReadVersion;
    }
}
