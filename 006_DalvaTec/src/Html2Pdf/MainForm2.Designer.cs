namespace DalvaTec.Html2Pdf
{
    partial class MainForm2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
            this.imgUp = new System.Windows.Forms.PictureBox();
            this.cbAutoMapping = new System.Windows.Forms.CheckBox();
            this.chkWithBaseInf = new System.Windows.Forms.CheckBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnOpenFolder = new System.Windows.Forms.Button();
            this.btnOpenOO = new System.Windows.Forms.Button();
            this.btnOpenMSO = new System.Windows.Forms.Button();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.imgFileChooser = new System.Windows.Forms.PictureBox();
            this.btnFileConvert = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imgEmail = new System.Windows.Forms.PictureBox();
            this.imgHelp = new System.Windows.Forms.PictureBox();
            this.btn_UpdateCheck = new System.Windows.Forms.PictureBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.imgUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgFileChooser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_UpdateCheck)).BeginInit();
            this.SuspendLayout();
            // 
            // imgUp
            // 
            this.imgUp.BackColor = System.Drawing.Color.Transparent;
            this.imgUp.Image = ((System.Drawing.Image)(resources.GetObject("imgUp.Image")));
            this.imgUp.Location = new System.Drawing.Point(608, 2);
            this.imgUp.Name = "imgUp";
            this.imgUp.Size = new System.Drawing.Size(32, 32);
            this.imgUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgUp.TabIndex = 43;
            this.imgUp.TabStop = false;
            this.toolTip1.SetToolTip(this.imgUp, "切換至選單版");
            this.imgUp.Click += new System.EventHandler(this.imgUp_Click);
            // 
            // cbAutoMapping
            // 
            this.cbAutoMapping.AutoSize = true;
            this.cbAutoMapping.BackColor = System.Drawing.Color.Transparent;
            this.cbAutoMapping.Checked = true;
            this.cbAutoMapping.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoMapping.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cbAutoMapping.Location = new System.Drawing.Point(123, 17);
            this.cbAutoMapping.Name = "cbAutoMapping";
            this.cbAutoMapping.Size = new System.Drawing.Size(156, 24);
            this.cbAutoMapping.TabIndex = 42;
            this.cbAutoMapping.Text = "自動辨識表單種類";
            this.cbAutoMapping.UseVisualStyleBackColor = false;
            this.cbAutoMapping.Visible = false;
            // 
            // chkWithBaseInf
            // 
            this.chkWithBaseInf.AutoSize = true;
            this.chkWithBaseInf.BackColor = System.Drawing.Color.Transparent;
            this.chkWithBaseInf.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chkWithBaseInf.Location = new System.Drawing.Point(11, 17);
            this.chkWithBaseInf.Name = "chkWithBaseInf";
            this.chkWithBaseInf.Size = new System.Drawing.Size(92, 24);
            this.chkWithBaseInf.TabIndex = 41;
            this.chkWithBaseInf.Text = "合併轉檔";
            this.chkWithBaseInf.UseVisualStyleBackColor = false;
            this.chkWithBaseInf.Visible = false;
            // 
            // btnClear
            // 
            this.btnClear.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnClear.Image = global::DalvaTec.Properties.Resources.Delete_icon;
            this.btnClear.Location = new System.Drawing.Point(523, 56);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(92, 30);
            this.btnClear.TabIndex = 40;
            this.btnClear.Text = "清除路徑";
            this.btnClear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnOpenFolder
            // 
            this.btnOpenFolder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnOpenFolder.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOpenFolder.Image = global::DalvaTec.Properties.Resources.Folder_Open;
            this.btnOpenFolder.Location = new System.Drawing.Point(11, 120);
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.Size = new System.Drawing.Size(141, 49);
            this.btnOpenFolder.TabIndex = 39;
            this.btnOpenFolder.Text = "開啟所在資料夾";
            this.btnOpenFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpenFolder.UseVisualStyleBackColor = true;
            this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
            // 
            // btnOpenOO
            // 
            this.btnOpenOO.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOpenOO.Image = global::DalvaTec.Properties.Resources.openOffice;
            this.btnOpenOO.Location = new System.Drawing.Point(324, 120);
            this.btnOpenOO.Name = "btnOpenOO";
            this.btnOpenOO.Size = new System.Drawing.Size(145, 49);
            this.btnOpenOO.TabIndex = 38;
            this.btnOpenOO.Text = "編輯HTML檔案\r\n(Open Office)";
            this.btnOpenOO.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpenOO.UseVisualStyleBackColor = true;
            this.btnOpenOO.Click += new System.EventHandler(this.btnOpenOO_Click);
            // 
            // btnOpenMSO
            // 
            this.btnOpenMSO.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOpenMSO.Image = global::DalvaTec.Properties.Resources.Word;
            this.btnOpenMSO.Location = new System.Drawing.Point(158, 120);
            this.btnOpenMSO.Name = "btnOpenMSO";
            this.btnOpenMSO.Size = new System.Drawing.Size(160, 49);
            this.btnOpenMSO.TabIndex = 37;
            this.btnOpenMSO.Text = "編輯HTML檔案(Microsoft Office)";
            this.btnOpenMSO.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpenMSO.UseVisualStyleBackColor = true;
            this.btnOpenMSO.Click += new System.EventHandler(this.btnOpenMSO_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(103, 60);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(366, 22);
            this.txtFilePath.TabIndex = 33;
            this.txtFilePath.Click += new System.EventHandler(this.imgFilechooser_Click);
            this.txtFilePath.MouseEnter += new System.EventHandler(this.imgFilechooser_MouseEnter);
            this.txtFilePath.MouseLeave += new System.EventHandler(this.imgFilechooser_MouseLeave);
            // 
            // imgFileChooser
            // 
            this.imgFileChooser.BackColor = System.Drawing.Color.Transparent;
            this.imgFileChooser.BackgroundImage = global::DalvaTec.Properties.Resources.folder;
            this.imgFileChooser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.imgFileChooser.Location = new System.Drawing.Point(475, 56);
            this.imgFileChooser.Name = "imgFileChooser";
            this.imgFileChooser.Size = new System.Drawing.Size(37, 29);
            this.imgFileChooser.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgFileChooser.TabIndex = 36;
            this.imgFileChooser.TabStop = false;
            this.imgFileChooser.Click += new System.EventHandler(this.imgFilechooser_Click);
            this.imgFileChooser.MouseEnter += new System.EventHandler(this.imgFilechooser_MouseEnter);
            this.imgFileChooser.MouseLeave += new System.EventHandler(this.imgFilechooser_MouseLeave);
            // 
            // btnFileConvert
            // 
            this.btnFileConvert.Font = new System.Drawing.Font("微軟正黑體", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnFileConvert.Image = global::DalvaTec.Properties.Resources.right;
            this.btnFileConvert.Location = new System.Drawing.Point(475, 100);
            this.btnFileConvert.Name = "btnFileConvert";
            this.btnFileConvert.Size = new System.Drawing.Size(140, 95);
            this.btnFileConvert.TabIndex = 34;
            this.btnFileConvert.Text = "執行轉檔";
            this.btnFileConvert.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnFileConvert.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnFileConvert.UseVisualStyleBackColor = true;
            this.btnFileConvert.Click += new System.EventHandler(this.btnFileConvert_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label3.Location = new System.Drawing.Point(7, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 20);
            this.label3.TabIndex = 35;
            this.label3.Text = "HTML檔案：";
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
            this.imgEmail.Location = new System.Drawing.Point(52, 186);
            this.imgEmail.Name = "imgEmail";
            this.imgEmail.Size = new System.Drawing.Size(32, 32);
            this.imgEmail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgEmail.TabIndex = 45;
            this.imgEmail.TabStop = false;
            this.toolTip1.SetToolTip(this.imgEmail, "客服信箱");
            this.imgEmail.Click += new System.EventHandler(this.imgEmail_Click);
            this.imgEmail.MouseEnter += new System.EventHandler(this.imgFilechooser_MouseEnter);
            this.imgEmail.MouseLeave += new System.EventHandler(this.imgFilechooser_MouseLeave);
            // 
            // imgHelp
            // 
            this.imgHelp.BackColor = System.Drawing.Color.Transparent;
            this.imgHelp.Image = global::DalvaTec.Properties.Resources.Help1;
            this.imgHelp.Location = new System.Drawing.Point(2, 186);
            this.imgHelp.Name = "imgHelp";
            this.imgHelp.Size = new System.Drawing.Size(32, 32);
            this.imgHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgHelp.TabIndex = 44;
            this.imgHelp.TabStop = false;
            this.toolTip1.SetToolTip(this.imgHelp, "說明");
            this.imgHelp.Click += new System.EventHandler(this.imgHelp_Click);
            this.imgHelp.MouseEnter += new System.EventHandler(this.imgFilechooser_MouseEnter);
            this.imgHelp.MouseLeave += new System.EventHandler(this.imgFilechooser_MouseLeave);
            // 
            // btn_UpdateCheck
            // 
            this.btn_UpdateCheck.BackColor = System.Drawing.Color.Transparent;
            this.btn_UpdateCheck.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_UpdateCheck.Image = global::DalvaTec.Properties.Resources.UpdateCheck1;
            this.btn_UpdateCheck.Location = new System.Drawing.Point(103, 186);
            this.btn_UpdateCheck.Name = "btn_UpdateCheck";
            this.btn_UpdateCheck.Size = new System.Drawing.Size(32, 32);
            this.btn_UpdateCheck.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btn_UpdateCheck.TabIndex = 46;
            this.btn_UpdateCheck.TabStop = false;
            this.toolTip1.SetToolTip(this.btn_UpdateCheck, "目前更新狀態");
            this.btn_UpdateCheck.Click += new System.EventHandler(this.btn_UpdateCheck_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "網頁檔(*.htm;*.html)|*.htm;*.html";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // MainForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::DalvaTec.Properties.Resources.nbg3;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(644, 221);
            this.Controls.Add(this.btn_UpdateCheck);
            this.Controls.Add(this.imgEmail);
            this.Controls.Add(this.imgHelp);
            this.Controls.Add(this.imgUp);
            this.Controls.Add(this.cbAutoMapping);
            this.Controls.Add(this.chkWithBaseInf);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnOpenFolder);
            this.Controls.Add(this.btnOpenOO);
            this.Controls.Add(this.btnOpenMSO);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.imgFileChooser);
            this.Controls.Add(this.btnFileConvert);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Html轉檔工具";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm2_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.imgUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgFileChooser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_UpdateCheck)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PictureBox imgUp;
        private System.Windows.Forms.CheckBox cbAutoMapping;
        private System.Windows.Forms.CheckBox chkWithBaseInf;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnOpenFolder;
        private System.Windows.Forms.Button btnOpenOO;
        private System.Windows.Forms.Button btnOpenMSO;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.PictureBox imgFileChooser;
        private System.Windows.Forms.Button btnFileConvert;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox imgEmail;
        private System.Windows.Forms.PictureBox imgHelp;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.PictureBox btn_UpdateCheck;
    }
}
