/*
 * Runs the converter's main window. Four left-hand buttons each raise one full-size form control
 * inside rightPanel, mark themselves orange with their alternate image, and show or hide
 * convertPanel's chkWithBaseInf box, while the conversion panel stays docked below. Construction
 * starts on the patent view and then runs the announcement check synchronously. That check fetches
 * server XML, compares its 12-digit createtime with a cached NewsList.xml beside the executable,
 * rebuilds the cache when the server copy is newer, and shows flagged announcements inside their
 * time window as modal dialogs. Side icons open help, an email draft, the update status and a
 * second form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DalvaTec.Util;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;

namespace DalvaTec.Html2Pdf
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Holds btnPatten's back color as captured on mouse enter or hover; btnPatten_Click
        /// applies it before setting the final orange.
        /// </summary>
        Color color1;
        Color color2;

        ConvertParser.ConvertHTML2PDF convertHTML2PDF;
        /// <summary>
        /// Shared static logger named "AppLogger", used by the static announcement methods, which
        /// have no instance to work with.
        /// </summary>
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger("AppLogger");
        /// <summary>
        /// Exception type that carries only a message, nested inside the form class.
        /// </summary>
        public class MyException : Exception
        {
            public MyException(string message) : base(message) { }
        }
        public MainForm()
        {
            InitializeComponent();
            // Controls.Find searches all nested children by name, and [0] throws if nothing
            // matches, so the patent control must contain FormChoosePanel1. Raising it first sets
            // the inner z-order before the whole patent control is raised over the other full-size
            // controls in rightPanel.
            patentFormControl.Controls.Find("FormChoosePanel1", true)[0].BringToFront();
            patentFormControl.BringToFront();
            // Puts the navigation buttons in the same state btnPatten_Click leaves them in, so
            // start-up looks as if the patent button had been pressed.
            btnPatten.BackColor = Color.Orange;

            btnTrademark.Image = global::DalvaTec.Properties.Resources.btnTrademark;
            btnBaseInf.Image = global::DalvaTec.Properties.Resources.btnBaseInf;
            btnPatten.Image = global::DalvaTec.Properties.Resources.btnPatten2;
            btnSpec.Image = global::DalvaTec.Properties.Resources.btnSpec;

            // Runs the network fetch and any announcement dialogs inside the constructor, so the
            // form is not shown until they finish; failures are logged, not thrown.
            CheckNewsList();
        }

        private void btnPatten_Click(object sender, EventArgs e)///意匠icon
        {
            btnPatten.BackColor = color1;
            // Same recursive lookup as in the constructor: ConvertPanel must hold a CheckBox named
            // chkWithBaseInf, or the index or the cast throws.
            CheckBox c = (CheckBox)convertPanel.Controls.Find("chkWithBaseInf", true)[0];
            c.Visible = true;
            patentFormControl.BringToFront();
            // Only one navigation button is orange at a time; each handler resets the other three
            // to Transparent and swaps images so that only the chosen button shows its "2"
            // variant.
            btnTrademark.BackColor = Color.Transparent;
            btnBaseInf.BackColor = Color.Transparent;
            btnPatten.BackColor = Color.Orange;
            btnSpec.BackColor = Color.Transparent;

            btnTrademark.Image = global::DalvaTec.Properties.Resources.btnTrademark;
            btnBaseInf.Image = global::DalvaTec.Properties.Resources.btnBaseInf;
            btnPatten.Image = global::DalvaTec.Properties.Resources.btnPatten2;
            btnSpec.Image = global::DalvaTec.Properties.Resources.btnSpec;
        }

        private void btnTrademark_Click(object sender, EventArgs e)///標章icon
        {
            CheckBox c = (CheckBox)convertPanel.Controls.Find("chkWithBaseInf", true)[0];
            c.Visible = true;
            trademarkFormControl.BringToFront();
            btnTrademark.BackColor = Color.Orange;
            btnBaseInf.BackColor = Color.Transparent;
            btnPatten.BackColor = Color.Transparent;
            btnSpec.BackColor = Color.Transparent;

            btnTrademark.Image = global::DalvaTec.Properties.Resources.btnTrademark2;
            btnBaseInf.Image = global::DalvaTec.Properties.Resources.btnBaseInf;
            btnPatten.Image = global::DalvaTec.Properties.Resources.btnPatten;
            btnSpec.Image = global::DalvaTec.Properties.Resources.btnSpec;
        }

        private void btnSpec_Click(object sender, EventArgs e)///規費icon
        {
            CheckBox c = (CheckBox)convertPanel.Controls.Find("chkWithBaseInf", true)[0];
            // Unchecking before hiding stops the fees view from converting with an option the user
            // can no longer see or clear. The patent and trademark handlers only make the box
            // visible again and leave Checked as it is.
            c.Checked = false;
            c.Visible = false;
            specFormControl.BringToFront();
            btnTrademark.BackColor = Color.Transparent;
            btnBaseInf.BackColor = Color.Transparent;
            btnPatten.BackColor = Color.Transparent;
            btnSpec.BackColor = Color.Orange;
            
            btnTrademark.Image = global::DalvaTec.Properties.Resources.btnTrademark;
            btnBaseInf.Image = global::DalvaTec.Properties.Resources.btnBaseInf;
            btnPatten.Image = global::DalvaTec.Properties.Resources.btnPatten;
            btnSpec.Image = global::DalvaTec.Properties.Resources.btnSpec2;
        }

        private void btnBaseInf_Click(object sender, EventArgs e)///資料管理icon
        {
            CheckBox c = (CheckBox)convertPanel.Controls.Find("chkWithBaseInf", true)[0];
            // The base-information view clears and hides the box the same way the fees view does.
            c.Checked = false;
            c.Visible = false;

            baseInformationControl.BringToFront();
            btnTrademark.BackColor = Color.Transparent;
            btnBaseInf.BackColor = Color.Orange;
            btnPatten.BackColor = Color.Transparent;
            btnSpec.BackColor = Color.Transparent;

            btnTrademark.Image = global::DalvaTec.Properties.Resources.btnTrademark;
            btnBaseInf.Image = global::DalvaTec.Properties.Resources.btnBaseInf2;
            btnPatten.Image = global::DalvaTec.Properties.Resources.btnPatten;
            btnSpec.Image = global::DalvaTec.Properties.Resources.btnSpec;
        }

        private void imgHelp_Click(object sender, EventArgs e)
        {
            Helpform h = new Helpform();
            h.ShowDialog();
        }

        private void imgEmail_Click(object sender, EventArgs e)
        {
            // Hands a mailto URI to xdg-open; %0A in the body encodes line breaks, so the draft
            // opens with one labelled line per field for the user to fill in.
            Process.Start("xdg-open", "\"mailto:service@helpdesk.example?subject=[HTML2PDF]請協助相關問題&body=[連絡人]%0A[連絡電話]%0A[作業系統] Windows XP / Windows Vista / Windows 7 %0A[問題說明]\"");
        }

        private void MouseStyle_Hand(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void MouseStyle_Arrow(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void btnPatten_MouseEnter(object sender, EventArgs e)
        {
            // MouseEnter and MouseHover both record the current color, so color1 reflects the
            // button just before a click.
            color1 = btnPatten.BackColor;
        }

        private void btnPatten_MouseHover(object sender, EventArgs e)
        {
            color1 = btnPatten.BackColor;
        }

        private void imgDown_Click(object sender, EventArgs e)
        {
            // Hides rather than closes, so this instance stays alive and its FormClosed handler
            // does not run at this point.
            MainForm2 form = new MainForm2(true);
            form.Show();
            this.Hide();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Writes "0" under StartMode only when this form actually closes; hiding it through
            // imgDown does not count.
            Config.setConfigInfo("StartMode", "0");
        }

        private static void CheckNewsList()
        {
            string createTime = null;
            string total = null;
            // BaseDirectory ends with a separator, so plain concatenation gives a path beside the
            // executable.
            string NewsListXMLPath = AppDomain.CurrentDomain.BaseDirectory + @"NewsList.xml";

            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                // The server reply as one XML string, or null when nothing came back.
                string NewsXML = DalvaTec.util.Util_001.Get045News();
                if (NewsXML != null)
                {
                    xmlDoc.LoadXml(NewsXML);

                    XmlNode movieNewsList = xmlDoc.SelectSingleNode("//NEWSLIST");
                    // Keeps only the first 12 characters of createtime, so it fits the
                    // yyyyMMddHHmm format used below and is stored in that short form in the
                    // cache. An attribute shorter than 12 characters makes Substring throw, which
                    // lands in the catch.
                    createTime = movieNewsList.Attributes["createtime"].Value.Substring(0, 12);
                    total = movieNewsList.Attributes["total"].Value;
                }
                else
                {
                    _logger.Error("無法取得公告資訊，有可能Server端有異常，取得的資訊為：" + NewsXML);
                }
                // When the reply was null, createTime is still null here, so ParseExact throws and
                // control goes to the catch; no cached announcements are shown either.
                DateTime Latest_createTime = System.DateTime.ParseExact(createTime, "yyyyMMddHHmm", null);

                string lastcreatetime = GetLastCreateTime(NewsListXMLPath);

                DateTime Old_createTime = DateTime.ParseExact(lastcreatetime, "yyyyMMddHHmm", null);

                // Only a strictly newer server stamp rewrites the cache. In both branches the
                // dialogs are built from the cached file, not from the reply directly.
                if (Old_createTime < Latest_createTime)
                {
                    CreateNewsListXML(NewsListXMLPath, NewsXML, createTime, total);

                    getNewsList(NewsListXMLPath, createTime);
                }
                else
                {
                    getNewsList(NewsListXMLPath, createTime);
                }
            }
            catch (Exception ex)
            {
                // Every failure ends here, whether from the network, a missing node or attribute,
                // bad date text or file access, and it is logged with only the exception message.
                _logger.Error("無法取得公告資訊，有可能Server端有異常，取得的資訊為：" + ex.Message);
            }
        }

        private static string GetLastCreateTime(string NewsListXMLPath)
        {
            // Fallback for a first run with no cache file. Read as yyyyMMddHHmm it parses to an
            // early time, so any later server stamp triggers a rebuild.
            string createTime = "190001010000";
            XmlDocument xmlDoc = new XmlDocument();
            if (File.Exists(NewsListXMLPath))
            {
                xmlDoc.Load(NewsListXMLPath);

                XmlNode movieNewsList = xmlDoc.SelectSingleNode("//NEWSLIST");
                // Read without trimming, since CreateNewsListXML stores the already-trimmed
                // 12-character stamp.
                createTime = movieNewsList.Attributes["createtime"].Value;
            }
            return createTime;
        }

        private static void CreateNewsListXML(string NewsListXMLPath, string NewsXml, string CreateTime, string Total)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlDocument NewsDoc = new XmlDocument();
            NewsDoc.LoadXml(NewsXml);
            // Collects News elements at any depth, in document order, so they can be indexed by
            // position below.
            XmlNodeList NewsNodeList = NewsDoc.SelectNodes("//News");
            //建立XML文件宣告部份
            XmlDeclaration xmldec = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);

            //加入至XML檔
            xmlDoc.AppendChild(xmldec);

            //<NEWSLIST_STATE> file begin

            XmlElement NEWSLIST_STATE = xmlDoc.CreateElement("NEWSLIST_STATE");
            xmlDoc.AppendChild(NEWSLIST_STATE);

            XmlElement NewsList = xmlDoc.CreateElement("NEWSLIST");
            // total and createtime copy the server values, so the next start compares against this
            // stamp.
            NewsList.SetAttribute("total", Total);
            NewsList.SetAttribute("createtime", CreateTime);
            NEWSLIST_STATE.AppendChild(NewsList);

            // Indexes the server's News nodes by position up to the parsed total attribute, so the
            // two are expected to agree.
            for (int i = 0; i < int.Parse(Total); i++)
            {
                XmlNode onenews = NewsNodeList[i];

                //僅建立意匠公告
                if (onenews.SelectSingleNode("POST_TYPE").InnerText == "3")
                {
                    // Only entries whose POST_TYPE text is "3" are copied. sn keeps the position
                    // in the server list, so if entries 1 and 3 qualify they get sn "1" and "3",
                    // with no "2".
                    XmlElement News = xmlDoc.CreateElement("News");
                    News.SetAttribute("sn", Convert.ToString(i + 1));
                    NewsList.AppendChild(News);
                    XmlElement Title = xmlDoc.CreateElement("TITLE");
                    Title.InnerText = onenews.SelectSingleNode("TITLE").InnerText;
                    News.AppendChild(Title);
                    XmlElement POST_TIME_S = xmlDoc.CreateElement("POST_TIME_S");
                    POST_TIME_S.InnerText = onenews.SelectSingleNode("POST_TIME_S").InnerText;
                    News.AppendChild(POST_TIME_S);
                    XmlElement POST_TIME_E = xmlDoc.CreateElement("POST_TIME_E");
                    POST_TIME_E.InnerText = onenews.SelectSingleNode("POST_TIME_E").InnerText;
                    News.AppendChild(POST_TIME_E);
                    XmlElement POST_TYPE = xmlDoc.CreateElement("POST_TYPE");
                    POST_TYPE.InnerText = onenews.SelectSingleNode("POST_TYPE").InnerText;
                    News.AppendChild(POST_TYPE);

                    XmlElement SHOW_NEWLIST = xmlDoc.CreateElement("SHOW_NEWLIST");
                    // Every rebuilt entry starts flagged "1", the value getNewsList needs before
                    // it will show the entry.
                    SHOW_NEWLIST.InnerText = "1";
                    News.AppendChild(SHOW_NEWLIST);
                }
            }

            // Save overwrites the whole cache file, replacing any earlier flags.
            xmlDoc.Save(NewsListXMLPath);
        }

        private static void getNewsList(string NewsListXMLPath, string CreateTime)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(NewsListXMLPath);

            XmlNodeList NewsNodeList = xmlDoc.SelectNodes("//News");

            List<XmlNode> ShowNewList = new List<XmlNode>();

            // Taken once, so every entry is checked against the same moment.
            DateTime NewactDate = DateTime.Now;
            bool isShow = false;

            string POST_TIME_S = null;
            string POST_TIME_E = null;
            bool isShowNewList = false;

            foreach (XmlNode newsNode in NewsNodeList)
            {
                // Both times are trimmed to 12 characters for the yyyyMMddHHmm parse; shorter text
                // throws and ends in the caller's catch.
                POST_TIME_S = newsNode.SelectSingleNode("POST_TIME_S").InnerText.Substring(0, 12);
                POST_TIME_E = newsNode.SelectSingleNode("POST_TIME_E").InnerText.Substring(0, 12);
                // Values other than "1" or "0" leave isShowNewList as the previous entry set it,
                // because it is declared outside the loop; a first entry with neither value stays
                // false.
                if (newsNode.SelectSingleNode("SHOW_NEWLIST").InnerText == "1")
                {
                    isShowNewList = true;
                }
                else if (newsNode.SelectSingleNode("SHOW_NEWLIST").InnerText == "0")
                {
                    isShowNewList = false;
                }
                DateTime newsTime_s = System.DateTime.ParseExact(POST_TIME_S, "yyyyMMddHHmm", null);
                DateTime newsTime_e = System.DateTime.ParseExact(POST_TIME_E, "yyyyMMddHHmm", null);
                // The comparisons are strict: an entry is shown only after its start minute and
                // before its end minute, and at exactly either bound it is skipped.
                if (NewactDate > newsTime_s && NewactDate < newsTime_e)
                {
                    isShow = true;
                }
                else
                {
                    isShow = false;
                }

                if (isShowNewList == true)
                {
                    if (isShow == true)
                    {
                        ShowNewList.Add(newsNode);
                    }
                }

            }

            // Dialogs open only after the whole file has been scanned, in file order.
            foreach (XmlNode NewsNode in ShowNewList)
            {
                ShowNewsWindow(NewsNode, CreateTime);
            }
        }

        [STAThread]
        private static void ShowNewsWindow(XmlNode NewsNode,string CreateTime)
        {
            // When Global.isMsWord is true no dialog opens, even though the filter in getNewsList
            // has already passed the entry.
            if (Global.isMsWord != true)
            {
                CheckNewsListForm NewsForm = new CheckNewsListForm(NewsNode, CreateTime);
                // Each announcement opens as a modal dialog on the UI thread, one after another;
                // the MainForm constructor that triggered them goes on when it is closed.
                NewsForm.ShowDialog();
            }
        }

        private void btn_UpdateCheck_Click_1(object sender, EventArgs e)
        {
            // 取更新狀態值
            string wStatus = "";
            // The status text comes from Helpform and is shown verbatim after a fixed prefix.
            wStatus = Helpform.CheckUpdateStatus();
            MessageBox.Show("目前更新狀態為：" + wStatus,"Html2Pdf更新作業");
        }
    }
}
