using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Syvebex
{
	public partial class frmCrop : System.Windows.Forms.Form
	{

		// 表單覆寫 Dispose 以清除元件清單。
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// 為 Windows Form 設計工具的必要項
		private System.ComponentModel.IContainer components;

		private GroupBox _GroupBox1;

		internal virtual GroupBox GroupBox1
		{
			get
			{
				return _GroupBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_GroupBox1 = value;
			}
		}

		private TextBox _txtUp;

		internal virtual TextBox txtUp
		{
			get
			{
				return _txtUp;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtUp = value;
			}
		}

		private Label _lbUp;

		internal virtual Label lbUp
		{
			get
			{
				return _lbUp;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lbUp = value;
			}
		}

		private Label _lbDown;

		internal virtual Label lbDown
		{
			get
			{
				return _lbDown;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lbDown = value;
			}
		}

		private TextBox _txtDown;

		internal virtual TextBox txtDown
		{
			get
			{
				return _txtDown;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtDown = value;
			}
		}

		private Label _lbLeft;

		internal virtual Label lbLeft
		{
			get
			{
				return _lbLeft;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lbLeft = value;
			}
		}

		private TextBox _txtLeft;

		internal virtual TextBox txtLeft
		{
			get
			{
				return _txtLeft;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtLeft = value;
			}
		}

		private Label _lbRight;

		internal virtual Label lbRight
		{
			get
			{
				return _lbRight;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lbRight = value;
			}
		}

		private TextBox _txtRight;

		internal virtual TextBox txtRight
		{
			get
			{
				return _txtRight;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtRight = value;
			}
		}

		private Label _Label5;

		internal virtual Label Label5
		{
			get
			{
				return _Label5;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label5 = value;
			}
		}

		private Button _butOK;

		internal virtual Button butOK
		{
			get
			{
				return _butOK;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler withEventsField_butOK_Click = butOK_Click;
				if (_butOK != null)
				{
					_butOK.Click -= withEventsField_butOK_Click;
				}

				_butOK = value;
				if (_butOK != null)
				{
					_butOK.Click += withEventsField_butOK_Click;
				}
			}
		}

        // 注意: 以下為 Windows Form 設計工具所需的程序
        // 您可以使用 Windows Form 設計工具進行修改。
        // 請勿使用程式碼編輯器進行修改。
        [DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.lbRight = new System.Windows.Forms.Label();
			this.txtRight = new System.Windows.Forms.TextBox();
			this.lbLeft = new System.Windows.Forms.Label();
			this.txtLeft = new System.Windows.Forms.TextBox();
			this.lbDown = new System.Windows.Forms.Label();
			this.txtDown = new System.Windows.Forms.TextBox();
			this.lbUp = new System.Windows.Forms.Label();
			this.txtUp = new System.Windows.Forms.TextBox();
			this.butOK = new System.Windows.Forms.Button();
			this.Label5 = new System.Windows.Forms.Label();
			this.GroupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			//GroupBox1
			//
			this.GroupBox1.Controls.Add(this.lbRight);
			this.GroupBox1.Controls.Add(this.txtRight);
			this.GroupBox1.Controls.Add(this.lbLeft);
			this.GroupBox1.Controls.Add(this.txtLeft);
			this.GroupBox1.Controls.Add(this.lbDown);
			this.GroupBox1.Controls.Add(this.txtDown);
			this.GroupBox1.Controls.Add(this.lbUp);
			this.GroupBox1.Controls.Add(this.txtUp);
			this.GroupBox1.Location = new System.Drawing.Point(8, 8);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(392, 72);
			this.GroupBox1.TabIndex = 0;
			this.GroupBox1.TabStop = false;
			this.GroupBox1.Text = "寬度";
			//
			//lbRight
			//
			this.lbRight.Location = new System.Drawing.Point(270, 30);
			this.lbRight.Name = "lbRight";
			this.lbRight.Size = new System.Drawing.Size(20, 20);
			this.lbRight.TabIndex = 7;
			this.lbRight.Text = "右";
			//
			//txtRight
			//
			this.txtRight.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.txtRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRight.Location = new System.Drawing.Point(290, 25);
			this.txtRight.Name = "txtRight";
			this.txtRight.Size = new System.Drawing.Size(96, 22);
			this.txtRight.TabIndex = 6;
			this.txtRight.Text = "0";
			//
			//lbLeft
			//
			this.lbLeft.Location = new System.Drawing.Point(10, 30);
			this.lbLeft.Name = "lbLeft";
			this.lbLeft.Size = new System.Drawing.Size(20, 20);
			this.lbLeft.TabIndex = 5;
			this.lbLeft.Text = "左";
			//
			//txtLeft
			//
			this.txtLeft.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.txtLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtLeft.Location = new System.Drawing.Point(30, 25);
			this.txtLeft.Name = "txtLeft";
			this.txtLeft.Size = new System.Drawing.Size(96, 22);
			this.txtLeft.TabIndex = 4;
			this.txtLeft.Text = "0";
			//
			//lbDown
			//
			this.lbDown.Location = new System.Drawing.Point(140, 50);
			this.lbDown.Name = "lbDown";
			this.lbDown.Size = new System.Drawing.Size(20, 20);
			this.lbDown.TabIndex = 3;
			this.lbDown.Text = "下";
			//
			//txtDown
			//
			this.txtDown.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.txtDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDown.Location = new System.Drawing.Point(160, 45);
			this.txtDown.Name = "txtDown";
			this.txtDown.Size = new System.Drawing.Size(96, 22);
			this.txtDown.TabIndex = 2;
			this.txtDown.Text = "0";
			//
			//lbUp
			//
			this.lbUp.Location = new System.Drawing.Point(140, 15);
			this.lbUp.Name = "lbUp";
			this.lbUp.Size = new System.Drawing.Size(20, 20);
			this.lbUp.TabIndex = 1;
			this.lbUp.Text = "上";
			//
			//txtUp
			//
			this.txtUp.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.txtUp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUp.Location = new System.Drawing.Point(160, 10);
			this.txtUp.Name = "txtUp";
			this.txtUp.Size = new System.Drawing.Size(96, 22);
			this.txtUp.TabIndex = 0;
			this.txtUp.Text = "0";
			//
			//butOK
			//
			this.butOK.Location = new System.Drawing.Point(296, 88);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(56, 24);
			this.butOK.TabIndex = 1;
			this.butOK.Text = "確定";
			//
			//Label5
			//
			this.Label5.ForeColor = System.Drawing.Color.Brown;
			this.Label5.Location = new System.Drawing.Point(16, 88);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(144, 24);
			this.Label5.TabIndex = 2;
			this.Label5.Text = "（圖片尺寸單位為pixel） ";
			//
			//frmCrop
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(410, 119);
			this.Controls.Add(this.Label5);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.GroupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmCrop";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "精確截圖";
			this.GroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
