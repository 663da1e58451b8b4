namespace DalvaTec.UI
{
    partial class SpecFormControl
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
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.FormChoosePanel3 = new System.Windows.Forms.Panel();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.radioButton10 = new System.Windows.Forms.RadioButton();
            this.radioButton11 = new System.Windows.Forms.RadioButton();
            this.radioButton12 = new System.Windows.Forms.RadioButton();
            this.radioButton13 = new System.Windows.Forms.RadioButton();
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
            this.toolStripButton1.Size = new System.Drawing.Size(60, 64);
            this.toolStripButton1.Text = "發明";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.AutoSize = false;
            this.toolStripButton2.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold);
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(60, 64);
            this.toolStripButton2.Text = "新型";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoSize = false;
            this.toolStripButton3.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold);
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(60, 64);
            this.toolStripButton3.Text = "設計";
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
            this.radioButton1.Text = "發明摘要";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton2.Location = new System.Drawing.Point(30, 75);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "發明說明書";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton3.Location = new System.Drawing.Point(30, 120);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.TabIndex = 2;
            this.radioButton3.Text = "發明申請專利範圍";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton4.Location = new System.Drawing.Point(30, 165);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.TabIndex = 3;
            this.radioButton4.Text = "發明圖式";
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
            this.FormChoosePanel2.Controls.Add(this.radioButton8);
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
            this.radioButton5.Text = "新型摘要";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton6.Location = new System.Drawing.Point(30, 75);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.TabIndex = 1;
            this.radioButton6.Text = "新型說明書";
            this.radioButton6.UseVisualStyleBackColor = true;
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton7.Location = new System.Drawing.Point(30, 120);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.TabIndex = 2;
            this.radioButton7.Text = "新型申請專利範圍";
            this.radioButton7.UseVisualStyleBackColor = true;
            // 
            // radioButton8
            // 
            this.radioButton8.AutoSize = true;
            this.radioButton8.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton8.Location = new System.Drawing.Point(30, 165);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.TabIndex = 3;
            this.radioButton8.Text = "新型圖式";
            this.radioButton8.UseVisualStyleBackColor = true;
            // 
            // FormChoosePanel3
            // 
            this.FormChoosePanel3.BackColor = System.Drawing.Color.Transparent;
            this.FormChoosePanel3.BackgroundImage = global::DalvaTec.Properties.Resources.nbg2;
            this.FormChoosePanel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.FormChoosePanel3.Controls.Add(this.radioButton9);
            this.FormChoosePanel3.Controls.Add(this.radioButton10);
            this.FormChoosePanel3.Controls.Add(this.radioButton11);
            this.FormChoosePanel3.Controls.Add(this.radioButton12);
            this.FormChoosePanel3.Controls.Add(this.radioButton13);
            this.FormChoosePanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormChoosePanel3.Location = new System.Drawing.Point(0, 0);
            this.FormChoosePanel3.Name = "FormChoosePanel3";
            this.FormChoosePanel3.Size = new System.Drawing.Size(698, 497);
            this.FormChoosePanel3.TabIndex = 0;
            // 
            // radioButton9
            // 
            this.radioButton9.AutoSize = true;
            this.radioButton9.Checked = true;
            this.radioButton9.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton9.Location = new System.Drawing.Point(30, 30);
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.TabIndex = 0;
            this.radioButton9.TabStop = true;
            this.radioButton9.Text = "設計說明書";
            this.radioButton9.UseVisualStyleBackColor = true;
            // 
            // radioButton10
            // 
            this.radioButton10.AutoSize = true;
            this.radioButton10.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton10.Location = new System.Drawing.Point(30, 75);
            this.radioButton10.Name = "radioButton10";
            this.radioButton10.TabIndex = 1;
            this.radioButton10.Text = "設計圖式";
            this.radioButton10.UseVisualStyleBackColor = true;
            // 
            // radioButton11
            // 
            this.radioButton11.AutoSize = true;
            this.radioButton11.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton11.Location = new System.Drawing.Point(30, 120);
            this.radioButton11.Name = "radioButton11";
            this.radioButton11.TabIndex = 2;
            this.radioButton11.Text = "衍生設計說明書";
            this.radioButton11.UseVisualStyleBackColor = true;
            // 
            // radioButton12
            // 
            this.radioButton12.AutoSize = true;
            this.radioButton12.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton12.Location = new System.Drawing.Point(30, 165);
            this.radioButton12.Name = "radioButton12";
            this.radioButton12.TabIndex = 3;
            this.radioButton12.Text = "衍生設計圖式";
            this.radioButton12.UseVisualStyleBackColor = true;
            // 
            // radioButton13
            // 
            this.radioButton13.AutoSize = true;
            this.radioButton13.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton13.Location = new System.Drawing.Point(30, 210);
            this.radioButton13.Name = "radioButton13";
            this.radioButton13.TabIndex = 4;
            this.radioButton13.Text = "設計說明書中文本";
            this.radioButton13.UseVisualStyleBackColor = true;
            // 
            // SpecFormControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Name = "SpecFormControl";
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
        private System.Windows.Forms.RadioButton radioButton8;
        private System.Windows.Forms.Panel FormChoosePanel3;
        private System.Windows.Forms.RadioButton radioButton9;
        private System.Windows.Forms.RadioButton radioButton10;
        private System.Windows.Forms.RadioButton radioButton11;
        private System.Windows.Forms.RadioButton radioButton12;
        private System.Windows.Forms.RadioButton radioButton13;
    }
}
