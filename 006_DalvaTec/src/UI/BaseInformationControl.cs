using System;
using System.Windows.Forms;

namespace DalvaTec.UI
{
    public partial class BaseInformationControl : UserControl
    {
        /// <summary>
        /// Form picker: one Fill-docked radio panel per toolbar tab; ConvertPanel reads the checked
        /// radio of the panel in front.
        /// </summary>
        public BaseInformationControl()
        {
            InitializeComponent();
            this.FormChoosePanel1.BringToFront();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.FormChoosePanel1.BringToFront();
        }
    }
}
