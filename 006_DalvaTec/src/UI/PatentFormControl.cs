/*
 * Shows one of three stacked radio-button panels at a time, switched by the toolbar buttons. All
 * three panels are Fill-docked in the same parent, so z-order alone decides which is visible. Each
 * click handler raises its panel and moves the selection background to the pressed button. Checked
 * radios stay separate per panel across switches.
 */
using System;
using System.Windows.Forms;

namespace DalvaTec.UI
{
    public partial class PatentFormControl : UserControl
    {
        /// <summary>
        /// Form picker: one Fill-docked radio panel per toolbar tab; ConvertPanel reads the checked
        /// radio of the panel in front.
        /// </summary>
        public PatentFormControl()
        {
            InitializeComponent();
            // Matches the designer's starting highlight on toolStripButton1, so the visible panel
            // and the highlighted button agree before any click.
            this.FormChoosePanel1.BringToFront();
        }

        #region ToolStripButton
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.FormChoosePanel1.BringToFront();
            this.toolStripButton1.BackgroundImage = Properties.Resources.ToolBarkSelectBg;
            // Clearing the other two keeps exactly one button highlighted; every handler repeats
            // this three-line pattern, so a new tab needs a line in each.
            this.toolStripButton2.BackgroundImage = null;
            this.toolStripButton3.BackgroundImage = null;
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            this.FormChoosePanel2.BringToFront();
            this.toolStripButton1.BackgroundImage = null;
            this.toolStripButton2.BackgroundImage = Properties.Resources.ToolBarkSelectBg;
            this.toolStripButton3.BackgroundImage = null;
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            this.FormChoosePanel3.BringToFront();
            this.toolStripButton1.BackgroundImage = null;
            this.toolStripButton2.BackgroundImage = null;
            this.toolStripButton3.BackgroundImage = Properties.Resources.ToolBarkSelectBg;
        }
        #endregion
    }
}
