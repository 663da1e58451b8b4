/*
 * Shows a toolbar of six buttons over six stacked panels of radio buttons, and switches which
 * panel shows when a button is clicked. All six panels are docked to fill the same parent, so they
 * overlap exactly and whichever was brought to front last hides the others. Each click handler
 * brings its own panel forward, gives its own button the selected background image and clears that
 * image from the other five buttons. Radio buttons are grouped by their parent panel, so each
 * panel keeps its own checked choice when another panel is shown.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Web.WebView2.WinForms;

using DalvaTec.Properties;

namespace DalvaTec.UI
{
    public partial class TrademarkFormControl : UserControl
    {
        /// <summary>
        /// InitializeComponent has to run first because it creates the panels. The first panel
        /// starts in front, but no button gets the selected image here, so none looks selected
        /// until the first click.
        /// </summary>
        public TrademarkFormControl()
        {
            InitializeComponent();
            this.FormChoosePanel1.BringToFront(); 
        }

        #region ToolStripButton
        /// <summary>
        /// All six handlers repeat this pattern: button N shows panel N. A new button would need a
        /// null line added to every handler, or two buttons could keep the selected image at once.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.FormChoosePanel1.BringToFront();
            this.toolStripButton1.BackgroundImage = Properties.Resources.ToolBarkSelectBg;
            this.toolStripButton2.BackgroundImage = null;
            this.toolStripButton3.BackgroundImage = null;
            this.toolStripButton4.BackgroundImage = null;
            this.toolStripButton5.BackgroundImage = null;
            this.toolStripButton6.BackgroundImage = null;
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            this.FormChoosePanel2.BringToFront();
            this.toolStripButton1.BackgroundImage = null;
            this.toolStripButton2.BackgroundImage = Properties.Resources.ToolBarkSelectBg;
            this.toolStripButton3.BackgroundImage = null;
            this.toolStripButton4.BackgroundImage = null;
            this.toolStripButton5.BackgroundImage = null;
            this.toolStripButton6.BackgroundImage = null;
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            this.FormChoosePanel3.BringToFront();
            this.toolStripButton1.BackgroundImage = null;
            this.toolStripButton2.BackgroundImage = null;
            this.toolStripButton3.BackgroundImage = Properties.Resources.ToolBarkSelectBg;
            this.toolStripButton4.BackgroundImage = null;
            this.toolStripButton5.BackgroundImage = null;
            this.toolStripButton6.BackgroundImage = null;
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            this.FormChoosePanel4.BringToFront();
            this.toolStripButton1.BackgroundImage = null;
            this.toolStripButton2.BackgroundImage = null;
            this.toolStripButton3.BackgroundImage = null;
            this.toolStripButton4.BackgroundImage = Properties.Resources.ToolBarkSelectBg;
            this.toolStripButton5.BackgroundImage = null;
            this.toolStripButton6.BackgroundImage = null;
        }
               
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            this.FormChoosePanel5.BringToFront();
            this.toolStripButton1.BackgroundImage = null;
            this.toolStripButton2.BackgroundImage = null;
            this.toolStripButton3.BackgroundImage = null;
            this.toolStripButton4.BackgroundImage = null;
            this.toolStripButton5.BackgroundImage = Properties.Resources.ToolBarkSelectBg;
            this.toolStripButton6.BackgroundImage = null;
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            this.FormChoosePanel6.BringToFront();
            this.toolStripButton1.BackgroundImage = null;
            this.toolStripButton2.BackgroundImage = null;
            this.toolStripButton3.BackgroundImage = null;
            this.toolStripButton4.BackgroundImage = null;
            this.toolStripButton5.BackgroundImage = null;
            this.toolStripButton6.BackgroundImage = Properties.Resources.ToolBarkSelectBg;
        }
        #endregion

        #region MouseStyle
        /// <summary>
        /// Setting the cursor on the user control also changes it over any child control that does
        /// not set its own cursor.
        /// </summary>
        void MouseStyle_Hand(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        void MouseStyle_Arrow(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void radioBtn_P0101_CheckedChanged(object sender, EventArgs e)
        {

        }

        #endregion
    }
}
