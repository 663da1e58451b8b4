/*
 * Shows a dialog with two labels that are filled once, in the constructor. One label shows the
 * version read through Util_001. The other shows CheckUpdateStatus's text for UpdateCheck's status
 * code. UpdateStatus passes a new code straight through to UpdateCheck.
 */
using System;
using System.Windows.Forms;
using DalvaTec.util;

namespace DalvaTec.Html2Pdf
{
    /// <summary>
    /// 說明視窗：程式版本與目前更新狀態；更新狀態存於 Config\UpdateRecord.xml (UpdateCheck)。
    /// </summary>
    public class Helpform : Form
    {
        public Helpform()
        {
            InitializeComponent();
            lblVersion.Text = "Html2Pdf 版本：" + Util_001.GetClientUpdateXMLVersion_byType("L", "ALL", "version-num");
            // This is read only at construction, so the label does not follow status changes while
            // the dialog is open.
            lblStatus.Text = "目前更新狀態為：" + CheckUpdateStatus();
        }

        /// <summary>
        /// 取UpdateRecord.xml的更新狀態(FLOW)，回傳顯示用文字；未知的狀態碼原樣回傳。
        /// </summary>
        public static string CheckUpdateStatus()
        {
            string flow = UpdateCheck.getUpdateStatus();
            switch (flow)
            {
                case "00": return "未更新";
                case "10": return "背景等待更新中";
                case "20": return "準備下載更新檔";
                case "30": return "更新檔下載中";
                case "40": return "更新檔下載完成";
                case "70": return "已是最新版本";
                // For example, "50" is shown as "50". A null status also lands here and is
                // returned as null, so the label shows only its prefix.
                default: return flow;
            }
        }

        /// <summary>
        /// 更新UpdateRecord.xml中的更新狀態。
        /// </summary>
        public static void UpdateStatus(string Status)
        {
            // No check is made on the code. Codes that CheckUpdateStatus does not know are later
            // shown as raw text.
            UpdateCheck.UpdateStatus(Status);
        }

        private void InitializeComponent()
        {
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.lblVersion.Location = new System.Drawing.Point(20, 20);
            this.lblVersion.Name = "lblVersion";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.lblStatus.Location = new System.Drawing.Point(20, 60);
            this.lblStatus.Name = "lblStatus";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(150, 105);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 30);
            this.btnOK.Text = "確定";
            // 
            // Helpform
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(380, 150);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Helpform";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "說明";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnOK;
    }
}
