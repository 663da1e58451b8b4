namespace DalvaTec
{
    partial class CheckNewsListForm
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private string TITLE;
        private string CreTime;
        private string NewsSN;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應釋放 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonno = new System.Windows.Forms.Button();
            this.updatelabel = new System.Windows.Forms.LinkLabel();
            this.CKCancelShowNews = new System.Windows.Forms.CheckBox();
            this.MsgTextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // buttonno
            // 
            this.buttonno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonno.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonno.Location = new System.Drawing.Point(174, 165);
            this.buttonno.MaximumSize = new System.Drawing.Size(75, 34);
            this.buttonno.MinimumSize = new System.Drawing.Size(75, 34);
            this.buttonno.Name = "buttonno";
            this.buttonno.Size = new System.Drawing.Size(75, 34);
            this.buttonno.TabIndex = 4;
            this.buttonno.Text = "確定";
            this.buttonno.UseVisualStyleBackColor = true;
            this.buttonno.Click += new System.EventHandler(this.buttonyes_Click);
            // 
            // updatelabel
            // 
            this.updatelabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.updatelabel.Location = new System.Drawing.Point(170, 112);
            this.updatelabel.MaximumSize = new System.Drawing.Size(110, 34);
            this.updatelabel.MinimumSize = new System.Drawing.Size(110, 34);
            this.updatelabel.Name = "updatelabel";
            this.updatelabel.Size = new System.Drawing.Size(110, 34);
            this.updatelabel.TabIndex = 5;
            this.updatelabel.TabStop = true;
            this.updatelabel.Text = "查看更多資訊";
            this.updatelabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.updatelabel_LinkClicked);
            this.updatelabel.MouseHover += updatelabel_MouseHover;
            // 
            // CKCancelShowNews
            // 
            this.CKCancelShowNews.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.CKCancelShowNews.Location = new System.Drawing.Point(133, 137);
            this.CKCancelShowNews.MaximumSize = new System.Drawing.Size(180, 24);
            this.CKCancelShowNews.MinimumSize = new System.Drawing.Size(180, 24);
            this.CKCancelShowNews.Name = "CKCancelShowNews";
            this.CKCancelShowNews.Size = new System.Drawing.Size(180, 24);
            this.CKCancelShowNews.TabIndex = 6;
            this.CKCancelShowNews.Text = "不再顯示此公告資訊";
            this.CKCancelShowNews.UseVisualStyleBackColor = true;
            // 
            // MsgTextBox
            // 
            this.MsgTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.MsgTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.MsgTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MsgTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.MsgTextBox.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.MsgTextBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MsgTextBox.Location = new System.Drawing.Point(12, 12);
            this.MsgTextBox.Name = "MsgTextBox";
            this.MsgTextBox.Size = new System.Drawing.Size(428, 97);
            this.MsgTextBox.TabIndex = 8;
            this.MsgTextBox.Text = "測試文字123";
            // 
            // CheckNewsListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 211);
            this.Controls.Add(this.CKCancelShowNews);
            this.Controls.Add(this.updatelabel);
            this.Controls.Add(this.buttonno);
            this.Controls.Add(this.MsgTextBox);
            this.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MinimumSize = new System.Drawing.Size(470, 250);
            this.Name = "CheckNewsListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "智慧局公告訊息";
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button buttonno;
        private System.Windows.Forms.LinkLabel updatelabel;
        private System.Windows.Forms.CheckBox CKCancelShowNews;
        private System.Windows.Forms.RichTextBox MsgTextBox;
        string NewsListXMLPath = System.AppDomain.CurrentDomain.BaseDirectory + "NewsList.xml";
    }
}
