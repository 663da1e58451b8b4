/*
 * Shows one shared borderless loading window with a caption, controlled only through static
 * methods. ShowForm creates the instance on first use or after disposal. It rewrites the caption
 * only when the caption differs from the one last stored in msg, then opens the window modally,
 * which blocks the calling thread until the window is hidden. Calls from other threads are
 * marshalled onto the window's own thread through Invoke. CloseForm, CloseForm(string) and the
 * Close button hide the window instead of disposing it, so the next ShowForm reuses the same
 * instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalvaTec
{
	/// <summary>
	/// Summary description for WaitingForm.
	/// </summary>
	public class WaitingForm : System.Windows.Forms.Form
	{
        #region private Member variables
        /// <summary>
        /// Delegates are kept in static fields so that ShowForm and CloseForm can run themselves
        /// again on the form's thread.
        /// </summary>
        private delegate void CloseDelegate();
        private static CloseDelegate closeDelegate=null;
        private delegate void ShowDelegate(string maxNo);
        private static ShowDelegate showDelegate=null;
        /// <summary>
        /// The single instance that every static method acts on. It stays null until the first
        /// ShowForm call.
        /// </summary>
        private static WaitingForm waitForm=null;
        /// <summary>
        /// Caption last passed to ShowForm. The constructor copies it into the title and the label,
        /// so a recreated form starts with the previous text.
        /// </summary>
        private static string msg= "";
        #endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label Caption;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button button1;

        #region Constructor
        public WaitingForm()
        {
            InitializeComponent();

            this.Text=msg;
            Caption.Text =msg;

        }
        #endregion

        #region 公用函式
        public static void ShowForm(string caption)
        {
            if( waitForm==null || waitForm.IsDisposed )
            {
                waitForm = new WaitingForm();

                waitForm.StartPosition = FormStartPosition.CenterScreen;

            }

            // True when the caller is not the thread that created the form's handle. The call then
            // runs again on that thread through Invoke, which waits for it to finish.
            if( waitForm.InvokeRequired )
            {
                showDelegate=new ShowDelegate(ShowForm);
                if(!waitForm.IsDisposed)
                {
                    waitForm.Invoke(showDelegate, new object[]{caption});
                }
                return;
            }

            try
            {
                if(!msg.Equals(caption)) 	//若是訊息不相同就要更新表單中的內容(只有橫幅)
                {
                    //此段程式碼關係到窗口顯示時的刷新問題,所以不能夠移動到其他地方
                    waitForm.Text=msg;
                    msg=caption;
                    waitForm.Caption.Text=msg;
                    waitForm.Refresh();
                }

                // ShowDialog runs a modal loop and returns only once the form is hidden, so the
                // first caller waits here until CloseForm or the Close button runs. A form that is
                // already visible is left as it is.
                if(!waitForm.Visible) 
                {
                    waitForm.ShowDialog();
                }
            }
            catch (Exception)
            {
            }

        }

        public static void CloseForm()
        {
            try
            {
                if( waitForm!=null && !waitForm.IsDisposed)
                {
                    // Hide has to run on the form's thread, so a call from another thread enters
                    // CloseForm again there through Invoke.
                    if( waitForm.InvokeRequired )
                    {
                        closeDelegate=new CloseDelegate(CloseForm);
                        if(!waitForm.IsDisposed)
                        {
                           waitForm.Invoke(closeDelegate);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            waitForm.Hide();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Sets the final caption and hides the form without marshalling, so it must be called on
        /// the form's thread. The text is not stored in msg.
        /// </summary>
        public static void CloseForm(string caption)
        {
            try
            {
                if( waitForm!=null && !waitForm.IsDisposed)
                {
                    waitForm.Text=caption;
                    waitForm.Caption.Text=caption;
                    waitForm.Hide();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Changes the visible text but not msg, so a later ShowForm with the caption msg still
        /// holds will not restore it. It is not marshalled either, so call it on the form's thread.
        /// </summary>
        public static void SetCaption(string caption)
        {
            if( waitForm!=null && !waitForm.IsDisposed)
            {
                waitForm.Text=caption;
                waitForm.Caption.Text=caption;
                waitForm.Refresh();
            }
        }
        #endregion

        /// <summary>
        /// Hides the shared instance, which ends its modal ShowDialog call, and neither closes nor
        /// disposes it.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            waitForm.Hide();
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components!=null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.Caption = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Caption
            // 
            this.Caption.AutoSize = true;
            this.Caption.Font = new System.Drawing.Font("新細明體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Caption.Location = new System.Drawing.Point(5, 149);
            this.Caption.Name = "Caption";
            this.Caption.Size = new System.Drawing.Size(66, 19);
            this.Caption.TabIndex = 0;
            this.Caption.Text = "Caption";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = global::DrawingsEditor.Properties.Resources.loading;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(280, 146);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.UseWaitCursor = true;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Transparent;
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.button1.Location = new System.Drawing.Point(202, 177);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "關閉";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // WaitingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(280, 204);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.Caption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WaitingForm";
            this.TransparencyKey = System.Drawing.Color.White;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
