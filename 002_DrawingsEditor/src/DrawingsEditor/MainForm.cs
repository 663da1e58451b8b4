using System.Windows.Forms;

namespace DrawingsEditor
{
    /// <summary>
    /// The main window: it hosts the drawings editor at its designed size.
    /// </summary>
    public class MainForm : Form
    {
        private FmDrawingsEditor fmDrawingsEditor = new FmDrawingsEditor();

        public MainForm()
        {
            this.Text = "專利圖式製作小工具";
            this.ClientSize = fmDrawingsEditor.Size;
            this.StartPosition = FormStartPosition.CenterScreen;
            fmDrawingsEditor.Dock = DockStyle.Fill;
            this.Controls.Add(fmDrawingsEditor);
        }
    }
}
