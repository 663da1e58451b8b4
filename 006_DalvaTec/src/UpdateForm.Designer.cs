namespace DalvaTec
{
    partial class UpdateForm
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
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
            this.label1 = new System.Windows.Forms.Label();
            this.buttonyes = new System.Windows.Forms.Button();
            this.buttonno = new System.Windows.Forms.Button();
            this.updatelabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(56, 22);
            this.label1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(442, 42);
            this.label1.TabIndex = 1;
            this.label1.Text = "已有較新版之程式，是否要進行更新(建議更新)";
            // 
            // buttonyes
            // 
            this.buttonyes.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonyes.Location = new System.Drawing.Point(93, 101);
            this.buttonyes.Name = "buttonyes";
            this.buttonyes.Size = new System.Drawing.Size(75, 39);
            this.buttonyes.TabIndex = 3;
            this.buttonyes.Text = "取消";
            this.buttonyes.UseVisualStyleBackColor = true;
            this.buttonyes.Click += new System.EventHandler(this.buttonno_Click);
            // 
            // buttonno
            // 
            this.buttonno.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonno.Location = new System.Drawing.Point(272, 106);
            this.buttonno.Name = "buttonno";
            this.buttonno.Size = new System.Drawing.Size(75, 34);
            this.buttonno.TabIndex = 4;
            this.buttonno.Text = "更新";
            this.buttonno.UseVisualStyleBackColor = true;
            this.buttonno.Click += new System.EventHandler(this.buttonyes_Click);
            // 
            // updatelabel
            // 
            this.updatelabel.Location = new System.Drawing.Point(159, 64);
            this.updatelabel.Name = "updatelabel";
            this.updatelabel.Size = new System.Drawing.Size(209, 34);
            this.updatelabel.TabIndex = 5;
            this.updatelabel.TabStop = true;
            this.updatelabel.Text = "查看本次更新內容";
            this.updatelabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.updatelabel_LinkClicked);
            this.updatelabel.MouseHover += new System.EventHandler(this.updatelabel_MouseHover);
            // 
            // UpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 163);
            this.Controls.Add(this.updatelabel);
            this.Controls.Add(this.buttonno);
            this.Controls.Add(this.buttonyes);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "UpdateForm";
            this.Text = "系統更新";
            this.Load += new System.EventHandler(this.UpdateForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonyes;
        private System.Windows.Forms.Button buttonno;
        private System.Windows.Forms.LinkLabel updatelabel;
    }
}
