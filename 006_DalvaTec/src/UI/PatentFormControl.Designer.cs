namespace DalvaTec.UI
{
    partial class PatentFormControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.mainPanel = new System.Windows.Forms.Panel();
            this.PatentToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.FormChoosePanel1 = new System.Windows.Forms.Panel();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.FormChoosePanel2 = new System.Windows.Forms.Panel();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.FormChoosePanel3 = new System.Windows.Forms.Panel();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.mainPanel.SuspendLayout();
            this.PatentToolStrip.SuspendLayout();
            this.FormChoosePanel1.SuspendLayout();
            this.FormChoosePanel2.SuspendLayout();
            this.FormChoosePanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.PatentToolStrip);
            this.mainPanel.Controls.Add(this.FormChoosePanel1);
            this.mainPanel.Controls.Add(this.FormChoosePanel2);
            this.mainPanel.Controls.Add(this.FormChoosePanel3);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(698, 497);
            this.mainPanel.TabIndex = 1;
            // 
            // PatentToolStrip
            // 
            this.PatentToolStrip.AutoSize = false;
            this.PatentToolStrip.BackgroundImage = global::DalvaTec.Properties.Resources.ToolBarBackGroundImage;
            this.PatentToolStrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PatentToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.PatentToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3});
            this.PatentToolStrip.Location = new System.Drawing.Point(0, 0);
            this.PatentToolStrip.Name = "PatentToolStrip";
            this.PatentToolStrip.Size = new System.Drawing.Size(698, 69);
            this.PatentToolStrip.TabIndex = 0;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoSize = false;
            this.toolStripButton1.BackgroundImage = global::DalvaTec.Properties.Resources.ToolBarkSelectBg;
            this.toolStripButton1.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold);
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(160, 64);
            this.toolStripButton1.Text = "發明 / 新型 / 設計";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.AutoSize = false;
            this.toolStripButton2.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold);
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(150, 64);
            this.toolStripButton2.Text = "修正 / 誤譯訂正";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoSize = false;
            this.toolStripButton3.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold);
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(110, 64);
            this.toolStripButton3.Text = "簡式申請書";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // FormChoosePanel1
            // 
            this.FormChoosePanel1.BackColor = System.Drawing.Color.Transparent;
            this.FormChoosePanel1.BackgroundImage = global::DalvaTec.Properties.Resources.nbg2;
            this.FormChoosePanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.FormChoosePanel1.Controls.Add(this.radioButton1);
            this.FormChoosePanel1.Controls.Add(this.radioButton2);
            this.FormChoosePanel1.Controls.Add(this.radioButton3);
            this.FormChoosePanel1.Controls.Add(this.radioButton4);
            this.FormChoosePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormChoosePanel1.Location = new System.Drawing.Point(0, 0);
            this.FormChoosePanel1.Name = "FormChoosePanel1";
            this.FormChoosePanel1.Size = new System.Drawing.Size(698, 497);
            this.FormChoosePanel1.TabIndex = 0;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton1.Location = new System.Drawing.Point(30, 30);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "發明專利申請書";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton2.Location = new System.Drawing.Point(30, 75);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "新型專利申請書";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton3.Location = new System.Drawing.Point(30, 120);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.TabIndex = 2;
            this.radioButton3.Text = "設計專利申請書";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton4.Location = new System.Drawing.Point(30, 165);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.TabIndex = 3;
            this.radioButton4.Text = "衍生設計專利申請書";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // FormChoosePanel2
            // 
            this.FormChoosePanel2.BackColor = System.Drawing.Color.Transparent;
            this.FormChoosePanel2.BackgroundImage = global::DalvaTec.Properties.Resources.nbg2;
            this.FormChoosePanel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.FormChoosePanel2.Controls.Add(this.radioButton5);
            this.FormChoosePanel2.Controls.Add(this.radioButton6);
            this.FormChoosePanel2.Controls.Add(this.radioButton7);
            this.FormChoosePanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormChoosePanel2.Location = new System.Drawing.Point(0, 0);
            this.FormChoosePanel2.Name = "FormChoosePanel2";
            this.FormChoosePanel2.Size = new System.Drawing.Size(698, 497);
            this.FormChoosePanel2.TabIndex = 0;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Checked = true;
            this.radioButton5.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton5.Location = new System.Drawing.Point(30, 30);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.TabIndex = 0;
            this.radioButton5.TabStop = true;
            this.radioButton5.Text = "專利修正申請書";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton6.Location = new System.Drawing.Point(30, 75);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.TabIndex = 1;
            this.radioButton6.Text = "專利誤譯訂正申請書";
            this.radioButton6.UseVisualStyleBackColor = true;
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton7.Location = new System.Drawing.Point(30, 120);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.TabIndex = 2;
            this.radioButton7.Text = "發明專利PPH修正申請書";
            this.radioButton7.UseVisualStyleBackColor = true;
            // 
            // FormChoosePanel3
            // 
            this.FormChoosePanel3.BackColor = System.Drawing.Color.Transparent;
            this.FormChoosePanel3.BackgroundImage = global::DalvaTec.Properties.Resources.nbg2;
            this.FormChoosePanel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.FormChoosePanel3.Controls.Add(this.radioButton8);
            this.FormChoosePanel3.Controls.Add(this.radioButton9);
            this.FormChoosePanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormChoosePanel3.Location = new System.Drawing.Point(0, 0);
            this.FormChoosePanel3.Name = "FormChoosePanel3";
            this.FormChoosePanel3.Size = new System.Drawing.Size(698, 497);
            this.FormChoosePanel3.TabIndex = 0;
            // 
            // radioButton8
            // 
            this.radioButton8.AutoSize = true;
            this.radioButton8.Checked = true;
            this.radioButton8.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton8.Location = new System.Drawing.Point(30, 30);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.TabIndex = 0;
            this.radioButton8.TabStop = true;
            this.radioButton8.Text = "專簡A";
            this.radioButton8.UseVisualStyleBackColor = true;
            // 
            // radioButton9
            // 
            this.radioButton9.AutoSize = true;
            this.radioButton9.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton9.Location = new System.Drawing.Point(30, 75);
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.TabIndex = 1;
            this.radioButton9.Text = "專簡B";
            this.radioButton9.UseVisualStyleBackColor = true;
            // 
            // PatentFormControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Name = "PatentFormControl";
            this.Size = new System.Drawing.Size(698, 497);
            this.mainPanel.ResumeLayout(false);
            this.PatentToolStrip.ResumeLayout(false);
            this.PatentToolStrip.PerformLayout();
            this.FormChoosePanel1.ResumeLayout(false);
            this.FormChoosePanel1.PerformLayout();
            this.FormChoosePanel2.ResumeLayout(false);
            this.FormChoosePanel2.PerformLayout();
            this.FormChoosePanel3.ResumeLayout(false);
            this.FormChoosePanel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.ToolStrip PatentToolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.Panel FormChoosePanel1;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.Panel FormChoosePanel2;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.RadioButton radioButton7;
        private System.Windows.Forms.Panel FormChoosePanel3;
        private System.Windows.Forms.RadioButton radioButton8;
        private System.Windows.Forms.RadioButton radioButton9;
    }
}
