namespace DrawingsEditor {
    partial class FmDrawingsEditor {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBoxSelImg = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel4ImageList = new System.Windows.Forms.Panel();
            this.panel4ListSorter = new System.Windows.Forms.Panel();
            this.pictureBoxToBottom = new System.Windows.Forms.PictureBox();
            this.pictureBoxDownward = new System.Windows.Forms.PictureBox();
            this.pictureBoxUpward = new System.Windows.Forms.PictureBox();
            this.pictureBoxToTop = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnExpPdf = new System.Windows.Forms.Button();
            this.btnExpHtml = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.pbDelImg = new System.Windows.Forms.PictureBox();
            this.groupBoxSelType = new System.Windows.Forms.GroupBox();
            this.cbShowName = new System.Windows.Forms.CheckBox();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.btnSelImgs = new System.Windows.Forms.Button();
            this.pbAddImg = new System.Windows.Forms.PictureBox();
            this.lbConvertName = new System.Windows.Forms.Label();
            this.lbCurrentFileName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxSelImg.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel4ListSorter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxToBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDownward)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpward)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxToTop)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDelImg)).BeginInit();
            this.groupBoxSelType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAddImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel2);
            this.splitContainer1.Panel1.Controls.Add(this.panel3);
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lbConvertName);
            this.splitContainer1.Panel2.Controls.Add(this.lbCurrentFileName);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.pictureBox1);
            this.splitContainer1.Panel2.Controls.Add(this.btnNext);
            this.splitContainer1.Panel2.Controls.Add(this.btnPrevious);
            this.splitContainer1.Size = new System.Drawing.Size(696, 625);
            this.splitContainer1.SplitterDistance = 241;
            this.splitContainer1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.AutoScroll = true;
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.groupBoxSelImg);
            this.panel2.Location = new System.Drawing.Point(3, 246);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(235, 305);
            this.panel2.TabIndex = 1;
            // 
            // groupBoxSelImg
            // 
            this.groupBoxSelImg.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxSelImg.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxSelImg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSelImg.Location = new System.Drawing.Point(0, 0);
            this.groupBoxSelImg.Name = "groupBoxSelImg";
            this.groupBoxSelImg.Size = new System.Drawing.Size(235, 305);
            this.groupBoxSelImg.TabIndex = 3;
            this.groupBoxSelImg.TabStop = false;
            this.groupBoxSelImg.Text = "已選圖片列表";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.panel4ImageList, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel4ListSorter, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 18);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(229, 284);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // panel4ImageList
            // 
            this.panel4ImageList.AutoScroll = true;
            this.panel4ImageList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4ImageList.Location = new System.Drawing.Point(3, 3);
            this.panel4ImageList.Name = "panel4ImageList";
            this.panel4ImageList.Size = new System.Drawing.Size(165, 278);
            this.panel4ImageList.TabIndex = 1;
            // 
            // panel4ListSorter
            // 
            this.panel4ListSorter.Controls.Add(this.pictureBoxToBottom);
            this.panel4ListSorter.Controls.Add(this.pictureBoxDownward);
            this.panel4ListSorter.Controls.Add(this.pictureBoxUpward);
            this.panel4ListSorter.Controls.Add(this.pictureBoxToTop);
            this.panel4ListSorter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4ListSorter.Location = new System.Drawing.Point(174, 3);
            this.panel4ListSorter.Name = "panel4ListSorter";
            this.panel4ListSorter.Size = new System.Drawing.Size(52, 278);
            this.panel4ListSorter.TabIndex = 2;
            // 
            // pictureBoxToBottom
            // 
            this.pictureBoxToBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxToBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxToBottom.Image = global::DrawingsEditor.Properties.Resources.ToBottom;
            this.pictureBoxToBottom.Location = new System.Drawing.Point(8, 228);
            this.pictureBoxToBottom.Name = "pictureBoxToBottom";
            this.pictureBoxToBottom.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxToBottom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxToBottom.TabIndex = 3;
            this.pictureBoxToBottom.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxToBottom, "移至最下方");
            this.pictureBoxToBottom.Click += new System.EventHandler(this.pictureBoxToBottom_Click);
            // 
            // pictureBoxDownward
            // 
            this.pictureBoxDownward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxDownward.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxDownward.Image = global::DrawingsEditor.Properties.Resources.Downward;
            this.pictureBoxDownward.Location = new System.Drawing.Point(8, 158);
            this.pictureBoxDownward.Name = "pictureBoxDownward";
            this.pictureBoxDownward.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxDownward.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxDownward.TabIndex = 2;
            this.pictureBoxDownward.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxDownward, "往下移");
            this.pictureBoxDownward.Click += new System.EventHandler(this.pictureBoxDownward_Click);
            // 
            // pictureBoxUpward
            // 
            this.pictureBoxUpward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxUpward.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxUpward.Image = global::DrawingsEditor.Properties.Resources.Upward;
            this.pictureBoxUpward.Location = new System.Drawing.Point(9, 88);
            this.pictureBoxUpward.Name = "pictureBoxUpward";
            this.pictureBoxUpward.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxUpward.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxUpward.TabIndex = 1;
            this.pictureBoxUpward.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxUpward, "往上移");
            this.pictureBoxUpward.Click += new System.EventHandler(this.pictureBoxUpward_Click);
            // 
            // pictureBoxToTop
            // 
            this.pictureBoxToTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxToTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxToTop.Image = global::DrawingsEditor.Properties.Resources.ToTop;
            this.pictureBoxToTop.Location = new System.Drawing.Point(9, 18);
            this.pictureBoxToTop.Name = "pictureBoxToTop";
            this.pictureBoxToTop.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxToTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxToTop.TabIndex = 0;
            this.pictureBoxToTop.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxToTop, "移至最上方");
            this.pictureBoxToTop.Click += new System.EventHandler(this.pictureBoxToTop_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnExpPdf);
            this.panel3.Controls.Add(this.btnExpHtml);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 557);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(241, 68);
            this.panel3.TabIndex = 1;
            // 
            // btnExpPdf
            // 
            this.btnExpPdf.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnExpPdf.Location = new System.Drawing.Point(145, 9);
            this.btnExpPdf.Name = "btnExpPdf";
            this.btnExpPdf.Size = new System.Drawing.Size(75, 47);
            this.btnExpPdf.TabIndex = 1;
            this.btnExpPdf.Text = "匯出PDF";
            this.btnExpPdf.UseVisualStyleBackColor = true;
            this.btnExpPdf.Click += new System.EventHandler(this.btnExpPdf_Click);
            // 
            // btnExpHtml
            // 
            this.btnExpHtml.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnExpHtml.Location = new System.Drawing.Point(17, 9);
            this.btnExpHtml.Name = "btnExpHtml";
            this.btnExpHtml.Size = new System.Drawing.Size(80, 47);
            this.btnExpHtml.TabIndex = 0;
            this.btnExpHtml.Text = "匯出HTML";
            this.btnExpHtml.UseVisualStyleBackColor = true;
            this.btnExpHtml.Click += new System.EventHandler(this.btnExpHtml_Click);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Controls.Add(this.pbDelImg);
            this.panel1.Controls.Add(this.groupBoxSelType);
            this.panel1.Controls.Add(this.btnSelImgs);
            this.panel1.Controls.Add(this.pbAddImg);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(241, 243);
            this.panel1.TabIndex = 0;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Location = new System.Drawing.Point(3, 148);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(235, 92);
            this.richTextBox1.TabIndex = 8;
            this.richTextBox1.Text = "圖檔命名規則：\n請用括號[ ]標示圖號，\n例：TW-0001[圖1-1].jpg 或 TW-0001[立體圖]_v5.tif " +
    "或 [第2圖]TW-0001.jpg 或 TW-0001[放大圖]ABC.tif。";
            // 
            // pbDelImg
            // 
            this.pbDelImg.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pbDelImg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbDelImg.Image = global::DrawingsEditor.Properties.Resources.deleteImg;
            this.pbDelImg.Location = new System.Drawing.Point(175, 94);
            this.pbDelImg.Name = "pbDelImg";
            this.pbDelImg.Size = new System.Drawing.Size(48, 48);
            this.pbDelImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbDelImg.TabIndex = 5;
            this.pbDelImg.TabStop = false;
            this.toolTip1.SetToolTip(this.pbDelImg, "刪除圖檔");
            this.pbDelImg.Click += new System.EventHandler(this.pbDelImg_Click);
            // 
            // groupBoxSelType
            // 
            this.groupBoxSelType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSelType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxSelType.Controls.Add(this.cbShowName);
            this.groupBoxSelType.Controls.Add(this.radioButton4);
            this.groupBoxSelType.Controls.Add(this.radioButton3);
            this.groupBoxSelType.Controls.Add(this.radioButton2);
            this.groupBoxSelType.Controls.Add(this.radioButton1);
            this.groupBoxSelType.Location = new System.Drawing.Point(3, 28);
            this.groupBoxSelType.Name = "groupBoxSelType";
            this.groupBoxSelType.Size = new System.Drawing.Size(232, 60);
            this.groupBoxSelType.TabIndex = 2;
            this.groupBoxSelType.TabStop = false;
            this.groupBoxSelType.Text = "案件類型";
            // 
            // cbShowName
            // 
            this.cbShowName.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cbShowName.AutoSize = true;
            this.cbShowName.Checked = true;
            this.cbShowName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowName.Location = new System.Drawing.Point(66, 37);
            this.cbShowName.Name = "cbShowName";
            this.cbShowName.Size = new System.Drawing.Size(96, 16);
            this.cbShowName.TabIndex = 7;
            this.cbShowName.Text = "轉檔顯示圖號";
            this.cbShowName.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(158, 16);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(71, 16);
            this.radioButton4.TabIndex = 3;
            this.radioButton4.Text = "衍生設計";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(108, 16);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(47, 16);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.Text = "設計";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(58, 16);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(47, 16);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "新型";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(8, 16);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(47, 16);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.Text = "發明";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // btnSelImgs
            // 
            this.btnSelImgs.AutoSize = true;
            this.btnSelImgs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSelImgs.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSelImgs.Location = new System.Drawing.Point(0, 0);
            this.btnSelImgs.Name = "btnSelImgs";
            this.btnSelImgs.Size = new System.Drawing.Size(241, 22);
            this.btnSelImgs.TabIndex = 1;
            this.btnSelImgs.Text = "重新選擇圖片";
            this.btnSelImgs.UseVisualStyleBackColor = true;
            this.btnSelImgs.Click += new System.EventHandler(this.btnSelImgs_Click);
            // 
            // pbAddImg
            // 
            this.pbAddImg.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pbAddImg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbAddImg.Image = global::DrawingsEditor.Properties.Resources.addImg;
            this.pbAddImg.Location = new System.Drawing.Point(20, 94);
            this.pbAddImg.Name = "pbAddImg";
            this.pbAddImg.Size = new System.Drawing.Size(48, 48);
            this.pbAddImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbAddImg.TabIndex = 4;
            this.pbAddImg.TabStop = false;
            this.toolTip1.SetToolTip(this.pbAddImg, "加入圖檔");
            this.pbAddImg.Click += new System.EventHandler(this.pbAddImg_Click);
            // 
            // lbConvertName
            // 
            this.lbConvertName.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbConvertName.AutoSize = true;
            this.lbConvertName.Font = new System.Drawing.Font("新細明體", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lbConvertName.Location = new System.Drawing.Point(172, 71);
            this.lbConvertName.Name = "lbConvertName";
            this.lbConvertName.Size = new System.Drawing.Size(153, 24);
            this.lbConvertName.TabIndex = 6;
            this.lbConvertName.Text = "lbConvertName";
            // 
            // lbCurrentFileName
            // 
            this.lbCurrentFileName.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbCurrentFileName.AutoSize = true;
            this.lbCurrentFileName.Font = new System.Drawing.Font("新細明體", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lbCurrentFileName.Location = new System.Drawing.Point(171, 43);
            this.lbCurrentFileName.Name = "lbCurrentFileName";
            this.lbCurrentFileName.Size = new System.Drawing.Size(64, 24);
            this.lbCurrentFileName.TabIndex = 5;
            this.lbCurrentFileName.Text = "label2";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("新細明體", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.Location = new System.Drawing.Point(168, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(129, 29);
            this.label1.TabIndex = 4;
            this.label1.Text = "預覽圖片";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(2, 103);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(449, 457);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNext.Location = new System.Drawing.Point(265, 566);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(135, 47);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = "下一張";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPrevious.Location = new System.Drawing.Point(76, 566);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(129, 47);
            this.btnPrevious.TabIndex = 2;
            this.btnPrevious.Text = "上一張";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Image Files (*.jpg;*.tif)|*.jpg;*.tif";
            this.openFileDialog1.Multiselect = true;
            // 
            // FmDrawingsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "FmDrawingsEditor";
            this.Size = new System.Drawing.Size(696, 625);
            this.Load += new System.EventHandler(this.FmDrawingsEditor_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBoxSelImg.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel4ListSorter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxToBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDownward)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpward)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxToTop)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDelImg)).EndInit();
            this.groupBoxSelType.ResumeLayout(false);
            this.groupBoxSelType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAddImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btnExpHtml;
        private System.Windows.Forms.Button btnSelImgs;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBoxSelType;
        private System.Windows.Forms.GroupBox groupBoxSelImg;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbCurrentFileName;
        private System.Windows.Forms.Button btnExpPdf;
        private System.Windows.Forms.PictureBox pbDelImg;
        private System.Windows.Forms.PictureBox pbAddImg;
        private System.Windows.Forms.Label lbConvertName;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.CheckBox cbShowName;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel4ImageList;
        private System.Windows.Forms.Panel panel4ListSorter;
        private System.Windows.Forms.PictureBox pictureBoxToBottom;
        private System.Windows.Forms.PictureBox pictureBoxDownward;
        private System.Windows.Forms.PictureBox pictureBoxUpward;
        private System.Windows.Forms.PictureBox pictureBoxToTop;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.RadioButton radioButton4;
    }
}
