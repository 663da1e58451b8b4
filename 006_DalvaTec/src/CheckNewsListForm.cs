/*
 * Shows one notice whose TITLE text and sn attribute come from the XmlNode given to the
 * constructor. When the confirm button is pressed with the opt-out box ticked, it reloads
 * NewsList.xml from the application base directory and sets SHOW_NEWLIST to "0" on each News
 * element with the same sn, then saves the file. The link label opens an external page through
 * xdg-open, and hovering over it shows that address in a tooltip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO.Compression;
using System.Diagnostics;

namespace DalvaTec
{
    public partial class CheckNewsListForm : Form
    {
        public CheckNewsListForm(XmlNode NewsList, string CreateTime)
        {
            CreTime = CreateTime;
            NewsSN = NewsList.Attributes["sn"].Value.ToString();
            TITLE = NewsList.SelectSingleNode("TITLE").InnerText;
            // TITLE is copied into the text box only after InitializeComponent, because the
            // designer code fills it with placeholder text.
            InitializeComponent();
            MsgTextBox.Text = TITLE;
        }

        /// <summary>
        /// The confirm button also has DialogResult.OK, so the form closes once this handler
        /// returns.
        /// </summary>
        private void buttonyes_Click(object sender, EventArgs e)
        {
            if (CKCancelShowNews.Checked)
            {
                XmlDocument NewsListDoc = new XmlDocument();
                NewsListDoc.Load(NewsListXMLPath);
                XmlNodeList NewsLists = NewsListDoc.SelectNodes("//News");
                string thisNewsSN;
                foreach (XmlNode thisNews in NewsLists)
                {
                    thisNewsSN = thisNews.Attributes["sn"].Value.ToString();
                    // This is a plain string comparison with no early exit, so every News entry
                    // that shares the sn is hidden.
                    if (thisNewsSN == NewsSN)
                    {
                        thisNews.SelectSingleNode("SHOW_NEWLIST").InnerText = "0";
                    }
                }
                NewsListDoc.Save(NewsListXMLPath);
            }
        }

        private void updatelabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("xdg-open", "\"https://portal.example/S045/RealTimeServlet\"");
        }

        private void updatelabel_MouseHover(object sender, EventArgs e)
        {
            System.Windows.Forms.ToolTip ToolTip1 = new System.Windows.Forms.ToolTip();
            Point loc = updatelabel.Location;
            string LoginUrl = "https://portal.example/S045/RealTimeServlet";
            ToolTip1.ToolTipTitle = "連結網址：";
            // The tooltip is placed at the label's location plus (72, 50) in form coordinates and
            // disappears after 4500 ms.
            ToolTip1.Show(LoginUrl, this, (loc.X + 72), (loc.Y + 50), 4500);
        }
    }
}
