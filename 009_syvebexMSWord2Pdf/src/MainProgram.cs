/*
 * Converts Word (.doc/.docx) and HTML documents to PDF, either from command-line arguments or from
 * an interactive console loop, and prints each file's outcome as a RESPONSE XML line on standard
 * output. Main makes sure config.xml and DB\book.mdb exist, loads mapping.xml into the shared
 * mappingDoc, and hands the arguments to DoTransfer, which expands a file or folder into paths and
 * calls Run for each. Run either delegates to ConvertHTML2PDF_Big, or saves the document as HTML
 * in a temp folder, maps its first 【…】 title to a definition, parses and validates it, exports
 * PDFs with the XML embedded as metadata, and copies them beside the source. Static fields such as
 * htmlPath, sFormName, isComb and ResultXml carry state from step to step, so each step relies on
 * the earlier ones having run.
 */
#pragma warning disable SearchSpecific025,IDE0044,IDE0017
using ConvertParser;
using HtmlAgilityPack;
using log4net;
using DalvaTec;
using DalvaTec.Html2Pdf;
using DalvaTec.Service;
using DalvaTec.Util;
using DalvaTec.Validator;
using DalvaTec.VerifyTool;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml;


namespace syvebex.MSWord2Pdf
{
    /// <summary>
    /// Word再進行轉換前要呼叫Html2Pdf.exe以確認copy了config.xml與book.mdb
    /// </summary> 
    internal class MainProgram
    {
        #region[FiledSet]
        /// <summary>
        /// 一般申請書(預設)
        /// </summary>
        private string formType = "專利申請書";

        /// <summary>
        /// Shared log4net logger. Most progress and error lines are also written through WriteLog,
        /// so the log4net output and the dated text file under Logs carry matching entries.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");
        /// <summary>記錄全文件欄位之File045物件集合</summary>
        private List<File045> m_File045s = new List<File045>();
        /// <summary>記錄輸出文件內容之HTML045物件集合</summary>
        private List<HTML045> m_HTML045s = new List<HTML045>();

        /// <summary>記錄表單欄位與文件關聯</summary>
        private static XmlDocument mappingDoc = new XmlDocument();
        /// <summary>紀綠OLE物件之路徑</summary>
        public ArrayList Linkpdf = new ArrayList();
        /// <summary>記錄所有附帶文件之副檔名*.htm、*.html以判斷是否需將其列入附件加壓縮其路徑</summary>
        private static Dictionary<string, string> fileTypes = new Dictionary<string, string>();

        /// <summary>記錄程式執行路徑</summary>
        private static string StartupPath = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Image checker used by CombConvert4MSO and convertSingleFile4MSO. When one of its checks
        /// returns false for any image, those methods stop and return false instead of throwing.
        /// </summary>
        private readonly ImageCheck imageCheck = new ImageCheck();
        /// <summary>
        /// Supplies replaceTrueTypeString for the parsed XML in both conversion methods. Flagged
        /// characters are replaced with "□" before the XML is wrapped in a File045.
        /// </summary>
        private readonly TrueTypeCheck trueTypeCheck = new TrueTypeCheck();

        /// <summary>轉檔用暫存HTML路徑</summary>
        private static string htmlPath = string.Empty;
        /// <summary>表單名稱</summary>
        private static string sFormName = string.Empty;
        /// <summary>是否為合併轉檔</summary>
        private static bool isComb = false;
        /// <summary>Log資料夾路徑</summary>
        public static string LogPath = Environment.CurrentDirectory + "\\Logs\\";
        /// <summary>Log檔路徑</summary>
        public static string LogPathFile = Environment.CurrentDirectory + "\\Logs\\MSWord2PdfLog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
        /// <summary>
        /// When true, CombConvert4MSO and convertSingleFile4MSO choose the "_Drawings.htm" copy (or
        /// htmlPathDrawings) as the file to parse, instead of the original HTML.
        /// </summary>
        public static bool isModiDrawXml = false;
        /// <summary>大型轉檔結果</summary>
        private static bool ResultXml = true;
        /// <summary>詳細Log資料夾路徑</summary>
        public static string _DetailedLogsPath = AppDomain.CurrentDomain.BaseDirectory + "\\DetailedLogs\\";
        /// <summary>詳細Log檔路徑</summary>
        public static string _DetailedLogsPathFile = AppDomain.CurrentDomain.BaseDirectory + "\\DetailedLogs\\DetailedLog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
        #endregion [FiledSet]


        /// <summary>
        /// Path of the drawings copy that convertSingleFile4MSO chooses when isModiDrawXml is true.
        /// </summary>
        public static string htmlPathDrawings;
        /// <summary>
        /// Within this class, only the check for "商標申請書" in CombConvert4MSO reads this value
        /// through getFormType. With the default patent form type, that trademark image check is
        /// skipped.
        /// </summary>
        public void setFormType(string formType)
        {
            this.formType = formType;
        }
        public string getFormType()
        {
            return formType;
        }

        #region [Main]
        /// <summary>
        /// Startup order matters. Logging is configured first, the support files are ensured next,
        /// and mapping.xml must be loaded before PreDoTransfer, because every mapping lookup
        /// queries the static mappingDoc. A missing mapping.xml makes Load throw and ends the
        /// process before any conversion.
        /// </summary>
        private static void Main(string[] args)
        {            
            // Reads the log4net settings from the application configuration, so _logger output
            // goes to the configured appenders.
            log4net.Config.XmlConfigurator.Configure();
            Global.isMsWord = true;

            #region 産生Log訊息檔
            // The detailed log file name carries the start date. The header line is therefore
            // written only when that day's file does not exist yet.
            if (!Directory.Exists(_DetailedLogsPath))
            {
                Directory.CreateDirectory(_DetailedLogsPath);
            }
            if (!File.Exists(_DetailedLogsPathFile))
            {
                File.WriteAllText(_DetailedLogsPathFile, @"【轉檔進度視窗-開始記錄】");
            }
            #endregion 産生Log訊息檔
            // If either support file is missing, Html2Pdf.exe is started hidden from the program
            // folder so it can copy them, as the class summary says. The process gets 10,000 ms
            // and is killed if it is still running after that.
            string ConfigXmlPath = Path.Combine(StartupPath, "config.xml");
            string BookMdbPath = Path.Combine(Path.Combine(StartupPath, "DB"), "book.mdb");
            if (!File.Exists(ConfigXmlPath) || !File.Exists(BookMdbPath))
            {
                ProcessStartInfo pi = new ProcessStartInfo();
                pi.WorkingDirectory = StartupPath;
                pi.FileName = Path.Combine(StartupPath, "Html2Pdf.exe");
                pi.WindowStyle = ProcessWindowStyle.Hidden;
                Process p = new Process();
                p.StartInfo = pi;
                p.Start();
                WriteLog($"等10秒關閉視窗(開啟Html2Pdf.exe複製config.xml以及book.mdb)");
                p.WaitForExit(10000);
                if (!p.HasExited) p.Kill();
            }

            loadMappingDoc();
            // An empty "big-case" setting is stored as "1" before any conversion reads the
            // configuration, so a fresh config.xml behaves as if the value were set.
            if (Config.getConfigInfo("big-case").Equals(""))
            {
                Config.setConfigInfo("big-case", "1");
            }
            PreDoTransfer(args);
        }

        /// <summary>
        /// Times the whole session. With no arguments it runs the interactive loop until the user
        /// exits; otherwise it processes the given arguments once. The total seconds are logged
        /// either way, because DoTransfer catches the per-file errors itself.
        /// </summary>
        private static void PreDoTransfer(string[] args)
        {
            var stopWatch = new Stopwatch();
            stopWatch.Reset();
            stopWatch.Start();
            Console.Title = "歡迎使用MSWord2Pdf指令模式轉檔工具";
            _logger.Info($"==============  MS word  轉檔啟動 ============== ");
            WriteLog($"==============  MS word  轉檔啟動 ============== ");
            if (args.Length == 0)
            {
                DoTransferByWinView();
            }
            else
            {
                DoTransfer(args);
            }
            stopWatch.Stop();
            _logger.Info($"==============  MS word  轉檔結束 ---所花時間總共：{stopWatch.Elapsed.TotalSeconds.ToString()}秒 ");
            WriteLog($"==============  MS word  轉檔結束 ---所花時間總共：{stopWatch.Elapsed.TotalSeconds.ToString()}秒 ");
        }


        /// <summary>
        /// 使用互動式視窗輸入指令進行轉檔
        /// </summary>
        private static void DoTransferByWinView()
        {
            // Each pass reads one command line and runs it through DoTransfer. Only "0", "exit" or
            // end of input stop the loop.
            _logger.Info($"------ 使用互動式視窗進行轉檔 ------");
            while (true)
            {
                Console.WriteLine("****************************************");
                Console.WriteLine("***** 歡迎使用MSWord2Pdf指令模式轉檔工具");
                Console.WriteLine("***** 請輸入指令格式:來源檔案路徑 [/C]");
                Console.WriteLine("*****                              /C:申請書合併轉檔");
                Console.WriteLine("***** 或輸入 exit or 0:結束轉檔");
                Console.WriteLine("***** 請輸入參數... ");
                // ReadLine returns null when input ends, for example with redirected input. That
                // null is mapped to "0", so the loop exits instead of spinning.
                string iCmd = (Console.ReadLine() ?? "0").Trim();
                _logger.Info($"---------輸入指令 = {iCmd} ");
                WriteLog($"---------輸入指令 = {iCmd} ");
                if (iCmd.Equals("0") || iCmd.Equals("exit"))
                {
                    Console.WriteLine("0 ;bye bye....");
                    _logger.Info($"--- 離開互動式視窗 {iCmd} ");
                    WriteLog($"--- 離開互動式視窗 {iCmd} ");
                    return;
                }

                // A blank line only reprints the prompt and reads again.
                if (iCmd.Equals(""))
                {
                    Console.WriteLine("請輸入參數... ");
                    continue;
                }
                // Splitting on " /" separates the path from the switch and drops the slash.
                // "D:\in\a.docx /C" becomes ["D:\in\a.docx", "C"], which matches what DoTransfer
                // expects after its own Replace of "/".
                string[] iCmds = iCmd.Split(new string[] { " /" }, StringSplitOptions.RemoveEmptyEntries);
                DoTransfer(iCmds);
            }
        }

