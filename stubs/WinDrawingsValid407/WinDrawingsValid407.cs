// Stand-in for WinDrawingsValid407.WinDrawingsValid407, the Word add-in's window that lists the drawing check's
// messages: a plain form showing the messages (html) with the last reported image file (file) as its title.
using System.Text;
using System.Windows.Forms;

namespace WinDrawingsValid407
{
    public class WinDrawingsValid407 : Form
    {
        public string file;
        public StringBuilder html;

        public WinDrawingsValid407()
        {
            Width = 640;
            Height = 480;
            StartPosition = FormStartPosition.CenterScreen;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            Text = file;
            Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = html?.ToString() });
            base.OnLoad(e);
        }
    }
}
