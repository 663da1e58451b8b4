/*
 * Turns a filing written in Word, or saved by Word as HTML, into PDF files that carry the form's
 * structured XML as embedded metadata. The steps must run in order on one instance.
 * pro_01_setInitial reads the first 【】 title and every 【】 label to pick a mapping and to decide
 * whether this is a merged document. pro_02 saves Word as HTML, and
 * pro_checkHTML_byHtmlAgilityPack runs the layout checks and cleans the markup. pro_03 parses and
 * validates each part into XML, pro_04 produces the PDFs, and pro_05 embeds the XML and copies the
 * results to the save folder. State passes between steps through instance fields and a config flag
 * named isTransfer, which allows only one conversion at a time; Convert_Word2PDF and
 * Convert_Html2PDF_byEvo chain the steps.
 */
using HtmlAgilityPack;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using DalvaTec;
using DalvaTec.Html2Pdf;
using DalvaTec.Service;
using DalvaTec.util;
using DalvaTec.Validator;
using DalvaTec.VerifyTool;
using File = System.IO.File;

namespace ConvertParser
{
    /// <summary>
    /// One instance carries one conversion. Paths, the random token, the keyword list, sFormName,
    /// Linkpdf and the two result lists are written by one step and read by the next, so the steps
    /// must be called in order on the same instance; m_File045s and m_HTML045s are cleared only
    /// when a merged conversion starts.
    /// </summary>
    public class ConvertHTML2PDF_Big
    {
        #region 統一大檔轉檔初始設定
        /// <summary>
        /// 【
        /// </summary>
        private readonly char _lchar = '【';

        /// <summary>
        /// 】
        /// </summary>
        private readonly char _rchar = '】';

        /// <summary>
        /// Static logger shared by every instance and by the static methods p_getRootName and
        /// IsTransferByBig; every step logs its start, its end and its Stopwatch timings through
        /// it, and each catch block logs the message and stack trace before rethrowing.
        /// </summary>
        static readonly log4net.ILog _logger = log4net.LogManager.GetLogger("AppLogger");

        // 轉檔類型_初始變數                  --> (M: Word 增益集) (H: HTML) (D: DDS) (A:Word)
        private string _tranferType = "";

        // 送件類型 editor                    --> (M: Word 增益集:08) (H: HTML:05) (D: DDS:07) (A:Word:06)
        private string _EditType = "";

        // 表單名稱_初始變數         --> (以內文判斷)
        private string _formName = "";

        // qxpath路徑_初始變數       --> (用表單名稱判斷)
        private string _qxpath = "";

        // 表單類型                  -->【專利申請書】
        private string formType = "專利申請書";

        /// <summary>
        /// Set by pro_01_setInitial to "app" when the title holds 申請書, 專簡 or 商簡 and to "spec"
        /// otherwise. It picks the merge rule in AutoJudgeConvert, the PDF naming in
        /// p_getPDFFileName and the metadata layout in pro_05_After2PDF.
        /// </summary>
        public string _formType_2 = "";

        // 原始檔案全路徑
        private string _orgFilePath;

        // 原始檔案路徑(不含檔名)
        private string _orgFileDir;

        // 原始檔案檔名(含副檔名)
        private string _orgFileName;

        // 原始檔案名稱(不含副檔名)
        private string _orgFileTag;

        // 轉檔隨機字串(決定temp後面的序號)
        private string _randomString;

        /// <summary>
        /// 轉檔過程中內容的資料夾
        /// </summary>
        public string _tempFileDir;

        // 存檔目錄(包含Config.ini的設定)
        private string _saveDir;

        // Word另存成html的路徑
        private string _htmlPath;
        /// <summary>
        /// Target of pro_AddDrawingTag when it inserts figure labels. In temp-folder mode it is the
        /// temp HTML name with "_Drawings" before ".htm"; in HTML mode it is the source path with
        /// ".htm" replaced by "_Drawings.htm", so a.htm becomes a_Drawings.htm.
        /// </summary>
        private string _htmlPathDrawings;

        // mapping檔名
        private string _mappingXml;
        /// <summary>
        /// Filled by pro_0305_HTML2XML_Single only while feeCheck is true and the mapping file name
        /// has 申請書 past position 1. It then holds the parsed XML of that part before the edit-type
        /// and version elements are added.
        /// </summary>
        public XmlDocument feeDoc { get; set; }

        /// <summary>
        /// Returns true only for the unit codes listed below, which come from the mapping's code
        /// attribute. Any other code falls to default and returns false; a null string matches no
        /// case and does the same. p_checkFeeCheck uses this to reject forms outside the list.
        /// </summary>
        public bool checkForms(string code)
        {
            bool isfeefrom = false;
            switch (code)
            {
                case "P0101"://發明專利申請書
                case "P0102"://新型專利申請書
                case "P0103"://設計專利申請書
                case "P0104"://衍生設計專利申請書
                case "T0101"://商標註冊申請書
                case "T0102"://立體商標註冊申請書
                case "T0103"://團體商標註冊申請書
                case "T0104"://立體團體商標註冊申請書
                case "T0105"://證明標章註冊申請書
                case "T0106"://立體證明標章註冊申請書
                case "T0107"://團體標章註冊申請書
                case "T0108"://立體團體標章註冊申請書
                case "T0117"://全像圖商標註冊申請書
                case "T0118"://動態商標註冊申請書
                case "T0119"://聲音商標註冊申請書
                case "T0109"://商標註冊申請書(二)
                case "T0110"://立體商標註冊申請書(二)
                case "T0111"://團體商標註冊申請書(二)
                case "T0112"://立體團體商標註冊申請書(二)
                case "T0113"://證明標章註冊申請書(二)
                case "T0114"://立體證明標章註冊申請書(二)
                case "T0115"://團體標章註冊申請書(二)
                case "T0116"://立體團體標章註冊申請書(二)
                    isfeefrom = true;
                    break;
                default:
                    break;
            }
            return isfeefrom;
        }
        /// <summary>
        /// Private with default false. While it is false, p_checkFeeCheck does nothing, feeDoc is
        /// never captured and the first-segment warning in pro_0304 is skipped.
        /// </summary>
        bool feeCheck{ get; set; }

        /// <summary>
        /// 轉檔過程中內容詳細Log
        /// </summary>
        private readonly string DetailedLogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"DetailedLogs\\DetailedLog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt" );

        /// <summary>
        /// 圖片檢查
        /// </summary>
        private readonly DalvaTec.VerifyTool.ImageCheck imageCheck = new ImageCheck();

        /// <summary>
        /// 自造字檢查
        /// </summary>
        private readonly DalvaTec.VerifyTool.TrueTypeCheck trueTypeCheck = new TrueTypeCheck();

        #endregion

        #region 合併轉檔初始設定
        // XmlDocument-mapping.xml
        private XmlDocument mappingDoc = new XmlDocument();

        // 文件中合併的【關鍵字】
        private List<string> _keyWords = new List<string>();

        /// <summary>
        /// Holds every File045 built in the current run. pro_0305 appends one and validates it by
        /// its index, so the ValidController built there gets the whole list, including parts
        /// converted earlier in the same merged run.
        /// </summary>
        public List<DalvaTec.Validator.File045> m_File045s = new List<DalvaTec.Validator.File045>();
        /// <summary>
        /// One entry per converted part, in conversion order. pro_04_WORD2PDF reads it for file
        /// names and, in merged mode, splits the PDF segment by segment in this order, each search
        /// starting after the previous segment's last page; pro_05_After2PDF embeds metadata from
        /// it.
        /// </summary>
        public List<HTML045> m_HTML045s = new List<HTML045>();

        /// <summary>
        /// 是否為合併轉檔
        /// </summary>
        public bool _blIsMergeConvert = false;

        /// <summary>
        /// Set by pro_02_SaveFile2TempAsHTML: true when the primary footer of the first section
        /// holds anything besides Word's lone paragraph mark.
        /// </summary>
        public bool _blHasPageNumber = false;

        /// <summary>
        /// 每個檔案名稱(由mapping.xml設定的)
        /// </summary>
        private string sFormName;

        /// <summary>
        /// 從超連結加入的附件
        /// </summary>
        private ArrayList Linkpdf = new ArrayList();

        /// <summary>
        /// 如果修改圖的Xml就要轉PDF
        /// </summary>
        private bool isModiDrawXml = false;

        #endregion

        /// <summary>
        /// 建構子
        /// </summary>
        /// <param name="s_tranferType"></param>
        public ConvertHTML2PDF_Big(string s_tranferType)
        {
            // Global.isAddPageNum is cleared and set back only for "H" and "D". isWordAddIn and
            // isMsWord are only ever set to true here, never cleared, so values set by an earlier
            // instance stay in effect.
            Global.isAddPageNum = false;
            _tranferType = s_tranferType;

            // Example: "A" gives edit type "06" and sets isWordAddIn; "D" gives "07" and turns
            // page numbering on. Any other letter leaves _EditType empty, which add_EditType then
            // writes as an empty element.
            if (_tranferType.Equals("A"))
            {
                _EditType = "06";
                Global.isWordAddIn = true;
            }
            else if (_tranferType.Equals("M"))
            {
                _EditType = "08";
                Global.isMsWord = true;
            }
            else if (_tranferType.Equals("H"))
            {
                Global.isAddPageNum = true;
                _EditType = "05";
            }
            else if (_tranferType.Equals("D"))
            {
                Global.isAddPageNum = true;
                _EditType = "07";
            }

            // Loads mapping.xml from the html2xml-mapping folder under the application directory;
            // if that file is missing or malformed the constructor throws and no instance exists.
            loadMappingDoc();
        }

        /// <summary>
        /// 解構子
        /// </summary>
        public void Dispose()
        {
            // 統一於Word轉檔與HTML轉檔中處理檔案鎖
            setIsTransfering(false);

        }

        /// <summary>
        /// 設定是否正在轉檔
        /// </summary>
        /// <param name="blTransferType"></param>
        private void setIsTransfering(bool blTransferType)
        {
            // "0" marks a conversion in progress and "1" idle. pro_01_setInitial refuses to start
            // while it reads "0". Only Dispose writes "1", so after a failed run the flag stays
            // "0" until Dispose is called.
            if (blTransferType)
            {
                DalvaTec.Util.Config.setConfigInfo("isTransfer", "0");
            }
            else
            {
                DalvaTec.Util.Config.setConfigInfo("isTransfer", "1");
            }
        }

        private void loadMappingDoc()
        {
            // Reloads the same mapping.xml into the shared mappingDoc. getMappingFile, pro_0303,
            // pro_0304 and pro_0305 query this copy; getMappingFile4Name loads its own.
            mappingDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\html2xml-mapping\\mapping.xml");
        }
        
        private void DeleteAllComments(Document inMyWord)
        {
            // Removes each comment from the open document only. pro_01_setInitial(string) closes
            // the document with wdDoNotSaveChanges, so the file on disk keeps its comments.
            foreach (Comment c in inMyWord.Comments)
            {
                c.Delete();
            }
        }
        
        #region 驗證轉檔文件_Word 與 Html

        /// <summary>
        /// 驗證轉檔文件_Word
        /// </summary>
        /// <param name="wordSrc"></param>
        public void pro_01_setInitial(string wordSrc)
        {
            // Opens the Word file in a private Word instance only to read its text. It delegates
            // to the Document overload, then closes without saving and releases every COM object
            // in finally, whether or not reading succeeded.
            object objNull = System.Reflection.Missing.Value;

            if (!File.Exists(wordSrc))
            {
                throw new Exception(string.Format("轉檔檔案{0}不存在!!", wordSrc));
            }

            // This Word instance belongs to this call alone and is quit in finally.
            Microsoft.Office.Interop.Word.Application mywordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
            Microsoft.Office.Interop.Word.Document myWord = null;

            try
            {
                mywordApp.NormalTemplate.Saved = true;
                object readOnly = false;
                object editable = false;
                Microsoft.Office.Interop.Word.Documents docs = mywordApp.Documents;

                // Arguments are positional: the literal false fills ConfirmConversions, readOnly
                // fills ReadOnly and editable fills the twelfth slot, Visible. The document
                // therefore opens writable and hidden.
                myWord = docs.Open(
                                    wordSrc, false, readOnly, objNull, objNull,
                                    objNull, objNull, objNull, objNull, Microsoft.Office.Interop.Word.WdOpenFormat.wdOpenFormatAuto,
                                    objNull, editable, objNull, objNull, objNull, objNull);

                if (myWord.Equals(null))
                {
                    throw new Exception("未取得轉檔檔案!!");
                }

                // The Document overload deletes comments before it reads Content.Text, and it
                // passes "Y" so a temp folder is created.
                pro_01_setInitial(myWord);
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // wdDoNotSaveChanges keeps the comment deletion from being written back to the
                // source file.
                object saveOption = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
                // Marking the Normal template as saved keeps Quit from prompting to save it.
                mywordApp.NormalTemplate.Saved = true;

                if (myWord != null)
                {
                    myWord.Close(ref saveOption, ref objNull, ref objNull);
                    // FinalReleaseComObject drops the runtime-callable wrapper's references, so
                    // the Word process is not kept alive by this object.
                    Marshal.FinalReleaseComObject(myWord);
                    myWord = null;
                }

                mywordApp.Quit(ref saveOption, ref objNull, ref objNull);
                if (mywordApp != null)
                {
                    Marshal.FinalReleaseComObject(mywordApp);
                    mywordApp = null;
                }

                Util_001.GC_Collection();
            }
        }

        public void pro_01_setInitial(Document inMyWord)
        {
            // 先行刪除移除所有的註解
            DeleteAllComments(inMyWord);

            // FullName is the document's path on disk. The main overload rejects an empty path and
            // any path that is not an existing file, so a document must have been saved before it
            // can be converted.
            pro_01_setInitial(inMyWord.Content.Text, inMyWord.FullName, "Y");
        }

