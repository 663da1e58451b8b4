/*
 * Dialog for four pixel crop margins (up, down, left, right), remembered between runs in crop.ini
 * in the application's base directory. On load it fills the boxes from that file. On OK it parses
 * them into the public fields, writes them back, then closes, so callers read the fields after the
 * dialog ends.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Syvebex
{
	public partial class frmCrop : Form
	{
		// ::: 公開界面變數 :::
		public int _Up;
		public int _Down;
		public int _Left;
		public int _Right;

		public frmCrop()
		{
			Load += frmCrop_Load;
			InitializeComponent();
		}

		private void frmCrop_Load(object sender, EventArgs e)
		{
			try
			{
				// Lines are read in the order up, down, left, right, matching the order they are
				// written.
				using (var sr = System.IO.File.OpenText(AppDomain.CurrentDomain.BaseDirectory + "crop.ini"))
				{
					txtUp.Text = sr.ReadLine();
					txtDown.Text = sr.ReadLine();
					txtLeft.Text = sr.ReadLine();
					txtRight.Text = sr.ReadLine();
				}
			}
			catch (Exception ex)
			{
				// A failed read, such as a missing file, recreates the file with four zeros; a
				// failed write is ignored.
				try
				{
					using (var sw = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "crop.ini"))
					{
						sw.WriteLine(0);
						sw.WriteLine(0);
						sw.WriteLine(0);
						sw.WriteLine(0);
					}
				}
				catch (Exception)
				{
				}
			}
		}

		private void butOK_Click(object sender, EventArgs e)
		{
			try
			{
				// If parsing fails partway, fields already assigned keep their new values and the
				// form stays open.
				_Up = Conversions.ToInteger(txtUp.Text);
				_Down = Conversions.ToInteger(txtDown.Text);
				_Left = Conversions.ToInteger(txtLeft.Text);
				_Right = Conversions.ToInteger(txtRight.Text);
			}
			catch (Exception ex)
			{
				MessageBox.Show("frmCrop.butOK_Click() Error" + Constants.vbCrLf + ex.Message, "數值錯誤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			try
			{
				using (var sw = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "crop.ini"))
				{
					sw.WriteLine(_Up);
					sw.WriteLine(_Down);
					sw.WriteLine(_Left);
					sw.WriteLine(_Right);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("frmCrop.butOK_Click() Error" + Constants.vbCrLf + ex.ToString(), "存檔錯誤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			// The form closes even when saving failed, since the fields already hold the parsed
			// values.
			Close();
		}
	}

}
