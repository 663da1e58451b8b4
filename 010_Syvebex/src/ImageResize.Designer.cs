using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using System.Drawing;

namespace Syvebex
{
    partial class ImageResize : Form
    {
        //  組件設計工具所需的
        private System.ComponentModel.IContainer components;
        //注意: 以下為組件設計工具所需的程序
        //可以使用 Windows 窗體設計工具進行修改
        //請不要使用程式碼編輯器進行修改
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            GroupBox1 = new GroupBox();
            Label4 = new Label();
            Label3 = new Label();
            txtImgPix = new TextBox();
            txtImgHeigh = new TextBox();
            txtImgWidth = new TextBox();
            Label2 = new Label();
            Label1 = new Label();
            butOK = new Button();
            Label5 = new Label();
            GroupBox1.SuspendLayout();
            SuspendLayout();
            //
            //GroupBox1
            //
            GroupBox1.Controls.Add(Label4);
            GroupBox1.Controls.Add(Label3);
            GroupBox1.Controls.Add(txtImgPix);
            GroupBox1.Controls.Add(txtImgHeigh);
            GroupBox1.Controls.Add(txtImgWidth);
            GroupBox1.Controls.Add(Label2);
            GroupBox1.Controls.Add(Label1);
            GroupBox1.Dock = DockStyle.Top;
            GroupBox1.Location = new System.Drawing.Point(0, 0);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new Size(298, 72);
            GroupBox1.TabIndex = 0;
            GroupBox1.TabStop = false;
            //
            //Label4
            //
            Label4.Location = new System.Drawing.Point(146, 48);
            Label4.Name = "Label4";
            Label4.Size = new Size(100, 16);
            Label4.TabIndex = 6;
            Label4.Text = "dpi";
            //
            //Label3
            //
            Label3.Location = new System.Drawing.Point(144, 24);
            Label3.Name = "Label3";
            Label3.Size = new Size(10, 16);
            Label3.TabIndex = 5;
            Label3.Text = "H:";
            //
            //txtImgPix
            //
            txtImgPix.BorderStyle = BorderStyle.FixedSingle;
            txtImgPix.Location = new System.Drawing.Point(88, 43);
            txtImgPix.Name = "txtImgPix";
            txtImgPix.Size = new Size(56, 22);
            txtImgPix.TabIndex = 4;
            txtImgPix.Text = "";
            //
            //txtImgHeigh
            //
            txtImgHeigh.BorderStyle = BorderStyle.FixedSingle;
            txtImgHeigh.Location = new System.Drawing.Point(157, 18);
            txtImgHeigh.Name = "txtImgHeigh";
            txtImgHeigh.Size = new Size(40, 22);
            txtImgHeigh.TabIndex = 3;
            txtImgHeigh.Text = "";
            //
            //txtImgWidth
            //
            txtImgWidth.BorderStyle = BorderStyle.FixedSingle;
            txtImgWidth.Location = new System.Drawing.Point(88, 17);
            txtImgWidth.Name = "txtImgWidth";
            txtImgWidth.Size = new Size(40, 22);
            txtImgWidth.TabIndex = 2;
            txtImgWidth.Text = "";
            //
            //Label2
            //
            Label2.Location = new System.Drawing.Point(8, 48);
            Label2.Name = "Label2";
            Label2.Size = new Size(80, 16);
            Label2.TabIndex = 1;
            Label2.Text = "圖片解析度：";
            //
            //Label1
            //
            Label1.Location = new System.Drawing.Point(8, 24);
            Label1.Name = "Label1";
            Label1.Size = new Size(80, 16);
            Label1.TabIndex = 0;
            Label1.Text = "圖片尺寸： W";
            //
            //butOK
            //
            butOK.Location = new System.Drawing.Point(216, 77);
            butOK.Name = "butOK";
            butOK.TabIndex = 1;
            butOK.Text = "確定";
            //
            //Label5
            //
            Label5.ForeColor = Color.Brown;
            Label5.Location = new System.Drawing.Point(0, 85);
            Label5.Name = "Label5";
            Label5.Size = new Size(144, 24);
            Label5.TabIndex = 0;
            Label5.Text = "（圖片尺寸單位為pixel） ";
            //
            //ImageResize
            //
            AutoScaleBaseSize = new Size(5, 15);
            AutoScroll = true;
            ClientSize = new Size(298, 120);
            Controls.Add(Label5);
            Controls.Add(butOK);
            Controls.Add(GroupBox1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "ImageResize";
            ShowInTaskbar = false;
            Text = "修改大小";
            GroupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }

        internal virtual GroupBox GroupBox1
        {
            get { return _GroupBox1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _GroupBox1 = value; }
        }

        private GroupBox _GroupBox1;

        internal virtual Label Label1
        {
            get { return _Label1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label1 = value; }
        }

        private Label _Label1;

        internal virtual Label Label2
        {
            get { return _Label2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label2 = value; }
        }

        private Label _Label2;

        internal virtual Button butOK
        {
            get { return _butOK; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value2 = new EventHandler(this.butOK_Click);
                if (this._butOK != null)
                {
                    this._butOK.Click -= value2;
                }
                this._butOK = value;
                if (this._butOK != null)
                {
                    this._butOK.Click += value2;
                }
            }
        }

        private Button _butOK;

        internal virtual Label Label3
        {
            get { return _Label3; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label3 = value; }
        }

        private Label _Label3;

        internal virtual TextBox txtImgPix
        {
            get { return _txtImgPix; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _txtImgPix = value; }
        }

        private TextBox _txtImgPix;

        internal virtual TextBox txtImgHeigh
        {
            get { return _txtImgHeigh; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _txtImgHeigh = value; }
        }

        private TextBox _txtImgHeigh;

        internal virtual TextBox txtImgWidth
        {
            get { return _txtImgWidth; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _txtImgWidth = value; }
        }

        private TextBox _txtImgWidth;

        internal virtual Label Label4
        {
            get { return _Label4; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label4 = value; }
        }

        private Label _Label4;

        internal virtual Label Label5
        {
            get { return _Label5; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label5 = value; }
        }

        private Label _Label5;
    }
}
