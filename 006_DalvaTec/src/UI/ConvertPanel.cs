/*
 * Provides a Windows Forms panel for picking an HTML form file, opening it or its folder in an
 * external program, and converting it to PDF on a background worker. A convert click parses the
 * file's text and takes the first 【…】 label as the form name; the bracketed keywords preset the
 * combined-conversion flag. The name is then either kept or replaced by the checked radio button
 * in the parent form's mainPanel. The fields htmlPath, allTxt and sFormName are filled on the UI
 * thread before RunWorkerAsync and read by DoWork, which routes to the large-case converter, the
 * auto-detected path or the manual form-type path. A waiting form opens once the worker starts and
 * closes when it completes, and any exception is then logged and reported. A second user control,
 * with no child controls, shares the file.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using DalvaTec.Html2Pdf;
using DalvaTec.Util;

namespace DalvaTec.UI
{


    public class ConvertPanel : System.Windows.Forms.UserControl
    {
        #region 全域變數
        /// <summary>
        /// Path that is actually parsed and converted; set only when the file dialog returns OK,
        /// and btnClear_Click clears the text box without touching it.
        /// </summary>
        private String htmlPath;

        private String mdbPath;

        /// <summary>
        /// Chosen by btnFileConvert_Click, either the first bracket label or the normalized radio
        /// label; DoWork reads it to pick the large-case route and passes it to setConvertData.
        /// </summary>
        private string sFormName;
        /// <summary>
        /// Written by getFormType only for the four known container names, so an unknown name
        /// returns the value from an earlier call, or null on the first.
        /// </summary>
        private string sFormType;

        /// <summary>
        /// Full text of the HTML file; getRootName empties and refills it, and getKeyWords reads it
        /// both in the click handler and in DoWork.
        /// </summary>
        private string allTxt;

        private delegate void WorkDelegate();
        private delegate void UpdateUIDelegate();//更新UI
        private WorkDelegate workDelegate;
        /// <summary>
        /// Rebuilt on each cross-thread UpdateUI call and passed to Invoke.
        /// </summary>
        private UpdateUIDelegate updateUIDelegate;
        private AsyncCallback workCallback;

        /// <summary>
        /// A new converter is created for each DoWork run; this field holds the latest one.
        /// </summary>
        private ConvertParser.ConvertHTML2PDF convertHTML2PDF;
        /**convert log**/
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");
        #endregion


        public ConvertPanel()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Collects every 【…】 span with its brackets kept, e.g. "a【甲】b【乙】" gives ["【甲】", "【乙】"]. An
        /// unclosed 【 at the end is dropped, a second 【 inside a span just continues it, and a 】
        /// with no opening bracket adds an empty string.
        /// </summary>
        public static List<string> getKeyWords(string allTxt)
        {
            char start = '【';
            char end = '】';
            List<string> kTxt = new List<string>();
            char[] cc = allTxt.ToCharArray();
            string sS = "";
            bool flag = false;
            foreach (char c in cc)
            {
                // Checked before appending so the opening bracket becomes the span's first
                // character.
                if (c.Equals(start))
                {
                    flag = true;
                }
                if (flag)
                {
                    sS += c;
                }
                // Checked after appending so the closing bracket is part of the stored span before
                // the buffer is reset.
                if (c.Equals(end))
                {
                    kTxt.Add(sS);
                    sS = string.Empty;
                    flag = false;
                }
            }
            return kTxt;
        }

        #region BackgroundWorker
        /// <summary>
        /// Raised on the thread that started the worker; an exception thrown in DoWork arrives here
        /// as e.Error, is logged with its stack trace and shown through GetError.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            WaitingForm.CloseForm();
            if (e.Error != null)
            {
                _logger.Error(e.Error.StackTrace);
                this.GetError(e.Error.Message);
            }
        }

        /// <summary>
        /// Completion callback for a BeginInvoke on WorkDelegate; EndInvoke rethrows any exception
        /// from the work before the UI update is marshalled.
        /// </summary>
        private void Html2PDFCallBack(System.IAsyncResult ar)
        {
            WorkDelegate wd = (WorkDelegate)((AsyncResult)ar).AsyncDelegate;
            wd.EndInvoke(ar);
            UpdateUI();
        }
        /// <summary>
        /// When called off the UI thread it calls itself again through Invoke, skipping that if the
        /// control is disposed; on the UI thread it closes the waiting form.
        /// </summary>
        public void UpdateUI()
        {
            if (this.InvokeRequired)
            {
                updateUIDelegate = new UpdateUIDelegate(this.UpdateUI);
                if (!this.IsDisposed)
                {
                    this.Invoke(updateUIDelegate);
                }
                return;
            }
            WaitingForm.CloseForm();
        }
        #endregion

        #region convert button

        /// <summary>
        /// Also wired to clicks on the path text box; a cancelled dialog leaves both the field and
        /// the text box unchanged.
        /// </summary>
        private void imgFilechooser_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                htmlPath = openFileDialog1.FileName;
                this.txtFilePath.Text = htmlPath;
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            this.txtFilePath.Text = string.Empty;
            this.openFileDialog1.FileName = string.Empty;
        }

        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            // xdg-open opens the containing folder. The quotes keep paths with spaces in one
            // argument.
            string argument = "\"" + System.IO.Path.GetDirectoryName(this.txtFilePath.Text) + "\"";
            System.Diagnostics.Process.Start("xdg-open", argument);
        }

        /// <summary>
        /// Probes HKLM Office keys for versions 9.0 through 16.0 in ascending order, e.g. v = 16
        /// reads "Software\Microsoft\Office\16.0\Word\InstallRoot"; the first version whose
        /// WINWORD.EXE exists is launched, so the lowest installed one wins.
        /// </summary>
        private void btnOpenMSO_Click(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(this.txtFilePath.Text))
            {
                #region  Microsoft Office
                string rPath = @"Software\Microsoft\Office\";
                string sPath = string.Empty;
                for (int v = 9; v <= 16; v++)
                {
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(rPath + v + ".0\\Word\\InstallRoot");
                    if (key != null)
                    {
                        // A missing Path value defaults to "", giving the bare name "WINWORD.EXE",
                        // which File.Exists resolves against the current directory.
                        sPath = System.IO.Path.Combine(key.GetValue("Path", "").ToString(), "WINWORD.EXE");
                        if (System.IO.File.Exists(sPath))
                        {
                            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                            startInfo.FileName = sPath;
                            startInfo.Arguments = "\"" + this.txtFilePath.Text + "\"";
                            // With shell execute off, FileName must be the executable itself; the
                            // HTML path is quoted so spaces stay in one argument.
                            startInfo.UseShellExecute = false;
                            Process proc = new Process();
                            proc.StartInfo = startInfo;
                            proc.Start();
                            return;
                        }
                    }
                }
                #endregion
                System.Windows.Forms.MessageBox.Show("查詢無Microsoft Office應用程式!!!", "查詢無Microsoft Office應用程式", System.Windows.Forms.MessageBoxButtons.OK);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("未選擇html檔案!", "未選擇html檔案", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Reads the first value stored under the OpenOffice UNO InstallPath key, whatever its
        /// name, and appends swriter.exe to form the program to start.
        /// </summary>
        private void btnOpenOO_Click(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(this.txtFilePath.Text))
            {
                #region  Open Office
                string sKeyPath = @"SOFTWARE\OpenOffice.org\UNO\InstallPath";
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sKeyPath);
                if (key == null)
                {
                    System.Windows.Forms.MessageBox.Show("查詢無Open Office應用程式!!!", "查詢無Open Office應用程式", System.Windows.Forms.MessageBoxButtons.OK);
                    return;
                }
                string sPath = key.GetValue(key.GetValueNames()[0], "").ToString();
                sPath = System.IO.Path.Combine(sPath, "swriter.exe");
                ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo.FileName = sPath;
                startInfo.Arguments = "\"" + this.txtFilePath.Text + "\"";
                startInfo.UseShellExecute = false;
                Process proc = new Process();
                proc.StartInfo = startInfo;
                proc.Start();
                #endregion
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("未選擇html檔案!", "未選擇html檔案", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }


        /// <summary>
        /// Prompts for a file if the text box path does not exist, parses htmlPath into allTxt, and
        /// returns the text between the first 【 and the first 】, e.g. "x【專利申請書】y" gives "專利申請書". If
        /// no pair exists it returns "", and a 】 before the first 【 makes the Substring length
        /// negative, which throws to the caller's catch.
        /// </summary>
        private string getRootName()
        {
            allTxt = string.Empty;
            string sRootName = string.Empty;
            if (!System.IO.File.Exists(this.txtFilePath.Text))
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    htmlPath = openFileDialog1.FileName;
                    this.txtFilePath.Text = htmlPath;
                }
            }
            DalvaTec.Html2Pdf.Html2XmlParser parter = new DalvaTec.Html2Pdf.Html2XmlParser();
            allTxt = parter.getHtmlAllText(htmlPath);
            if (allTxt.IndexOf("【") > -1 && allTxt.IndexOf("】") > -1)
            {
                sRootName = allTxt.Substring(allTxt.IndexOf("【") + 1, allTxt.IndexOf("】") - allTxt.IndexOf("【") - 1);
            }
            return sRootName;
        }

        /// <summary>
        /// Order matters: getRootName must run first because it fills allTxt, which getKeyWords and
        /// the later DoWork rely on.
        /// </summary>
        private void btnFileConvert_Click(object sender, EventArgs e)
        {
            try
            {
                #region  自動判斷
                sFormName = getRootName();
                List<string> liKey = getKeyWords(allTxt);
                ConvertParser.ConvertHTML2PDF c2PDF = new ConvertParser.ConvertHTML2PDF();
                // Sets the hidden combined-conversion checkbox, which DoWork later reads to choose
                // between combined and single conversion.
                chkWithBaseInf.Checked = c2PDF.AutoJudgeConvert(sFormName, liKey);
                #endregion

                #region 自動辨識表單種類
                if (cbAutoMapping.Checked)
                {
                    // Called again here, which re-reads the file and refills allTxt.
                    sFormName = getRootName();
                    if (sFormName.Equals(""))
                    {
                        System.Windows.Forms.MessageBox.Show("文件種類無法自動辨識，請選擇表單類型!!!", "請選擇表單類型", System.Windows.Forms.MessageBoxButtons.OK);
                        return;
                    }
                }
                else
                {
                    sFormName = getSelectedForm();
                    if (sFormName.Equals(""))
                    {
                        System.Windows.Forms.MessageBox.Show("請選擇表單類型!!!", "請選擇表單類型", System.Windows.Forms.MessageBoxButtons.OK);
                        return;
                    }
                }
                #endregion
                // If the path is still missing, this click only prompts for a file; the user must
                // click again to start conversion.
                if (!System.IO.File.Exists(this.txtFilePath.Text))
                {
                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        htmlPath = openFileDialog1.FileName;
                        this.txtFilePath.Text = htmlPath;
                    }
                }
                else
                {
                    // RunWorkerAsync throws if the worker is still busy, which the catch below
                    // reports; the waiting form is closed in RunWorkerCompleted.
                    backgroundWorker1.RunWorkerAsync();
                    WaitingForm.ShowForm("執行中......");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex.StackTrace);
                WaitingForm.CloseForm();
                this.GetError(ex.Message);
            }
        }

        /// <summary>
        /// Runs only when IsLogFormShow is "1" and big-case is "2". The Html2Pdf user variable wins
        /// over the process one, and is concatenated without a separator, so it must end with one;
        /// if both are null the path becomes just "DetailedLogForm.exe".
        /// </summary>
        public void RunDetailedLog()
        {
            if (Config.getConfigInfo("IsLogFormShow").Equals("1") && Config.getConfigInfo("big-case").Equals("2"))
            {
                string sCurrPath = Environment.GetEnvironmentVariable("Html2Pdf", EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable("Html2Pdf");
                ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo = new ProcessStartInfo(sCurrPath + "DetailedLogForm.exe");
                Process.Start(startInfo);
            }
        }
        /// <summary>
        /// Case-sensitive substring test: "Error_12" or "SERVER down" both contain a marker and
        /// open ErrorWin, while "File not found" goes to a plain message box.
        /// </summary>
        private void GetError(string Msg)
        {
            if (Msg.IndexOf("Error_") > -1 || Msg.IndexOf("ER") > -1)
            {
                ErrorWin win = new ErrorWin(Msg, new string[] { "" });
                if (win.ShowDialog() == DialogResult.Yes)
                {
                    return;
                }
            }
            else
            {
                MessageBox.Show(Msg, "ERROR");
            }
        }
        /// <summary>
        /// Runs on a worker thread and does nothing if htmlPath no longer exists. An empty big-case
        /// setting is stored as "1" first, so the large-case route needs an explicit "2" plus one
        /// of the four keywords in sFormName.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (System.IO.File.Exists(htmlPath))
            {
                #region 大案
                if (Config.getConfigInfo("big-case").Equals(""))
                {
                    Config.setConfigInfo("big-case", "1");
                }
                if (Config.getConfigInfo("big-case").Equals("2"))
                {
                    if (sFormName.IndexOf("摘要") >= 0 || sFormName.IndexOf("說明書") >= 0 || sFormName.IndexOf("申請專利範圍") >= 0 || sFormName.IndexOf("圖式") >= 0)
                    {
                        RunDetailedLog();
                        MainForm2.backgroundWorker1_DoWork_Big(htmlPath);
                        return;
                    }
                }
                #endregion

                // Reached when large-case handling did not apply; every following branch uses this
                // new instance.
                convertHTML2PDF = new ConvertParser.ConvertHTML2PDF();
                #region 自動辨識表單種類
                if (cbAutoMapping.Checked)
                {
                    convertHTML2PDF.HtmlPath = htmlPath;
                    if (chkWithBaseInf.Checked)
                    {
                        List<string> liKewWords = getKeyWords(allTxt);
                        // An empty XPath means the keywords matched no known combination, so the
                        // run ends with a message and no PDF.
                        string sXPath = convertHTML2PDF.getCombConvertXPath(liKewWords);
                        if (sXPath == string.Empty)
                        {
                            System.Windows.Forms.MessageBox.Show("合併轉檔文件種類無法辨識!!!", "合併轉檔文件種類無法辨識", System.Windows.Forms.MessageBoxButtons.OK);
                            return;
                        }
                        if (convertHTML2PDF.CombConvert4MSO(sXPath, ""))
                        {
                            List<HTML045> h045Data = convertHTML2PDF.HTML045s;
                            convertHTML2PDF.GeneratePDF(h045Data);
                            // Each path listed in HTML045s is deleted after the PDF is generated,
                            // so those files must not be needed afterwards.
                            for (int i = 0; i < h045Data.Count; i++)
                            {
                                System.IO.File.Delete(h045Data[i].thisPath);
                            }
                        }
                    }
                    else if (convertHTML2PDF.queryFormType())
                    {
                        if (convertHTML2PDF.convertSingleFile4MSO())
                        {
                            List<HTML045> h045Data = convertHTML2PDF.HTML045s;
                            convertHTML2PDF.GeneratePDF(h045Data);
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("文件種類無法辨識!!!", "文件種類無法辨識", System.Windows.Forms.MessageBoxButtons.OK);
                        return;
                    }
                }
                #endregion
                else
                {
                    // Manual path: getFormType reads the checked radio's container, and only
                    // "專利說明書" among its mapped values contains "說明書", sending the choice through
                    // the sFormName test instead of the checkbox.
                    convertHTML2PDF.setFormType(getFormType());
                    convertHTML2PDF.setConvertData(htmlPath, sFormName, chkWithBaseInf.Checked);
                    if (getFormType().IndexOf("說明書") >= 0)
                    {
                        if (sFormName.IndexOf("說明書中文本") >= 0)
                        {
                            convertHTML2PDF.convertWithBaseInf();
                        }
                        else
                        {
                            convertHTML2PDF.convertSingleFile();
                        }
                    }
                    else
                    {
                        if (chkWithBaseInf.Checked)
                        {
                            convertHTML2PDF.convertWithBaseInf();
                        }
                        else
                        {
                            convertHTML2PDF.convertSingleFile();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs a control named "mainPanel" somewhere under the parent form with at least one
        /// child; the first checked radio in that child decides. A label containing 專簡A, 專簡B, 商簡A
        /// or 商簡B is cut down to that code, e.g. "專簡A申請書" gives "專簡A"; other labels return whole,
        /// and none checked returns "".
        /// </summary>
        private String getSelectedForm()
        {
            ControlCollection controls = this.ParentForm.Controls.Find("mainPanel", true)[0].Controls[0].Controls;
            System.Collections.IEnumerator ctrlEnum = controls.GetEnumerator();
            while (ctrlEnum.MoveNext())
            {
                if (ctrlEnum.Current is RadioButton)
                {
                    RadioButton rdo = (RadioButton)ctrlEnum.Current;
                    if (rdo.Checked)
                    {
                        if (rdo.Text.IndexOf("專簡A") >= 0)
                        {
                            return "專簡A";
                        }
                        if (rdo.Text.IndexOf("專簡B") >= 0)
                        {
                            return "專簡B";
                        }
                        if (rdo.Text.IndexOf("商簡A") >= 0)
                        {
                            return "商簡A";
                        }
                        if (rdo.Text.IndexOf("商簡B") >= 0)
                        {
                            return "商簡B";
                        }
                        return rdo.Text;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Maps the checked radio's third ancestor name to a form type, e.g. a radio nested under
        /// "specFormControl" gives "專利說明書".
        /// </summary>
        public String getFormType()
        {
            ControlCollection controls = this.ParentForm.Controls.Find("mainPanel", true)[0].Controls[0].Controls;
            System.Collections.IEnumerator ctrlEnum = controls.GetEnumerator();
            while (ctrlEnum.MoveNext())
            {
                if (ctrlEnum.Current is RadioButton)
                {
                    RadioButton rdo = (RadioButton)ctrlEnum.Current;
                    if (rdo.Checked)
                    {
                        string upperName = rdo.Parent.Parent.Parent.Name;
                        switch (upperName)
                        {
                            case "patentFormControl":
                                sFormType = "專利申請書";
                                break;
                            case "trademarkFormControl":
                                sFormType = "商標申請書";
                                break;
                            case "specFormControl":
                                sFormType = "專利說明書";
                                break;
                            case "baseInformationControl":
                                sFormType = "基本資料表";
                                break;
                        }
                    }
                }

            }
            return sFormType;
        }

        #endregion
        /// <summary>
        /// Shared by the folder icon and the path text box to show a hand cursor over clickable
        /// areas.
        /// </summary>
        private void imgFilechooser_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void imgFilechooser_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.RightDownPanel = new System.Windows.Forms.Panel();
            this.cbAutoMapping = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkWithBaseInf = new System.Windows.Forms.CheckBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnOpenFolder = new System.Windows.Forms.Button();
            this.btnOpenOO = new System.Windows.Forms.Button();
            this.btnOpenMSO = new System.Windows.Forms.Button();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.imgFileChooser = new System.Windows.Forms.PictureBox();
            this.btnFileConvert = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.RightDownPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgFileChooser)).BeginInit();
            this.SuspendLayout();
            // 
            // RightDownPanel
            // 
            this.RightDownPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.RightDownPanel.Controls.Add(this.cbAutoMapping);
            this.RightDownPanel.Controls.Add(this.panel1);
            this.RightDownPanel.Controls.Add(this.chkWithBaseInf);
            this.RightDownPanel.Controls.Add(this.btnClear);
            this.RightDownPanel.Controls.Add(this.btnOpenFolder);
            this.RightDownPanel.Controls.Add(this.btnOpenOO);
            this.RightDownPanel.Controls.Add(this.btnOpenMSO);
            this.RightDownPanel.Controls.Add(this.txtFilePath);
            this.RightDownPanel.Controls.Add(this.imgFileChooser);
            this.RightDownPanel.Controls.Add(this.btnFileConvert);
            this.RightDownPanel.Controls.Add(this.label3);
            this.RightDownPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RightDownPanel.Location = new System.Drawing.Point(0, 0);
            this.RightDownPanel.Name = "RightDownPanel";
            this.RightDownPanel.Size = new System.Drawing.Size(648, 215);
            this.RightDownPanel.TabIndex = 4;
            // 
            // cbAutoMapping
            // 
            this.cbAutoMapping.AutoSize = true;
            this.cbAutoMapping.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cbAutoMapping.Location = new System.Drawing.Point(128, 18);
            this.cbAutoMapping.Name = "cbAutoMapping";
            this.cbAutoMapping.Size = new System.Drawing.Size(156, 24);
            this.cbAutoMapping.TabIndex = 31;
            this.cbAutoMapping.Text = "自動辨識表單種類";
            this.cbAutoMapping.UseVisualStyleBackColor = true;
            this.cbAutoMapping.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(648, 1);
            this.panel1.TabIndex = 30;
            // 
            // chkWithBaseInf
            // 
            this.chkWithBaseInf.AutoSize = true;
            this.chkWithBaseInf.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chkWithBaseInf.Location = new System.Drawing.Point(16, 18);
            this.chkWithBaseInf.Name = "chkWithBaseInf";
            this.chkWithBaseInf.Size = new System.Drawing.Size(92, 24);
            this.chkWithBaseInf.TabIndex = 29;
            this.chkWithBaseInf.Text = "合併轉檔";
            this.chkWithBaseInf.UseVisualStyleBackColor = true;
            this.chkWithBaseInf.Visible = false;
            // 
            // btnClear
            // 
            this.btnClear.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnClear.Image = global::DalvaTec.Properties.Resources.Delete_icon;
            this.btnClear.Location = new System.Drawing.Point(528, 57);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(92, 30);
            this.btnClear.TabIndex = 28;
            this.btnClear.Text = "清除路徑";
            this.btnClear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnOpenFolder
            // 
            this.btnOpenFolder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnOpenFolder.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOpenFolder.Image = global::DalvaTec.Properties.Resources.Folder_Open;
            this.btnOpenFolder.Location = new System.Drawing.Point(16, 121);
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.Size = new System.Drawing.Size(141, 49);
            this.btnOpenFolder.TabIndex = 27;
            this.btnOpenFolder.Text = "開啟所在資料夾";
            this.btnOpenFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpenFolder.UseVisualStyleBackColor = true;
            this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
            // 
            // btnOpenOO
            // 
            this.btnOpenOO.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOpenOO.Image = global::DalvaTec.Properties.Resources.openOffice;
            this.btnOpenOO.Location = new System.Drawing.Point(329, 121);
            this.btnOpenOO.Name = "btnOpenOO";
            this.btnOpenOO.Size = new System.Drawing.Size(145, 49);
            this.btnOpenOO.TabIndex = 26;
            this.btnOpenOO.Text = "編輯HTML檔案\r\n(Open Office)";
            this.btnOpenOO.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpenOO.UseVisualStyleBackColor = true;
            this.btnOpenOO.Click += new System.EventHandler(this.btnOpenOO_Click);
            // 
            // btnOpenMSO
            // 
            this.btnOpenMSO.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOpenMSO.Image = global::DalvaTec.Properties.Resources.Word;
            this.btnOpenMSO.Location = new System.Drawing.Point(163, 121);
            this.btnOpenMSO.Name = "btnOpenMSO";
            this.btnOpenMSO.Size = new System.Drawing.Size(160, 49);
            this.btnOpenMSO.TabIndex = 25;
            this.btnOpenMSO.Text = "編輯HTML檔案(Microsoft Office)";
            this.btnOpenMSO.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpenMSO.UseVisualStyleBackColor = true;
            this.btnOpenMSO.Click += new System.EventHandler(this.btnOpenMSO_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(108, 61);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(366, 22);
            this.txtFilePath.TabIndex = 20;
            this.txtFilePath.Click += new System.EventHandler(this.imgFilechooser_Click);
            this.txtFilePath.MouseEnter += new System.EventHandler(this.imgFilechooser_MouseEnter);
            this.txtFilePath.MouseLeave += new System.EventHandler(this.imgFilechooser_MouseLeave);
            // 
            // imgFileChooser
            // 
            this.imgFileChooser.BackgroundImage = global::DalvaTec.Properties.Resources.folder;
            this.imgFileChooser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.imgFileChooser.Location = new System.Drawing.Point(480, 57);
            this.imgFileChooser.Name = "imgFileChooser";
            this.imgFileChooser.Size = new System.Drawing.Size(37, 29);
            this.imgFileChooser.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgFileChooser.TabIndex = 23;
            this.imgFileChooser.TabStop = false;
            this.imgFileChooser.Click += new System.EventHandler(this.imgFilechooser_Click);
            this.imgFileChooser.MouseEnter += new System.EventHandler(this.imgFilechooser_MouseEnter);
            this.imgFileChooser.MouseLeave += new System.EventHandler(this.imgFilechooser_MouseLeave);
            // 
            // btnFileConvert
            // 
            this.btnFileConvert.Font = new System.Drawing.Font("微軟正黑體", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnFileConvert.Image = global::DalvaTec.Properties.Resources.right;
            this.btnFileConvert.Location = new System.Drawing.Point(480, 101);
            this.btnFileConvert.Name = "btnFileConvert";
            this.btnFileConvert.Size = new System.Drawing.Size(140, 95);
            this.btnFileConvert.TabIndex = 21;
            this.btnFileConvert.Text = "執行轉檔";
            this.btnFileConvert.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnFileConvert.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnFileConvert.UseVisualStyleBackColor = true;
            this.btnFileConvert.Click += new System.EventHandler(this.btnFileConvert_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label3.Location = new System.Drawing.Point(12, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 20);
            this.label3.TabIndex = 22;
            this.label3.Text = "HTML檔案：";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "網頁檔(*.htm;*.html)|*.htm;*.html";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // ConvertPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RightDownPanel);
            this.Name = "ConvertPanel";
            this.Size = new System.Drawing.Size(648, 215);
            this.RightDownPanel.ResumeLayout(false);
            this.RightDownPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgFileChooser)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel RightDownPanel;
        /// <summary>
        /// Hidden in the designer; its Checked state is set only by AutoJudgeConvert's result and
        /// serves as the combined-conversion flag.
        /// </summary>
        private System.Windows.Forms.CheckBox chkWithBaseInf;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnOpenFolder;
        private System.Windows.Forms.Button btnOpenOO;
        private System.Windows.Forms.Button btnOpenMSO;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.PictureBox imgFileChooser;
        private System.Windows.Forms.Button btnFileConvert;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Its DoWork and RunWorkerCompleted handlers are attached in InitializeComponent.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Hidden, and this class never sets Checked, so it stays at its designer default of
        /// unchecked and the form name comes from the radio buttons.
        /// </summary>
        private System.Windows.Forms.CheckBox cbAutoMapping;
    }

    /// <summary>
    /// Designer-only user control sized 674 by 534 with no child controls or behaviour of its own.
    /// </summary>
    public class FavoriteFormControl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FavoriteFormControl()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FavoriteFormControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FavoriteFormControl";
            this.Size = new System.Drawing.Size(674, 534);
            this.ResumeLayout(false);

        }

        #endregion



    }


}
