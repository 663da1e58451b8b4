/*
 * Runs the update step chosen when the user confirms this dialog. The step depends on running
 * processes and on a FLOW code kept in Config\UpdateRecord.xml under the Html2Pdf directory. If a
 * background update checker is already running, the form only reports its status, and if
 * DrawingsEditor is running it does nothing. Otherwise, FLOW "30" and "40" check whether every zip
 * named by a URL in the stored update-items file is present, then either continue or reset FLOW to
 * "00". Any other FLOW value is reset to "00". A new update starts only when FLOW ends at "00",
 * and a false result from that start cancels the dialog.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using log4net;
using DalvaTec.Html2Pdf;
using DalvaTec.util;

namespace DalvaTec
{
    public partial class UpdateForm : Form
    {
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");
        private string UpdateXml = "";
        /// <summary>
        /// The user-scope variable takes priority over the process-scope one. Paths are built by
        /// plain concatenation, so the value must end with a backslash.
        /// </summary>
        private string html2Pdf = Environment.GetEnvironmentVariable("Html2Pdf", EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable("Html2Pdf");
        /// <summary>
        /// GetTempPath ends with a separator, so this gives a folder named Html2Pdf directly under
        /// the temp directory.
        /// </summary>
        private string tempPath = Path.GetTempPath() + "Html2Pdf";
        private string UpdateStatusXml = "";
        private string UpdateItemXml = "";
        private string UpdaterEXE = "";

        public UpdateForm(string updateXml)
        {
            UpdateStatusXml = html2Pdf + "Config\\UpdateRecord.xml";
            UpdateItemXml = html2Pdf + "UpdateZip\\Html2Pdf-update-items.xml";
            UpdaterEXE = Path.Combine(tempPath, "Html2PdfUpdater.exe");
            // This is the server update XML as a string. It is parsed in initStatusUpdateFlow and
            // passed to CopyToTemp.
            UpdateXml = updateXml;
            InitializeComponent();
        }

        private void UpdateForm_Load(object sender, EventArgs e)
        {
            
        }


        /// <summary>
        /// The update button is wired to this handler, and its DialogResult.OK is already set on
        /// the form before this runs.
        /// </summary>
        private void buttonyes_Click(object sender, EventArgs e)
        {
            Process[] ProcessNameCheckers = Process.GetProcessesByName("Html2PdfUpdaterCheck");
            if (ProcessNameCheckers.Length > 0)
            {
                string UpdateStatus = "";
                UpdateStatus = Helpform.CheckUpdateStatus();
                DialogResult drs = MessageBox.Show("目前已有背景更新機制運作中，請勿再觸發更新機制避免重複更新。\n" +
                    "目前更新狀態為：" + UpdateStatus, "Html2Pdf更新作業");
                if (drs == DialogResult.OK)
                {
                    return;
                }
            }
            else
            {
                // With DrawingsEditor running, the method returns without touching FLOW, so the
                // form still closes with OK.
                Process[] ProcessNameChecker = Process.GetProcessesByName("DrawingsEditor");
                if (ProcessNameChecker.Length > 0)
                {
                    return;
                }
                else
                {
                    bool load = RoCheckUpdate();
                    if (!load)
                    {
                        // This overrides the OK set by the button, so the caller sees Cancel when
                        // the user declines to wait for a background download.
                        DialogResult = DialogResult.Cancel;
                    }
                }
            }
            
        }

        /* 背景更新機制： 取消主動更新行為，改由控制項ROBOTIC.exe執行
         * 判斷目前狀態，若尚未更新，則確認是否要更新?
         * 若確認要更新，則進行背景等待下載檔案，並等待ROBOTIC.exe啟動複製zip檔(幾點)
         * 之後再進行備份由updater.exe進行更新...
         * 
         */
        private bool RoCheckUpdate()
        {
            bool load = true;
            string UpdateFlow = "00";
            XmlDocument UpdateRecordDoc = new XmlDocument();
            // This "00" record is what the 30 and 40 branches write back when they cannot
            // continue, which resets the flow.
            string UpdateRecord = "<UPDATE><FLOW>00</FLOW></UPDATE>";
            //由檔案判斷目前所在狀態，預設為未更新
            //讀取目前更新狀況
            if (File.Exists(UpdateStatusXml))
            {
                // FLOW stays "00" when the file is missing or has no FLOW element.
                UpdateRecordDoc.Load(UpdateStatusXml);
                if (UpdateRecordDoc.SelectNodes("//FLOW").Count > 0)
                {
                    UpdateFlow = UpdateRecordDoc.SelectSingleNode("//FLOW").InnerText;
                }
            }
            _logger.Info("[更新FLOW]_取得目前更新狀態：「" + UpdateFlow + "」");
            switch (UpdateFlow)
            {
                //30 背景檢查
                case "30":
                    getStatusOfUpdate(UpdateRecord);
                    break;
                case "40":
                    toUnzipFile(UpdateRecord);
                    break;
                default:
                    // This also creates the record file when it is missing, so the reload below
                    // always has a file to read.
                    File.WriteAllText(UpdateStatusXml, UpdateRecord);
                    break;
            }
            // The file is read again because the 30 and 40 branches may have rewritten it. For
            // example, if FLOW is "30" and one zip is missing, FLOW is rewritten as "00", read
            // back here, and a fresh update starts below.
            UpdateRecordDoc.Load(UpdateStatusXml);
            if (UpdateRecordDoc.SelectNodes("//FLOW").Count > 0)
            {
                UpdateFlow = UpdateRecordDoc.SelectSingleNode("//FLOW").InnerText;
                _logger.Info("[更新FLOW]_目前更新狀態：「" + UpdateFlow + "」");

            }
            //確定流程00時才會執行接續更新，確保更新上支援背景或主動控制項執行單支更新。
            if (UpdateFlow == "00")
            {
                load = initStatusUpdateFlow();
            }
            return load;
        }

        //未更新狀態下，進行檢視並判斷更新狀況啟動
        private bool initStatusUpdateFlow()
        {
            bool load = true;
            string UpdateRecord = "<UPDATE><FLOW>10</FLOW></UPDATE>";

            // FLOW is set to "10" before copying or starting anything.
            File.WriteAllText(UpdateStatusXml, UpdateRecord);
            _logger.Info("[更新FLOW]_更新狀態變更：「10」");
            DalvaTec.util.UpdateFolder.CopyToTemp(UpdateXml);
            XmlDocument UpdateItemDoc = new XmlDocument();
            UpdateItemDoc.LoadXml(UpdateXml);
            //無URL之檔案表示無最新檔，若由自動下載部分停止，則可連結詢問，並於背景更新
            if (UpdateItemDoc.SelectNodes("//URL").Count > 0)
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo(UpdaterEXE);
                Process.Start(processStartInfo);
            }
            else
            {
                //沒有最新版本的URL，提示是否等待更新(等待下載zip檔)
                DialogResult drs = MessageBox.Show("目前等待更新人數過多，是否確認於背景等待下載更新檔?", "Html2Pdf更新作業", MessageBoxButtons.YesNo);
                if (drs == DialogResult.Yes)
                {
                    string queno = UpdateItemDoc.SelectSingleNode("//QUEUE_NO").InnerText;
                    // An empty QUEUE_NO queues nothing, but load stays true, so the dialog is not
                    // cancelled.
                    if (queno != "")
                    {
                        DalvaTec.Html2Pdf.Helpform.UpdateStatus("10");
                        DalvaTec.util.UpdateFolder.CreateRoCheck();
                    }
                }
                else
                {
                    load = false;
                }
            }
            return load;
        }

        //檢查背景等待
        private void getStatusOfUpdate(string UpdateRecord)
        {
            //若為背景等待屬性時啟動之流程
            XmlDocument docDoc = new XmlDocument();
            string OS = "";
            if (File.Exists(UpdateItemXml))
            {
                docDoc.Load(UpdateItemXml);
                OS = docDoc.OuterXml;
                bool isZipAllExisted=CheckZipCount(docDoc);
                _logger.Info("[更新FLOW]_確認資料夾下更新ZIP檔是否皆存在(30)：" + isZipAllExisted);
                // The prompt appears only when URLs exist and every named zip is present. If the
                // user answers No, FLOW stays "30" and no new update is started.
                if (docDoc.SelectNodes("//URL").Count > 0 && isZipAllExisted != false)
                {
                    DialogResult drs = MessageBox.Show("目前等待更新人數過多，是否確認於背景等待下載更新檔?",
                        "Html2Pdf更新作業", MessageBoxButtons.YesNo);
                    if (drs == DialogResult.Yes)
                    {
                        DalvaTec.Html2Pdf.Helpform.UpdateStatus("10");
                        DalvaTec.util.UpdateFolder.CopyToTemp(OS);
                        DalvaTec.util.UpdateFolder.CreateRoCheck();
                        
                    }
                }
                else
                {
                    // Resetting to "00" here lets RoCheckUpdate start a new update flow in the
                    // same click.
                    File.WriteAllText(UpdateStatusXml, UpdateRecord);
                }
            }
            else
            {
                File.WriteAllText(UpdateStatusXml, UpdateRecord);
            }
        }

        /// <summary>
        /// This returns true when there are no URL elements. Otherwise it checks every URL and
        /// returns false if any zip is missing.
        /// </summary>
        private bool CheckZipCount(XmlDocument serverDoc)
        {
            bool isZipAllExisted = true;
            if (serverDoc.SelectNodes("//URL").Count > 0)
            {
                foreach (XmlNode thisZip in serverDoc.SelectNodes("//URL"))
                {
                    string thisZipFile = thisZip.InnerText;
                    string[] ThisArr = thisZipFile.Split('/');
                    int ThisArrL = ThisArr.Length;
                    // The file name is the text after the last '/'. For example, ".../files/a.zip"
                    // is checked as html2Pdf + "UpdateZip\a.zip".
                    string ZipFile = ThisArr[ThisArrL - 1].ToString();
                    string OSZipPath = (html2Pdf + "UpdateZip\\" + ZipFile);
                    if (!File.Exists(OSZipPath))
                    {
                        isZipAllExisted = false;
                    }
                }
            }
            return isZipAllExisted;
        }
        //檢視是否為解壓等待狀態
        private void toUnzipFile(string UpdateRecord)
        {
            XmlDocument tt = new XmlDocument();
            string OS = "";
            if (File.Exists(UpdateItemXml))
            {
                tt.Load(UpdateItemXml);
                OS = tt.OuterXml;
                bool isZipAllExisted = true;
                if (tt.SelectNodes("//URL").Count > 0)
                {
                    foreach (XmlNode thisZip in tt.SelectNodes("//URL"))
                    {
                        string thisZipFile = thisZip.InnerText;
                        string[] ThisArr = thisZipFile.Split('/');
                        int ThisArrL = ThisArr.Length;
                        string ZipFile = ThisArr[ThisArrL - 1].ToString();
                        string OSZipPath = (html2Pdf + "UpdateZip\\" + ZipFile);
                        if (!File.Exists(OSZipPath))
                        {
                            isZipAllExisted = false;
                        }
                    }
                }
                _logger.Info("[更新FLOW]_確認資料夾下更新ZIP檔是否皆存在(40)：" + isZipAllExisted);
                // The updater is launched only when there is at least one URL and all zips exist.
                // FLOW is left at "40" here.
                if (tt.SelectNodes("//URL").Count > 0 && isZipAllExisted==true)
                {
                    DalvaTec.util.UpdateFolder.CopyToTemp(OS);
                    ProcessStartInfo processStartInfo = new ProcessStartInfo(UpdaterEXE);
                    Process.Start(processStartInfo);
                }
                else
                {
                    // A missing zip resets FLOW to "00", so a fresh update starts from the
                    // beginning.
                    File.WriteAllText(UpdateStatusXml, UpdateRecord);
                }
            }
            else
            {
                File.WriteAllText(UpdateStatusXml, UpdateRecord);
            }
        }

        /// <summary>
        /// The cancel button, which has DialogResult.No, is wired to this handler. Disposing the
        /// form closes it.
        /// </summary>
        private void buttonno_Click(object sender, EventArgs e)
        {
            Dispose();
        }

        private void updatelabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The address is wrapped in quotes so xdg-open receives it as a single argument.
            Process.Start("xdg-open", "\"https://updates.example/tw/cp-60-574870-4a835-1.html\"");
        }

        private void updatelabel_MouseHover(object sender, EventArgs e)
        {
            System.Windows.Forms.ToolTip ToolTip1 = new System.Windows.Forms.ToolTip();
            Point loc = updatelabel.Location;
            string LoginUrl = "https://updates.example/tw/cp-60-574870-4a835-1.html";
            ToolTip1.ToolTipTitle = "連結網址：";
            ToolTip1.Show(LoginUrl, this, (loc.X + 72), (loc.Y + 50), 4500);
        }
    }
}
