namespace Book.Forms
{
    partial class BookModAgent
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
            this.lbValAgent = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFirstname_c = new System.Windows.Forms.TextBox();
            this.txtLastname_c = new System.Windows.Forms.TextBox();
            this.lbSeq = new System.Windows.Forms.Label();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.lbMemo = new System.Windows.Forms.Label();
            this.chkDefaultAgent = new System.Windows.Forms.CheckBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lbEmail = new System.Windows.Forms.Label();
            this.txtCellphone = new System.Windows.Forms.TextBox();
            this.lbCellphone = new System.Windows.Forms.Label();
            this.txtFax = new System.Windows.Forms.TextBox();
            this.lbFax = new System.Windows.Forms.Label();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.lbPhone = new System.Windows.Forms.Label();
            this.txtAddress_c = new System.Windows.Forms.TextBox();
            this.lbAddress_c = new System.Windows.Forms.Label();
            this.txtPostcode_c = new System.Windows.Forms.TextBox();
            this.lbPostcode_c = new System.Windows.Forms.Label();
            this.lbName_c = new System.Windows.Forms.Label();
            this.txtID = new System.Windows.Forms.TextBox();
            this.lbID = new System.Windows.Forms.Label();
            this.txtCerNo = new System.Windows.Forms.TextBox();
            this.lbCerNo = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.comboSeq = new System.Windows.Forms.ComboBox();
            this.lbValCerNo = new System.Windows.Forms.Label();
            this.lbValID = new System.Windows.Forms.Label();
            this.lbValName_c = new System.Windows.Forms.Label();
            this.lbValPostcode_c = new System.Windows.Forms.Label();
            this.lbValAddress_c = new System.Windows.Forms.Label();
            this.lbValPhone = new System.Windows.Forms.Label();
            this.lbExaPhone = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbValAgent
            // 
            this.lbValAgent.AutoSize = true;
            this.lbValAgent.ForeColor = System.Drawing.Color.Red;
            this.lbValAgent.Location = new System.Drawing.Point(179, 9);
            this.lbValAgent.MaximumSize = new System.Drawing.Size(180, 0);
            this.lbValAgent.Name = "lbValAgent";
            this.lbValAgent.Size = new System.Drawing.Size(0, 12);
            this.lbValAgent.TabIndex = 148;
            this.lbValAgent.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(142, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(8, 12);
            this.label2.TabIndex = 146;
            this.label2.Text = ",";
            // 
            // txtFirstname_c
            // 
            this.txtFirstname_c.Location = new System.Drawing.Point(153, 95);
            this.txtFirstname_c.MaxLength = 133;
            this.txtFirstname_c.Name = "txtFirstname_c";
            this.txtFirstname_c.Size = new System.Drawing.Size(83, 22);
            this.txtFirstname_c.TabIndex = 6;
            // 
            // txtLastname_c
            // 
            this.txtLastname_c.Location = new System.Drawing.Point(69, 95);
            this.txtLastname_c.MaxLength = 133;
            this.txtLastname_c.Name = "txtLastname_c";
            this.txtLastname_c.Size = new System.Drawing.Size(67, 22);
            this.txtLastname_c.TabIndex = 5;
            // 
            // lbSeq
            // 
            this.lbSeq.AutoSize = true;
            this.lbSeq.Location = new System.Drawing.Point(97, 14);
            this.lbSeq.Name = "lbSeq";
            this.lbSeq.Size = new System.Drawing.Size(29, 12);
            this.lbSeq.TabIndex = 143;
            this.lbSeq.Text = "順序";
            this.lbSeq.Visible = false;
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new System.Drawing.Point(69, 305);
            this.txtMemo.MaxLength = 50;
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(244, 51);
            this.txtMemo.TabIndex = 13;
            // 
            // lbMemo
            // 
            this.lbMemo.AutoSize = true;
            this.lbMemo.Location = new System.Drawing.Point(12, 308);
            this.lbMemo.Name = "lbMemo";
            this.lbMemo.Size = new System.Drawing.Size(29, 12);
            this.lbMemo.TabIndex = 138;
            this.lbMemo.Text = "備註";
            // 
            // chkDefaultAgent
            // 
            this.chkDefaultAgent.AutoSize = true;
            this.chkDefaultAgent.Location = new System.Drawing.Point(12, 13);
            this.chkDefaultAgent.Name = "chkDefaultAgent";
            this.chkDefaultAgent.Size = new System.Drawing.Size(84, 16);
            this.chkDefaultAgent.TabIndex = 1;
            this.chkDefaultAgent.Text = "預設代理人";
            this.chkDefaultAgent.UseVisualStyleBackColor = true;
            this.chkDefaultAgent.CheckedChanged += new System.EventHandler(this.chkDefaultAgent_CheckedChanged);
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(69, 277);
            this.txtEmail.MaxLength = 40;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(167, 22);
            this.txtEmail.TabIndex = 12;
            // 
            // lbEmail
            // 
            this.lbEmail.AutoSize = true;
            this.lbEmail.Location = new System.Drawing.Point(10, 281);
            this.lbEmail.Name = "lbEmail";
            this.lbEmail.Size = new System.Drawing.Size(36, 12);
            this.lbEmail.TabIndex = 135;
            this.lbEmail.Text = "E-mail";
            // 
            // txtCellphone
            // 
            this.txtCellphone.Location = new System.Drawing.Point(69, 249);
            this.txtCellphone.MaxLength = 10;
            this.txtCellphone.Name = "txtCellphone";
            this.txtCellphone.Size = new System.Drawing.Size(167, 22);
            this.txtCellphone.TabIndex = 11;
            // 
            // lbCellphone
            // 
            this.lbCellphone.AutoSize = true;
            this.lbCellphone.Location = new System.Drawing.Point(10, 253);
            this.lbCellphone.Name = "lbCellphone";
            this.lbCellphone.Size = new System.Drawing.Size(29, 12);
            this.lbCellphone.TabIndex = 133;
            this.lbCellphone.Text = "手機";
            // 
            // txtFax
            // 
            this.txtFax.Location = new System.Drawing.Point(69, 221);
            this.txtFax.MaxLength = 20;
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new System.Drawing.Size(167, 22);
            this.txtFax.TabIndex = 10;
            // 
            // lbFax
            // 
            this.lbFax.AutoSize = true;
            this.lbFax.Location = new System.Drawing.Point(10, 225);
            this.lbFax.Name = "lbFax";
            this.lbFax.Size = new System.Drawing.Size(29, 12);
            this.lbFax.TabIndex = 131;
            this.lbFax.Text = "傳真";
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new System.Drawing.Point(69, 193);
            this.txtPhone.MaxLength = 20;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(167, 22);
            this.txtPhone.TabIndex = 9;
            // 
            // lbPhone
            // 
            this.lbPhone.AutoSize = true;
            this.lbPhone.Location = new System.Drawing.Point(10, 197);
            this.lbPhone.Name = "lbPhone";
            this.lbPhone.Size = new System.Drawing.Size(29, 12);
            this.lbPhone.TabIndex = 129;
            this.lbPhone.Text = "電話";
            // 
            // txtAddress_c
            // 
            this.txtAddress_c.Location = new System.Drawing.Point(69, 150);
            this.txtAddress_c.MaxLength = 50;
            this.txtAddress_c.Multiline = true;
            this.txtAddress_c.Name = "txtAddress_c";
            this.txtAddress_c.Size = new System.Drawing.Size(244, 37);
            this.txtAddress_c.TabIndex = 8;
            // 
            // lbAddress_c
            // 
            this.lbAddress_c.AutoSize = true;
            this.lbAddress_c.Location = new System.Drawing.Point(10, 154);
            this.lbAddress_c.Name = "lbAddress_c";
            this.lbAddress_c.Size = new System.Drawing.Size(53, 12);
            this.lbAddress_c.TabIndex = 127;
            this.lbAddress_c.Text = "中文地址";
            // 
            // txtPostcode_c
            // 
            this.txtPostcode_c.Location = new System.Drawing.Point(69, 122);
            this.txtPostcode_c.MaxLength = 6;
            this.txtPostcode_c.Name = "txtPostcode_c";
            this.txtPostcode_c.Size = new System.Drawing.Size(167, 22);
            this.txtPostcode_c.TabIndex = 7;
            // 
            // lbPostcode_c
            // 
            this.lbPostcode_c.AutoSize = true;
            this.lbPostcode_c.Location = new System.Drawing.Point(10, 126);
            this.lbPostcode_c.Name = "lbPostcode_c";
            this.lbPostcode_c.Size = new System.Drawing.Size(53, 12);
            this.lbPostcode_c.TabIndex = 125;
            this.lbPostcode_c.Text = "郵遞區號";
            // 
            // lbName_c
            // 
            this.lbName_c.AutoSize = true;
            this.lbName_c.Location = new System.Drawing.Point(10, 98);
            this.lbName_c.Name = "lbName_c";
            this.lbName_c.Size = new System.Drawing.Size(53, 12);
            this.lbName_c.TabIndex = 124;
            this.lbName_c.Text = "中文姓名";
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(69, 66);
            this.txtID.MaxLength = 10;
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(167, 22);
            this.txtID.TabIndex = 4;
            // 
            // lbID
            // 
            this.lbID.AutoSize = true;
            this.lbID.Location = new System.Drawing.Point(10, 70);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(17, 12);
            this.lbID.TabIndex = 122;
            this.lbID.Text = "ID";
            // 
            // txtCerNo
            // 
            this.txtCerNo.Location = new System.Drawing.Point(69, 38);
            this.txtCerNo.MaxLength = 5;
            this.txtCerNo.Name = "txtCerNo";
            this.txtCerNo.Size = new System.Drawing.Size(167, 22);
            this.txtCerNo.TabIndex = 3;
            // 
            // lbCerNo
            // 
            this.lbCerNo.AutoSize = true;
            this.lbCerNo.Location = new System.Drawing.Point(10, 42);
            this.lbCerNo.Name = "lbCerNo";
            this.lbCerNo.Size = new System.Drawing.Size(53, 12);
            this.lbCerNo.TabIndex = 120;
            this.lbCerNo.Text = "證書字號";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(171, 6);
            this.label1.MaximumSize = new System.Drawing.Size(180, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 12);
            this.label1.TabIndex = 149;
            this.label1.Visible = false;
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnExit.Image = global::Book.Properties.Resources.Delete;
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExit.Location = new System.Drawing.Point(221, 378);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(80, 40);
            this.btnExit.TabIndex = 15;
            this.btnExit.Text = "離開";
            this.btnExit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOK.Image = global::Book.Properties.Resources.Accept;
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOK.Location = new System.Drawing.Point(56, 378);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 40);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "確定";
            this.btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // comboSeq
            // 
            this.comboSeq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSeq.FormattingEnabled = true;
            this.comboSeq.Items.AddRange(new object[] {
            "",
            "1",
            "2",
            "3"});
            this.comboSeq.Location = new System.Drawing.Point(125, 10);
            this.comboSeq.Name = "comboSeq";
            this.comboSeq.Size = new System.Drawing.Size(50, 20);
            this.comboSeq.TabIndex = 150;
            this.comboSeq.Visible = false;
            // 
            // lbValCerNo
            // 
            this.lbValCerNo.AutoSize = true;
            this.lbValCerNo.ForeColor = System.Drawing.Color.Red;
            this.lbValCerNo.Location = new System.Drawing.Point(238, 42);
            this.lbValCerNo.MaximumSize = new System.Drawing.Size(160, 0);
            this.lbValCerNo.Name = "lbValCerNo";
            this.lbValCerNo.Size = new System.Drawing.Size(11, 12);
            this.lbValCerNo.TabIndex = 151;
            this.lbValCerNo.Text = "*";
            this.lbValCerNo.Visible = false;
            // 
            // lbValID
            // 
            this.lbValID.AutoSize = true;
            this.lbValID.ForeColor = System.Drawing.Color.Red;
            this.lbValID.Location = new System.Drawing.Point(238, 70);
            this.lbValID.MaximumSize = new System.Drawing.Size(160, 0);
            this.lbValID.Name = "lbValID";
            this.lbValID.Size = new System.Drawing.Size(11, 12);
            this.lbValID.TabIndex = 152;
            this.lbValID.Text = "*";
            // 
            // lbValName_c
            // 
            this.lbValName_c.AutoSize = true;
            this.lbValName_c.ForeColor = System.Drawing.Color.Red;
            this.lbValName_c.Location = new System.Drawing.Point(238, 99);
            this.lbValName_c.MaximumSize = new System.Drawing.Size(160, 0);
            this.lbValName_c.Name = "lbValName_c";
            this.lbValName_c.Size = new System.Drawing.Size(11, 12);
            this.lbValName_c.TabIndex = 153;
            this.lbValName_c.Text = "*";
            // 
            // lbValPostcode_c
            // 
            this.lbValPostcode_c.AutoSize = true;
            this.lbValPostcode_c.ForeColor = System.Drawing.Color.Red;
            this.lbValPostcode_c.Location = new System.Drawing.Point(238, 126);
            this.lbValPostcode_c.MaximumSize = new System.Drawing.Size(160, 0);
            this.lbValPostcode_c.Name = "lbValPostcode_c";
            this.lbValPostcode_c.Size = new System.Drawing.Size(11, 12);
            this.lbValPostcode_c.TabIndex = 154;
            this.lbValPostcode_c.Text = "*";
            // 
            // lbValAddress_c
            // 
            this.lbValAddress_c.AutoSize = true;
            this.lbValAddress_c.ForeColor = System.Drawing.Color.Red;
            this.lbValAddress_c.Location = new System.Drawing.Point(315, 155);
            this.lbValAddress_c.MaximumSize = new System.Drawing.Size(160, 0);
            this.lbValAddress_c.Name = "lbValAddress_c";
            this.lbValAddress_c.Size = new System.Drawing.Size(11, 12);
            this.lbValAddress_c.TabIndex = 155;
            this.lbValAddress_c.Text = "*";
            // 
            // lbValPhone
            // 
            this.lbValPhone.AutoSize = true;
            this.lbValPhone.ForeColor = System.Drawing.Color.Red;
            this.lbValPhone.Location = new System.Drawing.Point(238, 195);
            this.lbValPhone.MaximumSize = new System.Drawing.Size(160, 0);
            this.lbValPhone.Name = "lbValPhone";
            this.lbValPhone.Size = new System.Drawing.Size(11, 12);
            this.lbValPhone.TabIndex = 156;
            this.lbValPhone.Text = "*";
            // 
            // lbExaPhone
            // 
            this.lbExaPhone.AutoSize = true;
            this.lbExaPhone.Location = new System.Drawing.Point(237, 203);
            this.lbExaPhone.Name = "lbExaPhone";
            this.lbExaPhone.Size = new System.Drawing.Size(128, 12);
            this.lbExaPhone.TabIndex = 187;
            this.lbExaPhone.Text = "(範例:02-12345678#123)";
            // 
            // BookModAgent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 436);
            this.Controls.Add(this.lbExaPhone);
            this.Controls.Add(this.lbValPhone);
            this.Controls.Add(this.lbValAddress_c);
            this.Controls.Add(this.lbValPostcode_c);
            this.Controls.Add(this.lbValName_c);
            this.Controls.Add(this.lbValID);
            this.Controls.Add(this.lbValCerNo);
            this.Controls.Add(this.comboSeq);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbValAgent);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtFirstname_c);
            this.Controls.Add(this.txtLastname_c);
            this.Controls.Add(this.lbSeq);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.lbMemo);
            this.Controls.Add(this.chkDefaultAgent);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lbEmail);
            this.Controls.Add(this.txtCellphone);
            this.Controls.Add(this.lbCellphone);
            this.Controls.Add(this.txtFax);
            this.Controls.Add(this.lbFax);
            this.Controls.Add(this.txtPhone);
            this.Controls.Add(this.lbPhone);
            this.Controls.Add(this.txtAddress_c);
            this.Controls.Add(this.lbAddress_c);
            this.Controls.Add(this.txtPostcode_c);
            this.Controls.Add(this.lbPostcode_c);
            this.Controls.Add(this.lbName_c);
            this.Controls.Add(this.txtID);
            this.Controls.Add(this.lbID);
            this.Controls.Add(this.txtCerNo);
            this.Controls.Add(this.lbCerNo);
            this.Name = "BookModAgent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "修改代理人";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lbValAgent;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtFirstname_c;
        private System.Windows.Forms.TextBox txtLastname_c;
        private System.Windows.Forms.Label lbSeq;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtMemo;
        private System.Windows.Forms.Label lbMemo;
        private System.Windows.Forms.CheckBox chkDefaultAgent;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lbEmail;
        private System.Windows.Forms.TextBox txtCellphone;
        private System.Windows.Forms.Label lbCellphone;
        private System.Windows.Forms.TextBox txtFax;
        private System.Windows.Forms.Label lbFax;
        private System.Windows.Forms.TextBox txtPhone;
        private System.Windows.Forms.Label lbPhone;
        private System.Windows.Forms.TextBox txtAddress_c;
        private System.Windows.Forms.Label lbAddress_c;
        private System.Windows.Forms.TextBox txtPostcode_c;
        private System.Windows.Forms.Label lbPostcode_c;
        private System.Windows.Forms.Label lbName_c;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label lbID;
        private System.Windows.Forms.TextBox txtCerNo;
        private System.Windows.Forms.Label lbCerNo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboSeq;
        private System.Windows.Forms.Label lbValCerNo;
        private System.Windows.Forms.Label lbValID;
        private System.Windows.Forms.Label lbValName_c;
        private System.Windows.Forms.Label lbValPostcode_c;
        private System.Windows.Forms.Label lbValAddress_c;
        private System.Windows.Forms.Label lbValPhone;
        private System.Windows.Forms.Label lbExaPhone;
    }
}
