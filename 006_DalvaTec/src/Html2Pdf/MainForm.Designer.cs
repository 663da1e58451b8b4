namespace DalvaTec.Html2Pdf
{
    partial class MainForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imgEmail = new System.Windows.Forms.PictureBox();
            this.imgHelp = new System.Windows.Forms.PictureBox();
            this.imgDown = new System.Windows.Forms.PictureBox();
            this.btn_UpdateCheck = new System.Windows.Forms.PictureBox();
            this.leftPanl = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn1 = new System.Windows.Forms.Button();
            this.btnSpec = new System.Windows.Forms.Button();
            this.btnBaseInf = new System.Windows.Forms.Button();
            this.btnTrademark = new System.Windows.Forms.Button();
            this.btnPatten = new System.Windows.Forms.Button();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.convertPanel = new DalvaTec.UI.ConvertPanel();
            this.patentFormControl = new DalvaTec.UI.PatentFormControl();
            this.trademarkFormControl = new DalvaTec.UI.TrademarkFormControl();
            this.baseInformationControl = new DalvaTec.UI.BaseInformationControl();
            this.specFormControl = new DalvaTec.UI.SpecFormControl();
            this.clientUpdateService1 = new DalvaTec.UpdateService.ClientUpdateService();
            ((System.ComponentModel.ISupportInitialize)(this.imgEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_UpdateCheck)).BeginInit();
            this.leftPanl.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 3000;
            this.toolTip1.InitialDelay = 250;
            this.toolTip1.ReshowDelay = 100;
            // 
            // imgEmail
            // 
            this.imgEmail.BackColor = System.Drawing.Color.Transparent;
            this.imgEmail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgEmail.Image = global::DalvaTec.Properties.Resources.email;
            this.imgEmail.Location = new System.Drawing.Point(57, 532);
            this.imgEmail.Name = "imgEmail";
            this.imgEmail.Size = new System.Drawing.Size(32, 32);
            this.imgEmail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgEmail.TabIndex = 8;
            this.imgEmail.TabStop = false;
            this.toolTip1.SetToolTip(this.imgEmail, "客服信箱");
            this.imgEmail.Click += new System.EventHandler(this.imgEmail_Click);
            // 
            // imgHelp
            // 
            this.imgHelp.BackColor = System.Drawing.Color.Transparent;
            this.imgHelp.Image = global::DalvaTec.Properties.Resources.Help1;
            this.imgHelp.Location = new System.Drawing.Point(14, 532);
            this.imgHelp.Name = "imgHelp";
            this.imgHelp.Size = new System.Drawing.Size(32, 32);
            this.imgHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgHelp.TabIndex = 7;
            this.imgHelp.TabStop = false;
            this.toolTip1.SetToolTip(this.imgHelp, "說明");
            this.imgHelp.Click += new System.EventHandler(this.imgHelp_Click);
            this.imgHelp.MouseEnter += new System.EventHandler(this.MouseStyle_Hand);
            this.imgHelp.MouseLeave += new System.EventHandler(this.MouseStyle_Arrow);
            // 
            // imgDown
            // 
            this.imgDown.BackColor = System.Drawing.Color.White;
            this.imgDown.Image = ((System.Drawing.Image)(resources.GetObject("imgDown.Image")));
            this.imgDown.Location = new System.Drawing.Point(637, 350);
            this.imgDown.Name = "imgDown";
            this.imgDown.Size = new System.Drawing.Size(32, 32);
            this.imgDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgDown.TabIndex = 33;
            this.imgDown.TabStop = false;
            this.toolTip1.SetToolTip(this.imgDown, "切換至簡易版");
            this.imgDown.Click += new System.EventHandler(this.imgDown_Click);
            // 
            // btn_UpdateCheck
            // 
            this.btn_UpdateCheck.BackColor = System.Drawing.Color.Transparent;
            this.btn_UpdateCheck.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_UpdateCheck.Image = global::DalvaTec.Properties.Resources.UpdateCheck;
            this.btn_UpdateCheck.Location = new System.Drawing.Point(99, 532);
            this.btn_UpdateCheck.Name = "btn_UpdateCheck";
            this.btn_UpdateCheck.Size = new System.Drawing.Size(32, 32);
            this.btn_UpdateCheck.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btn_UpdateCheck.TabIndex = 35;
            this.btn_UpdateCheck.TabStop = false;
            this.toolTip1.SetToolTip(this.btn_UpdateCheck, "目前更新狀態");
            this.btn_UpdateCheck.Click += new System.EventHandler(this.btn_UpdateCheck_Click_1);
            // 
            // leftPanl
            // 
            this.leftPanl.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.leftPanl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("leftPanl.BackgroundImage")));
            this.leftPanl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.leftPanl.Controls.Add(this.btn_UpdateCheck);
            this.leftPanl.Controls.Add(this.panel1);
            this.leftPanl.Controls.Add(this.imgEmail);
            this.leftPanl.Controls.Add(this.imgHelp);
            this.leftPanl.Controls.Add(this.btn1);
            this.leftPanl.Controls.Add(this.btnSpec);
            this.leftPanl.Controls.Add(this.btnBaseInf);
            this.leftPanl.Controls.Add(this.btnTrademark);
            this.leftPanl.Controls.Add(this.btnPatten);
            this.leftPanl.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanl.Location = new System.Drawing.Point(0, 0);
            this.leftPanl.Name = "leftPanl";
            this.leftPanl.Size = new System.Drawing.Size(144, 576);
            this.leftPanl.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(143, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1, 576);
            this.panel1.TabIndex = 31;
            // 
            // btn1
            // 
            this.btn1.Enabled = false;
            this.btn1.Font = new System.Drawing.Font("微軟正黑體", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn1.Location = new System.Drawing.Point(6, 5);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(131, 61);
            this.btn1.TabIndex = 6;
            this.btn1.Text = "常用表單";
            this.btn1.UseVisualStyleBackColor = true;
            this.btn1.Visible = false;
            // 
            // btnSpec
            // 
            this.btnSpec.Font = new System.Drawing.Font("微軟正黑體", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSpec.Image = global::DalvaTec.Properties.Resources.btnSpec;
            this.btnSpec.Location = new System.Drawing.Point(9, 212);
            this.btnSpec.Name = "btnSpec";
            this.btnSpec.Size = new System.Drawing.Size(128, 62);
            this.btnSpec.TabIndex = 5;
            this.btnSpec.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSpec.UseVisualStyleBackColor = true;
            this.btnSpec.Click += new System.EventHandler(this.btnSpec_Click);
            // 
            // btnBaseInf
            // 
            this.btnBaseInf.Font = new System.Drawing.Font("微軟正黑體", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnBaseInf.Image = global::DalvaTec.Properties.Resources.btnBaseInf;
            this.btnBaseInf.Location = new System.Drawing.Point(9, 282);
            this.btnBaseInf.Name = "btnBaseInf";
            this.btnBaseInf.Size = new System.Drawing.Size(128, 60);
            this.btnBaseInf.TabIndex = 5;
            this.btnBaseInf.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnBaseInf.UseVisualStyleBackColor = true;
            this.btnBaseInf.Click += new System.EventHandler(this.btnBaseInf_Click);
            // 
            // btnTrademark
            // 
            this.btnTrademark.Font = new System.Drawing.Font("微軟正黑體", 16F);
            this.btnTrademark.Image = global::DalvaTec.Properties.Resources.btnTrademark;
            this.btnTrademark.Location = new System.Drawing.Point(9, 138);
            this.btnTrademark.Name = "btnTrademark";
            this.btnTrademark.Size = new System.Drawing.Size(128, 61);
            this.btnTrademark.TabIndex = 3;
            this.btnTrademark.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTrademark.UseVisualStyleBackColor = true;
            this.btnTrademark.Click += new System.EventHandler(this.btnTrademark_Click);
            // 
            // btnPatten
            // 
            this.btnPatten.BackColor = System.Drawing.Color.Transparent;
            this.btnPatten.Font = new System.Drawing.Font("微軟正黑體", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPatten.ForeColor = System.Drawing.Color.Transparent;
            this.btnPatten.Image = global::DalvaTec.Properties.Resources.btnPatten;
            this.btnPatten.Location = new System.Drawing.Point(9, 69);
            this.btnPatten.Margin = new System.Windows.Forms.Padding(0);
            this.btnPatten.Name = "btnPatten";
            this.btnPatten.Size = new System.Drawing.Size(128, 60);
            this.btnPatten.TabIndex = 2;
            this.btnPatten.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPatten.UseVisualStyleBackColor = false;
            this.btnPatten.Click += new System.EventHandler(this.btnPatten_Click);
            this.btnPatten.MouseEnter += new System.EventHandler(this.btnPatten_MouseEnter);
            this.btnPatten.MouseHover += new System.EventHandler(this.btnPatten_MouseHover);
            // 
            // rightPanel
            // 
            this.rightPanel.BackColor = System.Drawing.Color.Transparent;
            this.rightPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.rightPanel.Controls.Add(this.imgDown);
            this.rightPanel.Controls.Add(this.convertPanel);
            this.rightPanel.Controls.Add(this.patentFormControl);
            this.rightPanel.Controls.Add(this.trademarkFormControl);
            this.rightPanel.Controls.Add(this.baseInformationControl);
            this.rightPanel.Controls.Add(this.specFormControl);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightPanel.Location = new System.Drawing.Point(144, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(669, 576);
            this.rightPanel.TabIndex = 2;
            // 
            // convertPanel
            // 
            this.convertPanel.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.convertPanel.BackColor = System.Drawing.Color.Transparent;
            this.convertPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("convertPanel.BackgroundImage")));
            this.convertPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.convertPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.convertPanel.Location = new System.Drawing.Point(0, 348);
            this.convertPanel.Margin = new System.Windows.Forms.Padding(4);
            this.convertPanel.Name = "convertPanel";
            this.convertPanel.Size = new System.Drawing.Size(669, 228);
            this.convertPanel.TabIndex = 5;
            // 
            // patentFormControl
            // 
            this.patentFormControl.BackColor = System.Drawing.Color.Transparent;
            this.patentFormControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.patentFormControl.Location = new System.Drawing.Point(0, 0);
            this.patentFormControl.Margin = new System.Windows.Forms.Padding(4);
            this.patentFormControl.Name = "patentFormControl";
            this.patentFormControl.Size = new System.Drawing.Size(669, 576);
            this.patentFormControl.TabIndex = 0;
            // 
            // trademarkFormControl
            // 
            this.trademarkFormControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trademarkFormControl.Location = new System.Drawing.Point(0, 0);
            this.trademarkFormControl.Margin = new System.Windows.Forms.Padding(4);
            this.trademarkFormControl.Name = "trademarkFormControl";
            this.trademarkFormControl.Size = new System.Drawing.Size(669, 576);
            this.trademarkFormControl.TabIndex = 6;
            // 
            // baseInformationControl
            // 
            this.baseInformationControl.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.baseInformationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.baseInformationControl.Location = new System.Drawing.Point(0, 0);
            this.baseInformationControl.Margin = new System.Windows.Forms.Padding(4);
            this.baseInformationControl.Name = "baseInformationControl";
            this.baseInformationControl.Size = new System.Drawing.Size(669, 576);
            this.baseInformationControl.TabIndex = 8;
            // 
            // specFormControl
            // 
            this.specFormControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.specFormControl.Location = new System.Drawing.Point(0, 0);
            this.specFormControl.Margin = new System.Windows.Forms.Padding(4);
            this.specFormControl.Name = "specFormControl";
            this.specFormControl.Size = new System.Drawing.Size(669, 576);
            this.specFormControl.TabIndex = 7;
            // 
            // clientUpdateService1
            // 
            this.clientUpdateService1.Credentials = null;
            this.clientUpdateService1.Url = "https://updates.example/S045/services/ClientUpdateService?wsdl";
            this.clientUpdateService1.UseDefaultCredentials = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(813, 576);
            this.Controls.Add(this.rightPanel);
            this.Controls.Add(this.leftPanl);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Html轉檔工具";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.imgEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_UpdateCheck)).EndInit();
            this.leftPanl.ResumeLayout(false);
            this.leftPanl.PerformLayout();
            this.rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolTip toolTip1;
        private DalvaTec.UpdateService.ClientUpdateService clientUpdateService1;
        private System.Windows.Forms.Panel leftPanl;
        private System.Windows.Forms.Button btn1;
        private System.Windows.Forms.Button btnBaseInf;
        private System.Windows.Forms.Button btnTrademark;
        private System.Windows.Forms.Button btnPatten;
        private System.Windows.Forms.Panel rightPanel;
        private DalvaTec.UI.PatentFormControl patentFormControl;
        private System.Windows.Forms.Button btnSpec;
        private System.Windows.Forms.PictureBox imgEmail;
        private System.Windows.Forms.PictureBox imgHelp;
        private DalvaTec.UI.TrademarkFormControl trademarkFormControl;
        private DalvaTec.UI.ConvertPanel convertPanel;
        private DalvaTec.UI.SpecFormControl specFormControl;
        private DalvaTec.UI.BaseInformationControl baseInformationControl;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox imgDown;
        private System.Windows.Forms.PictureBox btn_UpdateCheck;
    }
}
