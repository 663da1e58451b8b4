namespace DalvaTec.UI
{
    partial class BaseInformationControl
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
            this.FormChoosePanel1 = new System.Windows.Forms.Panel();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.mainPanel.SuspendLayout();
            this.PatentToolStrip.SuspendLayout();
            this.FormChoosePanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.PatentToolStrip);
            this.mainPanel.Controls.Add(this.FormChoosePanel1);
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
            this.toolStripButton1});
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
            this.toolStripButton1.Size = new System.Drawing.Size(90, 64);
            this.toolStripButton1.Text = "基本資料";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // FormChoosePanel1
            // 
            this.FormChoosePanel1.BackColor = System.Drawing.Color.Transparent;
            this.FormChoosePanel1.BackgroundImage = global::DalvaTec.Properties.Resources.nbg2;
            this.FormChoosePanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.FormChoosePanel1.Controls.Add(this.radioButton1);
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
            this.radioButton1.Text = "基本資料";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // BaseInformationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Name = "BaseInformationControl";
            this.Size = new System.Drawing.Size(698, 497);
            this.mainPanel.ResumeLayout(false);
            this.PatentToolStrip.ResumeLayout(false);
            this.PatentToolStrip.PerformLayout();
            this.FormChoosePanel1.ResumeLayout(false);
            this.FormChoosePanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.ToolStrip PatentToolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.Panel FormChoosePanel1;
        private System.Windows.Forms.RadioButton radioButton1;
    }
}
