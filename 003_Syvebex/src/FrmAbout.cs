/*
 * An about dialog built with Windows Forms. The constructor subscribes the Load handler and then
 * builds every control from the form's resource file. On load, version and credit lines are
 * appended to the text panel. The close button closes the form.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;


namespace Syvebex
{
	public class FrmAbout : Form
	{
		public FrmAbout()
		{
			// Subscribing before InitializeComponent is harmless, because Load is only raised when
			// the form is first shown, and by then Label2 already exists.
			Load += frmAbout_load;
			InitializeComponent();
		}
		# region "Windows Form Designer generated code "
		// Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// The null check keeps Dispose from failing when no component container was ever
			// created.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		// Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		private Label withEventsField_LblDisclaimer;
		public virtual Label LblDisclaimer
		{
			get { return withEventsField_LblDisclaimer; }
			set
			{
				withEventsField_LblDisclaimer = value;
			}
		}
		private Label withEventsField_LblVersion;
		public virtual Label LblVersion
		{
			get { return withEventsField_LblVersion; }
			set
			{
				withEventsField_LblVersion = value;
			}
		}
		private Label withEventsField_Line10;
		public virtual Label Line10
		{
			get { return withEventsField_Line10; }
			set
			{
				withEventsField_Line10 = value;
			}
		}
		private Label withEventsField_LblTitle;
		public virtual Label LblTitle
		{
			get { return withEventsField_LblTitle; }
			set
			{
				withEventsField_LblTitle = value;
			}
		}
		private PictureBox withEventsField_PicIcon;
		public virtual PictureBox PicIcon
		{
			get { return withEventsField_PicIcon; }
			set
			{
				withEventsField_PicIcon = value;
			}
		}
		private Label withEventsField_Label1;
		internal virtual Label Label1
		{
			get { return withEventsField_Label1; }
			set
			{
				withEventsField_Label1 = value;
			}
		}
		private Label withEventsField_Label2;
		internal virtual Label Label2
		{
			get { return withEventsField_Label2; }
			set
			{
				withEventsField_Label2 = value;
			}
		}
		private Button withEventsField_btnCloseForm;
		internal virtual Button btnCloseForm
		{
			get { return withEventsField_btnCloseForm; }
			set
			{
				// The old button's Click handler is detached before the new button is stored.
				// Swapping or clearing the button therefore never leaves a duplicate or stale
				// handler.
				if (withEventsField_btnCloseForm != null)
				{
					withEventsField_btnCloseForm.Click -= btnCloseForm_Click;
				}
				withEventsField_btnCloseForm = value;
				if (withEventsField_btnCloseForm != null)
				{
					withEventsField_btnCloseForm.Click += btnCloseForm_Click;
				}
			}
		}
		/// <summary>
		/// Casting null to Point or Size would throw, so a missing Location or Size resource falls
		/// back to an empty (0,0) value.
		/// </summary>
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmAbout));
			this.LblDisclaimer = new System.Windows.Forms.Label();
			this.LblVersion = new System.Windows.Forms.Label();
			this.Line10 = new System.Windows.Forms.Label();
			this.LblTitle = new System.Windows.Forms.Label();
			this.PicIcon = new System.Windows.Forms.PictureBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.btnCloseForm = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.LblDisclaimer.AccessibleDescription = resources.GetString("lblDisclaimer.AccessibleDescription");
			this.LblDisclaimer.AccessibleName = resources.GetString("lblDisclaimer.AccessibleName");
			this.LblDisclaimer.Anchor = (AnchorStyles)Conversions.ToInteger(resources.GetObject("lblDisclaimer.Anchor"));
			this.LblDisclaimer.AutoSize = Conversions.ToBoolean(resources.GetObject("lblDisclaimer.AutoSize"));
			this.LblDisclaimer.BackColor = SystemColors.Control;
			this.LblDisclaimer.Cursor = Cursors.Default;
			this.LblDisclaimer.Dock = (DockStyle)Conversions.ToInteger(resources.GetObject("lblDisclaimer.Dock"));
			this.LblDisclaimer.Enabled = Conversions.ToBoolean(resources.GetObject("lblDisclaimer.Enabled"));
			this.LblDisclaimer.Font = (Font)resources.GetObject("lblDisclaimer.Font");
			this.LblDisclaimer.ForeColor = Color.Black;
			this.LblDisclaimer.Image = (Image)resources.GetObject("lblDisclaimer.Image");
			this.LblDisclaimer.ImageAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("lblDisclaimer.ImageAlign"));
			this.LblDisclaimer.ImageIndex = Conversions.ToInteger(resources.GetObject("lblDisclaimer.ImageIndex"));
			this.LblDisclaimer.ImeMode = (ImeMode)Conversions.ToInteger(resources.GetObject("lblDisclaimer.ImeMode"));
            Point point = new Point();
            Point location;
            if (resources.GetObject("lblDisclaimer.Location") == null)
			{
				location = point;
			}
			else
			{
				location = (Point)resources.GetObject("lblDisclaimer.Location");
			}
			this.LblDisclaimer.Location = location;
			this.LblDisclaimer.Name = "lblDisclaimer";
			this.LblDisclaimer.RightToLeft = (RightToLeft)Conversions.ToInteger(resources.GetObject("lblDisclaimer.RightToLeft"));
            Size size = new Size();
            Size size2;
            if (resources.GetObject("lblDisclaimer.Size") == null)
			{
				size2 = size;
			}
			else
			{
				size2 = (Size)resources.GetObject("lblDisclaimer.Size");
			}
			this.LblDisclaimer.Size = size2;
			this.LblDisclaimer.TabIndex = Conversions.ToInteger(resources.GetObject("lblDisclaimer.TabIndex"));
			this.LblDisclaimer.Text = resources.GetString("lblDisclaimer.Text");
			this.LblDisclaimer.TextAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("lblDisclaimer.TextAlign"));
			this.LblDisclaimer.Visible = Conversions.ToBoolean(resources.GetObject("lblDisclaimer.Visible"));
			this.LblVersion.AccessibleDescription = resources.GetString("lblVersion.AccessibleDescription");
			this.LblVersion.AccessibleName = resources.GetString("lblVersion.AccessibleName");
			this.LblVersion.Anchor = (AnchorStyles)Conversions.ToInteger(resources.GetObject("lblVersion.Anchor"));
			this.LblVersion.AutoSize = Conversions.ToBoolean(resources.GetObject("lblVersion.AutoSize"));
			this.LblVersion.BackColor = SystemColors.Control;
			this.LblVersion.Cursor = Cursors.Default;
			this.LblVersion.Dock = (DockStyle)Conversions.ToInteger(resources.GetObject("lblVersion.Dock"));
			this.LblVersion.Enabled = Conversions.ToBoolean(resources.GetObject("lblVersion.Enabled"));
			this.LblVersion.Font = (Font)resources.GetObject("lblVersion.Font");
			this.LblVersion.ForeColor = SystemColors.ControlText;
			this.LblVersion.Image = (Image)resources.GetObject("lblVersion.Image");
			this.LblVersion.ImageAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("lblVersion.ImageAlign"));
			this.LblVersion.ImageIndex = Conversions.ToInteger(resources.GetObject("lblVersion.ImageIndex"));
			this.LblVersion.ImeMode = (ImeMode)Conversions.ToInteger(resources.GetObject("lblVersion.ImeMode"));
            Point point2 = new Point();
            Point location2;
            if (resources.GetObject("lblVersion.Location") == null)
			{
				location2 = point2;
			}
			else
			{
				location2 = (Point)resources.GetObject("lblVersion.Location");
			}
			this.LblVersion.Location = location2;
			this.LblVersion.Name = "lblVersion";
			this.LblVersion.RightToLeft = (RightToLeft)Conversions.ToInteger(resources.GetObject("lblVersion.RightToLeft"));
            Size size3 = new Size();
            Size size4;
            if (resources.GetObject("lblVersion.Size") == null)
			{
				size4 = size3;
			}
			else
			{
				size4 = (Size)resources.GetObject("lblVersion.Size");
			}
			this.LblVersion.Size = size4;
			this.LblVersion.TabIndex = Conversions.ToInteger(resources.GetObject("lblVersion.TabIndex"));
			this.LblVersion.Text = resources.GetString("lblVersion.Text");
			this.LblVersion.TextAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("lblVersion.TextAlign"));
			this.LblVersion.Visible = Conversions.ToBoolean(resources.GetObject("lblVersion.Visible"));
			this.Line10.AccessibleDescription = resources.GetString("_Line1_0.AccessibleDescription");
			this.Line10.AccessibleName = resources.GetString("_Line1_0.AccessibleName");
			this.Line10.Anchor = (AnchorStyles)Conversions.ToInteger(resources.GetObject("_Line1_0.Anchor"));
			this.Line10.AutoSize = Conversions.ToBoolean(resources.GetObject("_Line1_0.AutoSize"));
			this.Line10.BackColor = Color.Red;
			this.Line10.BorderStyle = BorderStyle.FixedSingle;
			this.Line10.Dock = (DockStyle)Conversions.ToInteger(resources.GetObject("_Line1_0.Dock"));
			this.Line10.Enabled = Conversions.ToBoolean(resources.GetObject("_Line1_0.Enabled"));
			this.Line10.Font = (Font)resources.GetObject("_Line1_0.Font");
			this.Line10.ForeColor = Color.Black;
			this.Line10.Image = (Image)resources.GetObject("_Line1_0.Image");
			this.Line10.ImageAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("_Line1_0.ImageAlign"));
			this.Line10.ImageIndex = Conversions.ToInteger(resources.GetObject("_Line1_0.ImageIndex"));
			this.Line10.ImeMode = (ImeMode)Conversions.ToInteger(resources.GetObject("_Line1_0.ImeMode"));
            Point point3 = new Point();
            Point location3;
            if (resources.GetObject("_Line1_0.Location") == null)
			{
				location3 = point3;
			}
			else
			{
				location3 = (Point)resources.GetObject("_Line1_0.Location");
			}
			this.Line10.Location = location3;
			this.Line10.Name = "_Line1_0";
			this.Line10.RightToLeft = (RightToLeft)Conversions.ToInteger(resources.GetObject("_Line1_0.RightToLeft"));
            Size size5 = new Size();
            Size size6;
            if (resources.GetObject("_Line1_0.Size") == null)
			{
				size6 = size5;
			}
			else
			{
				size6 = (Size)resources.GetObject("_Line1_0.Size");
			}
			this.Line10.Size = size6;
			this.Line10.TabIndex = Conversions.ToInteger(resources.GetObject("_Line1_0.TabIndex"));
			this.Line10.Text = resources.GetString("_Line1_0.Text");
			this.Line10.TextAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("_Line1_0.TextAlign"));
			this.Line10.Visible = Conversions.ToBoolean(resources.GetObject("_Line1_0.Visible"));
			this.LblTitle.AccessibleDescription = resources.GetString("lblTitle.AccessibleDescription");
			this.LblTitle.AccessibleName = resources.GetString("lblTitle.AccessibleName");
			this.LblTitle.Anchor = (AnchorStyles)Conversions.ToInteger(resources.GetObject("lblTitle.Anchor"));
			this.LblTitle.AutoSize = Conversions.ToBoolean(resources.GetObject("lblTitle.AutoSize"));
			this.LblTitle.BackColor = SystemColors.Control;
			this.LblTitle.Cursor = Cursors.Default;
			this.LblTitle.Dock = (DockStyle)Conversions.ToInteger(resources.GetObject("lblTitle.Dock"));
			this.LblTitle.Enabled = Conversions.ToBoolean(resources.GetObject("lblTitle.Enabled"));
			this.LblTitle.Font = (Font)resources.GetObject("lblTitle.Font");
			this.LblTitle.ForeColor = Color.Black;
			this.LblTitle.Image = (Image)resources.GetObject("lblTitle.Image");
			this.LblTitle.ImageAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("lblTitle.ImageAlign"));
			this.LblTitle.ImageIndex = Conversions.ToInteger(resources.GetObject("lblTitle.ImageIndex"));
			this.LblTitle.ImeMode = (ImeMode)Conversions.ToInteger(resources.GetObject("lblTitle.ImeMode"));
            Point point4 = new Point();
            Point location4;
            if (resources.GetObject("lblTitle.Location") == null)
			{
				location4 = point4;
			}
			else
			{
				location4 = (Point)resources.GetObject("lblTitle.Location");
			}
			this.LblTitle.Location = location4;
			this.LblTitle.Name = "lblTitle";
			this.LblTitle.RightToLeft = (RightToLeft)Conversions.ToInteger(resources.GetObject("lblTitle.RightToLeft"));
            Size size7 = new Size();
            Size size8;
            if (resources.GetObject("lblTitle.Size") == null)
			{
				size8 = size7;
			}
			else
			{
				size8 = (Size)resources.GetObject("lblTitle.Size");
			}
			this.LblTitle.Size = size8;
			this.LblTitle.TabIndex = Conversions.ToInteger(resources.GetObject("lblTitle.TabIndex"));
			this.LblTitle.Text = resources.GetString("lblTitle.Text");
			this.LblTitle.TextAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("lblTitle.TextAlign"));
			this.LblTitle.Visible = Conversions.ToBoolean(resources.GetObject("lblTitle.Visible"));
			this.PicIcon.AccessibleDescription = resources.GetString("picIcon.AccessibleDescription");
			this.PicIcon.AccessibleName = resources.GetString("picIcon.AccessibleName");
			this.PicIcon.Anchor = (AnchorStyles)Conversions.ToInteger(resources.GetObject("picIcon.Anchor"));
			this.PicIcon.BackColor = SystemColors.Control;
			this.PicIcon.BackgroundImage = (Image)resources.GetObject("picIcon.BackgroundImage");
			this.PicIcon.Cursor = Cursors.Default;
			this.PicIcon.Dock = (DockStyle)Conversions.ToInteger(resources.GetObject("picIcon.Dock"));
			this.PicIcon.Enabled = Conversions.ToBoolean(resources.GetObject("picIcon.Enabled"));
			this.PicIcon.Font = (Font)resources.GetObject("picIcon.Font");
			this.PicIcon.ForeColor = SystemColors.ControlText;
			this.PicIcon.Image = (Image)resources.GetObject("picIcon.Image");
			this.PicIcon.ImeMode = (ImeMode)Conversions.ToInteger(resources.GetObject("picIcon.ImeMode"));
            Point point5 = new Point();
            Point location5;
            if (resources.GetObject("picIcon.Location") == null)
			{
				location5 = point5;
			}
			else
			{
				location5 = (Point)resources.GetObject("picIcon.Location");
			}
			this.PicIcon.Location = location5;
			this.PicIcon.Name = "picIcon";
			this.PicIcon.RightToLeft = (RightToLeft)Conversions.ToInteger(resources.GetObject("picIcon.RightToLeft"));
            Size size9 = new Size();
            Size size10;
            if (resources.GetObject("picIcon.Size") == null)
			{
				size10 = size9;
			}
			else
			{
				size10 = (Size)resources.GetObject("picIcon.Size");
			}
			this.PicIcon.Size = size10;
			this.PicIcon.SizeMode = (PictureBoxSizeMode)Conversions.ToInteger(resources.GetObject("picIcon.SizeMode"));
			this.PicIcon.TabIndex = Conversions.ToInteger(resources.GetObject("picIcon.TabIndex"));
			this.PicIcon.TabStop = false;
			this.PicIcon.Text = resources.GetString("picIcon.Text");
			this.PicIcon.Visible = Conversions.ToBoolean(resources.GetObject("picIcon.Visible"));
			this.Label1.AccessibleDescription = resources.GetString("Label1.AccessibleDescription");
			this.Label1.AccessibleName = resources.GetString("Label1.AccessibleName");
			this.Label1.Anchor = (AnchorStyles)Conversions.ToInteger(resources.GetObject("Label1.Anchor"));
			this.Label1.AutoSize = Conversions.ToBoolean(resources.GetObject("Label1.AutoSize"));
			this.Label1.Dock = (DockStyle)Conversions.ToInteger(resources.GetObject("Label1.Dock"));
			this.Label1.Enabled = Conversions.ToBoolean(resources.GetObject("Label1.Enabled"));
			this.Label1.Font = (Font)resources.GetObject("Label1.Font");
			this.Label1.Image = (Image)resources.GetObject("Label1.Image");
			this.Label1.ImageAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("Label1.ImageAlign"));
			this.Label1.ImageIndex = Conversions.ToInteger(resources.GetObject("Label1.ImageIndex"));
			this.Label1.ImeMode = (ImeMode)Conversions.ToInteger(resources.GetObject("Label1.ImeMode"));
            Point point6 = new Point();
            Point location6;
            if (resources.GetObject("Label1.Location") == null)
			{
				location6 = point6;
			}
			else
			{
				location6 = (Point)resources.GetObject("Label1.Location");
			}
			this.Label1.Location = location6;
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = (RightToLeft)Conversions.ToInteger(resources.GetObject("Label1.RightToLeft"));
            Size size11 = new Size();
            Size size12;
            if (resources.GetObject("Label1.Size") == null)
			{
				size12 = size11;
			}
			else
			{
				size12 = (Size)resources.GetObject("Label1.Size");
			}
			this.Label1.Size = size12;
			this.Label1.TabIndex = Conversions.ToInteger(resources.GetObject("Label1.TabIndex"));
			this.Label1.Text = resources.GetString("Label1.Text");
			this.Label1.TextAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("Label1.TextAlign"));
			this.Label1.Visible = Conversions.ToBoolean(resources.GetObject("Label1.Visible"));
			this.Label2.AccessibleDescription = resources.GetString("Label2.AccessibleDescription");
			this.Label2.AccessibleName = resources.GetString("Label2.AccessibleName");
			this.Label2.Anchor = (AnchorStyles)Conversions.ToInteger(resources.GetObject("Label2.Anchor"));
			this.Label2.AutoSize = Conversions.ToBoolean(resources.GetObject("Label2.AutoSize"));
			this.Label2.BackColor = SystemColors.Window;
			this.Label2.BorderStyle = BorderStyle.FixedSingle;
			this.Label2.Dock = (DockStyle)Conversions.ToInteger(resources.GetObject("Label2.Dock"));
			this.Label2.Enabled = Conversions.ToBoolean(resources.GetObject("Label2.Enabled"));
			this.Label2.Font = (Font)resources.GetObject("Label2.Font");
			this.Label2.Image = (Image)resources.GetObject("Label2.Image");
			this.Label2.ImageAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("Label2.ImageAlign"));
			this.Label2.ImageIndex = Conversions.ToInteger(resources.GetObject("Label2.ImageIndex"));
			this.Label2.ImeMode = (ImeMode)Conversions.ToInteger(resources.GetObject("Label2.ImeMode"));
            Point point7 = new Point();
            Point location7;
            if (resources.GetObject("Label2.Location") == null)
			{
				location7 = point7;
			}
			else
			{
				location7 = (Point)resources.GetObject("Label2.Location");
			}
			this.Label2.Location = location7;
			this.Label2.Name = "Label2";
			this.Label2.RightToLeft = (RightToLeft)Conversions.ToInteger(resources.GetObject("Label2.RightToLeft"));
            Size size13 = new Size();
            Size size14;
            if (resources.GetObject("Label2.Size") == null)
			{
				size14 = size13;
			}
			else
			{
				size14 = (Size)resources.GetObject("Label2.Size");
			}
			this.Label2.Size = size14;
			this.Label2.TabIndex = Conversions.ToInteger(resources.GetObject("Label2.TabIndex"));
			this.Label2.Text = resources.GetString("Label2.Text");
			this.Label2.TextAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("Label2.TextAlign"));
			this.Label2.Visible = Conversions.ToBoolean(resources.GetObject("Label2.Visible"));
			this.btnCloseForm.AccessibleDescription = resources.GetString("btnCloseForm.AccessibleDescription");
			this.btnCloseForm.AccessibleName = resources.GetString("btnCloseForm.AccessibleName");
			this.btnCloseForm.Anchor = (AnchorStyles)Conversions.ToInteger(resources.GetObject("btnCloseForm.Anchor"));
			this.btnCloseForm.BackgroundImage = (Image)resources.GetObject("btnCloseForm.BackgroundImage");
			this.btnCloseForm.Dock = (DockStyle)Conversions.ToInteger(resources.GetObject("btnCloseForm.Dock"));
			this.btnCloseForm.Enabled = Conversions.ToBoolean(resources.GetObject("btnCloseForm.Enabled"));
            this.btnCloseForm.FlatStyle = (FlatStyle)Conversions.ToInteger(resources.GetObject("btnCloseForm.FlatStyle"));
			this.btnCloseForm.Font = (Font)resources.GetObject("btnCloseForm.Font");
			this.btnCloseForm.Image = (Image)resources.GetObject("btnCloseForm.Image");
			this.btnCloseForm.ImageAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("btnCloseForm.ImageAlign"));
			this.btnCloseForm.ImageIndex = Conversions.ToInteger(resources.GetObject("btnCloseForm.ImageIndex"));
			this.btnCloseForm.ImeMode = (ImeMode)Conversions.ToInteger(resources.GetObject("btnCloseForm.ImeMode"));
            Point point8 = new Point();
            Point location8;
            if (resources.GetObject("btnCloseForm.Location") == null)
			{
				location8 = point8;
			}
			else
			{
				location8 = (Point)resources.GetObject("btnCloseForm.Location");
			}
			this.btnCloseForm.Location = location8;
			this.btnCloseForm.Name = "btnCloseForm";
			this.btnCloseForm.RightToLeft = (RightToLeft)Conversions.ToInteger(resources.GetObject("btnCloseForm.RightToLeft"));
            Size size15 = new Size();
            Size size16;
            if (resources.GetObject("btnCloseForm.Size") == null)
			{
				size16 = size15;
			}
			else
			{
				size16 = (Size)resources.GetObject("btnCloseForm.Size");
			}
			this.btnCloseForm.Size = size16;
			this.btnCloseForm.TabIndex = Conversions.ToInteger(resources.GetObject("btnCloseForm.TabIndex"));
			this.btnCloseForm.Text = resources.GetString("btnCloseForm.Text");
			this.btnCloseForm.TextAlign = (ContentAlignment)Conversions.ToInteger(resources.GetObject("btnCloseForm.TextAlign"));
			this.btnCloseForm.Visible = Conversions.ToBoolean(resources.GetObject("btnCloseForm.Visible"));
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
            Size size17 = new Size();
            Size autoScaleBaseSize;
            if (resources.GetObject("$this.AutoScaleBaseSize") == null)
			{
				autoScaleBaseSize = size17;
			}
			else
			{
				autoScaleBaseSize = (Size)resources.GetObject("$this.AutoScaleBaseSize");
			}
			this.AutoScaleBaseSize = autoScaleBaseSize;
			this.AutoScroll = Conversions.ToBoolean(resources.GetObject("$this.AutoScroll"));
            Size size18 = new Size();
            Size autoScrollMargin;
            if (resources.GetObject("$this.AutoScrollMargin") == null)
			{
				autoScrollMargin = size18;
			}
			else
			{
				autoScrollMargin = (Size)resources.GetObject("$this.AutoScrollMargin");
			}
			this.AutoScrollMargin = autoScrollMargin;
            Size size19 = new Size();
            Size autoScrollMinSize;
            if (resources.GetObject("$this.AutoScrollMinSize") == null)
			{
				autoScrollMinSize = size19;
			}
			else
			{
				autoScrollMinSize = (Size)resources.GetObject("$this.AutoScrollMinSize");
			}
			this.AutoScrollMinSize = autoScrollMinSize;
			this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            Size size20 = new Size();
            Size clientSize;
            if (resources.GetObject("$this.ClientSize") == null)
			{
				clientSize = size20;
			}
			else
			{
				clientSize = (Size)resources.GetObject("$this.ClientSize");
			}
			this.ClientSize = clientSize;
			this.Controls.Add(this.btnCloseForm);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.PicIcon);
			this.Controls.Add(this.LblDisclaimer);
			this.Controls.Add(this.LblVersion);
			this.Controls.Add(this.Line10);
			this.Controls.Add(this.LblTitle);
			this.Enabled = Conversions.ToBoolean(resources.GetObject("$this.Enabled"));
			this.Font = (Font)resources.GetObject("$this.Font");
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = (ImeMode)Conversions.ToInteger(resources.GetObject("$this.ImeMode"));
            Point point9 = new Point();
            Point location9;
            if (resources.GetObject("$this.Location") == null)
			{
				location9 = point9;
			}
			else
			{
				location9 = (Point)resources.GetObject("$this.Location");
			}
			this.Location = location9;
			this.MaximizeBox = false;
            Size size21 = new Size();
            Size maximumSize;
            if (resources.GetObject("$this.MaximumSize") == null)
			{
				maximumSize = size21;
			}
			else
			{
				maximumSize = (Size)resources.GetObject("$this.MaximumSize");
			}
			this.MaximumSize = maximumSize;
			this.MinimizeBox = false;
            Size size22 = new Size();
            Size minimumSize;
            if (resources.GetObject("$this.MinimumSize") == null)
			{
				minimumSize = size22;
			}
			else
			{
				minimumSize = (Size)resources.GetObject("$this.MinimumSize");
			}
			this.MinimumSize = minimumSize;
			this.Name = "frmAbout";
			this.RightToLeft = (RightToLeft)Conversions.ToInteger(resources.GetObject("$this.RightToLeft"));
			this.ShowInTaskbar = false;
			this.StartPosition = (FormStartPosition)Conversions.ToInteger(resources.GetObject("$this.StartPosition"));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);
			
		}
		#endregion
		private void frmAbout_load(object sender, EventArgs e)
		{
            string versionInfo;
			versionInfo = "1.0.0";
			// The lines are appended with +=, so Label2's resource text stays first. Every
			// appended line ends with CRLF except the last.
			Label2.Text += "\r\n版本編號：" + versionInfo + "\r\n";
			Label2.Text += "建立日期：" + "98/07/16" + "\r\n";
			Label2.Text += "版權所有：" + "範例機關 https://www.owner.example" + "\r\n";
			Label2.Text += "承包廠商：" + "範例軟體公司 https://www.vendor.example";
		}
		private void btnCloseForm_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
