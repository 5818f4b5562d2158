namespace TBOX_OBD_Tool
{
    partial class configForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.cb_Type = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cb_Baud = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_ReqW = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_ReqG = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tb_Res = new System.Windows.Forms.TextBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Type:";
            // 
            // cb_Type
            // 
            this.cb_Type.FormattingEnabled = true;
            this.cb_Type.Items.AddRange(new object[] {
            "Flair",
            "Geely",
            "Chery_WH",
            "Cowin"});
            this.cb_Type.Location = new System.Drawing.Point(180, 15);
            this.cb_Type.Name = "cb_Type";
            this.cb_Type.Size = new System.Drawing.Size(120, 20);
            this.cb_Type.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 49);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Baud rate (kbit/s):";
            // 
            // cb_Baud
            // 
            this.cb_Baud.FormattingEnabled = true;
            this.cb_Baud.Items.AddRange(new object[] {
            "100",
            "250",
            "500"});
            this.cb_Baud.Location = new System.Drawing.Point(180, 45);
            this.cb_Baud.Name = "cb_Baud";
            this.cb_Baud.Size = new System.Drawing.Size(120, 20);
            this.cb_Baud.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 79);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Physical request ID (hex):";
            // 
            // tb_ReqW
            // 
            this.tb_ReqW.Location = new System.Drawing.Point(180, 75);
            this.tb_ReqW.Name = "tb_ReqW";
            this.tb_ReqW.Size = new System.Drawing.Size(120, 20);
            this.tb_ReqW.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 109);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Functional request ID (hex):";
            // 
            // tb_ReqG
            // 
            this.tb_ReqG.Location = new System.Drawing.Point(180, 105);
            this.tb_ReqG.Name = "tb_ReqG";
            this.tb_ReqG.Size = new System.Drawing.Size(120, 20);
            this.tb_ReqG.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 139);
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "Response ID (hex):";
            // 
            // tb_Res
            // 
            this.tb_Res.Location = new System.Drawing.Point(180, 135);
            this.tb_Res.Name = "tb_Res";
            this.tb_Res.Size = new System.Drawing.Size(120, 20);
            this.tb_Res.TabIndex = 9;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(60, 170);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 10;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(180, 170);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 11;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // configForm
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(320, 210);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.tb_Res);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tb_ReqG);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tb_ReqW);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cb_Baud);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cb_Type);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "configForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parameter setting";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cb_Type;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cb_Baud;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_ReqW;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tb_ReqG;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tb_Res;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