        /// <summary>
        /// Resolves the arguments into a list of source paths and converts each in turn. The switch
        /// decides the mode: none or "C" queues param1 as one file, "D" queues the matching files
        /// of a folder, and any other value leaves the list empty, so nothing runs. "C" does not
        /// force combined mode; Run decides that from the file itself through getTransferType.
        /// </summary>
        private static void DoTransfer(string[] args)
        {
            string param1 = "";
            string param2 = "";
            if (args.Length == 1)
            {
                param1 = args[0];
                param2 = "";
            }
            else if (args.Length >= 2)
            {
                param1 = args[0];
                // Command-line switches arrive as "/C" or "/D" and become "C" or "D" here. The
                // comparisons below are case-sensitive, so "c" or "d" matches neither branch.
                // Arguments after the second are ignored.
                param2 = args[1].Replace("/","");
            }

            _logger.Info($"---------執行指令 arg1 = {param1},arg2 = {param2} ");
            WriteLog($"---------執行指令 arg1 = {param1},arg2 = {param2} ");
            ArrayList vPaths = new ArrayList();
            try
            {
                #region 確認轉檔檔案路徑
                if (param2.Equals("") || param2.Equals("C")) //單一檔案(含批次檔)
                {
                    vPaths.Add(param1);
                }
                else if (param2.Equals("D")) //整個資料夾
                {
                    // Only the folder's top level is searched, and all Word files are queued
                    // before all HTML files.
                    if (Directory.Exists(param1))
                    {
                        // "*.doc*" also matches .docx, and "*.htm*" also matches .html, on every
                        // system (only Windows widens a three-letter extension by itself). The
                        // extension check then keeps only these exact types.
                        string[] paths = Directory.GetFiles(param1, "*.doc*");

                        for (int i = 0; i < paths.Length; i++)
                        {
                            string ext = Path.GetExtension(paths[i]).ToLower();
                            if (ext.Equals(".doc") || ext.Equals(".docx"))
                            {
                                vPaths.Add(paths[i]);
                            }
                        }
                        paths = Directory.GetFiles(param1, "*.htm*");
                        for (int i = 0; i < paths.Length; i++)
                        {
                            string ext = Path.GetExtension(paths[i]).ToLower();
                            if (ext.Equals(".htm") || ext.Equals(".html"))
                            {
                                vPaths.Add(paths[i]);
                            }
                        }
                    }
                    else
                    {
                        // An unknown folder is only reported. The list stays empty, so no RESPONSE
                        // XML is printed for it.
                        Console.WriteLine($"輸入資料夾路徑({param1})無法辨識，請確認後，再試一次!!");
                        _logger.Error($"輸入資料夾路徑({param1})無法辨識，請確認後，再試一次!!");
                        WriteLog($"輸入資料夾路徑({param1})無法辨識，請確認後，再試一次!!");
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Nulling the list skips the conversion loop, so this failure prints exactly one
                // FAIL response.
                vPaths = null;
                _logger.Error($"轉檔失敗!!--({ex.Message})\n {ex.StackTrace}");
                WriteLog($"轉檔失敗!!--({ex.Message})\n {ex.StackTrace}");

                CreateFailXml(ex.Message);
            }

            if (vPaths != null && vPaths.Count > 0)
            {
                // Each file has its own try block, so one failure prints a FAIL response and the
                // loop continues with the next path. Run also prints some FAIL responses itself
                // and then returns normally.
                for (int i = 0; i < vPaths.Count; i++)
                {
                    try
                    {
                        Run(vPaths[i].ToString());
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"轉檔失敗!!--({ex.Message})\n {ex.StackTrace}");
                        WriteLog($"轉檔失敗!!--({ex.Message})\n {ex.StackTrace}");
                        CreateFailXml(ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Appends one line, stamped with 24-hour local time, to LogPathFile. Both log paths are
        /// fixed when the class is first used and are based on the current directory, not on the
        /// program folder used for DetailedLogs. A session running past midnight therefore keeps
        /// writing to the file of its start date.
        /// </summary>
        private static void WriteLog(string logMsg)
        {
            if (!Directory.Exists(LogPath))
            {
                Directory.CreateDirectory(LogPath);
            }
            StringBuilder sbLog = new StringBuilder();
            sbLog.AppendLine($"{System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")} {logMsg}");

            File.AppendAllText(LogPathFile, sbLog.ToString());
            sbLog.Clear();
        }

        /// <summary>
        /// 輸出轉檔失敗結果XML
        /// </summary>
        /// <param name="error_log"></param>
        private static void CreateFailXml(string error_log)
        {
            //將結果寫入Xml檔
            XmlDocument doc = new XmlDocument();
            // Builds RESPONSE with RESULT "FAIL", a timestamp, and ERRORLOG set to "轉檔失敗!" plus
            // the message, then prints it to standard output as one line. An empty message leaves
            // only the prefix.
            XmlElement el0 = doc.CreateElement("RESPONSE");
            doc.AppendChild(el0);

            XmlElement resultEle = doc.CreateElement("RESULT");
            resultEle.InnerText = $"FAIL";
            el0.AppendChild(resultEle);

            XmlElement datetimeEle = doc.CreateElement("CONVERT_DATATIME");
            // The hh pattern is a 12-hour clock with no AM/PM designator, unlike the 24-hour
            // stamps in WriteLog.
            datetimeEle.InnerText = System.DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss");
            el0.AppendChild(datetimeEle);

            XmlElement logEle = doc.CreateElement("ERRORLOG");
            logEle.InnerText = "轉檔失敗!" + error_log;
            el0.AppendChild(logEle);
            Console.WriteLine(doc.InnerXml);
        }

        /// <summary>
        /// 判斷此檔案是否為合併轉檔
        /// </summary>
        /// <param name="srcPath">來源檔案路徑</param>
        /// <returns>是否為合併轉檔</returns>
        private static bool getTransferType(string srcPath)
        {
            // Asks ConvertHTML2PDF_Big whether the source is a combined (merge) document, by
            // running its pro_01_setInitial and reading _blIsMergeConvert. Any exception is logged
            // and yields false, so the file is treated as a single document. The object is
            // disposed in every case.
            bool ret = false;
            var sw = new Stopwatch();
            sw.Reset();
            //Start()方法在量測所經過時間的期間開始執行計時。
            sw.Start();
            ConvertHTML2PDF_Big big = new ConvertHTML2PDF_Big("M");
            WriteLog(string.Format($"<==== 開始執行 ---> 判斷是否合併轉檔pro_01_setInitial"));
            try
            {
                big.pro_01_setInitial(srcPath);
                ret = big._blIsMergeConvert;
            }
            catch (Exception ex)
            {
                sw.Stop();
                _logger.Error($"判斷合併轉檔失敗 {ex.Message} \n ---- {ex.StackTrace}\n");
                WriteLog(string.Format($"判斷合併轉檔失敗 {ex.Message} \n ---- {ex.StackTrace}\n"));
            }
            finally
            {
                big.Dispose(); //結束的時候一定會執行。
                _logger.Info($"------ 判斷合併轉檔所花時間總共：{sw.Elapsed.TotalSeconds.ToString()}秒 \n");
            }
            return ret;
        }

        /// <summary>
        /// Hands the whole conversion to ConvertHTML2PDF_Big. Exceptions are logged and not
        /// rethrown; instead the static ResultXml is set to false, and Run reads it right after
        /// this call to choose between the FAIL and SUCCESS responses.
        /// </summary>
        private static void Run_Big(string srcPath)
        {
            #region 確認付出檔案路徑

            var stopWatch = new Stopwatch();
            stopWatch.Reset();
            //Start()方法在量測所經過時間的期間開始執行計時。
            stopWatch.Start();

            ConvertHTML2PDF_Big big = new ConvertHTML2PDF_Big("M");
            try
            {
                _logger.Info($"====== MS 開始轉檔 ====== 檔名:{srcPath}");
                WriteLog($"====== MS 開始轉檔 ====== 檔名:{srcPath}");
                big.Convert_Word2PDF(srcPath);

                stopWatch.Stop();
            }
            catch (Exception ex)
            {
                stopWatch.Stop();
                _logger.Error($"轉檔失敗 {ex.Message} \n ---- {ex.StackTrace}");
                WriteLog($"轉檔失敗 {ex.Message} \n ---- {ex.StackTrace}");
                ResultXml = false;
            }
            finally
            {
                big.Dispose(); //結束的時候一定會執行。
                _logger.Info($"------ 轉檔所花時間總共：{stopWatch.Elapsed.TotalSeconds.ToString()}秒 ");
                _logger.Info($"====== MS 結束轉檔 ====== 檔名:{srcPath}\n");
                WriteLog($"------ 轉檔所花時間總共：{stopWatch.Elapsed.TotalSeconds.ToString()}秒 ");
                WriteLog($"====== MS 結束轉檔 ====== 檔名:{srcPath}\n");

            }
            #endregion 確認付出檔案路徑
        }
        #endregion [Main]

        /// <summary>
        /// 使用MSO進行轉檔
        /// </summary>
        /// <param name="srcPath">來源檔案路徑</param>
        private static void Run(string srcPath)
        {
            #region 確認付出檔案路徑

            // A missing source is reported on the console and in both logs, then thrown.
            // DoTransfer catches it and prints the FAIL response.
            if (!File.Exists(srcPath))
            {
                Console.WriteLine($"轉檔檔案({srcPath})無法辨識，請確認後，再試一次!!");
                _logger.Error($"轉檔檔案({srcPath})無法辨識，請確認後，再試一次!!");
                WriteLog($"轉檔檔案({srcPath})無法辨識，請確認後，再試一次!!");
                throw new Exception($"轉檔檔案({srcPath})無法辨識，請確認後，再試一次!!");
            }
            // Files that IsTransferByBig accepts skip everything below. After a failure, ResultXml
            // is reset to true so the next file starts from success.
            if (ConvertHTML2PDF_Big.IsTransferByBig(srcPath))
            {
                Run_Big(srcPath);
                if (ResultXml)
                {
                    CreateSuccessXml();
                }
                else
                {
                    string ss = "";
                    CreateFailXml(ss);
                    ResultXml = true;
                }
                return;
            }

            // Creates a private temp folder. GetRandomFileName gives a name like "ab12cd34.xyz",
            // and the part before the dot becomes a folder under the temp path. A second random
            // name with its extension changed gives the working HTML, for example
            // "<temp>\ab12cd34\ef56gh78.htm". The PDF path differs only in its extension and is
            // used only in the cleanup error message.
            string fileName = Path.GetRandomFileName();
            fileName = fileName.Substring(0, fileName.IndexOf("."));
            fileName = Path.Combine(Path.GetTempPath(), fileName);
            Directory.CreateDirectory(fileName);
            htmlPath = Path.ChangeExtension(Path.Combine(fileName, Path.GetRandomFileName()), ".htm");
            var pdfPath = htmlPath.Substring(0, htmlPath.LastIndexOf(".htm")) + ".pdf";

            // mp exists to call the instance helpers. Those helpers still share the static
            // htmlPath, sFormName and isComb with this method.
            Word2Pdf word2Pdf = new Word2Pdf();
            MainProgram mp = new MainProgram();
            // The document title is the text between the first 【 and the first 】 of its full text.
            // It selects the mapping definition below.
            string allTxt = word2Pdf.GetDocAllTxt(srcPath);
            string rootName = mp.getRootName(allTxt);

            step0(srcPath, rootName);

            DateTime dt = DateTime.Now;
            WriteLog(@"開始執行一般轉檔開始時間為：" + dt);
            // isComb is static and the mapping lookups below read it, so it must be set before
            // getMappingFile4Name runs.
            isComb = getTransferType(srcPath); //判斷是否為合併轉檔.

            // No matching definition means the document type is unknown. A FAIL response is
            // printed and Run returns without throwing.
            string mappingFile = mp.getMappingFile4Name(rootName, isComb);
            if (string.IsNullOrEmpty(mappingFile))
            {
                CreateFailXml("文件內容無法辨識，請選擇正確的文件編輯!!!");

                WriteLog("轉檔失敗");
                WriteLog("文件內容無法辨識，請選擇正確的文件編輯!!!\n");
                return;
            }

            // The conversion object keeps its own m_HTML045s list, which is read after the branch
            // below. mp's lists are not used on this path.
            ConvertHTML2PDF convert = new ConvertHTML2PDF();

            WriteLog("開始執行SaveToHtml");
            //先將docs/docx轉成htm,在進行will039Parser动作
            if (word2Pdf.SaveDocAsHTML(srcPath, htmlPath) && File.Exists(htmlPath))
            {
                // Combined mode: keywords from the full text select the merge definition, and
                // getCombConvertXPath also sets sFormName. ConvertHTML2PDF then splits and parses
                // the HTML; a false result prints a FAIL response with an empty message.
                if (isComb)
                {
                    var keyWords = word2Pdf.getKeyWords(allTxt);
                    string combConvertXPath = mp.getCombConvertXPath(keyWords);
                    if (combConvertXPath == string.Empty)
                    {
                        CreateFailXml("合併轉檔文件欄位格式錯誤");

                        WriteLog("轉檔失敗");
                        WriteLog("合併轉檔文件欄位格式錯誤!!!");
                        return;
                    }

                    if (!convert.CombConvert4MSO_MSWord(combConvertXPath, htmlPath))
                    {
                        CreateFailXml("");
                        return;
                    }
                }
                else if (mp.queryFormType())//單一檔案轉換
                {
                    // queryFormType reads the title of the saved HTML and stores it in sFormName.
                    // The single-file conversion is attempted only when that title maps to a
                    // definition.
                    if (!convert.convertSingleFile4MSO_MSWord(htmlPath)) { CreateFailXml(""); return; }
                }
                else
                {
                    // The title maps to no definition, so the document is rejected with a FAIL
                    // response and Run returns.
                    CreateFailXml("轉檔文件欄位格式錯誤");

                    WriteLog("轉檔失敗");
                    WriteLog("轉檔文件欄位格式錯誤!!!");
                    return;
                }
                List<HTML045> HTML045s = convert.m_HTML045s;
                StringBuilder sbi = new StringBuilder();

                // Exports every produced HTML document to PDF and logs the time taken for each
                // one.
                foreach (HTML045 hTML045 in HTML045s)
                {
                    WriteLog($"<==== 開始執行 ---> 【{hTML045.docName}】{"另存為PDF"}");
                    var sw = new Stopwatch();
                    sw.Reset();
                    //Start()方法在量測所經過時間的期間開始執行計時。
                    sw.Start();
                    // Each split part is exported from a Temp folder beside it, copied under the
                    // main HTML's file name, with the main HTML's "<name>.files" folder copied
                    // alongside. Example: main "...\k1.htm" and part "...\p\a.htm" give
                    // "...\p\Temp\k1.htm", "...\p\Temp\k1.files" and "...\p\Temp\k1.pdf". That PDF
                    // is then moved back as "...\p\a.pdf".
                    if (isComb && File.Exists(hTML045.thisPath))
                    {
                        try
                        {
                            WriteLog($"另存【{hTML045.docName}】為PDF");
                            FileInfo fi1 = new FileInfo(hTML045.thisPath);
                            FileInfo fi2 = new FileInfo(htmlPath);

                            string fTempPath = fi1.DirectoryName + "/Temp/";
                            string sourcePath = fi2.FullName.Substring(0, fi2.FullName.LastIndexOf(".htm")) + ".files";
                            string destPath = fTempPath + fi2.Name.Substring(0, fi2.Name.LastIndexOf(".htm")) + ".files";
                            string origPDFPath = hTML045.thisPath.Substring(0, hTML045.thisPath.LastIndexOf(".htm")) + ".pdf";
                            string finalPDF = fTempPath + fi2.Name.Substring(0, fi2.Name.LastIndexOf(".htm")) + ".pdf";
                            if (!Directory.Exists(fTempPath))
                            {
                                Directory.CreateDirectory(fTempPath);
                            }
                            // The resource folder is copied only once. After the first part the
                            // destination exists, and later parts reuse it; this also keeps
                            // DirectoryCopy, which refuses to overwrite files, from failing.
                            if (Directory.Exists(sourcePath) && !Directory.Exists(destPath))
                            {
                                Word2Pdf.DirectoryCopy(sourcePath, destPath, true);
                            }
                            // Every part overwrites the same Temp file name, so the parts are
                            // exported one after another through one path. File.Move throws if the
                            // part's PDF already exists, and that error surfaces as the wrapped
                            // exception below.
                            File.Copy(hTML045.thisPath, fTempPath + fi2.Name, true);
                            word2Pdf.SaveHTML2PDF(fTempPath + fi2.Name);
                            if (File.Exists(finalPDF))
                            {
                                File.Move(finalPDF, origPDFPath);
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new Exception($"另存【{hTML045.docName}】為PDF發生問題{ex.Message}");
                        }
                    }
                    else
                    {
                        // Single documents are exported in place: the PDF is written next to the
                        // HTML with the same base name.
                        word2Pdf.SaveHTML2PDF(hTML045.thisPath);
                    }
                    sw.Stop();
                    WriteLog($"====> 結束執行 --->  【{hTML045.docName}】{"文件分割(確認關鍵字)"}  時間：{sw.Elapsed.TotalSeconds.ToString()} 秒\n ");
                }
                //將pdf合併入xml為meatadata
                mp.GeneratePDF4Mos(HTML045s);
                // Copies each PDF beside the source under a name derived from the source file. By
                // default the random HTML stem in the PDF's name is replaced with the source stem;
                // for "D:\in\form.docx", "ef56gh78.pdf" becomes "D:\in\form.pdf". The ReName rules
                // below may override that name.
                foreach (HTML045 hTML045 in HTML045s)
                {
                    string pdfFile = hTML045.thisPath.Substring(0, hTML045.thisPath.LastIndexOf(".htm")) + ".pdf";
                    // 將pdf檔更名成原始的檔名
                    if (File.Exists(pdfFile))
                    {
                        string htmName = Path.GetFileName(htmlPath);
                        htmName = htmName.Substring(0, htmName.LastIndexOf("."));
                        string srcName = Path.GetFileName(srcPath);
                        srcName = srcName.Substring(0, srcName.LastIndexOf("."));

                        string orgPath = Path.Combine(Path.GetDirectoryName(srcPath), Path.GetFileName(pdfFile));
                        orgPath = orgPath.Replace(htmName, srcName);
                        WriteLog($"【{hTML045.docName}】：將PDF重新命名。");
                        try
                        {
                            // In combined mode, only parts whose name contains 申請書 get
                            // "<source>_[<docName>].pdf", and other parts keep the default name.
                            // Otherwise, with ReName "1" or empty, forms whose name contains 申請書,
                            // 專簡A, 專簡B, 商簡A or 商簡B get the bracketed suffix and the rest get
                            // "<source>.pdf". Any other ReName value always gives "<source>.pdf".
                            string reName = Config.getConfigInfo("ReName");
                            if (isComb)
                            {
                                if (hTML045.docName.IndexOf("申請書") > -1)
                                {
                                    orgPath = System.IO.Path.GetDirectoryName(srcPath) + "\\" + srcName + "_[" + hTML045.docName + "].pdf";
                                }
                            }
                            else if (reName.Equals("1") || reName.Equals(""))
                            {
                                if (hTML045.docName.IndexOf("申請書") > -1 || hTML045.docName.IndexOf("專簡A") > -1 || hTML045.docName.IndexOf("專簡B") > -1 || hTML045.docName.IndexOf("商簡A") > -1 || hTML045.docName.IndexOf("商簡B") > -1)
                                {
                                    orgPath = System.IO.Path.GetDirectoryName(srcPath) + "\\" + srcName + "_[" + hTML045.docName + "].pdf";
                                }
                                else
                                {
                                    orgPath = System.IO.Path.GetDirectoryName(srcPath) + "\\" + srcName + ".pdf";
                                }
                            }
                            else
                            {
                                orgPath = System.IO.Path.GetDirectoryName(srcPath) + "\\" + srcName + ".pdf";
                            }
                            // This overwrites any existing output; a failed copy fails the conversion.
                            File.Copy(pdfFile, orgPath, true);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception($"【{orgPath}】:轉檔失敗!!!\n{ex.Message}");
                        }
                    }
                }
            }
            else throw new Exception($"【{srcPath}】:另存HTML失敗!!!");
            // The temp folder is removed only after every PDF has been copied. A deletion error
            // still reaches DoTransfer, which prints FAIL even though the output PDFs are already
            // in place.
            try
            {
                Directory.Delete(fileName, true);
            }
            catch (Exception ex)
            {
                if (ex is IOException)
                {
                    throw new Exception($"【{pdfPath}】:轉檔失敗!!!\n{ex.Message}");
                }
                else
                {
                    throw new Exception($"轉檔失敗!!!\n{ex.Message}");
                }
            }

            {
                // Duration() makes the span positive. The SUCCESS response is printed before the
                // closing log line.
                DateTime newDt = DateTime.Now;
                CreateSuccessXml();

                WriteLog("轉檔完成，耗時 [" + newDt.Subtract(dt).Duration().TotalSeconds.ToString() + "] 秒\n");
            }
            #endregion
        }

        /// <summary>
        /// Returns the text between the first 【 and the first 】; "x【專利申請書】y" gives "專利申請書". With
        /// either marker missing it returns an empty string. If the first 】 comes before the first
        /// 【, the computed length is negative and Substring throws.
        /// </summary>
        private string getRootName(string allTxt)
        {
            string ret = string.Empty;
            if (allTxt.IndexOf("【") > -1 && allTxt.IndexOf("】") > -1)
            {
                ret = allTxt.Substring(allTxt.IndexOf("【") + 1, allTxt.IndexOf("】") - allTxt.IndexOf("【") - 1);
            }
            return ret;
        }

        /// <summary>
        /// 由mapping檔中，尋找表單對應名稱
        /// </summary>
        /// <param name="rootName"></param>
        /// <param name="isWithBaseInf"></param>
        /// <returns></returns>
        private string getMappingFile4Name(string rootName, bool isWithBaseInf)
        {
            string mappingFile;
            try
            {
                string allTxt = rootName;
                XmlNodeList fileNodeList = null;
                //添加isComb，修復申請書合併非上傳書件(說明書、圖式等)的轉檔問題。
                if (isWithBaseInf || allTxt.IndexOf("說明書中文本") > -1)
                {
                    // The title is pasted into the XPath between single quotes, so a title
                    // containing ' makes the expression invalid. That exception is caught below
                    // and rethrown with the file-loading message.
                    fileNodeList = mappingDoc.DocumentElement.SelectNodes("./form/file[contains(@type,'" + allTxt + "')]");//改用屬性比對,資料會擷取正確.
                }
                else
                {
                    fileNodeList = mappingDoc.DocumentElement.SelectNodes("//file[@type='" + allTxt + "']");
                }
                string fileType;
                foreach (XmlNode fileNode in fileNodeList)
                {
                    fileType = fileNode.Attributes.GetNamedItem("name").InnerText;//檔案類型
                    if (allTxt.IndexOf("說明書") > -1)
                    {
                        // Example: the title "發明說明書" matches a candidate named "說明書", because that
                        // name occurs within the title.
                        if (allTxt.IndexOf(fileType) > -1)
                        {
                            mappingFile = fileNode.InnerText;
                            return mappingFile;
                        }
                    }
                    else if (allTxt.Equals("基本資料"))
                    {
                        mappingFile = "基本資料.xml";
                        return mappingFile;
                    }
                    else if (allTxt.Equals(fileType, StringComparison.CurrentCultureIgnoreCase))
                    {
                        mappingFile = fileNode.InnerText; //取得相對應的定義檔
                        return mappingFile;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"載入HTML檔案失敗，請確認[HTML檔案]選擇正確，且未被開啟編輯!!!{ex.Message}");
            }

            return "";
        }
        /// <summary>
        /// 檢驗檔名與表單類型是否正確
        /// </summary>
        /// <returns></returns>
        private bool queryFormType()
        {
            string mappingFile = getMappingFile(htmlPath);
            return mappingFile != string.Empty;
        }

        /// <summary>
        /// 取得聯絡人姓名
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private string GetContactName(ref string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                return XMLUtil.GetOptionValue(doc, "//check-list/contact", "");
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// 讀入指定資料夾內的所有HTML檔，配合MAPPING對應檔依內容轉存到XML檔
        /// </summary>
        /// <param name="qxpath"></param>
        private bool CombConvert4MSO(string qxpath)
        {
            // Splits the saved HTML at the start and end words listed in the cutfile nodes under
            // qxpath, then converts each part. For each part it picks the definition, prepares the
            // drawings, parses to XML, runs the checks, and records a File045 and an HTML045. All
            // File045s are then validated together; only if that passes are the edit type and
            // version stamped into each XML and true returned.
            bool ret = false;
            // Clearing both lists makes each call start fresh on the same instance.
            m_File045s.Clear();
            m_HTML045s.Clear();

            FileInfo fi = new FileInfo(htmlPath);
            try
            {
                string basepath = qxpath + "/cutfile";
                XmlNodeList cutwords_nodelist = mappingDoc.DocumentElement.SelectNodes(basepath);
                ArrayList vwords = new ArrayList();

                int ifcount = 0;
                foreach (XmlNode node in cutwords_nodelist)
                {
                    SplitWord splitword = new SplitWord();
                    // start, end and filename are required attributes. A missing one causes a
                    // NullReferenceException, which the outer catch reports as "轉檔失敗!!!".
                    splitword.StartWord = node.Attributes["start"].InnerText;
                    splitword.EndWord = node.Attributes["end"].InnerText;
                    splitword.FileName = node.Attributes["filename"].InnerText;
                    vwords.Add(splitword);
                }

                SplitWord[] words = (SplitWord[])vwords.ToArray(typeof(SplitWord));

                #region 執行HtmlDoc的分割(適用於Word轉檔)
                // A non-empty result names required items the HTML lacks. It aborts the whole
                // conversion before any file is split.
                string res = HtmlSpliter.SplitWordValidator(htmlPath, words);
                if (!string.IsNullOrEmpty(res))
                {
                    throw new Exception(sFormName + "\r\n" + res + @"必填寫項目");
                }

                string[] files = HtmlSpliter.DoSplit(htmlPath, words, "");
                #endregion 執行HtmlDoc的分割(適用於Word轉檔)


                string contactName = "";
                foreach (var item in files)
                {
                    // fi tracks the part being processed, so an IOException message below names
                    // that part.
                    fi = new FileInfo(item);
                    string mappingFile = getMappingFile(item);
                    if (mappingFile.Equals(string.Empty))
                    {
                        throw new Exception($"【{fi.Name}】:表單選擇錯誤，請確認您欲轉換的htm檔案中，第一行的名稱與您選的表單名相同!!!!!!");
                    }
                    string mappingFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html2xml-mapping\\" + mappingFile);
                    if (File.Exists(mappingFilePath))
                    {
                        string docName;
                        // 基本資料.xml needs no node lookup. Other definitions are found through the
                        // node whose text equals the file name, and that node's name attribute
                        // becomes docName.
                        if (mappingFile.Equals("基本資料.xml"))
                        {
                            docName = "基本資料";
                        }
                        else
                        {
                            XmlNode _xn = mappingDoc.DocumentElement.SelectSingleNode("./form/file[text()='" + mappingFile + "']");
                            docName = _xn.Attributes["name"].InnerText;
                            string typeNo = _xn.Attributes["code"].InnerText;
                        }
                        // The ConvertParser flag is cleared for each part and set again only when
                        // this part gets numbered drawings.
                        @ConvertParser.ConvertHTML2PDF.isModiDrawXml = false;
                        // The drawings copy sits beside the part: "X\part.htm" becomes
                        // "X\part_Drawings.htm".
                        string tmpFileName = item.Replace(Path.GetFileName(item), Path.GetFileNameWithoutExtension(item) + "_Drawings.htm");
                        HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
                        htmlDoc.Load(item);
                        string allTxt = htmlDoc.DocumentNode.SelectSingleNode("//body").InnerText;
                        //-- 分割字元 Start --//
                        SplitWord sWord = null;
                        // The first split word whose start text occurs in this part's body is
                        // stored on its HTML045. It stays null when none occurs.
                        foreach (var word in words)
                        {
                            if (allTxt.IndexOf(word.StartWord) > -1)
                            {
                                // 擷取首個分割字元
                                sWord = word;
                                break;
                            }

                        }

                        // Drawing parts must have one image per figure marker. cutLen counts the 【
                        // markers minus one for the title: with 【發明圖式】, 【第1圖】 and 【第2圖】 it is 2,
                        // so exactly 2 images are needed. With only the title marker (cutLen 0),
                        // each image instead gets a centred "【第n圖】" caption and the result is
                        // saved to the drawings copy. With no marker at all, cutLen is -1 and the
                        // count check throws.
                        if (docName == "發明圖式" || docName == "新型圖式" || docName == "設計圖式" || docName == "衍生設計圖式")
                        {
                            HtmlNodeCollection pathNodeCollection = htmlDoc.DocumentNode.SelectNodes("//img");//img 節點數量
                            int pCount = 0;
                            if (pathNodeCollection != null) { pCount = Convert.ToInt16(pathNodeCollection.Count); }

                            //累計圖號 Start//
                            Regex r = new Regex("【");
                            MatchCollection mc = r.Matches(allTxt);
                            int cutLen = mc.Count - 1;

                            //如果圖號只有單一個的話，於每個圖片後加入圖號並置中
                            if (cutLen == 0)
                            {
                                if (pathNodeCollection != null)
                                {
                                    int intCount = 1;
                                    foreach (HtmlNode imgNode in pathNodeCollection)
                                    {
                                        HtmlNode p_Node_begin = HtmlNode.CreateNode("<p lang=\"zh-TW\" align=\"center\" style=\"margin-bottom: 0cm\">");
                                        HtmlNode p_Node_end = HtmlNode.CreateNode("<font style=font-size:16.0pt face=\"新細明體\"  >【第" + intCount.ToString() + "圖】</font></p><br />");

                                        // Both nodes are inserted directly after the image.
                                        // Inserting the closing caption first and the opening
                                        // paragraph second leaves the order image, paragraph,
                                        // caption.
                                        imgNode.ParentNode.InsertAfter(p_Node_end, imgNode);
                                        imgNode.ParentNode.InsertAfter(p_Node_begin, imgNode);
                                        intCount++;
                                    }
                                }
                                htmlDoc.Save(tmpFileName);
                                @ConvertParser.ConvertHTML2PDF.isModiDrawXml = true;
                                @ConvertParser.ConvertHTML2PDF.htmlPathDrawings = tmpFileName;
                            }
                            else if (pCount != cutLen)
                            {
                                throw new Exception("該[" + docName + "]中，[圖片]個數與[圖號]個數應一致，請修改後再行轉檔。");
                            }
                        }
                        string changeFile = string.Empty;
                        if (isModiDrawXml)
                        {
                            changeFile = tmpFileName;
                        }
                        else
                        {
                            changeFile = item;
                        }
                        string xml = "";
                        ArrayList images = new ArrayList();
                        using (Html2XmlParser html2XmlParser = new Html2XmlParser(mappingFilePath, changeFile, Linkpdf))
                        {
                            string[] emptyString = new string[] { };
                            // Pre-validation runs only for forms whose name lacks 申請書. For design
                            // specifications, only a reported 【設計圖式】 or 【衍生設計圖式】 is fatal, and
                            // other reported items are ignored. For every other form, any reported
                            // item fails the conversion, with each item listed on its own line.
                            if (sFormName.IndexOf("申請書") == -1)
                            {
                                emptyString = html2XmlParser.PreValid(sFormName);
                                //sFormName == "設計說明書" || sFormName == "衍生設計說明書" 即為台灣的"設計說明書"
                                if (sFormName.Equals("設計說明書") || sFormName.EndsWith("衍生設計說明書"))//兩種情況需檢查
                                {
                                    for (int i = 0; i < emptyString.Length; i++)
                                    {
                                        if (emptyString[i].Equals("【設計圖式】"))
                                        {
                                            string errorMessage = "【設計圖式】";
                                            errorMessage += "請移除或是修正!!!";
                                            throw new Exception("填寫錯誤項目:\n" + errorMessage);
                                        }
                                        else if (emptyString[i].Equals("【衍生設計圖式】"))
                                        {
                                            string errorMessage = "【衍生設計圖式】";
                                            errorMessage += "請移除或是修正!!!";
                                            throw new Exception("填寫錯誤項目:\n" + errorMessage);
                                        }
                                        ifcount++;
                                    }
                                }
                                else if (emptyString.Length > 0)
                                {
                                    string errorMessage = "填寫錯誤項目!!!\n";
                                    foreach (string error_ in emptyString)
                                    {
                                        errorMessage += error_ + "\n";
                                    }
                                    errorMessage += "請移除或是修正!!!";
                                    throw new Exception("填寫錯誤項目:" + errorMessage);
                                }
                            }

                            //判斷HTML內容是否為空值
                            xml = html2XmlParser.HTML2XML(Linkpdf);

                            // An empty result means the mapping found nothing to convert in this
                            // part.
                            if (xml == string.Empty)
                            {
                                throw new Exception($"【{docName}】:解析HTML文件失敗，請確認[HTML檔案]填寫正確!!!");
                            }

                            //聯絡人判斷pre
                            if (item.IndexOf("Contact") <= -1)
                            {
                                contactName = GetContactName(ref xml);
                            }

                            images = html2XmlParser.ImagesXml;
                            // Image checks stop the conversion by returning false rather than
                            // throwing, leaving the lists holding only the parts processed so far.
                            // Specification drawings are checked when the form name contains 圖式,
                            // and trademark images when getFormType contains 商標申請書.
                            if (sFormName.IndexOf("圖式") > -1)
                            {
                                for (int i = 0; i < images.Count; i++)
                                {
                                    if (!imageCheck.ProSpecificationDrawings(xml, images[i].ToString()))
                                    {
                                        return ret;
                                    }
                                }
                            }
                            if (getFormType().IndexOf("商標申請書") > -1)
                            {
                                for (int i = 0; i < images.Count; i++)
                                {
                                    if (!imageCheck.ProTrademarkDrawings(xml, images[i].ToString()))
                                    {
                                        return ret;
                                    }
                                }
                            }
                            //利用轉換後的xml與mapping中定義的訊息，再行驗證
                            string error = html2XmlParser.PostProcess(xml);
                            // Post-validation compares the XML with the rules in the mapping
                            // definition. Any message fails the whole conversion, prefixed with
                            // the document name.
                            if (error != string.Empty)
                            {
                                throw new Exception(docName + ":" + error);
                            }
                        }
                        string upPath = item;
                        if (!string.IsNullOrEmpty(contactName) && item.IndexOf("Contact") > -1)
                        {
                            upPath = ChangeFilePath(upPath, contactName);
                        }


                        xml = trueTypeCheck.replaceTrueTypeString(xml, "□");

                        // The File045 used for validation gets the XML without orgName attributes.
                        // The HTML045 keeps the unfiltered XML, which is later embedded in the
                        // PDF.
                        File045 file045 = new File045(this.filterSpecAttribute(xml), mappingFilePath);
                        m_File045s.Add(file045);

                        // With no images this yields "<images></images>". GeneratePDF4Mos still
                        // embeds that, because the string is not empty.
                        string xmlUuid = "<images>";
                        for (int i = 0; i < images.Count; i++)
                        {
                            xmlUuid += images[i].ToString();
                        }
                        xmlUuid += "</images>";

                        HTML045 hTML045 = new HTML045(upPath, docName, xml, xmlUuid);
                        hTML045.SplitWord = sWord;
                        m_HTML045s.Add(hTML045);
                    }
                    else
                        throw new Exception($"【{fi.Name}】:所需定義檔不存在，請確認您的檔名是否正確!!!{mappingFilePath}");
                }

                // All parts are validated together, only after every part has been parsed. A
                // failure goes to CollectVcMsg, and the method returns false unless CollectVcMsg
                // throws.
                ValidController vc = new ValidController(@m_File045s);
                vc.Valid();
                if (!vc.ValidResult)
                {
                    CollectVcMsg(vc);
                }
                else
                {
                    foreach (HTML045 hTML045 in m_HTML045s)
                    {
                        string vcTypeChar = "";
                        // Names containing 申請書, 說明書, 專簡 or 商簡 are tagged "app". Otherwise 摘要,
                        // 申請專利範圍 or 圖式 give "spec", and anything else gets an empty tag.
                        if (hTML045.docName.IndexOf("申請書") > -1 || hTML045.docName.IndexOf("說明書") > -1 || hTML045.docName.IndexOf("專簡") > -1 || hTML045.docName.IndexOf("商簡") > -1)
                        {
                            vcTypeChar = "app";
                        }
                        else if (hTML045.docName.IndexOf("摘要") > -1 || hTML045.docName.IndexOf("說明書") > -1 || hTML045.docName.IndexOf("申請專利範圍") > -1 || hTML045.docName.IndexOf("圖式") > -1)
                        {
                            vcTypeChar = "spec";
                        }
                        //加入文件編輯軟體類型
                        hTML045.xml = ConvertParser.ConvertHTML2PDF.addEditType(hTML045.xml, "045MsWord64", vcTypeChar);
                        string version = DalvaTec.util.Util_001.Get045Version("version");
                        hTML045.xml = DalvaTec.util.Util_001.add045version(hTML045.xml, version);
                    }
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                // Every exception leaves as a plain Exception, including the MyException from
                // CollectVcMsg. An IOException message names the last part touched.
                if (ex is IOException)
                {
                    throw new Exception($"【{fi.Name}】:轉檔失敗!!!\n{ex.Message}");
                }
                else
                {
                    throw new Exception($"轉檔失敗!!!\n{ex.Message}");
                }
            }
            return ret;
        }

        #region---產生錯誤訊息

        /// <summary>
        /// Writes the validation messages, each as returned by showMsgInBox, to
        /// "error-&lt;form&gt;-&lt;yyyyMMdd-hhmmss&gt;.txt" in the program folder, then shows them
        /// in ErrorWin. Choosing Yes throws MyException("NewErrorWin"); any other choice returns
        /// normally.
        /// </summary>
        private void CollectVcMsg(ValidController vc)
        {
            string errorLogText = "";
            string logFile;
            logFile = "error-" + sFormName + "-" + DateTime.Now.ToString("yyyyMMdd-hhmmss") + ".txt";
            
            UserMessageHandler.getUserMessageERROR(errorLogText).getMsgText();

            foreach (UserMessage userMessage in vc.MegCollect)
            {
                errorLogText += userMessage.showMsgInBox();
            }
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, logFile), errorLogText);
            ErrorWin errWin = new ErrorWin(vc.MegCollect);
            if (errWin.ShowDialog() == DialogResult.Yes)
            {
                throw new MyException("NewErrorWin");
            }
        }

        #endregion ---產生錯誤訊息


        /// <summary>
        /// 使用MSO進行轉檔-單一檔案
        /// </summary>
        /// <returns></returns>
        private bool convertSingleFile4MSO()
        {
            // Single-document counterpart of CombConvert4MSO: the saved HTML itself is mapped by
            // its title, parsed, checked and validated, and one File045 and one HTML045 are
            // recorded. Unlike the combined path, pre-validation always runs. The trademark check
            // is chosen by the definition's code starting with "T".
            bool ret = false;
            m_File045s.Clear();
            m_HTML045s.Clear();

            FileInfo fi = new FileInfo(htmlPath);
            
            try
            {
                string mappingFile = getMappingFile(htmlPath);
                if (mappingFile.Equals(string.Empty))
                {
                    throw new Exception("表單選擇錯誤，請確認您欲轉換的htm檔案中，第一行的名稱與您選的表單名相同!!!!!!");
                }
                string mappingFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html2xml-mapping\\" + mappingFile);
                if (File.Exists(mappingFilePath))
                {
                    XmlNode _xn = mappingDoc.DocumentElement.SelectSingleNode("./form/file[text()='" + mappingFile + "']");
                    string docName = _xn.Attributes["name"].InnerText;
                    string typeNo = _xn.Attributes["code"].InnerText;
                    string xml = "";
                    ArrayList images = new ArrayList();
                    string error = "";
                    string changeFile = string.Empty;
                    if (isModiDrawXml)
                    {
                        changeFile = htmlPathDrawings;
                    }
                    else
                    {
                        changeFile = htmlPath;
                    }

                    using (Html2XmlParser html2XmlParser = new Html2XmlParser(mappingFilePath, htmlPath, Linkpdf))
                    {

                        string[] emptyString = new string[] { };
                        emptyString = html2XmlParser.PreValid(sFormName);
                        //sFormName == "設計說明書" || sFormName == "衍生設計說明書" 即為台灣的"設計說明書"
                        if (sFormName.Equals("設計說明書") || sFormName.EndsWith("衍生設計說明書"))//兩種情況需檢查
                        {
                            for (int i = 0; i < emptyString.Length; i++)
                            {
                                if (emptyString[i].Equals("【設計圖式】"))
                                {
                                    string errorMessage = "【設計圖式】";
                                    errorMessage += "請移除或是修正!!!";
                                    throw new Exception("填寫錯誤項目:\n" + errorMessage);
                                }
                                else if (emptyString[i].Equals("【衍生設計圖式】"))
                                {
                                    string errorMessage = "【衍生設計圖式】";
                                    errorMessage += "請移除或是修正!!!";
                                    throw new Exception("填寫錯誤項目:\n" + errorMessage);
                                }
                            }
                        }
                        else if (emptyString.Length > 0)
                        {
                            string errorMessage = "填寫錯誤項目!!!\n";
                            foreach (string error_ in emptyString)
                            {
                                errorMessage += error_ + "\n";
                            }
                            errorMessage += "請移除或是修正!!!";
                            throw new Exception("填寫錯誤項目:" + errorMessage);
                        }

                        //判斷HTML內容是否為空值
                        xml = html2XmlParser.HTML2XML(Linkpdf);
                        if (xml == string.Empty)
                        {
                            throw new Exception("解析HTML文件失敗，請確認[HTML檔案]填寫正確!!!");
                        }

                        images = html2XmlParser.ImagesXml;


                        if (sFormName.IndexOf("圖式") > -1)
                        {
                            for (int i = 0; i < images.Count; i++)
                            {
                                if (!imageCheck.ProSpecificationDrawings(xml, images[i].ToString()))
                                {
                                    return ret;
                                }
                            }
                        }
                        // The trademark check here depends on the code attribute of the matched
                        // definition node, not on getFormType.
                        if (typeNo.Substring(0, 1)=="T")
                        {
                            for (int i = 0; i < images.Count; i++)
                            {
                                if (!imageCheck.ProTrademarkDrawings(xml, images[i].ToString()))
                                {
                                    return ret;
                                }
                            }
                        }
                        //利用轉換後的xml與mapping中定義的訊息，再行驗證
                        error = html2XmlParser.PostProcess(xml);
                    }
                    if (error != string.Empty)
                    {
                        throw new Exception(error);
                    }
                    xml = trueTypeCheck.replaceTrueTypeString(xml, "□");
                    File045 file045 = new File045(this.filterSpecAttribute(xml), mappingFilePath);
                    m_File045s.Add(file045);

                    ValidController vc = new ValidController(@m_File045s);
                    vc.Valid();
                    if (!vc.ValidResult)
                    {
                        CollectVcMsg(vc);
                    }
                    else
                    {
                        string vcTypeChar = "";
                        if (sFormName.IndexOf("申請書") > -1 || sFormName.IndexOf("說明書") > -1 || sFormName.IndexOf("專簡") > -1 || sFormName.IndexOf("商簡") > -1)
                        {
                            vcTypeChar = "app";
                        }
                        else if (sFormName.IndexOf("摘要") > -1 || sFormName.IndexOf("說明書") > -1 || sFormName.IndexOf("申請專利範圍") > -1 || sFormName.IndexOf("圖式") > -1)
                        {
                            vcTypeChar = "spec";
                        }
                        //加入文件編輯軟體類型
                        xml = ConvertParser.ConvertHTML2PDF.addEditType(xml, "045MsWord64", vcTypeChar);
                        string version = DalvaTec.util.Util_001.Get045Version("version");
                        xml = DalvaTec.util.Util_001.add045version(xml, version);
                    }
                    // When there are no images, imagesXml is null, so GeneratePDF4Mos leaves out
                    // the ImagesXml metadata entry.
                    string xmlUuid = "<images>";
                    bool isNull = true;
                    for (int i = 0; i < images.Count; i++)
                    {
                        xmlUuid += images[i].ToString();
                        isNull = false;
                    }
                    xmlUuid += "</images>";
                    if (isNull)
                    {
                        xmlUuid = null;
                    }
                    HTML045 hTML045 = new HTML045(htmlPath, docName, xml, xmlUuid);
                    m_HTML045s.Add(hTML045);

                    ret = true;

                }
                else
                    throw new Exception("所需定義檔不存在，請確認您的檔名是否正確!!!" + mappingFilePath);
            }
            catch (Exception ex)
            {
                // Every failure leaves with the "轉檔失敗!!!" prefix. A MyException from CollectVcMsg
                // also becomes a plain Exception here.
                throw new Exception("轉檔失敗!!!\n" + ex.Message);
            }
            return ret;
        }
        /// <summary>
        /// Loads mapping.xml from the program folder into the static mappingDoc, which every lookup
        /// shares. Main calls this once, before any conversion.
        /// </summary>
        private static void loadMappingDoc()
        {
            mappingDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\html2xml-mapping\\mapping.xml");
        }
        /// <summary>
        /// 人工審核時異動Path
        /// </summary>
        /// <param name="filePath">您的作業路徑</param>
        /// <param name="contctName_MergedHtml">聯絡人姓名+人工審核轉檔成Html</param>
        private string ChangeFilePath(string filePath, string contctName_MergedHtml)
        {
            // Renames the file by copying and then deleting, overwriting any existing target. The
            // contact name's extension is replaced with .htm, so "contact.xml" becomes
            // "contact.htm". A name without a dot makes Substring throw, which is reported as the
            // ChangeFilePath error.
            try
            {
                //檔案異動，審核時從name->/cutfile->filename的值是xml而非htm
                contctName_MergedHtml = contctName_MergedHtml.Substring(0, contctName_MergedHtml.LastIndexOf(".")) + ".htm";
                FileInfo fi = new System.IO.FileInfo(filePath);
                // Replace swaps every occurrence of the file name in the full path, not only the
                // last segment.
                string destFile = fi.FullName.Replace(fi.Name, contctName_MergedHtml);
                fi.CopyTo(destFile, true);
                System.IO.File.Delete(filePath);
                return destFile;
            }
            catch (Exception)
            {
                throw new Exception("ChangeFilePath()發生錯誤!!");
            }
        }

        /// <summary>
        /// 根據htmlFile帶出相對應的mapping檔名(for 字串對照、非中文檔名)
        /// </summary>
        /// <param name="htmlFile"></param>
        /// <returns></returns>
        private string getMappingFile(string htmlFile)
        {
            // Reads the title between the first 【 and 】 of the HTML body, stores it in the static
            // sFormName, and looks it up with the same rules as getMappingFile4Name. A missing
            // file returns an empty string. A body without both markers, or a failed load, is
            // reported with the file-loading message.
            if (File.Exists(htmlFile))
            {
                try
                {
                    HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
                    htmlDoc.Load(htmlFile);

                    string allTxt = htmlDoc.DocumentNode.SelectSingleNode("//body").InnerText;
                    //-- 分割字元 Start --//
                    string startWord = "【";
                    string endWord = "】";
                    // Example: the body "…【專利申請書】…" gives "【專利申請書】", and both markers are then
                    // removed.
                    string titleName = allTxt.Substring(allTxt.IndexOf(startWord), allTxt.IndexOf(endWord) - allTxt.IndexOf(startWord) + 1);
                    titleName = titleName.Replace(startWord, "");
                    titleName = titleName.Replace(endWord, "");
                    //-- 分割字元 End --//                
                    sFormName = titleName;
                    XmlNodeList fileNodeList = null;
                    //添加isComb，修復申請書合併非上傳書件(說明書、圖式等)的轉檔問題。
                    if (isComb || sFormName.IndexOf("說明書中文本") > -1)
                    {
                        fileNodeList = mappingDoc.DocumentElement.SelectNodes("./form/file[contains(@type,'" + sFormName + "')]");//改用屬性比對,資料會擷取正確.
                    }
                    else
                    {
                        fileNodeList = mappingDoc.DocumentElement.SelectNodes("//file[@type='" + sFormName + "']");
                    }
                    string fileType;
                    foreach (XmlNode fileNode in fileNodeList)
                    {
                        fileType = fileNode.Attributes.GetNamedItem("name").InnerText;//檔案類型
                        if (sFormName.IndexOf("說明書") > -1)
                        {
                            if (titleName.IndexOf(fileType) > -1)
                            {
                                return fileNode.InnerText;
                            }
                        }
                        else if (sFormName.Equals("基本資料"))
                        {
                            return "基本資料.xml";
                        }
                        else if (sFormName.Equals(fileType, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return fileNode.InnerText; //取得相對應的定義檔
                        }
                    }
                }
                catch (Exception)
                {
                    throw new Exception("載入HTML檔案失敗，請確認[HTML檔案]選擇正確，且未被開啟編輯!!!");
                }
            }

            return "";
        }

        /// <summary>
        /// Replaces every occurrence of each character that
        /// CharacterUtil.CheckChineseTrueTypeString flags with the HTML-encoded replacement string.
        /// A null or empty result leaves the text unchanged.
        /// </summary>
        private string replaceTrueTypeString(string xmlText, string replaceString)
        {

            StringBuilder sb = new StringBuilder(xmlText);
            List<char> chars = CharacterUtil.CheckChineseTrueTypeString(xmlText);
            if (chars != null && chars.Count > 0)
            {
                foreach (char c in chars)
                {
                    sb = sb.Replace(c.ToString(), HttpUtility.HtmlEncode(replaceString));
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// 移除xml中的orgName屬性
        /// </summary>
        /// <returns>處理後的xml</returns>
        private string filterSpecAttribute(string xml)
        {
            // Environment.NewLine is removed before parsing, so text nodes lose those line breaks
            // while a lone "\n" remains. The result is the reserialised document after XMLUtil
            // removes the orgName attributes.
            XmlDocument doc = new XmlDocument();
            xml = xml.Replace(System.Environment.NewLine, "");
            doc.LoadXml(xml);
            XMLUtil.RemoveAttribute(doc, "orgName");
            return doc.OuterXml;
        }


        /// <summary>
        /// Checks each &lt;image&gt; in imagesXml; its text is a Base64 image and its fileName
        /// attribute labels it. An image fails when either resolution is under 300 dpi, its format
        /// is neither JPEG nor TIFF, its width or height is outside 500–800 pixels, or it is not
        /// square. A 600×600 image at 300 dpi passes, while 600×400 gets "[長寬必須正方形]". Failures are
        /// printed as one FAIL response and logged; empty input returns true.
        /// </summary>
        private static bool ProTrademarkDrawings(string xml, string imagesXml)
        {
            bool ret = true;
            if (string.IsNullOrEmpty(xml) || string.IsNullOrEmpty(imagesXml))
            {
                return ret;
            }
            StringBuilder sb = new StringBuilder();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(imagesXml);
            XmlElement root = doc.DocumentElement;
            ImageFormat imageType = ImageFormat.Jpeg;
            string xPath = "//image";
            XmlNodeList imageNodes = doc.SelectNodes(xPath);
            foreach (XmlNode node in imageNodes)
            {
                string fileName = node.Attributes["fileName"].Value;
                XmlNode contentNode = node;
                if (contentNode != null)
                {
                    byte[] buffer = Convert.FromBase64String(contentNode.InnerText);
                    MemoryStream ms = new MemoryStream(buffer);
                    Image img = Image.FromStream(ms);

                    if (img.HorizontalResolution < 300 || img.VerticalResolution < 300)
                    {
                        fileName += "[長寬未達300dpi] ";
                        ret = false;
                    }

                    // Formats are compared by the GUID of RawFormat, so the decoded content
                    // decides, not the file name's extension.
                    if (!img.RawFormat.Guid.ToString().Equals(ImageFormat.Jpeg.Guid.ToString()))
                    {
                        if (!img.RawFormat.Guid.ToString().Equals(ImageFormat.Tiff.Guid.ToString()))
                        {
                            fileName += "[非JPG格式]";
                            ret = false;
                        }
                    }

                    if (img.Width < 500 || img.Width > 800 || img.Height < 500 || img.Height > 800)
                    {
                        fileName += "[長寬必須為5公分~8公分] ";
                        ret = false;
                    }
                    if (img.Width != img.Height)
                    {
                        fileName += "[長寬必須正方形] ";
                        ret = false;
                    }
                    if (!ret)
                    {
                        sb.AppendLine(fileName);
                    }
                }
            }
            if (!ret)
            {
                CreateFailXml(sb.ToString());
            }

            if (!ret)
            {
                WriteLog("轉檔失敗");
                WriteLog(sb.ToString());
            }
            return ret;
        }

        /// <summary>
        /// Picks the merge definition that best matches the document's keywords. The first keyword,
        /// without brackets, narrows the file nodes under forms named with 合併轉檔; if none contain
        /// it, all such nodes are candidates. Each node's text is an XPath whose cutfile children
        /// list start and end words. A candidate scores its cutfile count, or 0 if any non-empty
        /// word is missing from keyWords. The strictly highest score wins, ties keep the first, and
        /// sFormName is set to the winner's name.
        /// </summary>
        private string getCombConvertXPath(List<string> keyWords)
        {
            string ret = "";
            string form_name = "合併轉檔";
            // An empty keyWords list makes this index throw.
            string keyWord = keyWords[0].Replace("【", "").Replace("】", "");
            string basepath = "form[contains(@name,'" + form_name + "')]/file[contains(text(),'" + keyWord + "')]";
            XmlNodeList form_nodelist = mappingDoc.DocumentElement.SelectNodes(basepath);
            if (form_nodelist.Count == 0)
            {
                basepath = "form[contains(@name,'" + form_name + "')]/file";
                form_nodelist = mappingDoc.DocumentElement.SelectNodes(basepath);
            }
            int keyCount = 0;
            foreach (XmlNode formNode in form_nodelist)
            {
                int _keyCount = 0;
                basepath = formNode.InnerText + "/cutfile";
                XmlNodeList cutwords_nodelist = mappingDoc.DocumentElement.SelectNodes(basepath);
                ArrayList vwords = new ArrayList();
                foreach (XmlNode node in cutwords_nodelist)
                {
                    string start = node.Attributes["start"].InnerText;
                    if (start != string.Empty && !keyWords.Contains(start))
                    {
                        _keyCount = 0;
                        break;
                    }
                    string end = node.Attributes["end"].InnerText;
                    if (end != string.Empty && !keyWords.Contains(end))
                    {
                        _keyCount = 0;
                        break;
                    }
                    _keyCount += 1;
                }
                // Example: a candidate with 3 cutfiles, all present, scores 3 and beats one with 4
                // cutfiles where one end word is missing, which scores 0. If every score is 0, the
                // result stays empty.
                if (_keyCount > keyCount)
                {
                    keyCount = _keyCount;
                    form_name = formNode.ParentNode.Attributes["name"].InnerText;
                    sFormName = formNode.Attributes["name"].InnerText;
                    ret = formNode.InnerText;
                }
            }
            return ret;
        }



        /// <summary>
        /// Embeds each document's XML as "XmlData", and its images as "ImagesXml" when present,
        /// into the PDF beside its HTML. Documents whose PDF does not exist are skipped.
        /// </summary>
        private void GeneratePDF4Mos(List<HTML045> pHTML045)
        {
            foreach (HTML045 hTML045 in pHTML045)
            {
                WriteLog($"【{hTML045.docName}】：將xml資訊加入到metadata。");
                string pdfPath;

                // The extension is found case-insensitively through ToLower, so "X.HTM" also
                // yields "X.pdf".
                pdfPath = hTML045.thisPath.Substring(0, hTML045.thisPath.ToLower().LastIndexOf(".htm")) + ".pdf";

                if (File.Exists(pdfPath))
                {
                    Html2PdfParser pdfGenerater;

                    pdfGenerater = new Html2PdfParser(pdfPath, hTML045.thisPath, hTML045.docName);

                    Dictionary<string, string> pdf_meta = new Dictionary<string, string>();
                    WriteLog($"【{hTML045.docName}】：Add XmlData。");
                    pdf_meta.Add("XmlData", hTML045.xml);
                    WriteLog($"【{hTML045.docName}】：Add XmlData完成。");
                    WriteLog($"【{hTML045.docName}】：Add ImagesXml。");
                    if (!string.IsNullOrEmpty(hTML045.imagesXml))
                        pdf_meta.Add("ImagesXml", hTML045.imagesXml);
                    pdfGenerater.addMateData(pdf_meta);
                    WriteLog($"【{hTML045.docName}】：Add ImagesXml完成。");
                }
            }
        }



        /// <summary>
        /// Same flow as Run, but output goes to the configured SavePath when that folder exists,
        /// otherwise to filePath. A failure while copying or renaming a PDF is thrown.
        /// </summary>
        public static void ToggleButtonOnToSyvebexDocument(string allTxt, string filePath, string fileName, bool isComb)
        {
            // Differences from Run: the caller supplies the full text and the combined flag,
            // single documents go through this class's own conversion methods, PDFs are exported
            // by HTML2PDF, no ReName rules apply, and no SUCCESS response is printed.
            string sourcePath = filePath;
            string savePath = Config.getConfigInfo("SavePath");
            if (Directory.Exists(savePath))
            {
                sourcePath = savePath;
            }
            // Same temp-folder layout as in Run: a random folder under the temp path holding a
            // random .htm file.
            string fileNameTmp = Path.GetRandomFileName();
            fileNameTmp = fileNameTmp.Substring(0, fileNameTmp.IndexOf("."));
            fileNameTmp = Path.Combine(Path.GetTempPath(), fileNameTmp);
            Directory.CreateDirectory(fileNameTmp);
            htmlPath = Path.ChangeExtension(Path.Combine(fileNameTmp, Path.GetRandomFileName()), ".htm");

            //Filepath是資料夾路徑
            string srcPath = Path.Combine(filePath, fileName);
            Word2Pdf word2Pdf = new Word2Pdf();
            MainProgram mp = new MainProgram();
            if (word2Pdf.SaveDocAsHTML(srcPath, htmlPath))
            {
                if (File.Exists(htmlPath))
                {
                    ConvertHTML2PDF convert = new ConvertHTML2PDF();
                    convert.HtmlPath = htmlPath;

                    // Combined mode uses the ConvertHTML2PDF object both to choose the XPath and
                    // to split, and its HtmlPath is set first. A false result ends the method
                    // silently.
                    if (isComb)
                    {
                        var keyWords = word2Pdf.getKeyWords(allTxt);
                        string combConvertXPath = convert.getCombConvertXPath(keyWords);
                        if (combConvertXPath == string.Empty)
                        {
                            CreateFailXml("合併轉檔文件欄位格式錯誤!!!");

                            WriteLog("轉檔失敗");
                            WriteLog("合併轉檔文件欄位格式錯誤!!!");
                            return;
                        }

                        if (!convert.CombConvert4MSO(combConvertXPath, ""))
                        {
                            return;
                        }
                    }
                    else if (mp.queryFormType())//單一檔案轉換
                    {
                        // Single documents go through this class's convertSingleFile4MSO, whose
                        // m_HTML045s list is read below.
                        if (!mp.convertSingleFile4MSO()) return;
                    }
                    else
                    {
                        CreateFailXml("轉檔文件欄位格式錯誤");

                        WriteLog("轉檔失敗");
                        WriteLog("轉檔文件欄位格式錯誤!!!");
                        throw new Exception("轉檔文件欄位格式錯誤!!!");
                    }
                    // The list to export comes from whichever object did the conversion.
                    List<HTML045> HTML045s = isComb ? convert.HTML045s : mp.m_HTML045s;
                    foreach (HTML045 hTML045 in HTML045s)
                    {
                        // Same Temp-folder export as in Run, but done through HTML2PDF.
                        if (isComb && File.Exists(hTML045.thisPath))
                        {
                            try
                            {
                                FileInfo fi1 = new FileInfo(hTML045.thisPath);
                                FileInfo fi2 = new FileInfo(htmlPath);

                                string fTempPath = fi1.DirectoryName + "/Temp/";
                                string sourcePath2 = fi2.FullName.Substring(0, fi2.FullName.LastIndexOf(".htm")) + ".files";
                                string destPath = fTempPath + fi2.Name.Substring(0, fi2.Name.LastIndexOf(".htm")) + ".files";
                                string origPDFPath = hTML045.thisPath.Substring(0, hTML045.thisPath.LastIndexOf(".htm")) + ".pdf";
                                string finalPDF = fTempPath + fi2.Name.Substring(0, fi2.Name.LastIndexOf(".htm")) + ".pdf";
                                if (!Directory.Exists(fTempPath))
                                {
                                    Directory.CreateDirectory(fTempPath);
                                }
                                if (Directory.Exists(sourcePath2) && !Directory.Exists(destPath))
                                {
                                    DirectoryCopy(sourcePath2, destPath, true);
                                }
                                File.Copy(hTML045.thisPath, fTempPath + fi2.Name, true);
                                HTML2PDF(fTempPath + fi2.Name);
                                if (File.Exists(finalPDF))
                                {
                                    File.Move(finalPDF, origPDFPath);
                                }
                            }
                            catch (Exception ex)
                            {
                                throw new Exception($"另存【{hTML045.docName}】為PDF發生問題{ex.Message}");
                            }
                        }
                        else
                        {
                            HTML2PDF(hTML045.thisPath);
                        }
                    }
                    convert.GeneratePDF4Mos(HTML045s);
                    foreach (HTML045 hTML045 in HTML045s)
                    {
                        string pdfFile = hTML045.thisPath.Substring(0, hTML045.thisPath.LastIndexOf(".htm")) + ".pdf";
                        if (File.Exists(pdfFile))
                        {
                            string htmName = Path.GetFileName(htmlPath);
                            htmName = htmName.Substring(0, htmName.LastIndexOf("."));
                            // Only the default name rule applies. The random HTML stem in the PDF
                            // name is replaced by the source stem, and the file is placed in
                            // sourcePath.
                            string srcName = fileName.Substring(0, fileName.LastIndexOf("."));

                            string orgPath = Path.Combine(sourcePath, Path.GetFileName(pdfFile));
                            orgPath = orgPath.Replace(htmName, srcName);
                            try
                            {
                                File.Copy(pdfFile, orgPath, true);
                            }
                            catch (Exception ex)
                            {
                                throw new Exception($"【{orgPath}】:轉檔失敗!!!\n{ex.Message}");
                            }
                        }
                    }
                }
                // Errors while removing the temp folder are ignored here.
                try
                {
                    Directory.Delete(fileNameTmp, true);
                }
                catch (Exception) { }
            }
        }

        //依原始檔案及其目錄結構複製整個檔案
        internal static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {

            // Copies every file of the source folder into the destination, creating it if needed,
            // and with copySubDirs repeats this for each subfolder. Files are copied with
            // overwrite off, so an existing file of the same name throws IOException.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, false);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        internal static bool HTML2PDF(string filePath)
        {
            // Opens the HTML in a hidden Word instance, accepts all tracked revisions, and exports
            // it as a PDF with the same base name. Any exception in that work is swallowed and the
            // result is false. The finally block closes the document, quits Word and releases the
            // COM objects.
            bool ret = false;
            var outputPath = filePath.Substring(0, filePath.LastIndexOf(".htm")) + ".pdf";
            object oMissing = System.Reflection.Missing.Value;
            bool flag = false;

            Microsoft.Office.Interop.Word.Application word = new Microsoft.Office.Interop.Word.Application();
            Microsoft.Office.Interop.Word.Document doc = null;
            Microsoft.Office.Interop.Word.Paragraphs paragraphs = null;
            try
            {
                word.NormalTemplate.Saved = true;
                // The positional arguments are ConfirmConversions false and ReadOnly false. The
                // web-page format makes Word read the file as HTML.
                doc = word.Documents.Open(filePath, false, false, Format: Microsoft.Office.Interop.Word.WdOpenFormat.wdOpenFormatWebPages, Visible: false);
                doc.Activate();             // 把word視窗放到最上層
                doc.AcceptAllRevisions();
                paragraphs = doc.Paragraphs;
                int num = paragraphs.Count;
                // Positional export settings: no opening afterwards, on-screen optimisation, and
                // the whole document, so From and To are ignored. It also exports with markup,
                // document properties, IRM kept, Word bookmarks, structure tags and bitmaps for
                // missing fonts. flag is false, so the output is not ISO 19005-1 (PDF/A).
                doc.ExportAsFixedFormat(outputPath, Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatPDF, false, Microsoft.Office.Interop.Word.WdExportOptimizeFor.wdExportOptimizeForOnScreen, Microsoft.Office.Interop.Word.WdExportRange.wdExportAllDocument, 0, 0, Microsoft.Office.Interop.Word.WdExportItem.wdExportDocumentWithMarkup, true, true, Microsoft.Office.Interop.Word.WdExportCreateBookmarks.wdExportCreateWordBookmarks, true, true, flag);
                ret = true;
            }
            catch (Exception)
            {

            }
            finally
            {
                // Marking the Normal template as saved stops Word from prompting to save it when
                // quitting.
                object saveChanges = false;
                word.NormalTemplate.Saved = true;
                doc.Close(ref saveChanges, ref oMissing, ref oMissing);
                word.Quit(ref saveChanges, ref oMissing, ref oMissing);

                // Every COM reference is released and the collector runs twice, so the Word
                // process can exit once no references remain.
                if (paragraphs != null)
                {
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(paragraphs);
                    paragraphs = null;
                }

                if (doc != null)
                {
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(doc);
                    doc = null;
                }
                if (word != null)
                {
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(word);
                    word = null;
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return ret;
        }

        private static void CreateSuccessXml()
        {
            //將結果寫入Xml檔
            XmlDocument doc = new XmlDocument();
            // Same RESPONSE shape as CreateFailXml, with RESULT "SUCCESS" and an empty ERRORLOG.
            WriteLog($"建立轉檔完成XML訊息。");
            XmlElement el0 = doc.CreateElement("RESPONSE");
            doc.AppendChild(el0);

            XmlElement resultEle = doc.CreateElement("RESULT");
            resultEle.InnerText = $"SUCCESS";
            el0.AppendChild(resultEle);

            XmlElement datetimeEle = doc.CreateElement("CONVERT_DATATIME");
            datetimeEle.InnerText = System.DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss");
            el0.AppendChild(datetimeEle);

            XmlElement logEle = doc.CreateElement("ERRORLOG");
            logEle.InnerText = "";
            el0.AppendChild(logEle);
            Console.WriteLine(doc.InnerXml);
        }

        public static void step0(String srcPath, string rootName)
        {
            // Appends a header block to the daily log: the command, with "/C" when the static
            // isComb is set, then the start time and the title with its path. It writes directly
            // to the file, so these lines carry no WriteLog timestamp prefix.
            if (!Directory.Exists(LogPath))
            {
                Directory.CreateDirectory(LogPath);
            }
            string cmb = string.Empty;
            if (isComb)
            {
                cmb = "/C";
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("使用者輸入之指令：");
            sb.AppendLine(srcPath + " " + cmb);
            sb.AppendLine(@"開始執行增益集轉檔....." + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            sb.AppendLine(@"開始轉檔...." + rootName + "(" + srcPath + ")");
            File.AppendAllText(LogPathFile, sb.ToString());
            sb.Clear();
        }
    }
}
