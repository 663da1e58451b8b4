using System;

namespace HTML2PDF
{
[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
public partial class Form1 : global::System.Windows.Forms.Form
{

#region Windows Form Designer generated code

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private global::System.ComponentModel.IContainer components;

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCode()]
	protected override void Dispose(bool disposing)
	{
		try {
			if (disposing && components != null) {
				components.Dispose();
			}
		} finally {
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough()]
	private void InitializeComponent()
	{
		global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(Form1));
		this.Label1 = new global::System.Windows.Forms.Label();
		this.TextBox1 = new global::System.Windows.Forms.TextBox();
		this.Label2 = new global::System.Windows.Forms.Label();
		this.TextBox2 = new global::System.Windows.Forms.TextBox();
		this.SaveFileDialog1 = new global::System.Windows.Forms.SaveFileDialog();
		this.Button1 = new global::System.Windows.Forms.Button();
		this.Button1.Click += new global::System.EventHandler(this.Button1_Click);
		this.Button2 = new global::System.Windows.Forms.Button();
		this.Button2.Click += new global::System.EventHandler(this.Button2_Click);
		this.PictureBox1 = new global::System.Windows.Forms.PictureBox();
		this.PictureBox2 = new global::System.Windows.Forms.PictureBox();
		this.PictureBox3 = new global::System.Windows.Forms.PictureBox();
		this.Label3 = new global::System.Windows.Forms.Label();
		this.LinkLabel1 = new global::System.Windows.Forms.LinkLabel();
		this.LinkLabel1.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabel1_LinkClicked);
		((global::System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.PictureBox2).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)this.PictureBox3).BeginInit();
		this.SuspendLayout();
		//
		//Label1
		//
		this.Label1.AutoSize = true;
		this.Label1.Font = new global::System.Drawing.Font("Trebuchet MS", 10.0f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
		this.Label1.ForeColor = global::System.Drawing.Color.DarkRed;
		this.Label1.Location = new global::System.Drawing.Point(12, 187);
		this.Label1.Name = "Label1";
		this.Label1.Size = new global::System.Drawing.Size(83, 18);
		this.Label1.TabIndex = 0;
		this.Label1.Text = "Enter URL :";
		//
		//TextBox1
		//
		this.TextBox1.Font = new global::System.Drawing.Font("Trebuchet MS", 10.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
		this.TextBox1.ForeColor = global::System.Drawing.Color.FromArgb(64, 64, 64);
		this.TextBox1.Location = new global::System.Drawing.Point(101, 183);
		this.TextBox1.Name = "TextBox1";
		this.TextBox1.Size = new global::System.Drawing.Size(484, 23);
		this.TextBox1.TabIndex = 1;
		//
		//Label2
		//
		this.Label2.AutoSize = true;
		this.Label2.Font = new global::System.Drawing.Font("Trebuchet MS", 10.0f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
		this.Label2.ForeColor = global::System.Drawing.Color.DarkRed;
		this.Label2.Location = new global::System.Drawing.Point(12, 228);
		this.Label2.Name = "Label2";
		this.Label2.Size = new global::System.Drawing.Size(130, 18);
		this.Label2.TabIndex = 2;
		this.Label2.Text = "PDF File Location :";
		//
		//TextBox2
		//
		this.TextBox2.Font = new global::System.Drawing.Font("Trebuchet MS", 10.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
		this.TextBox2.ForeColor = global::System.Drawing.Color.FromArgb(64, 64, 64);
		this.TextBox2.Location = new global::System.Drawing.Point(148, 225);
		this.TextBox2.Name = "TextBox2";
		this.TextBox2.Size = new global::System.Drawing.Size(333, 23);
		this.TextBox2.TabIndex = 3;
		//
		//SaveFileDialog1
		//
        this.SaveFileDialog1.DefaultExt = "PDF";
		this.SaveFileDialog1.Filter = "PDF File|*.PDF";
		//
		//Button1
		//
		this.Button1.BackColor = global::System.Drawing.Color.DarkRed;
		this.Button1.FlatAppearance.BorderColor = global::System.Drawing.Color.DarkRed;
		this.Button1.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
		this.Button1.Font = new global::System.Drawing.Font("Trebuchet MS", 9.5f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
		this.Button1.ForeColor = global::System.Drawing.SystemColors.ControlLight;
		this.Button1.Location = new global::System.Drawing.Point(487, 220);
		this.Button1.Name = "Button1";
		this.Button1.Size = new global::System.Drawing.Size(98, 31);
		this.Button1.TabIndex = 4;
		this.Button1.Text = "Browse";
		this.Button1.UseVisualStyleBackColor = false;
		//
		//Button2
		//
		this.Button2.BackColor = global::System.Drawing.Color.DarkRed;
		this.Button2.FlatAppearance.BorderColor = global::System.Drawing.Color.DarkRed;
		this.Button2.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
		this.Button2.Font = new global::System.Drawing.Font("Trebuchet MS", 10.0f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
		this.Button2.ForeColor = global::System.Drawing.SystemColors.ControlLight;
		this.Button2.Location = new global::System.Drawing.Point(242, 269);
		this.Button2.Name = "Button2";
		this.Button2.Size = new global::System.Drawing.Size(146, 37);
		this.Button2.TabIndex = 5;
		this.Button2.Text = "Convert to PDF";
		this.Button2.UseVisualStyleBackColor = false;
		//
		//PictureBox1
		//
		this.PictureBox1.Image = ((global::System.Drawing.Image)resources.GetObject("PictureBox1.Image"));
		this.PictureBox1.Location = new global::System.Drawing.Point(90, 12);
		this.PictureBox1.Name = "PictureBox1";
		this.PictureBox1.Size = new global::System.Drawing.Size(101, 106);
		this.PictureBox1.TabIndex = 6;
		this.PictureBox1.TabStop = false;
		//
		//PictureBox2
		//
		this.PictureBox2.Image = ((global::System.Drawing.Image)resources.GetObject("PictureBox2.Image"));
		this.PictureBox2.Location = new global::System.Drawing.Point(409, 12);
		this.PictureBox2.Name = "PictureBox2";
		this.PictureBox2.Size = new global::System.Drawing.Size(100, 106);
		this.PictureBox2.TabIndex = 7;
		this.PictureBox2.TabStop = false;
		//
		//PictureBox3
		//
		this.PictureBox3.Image = ((global::System.Drawing.Image)resources.GetObject("PictureBox3.Image"));
		this.PictureBox3.Location = new global::System.Drawing.Point(242, 30);
		this.PictureBox3.Name = "PictureBox3";
		this.PictureBox3.Size = new global::System.Drawing.Size(100, 76);
		this.PictureBox3.TabIndex = 8;
		this.PictureBox3.TabStop = false;
		//
		//Label3
		//
		this.Label3.AutoSize = true;
		this.Label3.Font = new global::System.Drawing.Font("Trebuchet MS", 12.0f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
		this.Label3.Location = new global::System.Drawing.Point(181, 146);
		this.Label3.Name = "Label3";
		this.Label3.Size = new global::System.Drawing.Size(235, 22);
		this.Label3.TabIndex = 9;
		this.Label3.Text = "Convert Webpage to PDF Files";
		//
		//LinkLabel1
		//
		this.LinkLabel1.AutoSize = true;
		this.LinkLabel1.Font = new global::System.Drawing.Font("Trebuchet MS", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
		this.LinkLabel1.Location = new global::System.Drawing.Point(502, 331);
		this.LinkLabel1.Name = "LinkLabel1";
		this.LinkLabel1.Size = new global::System.Drawing.Size(97, 16);
		this.LinkLabel1.TabIndex = 11;
		this.LinkLabel1.TabStop = true;
		this.LinkLabel1.Text = "Bluefield Studio";
		//
		//Form1
		//
		this.AutoScaleDimensions = new global::System.Drawing.SizeF(6.0f, 16.0f);
		this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = global::System.Drawing.Color.Beige;
		this.ClientSize = new global::System.Drawing.Size(597, 352);
		this.Controls.Add(this.LinkLabel1);
		this.Controls.Add(this.Label3);
		this.Controls.Add(this.PictureBox3);
		this.Controls.Add(this.PictureBox2);
		this.Controls.Add(this.PictureBox1);
		this.Controls.Add(this.Button2);
		this.Controls.Add(this.Button1);
		this.Controls.Add(this.TextBox2);
		this.Controls.Add(this.Label2);
		this.Controls.Add(this.TextBox1);
		this.Controls.Add(this.Label1);
		this.Font = new global::System.Drawing.Font("Trebuchet MS", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
		this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.Fixed3D;
		this.Icon = (global::System.Drawing.Icon) (resources.GetObject("$this.Icon"));
		this.Margin = new global::System.Windows.Forms.Padding(3, 4, 3, 4);
		this.MaximizeBox = false;
		this.Name = "Form1";
		this.Opacity = 0.95;
		this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "HTML2PDF Converter";
		((global::System.ComponentModel.ISupportInitialize) this.PictureBox1).EndInit();
		((global::System.ComponentModel.ISupportInitialize) this.PictureBox2).EndInit();
		((global::System.ComponentModel.ISupportInitialize) this.PictureBox3).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	internal virtual global::System.Windows.Forms.Label Label1 { get; set; }
	internal virtual global::System.Windows.Forms.TextBox TextBox1 { get; set; }
	internal virtual global::System.Windows.Forms.Label Label2 { get; set; }
	internal virtual global::System.Windows.Forms.TextBox TextBox2 { get; set; }
	internal virtual global::System.Windows.Forms.SaveFileDialog SaveFileDialog1 { get; set; }
	internal virtual global::System.Windows.Forms.Button Button1 { get; set; }
	internal virtual global::System.Windows.Forms.Button Button2 { get; set; }
	internal virtual global::System.Windows.Forms.PictureBox PictureBox1 { get; set; }
	internal virtual global::System.Windows.Forms.PictureBox PictureBox2 { get; set; }
	internal virtual global::System.Windows.Forms.PictureBox PictureBox3 { get; set; }
	internal virtual global::System.Windows.Forms.Label Label3 { get; set; }
	internal virtual global::System.Windows.Forms.LinkLabel LinkLabel1 { get; set; }
#endregion
}
}