        /// <summary>
        /// 驗證轉檔文件_Html
        /// </summary>
        /// <param name="sAllTxt"></param>
        /// <param name="filePath"></param>
        /// <param name="sCreatTmpDir"></param>
        public void pro_01_setInitial(string sAllTxt, string filePath, string sCreatTmpDir)
        {
            // Main initialisation. It claims the one-conversion lock, fixes every path field,
            // extracts the title and all 【】 labels, decides merge mode and resolves the mapping
            // file name. Errors are logged and rethrown as a plain Exception with the same
            // message.
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();

            _logger.Info(string.Format("<==== 開始執行 ---> {0} ", "pro_01_setInitial"));

            try
            {
                // 轉檔檢查
                string blIsTransfering = DalvaTec.Util.Config.getConfigInfo("isTransfer");
                // "0" means another conversion holds the lock; it is released only by Dispose.
                if (blIsTransfering.Equals("0"))
                {
                    throw new Exception("「有其他文件正在轉檔中!!(一次只能轉一個文件)。\n如您確認無其他文件正在轉檔，請先關閉word並重新［安裝增益集］。」");
                }
                else
                {
                    // The lock is taken before any other check, so any later failure in this
                    // method leaves it held.
                    setIsTransfering(true);
                }

                // 檢查要轉的文件是否儲存過了
                if (string.IsNullOrEmpty(filePath))
                {
                    // Empty path is checked before existence so an unsaved document gets its own
                    // message.
                    throw new Exception("請先另存新檔之後再行轉檔!!");
                }
                if (!File.Exists(filePath))
                {
                    throw new Exception(string.Format("檔案({0})不存在，請確認後後再行轉檔!!", filePath));
                }

                _orgFilePath = filePath;
                _orgFileDir = Path.GetDirectoryName(filePath);
                _orgFileName = Path.GetFileName(filePath);
                _orgFileTag = Path.GetFileNameWithoutExtension(filePath);

                // GetRandomFileName returns an 8.3 name; dropping the dot leaves 11 characters,
                // e.g. "k3j5x9qa.zt1" becomes "k3j5x9qazt1". This token names the temp folder, the
                // temp HTML file, the TTC copies and the zip token in pro_05_After2PDF.
                _randomString = Path.GetRandomFileName().Replace(".", "");
                // "N" keeps everything in the source folder: the given file itself is _htmlPath,
                // and later checks rewrite it in place.
                if (sCreatTmpDir.Equals("N"))   // 代表 pro_01_setInitial_forHtml
                {
                    _tempFileDir = _orgFileDir;
                    _saveDir = _orgFileDir;
                    _htmlPath = filePath;
                    _htmlPathDrawings = _htmlPath.Replace(".htm", "_Drawings.htm");
                }
                else
                {
                    //設定Temp路徑
                    _tempFileDir = Path.Combine(Path.GetTempPath(), _randomString);
                    // The temp HTML name joins tag and token, e.g. case1 and k3j5x9qazt1 give
                    // case1_k3j5x9qazt1.htm.
                    string sTempFileTag = string.Format("{0}_{1}", _orgFileTag, _randomString);
                    // Directory.Delete without the recursive flag removes only an empty folder; a
                    // non-empty one makes it throw.
                    if (Directory.Exists(_tempFileDir)) { Directory.Delete(_tempFileDir); }
                    Directory.CreateDirectory(_tempFileDir);

                    //設定存檔路徑
                    _saveDir = _orgFileDir;
                    string saveDir = DalvaTec.Util.Config.getConfigInfo("SavePath");
                    // The SavePath setting wins only when it names an existing folder; otherwise
                    // output goes next to the source file.
                    if (Directory.Exists(saveDir))
                    {
                        _saveDir = saveDir;
                    }

                    //設定_htmlPath檔名
                    _htmlPath = Path.Combine(_tempFileDir, sTempFileTag) + ".htm";
                    _htmlPathDrawings = Path.Combine(_tempFileDir, sTempFileTag) + "_Drawings.htm";
                }

                // Takes the text between the first 【 and the first 】. For "【發明專利申請書】【基本資料】"
                // _formName is "發明專利申請書". If either bracket is absent, _formName keeps its earlier
                // value.
                if (sAllTxt.IndexOf(_lchar) > -1 && sAllTxt.IndexOf(_rchar) > -1)
                    _formName = sAllTxt.Substring(sAllTxt.IndexOf(_lchar) + 1, sAllTxt.IndexOf(_rchar) - sAllTxt.IndexOf(_lchar) - 1);

                // Any of the three markers makes the form an application ("app"); everything else,
                // including an empty title, is treated as "spec".
                if (_formName.IndexOf("申請書") > -1 || _formName.IndexOf("專簡") > -1 || _formName.IndexOf("商簡") > -1)
                {
                    _formType_2 = "app";
                    
                }
                else
                {
                    _formType_2 = "spec";
                }

                //取得段落內的【】文字 -->【專利申請書】,【基本資料】,【摘要 】,【圖式】,【新型圖式】,【衍生設計圖式】,【新型摘要】,【設計圖式】,【商標描述及樣本】,【聲音商標及動態商標之描述及樣本】
                _keyWords.Clear();
                // Collects every bracketed label with its brackets. For "x【A】y【B】z" _keyWords
                // becomes ["【A】", "【B】"]. Text after an unclosed 【 at the end is dropped. A second
                // 【 before the closing 】 is appended to the same label.
                char[] chars = sAllTxt.ToCharArray();
                StringBuilder sb = new StringBuilder();
                bool blInBracket = false;
                foreach (char ch in chars)
                {
                    if (ch.Equals(_lchar))
                    {
                        blInBracket = true;
                    }
                    if (blInBracket)
                    {
                        sb.Append(ch);
                    }
                    if (ch.Equals(_rchar))
                    {
                        // Labels keep their brackets, which is why AutoJudgeConvert tests IndexOf
                        // > 0 and pro_0303 compares cutfile start and end values against them
                        // directly.
                        _keyWords.Add(sb.ToString());
                        sb.Remove(0, sb.Length);
                        blInBracket = false;
                    }
                }
                // AutoJudgeConvert reads _formType_2, so the classification above must come first.
                _blIsMergeConvert = AutoJudgeConvert(_formName, _keyWords);
                _mappingXml = getMappingFile4Name(_formName, _blIsMergeConvert);
                // An empty mapping name means no mapping entry matched the title, and the document
                // is rejected.
                if (_mappingXml.Equals(""))
                {
                    throw new Exception("文件內容無法辨識，請選擇正確的文件編輯!!!");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }

            sw.Stop();
            _logger.Info(string.Format("====> 結束執行 ---> {0} 時間：{1} 秒\n", "pro_01_setInitial", sw.Elapsed.TotalSeconds.ToString()));
        }
             
        /// <summary>
        /// 轉檔文件_Html
        /// </summary>
        /// <param name="htmlPath"></param>
        public void pro_01_setInitial_forHtml(string htmlPath)
        {
            // Reads the HTML with the system default encoding, parses it and passes only the
            // body's plain text, so the same title and label scan runs as for Word input.
            string htmlAllText = File.ReadAllText(htmlPath, Encoding.Default);
            HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
            htmlDoc.LoadHtml(htmlAllText);
            htmlAllText = htmlDoc.DocumentNode.SelectSingleNode("//body").InnerText;
            // "N" mode: no temp folder is made, and later steps overwrite htmlPath itself, which
            // is why Convert_Html2PDF_byEvo keeps a backup copy.
            pro_01_setInitial(htmlAllText, htmlPath, "N");
        }

        /// <summary>
        /// 判斷是否為合併轉檔
        /// </summary>
        /// <param name="RootName"></param>
        /// <param name="AllKeyWords"></param>
        /// <returns></returns>
        private bool AutoJudgeConvert(string RootName, List<string> AllKeyWords)
        {
            // Decides merged conversion from the title and the label list.
            bool result = false;
            int i = 0;

            // An empty title always returns false.
            if (string.IsNullOrEmpty(RootName)) { return false; }
            RootName.Substring(0, 2);
            // Application forms merge only when a label is exactly 【基本資料】; specification forms
            // merge when at least two section labels appear.
            if (_formType_2.Equals("app"))
            {
                for (int j = 0; j < AllKeyWords.Count; j++)
                {
                    if (AllKeyWords[j].Equals("【基本資料】"))
                    {
                        result = true;//為合併轉檔;反之false
                        return result;
                    }
                }
            }
            else if (_formType_2.Equals("spec"))
            {
                for (int j = 0; j < AllKeyWords.Count; j++)
                {
                    string keyWrod = AllKeyWords[j];
                    // Labels start with 【 at index 0, so > 0 still finds any name inside the
                    // brackets. Example: 【摘要】 then 【說明書】 gives i = 1, then i = 2, and the check
                    // below returns true on the second label.
                    if (keyWrod.IndexOf("摘要") > 0
                        || keyWrod.IndexOf("說明書") > 0
                        || keyWrod.IndexOf("申請專利範圍") > 0
                        || keyWrod.IndexOf("發明圖式") > 0
                        || keyWrod.IndexOf("新型圖式") > 0
                        || keyWrod.IndexOf("設計圖式") > 0
                        || keyWrod.IndexOf("衍生設計圖式") > 0
                        )
                    {
                        i = i + 1;
                    }
                    // The check runs after each label, so the method returns as soon as the second
                    // matching label is seen.
                    if (i > 1)
                    {
                        result = true;//為合併轉檔;反之false
                        return result;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 判斷檔名是否能轉檔
        /// </summary>
        /// <param name="rootName">文件第一行【】內的文字</param>
        /// <param name="isWithBaseInf"></param>
        /// <returns></returns>
        private string getMappingFile4Name(string rootName, bool isWithBaseInf)
        {
            // Maps a title to a definition file name from mapping.xml, or returns "" when nothing
            // matches.
            try
            {
                // 載入轉換檔mapping.xml
                XmlDocument mapDoc = new XmlDocument();
                // Loads a fresh copy of mapping.xml instead of using mappingDoc.
                mapDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\html2xml-mapping\\mapping.xml");

                // 查詢載入的檔名
                string file = rootName;
                XmlNodeList xnl = null;

                // 若為合併轉檔，要加上基本資料的欄位 (如果不是合併轉檔，但敘述內文有【說明書中文本】則進行合併轉檔設定)
                if (isWithBaseInf || file.IndexOf("說明書中文本") > -1)
                {
                    // Merged titles, or titles containing 說明書中文本, match by substring of @type
                    // under ./form/file; single titles need an exact @type anywhere in the tree.
                    xnl = mapDoc.DocumentElement.SelectNodes("./form/file[contains(@type,'" + file + "')]");
                }
                else
                {
                    xnl = mapDoc.DocumentElement.SelectNodes("//file[@type='" + file + "']");
                }

                // Nodes are tried in document order and the first rule that matches returns.
                for (int i = 0; i < xnl.Count; i++)
                {
                    XmlNode xn = xnl[i];
                    string name = xn.Attributes.GetNamedItem("name").InnerText;
                    // For a specification title, a node also matches when its name appears inside
                    // the title, so a partial specification name resolves to that node's file.
                    if (file.IndexOf("說明書") > -1 && file.IndexOf(name) > -1)
                    {
                        // 是說明書的部分轉檔
                        return xn.InnerText;
                    }
                    // The title 基本資料 always maps to 基本資料.xml, whichever node is being examined.
                    if (file.Equals("基本資料"))
                    {
                        return "基本資料.xml";
                    }
                    if (file.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return xn.InnerText;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                // Any failure, including a mapping load error, reaches the caller as one fixed
                // message; the original is only logged.
                throw new Exception("載入HTML檔案失敗，請確認[HTML檔案]選擇正確，且未被開啟編輯!!!");
            }
            return "";
        }

        /// <summary>
        /// 取得Mapping檔名
        /// </summary>
        /// <param name="htmlFile"></param>
        /// <returns></returns>
        public string getMappingFile(string htmlFile)
        {
            // Starts a fresh attachment list, so each call holds only the links of the file it
            // reads.
            if (Linkpdf != null)
                Linkpdf = new ArrayList();

            // A missing file returns "" without error, which callers report as a wrong form
            // choice.
            if (File.Exists(htmlFile))
            {
                bool Valid_ZTIP = false;
                bool Valid_045 = false;
                bool Valid_045_23 = false;
                try
                {
                    HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
                    htmlDoc.Load(htmlFile);

                    // 被判定的段落一定會放Word一開頭【專利申請書】
                    string keyLeft = "【";
                    string keyRight = "】";
                    string allText = htmlDoc.DocumentNode.SelectSingleNode("//body").InnerText;
                    // rootText includes the brackets: for "【發明專利申請書】..." it is "【發明專利申請書】". It
                    // expects the first 】 to come after the first 【.
                    string rootText = allText.Substring(allText.IndexOf(keyLeft), allText.IndexOf(keyRight) - allText.IndexOf(keyLeft) + 1);

                    string PicPath = string.Empty;
                    if (_blIsMergeConvert)
                    {
                        PicPath = htmlFile.Substring(0, htmlFile.ToLower().LastIndexOf("_")) + ".files";
                    }
                    else
                    {
                        PicPath=htmlFile.Substring(0, htmlFile.ToLower().LastIndexOf(".htm")) + ".files";
                    }
                    // For these three-dimensional, hologram and motion trademark forms, and 商簡B,
                    // the first two VML image blocks must point at the same image source.
                    if(sFormName=="立體商標註冊申請書"|| sFormName == "立體團體商標註冊申請書"|| sFormName == "立體證明標章註冊申請書"|| sFormName == "立體團體標章註冊申請書"|| sFormName == "全像圖商標註冊申請書"|| sFormName == "動態商標註冊申請書"|| sFormName == "商簡B")
                    {
                        var htmlcheck = htmlDoc.DocumentNode.InnerHtml;
                        // Splitting on the VML conditional-comment opener leaves text before the
                        // first block at index 0 and the first and second image blocks at 1 and 2;
                        // the check needs at least three pieces.
                        string[] htmcheck = htmlcheck.Split(new[] { "<!--[if gte vml 1]>" }, StringSplitOptions.RemoveEmptyEntries);
                        if(htmcheck.Length>2)
                        {
                            string[] normal1 = htmcheck[1].Split(new[] { "<v:imagedata src=\"" }, StringSplitOptions.RemoveEmptyEntries);
                            string[] normal2 = normal1[1].Split(new[] { "\"" }, StringSplitOptions.RemoveEmptyEntries);
                            string[] remake1 = htmcheck[2].Split(new[] { "<v:imagedata src=\"" }, StringSplitOptions.RemoveEmptyEntries);
                            string[] remake2 = remake1[1].Split(new[] { "\"" }, StringSplitOptions.RemoveEmptyEntries);
                            string[] remake3 = remake2[0].Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            // A differing source shows dialog IN10020021, skipped when isMsWord is
                            // set. Answering Yes returns the sentinel "flagSame", which pro_03 and
                            // pro_0304 turn into an exception.
                            if (normal2[0].ToString().Equals(remake2[0].ToString()) == false && Global.isMsWord==false)
                            {
                                DialogResult msg = new ErrorWin2("IN10020021").ShowDialog();
                                if (msg == DialogResult.Yes)
                                {
                                    return "flagSame";
                                }
                            }
                        }
                    }

                    rootText = rootText.Replace(keyLeft, "");
                    rootText = rootText.Replace(keyRight, "");
                    // sFormName is filled only while empty. In merged mode pro_0303 has already
                    // set it to the merged form's name, so every split part is checked under that
                    // name.
                    if (string.IsNullOrEmpty(sFormName))
                    {
                        sFormName = rootText;
                    }

                    XmlNodeList xnl = null;
                    // Merged or 說明書中文本 input matches by substring on the bracketed root text;
                    // otherwise an exact @type match on sFormName is used.
                    if (_blIsMergeConvert || sFormName.IndexOf("說明書中文本") > -1)
                    {
                        //【設計說明書中文本】檔名特殊，若是選擇【設計說明書中文本】--> 則為合併轉換
                        xnl = mappingDoc.DocumentElement.SelectNodes("./form/file[contains(@type,'" + rootText + "')]");
                    }
                    else
                    {
                        xnl = mappingDoc.DocumentElement.SelectNodes("//file[@type='" + sFormName + "']");
                    }

                    //申請書取得附送書件的超連結
                    if (sFormName.IndexOf("申請書") > -1 || sFormName.IndexOf("商簡A") > -1 || sFormName.IndexOf("商簡B") > -1 || sFormName.IndexOf("專簡B") > -1 || sFormName.IndexOf("專簡A") > -1)
                    {
                        // Files named Contact.htm skip the attachment scan.
                        if (htmlFile.IndexOf("Contact.htm") == -1)
                        {
                            string[] htmlTag = null;
                            bool sFlag = true;
                            // Sound and motion trademark forms take their links after the
                            // description-and-sample label; other application forms take them
                            // after 【附送書件】, or after 【補送文件】 for that one form.
                            if (sFormName.IndexOf("聲音") > -1 || sFormName.IndexOf("動態") > -1)
                            {
                                if (htmlFile.IndexOf("Contact.htm") == -1)
                                {

                                    htmlTag = htmlDoc.DocumentNode.InnerHtml.ToString().Split(new string[] { "描述及樣本】" }, StringSplitOptions.RemoveEmptyEntries);
                                    sFlag = true;
                                }
                            }
                            else if (sFormName.IndexOf("申請書") > -1 || sFormName.IndexOf("商簡A") > -1 || sFormName.IndexOf("商簡B") > -1 || sFormName.IndexOf("專簡B") > -1 || sFormName.IndexOf("專簡A") > -1)
                            {
                                if (htmlFile.IndexOf("Contact.htm") == -1)
                                {
                                    if (sFormName.ToString().Equals("註冊申請案補送文件申請書"))
                                    {
                                        htmlTag = htmlDoc.DocumentNode.InnerHtml.ToString().Split(new string[] { "【補送文件】" }, StringSplitOptions.RemoveEmptyEntries);
                                        // Split returns one piece when the marker is absent, so
                                        // the required section is missing; an error dialog is
                                        // shown and the thrown "NewErrorWin" message follows a
                                        // dialog already shown.
                                        if (htmlTag.Length == 1)
                                        {
                                            new ErrorWin("ER10020018").ShowDialog();
                                            throw new Exception("NewErrorWin");
                                        }
                                    }
                                    else
                                    {
                                        htmlTag = htmlDoc.DocumentNode.InnerHtml.ToString().Split(new string[] { "【附送書件】" }, StringSplitOptions.RemoveEmptyEntries);
                                        if (htmlTag.Length == 1)
                                        {
                                            new ErrorWin("ER10020020").ShowDialog();
                                            throw new Exception("NewErrorWin");
                                        }
                                    }
                                    // sFlag picks where link titles are looked up below: true for
                                    // sound and motion forms, false for the others.
                                    sFlag = false;
                                }
                            }
                            // htmlTag[1] is the markup after the first marker. Splitting it on "<p
                            // class=" gives one piece per paragraph, and piece 0, the text before
                            // the first such paragraph, is skipped.
                            string[] htmlRef = htmlTag[1].ToString().Split(new string[] { "<p class=" }, StringSplitOptions.RemoveEmptyEntries);
                            string temp1 = "";
                            string repeatURI = "";
                            int countIndex = 0;
                            for (int i = 1; i < htmlRef.Length; i++)
                            {
                                if (htmlRef[i].IndexOf("href=") > -1)
                                {
                                    string[] Href = htmlRef[i].ToString().Split(new string[] { "href=" }, StringSplitOptions.RemoveEmptyEntries);
                                    // keyStr is the paragraph's first 【...】 with any tags inside
                                    // removed, e.g. "【附件<span>一</span>】" becomes "【附件一】".
                                    string keyStr = htmlRef[i].Substring(htmlRef[i].IndexOf(keyLeft), htmlRef[i].IndexOf(keyRight) - htmlRef[i].IndexOf(keyLeft) + 1);
                                    while (keyStr.Contains("<") || keyStr.Contains(">"))
                                    {
                                        int left = keyStr.IndexOf("<");
                                        int right = keyStr.IndexOf(">");
                                        keyStr = keyStr.Remove(left, right - left + 1);
                                    }
                                    string[] strURI = Href[1].ToString().Split(new string[] { ".pdf\">", ".doc\">", ".docx\">", ".mpg\">", ".avi\">", ".wav\">", ".PDF\">", ".DOC\">", ".DOCX\">", ".txt\">", ".TXT\">", ".MPG\">", ".AVI\">", ".WAV\">" }, StringSplitOptions.RemoveEmptyEntries);//第0個為URL;第1個為標題與正文
                                    // A link containing "../" sets Valid_ZTIP and throws, and the
                                    // catch turns that into the message asking for an absolute
                                    // path.
                                    if (strURI[0].ToString().IndexOf("../") == -1)//相對路徑會含有../
                                    {
                                        string URI = strURI[0].ToString().Replace("../../../../../../../", "..\\..\\..\\..\\");
                                        // Forward slashes become backslashes so the stored
                                        // attachment path uses Windows separators.
                                        URI = URI.Replace("/", "\\");
                                        string[] strBody = strURI[1].ToString().Split(new string[] { "</a>" }, StringSplitOptions.RemoveEmptyEntries);
                                        string tempStrM = strBody[0].ToString();
                                        // Strips tags from the link text one <...> pair at a time,
                                        // leaving the visible text for the title comparisons
                                        // below.
                                        while (tempStrM.Contains("<") || tempStrM.Contains(">"))
                                        {
                                            int left = tempStrM.IndexOf("<");
                                            int right = tempStrM.IndexOf(">");
                                            tempStrM = tempStrM.Remove(left, right - left + 1);
                                        }
                                        strBody[0] = tempStrM;
                                        string[] title;
                                        // Titles come from the plain-text section after 【商標描述及樣本】
                                        // for sound and motion forms, and after 【附送書件】 otherwise.
                                        if (sFlag == true)//抓聲音及動態的title
                                        {
                                            title = allText.ToString().Split(new string[] { "【商標描述及樣本】" }, StringSplitOptions.RemoveEmptyEntries);
                                        }
                                        else
                                        {
                                            title = allText.ToString().Split(new string[] { "【附送書件】" }, StringSplitOptions.RemoveEmptyEntries);
                                        }
                                        // Only labels that also appear in the plain-text section
                                        // are recorded; other links are ignored.
                                        if (title[1].ToString().IndexOf(keyStr) > -1)//如果keyStr有在文章中
                                        {
                                            // Consecutive paragraphs with the same label are told
                                            // apart by countIndex. For two 【附件】 links in a row,
                                            // the first goes through the else branch with
                                            // countIndex 0; the second sets countIndex to 1 and
                                            // starts from the text after the label's second
                                            // occurrence.
                                            if (repeatURI == keyStr)//連續搜尋到兩次同樣的keyStr -->重複
                                            {
                                                countIndex = countIndex + 1;
                                                string[] title0 = title[title.Length - 1].ToString().Split(new string[] { keyStr }, StringSplitOptions.RemoveEmptyEntries);
                                                string temp2 = title0[1 + countIndex].ToString();
                                                string[] temp3 = temp2.Split(new string[] { keyLeft }, StringSplitOptions.RemoveEmptyEntries);
                                                // The title is the text after the label up to the
                                                // next 【, with &nbsp; and blank lines removed. The
                                                // loop below stops at the occurrence whose text
                                                // equals the link text. When none matches, temp1
                                                // keeps the last occurrence.
                                                temp1 = temp3[0].ToString().Replace("&nbsp;", "").Replace("\r\n\r\n", "").Trim();
                                                for (int j = 1; j < title0.Length; j++)
                                                {
                                                    string temp22 = title0[j].ToString();
                                                    string[] t3 = temp22.Split(new string[] { keyLeft }, StringSplitOptions.RemoveEmptyEntries);
                                                    temp1 = t3[0].ToString().Replace("&nbsp;", "").Replace("\r\n\r\n", "").Trim();
                                                    string temp = strBody[0].ToString();
                                                    string[] strR = temp.Split(new string[] { "\">", "</span>" }, StringSplitOptions.RemoveEmptyEntries);
                                                    if (strR.Length > 2)
                                                    {
                                                        if (strR[2].ToString() == temp1)
                                                            break;
                                                    }
                                                    else if (strBody[0].ToString() == temp1) { break; }
                                                }
                                                // Linkpdf holds alternating entries, title then
                                                // path, and is passed to Html2XmlParser_Big in
                                                // pro_0305.
                                                Linkpdf.Add(temp1.Trim());
                                                Linkpdf.Add(URI);
                                            }
                                            else
                                            {
                                                // First use of a label: walks each text segment
                                                // after the label, up to the next 【, and stops at
                                                // the first whose cleaned text equals the link text;
                                                // if none matches, the last segment is used.
                                                string temp2 = title[title.Length - 1].ToString();
                                                string[] temp3 = temp2.Split(new string[] { keyStr }, StringSplitOptions.RemoveEmptyEntries);
                                                for (int j = 1; j < temp3.Length; j++)
                                                {
                                                    string temp22 = temp3[j].ToString();
                                                    string[] t3 = temp22.Split(new string[] { keyLeft }, StringSplitOptions.RemoveEmptyEntries);
                                                    temp1 = t3[0].ToString().Replace("&nbsp;", "").Replace("\r\n\r\n", "").Trim();
                                                    string temp = strBody[0].ToString();
                                                    string[] strR = temp.Split(new string[] { "\">", "</span>" }, StringSplitOptions.RemoveEmptyEntries);
                                                    if (strR.Length > 2)
                                                    {
                                                        if (strR[2].ToString() == temp1)
                                                            break;
                                                    }
                                                    else if (strBody[0].ToString() == temp1) { break; }
                                                }
                                                Linkpdf.Add(temp1.Trim());
                                                Linkpdf.Add(URI);
                                                // A different label resets the repeat counter.
                                                countIndex = 0;
                                            }
                                        }
                                    }
                                    else//超連結為相對路徑
                                    {
                                        Valid_ZTIP = true;
                                        throw new Exception();
                                    }
                                    // Only paragraphs that contain a link update repeatURI, so a
                                    // paragraph without one does not break a run of repeats.
                                    repeatURI = keyStr;
                                }
                            }
                        }
                    }
                    // Returns the first node whose name appears in the unbracketed root text,
                    // 基本資料.xml for that title, or a case-insensitive exact name match; otherwise
                    // falls through to "".
                    foreach (XmlNode xn in xnl)
                    {
                        string name = xn.Attributes.GetNamedItem("name").InnerText;
                        if (rootText.IndexOf(name) > -1)
                        {
                            return xn.InnerText;
                        }
                        if (rootText.Equals("基本資料"))
                        {
                            return "基本資料.xml";
                        }

                        // 忽略大小寫
                        if (rootText.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return xn.InnerText;
                        }
                    }
                }
                catch (Exception ex)
                {
                    string resultMsg;                    
                    // Picks the user message: the absolute-path message for a relative link, the
                    // image message when Valid_045 is set, the original message when Valid_045_23
                    // is set, else a generic load failure.
                    if (Valid_ZTIP)
                    {
                        resultMsg = "附送書件的檔案如填寫超連結，請確認該連結應為「絕對路徑」。";
                    }
                    else if (Valid_045)
                    {
                        resultMsg = "轉檔失敗，錯誤原因可能為：\r1.圖檔插入文件後，有經過裁剪或改為灰階\r2.文件中含有文字方塊\r請修改有問題的圖片並刪除文字方塊，再行轉檔!!!";
                    }
                    else if (Valid_045_23)
                    {
                        resultMsg = ex.Message;
                    }
                    else
                    {
                        resultMsg = "載入HTML檔案失敗，請確認[HTML檔案]選擇正確，且未被開啟編輯!!!";
                    }

                    _logger.Error(string.Format(" {0} \n ---- {1} \n", resultMsg, ex.StackTrace));
                    throw new Exception(resultMsg, ex);
                }
            }
            return "";
        }
        
        #endregion

        // -----------------------------
        // step1: Word Parser to Rename
        // -----------------------------

        #region [1] 另存html檔案
        /// <summary>
        /// 將Word另存成html檔案
        /// </summary>
        public void pro_02_SaveFile2TempAsHTML()
        {
            // Saves the Word source as HTML at _htmlPath, and records whether the first footer has
            // content.
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            _logger.Info(string.Format("<==== 開始執行 ---> {0} ", "pro_02_SaveFile2TempAsHTML"));

            // WriteAllText replaces the file each time, so the detailed log holds only the latest
            // progress line; the DetailedLogs folder must already exist.
            File.WriteAllText(DetailedLogFile, "\n-【2.1】正在設定Word另存Html格式...");
            object htmlSaveFormat = 8; //Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatHTML;
            object objNull = System.Reflection.Missing.Value;

            Microsoft.Office.Interop.Word.Application mywordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
            Document myWord = null;
            File.WriteAllText(DetailedLogFile, string.Format("-【2.1】設定Word另存Html格式---> 所花時間 : {0} 秒", sw.Elapsed.TotalSeconds.ToString()));
            try
            {
                //複製原始檔至temp資料夾
                Stopwatch sw1 = new Stopwatch();
                sw1.Reset();
                sw1.Start();

                if (!Directory.Exists(_tempFileDir))
                { Directory.CreateDirectory(_tempFileDir); }

                string _tempFilePath = Path.Combine(_tempFileDir, _orgFileName);
                // File.Copy without overwrite throws if the copy already exists. This copy in the
                // temp folder is the one p_HTML2PDF_Single opens for .doc input.
                File.Copy(_orgFilePath, _tempFilePath);

                //避免comment被打開造成的異常
                mywordApp.NormalTemplate.Saved = true;
                sw1.Stop();
                _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "將檔案複製到temp資料夾", sw1.Elapsed.TotalSeconds.ToString()));
                //開啟Temp的Word檔
                File.WriteAllText(DetailedLogFile, "\n-【2.2】正在開啟temp的Word檔...");
                sw1.Reset();
                sw1.Start();
                Microsoft.Office.Interop.Word.Documents docs = mywordApp.Documents;
                // The document is opened from the original path, not from the temp copy made
                // above.
                object objOpenFilePath = _orgFilePath;
                object readOnly = false;
                object editable = true;
                object oVisible = false;
                // Positional: readOnly fills ConfirmConversions, editable fills ReadOnly and
                // oVisible fills Visible, so the document opens read-only and hidden.
                myWord = docs.Open(
                                    ref objOpenFilePath,
                                    ref readOnly,
                                    ref editable,
                                    ref objNull,
                                    ref objNull,
                                    ref objNull,
                                    ref objNull,
                                    ref objNull,
                                    ref objNull,
                                    Microsoft.Office.Interop.Word.WdOpenFormat.wdOpenFormatAuto,
                                    ref objNull,
                                    ref oVisible,
                                    ref objNull,
                                    ref objNull,
                                    ref objNull,
                                    ref objNull);

                myWord.Activate();
                sw1.Stop();
                _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "開啟temp的word", sw1.Elapsed.TotalSeconds.ToString()));
                File.WriteAllText(DetailedLogFile, string.Format("-【2.2】開啟temp的word---> 所花時間 : {0} 秒", sw1.Elapsed.TotalSeconds.ToString()));

                //檢查頁碼是否存在
                sw1.Reset();
                sw1.Start();
                // An empty Word range reads as the single paragraph mark "\r"; any other footer
                // text counts as a page number.
                Range r = myWord.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
                if(r.Text.Equals("\r"))
                {
                    _blHasPageNumber = false;
                }
                else
                {
                    _blHasPageNumber = true;
                }
                sw1.Stop();
                _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "檢查頁碼是否存在", sw1.Elapsed.TotalSeconds.ToString()));
                //另存Temp的html檔案
                File.WriteAllText(DetailedLogFile, "\n-【2.3】正在將temp的word另存成html檔案...");
                sw1.Reset();
                sw1.Start();

                // Encoding is set before SaveAs so the HTML is written as little-endian Unicode;
                // pro_checkHTML_byHtmlAgilityPack accepts only a Unicode or Big-5 charset.
                myWord.SaveEncoding = Microsoft.Office.Core.MsoEncoding.msoEncodingUnicodeLittleEndian;
                myWord.SaveAs(_htmlPath, htmlSaveFormat, objNull, objNull, objNull, objNull, objNull, objNull, objNull, objNull, objNull, objNull, objNull, objNull, objNull, objNull);
                sw1.Stop();
                _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "另存成html檔案", sw1.Elapsed.TotalSeconds.ToString()));
                File.WriteAllText(DetailedLogFile, string.Format("-【2.3】將temp的word另存成html檔案---> 所花時間 : {0} 秒", sw1.Elapsed.TotalSeconds.ToString()));
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                object saveOption = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;

                // The document is closed without saving, so the source file stays untouched.
                myWord.Close(ref saveOption, ref objNull, ref objNull);
                mywordApp.Quit(ref saveOption, ref objNull, ref objNull);

                if (myWord != null)
                {
                    Marshal.FinalReleaseComObject(myWord);
                    myWord = null;
                }
                if (mywordApp != null)
                {
                    Marshal.FinalReleaseComObject(mywordApp);
                    mywordApp = null;
                }

                Util_001.GC_Collection();
            }
            sw.Stop();
            _logger.Info(string.Format("====> 結束執行 ---> {0} 時間：{1} 秒\n", "pro_02_SaveFile2TempAsHTML", sw.Elapsed.TotalSeconds.ToString()));

        }
        #endregion

        #region [2] Html轉XML
        /// <summary>
        /// Html 使用 HtmlAgilityPack 進行驗證與修正改存
        /// </summary>
        public void pro_checkHTML_byHtmlAgilityPack()
        {
            // Loads _htmlPath, requires a Unicode or Big-5 charset, runs the layout checks in
            // Valid_TTC, strips head content and Word-specific markup, and saves the result back
            // over _htmlPath.
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            _logger.Info(string.Format("<==== 開始執行 ---> {0} ", "pro_checkHTML_byHtmlAgilityPack"));

            // 寫Log
            File.WriteAllText(DetailedLogFile, "\n-【2.4】正在載入HTML...");
            Stopwatch sw1 = new Stopwatch();
            sw1.Reset();
            sw1.Start();
            string htmlPath = _htmlPath;
            // Read with the system default encoding, then parsed by HtmlAgilityPack.
            string htmlAllText = File.ReadAllText(htmlPath, Encoding.Default);
            HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
            htmlDoc.LoadHtml(htmlAllText);
            if (htmlDoc == null)
            {
                throw new Exception("html檔案錯誤，請確認檔案格式是否正確!!");
            }
            sw1.Stop();
            _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "載入HTML", sw1.Elapsed.TotalSeconds.ToString()));
            _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "另存成html檔案", sw1.Elapsed.TotalSeconds.ToString()));
            File.WriteAllText(DetailedLogFile, string.Format("-【2.4】載入HTML---> 所花時間 : {0} 秒", sw1.Elapsed.TotalSeconds.ToString()));
            Stopwatch sw2 = new Stopwatch();
            sw2.Reset();
            sw2.Start();
            File.WriteAllText(DetailedLogFile, "\n-【2.5】正在檢核、過濾HTML屬性...");
            //檢查編碼
            sw1.Reset();
            sw1.Start();
            bool htmlEncodingFlag = false;
            // Spaces are removed and the text upper-cased before matching, so "charset = unicode"
            // becomes "CHARSET=UNICODE".
            foreach (HtmlNode node in htmlDoc.DocumentNode.SelectNodes("//head/meta"))
            {
                if (node.OuterHtml.ToUpper().Replace(" ", "").IndexOf("CHARSET=UNICODE") > -1 || node.OuterHtml.ToUpper().Replace(" ", "").IndexOf("CHARSET=BIG5") > -1)
                {
                    htmlEncodingFlag = true;
                    break;
                }
            }
            if (!htmlEncodingFlag)
            {
                throw new Exception("htm編碼需為Unicode或Big-5，請修改檔案編碼後再轉擋。");
            }
            sw1.Stop();
            _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "檢查編碼", sw1.Elapsed.TotalSeconds.ToString()));
            Util_001.GC_Collection();

            // 有v:imagedata但沒有img標籤的圖片無法正確轉檔
            if (htmlDoc.DocumentNode.SelectNodes("//img") == null && htmlAllText.IndexOf("<v:imagedata") > -1 && htmlAllText.IndexOf("<img") < 0)
            {
                // VML image data with no <img> fallback anywhere is rejected with the code
                // ER10050002.
                throw new Exception("ER10050002");
            }

            HtmlNode body = htmlDoc.DocumentNode.SelectSingleNode("//body");
            string html_tmp = _htmlPath.Substring(0, _htmlPath.ToLower().LastIndexOf(".htm")) + "TTC.htm";
            // Valid_TTC parses its own copy of the markup, so the red notes it inserts go only to
            // the _TTC.htm file and never into htmlDoc.
            Valid_TTC(htmlDoc.DocumentNode.InnerHtml);

            #region //去除head內的文字
            sw1.Reset();
            sw1.Start();
            foreach (var headNodes in htmlDoc.DocumentNode.SelectNodes("//head"))
            {
                // Walks children backwards so removing one does not shift the indices still to be
                // visited; only meta and link elements survive.
                int n = headNodes.ChildNodes.Count - 1;
                for (int i = n; i >= 0; i--)
                {
                    HtmlNode childNode = headNodes.ChildNodes[i];
                    if (childNode.Name.Equals("meta") || childNode.Name.Equals("link")) { continue; }
                    childNode.ParentNode.RemoveChild(childNode);
                }

                // Adds a style rule that sets the body font to 新細明體 after the head is emptied.
                HtmlNode newNode = HtmlNode.CreateNode("<style type=\"text/css\">body {font-family:新細明體;}</style>");
                headNodes.AppendChild(newNode);
            }

            sw1.Stop();
            _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "去除head內的文字", sw1.Elapsed.TotalSeconds.ToString()));
            #endregion

            #region //移除不必要的屬性
            sw1.Reset();
            sw1.Start();

            //標籤Table內含<o:p></o:p>，清理掉之後轉xml才不會報錯
            if (htmlDoc.DocumentNode.SelectNodes("//table") != null)
            {
                foreach (var htmlNode in htmlDoc.DocumentNode.SelectNodes("//table"))
                {
                    // Inside tables the empty o:p pairs are removed outright. Elsewhere they
                    // become two &nbsp; further down.
                    string innerHtml = htmlNode.InnerHtml.Replace("<o:p></o:p>", "");
                    htmlNode.InnerHtml = innerHtml;
                }
            }

            // 清理其他的tag標籤
            Html2XmlParser_Big.p_RemoveHTMLChildNode(body, "");
            // Removes the custom ## wrapper tags from the body after p_RemoveHTMLChildNode has
            // run.
            body.InnerHtml = body.InnerHtml.Replace("<##syvebex##>", "").Replace("</##syvebex##>", "");

            // 替換 <o:p></o:p>
            body.InnerHtml = body.InnerHtml.Replace("<o:p></o:p>", "&nbsp;&nbsp;");
            body.InnerHtml = body.InnerHtml.Replace("<o:p>&nbsp;</o:p>", "&nbsp;&nbsp;");
            body.InnerHtml = body.InnerHtml.Replace("<span></span>", "");
            // Only attribute-free <span> openings are matched, while every </span> closing is
            // removed.
            body.InnerHtml = body.InnerHtml.Replace("<span>", "").Replace("</span>", "");

            // Overwrites _htmlPath; in HTML mode this is the user's own file.
            htmlDoc.Save(htmlPath);
            sw1.Stop();
            _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "移除不必要的屬性", sw1.Elapsed.TotalSeconds.ToString()));
            #endregion

            Util_001.GC_Collection();

            sw.Stop();
            sw2.Stop();
            _logger.Info(string.Format("====> 結束執行 ---> {0} 時間：{1} 秒\n", "pro_checkHTML_byHtmlAgilityPack", sw.Elapsed.TotalSeconds.ToString()));
            File.WriteAllText(DetailedLogFile, string.Format("-【2.5】檢核、過濾HTML屬性---> 所花時間 : {0} 秒", sw2.Elapsed.TotalSeconds.ToString()));
        }

        /// <summary>
        /// Html轉XML
        /// </summary>
        public void pro_03_HTML2XML()
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            _logger.Info(string.Format("<==== 開始執行 ---> {0} ", "pro_03_HTML2XML"));

            string errMsg = "";
            try
            {
                // Merged documents first pick the best cut definition from mappingDoc, then
                // convert each split part; single documents resolve the mapping from the HTML
                // title and convert the whole file.
                if (_blIsMergeConvert)
                {
                    // The returned value is the chosen file node's text, which pro_0304 uses as
                    // the XPath prefix for its cutfile nodes.
                    _qxpath = pro_0303_getCombConvertXPath();
                    if (_qxpath == string.Empty)
                    {
                        errMsg = "合併轉檔文件欄位格式錯誤，無法取得qxpath檔案";
                        throw new Exception(errMsg);
                    }
                    errMsg = pro_0304_HTML2XML_MergeConvert();
                    if (!errMsg.Equals(""))
                    {
                        throw new Exception(errMsg);
                    }
                }
                else
                {
                    // getMappingFile also rebuilds Linkpdf from the attachment section, which the
                    // parser in pro_0305 needs.
                    _qxpath = getMappingFile(_htmlPath);
                    if (_qxpath == string.Empty)
                    {
                        errMsg = "表單選擇錯誤，請確認您欲轉換的htm檔案中，第一行的名稱與您選的表單名相同!!!";
                        throw new Exception(errMsg);
                    }
                    // "flagSame" means the user chose to stop at the image-source dialog.
                    if (_qxpath.Equals("flagSame"))
                    {
                        throw new Exception("flagSame");
                    }
                    // No split list is passed for single documents, so the HTML045 gets no
                    // SplitWord.
                    pro_0305_HTML2XML_Single(_htmlPath, _qxpath, null);
                }
            }
            catch (Exception ex)
            {
                // Rewraps every failure as a plain Exception with the same message.
                throw new Exception(ex.Message, ex);
            }
            sw.Stop();
            _logger.Info(string.Format("====> 結束執行 ---> {0} 時間：{1} 秒\n", "pro_03_HTML2XML", sw.Elapsed.TotalSeconds.ToString()));
        }

        private string pro_AddDrawingTag(string rootName, string htmlPath)
        {
            Stopwatch sw3 = new Stopwatch();
            sw3.Reset();
            sw3.Start();
            _logger.Info(string.Format("------ 開始執行 ---> {0} ", "pro_AddDrawingTag"));

            string errMsg = "";
            try
            {
                // Only the four drawing forms are checked; any other name returns "" at once.
                if (
                    rootName.Equals("發明圖式")
                    || rootName.Equals("新型圖式")
                    || rootName.Equals("設計圖式")
                    || rootName.Equals("衍生設計圖式"))
                {
                    HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
                    // Reads htmlPath from disk as left by the earlier cleaning and splitting.
                    htmlDoc.Load(htmlPath);
                    string allText = htmlDoc.DocumentNode.SelectSingleNode("//body").InnerText;
                    HtmlNodeCollection AllImg = htmlDoc.DocumentNode.SelectNodes("//img");
                    int imgCount = 0;
                    if (AllImg != null)
                    { imgCount = Convert.ToInt16(AllImg.Count); }

                    //判斷有無圖的標示，如果沒有就補上
                    Regex pattern = new Regex(@"【");
                    MatchCollection match = pattern.Matches(allText);
                    // The title itself is one 【, so OtherCount is the number of figure labels.
                    // Example: 【發明圖式】 plus 【第1圖】 and 【第2圖】 gives 3 - 1 = 2.
                    int OtherCount = match.Count - 1;
                    if (OtherCount == 0)
                    {
                        if (AllImg != null)
                        {
                            int i = 1;
                            foreach (HtmlAgilityPack.HtmlNode item in AllImg)
                            {
                                // With no labels, each image gets a centred 【第n圖】 paragraph after
                                // it, numbered from 1 in document order.
                                HtmlAgilityPack.HtmlNode newNode = HtmlAgilityPack.HtmlNode.CreateNode("<p lang=\"zh-TW\" align=\"center\" style=\"margin-bottom: 0cm\"><font style=\"font-size:16.0pt\" face=\"新細明體\"  >【第" + i + "圖】</font></p><br />");
                                item.ParentNode.InsertAfter(newNode, item);
                                i++;
                            }
                        }
                        // The labelled copy goes to _htmlPathDrawings; htmlPath itself is not
                        // changed.
                        htmlDoc.Save(_htmlPathDrawings);
                        isModiDrawXml = true;
                    }
                    else if (imgCount != OtherCount)
                    {
                        // Labels exist but their count differs from the image count, e.g. 3 images
                        // and 2 labels; error ER10020012 names the form.
                        new ErrorWin("ER10020012", rootName).ShowDialog();
                        // The caller throws this text as an exception.
                        return "NewErrorWin";
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            sw3.Stop();
            _logger.Info(string.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "pro_AddDrawingTag", sw3.Elapsed.TotalSeconds.ToString()));
            return errMsg;
        }

        /// <summary>
        /// 取得合併轉檔的定義檔
        /// </summary>
        private string pro_0303_getCombConvertXPath()
        {
            Stopwatch sw3 = new Stopwatch();
            sw3.Reset();
            sw3.Start();
            _logger.Info(string.Format("------ 開始執行 ---> {0} ", "pro_0303_getCombConvertXPath"));

            string errMsg = "";
            string sComTag = "合併轉檔";
            int iCount = 0;
            try
            {
                // Reads _keyWords[0], so at least one label must have been found. The brackets are
                // stripped for the substring test below.
                string sFirstStart = _keyWords[0].Replace(_lchar.ToString(), "").Replace(_rchar.ToString(), "");
                // First tries only files under forms named with 合併轉檔 whose text contains that
                // first label.
                string sXPath = string.Format("form[contains(@name,'{0}')]/file[contains(text(),'{1}')]", sComTag, sFirstStart);
                XmlNodeList aFormList = mappingDoc.DocumentElement.SelectNodes(sXPath);

                //在 合併轉檔 中找不到就全體搜索
                if (aFormList.Count == 0)
                {
                    // No candidate matched, so every file under those forms is scored.
                    sXPath = string.Format("form[contains(@name,'{0}')]/file", sComTag);
                    aFormList = mappingDoc.DocumentElement.SelectNodes(sXPath);
                }

                // Scores each candidate by how many of its cutfile entries in a row have their
                // start and end labels in the document; the first missing label sets the score to
                // 0. Example: A with 3 present cutfiles scores 3; B whose 4th end label is absent
                // scores 0, so A wins.
                for (int ii = 0; ii < aFormList.Count; ii++)
                {
                    XmlNode aForm = aFormList[ii];
                    int iTempCount = 0;
                    XmlNodeList aFileList = mappingDoc.DocumentElement.SelectNodes(
                        string.Format("{0}/cutfile", aForm.InnerText));
                    for (int jj = 0; jj < aFileList.Count; jj++)
                    {
                        XmlNode aFile = aFileList[jj];
                        string sStart = aFile.Attributes["start"].InnerText;
                        // An empty start or end value counts as present.
                        if (sStart != string.Empty && !_keyWords.Contains(sStart))
                        {
                            iTempCount = 0;
                            break;
                        }
                        else
                        {
                            string sEnd = aFile.Attributes["end"].InnerText;
                            if (sEnd != string.Empty && !_keyWords.Contains(sEnd))
                            {
                                iTempCount = 0;
                                break;
                            }
                            else
                            {
                                iTempCount = iTempCount + 1;
                            }
                        }
                    }
                    // Strict > keeps the earliest candidate when scores tie; a candidate scoring 0
                    // is never chosen.
                    if (iTempCount > iCount)
                    {
                        iCount = iTempCount;
                        // The winner also sets formType and sFormName, and getMappingFile later
                        // reads sFormName for every part.
                        formType = aForm.ParentNode.Attributes["name"].InnerText;
                        sFormName = aForm.Attributes["name"].InnerText;
                        errMsg = aForm.InnerText;
                    }

                    // 回收
                    Util_001.GC_Collection();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            sw3.Stop();
            _logger.Info(string.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "pro_0303_getCombConvertXPath", sw3.Elapsed.TotalSeconds.ToString()));
            // Returns "" when no candidate scored above zero, which pro_03 reports as a format
            // error.
            return errMsg;
        }

        private string pro_0302_DoTrueType()
        {
            Stopwatch sw3 = new Stopwatch();
            sw3.Reset();
            sw3.Start();
            _logger.Info(string.Format("------ 開始執行 ---> {0} ", "pro_0302_DoTrueType"));

            string errMsg = "";
            try
            {
                // 由增益集進入的不檢查
                if (!Global.isMsWord && !Global.isWordAddIn)
                {
                    // Input from the Word add-in or from isMsWord mode skips this check; other
                    // input fails when the HTML contains user-defined characters.
                    bool blIsTrueTypeFlag = trueTypeCheck.isContainsTrueType(_htmlPath);
                    if (blIsTrueTypeFlag)
                    {
                        throw new Exception("含有自造字，請先修正後，再行轉檔!!");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            sw3.Stop();
            _logger.Info(string.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "pro_0302_DoTrueType", sw3.Elapsed.TotalSeconds.ToString()));
            return errMsg;
        }
        
        private void p_checkFeeCheck(string docName,string formName)
        {
            // With feeCheck on, the document name must contain 申請書 or 商簡 (ER10020015), and the
            // unit code must be in checkForms (ER10020016).
            if (feeCheck)
            {
                if(docName.IndexOf("申請書")==-1 && docName.IndexOf("商簡") == -1)
                {
                    new ErrorWin("ER10020015").ShowDialog();
                    throw new Exception("NewErrorWin");
                }
                else if(checkForms(formName)==false)
                {
                    new ErrorWin("ER10020016").ShowDialog();
                    throw new Exception("NewErrorWin");
                }
            }
        }

        private string p_setValidString(string[] errorTags, string sFormName)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // For design specifications, only 【設計圖式】 or 【衍生設計圖式】 among the tags raise
                // ER10020025; other tags pass, and "" is returned.
                if (sFormName.Equals("設計說明書") || sFormName.EndsWith("衍生設計說明書"))
                {
                    for (int i = 0; i < errorTags.Length; i++)
                    {
                        if (errorTags[i].Equals("【設計圖式】") || errorTags[i].Equals("【衍生設計圖式】"))
                        {
                            new ErrorWin("ER10020025", errorTags[i]).ShowDialog();
                            throw new Exception("NewErrorWin");
                        }
                    }
                }
                else
                {
                    // Every other form fails on any tag, listing all of them one per line in
                    // ER10020025.
                    foreach (string sTag in errorTags)
                    {
                        sb.Append(string.Format("{0}\n", sTag));
                    }

                    new ErrorWin("ER10020025", sb.ToString()).ShowDialog();
                    throw new Exception("NewErrorWin");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Static, so the unit code of the part converted most recently is shared across all
        /// instances.
        /// </summary>
        private static string FormCode;

        /// <summary>
        /// 切割替換成XML
        /// </summary>
        /// <param name="htmlPath">Html檔名</param>
        /// <param name="mappXml">Qxpath檔名</param>
        /// <param name="splitWords">分割標籤格式</param>
        /// <returns></returns>
        public bool pro_0305_HTML2XML_Single(string htmlPath, string mappXml, SplitWord[] splitWords)
        {
            // Converts one HTML file with one definition file. It checks fee rules and figure
            // labels, parses to XML, validates, adds edit-type and version data, and appends an
            // HTML045 to m_HTML045s. On failure, _TTC.htm files beside the HTML are copied to the
            // source folder before rethrowing.
            Stopwatch sw3 = new Stopwatch();
            sw3.Reset();
            sw3.Start();
            _logger.Info(string.Format("------ 開始執行 ---> {0} ", "pro_0305_HTML2XML_Single"));
            _logger.Info(string.Format("------ 開始執行檔案 ----> {0} ", Path.GetFileName(htmlPath)));

            File.WriteAllText(DetailedLogFile, "\n-【3.1】正在逐一處理html產xml...");
            bool blOK = false;
            FileInfo fi = new FileInfo(htmlPath);

            try
            {
                // --- 取得mapping定義檔
                string mappingFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html2xml-mapping\\" + mappXml);
                // Definition files live in html2xml-mapping under the application directory.
                if (!File.Exists(mappingFile))
                {
                    _logger.Error(string.Format("所需定義檔不存在，請確認您的檔名是否正確!!!\n{0}", mappingFile));
                    throw new Exception(string.Format("所需定義檔不存在，請確認您的檔名是否正確!!!\n{0}", mappingFile));
                }

                // --- 標籤【】
                XmlNode xnForm = mappingDoc.DocumentElement.SelectSingleNode("./form/file[text()='" + mappXml + "']");
                // The mapping node is found by exact text equal to mappXml; its name and code
                // become docName and the unit code.
                string docName = xnForm.Attributes["name"].InnerText;
                string docCode = xnForm.Attributes["code"].InnerText;// 單元代碼

                FormCode = docCode;
                string XML045 = string.Empty;
                ArrayList Images045 = new ArrayList();
                string updatePicturesXml = string.Empty;
                string zipPath;

                // Fee rules are checked before any parsing.
                p_checkFeeCheck(docName, docCode);

                //針對圖式、新型圖式、設計圖式、衍生設計圖式補上圖的標示
                string errMsg = pro_AddDrawingTag(docName, htmlPath);
                if (!errMsg.Equals(""))
                {
                    throw new Exception(errMsg);
                }

                // Linkpdf still holds the title and path pairs from the last getMappingFile call.
                using (Html2XmlParser_Big Cnvertor = new Html2XmlParser_Big(mappingFile, htmlPath, Linkpdf, docName, docCode))
                {
                    // Any tag PreValid reports goes to p_setValidString, which throws unless the
                    // design-specification exception applies.
                    string[] errorTags = Cnvertor.PreValid(docName);
                    if (errorTags.Length > 0)
                    {
                        p_setValidString(errorTags, docName);
                    }

                    // --- 進行HTML轉XML
                    XML045 = Cnvertor.HTML2XML(Linkpdf);
                    // An empty XML string means parsing failed.
                    if (XML045 == string.Empty)
                    {
                        throw new Exception("解析HTML文件失敗，請確認[HTML檔案]填寫正確!!!");
                    }

                    Images045 = Cnvertor.ImagesXml;
                    updatePicturesXml = Cnvertor.PostProcess(XML045);
                    zipPath = Cnvertor.zipPath;
                }//end of using

                // PostProcess returns "" on success; anything else is reported with the document
                // name.
                if (updatePicturesXml != string.Empty)
                {
                    throw new Exception(string.Format("轉檔失敗!!!\n{0}:{1}", docName, updatePicturesXml));
                }

                File.WriteAllText(DetailedLogFile, string.Format("-【3.1】{0}已完成html產xml-->所花時間 : {1} 秒", htmlPath, sw3.Elapsed.TotalSeconds.ToString()));

                File.WriteAllText(DetailedLogFile, "\n-【3.2】正在檢核xml...");
                ValidController vc;

                // For non-Word input, user-defined characters make the method return false at
                // once: no HTML045 is added and no exception is raised.
                if (!Global.isWordAddIn && !Global.isMsWord)
                {
                    Stopwatch sw2 = new Stopwatch();
                    sw2.Reset();
                    sw2.Start();
                    _logger.Info(string.Format("------ 開始執行 ---> {0} ", "isContainsTrueType"));

                    if (trueTypeCheck.isContainsTrueType(fi.FullName))
                    {
                        return false;
                    }

                    sw2.Stop();
                    _logger.Info(string.Format("------ 結束執行 ---> {0} 時間：{1} 秒", "isContainsTrueType", sw2.Elapsed.TotalSeconds.ToString()));
                }
                // Any remaining user-defined characters are replaced with □ in the XML.
                XML045 = trueTypeCheck.replaceTrueTypeString(XML045, "□");

                // --- 校驗XML內容是否正確
                File045 v_043_01 = new File045(filterSpecAttribute(XML045), mappingFile);
                m_File045s.Add(v_043_01);
                int m_File045_ID = m_File045s.Count - 1;
                vc = new ValidController(m_File045s);
                // Validates just the newly added entry by its index; the controller still holds
                // the whole list.
                vc.Valid(m_File045_ID);
                if (!vc.ValidResult)
                {
                    // CollectVcMsg throws if the user answers Yes; any other answer continues the
                    // conversion.
                    CollectVcMsg(vc);
                }
                // IndexOf > 1 requires 申請書 to start after position 1 in the definition file name.
                if (feeCheck && mappXml.IndexOf("申請書") > 1)
                {
                    XmlDocument tempxml = new XmlDocument();
                    tempxml.LoadXml(XML045);
                    feeDoc =tempxml;

                }
                // 增加「編輯類型與軟體版本編碼」
                XML045 = add_EditType(XML045, sFormName);

                // 增加「檔案交換語言版本資訊」
                string strVer045 = Util_001.Get045Version("version");

                XML045 = Util_001.add045version(XML045, strVer045);

                // --- 產生HTML045物件
                StringBuilder imgXml = new StringBuilder();
                // Image fragments from the parser are wrapped in one <images> root element.
                imgXml.Append("<images>");
                for (int i = 0; i < Images045.Count; i++)
                {
                    imgXml.Append(Images045[i].ToString());
                }
                imgXml.Append("</images>");
                HTML045 html045 = new HTML045(htmlPath, docName, XML045, imgXml.ToString());
                // The first split entry whose start label contains this part's name becomes its
                // SplitWord; none leaves it null.
                if (splitWords != null)
                {
                    // 找出對應的分割pdf需求
                    SplitWord sw = null;
                    foreach (SplitWord sw_item in splitWords)
                    {
                        if (sw_item.StartWord.IndexOf(html045.docName) >= 0)
                        {
                            sw = sw_item;
                            break;
                        }
                    }
                    html045.SplitWord = sw;
                }
                // The name depends on merge mode, the ReName setting and the SplitWord chosen
                // above.
                html045.FileName = p_getPDFFileName(html045);
                html045.zipPath = zipPath;
                m_HTML045s.Add(html045);
                blOK = true;

                File.WriteAllText(DetailedLogFile, string.Format("-【3.2】{0}已完成xml", htmlPath));
            }

            // 只要例外發生，就將檢核結果檔複製到原始目錄
            catch (Exception ex)
            {
                // Copies each _TTC.htm found beside the HTML into the source folder, overwriting,
                // so the annotated check file is left where the user can find it.
                FileInfo fileinfo = new FileInfo(htmlPath);
                string directory = fileinfo.DirectoryName;
                string[] FileDir = Directory.GetFiles(directory, "*TTC.htm");
                if (FileDir != null)
                {
                    foreach (var item in FileDir)
                    {
                        string save = _orgFileDir + "\\" + Path.GetFileName(item);
                        File.Copy(FileDir[0], save, true);
                    }
                }

                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // The waiting form is closed whether the conversion succeeds or fails.
                WaitingForm.CloseForm();
            }

            sw3.Stop();
            _logger.Info(string.Format("------ 結束執行檔案 ----> {0} ", Path.GetFileName(htmlPath)));
            _logger.Info(string.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "pro_0305_HTML2XML_Single", sw3.Elapsed.TotalSeconds.ToString()));
            return blOK;
        }

        private void CollectVcMsg(ValidController vc)
        {
            string outxml = "";
            // The name joins sFormName and the current time, formatted with "hh", a 12-hour hour.
            string errfilename = "error-" + sFormName + "-" + System.DateTime.Now.ToString("yyyyMMdd-hhmmss") + ".txt";
            UserMessageHandler.getUserMessageERROR(outxml).getMsgText();
            foreach (UserMessage m in vc.MegCollect)
            {
                outxml += m.showMsgInBox();
            }

            // The messages are written to the application directory, and xdg-open is started with
            // that file.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, errfilename), outxml);
            Process.Start("xdg-open", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, errfilename) + "\"");
            ErrorWin f = new ErrorWin(vc.MegCollect);
            // Yes throws MyException "NewErrorWin"; any other answer returns, and the conversion
            // continues.
            if (f.ShowDialog() == DialogResult.Yes)
            {
                throw new MyException("NewErrorWin");
            }
        }

        /// <summary>
        /// 取得輸出的PDF檔名
        /// </summary>
        /// <param name="html045"></param>
        /// <returns></returns>
        private string p_getPDFFileName(HTML045 html045)
        {
            // Examples with tag case1: merged 基本資料 gives case1.pdf; merged 發明專利申請書 gives
            // case1-[發明專利申請書].pdf; a merged split part named spec gives case1_spec.pdf. Single app
            // forms with ReName "1" or empty also use the bracket form.
            string result = "";

            if (_blIsMergeConvert)
            {
                if (html045.docName.IndexOf("基本資料") > -1)
                {
                    result = string.Format("{0}.pdf", _orgFileTag);
                }
                else if (html045.docName.IndexOf("申請書") > -1)
                {
                    result = string.Format("{0}-[{1}].pdf", _orgFileTag, html045.docName);
                }
                else if (html045.SplitWord != null)
                {
                    result = string.Format("{0}_{1}.pdf", _orgFileTag, html045.SplitWord.FileName);
                }
                else
                {
                    result = string.Format("{0}.pdf", _orgFileTag);
                }
            }
            else
            {
                // ReName other than "1" or empty always gives <tag>.pdf; both branches below
                // produce the same name.
                string sTransMethod = DalvaTec.Util.Config.getConfigInfo("ReName");
                if (sTransMethod.Equals("1") || sTransMethod.Equals(""))
                {
                    if (_formType_2.Equals("app"))
                    {
                        result = string.Format("{0}-[{1}].pdf", _orgFileTag, html045.docName);
                    }
                    else
                    {
                        result = string.Format("{0}.pdf", _orgFileTag);
                    }
                }
                else
                {
                    if (html045.docName.IndexOf("基本資料") > -1)
                    {
                        result = string.Format("{0}.pdf", _orgFileTag);
                    }
                    else
                    {
                        result = string.Format("{0}.pdf", _orgFileTag);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 過濾替換屬性 --> 去除orgName與list-seq
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private string filterSpecAttribute(string xml)
        {
            // Newlines are removed before parsing, then the orgName and list-seq attributes are
            // passed to XMLUtil.RemoveAttribute. The returned string is the document's OuterXml.
            XmlDocument xmldoc = new XmlDocument();
            xml = xml.Replace(Environment.NewLine, "");
            xmldoc.LoadXml(xml);
            XMLUtil.RemoveAttribute(xmldoc, "orgName");
            XMLUtil.RemoveAttribute(xmldoc, "list-seq");
            return xmldoc.OuterXml;
        }

        /// <summary>
        /// 依指定分割字取得PDF頁次(不切割)
        /// </summary>
        /// <param name="srcFilePath"></param>
        /// <param name="html045"></param>
        /// <param name="iFindStartPage">搜尋開始頁次</param>
        private void p_getFilePagesFromPDF(string srcFilePath, HTML045 html045, int iFindStartPage)
        {
            // Finds the page range of a split part without writing a PDF: it reads the page count
            // with iTextSharp and the page text with PdfPig, and stores the range on the HTML045.
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            SplitWord sWord = html045.SplitWord;
            _logger.Info(string.Format("------ 開始執行 ---> {0} --- {1} ", "p_getFilePagesFromPDF", sWord.StartWord));
            if (!File.Exists(srcFilePath))
            {
                throw new Exception(string.Format("檔案不存在!!\n", srcFilePath));
            }
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(srcFilePath);
            iTextSharp.text.Document document = new iTextSharp.text.Document(reader.GetPageSizeWithRotation(1));
            try
            {
                using var pdfDocument = UglyToad.PdfPig.PdfDocument.Open(srcFilePath);
                int iFirstPage = 0;
                int iLastPage = 0;
                // Page numbers are 1-based; values of 0 or below start at page 1.
                if (iFindStartPage <= 0) { iFindStartPage = 1; }
                // An empty end label means the part runs to the last page.
                if (sWord.EndWord.Equals("")) { iLastPage = reader.NumberOfPages; }
                for (int ii = iFindStartPage; ii <= reader.NumberOfPages; ii++)
                {
                    string strtemp = pdfDocument.GetPage(ii).Text;
                    // Spaces are removed from the page text before matching, so "【摘 要】" on a page
                    // matches 【摘要】.
                    if (iFirstPage.Equals(0) && strtemp.Replace(" ", "").IndexOf(sWord.StartWord) >= 0)
                    {
                        iFirstPage = ii;
                        // iLastPage>0表示已取得結束頁，直接跳離
                        if (iLastPage > 0) { break; }
                    }
                    if (iLastPage.Equals(0) && strtemp.Replace(" ", "").IndexOf(sWord.EndWord) >= 0)
                    {
                        // The end label belongs to the next part, so this part ends one page
                        // earlier. Example: start on page 2, end label on page 5 gives 2 to 4.
                        iLastPage = ii - 1;
                        break;
                    }
                }
                // 產生的分段所處頁碼
                html045.startPageNum = iFirstPage;
                html045.endPageNum = iLastPage;
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                reader.Close();
                document.Close();
                Util_001.GC_Collection();
            }
            sw.Stop();
            _logger.Info(string.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "p_getFilePagesFromPDF", sw.Elapsed.TotalSeconds.ToString()));
        }

        /// <summary>
        /// 依指定分割頁PDF
        /// </summary>
        /// <param name="srcFilePath"></param>
        /// <param name="destFilePath"></param>
        /// <param name="html045"></param>
        /// <param name="iFindStartPage">搜尋開始頁次</param>
        private void p_getFilePagesAndDoSplit2PDF(string srcFilePath, string destFilePath, HTML045 html045, int iFindStartPage)
        {
            // Copies pages from iFindStartPage into destFilePath until the page before the end
            // label, and records the start and end page on html045.
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            SplitWord sWord = html045.SplitWord;
            _logger.Info(string.Format("------ 開始執行 ---> {0} --- {1} ", "p_getFilePagesAndDoSplit2PDF", sWord.StartWord));
            if (!File.Exists(srcFilePath))
            {
                throw new Exception(string.Format("檔案不存在!!\n", srcFilePath));
            }
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(srcFilePath);
            iTextSharp.text.Document document = new iTextSharp.text.Document(reader.GetPageSizeWithRotation(1));
            iTextSharp.text.pdf.PdfCopy copy = new iTextSharp.text.pdf.PdfCopy(document, new System.IO.FileStream(destFilePath, System.IO.FileMode.OpenOrCreate));
            int iSumPages = 0;
            try
            {
                using var pdfDocument = UglyToad.PdfPig.PdfDocument.Open(srcFilePath);
                iTextSharp.text.pdf.PdfImportedPage importPage;
                int iFirstPage = 0;
                int iLastPage = 0;
                if (iFindStartPage <= 0) { iFindStartPage = 1; }
                if (sWord.EndWord.Equals("")) { iLastPage = reader.NumberOfPages; }
                document.Open();
                for (int ii = iFindStartPage; ii <= reader.NumberOfPages; ii++)
                {
                    string strtemp = pdfDocument.GetPage(ii).Text;
                    if (iFirstPage.Equals(0) && strtemp.Replace(" ", "").IndexOf(sWord.StartWord) >= 0) { iFirstPage = ii; }
                    if (iLastPage.Equals(0) && strtemp.Replace(" ", "").IndexOf(sWord.EndWord) >= 0) { iLastPage = ii - 1; }
                    // Equivalent to stopping once an end page is known and the loop has passed it.
                    // Example: end label on page 4 sets iLastPage to 3, so page 4 is not copied.
                    // Pages before the start label, from iFindStartPage on, are copied too.
                    if (!iLastPage.Equals(0) && (iLastPage.Equals(0) || ii > iLastPage)) { break; }
                    importPage = copy.GetImportedPage(reader, ii);
                    copy.AddPage(importPage);
                }
                // 產生的分段所處頁碼與數量
                html045.startPageNum = iFirstPage;
                html045.endPageNum = iLastPage;
                // Used only for the log line; with the example above, start 1 and end 3, it is 3.
                iSumPages = iLastPage - iFirstPage + 1;
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                reader.Close();
                document.Close();
                // 回收PdfReader所佔的記憶體
                reader = null;
                document = null;
                // 回收PdfCopy所佔的記憶體
                copy.Close();
                copy.Dispose();
                copy = null;
                Util_001.GC_Collection();
            }
            sw.Stop();
            _logger.Info(string.Format("------ 結束執行 ---> {0} 頁數：{1} 時間：{2} 秒\n", "p_getFilePagesAndDoSplit2PDF", iSumPages, sw.Elapsed.TotalSeconds.ToString()));
        }

        /// <summary>
        /// 切割pdf
        /// </summary>
        /// <param name="srcFilePath"></param>
        /// <param name="destFilePath"></param>
        private void p_SplitWord2PDF(string srcFilePath, string destFilePath, int startPage, int endPage)
        {
            // Copies pages startPage through endPage inclusive, 1-based, from srcFilePath into
            // destFilePath.
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            _logger.Info(string.Format("------ 開始執行 ---> {0} --- {1} ", "p_SplitWord2PDF", Path.GetFileName(destFilePath)));
            if (!File.Exists(srcFilePath))
            {
                throw new Exception(string.Format("檔案不存在!!\n", srcFilePath));
            }
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(srcFilePath);
            iTextSharp.text.Document document = new iTextSharp.text.Document(reader.GetPageSizeWithRotation(1));
            iTextSharp.text.pdf.PdfCopy copy = new iTextSharp.text.pdf.PdfCopy(document, new System.IO.FileStream(destFilePath, System.IO.FileMode.OpenOrCreate));
            try
            {
                document.Open();
                for (int ii = startPage; ii <= endPage; ii++)
                {
                    iTextSharp.text.pdf.PdfImportedPage importPage = copy.GetImportedPage(reader, ii);
                    copy.AddPage(importPage);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                reader.Close();
                document.Close();
                // 回收PdfCopy所佔的記憶體
                copy.Close();
                copy.Dispose();

                Util_001.GC_Collection();
            }
            sw.Stop();
            _logger.Info(string.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "p_SplitWord2PDF", sw.Elapsed.TotalSeconds.ToString()));
        }

        /// <summary>
        /// 轉檔html045為PDF
        /// </summary>
        public bool pro_04_WORD2PDF()
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            _logger.Info(string.Format("<==== 開始執行 ---> {0} ", "pro_04_WORD2PDF"));

            bool blRetrun = false;
            try
            {
                string srcPath;
                string destPath;
                int iFirstPage;
                // Non-merged input is exported whole under the first HTML045's file name and
                // returns true at once, skipping the end log.
                if (_blIsMergeConvert == false)// 非合併轉檔
                {
                    srcPath = _orgFilePath;
                    destPath = Path.Combine(_tempFileDir, m_HTML045s[0].FileName);
                    p_HTML2PDF_Single(srcPath, destPath);
                    return true;
                }
                // Merged input is exported once to <tag>.pdf in the temp folder; an existing file
                // there is reused.
                string orgPdfPath = Path.Combine(_tempFileDir, _orgFileTag + ".pdf");

                srcPath = _orgFilePath;
                if (File.Exists(orgPdfPath) == false)
                {
                    p_HTML2PDF_Single(srcPath, orgPdfPath);//Word轉PDF
                }

                iFirstPage = 1;
                foreach (HTML045 html045 in m_HTML045s)
                {
                    // 另存 PDF 檔，且依分割點執行分割動作
                    destPath = Path.Combine(_tempFileDir, html045.FileName);

                    //將已轉好的pdf作切割並儲存起來
                    p_getFilePagesAndDoSplit2PDF(orgPdfPath, destPath, html045, iFirstPage);

                    // The next part's search starts after this part's last page, e.g. a part
                    // ending on page 3 makes the next search start at page 4.
                    iFirstPage = html045.endPageNum + 1;
                }

                blRetrun = true;

            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            sw.Stop();
            _logger.Info(string.Format("====> 結束執行 ---> {0} 時間：{1} 秒\n", "pro_04_WORD2PDF", sw.Elapsed.TotalSeconds.ToString()));
            return blRetrun;
        }

        /// <summary>
        /// 轉檔html045為PDF
        /// </summary>
        /// <param name="pHTML045"></param>
        public void pro_04_Evo2PDF(List<HTML045> pHTML045)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            _logger.Info(string.Format("<==== 開始執行 ---> {0} ", "pro_04_Evo2PDF"));

            try
            {
                // Each part's HTML is rendered by Html2PdfParser to a PDF of the same base name in
                // the temp folder.
                foreach (HTML045 html045 in pHTML045)
                {
                    string docName = html045.docName;
                    string tempHTMLPath = html045.thisPath;
                    string outputPdfPath = tempHTMLPath.Replace(".htm", ".pdf").Replace(".html", ".pdf");
                    Html2PdfParser h2f = new Html2PdfParser(outputPdfPath, tempHTMLPath, docName);
                    // 50 is passed for every part except 衍生設計圖式, which gets 90.
                    float evoTemp = 50.0f;
                    if (docName.Equals("衍生設計圖式"))
                    {
                        evoTemp = 90.0f;
                    }
                    string destPath = Path.Combine(_tempFileDir, Path.GetFileName(outputPdfPath));
                    h2f.HTML2PDF_byEvo(tempHTMLPath, destPath, evoTemp);
                }
            }
            catch (Exception ex)
            {
                 _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            sw.Stop();
            _logger.Info(string.Format("====> 結束執行 ---> {0} 時間：{1} 秒\n", "pro_04_Evo2PDF", sw.Elapsed.TotalSeconds.ToString()));
        }

        /// <summary>
        /// 轉檔單一檔案成PDF
        /// </summary>
        private bool p_HTML2PDF_Single(string srcFilePath, string destFilePath)
        {
            // Exports one Word or HTML source to PDF through Word. Word input is read from the
            // temp copy made by pro_02; HTML input with tracked changes is first cleaned into a
            // copy under Temp_2Pdf.
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            _logger.Info(string.Format("------ 開始執行 ---> {0} --- {1} ", "p_HTML2PDF_Single", Path.GetFileName(destFilePath)));
            bool BlreturnValue = false;
            object missing = System.Type.Missing;
            string temp_path = Path.Combine(_tempFileDir, _orgFileName);

            Microsoft.Office.Interop.Word.Application mywordApp = new ApplicationClass();
            Document myWord = null;
            Paragraphs myParagraphs = null;
            try
            {
                mywordApp.NormalTemplate.Saved = true;

                // Case-insensitive test that also matches .docx, since ".DOC" occurs inside
                // ".DOCX".
                if (srcFilePath.ToUpper().LastIndexOf(".DOC") > -1)
                {
                    //開啟Temp的word檔
                    object openFilePath = temp_path;
                    object ReadOnly = false;
                    object isVisible = false;
                    object oFormat = 0;
                    // Positional: ReadOnly fills ConfirmConversions and isVisible fills both
                    // ReadOnly and Visible, so the document opens writable and hidden.
                    myWord = mywordApp.Documents.Open(
                                    ref openFilePath,
                                    ref ReadOnly,
                                    ref isVisible,
                                    ref missing,
                                    ref missing,
                                    ref missing,
                                    ref missing,
                                    ref missing,
                                    ref missing,
                                    ref oFormat,
                                    ref missing,
                                    ref isVisible,
                                    ref missing,
                                    ref missing,
                                    ref missing,
                                    ref missing);
                    myWord.Activate();
                    // Revisions are accepted before export so the PDF shows the final text.
                    myWord.AcceptAllRevisions();
                }
                if (srcFilePath.LastIndexOf(".htm") > -1 || srcFilePath.LastIndexOf(".nip") > -1)
                {
                    bool IsDelIns = false;
                    // The cleaned copy sits in a Temp_2Pdf folder under the source folder, keeping
                    // the source file name.
                    Directory.CreateDirectory(Path.Combine(_orgFileDir, "Temp_2Pdf"));
                    string DelInsTemppath = Path.Combine(Path.Combine(_orgFileDir, "Temp_2Pdf"), _orgFileName);
                    CheckTagDelIns(srcFilePath, DelInsTemppath, ref IsDelIns);
                    if (IsDelIns)
                    {
                        object openFilePath = DelInsTemppath;
                        object confirmConversions = false;
                        object readOnly = false;
                        object isVisible = false;
                        object op_Format = Microsoft.Office.Interop.Word.WdOpenFormat.wdOpenFormatWebPages;
                        myWord = mywordApp.Documents.Open(
                                  ref openFilePath,
                                  ref confirmConversions,
                                  ref readOnly,
                                  ref missing,
                                  ref missing,
                                  ref missing,
                                  ref missing,
                                  ref missing,
                                  ref missing,
                                  ref op_Format,
                                  ref missing,
                                  ref isVisible,
                                  ref missing,
                                  ref missing,
                                  ref missing,
                                  ref missing);
                        myWord.Activate();
                        myWord.AcceptAllRevisions();
                    }
                    else
                    {
                        object openFilePath = srcFilePath;
                        object readOnly = false;
                        object isVisible = true;
                        object editable = false;
                        object oFormat = Microsoft.Office.Interop.Word.WdOpenFormat.wdOpenFormatWebPages;
                        // Positional: isVisible fills ReadOnly and editable fills Visible, so this
                        // HTML opens read-only and hidden.
                        myWord = mywordApp.Documents.Open(
                                  ref openFilePath,
                                  ref readOnly,
                                  ref isVisible,
                                  ref missing,
                                  ref missing,
                                  ref missing,
                                  ref missing,
                                  ref missing,
                                  ref missing,
                                  ref oFormat,
                                  ref missing,
                                  ref editable,
                                  ref missing,
                                  ref missing,
                                  ref missing,
                                  ref missing);
                        myWord.Activate();
                    }
                }

                myParagraphs = myWord.Paragraphs;
                int paragraphsCount = myParagraphs.Count;

                bool BookM = true;
                bool tag = false;
                // Positional: no open after export, print quality, whole document, markup
                // included, document properties and IRM kept, bookmarks from Word bookmarks, BookM
                // as DocStructureTags, bitmaps for missing fonts, and tag false as UseISO19005_1.
                myWord.ExportAsFixedFormat(
                  destFilePath,
                  WdExportFormat.wdExportFormatPDF,
                  false,
                  WdExportOptimizeFor.wdExportOptimizeForPrint,
                  WdExportRange.wdExportAllDocument,
                  0,
                  0,
                  WdExportItem.wdExportDocumentWithMarkup,
                  true,
                  true,
                  WdExportCreateBookmarks.wdExportCreateWordBookmarks,
                  BookM,
                  true,
                  tag,
                  ref missing);
                BlreturnValue = true;
            }
            catch (Exception ex)
            {
                // Failures are logged and passed on to the caller as an exception.
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                object saveOption = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;

                mywordApp.NormalTemplate.Saved = true;

                // The document is closed without saving, before Word quits and its COM objects are
                // released.
                myWord.Close(ref saveOption, ref missing, ref missing);
                mywordApp.Quit(ref saveOption, ref missing, ref missing);
                if (myParagraphs != null)
                {
                    Marshal.FinalReleaseComObject(myParagraphs);
                    myParagraphs = null;
                }
                if (myWord != null)
                {
                    Marshal.FinalReleaseComObject(myWord);
                    myWord = null;
                }

                if (mywordApp != null)
                {
                    Marshal.FinalReleaseComObject(mywordApp);
                    mywordApp = null;
                }

                Util_001.GC_Collection();
            }
            sw.Stop();
            _logger.Info(string.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "p_HTML2PDF_Single", sw.Elapsed.TotalSeconds.ToString()));
            return BlreturnValue;
        }
        /// <summary>
        /// 檢查追蹤修訂並另存處理後的檔案
        /// </summary>
        /// <param name="srcFilePath"></param>
        /// <param name="temp_path"></param>
        /// <param name="IsDelIns"></param>
        private void CheckTagDelIns(string srcFilePath, string temp_path, ref bool IsDelIns)
        {
            try
            {
                // Word keeps an HTML file's images in a folder named like the file with ".files";
                // that folder is copied next to temp_path.
                string NoTTC_Path = srcFilePath.Substring(0, srcFilePath.LastIndexOf(".")) + ".files";
                string backupTemp_path = temp_path.Substring(0, temp_path.LastIndexOf(".")) + ".files";
                if (srcFilePath.LastIndexOf(".htm") > -1)
                {
                    try
                    {
                        File.Copy(srcFilePath, temp_path, true);
                        CopyDirectory(NoTTC_Path, backupTemp_path);
                        HtmlAgilityPack.HtmlDocument htmldoc = new HtmlAgilityPack.HtmlDocument();
                        htmldoc.Load(temp_path);
                        // Only a copy containing del or ins elements is cleaned; any failure above
                        // is swallowed and leaves IsDelIns false, so the original HTML is
                        // exported.
                        if (htmldoc.DocumentNode.SelectNodes("//del") != null || htmldoc.DocumentNode.SelectNodes("//ins") != null)
                        {
                            Pro_TagDelIns(srcFilePath, temp_path);
                            IsDelIns = true;
                            _logger.Info("html轉檔發現追蹤修訂，處理追蹤修訂後再另存PDF");
                        }
                    }
                    catch { }
                }

            }
            catch (Exception) { }
        }
        /// <summary>
        /// 功能:複製目錄
        /// </summary>
        /// <param name="srcDirectory">來源目錄</param>
        /// <param name="dstDirectory">目的目錄</param>
        private static void CopyDirectory(string srcDirectory, string dstDirectory)
        {
            if (!Directory.Exists(dstDirectory))
            {
                Directory.CreateDirectory(dstDirectory);
            }
            // A missing source folder makes GetFiles throw, which the caller's empty catch
            // absorbs.
            DirectoryInfo dir = new DirectoryInfo(srcDirectory);

            foreach (FileInfo f in dir.GetFiles())
            {
                // Existing files in the destination are overwritten; subfolders are copied
                // recursively.
                File.Copy(f.FullName, dstDirectory + Path.DirectorySeparatorChar + f.Name, true);
            }

            foreach (DirectoryInfo d in dir.GetDirectories())
            {
                CopyDirectory(d.FullName, dstDirectory + Path.DirectorySeparatorChar + d.Name);
            }
        }
        /// <summary>
        /// 追蹤修訂
        /// </summary>
        /// <param name="htmltopdfpath"></param>
        /// <param name="temp_path"></param>
        private void Pro_TagDelIns(string htmltopdfpath, string temp_path)
        {
            try
            {

                HtmlAgilityPack.HtmlDocument htmldoc = new HtmlAgilityPack.HtmlDocument();
                htmldoc.Load(temp_path);
                // Deleted-text spans keep their element but lose their children, so their text
                // disappears.
                if (htmldoc.DocumentNode.SelectNodes("//span[@class='msoDel']") != null)//刪除
                {
                    foreach (HtmlAgilityPack.HtmlNode item in htmldoc.DocumentNode.SelectNodes("//span[@class='msoDel']"))
                    {
                        item.RemoveAllChildren();
                    }
                }
                string contxt;
                HtmlAgilityPack.HtmlNode InsNode;
                if (htmldoc.DocumentNode.SelectNodes("//span[@class='msoIns']") != null)//插入
                {
                    foreach (HtmlAgilityPack.HtmlNode item in htmldoc.DocumentNode.SelectNodes("//span[@class='msoIns']"))
                    {
                        // Inserted-text spans are emptied, and their plain text is added back as a
                        // new node right after the span, which drops any formatting inside them.
                        contxt = item.InnerText;
                        item.RemoveAllChildren();
                        InsNode = HtmlAgilityPack.HtmlNode.CreateNode(contxt);
                        item.ParentNode.InsertAfter(InsNode, item);
                    }
                }
                // The tree is re-parsed from its own markup before saving over temp_path; any
                // exception is swallowed and leaves the copy as it was.
                htmldoc.LoadHtml(htmldoc.DocumentNode.OuterHtml);
                htmldoc.Save(temp_path);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }


        /// <summary>
        /// 轉檔最後步驟，將Pdf檔另存至新資料夾內，並嵌入相關的Zip檔與Xml檔
        /// </summary>
        /// <param name="pHTML045"></param>
        public void pro_05_After2PDF(List<HTML045> pHTML045)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            _logger.Info(string.Format("<==== 開始執行 ---> {0} ", "pro_05_After2PDF"));

            try
            {
                // For each part whose PDF exists in the temp folder, it embeds metadata, copies
                // the PDF and any zip to the save folder, and removes intermediate files; finally
                // it deletes the temp folder when it is not the source folder.
                foreach (HTML045 html045 in pHTML045)
                {
                    // 嵌入metadata
                    string docName = html045.FileName;
                    string orgPdfPath = Path.Combine(_tempFileDir, html045.FileName);
                    // The zip shares the PDF's name with a .zip extension.
                    string orgZipPath = orgPdfPath.Replace(".pdf", ".zip");

                    if (File.Exists(orgPdfPath))
                    {
                        // --- 加入純文字的XML
                        Html2PdfParser h2f = new Html2PdfParser(orgPdfPath, html045.thisPath, html045.docName);
                        Dictionary<string, string> m = new Dictionary<string, string>();

                        // Specification parts pack their XML into a zip and embed only a small
                        // descriptor; application parts embed the XML directly.
                        if(_formType_2.Equals("spec"))
                        {
                            // 將XML、Zip包成一個Xml
                            XmlDocument newDoc = new XmlDocument();
                            newDoc.LoadXml(html045.xml);
                            // Both XML files are written into the part's zip folder so they end up
                            // inside the zip.
                            newDoc.Save(Path.Combine(html045.zipPath, "XmlData.xml"));
                            if (!string.IsNullOrEmpty(html045.imagesXml))
                            {
                                newDoc.LoadXml(html045.imagesXml);
                                newDoc.Save(Path.Combine(html045.zipPath, "ImagesXml.xml"));
                            }

                            XmlElement Big_file = (XmlElement)newDoc.CreateNode(XmlNodeType.Element, "big-file", null);
                            XmlNode zipName = newDoc.CreateElement("zipName");
                            zipName.InnerText = System.IO.Path.GetFileNameWithoutExtension(docName);
                            Big_file.AppendChild(zipName);

                            string zip_path_names = html045.zipPath;
                            string zip_path = Path.Combine(_tempFileDir, html045.FileName.Replace(".pdf", ".zip"));
                            // The folder is zipped through the zip helper, with 5 and the
                            // conversion's random token as its last two arguments.
                            Syvebex.ZipLib.Zip(zip_path_names, zip_path, 5, _randomString);

                            XmlNode zip = newDoc.CreateElement("zip");
                            // The token is stored Base64-encoded from its UTF-8 bytes, e.g.
                            // "k3j5x9qazt1" becomes "azNqNXg5cWF6dDE=".
                            zip.InnerText = Convert.ToBase64String(Encoding.GetEncoding("utf-8").GetBytes(_randomString));
                            Big_file.AppendChild(zip);

                            // The hash of the finished zip file goes into the descriptor.
                            string hash256 = DalvaTec.util.Util_001.GetClientFileHashCode(zip_path);
                            XmlNode hashCode = newDoc.CreateElement("hashCode");
                            hashCode.InnerText = hash256;
                            Big_file.AppendChild(hashCode);


                            // The descriptor is embedded under the key Big-fileXml.
                            m.Add("Big-fileXml", Big_file.OuterXml);
                        }
                        else
                        {
                            m.Add("XmlData", html045.xml);
                            if (!string.IsNullOrEmpty(html045.imagesXml))
                            {
                                m.Add("ImagesXml", html045.imagesXml);
                            }
                        }
                        // The dictionary entries are handed to Html2PdfParser.addMateData for the
                        // temp PDF.
                        h2f.addMateData(m);

                        // --- 最後步驟 ----------------------------------------------
                        string saveFilePath = Path.Combine(_saveDir, docName);
                        if (File.Exists(orgPdfPath))
                        {
                            // The copy is skipped when source and target are the same path.
                            if (!orgPdfPath.Equals(saveFilePath))
                            {
                                File.Copy(orgPdfPath, saveFilePath, true);
                            }
                        }
                        if (File.Exists(orgZipPath))
                        {
                            if (!orgZipPath.Equals(saveFilePath.Replace(".pdf", ".zip")))
                            {
                                File.Copy(orgZipPath, saveFilePath.Replace(".pdf", ".zip"), true);
                            }
                        }

                        // 刪除 Zip 暫存檔案
                        if (Directory.Exists(html045.zipPath))
                        {
                            // The zip folder is deleted recursively once the zip exists.
                            Directory.Delete(html045.zipPath, true);
                        }

                        // 刪除 中間介接格式的暫存檔
                        if (pHTML045.Count > 1)
                        {
                            // The intermediate HTML is deleted only when there are several parts.
                            if (File.Exists(html045.thisPath))
                            {
                                File.Delete(html045.thisPath);
                            }
                        }

                        //打開已轉檔之PDF檔
                        string sTransfer_setting = DalvaTec.Util.Config.getConfigInfo("PdfSetting");
                        // With PdfSetting "2", xdg-open is started with the saved PDF, except in
                        // isMsWord mode.
                        if (sTransfer_setting.Equals("2") && File.Exists(saveFilePath))
                        {
                            if (!Global.isMsWord)
                            {
                                Process.Start("xdg-open", "\"" + saveFilePath + "\"");
                            }
                        }
                    }
                }

                // 刪除 Temp 檔案
                if (!_tempFileDir.Equals(_orgFileDir))
                {
                    // In HTML mode the temp folder is the source folder and is kept.
                    Directory.Delete(_tempFileDir, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            sw.Stop();
            _logger.Info(string.Format("====> 結束執行 ---> {0} 時間：{1} 秒\n", "pro_05_After2PDF", sw.Elapsed.TotalSeconds.ToString()));
        }
        
        /// <summary>
        /// 為當前的XML增加【送件類型】與【軟體版本編碼】
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="sFormName"></param>
        /// <returns></returns>
        private string add_EditType(string xml, string sFormName)
        {
            string strResult = xml;
            string FormType;// app = 申請書, spec = 說明書
            // Application names get app edit data; names with 摘要, 說明書, 申請專利範圍 or 圖式 get spec edit
            // data. Example: 發明專利說明書 contains 說明書, so it is treated as spec. Any other name
            // returns the XML unchanged.
            if (sFormName.IndexOf("申請書") > -1 || sFormName.IndexOf("專簡") > -1 || sFormName.IndexOf("商簡") > -1) { FormType = "app"; }
            else if (sFormName.IndexOf("摘要") > -1 || sFormName.IndexOf("說明書") > -1 || sFormName.IndexOf("申請專利範圍") > -1 || sFormName.IndexOf("圖式") > -1) { FormType = "spec"; }
            else
            {
                // 防呆
                return xml;
            }

            strResult = add_EditType(xml, _EditType, FormType);
            return strResult;
        }

        /// <summary>
        ///  為當XML增加【送件類型】與【軟體版本編碼】
        /// </summary> 
        /// <param name="xml"> XML內文本</param>
        /// <param name="sendType">XML送件類型</param>
        /// <param name="FormType">表單類型</param>
        /// <returns></returns>
        private string add_EditType(string xml, string sendType, string FormType)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(xml);
            XmlNodeList childXmlChild = xmldoc.ChildNodes;
            // Only the first child node of the document is handled; the loop breaks after it.
            if (childXmlChild.Count != 0)
            {
                foreach (XmlNode node in childXmlChild)
                {
                    XmlNode xmlnode1 = xmldoc.CreateElement("app-edit-type");
                    XmlNode xmlnode2 = xmldoc.CreateElement("spec-edit-type");
                    // app adds app-edit-type and environment_Info; spec adds spec-edit-type,
                    // sp_environment_Info, sp_lastupdate and sp_version. sendType is the
                    // constructor's edit code, e.g. "05" for HTML input.
                    switch (FormType)
                    {
                        case "app":
                            xmlnode1.InnerXml = sendType;
                            node.AppendChild(xmlnode1);
                            xmldoc.DocumentElement.Normalize();
                            XmlNode xmlnode3 = xmldoc.CreateElement("environment_Info");
                            xmlnode3.InnerXml = Util_001.GetEnvironmentInfo();
                            node.AppendChild(xmlnode3);
                            xmldoc.DocumentElement.Normalize();
                            break;
                        case "spec":
                            xmlnode2.InnerXml = sendType;
                            node.AppendChild(xmlnode2);
                            xmldoc.DocumentElement.Normalize();

                            XmlNode xmlnode4 = xmldoc.CreateElement("sp_environment_Info");
                            xmlnode4.InnerXml = Util_001.GetEnvironmentInfo();
                            node.AppendChild(xmlnode4);

                            string strlastupdate = Util_001.Get045Version("lastupdate");
                            XmlNode xmlnode5 = xmldoc.CreateElement("sp_lastupdate");
                            xmlnode5.InnerXml = strlastupdate;
                            node.AppendChild(xmlnode5);

                            string strversion = Util_001.Get045Version("version");
                            XmlNode xmlnode6 = xmldoc.CreateElement("sp_version");
                            xmlnode6.InnerXml = strversion;
                            node.AppendChild(xmlnode6);

                            xmldoc.DocumentElement.Normalize();
                            break;
                    }

                    // The result is the root element's OuterXml, so any XML declaration is not
                    // carried over.
                    xml = xmldoc.DocumentElement.OuterXml;
                    break;
                }
            }
            return xml;
        }
        #endregion

        #region [合併轉檔]
        /// <summary>
        /// 切割Html->XML
        /// </summary>
        /// <returns></returns>
        public string pro_0304_HTML2XML_MergeConvert()
        {
            // Splits the merged HTML into parts using the cutfile entries of the chosen
            // definition, then converts each part with pro_0305_HTML2XML_Single, passing every
            // split entry so each part can find its own.
            Stopwatch sw3 = new Stopwatch();
            sw3.Reset();
            sw3.Start();
            _logger.Info(string.Format("------ 開始執行 ---> {0} ", "pro_0304_HTML2XML_MergeConvert"));

            string errMsg = "";
            SplitWord[] a_SplitWord = null;

            // 每次都要先清空HTML045物件
            m_File045s.Clear();
            // Both lists are cleared so results from an earlier run are not mixed with this one.
            m_HTML045s.Clear();

            // 取得最後定義檔
            string tempQxpath = _qxpath;
            string _tempFilePath = System.IO.Path.Combine(_tempFileDir, _orgFileName);

            try
            {
                // --- 取得切割關鍵字
                Stopwatch sw = new Stopwatch();
                sw.Reset();
                sw.Start();

                // Each cutfile node must carry start, end and filename attributes; a missing one
                // throws.
                XmlNodeList nlFiles = mappingDoc.DocumentElement.SelectNodes(string.Format("{0}/cutfile", tempQxpath));
                ArrayList arrSplitWord = new ArrayList();

                int idx = 0;
                foreach (XmlNode xn in nlFiles)
                {
                    SplitWord sw2 = new SplitWord();
                    sw2.StartWord = xn.Attributes["start"].InnerText;
                    sw2.EndWord = xn.Attributes["end"].InnerText;
                    sw2.FileName = xn.Attributes["filename"].InnerText;
                    arrSplitWord.Add(sw2);

                    // With fee checks on, a first segment whose start label is not an application
                    // form only shows ER10020015; it does not stop the conversion.
                    if (feeCheck && idx.Equals(0) && sw2.StartWord.IndexOf("申請書") == -1 && sw2.StartWord.IndexOf("商簡") == -1)
                    {

                        new ErrorWin("ER10020015").ShowDialog();
                    }
                    idx++;
                }
                // The ArrayList is turned into a typed array by resolving the element type from
                // its name.
                a_SplitWord = (SplitWord[])arrSplitWord.ToArray(Type.GetType("DalvaTec.SplitWord"));
                sw.Stop();
                _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "取得Split關鍵字", sw.Elapsed.TotalSeconds.ToString()));

                File.WriteAllText(DetailedLogFile, "\n--【3.0.1】偵測到html為合併檔，正在進行拆分html另存作業...");

                // 將合併檔拆分為多份Html檔
                sw.Reset();
                sw.Start();

                // Returns the path of each split HTML, in the order the helper produced them.
                string[] splitPath = DalvaTec.HtmlSpliter.DoWordSplitAndValidator(_htmlPath, a_SplitWord, _tempFilePath);

                sw.Stop();
                _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "將word拆成多份Html", sw.Elapsed.TotalSeconds.ToString()));
                File.WriteAllText(DetailedLogFile, string.Format("--【3.0.1】已完成拆分另存html作業-->所花時間 : {0} 秒", sw.Elapsed.TotalSeconds.ToString()));

                string foreignAgentStr = "";
                // Application forms read the contact value from //check-list/contact of the merged
                // HTML parsed as XML.
                if (_formType_2.Equals("app") && _blIsMergeConvert)//取得【附送書件】的聯絡人名稱
                {
                    HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
                    htmlDoc.Load(_htmlPath);
                    string rootHtmlText = htmlDoc.DocumentNode.OuterHtml;//取得當前html內容
                    foreignAgentStr = GetContactName(ref rootHtmlText);
                }
                // --- 依要求產生各個Html045
                foreach (string doc in splitPath)
                {
                    sw.Reset();
                    sw.Start();

                    #region 逐一執行轉檔
                    string _tcode = "";
                    string subHtmlFile = doc;
                    FileInfo fileInfo = new FileInfo(doc);
                    // Each part resolves its own definition from its title, which also rebuilds
                    // Linkpdf from that part's attachments.
                    string tempQxpathNow = getMappingFile(doc);

                    if (tempQxpathNow.Equals(string.Empty))
                    {
                        throw new Exception(String.Format("{0:}表單選擇錯誤，請確認您欲轉換的htm檔案中，第一行的名稱與您選的表單名相同!!!", fileInfo.Name));
                    }
                    if (tempQxpathNow.Equals("flagSame"))
                    {
                        throw new Exception("flagSame");
                    }

                    String subMappingFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html2xml-mapping\\" + tempQxpathNow);

                    if (!File.Exists(subMappingFile))
                    {
                        throw new Exception(fileInfo.Name + ":所需定義檔不存在，請確認您的檔名是否正確!!!" + subMappingFile);
                    }

                    // 先取得檔名
                    if (tempQxpathNow.Equals("基本資料.xml"))
                    {
                        // 轉換名稱
                        subHtmlFile = ChangeFilePath(_tempFilePath, foreignAgentStr);
                    }
                    else
                    {
                        // Parts mapped to 基本資料.xml (branch above) are converted from the temp copy
                        // at _tempFilePath, renamed by ChangeFilePath to the contact name; other
                        // parts look up their unit code and store it in FormCode.
                        XmlNode xn = mappingDoc.DocumentElement.SelectSingleNode(string.Format("./form/file[text()='{0}']", tempQxpathNow));
                        string combName = xn.Attributes["name"].InnerText;
                        _tcode = xn.Attributes["code"].InnerText; // 單元代碼
                        FormCode = _tcode;
                    }
                    sw.Stop();

                    // Every part gets the full split list and picks its own SplitWord by name.
                    pro_0305_HTML2XML_Single(subHtmlFile, tempQxpathNow, a_SplitWord);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception((ex.Message), ex);
            }

            sw3.Stop();
            _logger.Info(string.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "pro_0304_HTML2XML_MergeConvert", sw3.Elapsed.TotalSeconds.ToString()));
            return errMsg;
        }
        #region Function
        private string ChangeFilePath(string filePath, string contctName_MergedHtml)
        {
            try
            {
                // The contact value must contain a dot; without one the user is told the field's
                // format rules.
                if (contctName_MergedHtml.LastIndexOf(".") == -1)
                {
                    throw new Exception("【基本資料表】欄位內最多僅能填寫50個字，且不得夾雜半形空白，副檔名為.pdf。");
                }
                // The extension is swapped for .htm, e.g. "附件一.pdf" becomes "附件一.htm".
                contctName_MergedHtml = contctName_MergedHtml.Substring(0, contctName_MergedHtml.LastIndexOf(".")) + ".htm";
                var orderfile = new FileInfo(filePath);
                string changenName = orderfile.FullName.Replace(orderfile.Name, contctName_MergedHtml);
                // When the file already has that name it is returned as is; otherwise it is copied
                // to the new name, overwriting, and the old file is deleted.
                if (orderfile.Name == contctName_MergedHtml)
                {
                    return changenName;
                }
                orderfile.CopyTo(changenName, true);
                File.Delete(filePath);
                return changenName;
            }
            catch (Exception ex)
            {

                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
        }
        private string GetContactName(ref string xml)//取得【附送書件】的聯絡人名稱
        {
            try
            {
                XmlDocument currentXmlDoc = new XmlDocument();
                currentXmlDoc.LoadXml(xml);
                // The markup must parse as XML; the call passes "" as the last argument of
                // XMLUtil.GetOptionValue.
                return XMLUtil.GetOptionValue(currentXmlDoc, "//check-list/contact", "");
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
        }
        #endregion
        #endregion

        #region 初步分析並取得相關Properties

        /// <summary>
        /// 取得主標題 --> Word增益集 /全檔轉檔
        /// </summary>
        /// <param name="inMyWord"></param>
        /// <returns></returns>
        public static String p_getRootName(Microsoft.Office.Interop.Word.Document inMyWord)
        {
            string ret = string.Empty;

            try
            {
                // Returns the text between the first 【 and the first 】, or "" for a null document
                // or when either bracket is missing.
                if (inMyWord == null) { return ret; }
                string htmlAllText = inMyWord.Content.Text;
                if (htmlAllText.IndexOf("【") > -1 && htmlAllText.IndexOf("】") > -1)
                {
                    ret = htmlAllText.Substring(htmlAllText.IndexOf("【") + 1, htmlAllText.IndexOf("】") - htmlAllText.IndexOf("【") - 1);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return ret;
        }

        /// <summary>
        /// 取得主標題 --> 小檔批次轉檔
        /// </summary>
        /// <param name="wordSrc"></param>
        /// <returns></returns>
        public static string p_getRootName(string wordSrc)
        {
            string bigFile = string.Empty;
            object objNull = System.Reflection.Missing.Value;

            if (!File.Exists(wordSrc))
            {
                throw new Exception(string.Format("轉檔檔案({0})不存在!!", wordSrc));
            }

            Microsoft.Office.Interop.Word.Application mywordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
            Microsoft.Office.Interop.Word.Document myWord = null;

            try
            {
                // Opens the file in its own Word instance, reads the title through the Document
                // overload, and closes without saving.
                mywordApp.NormalTemplate.Saved = true;
                object readOnly = true;
                object oVisible = false;
                Microsoft.Office.Interop.Word.Documents docs = mywordApp.Documents;

                // Positional: readOnly fills ReadOnly and oVisible fills Visible, so the file
                // opens read-only and hidden.
                myWord = docs.Open(
                                    wordSrc, false, readOnly, objNull, objNull,
                                    objNull, objNull, objNull, objNull, Microsoft.Office.Interop.Word.WdOpenFormat.wdOpenFormatAuto,
                                    objNull, oVisible, objNull, objNull, objNull, objNull);

                if (myWord.Equals(null))
                {
                    if (mywordApp != null)
                    {
                        Marshal.FinalReleaseComObject(mywordApp);
                        mywordApp = null;
                    }
                    throw new Exception(string.Format("轉檔檔案({0})無法開啟，請確認檔案格式是否正確!!", wordSrc));
                }

                bigFile = p_getRootName(myWord);
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                object saveOption = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;

                mywordApp.NormalTemplate.Saved = true;

                myWord.Close(ref saveOption, ref objNull, ref objNull);
                mywordApp.Quit(ref saveOption, ref objNull, ref objNull);

                if (myWord != null)
                {
                    Marshal.FinalReleaseComObject(myWord);
                    myWord = null;
                }
                if (mywordApp != null)
                {
                    Marshal.FinalReleaseComObject(mywordApp);
                    mywordApp = null;
                }

                Util_001.GC_Collection();
            }

            return bigFile;
        }

        /// <summary>
        /// 取得是否為大檔轉檔
        /// </summary>
        /// <param name="srcPath"></param>
        /// <returns></returns>
        public static Boolean IsTransferByBig(String srcPath)
        {
            bool blReturn = false;      
            try
            {
                // The file is opened before the big-case setting is read, so Word runs even when
                // the setting is not "2".
                string bigFile = p_getRootName(srcPath);
                if (DalvaTec.Util.Config.getConfigInfo("big-case").Equals("2"))
                {             
                    // With big-case "2", titles containing 摘要, 說明書, 申請專利範圍 or 圖式 return true;
                    // every other case returns false.
                    if (
                        bigFile.IndexOf("摘要") >= 0
                        || bigFile.IndexOf("說明書") >= 0
                        || bigFile.IndexOf("申請專利範圍") >= 0
                        || bigFile.IndexOf("圖式") >= 0
                        )
                    {
                        blReturn = true;
                    }}
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return blReturn;
        }
        #endregion

        #region 進行轉出PDF轉檔傳輸格式
        public void Convert_Word2PDF(string srcPath)
        {
            try
            {
                // The Word pipeline, in the order each step needs: initialise, save as HTML, check
                // and clean, parse to XML, export PDFs, embed and copy.
                pro_01_setInitial(srcPath);
                pro_02_SaveFile2TempAsHTML();
                pro_checkHTML_byHtmlAgilityPack();
                pro_03_HTML2XML();
                pro_04_WORD2PDF();
                pro_05_After2PDF(m_HTML045s);
            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace.
                throw;
            }
        }
        #endregion

        #region html convert to pdf by Evo
        /// <summary>
        /// Html 轉 PDF
        /// </summary>
        /// <param name="htmlFullName"></param>
        public void Convert_Html2PDF_byEvo(string htmlFullName)
        {
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            // HTML pipeline: the source file is rewritten during checking, so a backup copy is
            // kept beside it and restored before splitting and again in finally.
            _logger.Info(string.Format("-----> 圖式製作 取得XML資料開始 ------ 檔名:{0}", htmlFullName));
            string tempPath = "";
            string tempfileName = "";
            try
            {
                File.WriteAllText(DetailedLogFile, "轉檔開始...");
                // ①為了讓相對路徑裡的檔案能找到，暫時將檔案複製至該相對路徑的資料夾內
                string outputPdfPath = htmlFullName.Replace(".htm", ".pdf");
                tempPath = Path.GetDirectoryName(htmlFullName);
                tempfileName = "tempFile_" + Path.GetRandomFileName().Replace(".", "") + Path.GetFileName(htmlFullName);
                // The backup goes in the same folder so relative image paths still resolve; its
                // name gets the prefix tempFile_ plus a random token.
                File.Copy(htmlFullName, Path.Combine(tempPath, tempfileName));

                #region //①準備基本資料設定
                File.WriteAllText(DetailedLogFile, "\n【1.0】準備進行基本資料設定...");
                // Runs in "N" mode, so _htmlPath is htmlFullName itself.
                pro_01_setInitial_forHtml(htmlFullName);
                File.WriteAllText(DetailedLogFile, "【1.0】已完成基本資料設定!!");
                #endregion

                #region //②檢查html
                // Type "D" skips both the TrueType check and the HTML cleaning.
                if (!_tranferType.Equals("D"))
                {
                    #region //TrueType檢查
                    string errMsg = pro_0302_DoTrueType();
                    if (!errMsg.Equals(""))
                    {
                        throw new Exception(errMsg);
                    }
                    #endregion

                    #region //檢查已另存的html檔案
                    File.WriteAllText(DetailedLogFile, "\n【2.0】準備進行Word轉html...");
                    pro_checkHTML_byHtmlAgilityPack();
                    File.WriteAllText(DetailedLogFile, "【2.0】已完成Word轉html");
                    #endregion
                }
                #endregion

                #region //準備把html轉xml
                File.WriteAllText(DetailedLogFile, "\n【3.0】準備進行HTML轉XML...");
                pro_03_HTML2XML();
                File.WriteAllText(DetailedLogFile, "【3.0】已完成HTML轉XML");
                sw.Stop();
                _logger.Info(string.Format("-----> 圖式製作 取得XML資料 所花時間總共：{0}秒 \n", sw.Elapsed.TotalSeconds.ToString()));
                #endregion

                #region //準備把html另存pdf
                // The original HTML is restored before splitting, so DoWordSplit reads the user's
                // markup, not the cleaned copy.
                if (File.Exists(Path.Combine(tempPath, tempfileName)))
                {
                    File.Delete(htmlFullName);
                    File.Copy(Path.Combine(tempPath, tempfileName), htmlFullName);
                    File.Delete(Path.Combine(tempPath, tempfileName));
                }
                File.WriteAllText(DetailedLogFile, "\n【4.0】正在另存PDF檔...");
                DalvaTec.HtmlSpliter.DoWordSplit(htmlFullName, _qxpath, mappingDoc);
                pro_04_Evo2PDF(m_HTML045s);
                File.WriteAllText(DetailedLogFile, "【4.0】已完成另存PDF檔");
                #endregion

                #region //準備把xml嵌回pdf
                File.WriteAllText(DetailedLogFile, "\n【5.0】正在進行嵌入xml至PDF檔...");
                pro_05_After2PDF(m_HTML045s);
                File.WriteAllText(DetailedLogFile, "【5.0】已完成嵌入xml至PDF檔");
                #endregion
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // A folder named like the HTML without its extension, next to it, is deleted
                // recursively.
                string temp_path2 = Path.Combine(Path.GetDirectoryName(htmlFullName), Path.GetFileNameWithoutExtension(htmlFullName) );
                if (Directory.Exists(temp_path2))
                {
                    Directory.Delete(temp_path2,true);
                }
                // The backup exists here only if the restore above never ran, e.g. after a
                // failure; it then restores the original.
                if (File.Exists(Path.Combine(tempPath, tempfileName)))
                {
                    File.Delete(htmlFullName);
                    File.Copy(Path.Combine(tempPath, tempfileName), htmlFullName);
                    File.Delete(Path.Combine(tempPath, tempfileName));
                }
                File.WriteAllText(DetailedLogFile, "\n轉檔結束!!");
            }
        }

        // 檢查圖片是否使用文繞圖
        private bool IsWrap(string SingleHtml)
        {
            // Reports whether an image uses a text-wrapping layout.
            bool CheckWrap = false;

            List<string> AllowThrough = new List<string>()
            {
                "type=\"square\"",
                "type=\"tight\"",
                "type=\"through\"",
                "type=\"topAndBottom\""
            };
            List<string> AllowInline = new List<string>()
            {
                "mso-wrap-distance-left",
                "mso-wrap-distance-top",
                "mso-wrap-distance-right",
                "mso-wrap-distance-bottom"
            };

            int InLineCount;
            // With a w:wrap element, any of the four wrap types counts as wrapping. Without one,
            // all four mso-wrap-distance properties must be present: an image with only left and
            // right scores 2 and is not flagged.
            if (SingleHtml.Contains("w:wrap"))
            {
                foreach (string item in AllowThrough)
                {
                    if (SingleHtml.IndexOf(item) > -1)
                    {
                        CheckWrap = true;
                        break;
                    }
                }
            }
            else
            {
                InLineCount = 0;
                foreach (string item in AllowInline)
                {
                    if (SingleHtml.Contains(item))
                    {
                        InLineCount++;
                    }
                }
                if (InLineCount == 4)
                {
                    CheckWrap = true;
                }
            }
            return CheckWrap;
        }

        // 檢查是否含有Word的功能變數(REF)
        private bool ValidWordFunctionVariablesStr(HtmlNode node)
        {
            // Flags a node whose markup contains a supportFields block with a field-begin element
            // when any text between tags contains REF.
            bool ValidResult = false;
            string ValidText = node.InnerHtml;
            try
            {
                if (ValidText.IndexOf("[if supportFields]") > -1)
                {
                    if (ValidText.IndexOf("'mso-element:field-begin'") > -1)
                    {
                        // Walks each ">...<" gap in turn. For "<span>REF _Ref1 \h</span>" the
                        // first gap is "REF _Ref1 \h", which contains REF. Any exception is logged
                        // and returns the result found so far.
                        int LeftIndex = ValidText.IndexOf(">");
                        int RightIndex = ValidText.IndexOf("<", LeftIndex);
                        while (RightIndex > -1 && RightIndex > LeftIndex)
                        {
                            string FormatText = ValidText.Substring(LeftIndex + 1, RightIndex - (LeftIndex + 1));
                            if (FormatText.Contains("REF"))
                            {
                                ValidResult = true;
                                break;
                            }
                            LeftIndex = ValidText.IndexOf(">", RightIndex);
                            RightIndex = ValidText.IndexOf("<", LeftIndex);
                        }
                    }
                }
            }
            catch
            {
                _logger.Error("擷取註解部分解析功能變數發生錯誤");
            }

            return ValidResult;
        }


        /// <summary>
        /// Runs eight layout checks on its own parsed copy, each inserting coloured notes next to
        /// offending content. If any fail, it writes the annotated copy to the source folder as
        /// &lt;tag&gt;_&lt;token&gt;_TTC.htm and opens it.
        /// </summary>
        public void Valid_TTC(string htmltxt)
        {
            HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
            htmlDoc.LoadHtml(htmltxt);

            // Warning & Error Flag
            bool IsWarn_Font = false;
            bool IsError_Font = false;

            bool IsError_TextBox = false;
            bool IsError_CutAndGrayscale = false;
            bool IsError_PICParaph = false;

            bool IsError_HideString = false;
            bool IsError_DoubleTable = false;
            bool IsError_Wrap = false;

            bool IsError_FunctionVariable = false;

            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();

            File.WriteAllText(DetailedLogFile, "\n--【2.5.1】正在檢核字型~功能變數");

            // Each check returns the document re-parsed with its notes, and the next check runs on
            // that result; the order only affects where notes sit.
            htmlDoc = Vaild_TTC_01_Font(htmlDoc, out IsWarn_Font, out IsError_Font);

            htmlDoc = Vaild_TTC_02_TextBox(htmlDoc, out IsError_TextBox);

            htmlDoc = Vaild_TTC_03_CutAndGrayscale(htmlDoc, out IsError_CutAndGrayscale);

            htmlDoc = Vaild_TTC_04_PICParaph(htmlDoc, out IsError_PICParaph);

            htmlDoc = Vaild_TTC_05_HideString(htmlDoc, out IsError_HideString);

            htmlDoc = Vaild_TTC_06_DoubleTable(htmlDoc, out IsError_DoubleTable);

            htmlDoc = Vaild_TTC_07_Wrap(htmlDoc, out IsError_Wrap);

            htmlDoc = Vaild_TTC_08_FunctionVariable(htmlDoc, out IsError_FunctionVariable);

            sw.Stop();
            File.WriteAllText(DetailedLogFile, string.Format("--【2.5.1】已完成檢核字型~功能變數--->所花時間：{0} 秒", sw.Elapsed.TotalSeconds.ToString()));
            // The result is the failed check names joined with 、, or "" when all pass.
            string msg = CreateTTCMsg(IsWarn_Font, IsError_Font, IsError_TextBox, IsError_CutAndGrayscale, IsError_PICParaph, IsError_HideString, IsError_DoubleTable, IsError_Wrap, IsError_FunctionVariable);
            String orgPath = _htmlPath;

            // A font warning alone lets the user choose; any other failure stops the conversion.
            if (msg.Equals("其他字體"))
            {

                String saveHtmlPath = System.IO.Path.Combine(_orgFileDir, string.Format("{0}_{1}_TTC.htm", _orgFileTag, _randomString));
                System.Text.Encoding encode = DalvaTec.Util.CharacterUtil.GetEncodeType(orgPath);
                File.WriteAllText(saveHtmlPath, htmlDoc.DocumentNode.InnerHtml, encode);
                System.Diagnostics.Process.Start("xdg-open", "\"" + saveHtmlPath + "\"");
                // The custom button labels are registered only around this one MessageBox call.
                MessageBoxManager.Yes = "中斷";
                MessageBoxManager.No = "繼續";
                MessageBoxManager.Register();
                DialogResult result = MessageBox.Show("電子申請允許的字體格式請參考填表須知：中文字請設定為新細明體、英文字請設定為Times New Roman，您的文件中有使用其他字體，請調整字體，以避免後續資料呈現問題。", "檢核", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                MessageBoxManager.Unregister();
                if (result == DialogResult.Yes)
                {
                    // Yes, labelled 中斷, stops with an empty-message exception; No, labelled 繼續,
                    // deletes the annotated copy and continues.
                    throw new Exception("");
                }
                else
                {
                    File.Delete(saveHtmlPath);
                }

            }
            else if (msg != "")
            {
                String saveHtmlPath = System.IO.Path.Combine(_orgFileDir, string.Format("{0}_{1}_TTC.htm", _orgFileTag, _randomString));
                System.Text.Encoding encode = DalvaTec.Util.CharacterUtil.GetEncodeType(orgPath);
                File.WriteAllText(saveHtmlPath, htmlDoc.DocumentNode.InnerHtml, encode);
                _logger.Info("TTC檢核發現文件內容填寫錯誤");
                System.Diagnostics.Process.Start("xdg-open", "\"" + saveHtmlPath + "\"");
                ErrorWin w = new ErrorWin("ER10030157", msg);
                w.ShowDialog();
                // The thrown "NewErrorWin" follows a dialog already shown.
                throw new Exception("NewErrorWin");
            }
            File.WriteAllText(DetailedLogFile, "--【2.5.2】已完成TTC檢核結果...");
        }

        /// <summary>
        /// 組合檢核結果訊息
        /// </summary>
        /// <returns>檢核錯誤項目，以「、」分隔</returns>
        private string CreateTTCMsg(bool IsWarn_Font, bool IsError_Font, bool IsError_TextBox, bool IsError_CutAndGrayscale, bool IsError_PICParaph, bool IsError_HideString, bool IsError_DoubleTable, bool IsError_Wrap, bool IsError_FunctionVariable)
        {
            // Joins the labels of the failed checks with 、 and trims the trailing one. Example:
            // text box and wrap give "文字方塊、文繞圖"; the font warning alone gives "其他字體", which
            // Valid_TTC handles separately.
            string checkCase = "";
            if (IsWarn_Font)
            {
                checkCase = checkCase + "其他字體、";
            }
            if (IsError_Font)
            {
                checkCase = checkCase + "Symbol、";
            }
            if (IsError_TextBox)
            {
                checkCase = checkCase + "文字方塊、";
            }
            if (IsError_CutAndGrayscale)
            {
                checkCase = checkCase + "裁剪、灰階、";
            }
            if (IsError_PICParaph)
            {
                checkCase = checkCase + "文字格式、";
            }
            if (IsError_HideString)
            {
                checkCase = checkCase + "隱藏文字、";
            }
            if (IsError_DoubleTable)
            {
                checkCase = checkCase + "重疊表格、";
            }
            if (IsError_Wrap)
            {
                checkCase = checkCase + "文繞圖、";
            }
            if (IsError_FunctionVariable)
            {
                checkCase = checkCase + "功能變數、";
            }
            return checkCase.TrimEnd(new char[] { '、' });
        }

        /// <summary>
        /// Symbol 字型檢查
        /// </summary>
        /// <param name="htmlDoc"></param>
        /// <param name="IsWarn_Font"></param>
        /// <param name="IsError_Font"></param>
        /// <returns></returns>
        private HtmlAgilityPack.HtmlDocument Vaild_TTC_01_Font(HtmlAgilityPack.HtmlDocument htmlDoc, out bool IsWarn_Font, out bool IsError_Font)
        {
            IsWarn_Font = false;
            IsError_Font = false;

            Stopwatch sw = new Stopwatch();
            string KeyLeft = "";
            string KeyRight = "";
            int KeyLeftIndex = 0;
            int KeyRightIndex = 0;

            sw.Reset();
            sw.Start();
            KeyLeft = "<span";
            KeyRight = "</span>";
            KeyLeftIndex = 0;
            KeyRightIndex = 0;
            string sWarnMsg = string.Format("<font style='font-family:\"新細明體\",serif'  color=\"Red\"  size=\"10\">{0}</font>", "請避免使用字體'Symbol'或word[插入/符號/Symbol]功能。");
            string sWarnMsg1 = string.Format("<font style='font-family:\"新細明體\",serif'  color=\"Blue\"  size=\"10\">{0}</font>", "文件中有使用其他字體，請調整字體（中文字請設定為新細明體、英文字請設定為Times New Roman）。");

            HtmlAgilityPack.HtmlNode body = htmlDoc.DocumentNode.SelectSingleNode("//body");

            // "//span" searches the whole document, not just body. Only spans with a closing tag
            // and a font-family style are examined.
            foreach (HtmlAgilityPack.HtmlNode anHTMLSpanElem in body.SelectNodes("//span"))
            {
                string StyleStr = anHTMLSpanElem.GetAttributeValue("style", null);
                string OrgHtmlStr = anHTMLSpanElem.OuterHtml;
                KeyLeftIndex = OrgHtmlStr.IndexOf(KeyLeft);
                // 檢查元件中有<span與</span>才做檢查
                if (OrgHtmlStr.IndexOf(KeyRight) >= 0 && StyleStr != null && StyleStr.IndexOf("font-family:") > -1)
                {
                    StyleStr = StyleStr.Replace("\r\n", "");

                    // 檢查字型是否為symbol
                    if (StyleStr.IndexOf("font-family:Symbol") > -1)
                    {
                        KeyRightIndex = OrgHtmlStr.IndexOf(KeyRight) + KeyRight.Length;
                        OrgHtmlStr = OrgHtmlStr.Substring(KeyLeftIndex, KeyRightIndex - KeyLeftIndex);
                        // A Symbol font gets a red note after the span.
                        HtmlAgilityPack.HtmlNode newNode = HtmlAgilityPack.HtmlNode.CreateNode(sWarnMsg);
                        anHTMLSpanElem.ParentNode.InsertAfter(newNode, anHTMLSpanElem);
                        IsError_Font = true;
                    }
                    // Half-width and full-width spaces are removed first, so "Times New Roman"
                    // matches as TimesNewRoman.
                    StyleStr = StyleStr.Replace(" ", "");
                    StyleStr = StyleStr.Replace("　", "");
                    // 檢查是否使用允許以外的字型
                    if (StyleStr.IndexOf("font-family:\"新細明體\"") < 0 && StyleStr.IndexOf("font-family:\"TimesNewRoman\"") < 0
                        && StyleStr.IndexOf("font-family:新細明體") < 0 && StyleStr.IndexOf("font-family:TimesNewRoman") < 0
                        && StyleStr.IndexOf("font-family:\"新細明體-ExtB\"") < 0 && StyleStr.IndexOf("font-family:新細明體-ExtB") < 0
                        )
                    {
                        // Any family other than 新細明體, TimesNewRoman or 新細明體-ExtB, quoted or not,
                        // gets a blue note; a Symbol span receives both notes.
                        KeyRightIndex = OrgHtmlStr.IndexOf(KeyRight) + KeyRight.Length;
                        OrgHtmlStr = OrgHtmlStr.Substring(KeyLeftIndex, KeyRightIndex - KeyLeftIndex);
                        HtmlAgilityPack.HtmlNode newNode = HtmlAgilityPack.HtmlNode.CreateNode(sWarnMsg1);
                        anHTMLSpanElem.ParentNode.InsertAfter(newNode, anHTMLSpanElem);
                        IsWarn_Font = true;
                    }
                }
            }
            // 回收
            Util_001.GC_Collection();
            sw.Stop();
            _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "字體檢查", sw.Elapsed.TotalSeconds.ToString()));
            // Re-parsing turns the inserted nodes into ordinary parsed content before the next
            // check.
            htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml);
            return htmlDoc;
        }
        /// <summary>
        /// [檢驗文字方塊]
        /// </summary>
        /// <param name="htmlDoc"></param>
        /// <param name="IsError_TextBox"></param>
        /// <returns></returns>
        private HtmlAgilityPack.HtmlDocument Vaild_TTC_02_TextBox(HtmlAgilityPack.HtmlDocument htmlDoc, out bool IsError_TextBox)
        {
            IsError_TextBox = false;

            Stopwatch sw = new Stopwatch();

            string KeyLeft = "";
            string KeyRight = "";
            int KeyLeftIndex = 0;
            int KeyRightIndex = 0;
            string Output = "";
            string sMsg = "";

            sw.Reset();
            sw.Start();

            HtmlAgilityPack.HtmlNode body = htmlDoc.DocumentNode.SelectSingleNode("//body");    // 取得<body>的部分

            if (body.InnerHtml.IndexOf("<v:textbox") > -1)
            {
                // The note starts with "-->" and ends with "<!--" because text boxes sit inside
                // VML conditional comments; this closes the comment before the note and reopens it
                // after, so the note shows.
                sMsg = string.Format("--><font color=\"Red\"  size=\"10\">{0}</font><!--", "文中含有文字方塊，請刪除後再轉檔!!");

                KeyLeft = "<v:textbox";
                KeyRight = "</v:textbox>";
                KeyLeftIndex = body.InnerHtml.IndexOf(KeyLeft);
                KeyRightIndex = body.InnerHtml.IndexOf(KeyRight) + KeyRight.Length;
                while (KeyLeftIndex > -1 && KeyRightIndex > KeyLeftIndex)
                {
                    Output = body.InnerHtml.Substring(KeyLeftIndex, KeyRightIndex - KeyLeftIndex);
                    if (Output.IndexOf("申請案號：") == -1 && Output.IndexOf("申請日：") == -1)//申請案號、申請日的文字方塊不檢核
                    {
                        // The note is inserted just before the text box's opening tag, and body's
                        // markup is then re-parsed from the changed string.
                        body.InnerHtml = body.InnerHtml.Insert(KeyLeftIndex, sMsg);
                        IsError_TextBox = true;
                    }
                    // The search goes on from the previous end position.
                    KeyLeftIndex = body.InnerHtml.IndexOf(KeyLeft, KeyRightIndex);
                    KeyRightIndex = body.InnerHtml.IndexOf(KeyRight, KeyRightIndex) + KeyRight.Length;
                }
            }

            sw.Stop();
            _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "檢查含有文字方塊", sw.Elapsed.TotalSeconds.ToString()));
            // 回收
            Util_001.GC_Collection();
            htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml);
            return htmlDoc;
        }

        /// <summary>
        /// [裁切與灰階檔檢驗]
        /// </summary>
        /// <param name="htmlDoc"></param>
        /// <param name="IsError_CutAndGrayscale"></param>
        /// <returns></returns>
        private HtmlAgilityPack.HtmlDocument Vaild_TTC_03_CutAndGrayscale(HtmlAgilityPack.HtmlDocument htmlDoc, out bool IsError_CutAndGrayscale)
        {
            IsError_CutAndGrayscale = false;

            string KeyLeft = "";
            string KeyRight = "";
            int KeyLeftIndex = 0;
            int KeyRightIndex = 0;
            Stopwatch sw = new Stopwatch();
            string sWarnMsg = "";

            sw.Reset();
            sw.Start();

            HtmlAgilityPack.HtmlNode body = htmlDoc.DocumentNode.SelectSingleNode("//body");    // 取得<body>的部分

            // 若內文不包含croptop等任一個字串，就不需做檢查
            if (body.InnerHtml.IndexOf(" croptop=\"") > -1
                || body.InnerHtml.IndexOf(" cropbottom=\"") > -1
                || body.InnerHtml.IndexOf(" cropright=\"") > -1
                || body.InnerHtml.IndexOf(" cropleft=\"") > -1
                || body.InnerHtml.IndexOf(" grayscale=\"") > -1
                )
            {
                // Runs only when the body holds any crop or grayscale attribute, and then examines
                // only comments containing <v:shape.
                KeyLeft = "<v:shape";
                KeyRight = "</v:shape>";
                sWarnMsg = string.Format("<font color=\"Red\"  size=\"10\">{0}</font>", "圖檔經過裁剪或改為灰階，請重製圖片再轉檔!!");
                foreach (HtmlAgilityPack.HtmlNode anHTMLCommentElem in htmlDoc.DocumentNode.SelectNodes("//comment()"))
                {
                    if (anHTMLCommentElem.InnerHtml.IndexOf(KeyLeft) > -1)
                    {
                        // Renaming v:shapetype first makes IndexOf("<v:shape") find an actual
                        // shape, not a shape-type definition.
                        string NowHtml = anHTMLCommentElem.InnerHtml.Replace("\r\n", "").Replace("v:shapetype", "v:SyvebexType");
                        KeyLeftIndex = NowHtml.IndexOf(KeyLeft);
                        // 檢查元件中有<v:shape與</v:shape>才做檢查
                        if (NowHtml.IndexOf(KeyRight) >= 0)
                        {
                            if (NowHtml.IndexOf(" croptop=\"") > -1
                                 || NowHtml.IndexOf(" cropbottom=\"") > -1
                                 || NowHtml.IndexOf(" cropright=\"") > -1
                                 || NowHtml.IndexOf(" cropleft=\"") > -1
                                 || NowHtml.IndexOf(" grayscale=\"") > -1
                                 )
                            {
                                KeyRightIndex = NowHtml.IndexOf(KeyRight) + KeyRight.Length;
                                NowHtml = NowHtml.Substring(KeyLeftIndex, KeyRightIndex - KeyLeftIndex);
                                HtmlNode newNode = HtmlAgilityPack.HtmlNode.CreateNode(sWarnMsg);
                                // The red note is inserted after the whole comment that holds the
                                // cropped or grey image.
                                anHTMLCommentElem.ParentNode.InsertAfter(newNode, anHTMLCommentElem);
                                IsError_CutAndGrayscale = true;
                            }
                        }
                    }
                }
            }

            sw.Stop();
            // 回收
            Util_001.GC_Collection();
            _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "檢查圖檔經過裁剪", sw.Elapsed.TotalSeconds.ToString()));
            htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml);
            return htmlDoc;
        }
        private HtmlAgilityPack.HtmlDocument Vaild_TTC_04_PICParaph(HtmlAgilityPack.HtmlDocument htmlDoc, out bool IsError_PICParaph)
        {
            IsError_PICParaph = false;
            string ImgAndPar = "";

            string sMsg = "";

            // 抓出有粗體、斜體、刪除線、上標、下標、底線的欄位名稱或圖片
            string[] keys = { "u", "i", "b", "s", "sup", "sub" };
            // Checks underline, italic, bold, strike, superscript and subscript elements.
            for (int i = 0; i < keys.Length; i++)
            {
                if (htmlDoc.DocumentNode.SelectNodes("//" + keys[i]) != null)
                {
                    foreach (HtmlAgilityPack.HtmlNode anHTMLCommentElem in htmlDoc.DocumentNode.SelectNodes("//" + keys[i]))
                    {
                        // CheckImg classifies the element; each result gets its own red note after
                        // it.
                        ImgAndPar = CheckImg(anHTMLCommentElem);
                        if (ImgAndPar == "PICParaph")
                        {
                            sMsg = "圖片以及欄位名稱或段落編號含有[粗體/斜體/刪除線/上下標/底線]等格式，請移除文字格式後再轉檔!!";
                            HtmlNode newNode = HtmlNode.CreateNode(string.Format("<font color=\"Red\"  size=\"10\">{0}</font>", sMsg));
                            anHTMLCommentElem.ParentNode.InsertAfter(newNode, anHTMLCommentElem);

                            IsError_PICParaph = true;
                        }
                        else if (ImgAndPar == "Paraph")
                        {
                            sMsg = "欄位名稱或段落編號含有[粗體/斜體/刪除線/上下標/底線]等文字格式，請移除文字格式後再轉檔!!";
                            HtmlNode newNode = HtmlNode.CreateNode(string.Format("<font color=\"Red\"  size=\"10\">{0}</font>", sMsg));
                            anHTMLCommentElem.ParentNode.InsertAfter(newNode, anHTMLCommentElem);
                            IsError_PICParaph = true;
                        }
                        else if (ImgAndPar == "PIC")
                        {
                            sMsg = "圖片含有[粗體/斜體/刪除線/上下標/底線]等格式，請移除文字格式後再轉檔!!";
                            HtmlNode newNode = HtmlNode.CreateNode(string.Format("<font color=\"Red\"  size=\"10\">{0}</font>", sMsg));
                            anHTMLCommentElem.ParentNode.InsertAfter(newNode, anHTMLCommentElem);
                            IsError_PICParaph = true;
                        }
                    }
                }
                else
                {
                    _logger.Info(string.Format("檢查文件中不含有［{0}］格式。", keys[i]));
                }
            }

            // 回收
            Util_001.GC_Collection();
            htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml);
            return htmlDoc;
        }
        private HtmlAgilityPack.HtmlDocument Vaild_TTC_05_HideString(HtmlAgilityPack.HtmlDocument htmlDoc, out bool IsError_HideString)
        {
            IsError_HideString = false;

            string KeyLeft = "<span";
            string KeyRight = "</span>";
            int KeyLeftIndex = 0;
            int KeyRightIndex = 0;
            string sMsg = "<font style='font-family:\"新細明體\",serif'  color=\"Red\"  size=\"10\">「文件中有隱藏文字，請將Word之編輯標記顯示後，移除隱藏文字或改為可顯示文字。」</font>";

            HtmlAgilityPack.HtmlNode body = htmlDoc.DocumentNode.SelectSingleNode("//body");
            // A body with no span at all returns unchanged, since no hidden text can be found.
            if (body.InnerHtml.IndexOf("<span") < 0)
            {
                _logger.Info("檔案內無<span>推測為非正常word另存的htm，故不抓取字體檢核。");
                Util_001.GC_Collection();
                return htmlDoc;
            }

            foreach (HtmlAgilityPack.HtmlNode anHTMLSpanElem in body.SelectNodes("//span"))
            {
                string StyleStr = anHTMLSpanElem.GetAttributeValue("style", null);
                string OrgHtmlStr = anHTMLSpanElem.OuterHtml;
                KeyLeftIndex = OrgHtmlStr.IndexOf(KeyLeft);
                // 檢查元件中有<span與</span>且含有display才做檢查
                if (OrgHtmlStr.IndexOf(KeyRight) >= 0 && StyleStr != null && StyleStr.IndexOf("display:") > -1)
                {
                    StyleStr = StyleStr.Replace("\r\n", "");
                    StyleStr = StyleStr.Replace(" ", "");
                    StyleStr = StyleStr.Replace("\u3000", "");
                    KeyRightIndex = OrgHtmlStr.IndexOf(KeyRight) + KeyRight.Length;
                    OrgHtmlStr = OrgHtmlStr.Substring(KeyLeftIndex, KeyRightIndex - KeyLeftIndex);
                    // A hidden parent is unhidden by deleting "display:none" from its style, and a
                    // note wrapped in breaks is added, so the hidden text shows in the annotated
                    // copy.
                    if (anHTMLSpanElem.ParentNode != null && anHTMLSpanElem.ParentNode.Attributes["style"] != null && anHTMLSpanElem.ParentNode.GetAttributeValue("style", null).Replace(" ", "").IndexOf("display:none") > -1)
                    {
                        anHTMLSpanElem.ParentNode.Attributes["style"].Value = anHTMLSpanElem.ParentNode.Attributes["style"].Value.Replace("display:none", "");
                        HtmlAgilityPack.HtmlNode newNode = HtmlAgilityPack.HtmlNode.CreateNode("</br>" + sMsg + "</br>");
                        anHTMLSpanElem.ParentNode.InsertAfter(newNode, anHTMLSpanElem);
                        IsError_HideString = true;
                    }
                    else if (StyleStr.IndexOf("display:none") > -1)
                    {
                        // A span with its own display:none only gets a note after it.
                        HtmlAgilityPack.HtmlNode newNode = HtmlAgilityPack.HtmlNode.CreateNode(sMsg);
                        anHTMLSpanElem.ParentNode.InsertAfter(newNode, anHTMLSpanElem);
                        IsError_HideString = true;
                    }
                }
            }

            // 回收
            Util_001.GC_Collection();
            htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml);
            return htmlDoc;
        }

        /// <summary>
        /// [重疊表格檢驗]
        /// </summary>
        /// <param name="htmlDoc"></param>
        /// <param name="IsError_DoubleTable"></param>
        /// <returns></returns>
        private HtmlAgilityPack.HtmlDocument Vaild_TTC_06_DoubleTable(HtmlAgilityPack.HtmlDocument htmlDoc, out bool IsError_DoubleTable)
        {
            IsError_DoubleTable = false;
            bool IsNowHaveTable = false;          // 是否已插入過訊息

            string sMsg = "文件含有重疊表格(表格內含有表格)，請將表格內的表格移除!!";
            HtmlAgilityPack.HtmlNode body = htmlDoc.DocumentNode.SelectSingleNode("//body");

            // Tables inside tables are flagged.
            if (body.InnerHtml.IndexOf("<table") > -1)
            {
                foreach (HtmlAgilityPack.HtmlNode anHTMLDoubleTableElem in body.SelectNodes("//table"))
                {
                    string NowHtml = anHTMLDoubleTableElem.InnerHtml.ToString();
                    if (NowHtml.IndexOf("<table") > -1)
                    {
                        // "//table//table" starts from the document root, so it yields every
                        // nested table in the document, not only those in this outer table.
                        foreach (HtmlAgilityPack.HtmlNode anHTMLInnerTableElem in anHTMLDoubleTableElem.SelectNodes("//table//table"))
                        {
                            NowHtml = anHTMLInnerTableElem.InnerHtml.ToString();
                            IsNowHaveTable = InsertMsg(NowHtml, anHTMLInnerTableElem, IsNowHaveTable, sMsg);
                            // The flag is set even when InsertMsg skips the note for IPC or
                            // application-number fields.
                            IsError_DoubleTable = true;
                        }
                    }
                }
            }
            htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml);
            return htmlDoc;
        }

        /// <summary>
        /// [文繞圖檢驗]
        /// </summary>
        /// <param name="htmlDoc"></param>
        /// <param name="IsError_Wrap"></param>
        /// <returns></returns>
        private HtmlAgilityPack.HtmlDocument Vaild_TTC_07_Wrap(HtmlAgilityPack.HtmlDocument htmlDoc, out bool IsError_Wrap)
        {
            IsError_Wrap = false;
            string sMsg1 = "圖片含有word的「版面配置」>>「文繞圖」的樣式，請改選「與文字排列」樣式後再轉檔!!";
            string sMsg = string.Format("<font style='font-family:\"新細明體\",serif'  color=\"Red\"  size=\"8\">{0}</font>", sMsg1);

            HtmlAgilityPack.HtmlNode body = htmlDoc.DocumentNode.SelectSingleNode("//body");

            // Paragraphs holding a VML shape that IsWrap reports get a note after the paragraph.
            if (body.SelectNodes("//p").Count > 0)
            {
                foreach (HtmlAgilityPack.HtmlNode anHTMLImgElem in body.SelectNodes("//p"))
                {
                    if (anHTMLImgElem.InnerHtml.IndexOf("<v:shape") != -1)
                    {
                        // 開始檢查
                        if (IsWrap(anHTMLImgElem.InnerHtml))
                        {
                            HtmlNode newNode = HtmlNode.CreateNode(sMsg);
                            anHTMLImgElem.ParentNode.InsertAfter(newNode, anHTMLImgElem);
                            IsError_Wrap = true;
                        }
                    }
                }
            }

            // 回收
            Util_001.GC_Collection();
            htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml);
            return htmlDoc;
        }

        /// <summary>
        /// 功能變數
        /// </summary>
        /// <param name="htmlDoc"></param>
        /// <param name="IsError_FunctionVariable"></param>
        /// <returns></returns>
        private HtmlAgilityPack.HtmlDocument Vaild_TTC_08_FunctionVariable(HtmlAgilityPack.HtmlDocument htmlDoc, out bool IsError_FunctionVariable)
        {
            // 判斷段落內是否含有功能變數
            IsError_FunctionVariable = false;
            string sMsg = "<font style='font-family:\"新細明體\",serif'  color=\"Red\"  size=\"9\">文件內容含有word的「功能變數」，請移除「功能變數」後再轉檔!!</font>";
            bool IsNowHaveFunction = false;          // 是否已插入過訊息

            HtmlAgilityPack.HtmlNode body = htmlDoc.DocumentNode.SelectSingleNode("//body");

            if (body.SelectNodes("//p").Count > 0)
            {
                foreach (HtmlAgilityPack.HtmlNode anHTMLImgElem in body.SelectNodes("//p"))
                {
                    string NowHtml = anHTMLImgElem.InnerHtml.ToString();
                    if (anHTMLImgElem.ChildNodes.Count > 0)
                    {
                        foreach (HtmlAgilityPack.HtmlNode Function in anHTMLImgElem.ChildNodes)
                        {
                            // Each child of a paragraph is checked separately, and a matching
                            // child gets the note at the start of its own content.
                            if (ValidWordFunctionVariablesStr(Function))
                            {
                                NowHtml = Function.InnerHtml.ToString();
                                IsNowHaveFunction = InsertMsg(NowHtml, Function, IsNowHaveFunction, sMsg);
                                IsError_FunctionVariable = true;
                            }
                        }
                    }
                }
            }
            // 回收
            Util_001.GC_Collection();
            htmlDoc.LoadHtml(htmlDoc.DocumentNode.OuterHtml);
            return htmlDoc;
        }
        #endregion

        #region 檢核共用函式

        /// <summary>
        /// 使前端可以顯示錯誤訊息於檢核HTML文件之內文
        /// 傳入之參數
        /// NodeValue:InnerText
        /// DoubleTable:HTMLNode
        /// DoubleTa:Bool
        /// ErrorMsg:訊息
        /// </summary>
        private bool InsertMsg(string NodeValue, HtmlAgilityPack.HtmlNode DoubleTable, bool DoubleTa, string ErrorMsg)
        {
            // 含有IPC、申請日、申請案號的欄位不插入訊息
            if (NodeValue.IndexOf("IPC") == -1 && NodeValue.IndexOf("申請日：") == -1 && NodeValue.IndexOf("申請案號：") == -1)
            {
                // Prepends the note to the node's content unless the text holds IPC, 申請日： or
                // 申請案號：.
                DoubleTable.InnerHtml = string.Format("<font color=\"Red\"  size=\"5\">{0}</font>{1}", ErrorMsg, DoubleTable.InnerHtml);

                DoubleTa = true;
            }
            // Returns true when a note was inserted; otherwise the incoming flag passes through
            // unchanged.
            return DoubleTa;
        }

        private void CreateHTM(string path, HtmlAgilityPack.HtmlDocument CheckHtml, bool IMGResult, bool ParaphResult, string ErrorMsg)
        {
            // Writes the annotated copy beside the source, logs the message, starts xdg-open with
            // the file, then throws a code: both image and label formatting give ER10050004,
            // labels only ER10050003, images only ER10050001. With neither it returns normally.
            String saveHtmlPath = Path.Combine(_orgFileDir, string.Format("{0}_{1}_TTC.htm", _orgFileTag, _randomString));
            System.Text.Encoding encode = DalvaTec.Util.CharacterUtil.GetEncodeType(path);

            File.WriteAllText(saveHtmlPath, CheckHtml.DocumentNode.InnerHtml, encode);
            _logger.Info(ErrorMsg);
            System.Diagnostics.Process.Start("xdg-open", "\"" + saveHtmlPath + "\"");

            if (IMGResult)
            {
                if (ParaphResult)
                {
                    throw new MyException("ER10050004");
                }
            }
            if (ParaphResult)
            {
                throw new MyException("ER10050003");
            }
            if (IMGResult)
            {
                throw new MyException("ER10050001");
            }
        }
        private string CheckImg(HtmlNode SingleElem)
        {
            string NowHtml = SingleElem.InnerHtml.ToString();
            string ImgAndPar = "";
            // Returns "Paraph" when the element holds both 【 and 】 and puts "PIC" in front when it
            // holds an img. Example: <b>【發明名稱】<img></b> gives "PICParaph"; neither gives "".
            if (NowHtml.Contains("【") == true && NowHtml.Contains("】") == true)
            {
                ImgAndPar = "Paraph";
            }

            if (NowHtml.Contains("<img") == true)
            {
                ImgAndPar = "PIC" + ImgAndPar;
            }

            return ImgAndPar;
        }

        public class MyException : Exception
        {
            /// <summary>
            /// Carries only a message; this file throws it with "NewErrorWin" after a dialog and
            /// with the ER1005 codes in CreateHTM.
            /// </summary>
            public MyException(string message) : base(message)
            {

            }
        }

        #endregion
    }
}
