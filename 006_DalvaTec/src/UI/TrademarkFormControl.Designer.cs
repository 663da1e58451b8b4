namespace DalvaTec.UI
{
    partial class TrademarkFormControl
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
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.FormChoosePanel5 = new System.Windows.Forms.Panel();
            this.radioButton18 = new System.Windows.Forms.RadioButton();
            this.radioButton27 = new System.Windows.Forms.RadioButton();
            this.radioButton14 = new System.Windows.Forms.RadioButton();
            this.FormChoosePanel4 = new System.Windows.Forms.Panel();
            this.radioButton16 = new System.Windows.Forms.RadioButton();
            this.radioButton26 = new System.Windows.Forms.RadioButton();
            this.radioButton25 = new System.Windows.Forms.RadioButton();
            this.radioButton17 = new System.Windows.Forms.RadioButton();
            this.radioButton15 = new System.Windows.Forms.RadioButton();
            this.radioButton13 = new System.Windows.Forms.RadioButton();
            this.radioButton12 = new System.Windows.Forms.RadioButton();
            this.radioButton11 = new System.Windows.Forms.RadioButton();
            this.FormChoosePanel6 = new System.Windows.Forms.Panel();
            this.radioButton21 = new System.Windows.Forms.RadioButton();
            this.radioButton20 = new System.Windows.Forms.RadioButton();
            this.radioButton19 = new System.Windows.Forms.RadioButton();
            this.FormChoosePanel1 = new System.Windows.Forms.Panel();
            this.radioButton23 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton30 = new System.Windows.Forms.RadioButton();
            this.radioButton31 = new System.Windows.Forms.RadioButton();
            this.radioButton32 = new System.Windows.Forms.RadioButton();
            this.radioButton33 = new System.Windows.Forms.RadioButton();
            this.radioButton29 = new System.Windows.Forms.RadioButton();
            this.radioBtn_P0108 = new System.Windows.Forms.RadioButton();
            this.radioBtn_P0102 = new System.Windows.Forms.RadioButton();
            this.radioBtn_P0101 = new System.Windows.Forms.RadioButton();
            this.FormChoosePanel3 = new System.Windows.Forms.Panel();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.radioButton10 = new System.Windows.Forms.RadioButton();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.FormChoosePanel2 = new System.Windows.Forms.Panel();
            this.radioButton28 = new System.Windows.Forms.RadioButton();
            this.radioButton24 = new System.Windows.Forms.RadioButton();
            this.radioButton22 = new System.Windows.Forms.RadioButton();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton34 = new System.Windows.Forms.RadioButton();
            this.radioButton35 = new System.Windows.Forms.RadioButton();
            this.mainPanel.SuspendLayout();
            this.PatentToolStrip.SuspendLayout();
            this.FormChoosePanel5.SuspendLayout();
            this.FormChoosePanel4.SuspendLayout();
            this.FormChoosePanel6.SuspendLayout();
            this.FormChoosePanel1.SuspendLayout();
            this.FormChoosePanel3.SuspendLayout();
            this.FormChoosePanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.PatentToolStrip);
            this.mainPanel.Controls.Add(this.FormChoosePanel6);
            this.mainPanel.Controls.Add(this.FormChoosePanel1);
            this.mainPanel.Controls.Add(this.FormChoosePanel3);
            this.mainPanel.Controls.Add(this.FormChoosePanel2);
            this.mainPanel.Controls.Add(this.FormChoosePanel5);
            this.mainPanel.Controls.Add(this.FormChoosePanel4);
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
            this.toolStripSeparator1,
            this.toolStripButton2,
            this.toolStripSeparator2,
            this.toolStripButton3,
            this.toolStripSeparator3,
            this.toolStripButton4,
            this.toolStripSeparator4,
            this.toolStripButton5,
            this.toolStripSeparator5,
            this.toolStripButton6,
            this.toolStripSeparator6});
            this.PatentToolStrip.Location = new System.Drawing.Point(0, 0);
            this.PatentToolStrip.Name = "PatentToolStrip";
            this.PatentToolStrip.Size = new System.Drawing.Size(698, 69);
            this.PatentToolStrip.TabIndex = 0;
            this.PatentToolStrip.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoSize = false;
            this.toolStripButton1.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold);
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(120, 64);
            this.toolStripButton1.Text = "商標 / 團體商標";
            this.toolStripButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 69);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.AutoSize = false;
            this.toolStripButton2.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold);
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(120, 64);
            this.toolStripButton2.Text = "證明 / 團體標章";
            this.toolStripButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 69);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoSize = false;
            this.toolStripButton3.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold);
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(40, 64);
            this.toolStripButton3.Text = "爭議";
            this.toolStripButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 69);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.AutoSize = false;
            this.toolStripButton4.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold);
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(225, 64);
            this.toolStripButton4.Text = "授權/延展/註冊變更/減縮/移轉";
            this.toolStripButton4.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton4.ToolTipText = "授權/延展/註冊變更/減縮/移轉";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 69);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.AutoSize = false;
            this.toolStripButton5.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold);
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(85, 64);
            this.toolStripButton5.Text = "變更 / 分割";
            this.toolStripButton5.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.toolStripButton5.ToolTipText = "變更 / 分割";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 69);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.AutoSize = false;
            this.toolStripButton6.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold);
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(40, 64);
            this.toolStripButton6.Text = "其它";
            this.toolStripButton6.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton6.ToolTipText = "其它案件";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 69);
            // 
            // FormChoosePanel5
            // 
            this.FormChoosePanel5.BackColor = System.Drawing.Color.Transparent;
            this.FormChoosePanel5.BackgroundImage = global::DalvaTec.Properties.Resources.nbg2;
            this.FormChoosePanel5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.FormChoosePanel5.Controls.Add(this.radioButton34);
            this.FormChoosePanel5.Controls.Add(this.radioButton18);
            this.FormChoosePanel5.Controls.Add(this.radioButton27);
            this.FormChoosePanel5.Controls.Add(this.radioButton14);
            this.FormChoosePanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormChoosePanel5.Location = new System.Drawing.Point(0, 0);
            this.FormChoosePanel5.Name = "FormChoosePanel5";
            this.FormChoosePanel5.Padding = new System.Windows.Forms.Padding(45, 45, 0, 0);
            this.FormChoosePanel5.Size = new System.Drawing.Size(698, 497);
            this.FormChoosePanel5.TabIndex = 0;
            // 
            // radioButton18
            // 
            this.radioButton18.AutoSize = true;
            this.radioButton18.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton18.Location = new System.Drawing.Point(30, 120);
            this.radioButton18.Name = "radioButton18";
            this.radioButton18.Size = new System.Drawing.Size(219, 24);
            this.radioButton18.TabIndex = 17;
            this.radioButton18.Text = "註冊申請案補送文件申請書";
            this.radioButton18.UseVisualStyleBackColor = true;
            // 
            // radioButton27
            // 
            this.radioButton27.AutoSize = true;
            this.radioButton27.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton27.Location = new System.Drawing.Point(30, 75);
            this.radioButton27.Name = "radioButton27";
            this.radioButton27.Size = new System.Drawing.Size(187, 24);
            this.radioButton27.TabIndex = 16;
            this.radioButton27.Text = "註冊申請案分割申請書";
            this.radioButton27.UseVisualStyleBackColor = true;
            // 
            // radioButton14
            // 
            this.radioButton14.AutoSize = true;
            this.radioButton14.Checked = true;
            this.radioButton14.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton14.Location = new System.Drawing.Point(30, 30);
            this.radioButton14.Name = "radioButton14";
            this.radioButton14.Size = new System.Drawing.Size(155, 24);
            this.radioButton14.TabIndex = 15;
            this.radioButton14.TabStop = true;
            this.radioButton14.Text = "註冊前變更申請書";
            this.radioButton14.UseVisualStyleBackColor = true;
            // 
            // FormChoosePanel4
            // 
            this.FormChoosePanel4.BackColor = System.Drawing.Color.Transparent;
            this.FormChoosePanel4.BackgroundImage = global::DalvaTec.Properties.Resources.nbg2;
            this.FormChoosePanel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.FormChoosePanel4.Controls.Add(this.radioButton16);
            this.FormChoosePanel4.Controls.Add(this.radioButton26);
            this.FormChoosePanel4.Controls.Add(this.radioButton25);
            this.FormChoosePanel4.Controls.Add(this.radioButton17);
            this.FormChoosePanel4.Controls.Add(this.radioButton15);
            this.FormChoosePanel4.Controls.Add(this.radioButton13);
            this.FormChoosePanel4.Controls.Add(this.radioButton12);
            this.FormChoosePanel4.Controls.Add(this.radioButton11);
            this.FormChoosePanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormChoosePanel4.Location = new System.Drawing.Point(0, 0);
            this.FormChoosePanel4.Name = "FormChoosePanel4";
            this.FormChoosePanel4.Size = new System.Drawing.Size(698, 497);
            this.FormChoosePanel4.TabIndex = 0;
            // 
            // radioButton16
            // 
            this.radioButton16.AutoSize = true;
            this.radioButton16.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton16.Location = new System.Drawing.Point(247, 165);
            this.radioButton16.Name = "radioButton16";
            this.radioButton16.Size = new System.Drawing.Size(139, 24);
            this.radioButton16.TabIndex = 22;
            this.radioButton16.Text = "移轉登記申請書";
            this.radioButton16.UseVisualStyleBackColor = true;
            // 
            // radioButton26
            // 
            this.radioButton26.AutoSize = true;
            this.radioButton26.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton26.Location = new System.Drawing.Point(247, 75);
            this.radioButton26.Name = "radioButton26";
            this.radioButton26.Size = new System.Drawing.Size(139, 24);
            this.radioButton26.TabIndex = 22;
            this.radioButton26.Text = "註冊變更申請書";
            this.radioButton26.UseVisualStyleBackColor = true;
            // 
            // radioButton25
            // 
            this.radioButton25.AutoSize = true;
            this.radioButton25.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton25.Location = new System.Drawing.Point(247, 30);
            this.radioButton25.Name = "radioButton25";
            this.radioButton25.Size = new System.Drawing.Size(139, 24);
            this.radioButton25.TabIndex = 21;
            this.radioButton25.Text = "延展註冊申請書";
            this.radioButton25.UseVisualStyleBackColor = true;
            // 
            // radioButton17
            // 
            this.radioButton17.AutoSize = true;
            this.radioButton17.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton17.Location = new System.Drawing.Point(247, 120);
            this.radioButton17.Name = "radioButton17";
            this.radioButton17.Size = new System.Drawing.Size(267, 24);
            this.radioButton17.TabIndex = 20;
            this.radioButton17.Text = "註冊指定使用商品服務減縮申請書";
            this.radioButton17.UseVisualStyleBackColor = true;
            // 
            // radioButton15
            // 
            this.radioButton15.AutoSize = true;
            this.radioButton15.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton15.Location = new System.Drawing.Point(30, 165);
            this.radioButton15.Name = "radioButton15";
            this.radioButton15.Size = new System.Drawing.Size(187, 24);
            this.radioButton15.TabIndex = 11;
            this.radioButton15.Text = "廢止再授權登記申請書";
            this.radioButton15.UseVisualStyleBackColor = true;
            // 
            // radioButton13
            // 
            this.radioButton13.AutoSize = true;
            this.radioButton13.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton13.Location = new System.Drawing.Point(30, 120);
            this.radioButton13.Name = "radioButton13";
            this.radioButton13.Size = new System.Drawing.Size(171, 24);
            this.radioButton13.TabIndex = 10;
            this.radioButton13.Text = "廢止授權登記申請書";
            this.radioButton13.UseVisualStyleBackColor = true;
            // 
            // radioButton12
            // 
            this.radioButton12.AutoSize = true;
            this.radioButton12.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton12.Location = new System.Drawing.Point(30, 75);
            this.radioButton12.Name = "radioButton12";
            this.radioButton12.Size = new System.Drawing.Size(155, 24);
            this.radioButton12.TabIndex = 9;
            this.radioButton12.Text = "再授權登記申請書";
            this.radioButton12.UseVisualStyleBackColor = true;
            // 
            // radioButton11
            // 
            this.radioButton11.AutoSize = true;
            this.radioButton11.Checked = true;
            this.radioButton11.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton11.Location = new System.Drawing.Point(30, 30);
            this.radioButton11.Name = "radioButton11";
            this.radioButton11.Size = new System.Drawing.Size(139, 24);
            this.radioButton11.TabIndex = 8;
            this.radioButton11.TabStop = true;
            this.radioButton11.Text = "授權登記申請書";
            this.radioButton11.UseVisualStyleBackColor = true;
            // 
            // FormChoosePanel6
            // 
            this.FormChoosePanel6.BackColor = System.Drawing.Color.Transparent;
            this.FormChoosePanel6.BackgroundImage = global::DalvaTec.Properties.Resources.nbg2;
            this.FormChoosePanel6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.FormChoosePanel6.Controls.Add(this.radioButton35);
            this.FormChoosePanel6.Controls.Add(this.radioButton21);
            this.FormChoosePanel6.Controls.Add(this.radioButton20);
            this.FormChoosePanel6.Controls.Add(this.radioButton19);
            this.FormChoosePanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormChoosePanel6.Location = new System.Drawing.Point(0, 0);
            this.FormChoosePanel6.Name = "FormChoosePanel6";
            this.FormChoosePanel6.Size = new System.Drawing.Size(698, 497);
            this.FormChoosePanel6.TabIndex = 12;
            // 
            // radioButton21
            // 
            this.radioButton21.AutoSize = true;
            this.radioButton21.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton21.Location = new System.Drawing.Point(30, 120);
            this.radioButton21.Name = "radioButton21";
            this.radioButton21.Size = new System.Drawing.Size(239, 24);
            this.radioButton21.TabIndex = 20;
            this.radioButton21.Text = "商標後續來文通用表單(商簡B)";
            this.radioButton21.UseVisualStyleBackColor = true;
            // 
            // radioButton20
            // 
            this.radioButton20.AutoSize = true;
            this.radioButton20.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton20.Location = new System.Drawing.Point(30, 75);
            this.radioButton20.Name = "radioButton20";
            this.radioButton20.Size = new System.Drawing.Size(240, 24);
            this.radioButton20.TabIndex = 19;
            this.radioButton20.Text = "商標後續來文通用表單(商簡A)";
            this.radioButton20.UseVisualStyleBackColor = true;
            // 
            // radioButton19
            // 
            this.radioButton19.AutoSize = true;
            this.radioButton19.Checked = true;
            this.radioButton19.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton19.Location = new System.Drawing.Point(30, 30);
            this.radioButton19.Name = "radioButton19";
            this.radioButton19.Size = new System.Drawing.Size(219, 24);
            this.radioButton19.TabIndex = 17;
            this.radioButton19.TabStop = true;
            this.radioButton19.Text = "註冊申請案自請撤回申請書";
            this.radioButton19.UseVisualStyleBackColor = true;
            // 
            // FormChoosePanel1
            // 
            this.FormChoosePanel1.BackColor = System.Drawing.Color.Transparent;
            this.FormChoosePanel1.BackgroundImage = global::DalvaTec.Properties.Resources.nbg2;
            this.FormChoosePanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.FormChoosePanel1.Controls.Add(this.radioButton23);
            this.FormChoosePanel1.Controls.Add(this.radioButton5);
            this.FormChoosePanel1.Controls.Add(this.radioButton4);
            this.FormChoosePanel1.Controls.Add(this.radioButton30);
            this.FormChoosePanel1.Controls.Add(this.radioButton31);
            this.FormChoosePanel1.Controls.Add(this.radioButton32);
            this.FormChoosePanel1.Controls.Add(this.radioButton33);
            this.FormChoosePanel1.Controls.Add(this.radioButton29);
            this.FormChoosePanel1.Controls.Add(this.radioBtn_P0108);
            this.FormChoosePanel1.Controls.Add(this.radioBtn_P0102);
            this.FormChoosePanel1.Controls.Add(this.radioBtn_P0101);
            this.FormChoosePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormChoosePanel1.Location = new System.Drawing.Point(0, 0);
            this.FormChoosePanel1.Name = "FormChoosePanel1";
            this.FormChoosePanel1.Size = new System.Drawing.Size(698, 497);
            this.FormChoosePanel1.TabIndex = 1;
            // 
            // radioButton23
            // 
            this.radioButton23.AutoSize = true;
            this.radioButton23.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton23.Location = new System.Drawing.Point(460, 30);
            this.radioButton23.Name = "radioButton23";
            this.radioButton23.Size = new System.Drawing.Size(187, 24);
            this.radioButton23.TabIndex = 15;
            this.radioButton23.Text = "全像圖商標註冊申請書";
            this.radioButton23.UseVisualStyleBackColor = true;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton5.Location = new System.Drawing.Point(460, 120);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(171, 24);
            this.radioButton5.TabIndex = 14;
            this.radioButton5.Text = "其他商標註冊申請書";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton4.Location = new System.Drawing.Point(460, 75);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(171, 24);
            this.radioButton4.TabIndex = 13;
            this.radioButton4.Text = "動態商標註冊申請書";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // radioButton30
            // 
            this.radioButton30.AutoSize = true;
            this.radioButton30.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton30.Location = new System.Drawing.Point(225, 165);
            this.radioButton30.Name = "radioButton30";
            this.radioButton30.Size = new System.Drawing.Size(203, 24);
            this.radioButton30.TabIndex = 10;
            this.radioButton30.Text = "聲音團體商標註冊申請書";
            this.radioButton30.UseVisualStyleBackColor = true;
            // 
            // radioButton31
            // 
            this.radioButton31.AutoSize = true;
            this.radioButton31.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton31.Location = new System.Drawing.Point(225, 120);
            this.radioButton31.Name = "radioButton31";
            this.radioButton31.Size = new System.Drawing.Size(203, 24);
            this.radioButton31.TabIndex = 9;
            this.radioButton31.Text = "立體團體商標註冊申請書";
            this.radioButton31.UseVisualStyleBackColor = true;
            // 
            // radioButton32
            // 
            this.radioButton32.AutoSize = true;
            this.radioButton32.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton32.Location = new System.Drawing.Point(225, 75);
            this.radioButton32.Name = "radioButton32";
            this.radioButton32.Size = new System.Drawing.Size(203, 24);
            this.radioButton32.TabIndex = 8;
            this.radioButton32.Text = "顏色團體商標註冊申請書";
            this.radioButton32.UseVisualStyleBackColor = true;
            // 
            // radioButton33
            // 
            this.radioButton33.AutoSize = true;
            this.radioButton33.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton33.Location = new System.Drawing.Point(225, 30);
            this.radioButton33.Name = "radioButton33";
            this.radioButton33.Size = new System.Drawing.Size(171, 24);
            this.radioButton33.TabIndex = 7;
            this.radioButton33.Text = "團體商標註冊申請書";
            this.radioButton33.UseVisualStyleBackColor = true;
            // 
            // radioButton29
            // 
            this.radioButton29.AutoSize = true;
            this.radioButton29.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton29.Location = new System.Drawing.Point(30, 165);
            this.radioButton29.Name = "radioButton29";
            this.radioButton29.Size = new System.Drawing.Size(171, 24);
            this.radioButton29.TabIndex = 6;
            this.radioButton29.Text = "聲音商標註冊申請書";
            this.radioButton29.UseVisualStyleBackColor = true;
            // 
            // radioBtn_P0108
            // 
            this.radioBtn_P0108.AutoSize = true;
            this.radioBtn_P0108.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioBtn_P0108.Location = new System.Drawing.Point(30, 120);
            this.radioBtn_P0108.Name = "radioBtn_P0108";
            this.radioBtn_P0108.Size = new System.Drawing.Size(171, 24);
            this.radioBtn_P0108.TabIndex = 5;
            this.radioBtn_P0108.Text = "立體商標註冊申請書";
            this.radioBtn_P0108.UseVisualStyleBackColor = true;
            // 
            // radioBtn_P0102
            // 
            this.radioBtn_P0102.AutoSize = true;
            this.radioBtn_P0102.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioBtn_P0102.Location = new System.Drawing.Point(30, 75);
            this.radioBtn_P0102.Name = "radioBtn_P0102";
            this.radioBtn_P0102.Size = new System.Drawing.Size(171, 24);
            this.radioBtn_P0102.TabIndex = 4;
            this.radioBtn_P0102.Text = "顏色商標註冊申請書";
            this.radioBtn_P0102.UseVisualStyleBackColor = true;
            // 
            // radioBtn_P0101
            // 
            this.radioBtn_P0101.AutoSize = true;
            this.radioBtn_P0101.Checked = true;
            this.radioBtn_P0101.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioBtn_P0101.Location = new System.Drawing.Point(30, 30);
            this.radioBtn_P0101.Name = "radioBtn_P0101";
            this.radioBtn_P0101.Size = new System.Drawing.Size(139, 24);
            this.radioBtn_P0101.TabIndex = 3;
            this.radioBtn_P0101.TabStop = true;
            this.radioBtn_P0101.Text = "商標註冊申請書";
            this.radioBtn_P0101.UseVisualStyleBackColor = true;
            this.radioBtn_P0101.CheckedChanged += new System.EventHandler(this.radioBtn_P0101_CheckedChanged);
            // 
            // FormChoosePanel3
            // 
            this.FormChoosePanel3.BackColor = System.Drawing.Color.Transparent;
            this.FormChoosePanel3.BackgroundImage = global::DalvaTec.Properties.Resources.nbg2;
            this.FormChoosePanel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.FormChoosePanel3.Controls.Add(this.radioButton6);
            this.FormChoosePanel3.Controls.Add(this.radioButton10);
            this.FormChoosePanel3.Controls.Add(this.radioButton9);
            this.FormChoosePanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormChoosePanel3.Location = new System.Drawing.Point(0, 0);
            this.FormChoosePanel3.Name = "FormChoosePanel3";
            this.FormChoosePanel3.Size = new System.Drawing.Size(698, 497);
            this.FormChoosePanel3.TabIndex = 0;
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton6.Location = new System.Drawing.Point(30, 120);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(107, 24);
            this.radioButton6.TabIndex = 9;
            this.radioButton6.Text = "廢止申請書";
            this.radioButton6.UseVisualStyleBackColor = true;
            // 
            // radioButton10
            // 
            this.radioButton10.AutoSize = true;
            this.radioButton10.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton10.Location = new System.Drawing.Point(30, 75);
            this.radioButton10.Name = "radioButton10";
            this.radioButton10.Size = new System.Drawing.Size(107, 24);
            this.radioButton10.TabIndex = 8;
            this.radioButton10.Text = "評定申請書";
            this.radioButton10.UseVisualStyleBackColor = false;
            // 
            // radioButton9
            // 
            this.radioButton9.AutoSize = true;
            this.radioButton9.Checked = true;
            this.radioButton9.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton9.Location = new System.Drawing.Point(30, 30);
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.Size = new System.Drawing.Size(107, 24);
            this.radioButton9.TabIndex = 7;
            this.radioButton9.TabStop = true;
            this.radioButton9.Text = "異議申請書";
            this.radioButton9.UseVisualStyleBackColor = true;
            // 
            // FormChoosePanel2
            // 
            this.FormChoosePanel2.BackColor = System.Drawing.Color.Transparent;
            this.FormChoosePanel2.BackgroundImage = global::DalvaTec.Properties.Resources.nbg2;
            this.FormChoosePanel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.FormChoosePanel2.Controls.Add(this.radioButton28);
            this.FormChoosePanel2.Controls.Add(this.radioButton24);
            this.FormChoosePanel2.Controls.Add(this.radioButton22);
            this.FormChoosePanel2.Controls.Add(this.radioButton8);
            this.FormChoosePanel2.Controls.Add(this.radioButton7);
            this.FormChoosePanel2.Controls.Add(this.radioButton1);
            this.FormChoosePanel2.Controls.Add(this.radioButton2);
            this.FormChoosePanel2.Controls.Add(this.radioButton3);
            this.FormChoosePanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormChoosePanel2.Location = new System.Drawing.Point(0, 0);
            this.FormChoosePanel2.Name = "FormChoosePanel2";
            this.FormChoosePanel2.Size = new System.Drawing.Size(698, 497);
            this.FormChoosePanel2.TabIndex = 0;
            // 
            // radioButton28
            // 
            this.radioButton28.AutoSize = true;
            this.radioButton28.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton28.Location = new System.Drawing.Point(30, 165);
            this.radioButton28.Name = "radioButton28";
            this.radioButton28.Size = new System.Drawing.Size(203, 24);
            this.radioButton28.TabIndex = 14;
            this.radioButton28.Text = "聲音證明標章註冊申請書";
            this.radioButton28.UseVisualStyleBackColor = true;
            // 
            // radioButton24
            // 
            this.radioButton24.AutoSize = true;
            this.radioButton24.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton24.Location = new System.Drawing.Point(265, 75);
            this.radioButton24.Name = "radioButton24";
            this.radioButton24.Size = new System.Drawing.Size(203, 24);
            this.radioButton24.TabIndex = 13;
            this.radioButton24.Text = "顏色團體標章註冊申請書";
            this.radioButton24.UseVisualStyleBackColor = true;
            // 
            // radioButton22
            // 
            this.radioButton22.AutoSize = true;
            this.radioButton22.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton22.Location = new System.Drawing.Point(265, 165);
            this.radioButton22.Name = "radioButton22";
            this.radioButton22.Size = new System.Drawing.Size(203, 24);
            this.radioButton22.TabIndex = 11;
            this.radioButton22.Text = "聲音團體標章註冊申請書";
            this.radioButton22.UseVisualStyleBackColor = true;
            // 
            // radioButton8
            // 
            this.radioButton8.AutoSize = true;
            this.radioButton8.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton8.Location = new System.Drawing.Point(265, 120);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Size = new System.Drawing.Size(203, 24);
            this.radioButton8.TabIndex = 10;
            this.radioButton8.Text = "立體團體標章註冊申請書";
            this.radioButton8.UseVisualStyleBackColor = true;
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton7.Location = new System.Drawing.Point(30, 120);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(203, 24);
            this.radioButton7.TabIndex = 9;
            this.radioButton7.Text = "立體證明標章註冊申請書";
            this.radioButton7.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton1.Location = new System.Drawing.Point(265, 30);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(171, 24);
            this.radioButton1.TabIndex = 5;
            this.radioButton1.Text = "團體標章註冊申請書";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton2.Location = new System.Drawing.Point(30, 75);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(203, 24);
            this.radioButton2.TabIndex = 4;
            this.radioButton2.Text = "顏色證明標章註冊申請書";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Checked = true;
            this.radioButton3.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton3.Location = new System.Drawing.Point(30, 30);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(171, 24);
            this.radioButton3.TabIndex = 3;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "證明標章註冊申請書";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton34
            // 
            this.radioButton34.AutoSize = true;
            this.radioButton34.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton34.Location = new System.Drawing.Point(30, 165);
            this.radioButton34.Name = "radioButton34";
            this.radioButton34.Size = new System.Drawing.Size(251, 24);
            this.radioButton34.TabIndex = 18;
            this.radioButton34.Text = "商標註冊申請案加速審查申請書";
            this.radioButton34.UseVisualStyleBackColor = true;
            // 
            // radioButton35
            // 
            this.radioButton35.AutoSize = true;
            this.radioButton35.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.radioButton35.Location = new System.Drawing.Point(30, 165);
            this.radioButton35.Name = "radioButton35";
            this.radioButton35.Size = new System.Drawing.Size(395, 24);
            this.radioButton35.TabIndex = 21;
            this.radioButton35.Text = "代理人登錄及備查相關事項共用申請書";
            this.radioButton35.UseVisualStyleBackColor = true;
            // 
            // TrademarkFormControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Name = "TrademarkFormControl";
            this.Size = new System.Drawing.Size(698, 497);
            this.mainPanel.ResumeLayout(false);
            this.PatentToolStrip.ResumeLayout(false);
            this.PatentToolStrip.PerformLayout();
            this.FormChoosePanel5.ResumeLayout(false);
            this.FormChoosePanel5.PerformLayout();
            this.FormChoosePanel4.ResumeLayout(false);
            this.FormChoosePanel4.PerformLayout();
            this.FormChoosePanel6.ResumeLayout(false);
            this.FormChoosePanel6.PerformLayout();
            this.FormChoosePanel1.ResumeLayout(false);
            this.FormChoosePanel1.PerformLayout();
            this.FormChoosePanel3.ResumeLayout(false);
            this.FormChoosePanel3.PerformLayout();
            this.FormChoosePanel2.ResumeLayout(false);
            this.FormChoosePanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Panel FormChoosePanel6;
        private System.Windows.Forms.RadioButton radioButton19;
        private System.Windows.Forms.Panel FormChoosePanel5;
        private System.Windows.Forms.RadioButton radioButton27;
        private System.Windows.Forms.RadioButton radioButton14;
        private System.Windows.Forms.Panel FormChoosePanel4;
        private System.Windows.Forms.RadioButton radioButton15;
        private System.Windows.Forms.RadioButton radioButton13;
        private System.Windows.Forms.RadioButton radioButton12;
        private System.Windows.Forms.RadioButton radioButton11;
        private System.Windows.Forms.Panel FormChoosePanel3;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.RadioButton radioButton10;
        private System.Windows.Forms.RadioButton radioButton9;
        private System.Windows.Forms.Panel FormChoosePanel2;
        private System.Windows.Forms.RadioButton radioButton28;
        private System.Windows.Forms.RadioButton radioButton24;
        private System.Windows.Forms.RadioButton radioButton22;
        private System.Windows.Forms.RadioButton radioButton8;
        private System.Windows.Forms.RadioButton radioButton7;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.Panel FormChoosePanel1;
        private System.Windows.Forms.RadioButton radioButton23;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton30;
        private System.Windows.Forms.RadioButton radioButton31;
        private System.Windows.Forms.RadioButton radioButton32;
        private System.Windows.Forms.RadioButton radioButton33;
        private System.Windows.Forms.RadioButton radioButton29;
        private System.Windows.Forms.RadioButton radioBtn_P0108;
        private System.Windows.Forms.RadioButton radioBtn_P0102;
        private System.Windows.Forms.RadioButton radioBtn_P0101;
        private System.Windows.Forms.ToolStrip PatentToolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.RadioButton radioButton26;
        private System.Windows.Forms.RadioButton radioButton25;
        private System.Windows.Forms.RadioButton radioButton17;
        private System.Windows.Forms.RadioButton radioButton16;
        private System.Windows.Forms.RadioButton radioButton20;
        private System.Windows.Forms.RadioButton radioButton21;
        private System.Windows.Forms.RadioButton radioButton18;
        private System.Windows.Forms.RadioButton radioButton34;
        private System.Windows.Forms.RadioButton radioButton35;
    }
}
