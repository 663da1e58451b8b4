using Syvebex.My.Resources;

namespace Syvebex
{
    public partial class frmShowPic : System.Windows.Forms.Form
    {
        //Form 覆寫 Dispose 以清除元件清單。
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && _SrcBit is object)
                {
                    _SrcBit.Dispose();
                }
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // 為 Windows Form 設計工具的必要項
        private System.ComponentModel.IContainer components;

        [System.Runtime.CompilerServices.AccessedThroughProperty("labImgSize")]
        private System.Windows.Forms.Label _labImgSize;
        [System.Runtime.CompilerServices.AccessedThroughProperty("cobImgResize")]
        private System.Windows.Forms.ComboBox _cobImgResize;
        [System.Runtime.CompilerServices.AccessedThroughProperty("Panel1")]
        private System.Windows.Forms.Panel _Panel1;
        [System.Runtime.CompilerServices.AccessedThroughProperty("ShowFullPicture")]
        private System.Windows.Forms.PictureBox _ShowFullPicture;
        [System.Runtime.CompilerServices.AccessedThroughProperty("labImgViewSize")]
        private System.Windows.Forms.Label _labImgViewSize;
        [System.Runtime.CompilerServices.AccessedThroughProperty("Panel2")]
        private System.Windows.Forms.Panel _Panel2;
        [System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
        private System.Windows.Forms.Label _Label1;

        // 注意: 以下為 Windows Form 設計工具所必須的程序
        // 您可以使用 Windows Form 設計工具進行修改。
        // 請不要使用程式碼編輯器進行修改。
        internal virtual System.Windows.Forms.Label labImgSize
        {
            get
            {
                return _labImgSize;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _labImgSize = value;
            }
        }

        internal virtual System.Windows.Forms.ComboBox cobImgResize
        {
            get
            {
                return _cobImgResize;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler SelectedIndexChanged = this.cobImgResize_SelectedIndexChanged;
                if (_cobImgResize != null)
                {
                    _cobImgResize.SelectedIndexChanged -= SelectedIndexChanged;
                }

                _cobImgResize = value;
                if (_cobImgResize != null)
                {
                    _cobImgResize.SelectedIndexChanged += SelectedIndexChanged;
                }
            }
        }

        internal virtual System.Windows.Forms.Panel Panel1
        {
            get
            {
                return _Panel1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Panel1 = value;
            }
        }

        internal virtual System.Windows.Forms.PictureBox ShowFullPicture
        {
            get
            {
                return _ShowFullPicture;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ShowFullPicture = value;
            }
        }

        internal virtual System.Windows.Forms.Label labImgViewSize
        {
            get
            {
                return _labImgViewSize;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _labImgViewSize = value;
            }
        }

        internal virtual System.Windows.Forms.Panel Panel2
        {
            get
            {
                return _Panel2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Panel2 = value;
            }
        }

        internal virtual System.Windows.Forms.Label Label1
        {
            get
            {
                return _Label1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        // 注意: 以下的程序為 Windows Form 設計工具所必須的
        // 可以使用 Windows Form 設計工具.  請不要使用程式碼編輯器修改
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.Resources.ResourceManager(typeof(frmShowPic));
            this.labImgSize = new System.Windows.Forms.Label();
            this.cobImgResize = new System.Windows.Forms.ComboBox();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.Label1 = new System.Windows.Forms.Label();
            this.ShowFullPicture = new System.Windows.Forms.PictureBox();
            this.labImgViewSize = new System.Windows.Forms.Label();
            this.Panel2 = new System.Windows.Forms.Panel();
            this.Panel1.SuspendLayout();
            this.Panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labImgSize
            // 
            this.labImgSize.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labImgSize.Location = new System.Drawing.Point(168, 8);
            this.labImgSize.Name = "labImgSize";
            this.labImgSize.Size = new System.Drawing.Size(658, 16);
            this.labImgSize.TabIndex = 15;
            this.labImgSize.Text = "圖片檢視大小：";
            this.labImgSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobImgResize
            // 
            this.cobImgResize.Items.AddRange(new object[] { "200%", "150%", "100%", "  90%", "  80%", "  70%", "  60%", "  50%", "  40%", "  30%", "  20%", "  10%" });
            this.cobImgResize.Location = new System.Drawing.Point(96, 4);
            this.cobImgResize.Name = "cobImgResize";
            this.cobImgResize.Size = new System.Drawing.Size(64, 20);
            this.cobImgResize.TabIndex = 14;
            this.cobImgResize.Text = "100%";
            // 
            // Panel1
            // 
            this.Panel1.AutoScroll = true;
            this.Panel1.BackColor = System.Drawing.Color.DimGray;
            this.Panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel1.Controls.Add(this.Label1);
            this.Panel1.Controls.Add(this.ShowFullPicture);
            this.Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel1.Location = new System.Drawing.Point(0, 0);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new System.Drawing.Size(720, 566);
            this.Panel1.TabIndex = 12;
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.Color.White;
            this.Label1.Location = new System.Drawing.Point(64, 496);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(64, 55);
            this.Label1.TabIndex = 1;
            this.Label1.Visible = false;
            // 
            // ShowFullPicture
            // 
            this.ShowFullPicture.BackColor = System.Drawing.Color.Gray;
            this.ShowFullPicture.Location = new System.Drawing.Point(1, 33);
            this.ShowFullPicture.Name = "ShowFullPicture";
            this.ShowFullPicture.Size = new System.Drawing.Size(711, 479);
            this.ShowFullPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ShowFullPicture.TabIndex = 0;
            this.ShowFullPicture.TabStop = false;
            // 
            // labImgViewSize
            // 
            this.labImgViewSize.Location = new System.Drawing.Point(0, 8);
            this.labImgViewSize.Name = "labImgViewSize";
            this.labImgViewSize.Size = new System.Drawing.Size(96, 16);
            this.labImgViewSize.TabIndex = 13;
            this.labImgViewSize.Text = "圖片檢視比例：";
            // 
            // Panel2
            // 
            this.Panel2.Controls.Add(this.labImgViewSize);
            this.Panel2.Controls.Add(this.cobImgResize);
            this.Panel2.Controls.Add(this.labImgSize);
            this.Panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel2.Location = new System.Drawing.Point(0, 0);
            this.Panel2.Name = "Panel2";
            this.Panel2.Size = new System.Drawing.Size(720, 32);
            this.Panel2.TabIndex = 16;
            // 
            // frmShowPic
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(720, 566);
            this.Controls.Add(this.Panel2);
            this.Controls.Add(this.Panel1);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "frmShowPic";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "圖形預覽";
            this.Panel1.ResumeLayout(false);
            this.Panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
