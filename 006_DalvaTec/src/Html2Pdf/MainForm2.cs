/*
 * Converts a chosen .htm/.html file to PDF from one small window. The convert button reads the
 * file's text, takes the first 【】 title as the form name and every 【…】 span as keywords, then runs
 * the conversion on backgroundWorker1 while a waiting form is shown. DoWork picks one of three
 * routes: a large-file route, an auto-mapped merged or single conversion, or a route driven by
 * radio buttons on the parent form. RunWorkerCompleted closes the waiting form and reports any
 * exception. The click handler writes htmlPath, allTxt and sFormName on the UI thread and DoWork
 * reads them later, so getRootName must run before the worker starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using System.Xml;
using ConvertParser;
using HtmlAgilityPack;
using Microsoft.Win32;

using log4net;
using System.Drawing.Drawing2D;

using DalvaTec.Util;
using DalvaTec.util;


namespace DalvaTec.Html2Pdf
{
    public partial class MainForm2 : Form
    {
        /// <summary>
        /// Set from txtFilePath when a file is picked or typed. DoWork checks this field, not
        /// txtFilePath.Text.
        /// </summary>
        private string htmlPath; //局部變數
        public class MyException : Exception
        {
            public MyException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// 委派：需以UI轉換的方式才能更新介面物件的訊息
        /// </summary>
        delegate void WorkDelegate();
        delegate void UpdateUIDelegate();
        private WorkDelegate workDelegate;
        private UpdateUIDelegate updateUIDelegate;
        private AsyncCallback workCallback;
        /// <summary>
        /// Created anew by each DoWork run that does not take the large-file route, and read
        /// afterwards by checkModiDrawXml. It is null until the first such run.
        /// </summary>
        ConvertHTML2PDF convertHTML2PDF;
        /// <summary>
        /// Holds the text between the first 【 and 】 of the HTML, set by getRootName in the click
        /// handler. It is empty when the text has no such pair.
        /// </summary>
        private string sFormName;//申請書名
        /// <summary>
        /// Holds the last type mapped by getFormType. A call that finds no matching radio button
        /// returns the previous value, which starts as null.
        /// </summary>
        private string sFormType;//區分申請書類型
        /// <summary>
        /// One static logger named AppLogger, also used by the static news and large-file methods.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");
        public MainForm2(bool FromM1)
        {
            InitializeComponent();

            // CheckNewsList runs inside the constructor, so any news dialogs appear modally before
            // this form is shown. Its exceptions are logged and swallowed, so construction still
            // completes.
            if (!FromM1)    //轉檔精靈啟動 才呼叫
            {
                //執行NewsList
                CheckNewsList();    
            }
        }

        /// <summary>
        /// Collects every span from 【 through the next 】, brackets included, one character at a
        /// time. Example: 'a【名稱】b【欄位】' gives ['【名稱】','【欄位】']. A second 【 before a 】 stays inside
        /// the span, so '【x【y】' gives the single item '【x【y】'. A 】 with no open span adds an empty
        /// string, text after a last unclosed 【 is dropped, and empty input gives an empty list.
        /// </summary>
        private List<string> getKeyWords(string allTxt)
        {

            char bracketL = '【';
            char bracketR = '】';
            List<string> returnList = new List<string>();

            char[] charr = allTxt.ToCharArray();
            string tmp = "";
            bool boolAdd = false;
            foreach (char c in charr)
            {
                if (c.Equals(bracketL))
                {
                    boolAdd = true;
                }
                if (boolAdd)
                {
                    tmp += c;
                }
                if (c.Equals(bracketR))
                {
                    returnList.Add(tmp);
                    tmp = string.Empty;
                    boolAdd = false;
                }

            }
            return returnList;
        }   //end of getKeyWords

        /// <summary>
        /// Full text of the chosen HTML, cleared and refilled by getRootName. getKeyWords reads it
        /// both in the click handler and again in DoWork, so both calls see the text from the
        /// latest click.
        /// </summary>
        string allTxt = string.Empty;   //取得HTML中全文

        //執行緒結束
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after DoWork returns or throws, and closes the waiting form in
            // both cases. An exception thrown from DoWork arrives here as e.Error instead of
            // propagating.
            WaitingForm.CloseForm();
            if (e.Error != null)
            {
                _logger.Error(e.Error.StackTrace);
                MessageBox.Show(e.Error.Message, "ERROR");
            }
        }


        //執行緒結束
        private void Html2PDFCallBack(IAsyncResult ar)
        {
            WorkDelegate d = (WorkDelegate)((AsyncResult)ar).AsyncDelegate;
            d.EndInvoke(ar);
            UpdateUI();
        }
        //更新UI病顯示訊息
        public void UpdateUI()
        {
            // When called off the UI thread, this method re-enters itself through Invoke, so the
            // second call takes the else branch and closes the waiting form on the UI thread. If
            // the form is already disposed, nothing happens.
            if (this.InvokeRequired)
            {//因是在背景執行緒所以需要轉換UI
                updateUIDelegate = new UpdateUIDelegate(UpdateUI);//執行緒委派物件並給予初值或重新設定執行緒方法
                if (!this.IsDisposed)
                {
                    this.Invoke(updateUIDelegate);//在背景執行緒中呼叫UI執行緒所使用的程式
                }
            }
            else
            {
                WaitingForm.CloseForm();
            }
        }

        //轉為GUI介面
        private void imgUp_Click(object sender, EventArgs e)
        {
            //轉換為GUI版本
            MainForm m = new MainForm();
            // The other form is shown and this one is only hidden, not closed, so FormClosed and
            // its StartMode write do not run here.
            m.Show();
            this.Hide();
        }

        private void btnFileConvert_Click(object sender, EventArgs e)
        {
            try
            {
                // getRootName may itself show the file dialog; it also sets htmlPath from the text
                // box and refills allTxt. It must run before getKeyWords, which reads allTxt.
                sFormName = getRootName();  //取得html表單類型
                List<string> keyWords = this.getKeyWords(allTxt);   //從html文件中取得表單骨架

                ConvertHTML2PDF autoJudge = new ConvertHTML2PDF();
                // The auto-judge result overwrites chkWithBaseInf on every click, and DoWork later
                // reads that checkbox to choose merged or single conversion. The designer hides
                // both checkboxes and leaves cbAutoMapping checked.
                if (autoJudge.AutoJudgeConvert(sFormName, keyWords))
                {

                    chkWithBaseInf.Checked = true;
                }
                else
                {
                    chkWithBaseInf.Checked = false;
                }

                if (cbAutoMapping.Checked)
                {
                    // An empty name means no 【…】 pair was found. With auto-mapping on, the click
                    // stops here and no worker starts.
                    if (sFormName.Equals(""))
                    {
                        MessageBox.Show("無法辨識申請書種類，申請書名稱及各欄位名稱皆請使用【】此種括號，詳參空白表單及填表須知！", "請選擇表單類型", MessageBoxButtons.OK);
                        return;
                    }
                }


                // If the path is still not an existing file, the dialog is offered again but the
                // conversion does not start; the user must click once more with the chosen path.
                if (!File.Exists(this.txtFilePath.Text))
                {
                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        htmlPath = openFileDialog1.FileName;
                        this.txtFilePath.Text = htmlPath;

                    }
                }
                else
                {
                    // DoWork reads htmlPath, sFormName and allTxt from the fields set above.
                    // RunWorkerAsync throws InvalidOperationException while the worker is still
                    // busy, and that lands in the catch below.
                    backgroundWorker1.RunWorkerAsync();
                    WaitingForm.ShowForm("執行中......");

                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex.StackTrace);
                WaitingForm.CloseForm();


                // The test is a plain substring match, so any message containing 'Error_' or a
                // capital 'ER' anywhere goes to ErrorWin with an empty detail array. Every other
                // message gets a plain message box.
                if (ex.Message.IndexOf("Error_") > -1 || ex.Message.IndexOf("ER") > -1)
                {
                    string[] msg = { "" };
                    ErrorWin errWin = new ErrorWin(ex.Message, msg);
                    if (errWin.ShowDialog() == DialogResult.Yes)
                    {
                    }
                }
                else
                {
                    MessageBox.Show(ex.Message, "ERROR");
                }
            }
        }

        /// <summary>
        /// Starts DetailedLogForm.exe only when the config value IsLogFormShow is '1' and big-case
        /// is '2'.
        /// </summary>
        public void RunDetailedLog()
        {
            if (Config.getConfigInfo("IsLogFormShow").Equals("1"))
            {
                if (Config.getConfigInfo("big-case").Equals("2"))
                {
                    // The user-level Html2Pdf variable wins over the process one. The file name is
                    // appended with no separator, so the value must end in one. If both variables
                    // are null, the concatenation yields the bare name DetailedLogForm.exe.
                    string masterPath = Environment.GetEnvironmentVariable("Html2Pdf", EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable("Html2Pdf");
                    ProcessStartInfo p = new ProcessStartInfo();
                    p = new ProcessStartInfo(masterPath + "DetailedLogForm.exe");//可執行檔名稱
                    Process.Start(p);
                }
            }
        }
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {

            // The page-number flag is set on every run before any branching, including runs that
            // end early.
            Global.isAddPageNum = true;

            // If htmlPath is not an existing file, DoWork does nothing and completes without
            // error.
            if (File.Exists(this.htmlPath))
            {
                // An empty big-case setting is saved as '1', so the large-file route below is
                // taken only when the setting was already '2'.
                if (Config.getConfigInfo("big-case").Equals(""))
                {
                    Config.setConfigInfo("big-case", "1");
                }


                // The large-file route needs big-case '2' and a form name containing any of the
                // four substrings, for example a name that includes 圖式. It returns right after, so
                // none of the convertHTML2PDF work below runs and checkModiDrawXml is not reached.
                if ( Config.getConfigInfo("big-case").Equals("2") && (sFormName.IndexOf("摘要") >= 0 || sFormName.IndexOf("說明書") >= 0 || sFormName.IndexOf("申請專利範圍") >= 0 || sFormName.IndexOf("圖式") >= 0))
                {
                    RunDetailedLog();   //啟動程式輸出Log  啟動終端機放在最外層是希望所有呼叫到M045的地方都會打開終端機 ex. MainForm2(Button)/MainForm(Menu)

                    // backgroundWorker1_DoWork_Big catches its own exceptions and shows the errors
                    // itself, so failures on this route do not reach RunWorkerCompleted as
                    // e.Error.
                    backgroundWorker1_DoWork_Big(htmlPath); //改為大檔處理

                    //強制結束
                    return;

                }
                

                convertHTML2PDF = new ConvertHTML2PDF();
                // With auto-mapping, the converter identifies the form from the HTML itself.
                // Otherwise the type comes from the radio buttons on the parent form.
                if (cbAutoMapping.Checked)
                {
                    convertHTML2PDF.HtmlPath = htmlPath;
                    convertHTML2PDF.IsWithBaseInf = this.chkWithBaseInf.Checked;
                    // Merged conversion needs a combined-form XPath built from the same 【…】
                    // keywords. An empty result aborts with a message and no PDF.
                    if (chkWithBaseInf.Checked)
                    {
                        //合併轉檔
                        List<string> keyWords = this.getKeyWords(allTxt);
                        string combConvertXpath = convertHTML2PDF.getCombConvertXPath(keyWords);
                        if (combConvertXpath == string.Empty)
                        {
                            MessageBox.Show("合併轉檔文件種類無法辨識!!!", "合併轉檔文件種類無法辨識", MessageBoxButtons.OK);
                            return;
                        }
                        if (convertHTML2PDF.CombConvert4MSO(combConvertXpath, string.Empty))
                        {
                            List<HTML045> resultList = convertHTML2PDF.HTML045s;
                            convertHTML2PDF.GeneratePDF(resultList);
                            // Each intermediate file named by thisPath is removed only after
                            // GeneratePDF returns. If GeneratePDF throws, the files stay and the
                            // exception reaches RunWorkerCompleted.
                            foreach (HTML045 html45 in resultList)
                            {
                                File.Delete(html45.thisPath);
                            }

                            // Runs only after a successful merged conversion; the single-file
                            // branch does not call it.
                            checkModiDrawXml();
                        }


                    }
                    else {
                        //單一轉檔
                        if (convertHTML2PDF.queryFormType())
                        {
                            // If convertSingleFile4MSO returns false, no PDF is generated and no
                            // message is shown.
                            if (convertHTML2PDF.convertSingleFile4MSO())
                            {
                                List<HTML045> resultList = convertHTML2PDF.HTML045s;
                                convertHTML2PDF.GeneratePDF(resultList);
                            }
                        }
                        else
                        {
                            MessageBox.Show("文件種類無法辨識!!!", "文件種類無法辨識", MessageBoxButtons.OK);
                            return;
                        }
                    }

                    
                }
                else
                {
                    // getFormType is evaluated twice here. Both calls read the same radio-button
                    // state and map the checked button's page to a type string.
                    convertHTML2PDF.setFormType(this.getFormType());
                    convertHTML2PDF.setConvertData(htmlPath, sFormName, chkWithBaseInf.Checked);
                    // For the specification type, a form name containing 說明書中文本 forces the merged
                    // convertWithBaseInf call whatever the checkbox says. Other specification
                    // forms convert as a single file.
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
                        if (!chkWithBaseInf.Checked)      //合併轉檔沒打勾
                        {
                            convertHTML2PDF.convertSingleFile();
                        }
                        else
                        {
                            convertHTML2PDF.convertWithBaseInf();
                        }//合併轉檔
                    }
                }



            }
        }   //end of backgroundWorker1_DoWork

        /// <summary>
        /// Deletes the converter's HtmlPathDrawings file when IsModiDrawXml is set. It reads the
        /// convertHTML2PDF instance created by the current DoWork run.
        /// </summary>
        private void checkModiDrawXml()
        {
            bool isModiDrawXml = convertHTML2PDF.IsModiDrawXml;
            if (isModiDrawXml)
                    {
                        File.Delete(convertHTML2PDF.HtmlPathDrawings);
                    }
        }



        /// <summary>
        /// Static, so it reads no form state. It times one large conversion and logs its start, any
        /// failure and the elapsed seconds.
        /// </summary>
        public static void backgroundWorker1_DoWork_Big(string htmlPath)
        {

            Stopwatch sw = new Stopwatch();


            sw.Reset();
            sw.Start();

            _logger.Info(string.Format("-----> 圖式製作 取得XML資料開始 ------ 檔名:{0}", htmlPath));


            ConvertHTML2PDF_Big convertHTML2PDF_big = new ConvertHTML2PDF_Big("H");

            try
            {
                convertHTML2PDF_big.Convert_Html2PDF_byEvo(htmlPath);
                sw.Stop();
            }
            catch (Exception e)
            {
                sw.Stop();

              _logger.Error(string.Format("轉檔失敗 {0} \n ---- {1}\n", e.Message , e.StackTrace));

              // Failures whose message contains 圖檔驗證失敗!! or 含有自造字 are logged but not shown; all
              // other failures also get an error dialog. The exception is not rethrown.
              if (!((e.Message.IndexOf("圖檔驗證失敗!!") >= 0) || (e.Message.IndexOf("含有自造字") >= 0)))
                {
                    System.Windows.Forms.MessageBox.Show(e.Message, "結果", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            finally { 
                
                // Dispose and the timing logs run on success and failure alike. On failure, the
                // elapsed time is measured up to the catch.
                convertHTML2PDF_big.Dispose();

                _logger.Info(string.Format("------ 轉檔所花時間總共：{0}秒 \n", sw.Elapsed.TotalSeconds.ToString()));

                _logger.Info(string.Format("====== 圖式製作  結束匯出PDF  ====== 檔名:{0}", htmlPath));
            }

           
        }

        /// <summary>
        /// 回傳UI介面選到的表單名稱
        /// </summary>
        /// <returns></returns>
        private string getSelectedForm()
        {
            IEnumerator ctrlCollection = this.ParentForm.Controls.Find("mainPanel", true)[0].Controls[0].Controls.GetEnumerator();
            while (ctrlCollection.MoveNext())
            {
                if (ctrlCollection.Current is RadioButton)
                {
                    RadioButton rdotemp = (RadioButton)ctrlCollection.Current;
                    if (rdotemp.Checked)
                    {
                        return rdotemp.Text;
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// 此處取得表單類別 xml格式目錄存放用
        /// </summary>
        /// <returns></returns>

        public string getFormType()
        {
            // Looks up the control named mainPanel anywhere under ParentForm and enumerates the
            // children of its first child, so this form must be hosted in a parent with that
            // layout. Find(...)[0] throws IndexOutOfRangeException when no such control exists.
            System.Collections.IEnumerator ctrlCollection = this.ParentForm.Controls.Find("mainPanel", true)[0].Controls[0].Controls.GetEnumerator();
            while (ctrlCollection.MoveNext())
            {
                if (ctrlCollection.Current is RadioButton)
                {
                    RadioButton rdotemp = (RadioButton)ctrlCollection.Current;

                    // If several buttons are checked, the last one enumerated decides.
                    if (rdotemp.Checked == true)
                    {
                        // The page is identified by the name of the radio button's
                        // great-grandparent control. A name outside the four cases leaves
                        // sFormType as it was.
                        string pageName = rdotemp.Parent.Parent.Parent.Name;


                        switch (pageName)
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

        /// <summary>
        /// 此為取得了html表單骨架
        /// </summary>
        /// <returns></returns>
        private string getRootName()
        {
            // allTxt is cleared first, so a failed read below cannot leave text from a previous
            // file behind.
            allTxt = string.Empty;

            string rootName = string.Empty;
            if (!File.Exists(this.txtFilePath.Text))
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    htmlPath = openFileDialog1.FileName;
                    this.txtFilePath.Text = htmlPath;

                }
            }

            // htmlPath is taken from the text box even if the dialog was cancelled, so it can hold
            // an empty or missing path. DoWork's File.Exists check then skips the conversion.
            htmlPath = this.txtFilePath.Text;
            Html2XmlParser html2XmlParser = new Html2XmlParser();
            allTxt = html2XmlParser.getHtmlAllText(htmlPath);
            if (allTxt.IndexOf("【") > -1 && allTxt.IndexOf("】") > -1)
            {
                // Only the first 【 and the first 】 are used. Example: 'x【申請書】y【A】' gives 申請書
                // (start 1+1 = 2, length 5-1-1 = 3). If the first 】 comes before the first 【, the
                // length is negative and Substring throws, which the click handler catches.
                rootName = allTxt.Substring(allTxt.IndexOf("【") + 1, allTxt.IndexOf("】") - allTxt.IndexOf("【") - 1);
            }

            return rootName;
        }

        private void imgFilechooser_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Picking a file here updates both htmlPath and the text box. Typing a path
                // updates only the text box until getRootName copies it.
                htmlPath = openFileDialog1.FileName;
                this.txtFilePath.Text = htmlPath;

            }
        }

        //清除路徑
        private void btnClear_Click(object sender, EventArgs e)
        {
            // htmlPath keeps its old value, but getRootName reassigns it from the now-empty text
            // box before any conversion.
            this.txtFilePath.Text = string.Empty;
            this.openFileDialog1.FileName = string.Empty;
        }

        //開啟所在資料夾
        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            // xdg-open opens the containing folder. The quotes keep paths with spaces intact.
            string argument = "\"" + Path.GetDirectoryName(this.txtFilePath.Text) + "\"";
            Process.Start("xdg-open", argument);

        }
        //開啟MSO開啟HTML檔案
        private void btnOpenMSO_Click(object sender, EventArgs e)
        {
            if (File.Exists(this.txtFilePath.Text))
            {
                string registKey = "Software\\Microsoft\\Office\\";
                string exePath = string.Empty;
                // Probes the InstallRoot registry keys for versions 9.0 through 16.0 in ascending
                // order and launches the first whose Path holds WINWORD.EXE, so an older install
                // wins over a newer one.
                for (int i = 9; i <= 16; i++)
                {
                    string tmp = registKey + i + ".0\\Word\\InstallRoot";
                    RegistryKey regKey = Registry.LocalMachine.OpenSubKey(tmp);

                    if (regKey != null)
                    {
                        exePath = Path.Combine(regKey.GetValue("Path", "").ToString(), "WINWORD.EXE");
                        if (File.Exists(exePath))
                        {
                            ProcessStartInfo psi = new ProcessStartInfo();
                            psi.FileName = exePath;
                            psi.Arguments = "\"" + this.txtFilePath.Text + "\"";
                            // With UseShellExecute false the executable is started directly, and
                            // the quoted path is passed as its one argument.
                            psi.UseShellExecute = false;
                            Process p = new Process();
                            p.StartInfo = psi;
                            p.Start();
                            return;
                        }
                    }
                }

                // Reached only when no probed key yields an existing executable.
                MessageBox.Show("查詢無Microsoft Office應用程式!!!", "查詢無Microsoft Office應用程式", MessageBoxButtons.OK);
                return;

            }
            else
            {

                MessageBox.Show("未選擇html檔案!", "未選擇html檔案", MessageBoxButtons.OK);
                return;
            }
        }
        //開啟Open Office開啟htm檔案   
        private void btnOpenOO_Click(object sender, EventArgs e)
        {
            if (File.Exists(this.txtFilePath.Text))
            {
                string registKey = "SOFTWARE\\OpenOffice.org\\UNO\\InstallPath";

                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(registKey);

                if (regKey == null)
                {
                    MessageBox.Show("查詢無Open Office應用程式!!!", "查詢無Open Office應用程式", MessageBoxButtons.OK);
                    return;
                }

                //Register之值為搜尋字串，非確定值，故不可直接串字串
                string exePath = regKey.GetValue(regKey.GetValueNames()[0], "").ToString();
                exePath = Path.Combine(exePath, "swriter.exe");

                ProcessStartInfo psi = new ProcessStartInfo();
                psi.FileName = exePath;
                psi.Arguments = "\"" + this.txtFilePath.Text + "\"";
                psi.UseShellExecute = false;
                Process p = new Process();
                p.StartInfo = psi;
                p.Start();

            }
            else
            {
                MessageBox.Show("未選擇html檔案!", "未選擇html檔案", MessageBoxButtons.OK);
                return;
            }
        }


        /// <summary>
        /// 改變滑鼠游標進入控制項上方時，游標圖示。 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgFilechooser_MouseEnter(object sender, EventArgs e)
        {
            // The handler is shared by txtFilePath, imgFileChooser, imgEmail and imgHelp. It sets
            // the cursor for the whole form, not just the hovered control.
            this.Cursor = Cursors.Hand;

        }
        /// <summary>
        /// 改變滑鼠游標進入控制項上方時，游標圖示。 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgFilechooser_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;	//改變游標
        }

        private void imgHelp_Click(object sender, EventArgs e)
        {
            Helpform help = new Helpform();
            // Shown modally, so this form waits until the help window closes.
            help.ShowDialog();
        }
        /// <summary>
        /// 開啟隨機郵件軟體寄送mail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgEmail_Click(object sender, EventArgs e)
        {
            // The mailto URI is passed to xdg-open in quotes, and %0A in the body is a URL-encoded
            // line break between the template fields.
            Process.Start("xdg-open", "\"mailto:eservice@helpdesk.example?subject=[HTML2PDF]請協助相關問題&body=[連絡人]%0A[連絡電話]%0A[作業系統] Windows XP / Windows Vista / Windows 7 %0A[問題說明]\"");
        }
        /// <summary>
        /// 結束該表單寫入狀態 更換為1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm2_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Records StartMode '1' whenever this form closes. Hiding it through imgUp_Click does
            // not trigger this.
            Config.setConfigInfo("StartMode", "1");

        }


        private static void CheckNewsList()
        {
            string CreateTime = null;
            string Total = null;
            string NewsListXMLPath = AppDomain.CurrentDomain.BaseDirectory + "NewsList.xml";
            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                // If the fetch returns null, the error is logged and CreateTime stays null, so the
                // ParseExact below throws and the catch logs again; no news is shown.
                string NewsXml = Util_001.Get045News();
                if (NewsXml != null)
                {
                    xmlDoc.LoadXml(NewsXml);
                    XmlNode xmlNode = xmlDoc.SelectSingleNode("//NEWSLIST");
                    // The remote createtime is cut to its first 12 characters to fit yyyyMMddHHmm.
                    // A shorter value makes Substring throw, which the catch below handles.
                    CreateTime = xmlNode.Attributes["createtime"].Value.Substring(0, 12);
                    Total = xmlNode.Attributes["total"].Value;
                }
                else
                {
                    _logger.Error("無法取得公告資訊，有可能Server端有異常，取得的資訊為：" + NewsXml);
                }

                DateTime dtCreateTime = DateTime.ParseExact(CreateTime, "yyyyMMddHHmm", null);
                string LastCreateTime = GetLastCreateTime(NewsListXMLPath);
                DateTime dtLastCreateTime = DateTime.ParseExact(LastCreateTime, "yyyyMMddHHmm", null);

                // The local cache is rewritten only when the remote list is strictly newer. In
                // both cases getNewsList reads the local file, so on the else path that file must
                // already exist.
                if (dtLastCreateTime < dtCreateTime)
                {
                    CreateNewsListXML(NewsListXMLPath, NewsXml, CreateTime, Total);
                    getNewsList(NewsListXMLPath, CreateTime);
                }
                else
                {
                    getNewsList(NewsListXMLPath, CreateTime);
                }
            }
            catch (Exception e)
            {
                // Any failure in fetching, parsing, writing the cache or showing the news is
                // swallowed here after logging.
                _logger.Error("無法取得公告資訊，有可能Server端有異常，取得的資訊為：" + e.Message);
            }
        }

        /// <summary>
        /// 取得最後更新時間
        /// </summary>
        /// <param name="NewsListXMLPath"></param>
        /// <returns></returns>
        private static string GetLastCreateTime(string NewsListXMLPath)
        {
            // A fixed early stamp is used when no cache file exists, so any parsed remote stamp is
            // newer and the cache gets created.
            string CreateTime = "190001010000";
            XmlDocument xmlDoc = new XmlDocument();
            if (File.Exists(NewsListXMLPath))
            {
                xmlDoc.Load(NewsListXMLPath);
                XmlNode xmlNode = xmlDoc.SelectSingleNode("//NEWSLIST");
                // The stored value was truncated to 12 characters when written, so it parses with
                // the same yyyyMMddHHmm pattern.
                CreateTime = xmlNode.Attributes["createtime"].Value;
            }

            return CreateTime;
        }

        /// <summary>
        /// 將XML內容產生成本機的NewsList.xml
        /// </summary>
        /// <param name="NewsXml"></param>
        private static void CreateNewsListXML(string NewsListXMLPath, string NewsXml, string CreateTime, string Total)
        {
            XmlDocument writeDoc = new XmlDocument();
            XmlDocument loadDoc = new XmlDocument();

            loadDoc.LoadXml(NewsXml);
            XmlNodeList nodeList = loadDoc.SelectNodes("//News");

            //建立XML
            XmlDeclaration xmldecl;
            xmldecl = writeDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            writeDoc.AppendChild(xmldecl);

            XmlElement NEWSLIST_STATE = writeDoc.CreateElement("NEWSLIST_STATE");
            writeDoc.AppendChild(NEWSLIST_STATE);

            XmlElement NEWSLIST = writeDoc.CreateElement("NEWSLIST");
            NEWSLIST.SetAttribute("total", Total);
            NEWSLIST.SetAttribute("createtime", CreateTime);
            NEWSLIST_STATE.AppendChild(NEWSLIST);

            //建立News
            for (int i = 0; i < int.Parse(Total); i++)
            {
                XmlNode newsNode = nodeList[i];

                // Only items with POST_TYPE 3 are cached. sn is the item's 1-based position in the
                // remote list, so if items 1 and 3 qualify, the cached sn values are 1 and 3.
                if (newsNode.SelectSingleNode("POST_TYPE").InnerText == "3")
                {
                    XmlElement News = writeDoc.CreateElement("News");
                    News.SetAttribute("sn", Convert.ToString(i + 1));
                    NEWSLIST.AppendChild(News);

                    XmlElement TITLE = writeDoc.CreateElement("TITLE");
                    TITLE.InnerText = newsNode.SelectSingleNode("TITLE").InnerText;
                    News.AppendChild(TITLE);

                    XmlElement POST_TIME_S = writeDoc.CreateElement("POST_TIME_S");
                    POST_TIME_S.InnerText = newsNode.SelectSingleNode("POST_TIME_S").InnerText;
                    News.AppendChild(POST_TIME_S);

                    XmlElement POST_TIME_E = writeDoc.CreateElement("POST_TIME_E");
                    POST_TIME_E.InnerText = newsNode.SelectSingleNode("POST_TIME_E").InnerText;
                    News.AppendChild(POST_TIME_E);

                    XmlElement POST_TYPE = writeDoc.CreateElement("POST_TYPE");
                    POST_TYPE.InnerText = newsNode.SelectSingleNode("POST_TYPE").InnerText;
                    News.AppendChild(POST_TYPE);

                    XmlElement SHOW_NEWLIST = writeDoc.CreateElement("SHOW_NEWLIST");
                    // Every cached item starts with SHOW_NEWLIST '1', so each rewrite of the file
                    // turns any earlier '0' back into '1'.
                    SHOW_NEWLIST.InnerText = "1";   //全數更新
                    News.AppendChild(SHOW_NEWLIST);
                }

            }

            //寫入文件
            writeDoc.Save(NewsListXMLPath);
        }
        
        /// <summary>
        /// 本機端取得清單
        /// </summary>
        private static void getNewsList(string NewsListXMLPath, string CreateTime)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(NewsListXMLPath);
            XmlNodeList xNodeList = xmlDoc.SelectNodes("//News");

            List<XmlNode> listNews = new List<XmlNode>();
            DateTime now = DateTime.Now;    //取得現在時間

            bool showTitle = false;
            string postTimeS = null;
            string postTimeE = null;
            bool showNewsList = false;

            foreach (XmlNode x in xNodeList)
            {
                // Only the first 12 characters of each time are used, matching yyyyMMddHHmm.
                postTimeS = x.SelectSingleNode("POST_TIME_S").InnerText.Substring(0, 12);
                postTimeE = x.SelectSingleNode("POST_TIME_E").InnerText.Substring(0, 12);

                // A SHOW_NEWLIST value other than '1' or '0' leaves showNewsList as the previous
                // item set it, or false for the first item.
                if (x.SelectSingleNode("SHOW_NEWLIST").InnerText == "1")
                {
                    showNewsList = true;
                }
                else if (x.SelectSingleNode("SHOW_NEWLIST").InnerText == "0")
                {
                    showNewsList = false;
                }

                DateTime sTime = DateTime.ParseExact(postTimeS, "yyyyMMddHHmm", null);
                DateTime eTime = DateTime.ParseExact(postTimeE, "yyyyMMddHHmm", null);

                // Both comparisons are strict, so the window excludes its exact start and end
                // instants.
                if (now > sTime && now < eTime) //目前時間介於開始時間和結束時間之間
                {
                    showTitle = true;
                }
                else 
                {
                    showTitle = false;
                }

                if (showNewsList)
                {
                    if (showTitle)
                    {
                        listNews.Add(x);
                    }
                }

            }

            // Qualifying items are shown one at a time as modal dialogs, in file order, and each
            // is given the remote CreateTime.
            foreach (XmlNode xNode in listNews)
            {
                CheckNewsListForm newsListForm = new CheckNewsListForm(xNode, CreateTime);
                newsListForm.ShowDialog();
            }
        }
        /// <summary>
        /// 檢查線上版本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_UpdateCheck_Click(object sender, EventArgs e)
        {
            string updateMsg = "";

            // The returned status text is shown as it is, after the fixed prefix.
            updateMsg = Helpform.CheckUpdateStatus();
            MessageBox.Show("目前更新狀態為：" + updateMsg, "Html2Pdf更新作業");
        }
    }
}
