namespace WIPOSequenceCheck
{
    partial class Main_WIPOSequenceCheck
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

        #region Windows Form 設計工具產生的程式碼

        private void InitializeComponent()
        {
            this.lb_TW_Sequence = new System.Windows.Forms.Label();
            this.lb_EN_Sequence = new System.Windows.Forms.Label();
            this.tb_TW_Sequence = new System.Windows.Forms.TextBox();
            this.tb_EN_Sequence = new System.Windows.Forms.TextBox();
            this.dgv_CkeckState = new System.Windows.Forms.DataGridView();
            this.btn_StartCheck = new System.Windows.Forms.Button();
            this.lb_StateTitle = new System.Windows.Forms.Label();
            this.lb_CheckState = new System.Windows.Forms.Label();
            this.btn_ExportSeqNum = new System.Windows.Forms.Button();
            this.btn_EN_Delete = new System.Windows.Forms.Button();
            this.btn_TW_Delete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_CkeckState)).BeginInit();
            this.SuspendLayout();
            // 
            // lb_TW_Sequence
            // 
            this.lb_TW_Sequence.AutoSize = true;
            this.lb_TW_Sequence.Font = new System.Drawing.Font("微軟正黑體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lb_TW_Sequence.Location = new System.Drawing.Point(12, 12);
            this.lb_TW_Sequence.Name = "lb_TW_Sequence";
            this.lb_TW_Sequence.Size = new System.Drawing.Size(144, 19);
            this.lb_TW_Sequence.TabIndex = 0;
            this.lb_TW_Sequence.Text = "選擇中文本序列表：";
            // 
            // lb_EN_Sequence
            // 
            this.lb_EN_Sequence.AutoSize = true;
            this.lb_EN_Sequence.Font = new System.Drawing.Font("微軟正黑體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lb_EN_Sequence.Location = new System.Drawing.Point(12, 42);
            this.lb_EN_Sequence.Name = "lb_EN_Sequence";
            this.lb_EN_Sequence.Size = new System.Drawing.Size(144, 19);
            this.lb_EN_Sequence.TabIndex = 1;
            this.lb_EN_Sequence.Text = "選擇外文本序列表：";
            // 
            // tb_TW_Sequence
            // 
            this.tb_TW_Sequence.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tb_TW_Sequence.Location = new System.Drawing.Point(160, 12);
            this.tb_TW_Sequence.Name = "tb_TW_Sequence";
            this.tb_TW_Sequence.Size = new System.Drawing.Size(448, 23);
            this.tb_TW_Sequence.TabIndex = 2;
            this.tb_TW_Sequence.Click += new System.EventHandler(this.tb_TW_Sequence_Click);
            // 
            // tb_EN_Sequence
            // 
            this.tb_EN_Sequence.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tb_EN_Sequence.Location = new System.Drawing.Point(160, 40);
            this.tb_EN_Sequence.Name = "tb_EN_Sequence";
            this.tb_EN_Sequence.Size = new System.Drawing.Size(448, 23);
            this.tb_EN_Sequence.TabIndex = 3;
            this.tb_EN_Sequence.Click += new System.EventHandler(this.tb_EN_Sequence_Click);
            // 
            // dgv_CkeckState
            // 
            this.dgv_CkeckState.AllowUserToAddRows = false;
            this.dgv_CkeckState.AllowUserToDeleteRows = false;
            this.dgv_CkeckState.AllowUserToResizeColumns = false;
            this.dgv_CkeckState.AllowUserToResizeRows = false;
            this.dgv_CkeckState.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_CkeckState.Location = new System.Drawing.Point(13, 68);
            this.dgv_CkeckState.Name = "dgv_CkeckState";
            this.dgv_CkeckState.ReadOnly = true;
            this.dgv_CkeckState.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_CkeckState.RowHeadersVisible = false;
            this.dgv_CkeckState.RowTemplate.Height = 24;
            this.dgv_CkeckState.Size = new System.Drawing.Size(626, 240);
            this.dgv_CkeckState.TabIndex = 4;
            this.dgv_CkeckState.SelectionChanged += new System.EventHandler(this.dgv_CkeckState_SelectionChanged);
            // 
            // btn_StartCheck
            // 
            this.btn_StartCheck.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_StartCheck.Font = new System.Drawing.Font("微軟正黑體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_StartCheck.Location = new System.Drawing.Point(551, 314);
            this.btn_StartCheck.Name = "btn_StartCheck";
            this.btn_StartCheck.Size = new System.Drawing.Size(88, 39);
            this.btn_StartCheck.TabIndex = 5;
            this.btn_StartCheck.Text = "開始比對";
            this.btn_StartCheck.UseVisualStyleBackColor = true;
            this.btn_StartCheck.Click += new System.EventHandler(this.btn_StartCheck_Click);
            // 
            // lb_StateTitle
            // 
            this.lb_StateTitle.AutoSize = true;
            this.lb_StateTitle.Font = new System.Drawing.Font("微軟正黑體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lb_StateTitle.Location = new System.Drawing.Point(12, 326);
            this.lb_StateTitle.Name = "lb_StateTitle";
            this.lb_StateTitle.Size = new System.Drawing.Size(54, 19);
            this.lb_StateTitle.TabIndex = 6;
            this.lb_StateTitle.Text = "狀態：";
            this.lb_StateTitle.Visible = false;
            // 
            // lb_CheckState
            // 
            this.lb_CheckState.AutoSize = true;
            this.lb_CheckState.Font = new System.Drawing.Font("微軟正黑體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lb_CheckState.Location = new System.Drawing.Point(57, 326);
            this.lb_CheckState.Name = "lb_CheckState";
            this.lb_CheckState.Size = new System.Drawing.Size(123, 19);
            this.lb_CheckState.TabIndex = 7;
            this.lb_CheckState.Text = "正在比對檢查中...";
            this.lb_CheckState.Visible = false;
            // 
            // btn_ExportSeqNum
            // 
            this.btn_ExportSeqNum.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_ExportSeqNum.Font = new System.Drawing.Font("微軟正黑體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_ExportSeqNum.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_ExportSeqNum.Location = new System.Drawing.Point(360, 314);
            this.btn_ExportSeqNum.Name = "btn_ExportSeqNum";
            this.btn_ExportSeqNum.Size = new System.Drawing.Size(185, 39);
            this.btn_ExportSeqNum.TabIndex = 8;
            this.btn_ExportSeqNum.Text = "匯出序列號超出比對結果";
            this.btn_ExportSeqNum.UseVisualStyleBackColor = true;
            this.btn_ExportSeqNum.Visible = false;
            this.btn_ExportSeqNum.Click += new System.EventHandler(this.btn_ExportSeqNum_Click);
            // 
            // btn_EN_Delete
            // 
            this.btn_EN_Delete.BackgroundImage = global::WIPOSequenceCheck.Properties.Resources.close;
            this.btn_EN_Delete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_EN_Delete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_EN_Delete.FlatAppearance.BorderSize = 0;
            this.btn_EN_Delete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_EN_Delete.Location = new System.Drawing.Point(614, 41);
            this.btn_EN_Delete.Name = "btn_EN_Delete";
            this.btn_EN_Delete.Size = new System.Drawing.Size(19, 19);
            this.btn_EN_Delete.TabIndex = 10;
            this.btn_EN_Delete.UseVisualStyleBackColor = true;
            this.btn_EN_Delete.Click += new System.EventHandler(this.btn_EN_Delete_Click);
            // 
            // btn_TW_Delete
            // 
            this.btn_TW_Delete.BackgroundImage = global::WIPOSequenceCheck.Properties.Resources.close;
            this.btn_TW_Delete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_TW_Delete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_TW_Delete.FlatAppearance.BorderSize = 0;
            this.btn_TW_Delete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_TW_Delete.Location = new System.Drawing.Point(614, 13);
            this.btn_TW_Delete.Name = "btn_TW_Delete";
            this.btn_TW_Delete.Size = new System.Drawing.Size(19, 19);
            this.btn_TW_Delete.TabIndex = 9;
            this.btn_TW_Delete.UseVisualStyleBackColor = true;
            this.btn_TW_Delete.Click += new System.EventHandler(this.btn_TW_Delete_Click);
            // 
            // Main_WIPOSequenceCheck
            // 
            this.AcceptButton = this.btn_StartCheck;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(651, 365);
            this.Controls.Add(this.btn_EN_Delete);
            this.Controls.Add(this.btn_TW_Delete);
            this.Controls.Add(this.btn_ExportSeqNum);
            this.Controls.Add(this.lb_CheckState);
            this.Controls.Add(this.lb_StateTitle);
            this.Controls.Add(this.btn_StartCheck);
            this.Controls.Add(this.dgv_CkeckState);
            this.Controls.Add(this.tb_EN_Sequence);
            this.Controls.Add(this.tb_TW_Sequence);
            this.Controls.Add(this.lb_EN_Sequence);
            this.Controls.Add(this.lb_TW_Sequence);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Main_WIPOSequenceCheck";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "序列表中英文XML比對小工具";
            ((System.ComponentModel.ISupportInitialize)(this.dgv_CkeckState)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lb_TW_Sequence;
        private System.Windows.Forms.Label lb_EN_Sequence;
        private System.Windows.Forms.TextBox tb_TW_Sequence;
        private System.Windows.Forms.TextBox tb_EN_Sequence;
        private System.Windows.Forms.DataGridView dgv_CkeckState;
        private System.Windows.Forms.Button btn_StartCheck;
        private System.Windows.Forms.Label lb_StateTitle;
        private System.Windows.Forms.Label lb_CheckState;
        private System.Windows.Forms.Button btn_ExportSeqNum;
        private System.Windows.Forms.Button btn_TW_Delete;
        private System.Windows.Forms.Button btn_EN_Delete;
    }
}
