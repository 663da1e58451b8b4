/*
 * Compares a Chinese and a foreign-language sequence listing XML file and shows three check
 * results in a fixed three-row grid. Clicking a text box picks a file, and the start button runs
 * setSequence, checkFileExists and WIPO_Sequence_StartCheck in that order. setSequence resets the
 * results and copies the DTD into a fresh temp directory. Check 1 rewrites each file's DOCTYPE to
 * point at that copy, validates it, and hands the rewritten paths on to check 2 (translation of
 * names and title) and check 3 (sequence text match). After each check, SET_DGV copies
 * validWIPOResultData into dgv_DataTable and redraws, and the temp directory is removed when the
 * run ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace WIPOSequenceCheck
{
    public partial class Main_WIPOSequenceCheck : Form
    {
        public Main_WIPOSequenceCheck()
        {
            InitializeComponent();
            // Mono binds the grid again when its handle is made, which drops NewDGV's column settings.
            _ = dgv_CkeckState.Handle;
            // NewDGV adds the table's columns and rows, so it must run only once; a second call
            // would add columns with names already in the table, and DataTable rejects duplicate
            // column names.
            NewDGV();
            // Mono's AutoSizeRowsMode fits one unwrapped line without the padding: size the rows again.
            ReLoad_DGV();
        }
        #region 成員變數
        /// <summary>
        /// Full paths are read from the text boxes at the start of each run; an empty string means
        /// that side was not chosen.
        /// </summary>
        string _TW_SequenceFilePath = "";
        string _TW_SequenceFile = "";
        string _EN_SequenceFilePath = "";
        string _EN_SequenceFile = "";
        /// <summary>
        /// The DTD shipped beside the executable; each run copies it into its own temp directory
        /// and never reads or validates against this path directly.
        /// </summary>
        string _originDTDPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ST26SequenceListing.dtd");
        /// <summary>
        /// Per-run temp directory holding the copied DTD and the rewritten XML files;
        /// btn_StartCheck_Click deletes it recursively once the run ends.
        /// </summary>
        string _tempDTDPath = "";
        string _tempDTDPath_ST26 = "";
        /// <summary>
        /// Backs the grid with exactly three rows, one per check, with row index = check number −
        /// 1; ReLoad_DGV and SET_DGV both rely on that count and order.
        /// </summary>
        DataTable dgv_DataTable = new DataTable("ValidWIPOData");
        /// <summary>
        /// Replaced by a new instance at every run in setSequence, so results from an earlier run
        /// do not carry over.
        /// </summary>
        ValidWIPOResultData validWIPOResultData = new ValidWIPOResultData();
        /// <summary>
        /// Comma-joined full list of mismatching sequence positions from the last check 3 that
        /// found any; the export button writes this list rather than the shortened grid text.
        /// </summary>
        string _ErrorNumbers = "";
        #endregion
        #region  Control事件
        /// <summary>
        /// Opens the file dialog on click; cancelling keeps the current text because NewOpenFile
        /// returns the path it was given.
        /// </summary>
        private void tb_TW_Sequence_Click(object sender, EventArgs e)
        {
            tb_TW_Sequence.Text = NewOpenFile(tb_TW_Sequence.Text);
        }
        private void tb_EN_Sequence_Click(object sender, EventArgs e)
        {
            tb_EN_Sequence.Text = NewOpenFile(tb_EN_Sequence.Text);
        }
        /// <summary>
        /// Clears the selection on every change, so no row ever stays highlighted in the read-only
        /// grid.
        /// </summary>
        private void dgv_CkeckState_SelectionChanged(object sender, EventArgs e)
        {
            dgv_CkeckState.ClearSelection();
        }        
        /// <summary>
        /// An emptied box makes that side count as not supplied in checkFileExists and ValidWipo.
        /// </summary>
        private void btn_TW_Delete_Click(object sender, EventArgs e)
        {
            tb_TW_Sequence.Clear();
        }
        private void btn_EN_Delete_Click(object sender, EventArgs e)
        {
            tb_EN_Sequence.Clear();
        }       
        #endregion
        #region 成員方法
        /// <summary>
        /// 選擇XML
        /// </summary>
        /// <param name="RePath">選取的xml路徑</param>
        /// <returns></returns>
        private string NewOpenFile(string RePath)
        {
            // Starts from the current path so that a cancelled dialog returns it unchanged.
            string result = RePath;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "請選擇序列表XML檔案";
            ofd.Filter = "*.xml|*.xml";
            ofd.InitialDirectory = Application.StartupPath;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                result = ofd.FileName;
            }
            return result;
        }       
        /// <summary>
        /// 新增DGV
        /// </summary>
        private void NewDGV()
        {
            // Column types matter: 結果 holds a Bitmap so the grid shows it as an image, and 項次 is
            // an int that is made unique below, so adding a duplicate item number would throw.
            dgv_DataTable.Columns.Add("項次",typeof(int));
            dgv_DataTable.Columns.Add("項目",typeof(string));
            dgv_DataTable.Columns.Add("結果",typeof(Bitmap));
            dgv_DataTable.Columns.Add("比對結果說明",typeof(string));
            //設定每一個Column的屬性。
            this.dgv_DataTable.Columns["項次"].Unique = true;
            this.dgv_DataTable.Columns["項目"].MaxLength = 32767;
            this.dgv_DataTable.Columns["結果"].AllowDBNull = true;
            this.dgv_DataTable.Columns["比對結果說明"].MaxLength = 32767;
            this.dgv_DataTable.Columns["比對結果說明"].AllowDBNull = true;
            
            // Each row starts with the blank image and an empty explanation until its check runs.
            dgv_DataTable.Rows.Add(1,
                "確認符合WIPO ST.26標準之文檔類型",
                Properties.Resources.white,
                "");
            dgv_DataTable.Rows.Add(2,
                "確認「發明名稱」、「申請人」及「發明人」已有中譯",
                Properties.Resources.white,
                "");
            dgv_DataTable.Rows.Add(3,
                "確認外文序列表與中文序列表一致",
                Properties.Resources.white,
                "");

            // Binding here makes the grid generate its columns, which the style, sort and width
            // settings below look up by name; before binding those columns do not exist.
            ReLoad_DGV();

            this.dgv_CkeckState.DefaultCellStyle.Font = new System.Drawing.Font("微軟正黑體", 12F);
            // Nine pixels of padding above and below, 18 in all, are covered by the 28 extra
            // pixels that ReLoad_DGV adds to each measured row height.
            this.dgv_CkeckState.DefaultCellStyle.Padding = new Padding(0, 9, 0, 9);
            this.dgv_CkeckState.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.dgv_CkeckState.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 1, 0, 1);

            this.dgv_CkeckState.Columns["項次"].SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dgv_CkeckState.Columns["項目"].SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dgv_CkeckState.Columns["結果"].SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dgv_CkeckState.Columns["比對結果說明"].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgv_CkeckState.Columns["項次"].Width = 48;
            dgv_CkeckState.Columns["項目"].Width = 165;
            dgv_CkeckState.Columns["結果"].Width = 48;
            // Widths 48 + 165 + 48 + 340 = 601 fit inside the grid's 626-pixel width, so no
            // horizontal scroll bar is needed.
            dgv_CkeckState.Columns["比對結果說明"].Width = 340;
            this.dgv_CkeckState.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_CkeckState.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
        }
        /// <summary>
        /// 重整DGV
        /// </summary>
        private void ReLoad_DGV()
        {
            // Rebinds the same table on every call; the loop below is fixed at three rows, so the
            // table must always hold at least three.
            dgv_CkeckState.DataSource = dgv_DataTable;
            for (int i = 0; i < 3; i++)
            {
                // Only the exact pass text or text containing the no-check phrase is drawn black;
                // every other explanation, including an empty one or an error message, is drawn
                // red.
                if(dgv_CkeckState.Rows[i].Cells["比對結果說明"].Value.ToString() != "確認符合!!" && !dgv_CkeckState.Rows[i].Cells["比對結果說明"].Value.ToString().Contains("無須檢核"))
                {
                    dgv_CkeckState.Rows[i].Cells["比對結果說明"].Style.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    dgv_CkeckState.Rows[i].Cells["比對結果說明"].Style.ForeColor = System.Drawing.Color.Black;
                }
                // Row and header heights for Mono: wrapped text plus the cell padding and Mono's text inset.
                int height = 0;
                // The row takes the tallest wrapped text among its cells, measured at the column
                // width minus 4; for example, a tallest cell of 40 px gives a row height of 40 +
                // 28 = 68.
                foreach (DataGridViewCell cell in dgv_CkeckState.Rows[i].Cells)
                    height = Math.Max(height, TextRenderer.MeasureText(cell.FormattedValue as string, cell.InheritedStyle.Font, new Size(cell.OwningColumn.Width - 4, 0), TextFormatFlags.WordBreak).Height);
                dgv_CkeckState.Rows[i].Height = height + 28;
            }
            dgv_CkeckState.ColumnHeadersHeight = 30;
            this.Refresh();
        }
        /// <summary>
        /// Copies the three stored results into table rows 0–2 and redraws; it runs after each
        /// check so the grid shows progress, and rows whose check has not yet run show whatever the
        /// fresh result object holds.
        /// </summary>
        private void SET_DGV()
        {
            this.dgv_DataTable.Rows[0]["結果"] = choosePicture(validWIPOResultData.DataRow1.ValidResult);
            this.dgv_DataTable.Rows[0]["比對結果說明"] = validWIPOResultData.DataRow1.ValidResultContent;
            this.dgv_DataTable.Rows[1]["結果"] = choosePicture(validWIPOResultData.DataRow2.ValidResult);
            this.dgv_DataTable.Rows[1]["比對結果說明"] = validWIPOResultData.DataRow2.ValidResultContent;
            this.dgv_DataTable.Rows[2]["結果"] = choosePicture(validWIPOResultData.DataRow3.ValidResult);
            this.dgv_DataTable.Rows[2]["比對結果說明"] = validWIPOResultData.DataRow3.ValidResultContent;
            ReLoad_DGV();
        }
        /// <summary>
        /// 選圖
        /// </summary>
        /// <param name="ValidResult"></param>
        /// <returns></returns>
        private Image choosePicture(string ValidResult)
        {
            Image image = null;
            switch (ValidResult)
            {
                case "╳":
                    image = Properties.Resources.cross;
                    break;
                case "○":
                    image = Properties.Resources.yes;
                    break;
                case "▲":
                    image = Properties.Resources.warning;
                    break;
                default:
                    image = Properties.Resources.white;
                    break;
            }
            return image;
        }
        #endregion
        #region 開始比對
        /// <summary>
        /// The message "NewNewErrorWin" marks an error whose message box was already shown, so only
        /// other exceptions are shown here, with their full stack trace; the finally block deletes
        /// the temp directory and sets the status to finished even after a failure.
        /// </summary>
        private void btn_StartCheck_Click(object sender, EventArgs e)
        {
            try
            {
                setSequence();
                checkFileExists();
                WIPO_Sequence_StartCheck();
            }
            catch (System.Exception ex)
            {
                if (ex.Message != "NewNewErrorWin")
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            finally
            {
                //刪除執行時產生的DTD
                if (Directory.Exists(_tempDTDPath))
                {
                    Directory.Delete(_tempDTDPath, true);//刪除臨時目錄
                }
                this.lb_CheckState.Text = "比對完成";
            }
        }
        private void setSequence()
        {
            // Shows the status label and repaints at once, because the checks that follow run on
            // the UI thread and no repaint would happen until they end.
            this.lb_CheckState.Visible = true;
            this.lb_StateTitle.Visible = true;
            this.lb_CheckState.Text = "正在比對檢查中...";
            this.Refresh();

            _TW_SequenceFilePath = tb_TW_Sequence.Text;
            _EN_SequenceFilePath = tb_EN_Sequence.Text;
            // A new result object, so all three rows are refilled from blank state on each run.
            validWIPOResultData = new ValidWIPOResultData();
            if (tb_TW_Sequence.Text != "")
            {
                _TW_SequenceFile = tb_TW_Sequence.Text.Substring(tb_TW_Sequence.Text.LastIndexOf("\\") + 1);
            }
            if (tb_EN_Sequence.Text != "")
            {
                _EN_SequenceFile = tb_EN_Sequence.Text.Substring(tb_EN_Sequence.Text.LastIndexOf("\\") + 1);
            }
            // The random name is used as a folder name with its dot removed, and a new one is made
            // on each run, so files from different runs never collide.
            _tempDTDPath =  Path.Combine(Path.GetTempPath(), Path.GetRandomFileName().Replace(".", ""));
            // The DTD subfolder matches the relative system identifier
            // "DTD\\ST26SequenceListing.dtd" that ValidWipoXml writes into each DOCTYPE, which
            // resolves against the rewritten XML's location inside this folder.
            Directory.CreateDirectory(_tempDTDPath + "\\DTD");
            File.Copy(_originDTDPath, Path.Combine(_tempDTDPath, "DTD\\ST26SequenceListing.dtd"), true);//移動DTD
            _tempDTDPath_ST26 = Path.Combine(_tempDTDPath, "DTD\\ST26SequenceListing.dtd");
        }       
        /// <summary>
        /// Either side may be empty, but a non-empty path must exist, and at least one path is
        /// required; each failure shows its own message and then throws the marker exception so
        /// btn_StartCheck_Click stays silent.
        /// </summary>
        private void checkFileExists()
        {
            if (!_TW_SequenceFilePath.Equals("") && !System.IO.File.Exists(_TW_SequenceFilePath))
            {
                MessageBox.Show("中文本序列表檔案不存在!!\n請確認後再進行比對檢查!","錯誤");
                throw new System.Exception("NewNewErrorWin");
            }
            if (!_EN_SequenceFilePath.Equals("") && !System.IO.File.Exists(_EN_SequenceFilePath))
            {
                MessageBox.Show("外文本序列表檔案不存在!!\n請確認後再進行比對檢查!","錯誤");
                throw new System.Exception("NewNewErrorWin");
            }
            if (_TW_SequenceFilePath.Equals("") && _EN_SequenceFilePath.Equals(""))
            {
                MessageBox.Show("請至少選擇一種序列表後再進行比對檢查!!","錯誤");
                throw new System.Exception("NewNewErrorWin");
            }
        }
        #endregion
        /// <summary>
        /// 開始比對-順序
        /// 1.WIPO版本確認
        /// 2.檢查XML所有節點有無填翻譯
        /// 3.檢查XML內序列號的文字是否完全一致
        /// </summary>
        private void WIPO_Sequence_StartCheck()
        {
            try
            {
               
                string temp_TW_WIPOPath = "";//TW給ValidSequenceIdNumber用
                string temp_EN_WIPOPath = "";//EN給ValidSequenceIdNumber用
                // ValidWipo fills these with the rewritten temp paths; a side left empty skips
                // check 2 (Chinese side) or check 3 (either side).
                ValidWipo(ref temp_TW_WIPOPath, ref temp_EN_WIPOPath);
                SET_DGV();
                Translation_Check(temp_TW_WIPOPath);
                SET_DGV();
                ValidSequenceIdNumber(temp_TW_WIPOPath, temp_EN_WIPOPath);
                SET_DGV();
            }
            catch (Exception ex)
            {
                // Exceptions are written to a file named by the current second, then passed on to
                // btn_StartCheck_Click's message box. A second failure in the same second
                // overwrites the file.
                File.WriteAllText(Path.Combine(Application.StartupPath, "error_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt"), ex.Message);
                SET_DGV();
                throw;
            }
        }
        #region 1.WIPO版本確認
        /// <summary>
        /// Each side runs in its own try block, so a failure on one side still lets the other be
        /// checked, and both failures end up named in one message.
        /// </summary>
        private void ValidWipo(ref string temp_TW_WIPOPath, ref string temp_EN_WIPOPath)
        {
            string _ErrorMessage = "";
            try
            {
                // Only paths containing ".xml", in any case, are checked. Any other path leaves the
                // temp path empty, which later steps treat as not supplied.
                if (_TW_SequenceFilePath.ToLower().Contains(".xml"))
                {
                    // The temp path is assigned before DTD validation, so a file that fails
                    // ReaderDTD is still passed on to checks 2 and 3.
                    temp_TW_WIPOPath = ValidWipoXml("中文本");
                    string[] tempTW_WIPOPathArrary = temp_TW_WIPOPath.Split('\\');//中文本名稱
                    string temp_TW_WIPOPath_Name = tempTW_WIPOPathArrary[tempTW_WIPOPathArrary.Length - 1].ToString();
                    ReaderDTD(temp_TW_WIPOPath, _tempDTDPath);
                }
            }
            catch (Exception)
            {
                _ErrorMessage += "中文本、";
            }
            try
            {
                if (_EN_SequenceFilePath.ToLower().Contains(".xml"))
                {
                    temp_EN_WIPOPath = ValidWipoXml("外文本");
                    string[] tempEN_WIPOPathArrary = temp_EN_WIPOPath.Split('\\');//外文本名稱
                    string temp_EN_WIPOPath_Name = tempEN_WIPOPathArrary[tempEN_WIPOPathArrary.Length - 1].ToString();
                    ReaderDTD(temp_EN_WIPOPath, _tempDTDPath);
                }
            }
            catch (Exception)
            {
                _ErrorMessage += "外文本";
            }
            // Trimming leaves "中文本" when only the Chinese side fails and "中文本、外文本" when both fail,
            // before the text is placed into the row 1 message.
            _ErrorMessage = _ErrorMessage.TrimEnd('、');
            _ErrorMessage = _ErrorMessage.TrimEnd();
            if (!_ErrorMessage.Equals(""))
            {
                _ErrorMessage = string.Format("檢查{0}序列表XML發生錯誤，請確認序列表結構完整。", _ErrorMessage);
                this.validWIPOResultData.DataRow1.ValidResult = "╳";
                this.validWIPOResultData.DataRow1.ValidResultContent = _ErrorMessage;
            }
            else
            {
                this.validWIPOResultData.DataRow1.ValidResult = "○";
                this.validWIPOResultData.DataRow1.ValidResultContent = "確認符合!!";
            }
        }
        /// <summary>
        /// Reads the whole file and parses it only to get the DOCTYPE text; a parse error, or a
        /// file with no DOCTYPE (DocumentType is null), is rethrown as the parse-error message for
        /// that side.
        /// </summary>
        private string ValidWipoXml(string SEQName)
        {
            string xmlPath = "";
            string DTD_class = "";
            string xmlEncode = "";
            if (SEQName.Equals("中文本")) xmlEncode = System.IO.File.ReadAllText(_TW_SequenceFilePath);
            else xmlEncode = System.IO.File.ReadAllText(_EN_SequenceFilePath);
            XmlDocument myXmlDom = new XmlDocument();
            try
            {
                myXmlDom.LoadXml(xmlEncode);
                DTD_class = myXmlDom.DocumentType.OuterXml;  //抓出文件型態宣告
            }
            catch (Exception)
            {
                throw new Exception(string.Format("解析{0}序列表XML發生錯誤，請確認序列表結構完整。", SEQName));
            }
            // Only a DOCTYPE that mentions ".dtd" is accepted; it is replaced with a fixed
            // declaration whose system identifier is the relative DTD path inside the temp
            // directory.
            if (DTD_class.IndexOf(".dtd") > -1)
            {
                string text = "<!DOCTYPE ST26SequenceListing PUBLIC \"-//WIPO//DTD Sequence Listing 1.2//EN\" \"DTD\\ST26SequenceListing.dtd\">";
                // "[]" is stripped before the declaration text is used as the search string; if
                // that text still differs from the text in the file, Replace changes nothing and
                // the original DOCTYPE is kept.
                DTD_class = DTD_class.Replace("[]", "");
                xmlEncode = xmlEncode.Replace(DTD_class, text);
                if (SEQName.Equals("中文本")) xmlPath = _tempDTDPath+"\\TW_WIPOXml.xml";
                else xmlPath = _tempDTDPath + "\\EN_WIPOXml.xml";
                // The temp directory is new for each run, so appending writes a fresh file holding
                // only the rewritten XML.
                System.IO.File.AppendAllText(xmlPath, xmlEncode);
            }
            else
            {
                throw new Exception(string.Format("檢查{0}序列表XML發生錯誤，請確認序列表結構完整。", SEQName));
            }
            return xmlPath;
        }
        /// <summary>
        /// 解析DTD
        /// </summary>
        /// <param name="WIPO_XMLPath"></param>
        /// <param name="temp_Path"></param>
        private void ReaderDTD(string WIPO_XMLPath, string temp_Path)
        {
            // Parsing the DTD and validating against it makes any structural mismatch with the
            // ST.26 DTD throw while the file is being read.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            // The resolver is rooted at the run's temp directory, where the DTD copy lives; any
            // entity the document points to outside that directory makes it throw an XmlException.
            XmlUrlResolver myResolver = new LocalDtdResolver(temp_Path);
            myResolver.Credentials = System.Net.CredentialCache.DefaultCredentials;
            settings.XmlResolver = myResolver;//解析DTD
            settings.ValidationType = ValidationType.DTD;//指定XML的格式為DTD
            XmlReader reader = XmlReader.Create(WIPO_XMLPath, settings);//新增讀取物件
            try
            {
                // Reading to the end makes the DTD validation run over the whole document. Errors
                // raised while reading are shown in a message box and then passed on to
                // ValidWipo's catch.
                while (reader.Read())
                { 
                    //do nothing Catch any error while loading
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                reader.Close();
                MessageBox.Show(ex.Message);
                throw;
            }
        }
        /// <summary>
        /// 只允許讀取暫存目錄內的檔案
        /// </summary>
        private class LocalDtdResolver : XmlUrlResolver
        {
            /// <summary>
            /// Holds the full root path with exactly one trailing separator, so "…\\abc\\" is not a
            /// prefix of a sibling such as "…\\abcd\\x"; an empty root becomes "", which every path
            /// starts with.
            /// </summary>
            private readonly string _rootPath;
            public LocalDtdResolver(string rootPath)
            {
                _rootPath = string.IsNullOrEmpty(rootPath) ? "" : Path.GetFullPath(rootPath).TrimEnd('\\') + Path.DirectorySeparatorChar;
            }
            /// <summary>
            /// Rejects a null URI, any URI that is not a file, and any file whose full path is not
            /// under the root (compared case-insensitively), and only then defers to the normal
            /// file loading.
            /// </summary>
            public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
            {
                if (absoluteUri == null || !absoluteUri.IsFile || !Path.GetFullPath(absoluteUri.LocalPath).StartsWith(_rootPath, StringComparison.OrdinalIgnoreCase))
                {
                    throw new XmlException("不允許讀取暫存目錄以外的檔案");
                }
                return base.GetEntity(absoluteUri, role, ofObjectToReturn);
            }
        }
        #endregion
        #region 2.檢查XML所有節點有無填翻譯
        /// <summary>
        /// 進行「x」Node的檔案比對
        /// </summary>
        /// <param name="temp_TW_WIPOPath"></param>
        private void Translation_Check(string temp_TW_WIPOPath)
        {
            if (temp_TW_WIPOPath.Equals(""))
            {
                this.validWIPOResultData.DataRow2.ValidResult = "▲";
                this.validWIPOResultData.DataRow2.ValidResultContent = "未附中文本序列表，無須檢核";
            }
            else
            {
                //--------------↓初始化↓--------------
                XmlDocument myXML_TW = new XmlDocument();
                myXML_TW.Load(temp_TW_WIPOPath);
                string TranslationCheck_Message = "";//回傳訊息
                List<string> Nodes_ = new List<string> { "ApplicantName", "InventorName", "InventionTitle" };//需要比對的節點
                //--------------↓主程式↓--------------
                foreach (var item in Nodes_)
                {
                    string temp_TranslationCheck_Message = TranslationNode_Check(myXML_TW.SelectNodes("//" + item), item);
                    TranslationCheck_Message += temp_TranslationCheck_Message + "\n";
                }
                // Trimming drops the newlines left by checks that returned "", so an empty result
                // means every check passed; for example, if only InventorName fails, one line
                // remains.
                TranslationCheck_Message = TranslationCheck_Message.Trim();
                //--------------↓判斷結果↓--------------
                if (!TranslationCheck_Message.Equals(""))
                {
                    this.validWIPOResultData.DataRow2.ValidResult = "╳";
                    this.validWIPOResultData.DataRow2.ValidResultContent = TranslationCheck_Message;
                }
                else
                {
                    this.validWIPOResultData.DataRow2.ValidResult = "○";
                    this.validWIPOResultData.DataRow2.ValidResultContent = "確認符合!!";
                }
            }
        }
        /// <summary>
        /// 各Node進行檔案比對
        /// </summary>
        /// <param name="CheckNodes"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private string TranslationNode_Check(System.Xml.XmlNodeList CheckNodes, string type)
        {
            //--------------↓初始化↓--------------
            string Title = "";
            switch (type)
            {
                case "ApplicantName":
                    Title = "申請人";
                    break;
                case "InventorName":
                    Title = "發明人";
                    break;
                case "InventionTitle":
                    Title = "發明名稱";
                    break;
                default:
                    break;
            }
            string ReturnMessage = string.Format("中文本序列表XML之「{0}」尚未翻譯!!", Title);
            // Holds CheckChar's result, which is true when the text has no character in the
            // checked range, and that case returns the not-translated message.
            bool ISChinese = true;
            //--------------↓主程式↓--------------
            if (CheckNodes.Count == 1)//只有一個Node
            {
                ISChinese = CheckChar(CheckNodes[0].InnerText);
            }
            else//複數Node
            {
                int Index = get_languageCode_typeIdex(CheckNodes);
                if (Index == -1)//沒有zh和en字眼
                {
                    return "";
                }
                ISChinese = CheckChar(CheckNodes[Index].InnerText);
            }
            //--------------↓判斷結果↓--------------
            if (ISChinese)
            {
                return ReturnMessage;
            }else
            return "";
        }
        /// <summary>
        /// 找出zh或en字眼的node index
        /// </summary>
        /// <param name="CheckNodes"></param>
        /// <returns></returns>
        private int get_languageCode_typeIdex(System.Xml.XmlNodeList CheckNodes)
        {
            //--------------↓初始化↓--------------
            string languageCode_type = "";
            int index = 0;
            //--------------↓主程式↓--------------
            foreach (System.Xml.XmlNode CheckNode in CheckNodes)//先找zh
            {
                if (CheckNode.Attributes["languageCode"].Value.ToLower() == "zh")
                {
                    languageCode_type = "zh";
                    break;
                }
                index++;
            }
            if (languageCode_type.Equals(""))//沒有就找en
            {
                // Resets the index, because after an unsuccessful first pass it equals the element
                // count.
                index = 0;
                foreach (System.Xml.XmlNode CheckNode in CheckNodes)
                {
                    if (CheckNode.Attributes["languageCode"].Value.ToLower() == "en")
                    {
                        languageCode_type = "en";
                        break;
                    }
                    index++;
                }
            }
            if (languageCode_type.Equals(""))//沒有zh和en字眼，填-1
            {
                index = -1;
            }
            return index;
        }

        /// <summary>
        /// 中文偵測
        /// </summary>
        /// <param name="InnerText"></param>
        /// <returns></returns>
        private bool CheckChar(string InnerText)//中文偵測
        {
            InnerText = InnerText.Replace(" ", "").Replace("\u3000", "");
            bool flag = true;
            foreach (char item in InnerText)
            {
                int head = 0;
                int end = Convert.ToInt32("9fff", 16);
                int start = Convert.ToInt32("4e00", 16);
                head = Convert.ToInt32(item);
                if (head >= start && head <= end)
                {
                    flag = false;
                    break;
                }
            }
            return flag;
        }
        #endregion
        #region 3.檢查XML內序列號的文字是否完全一致
        /// <summary>
        /// 檢查XML內序列號的文字是否完全一致-(Nodes = "//SequenceData//INSDSeq_sequence")
        /// </summary>
        private void ValidSequenceIdNumber(string temp_TW_WIPOPath, string temp_EN_WIPOPath)
        {
            if (temp_TW_WIPOPath.Equals("")||temp_EN_WIPOPath.Equals(""))
            {
                this.validWIPOResultData.DataRow3.ValidResult = "▲";
                this.validWIPOResultData.DataRow3.ValidResultContent = "僅附一種序列表，無須檢核";
                // The export button is shown only when check 3 produced a list of mismatching
                // positions.
                btn_ExportSeqNum.Visible = false;
            }
            else
            {
                //--------------↓初始化↓--------------
                XmlDocument myXML_TW = new XmlDocument();
                XmlDocument myXML_EN = new XmlDocument();               
                myXML_TW.Load(temp_TW_WIPOPath);
                myXML_EN.Load(temp_EN_WIPOPath);
                string[] myXML_TW_Nodes = XmlNodeText2stringArray(myXML_TW.SelectNodes("//SequenceData//INSDSeq_sequence"));
                string[] myXML_EN_Nodes = XmlNodeText2stringArray(myXML_EN.SelectNodes("//SequenceData//INSDSeq_sequence"));
                List<string> ErrorNumbers = new List<string>();
                string TempMessage = "";
                //--------------↓主程式↙--------------
                if (myXML_TW_Nodes.Length != myXML_EN_Nodes.Length)
                {
                    TempMessage = "比對失敗。\n比對序列號異常：\n序列號總數比對不符!!";
                    this.validWIPOResultData.DataRow3.ValidResult = "╳";
                    this.validWIPOResultData.DataRow3.ValidResultContent = TempMessage;
                    btn_ExportSeqNum.Visible = false;
                    return;
                }
                int Index = 0;
                foreach (var TW_seqNumber in myXML_TW_Nodes)
                {
                    if (TW_seqNumber != myXML_EN_Nodes[Index])
                    {
                        ErrorNumbers.Add((Index + 1).ToString());
                    }
                    Index++;
                }
                //--------------↓結果檢測↙--------------
                if (ErrorNumbers.Count > 0)
                {
                    // Joined before CombineNumberMessag runs, because that method cuts the list it
                    // is given down to ten entries.
                    _ErrorNumbers = string.Join(",", ErrorNumbers);
                    TempMessage = "比對失敗。\n比對失敗序列號：\n" + CombineNumberMessag(ErrorNumbers);
                    this.validWIPOResultData.DataRow3.ValidResult = "╳";
                    this.validWIPOResultData.DataRow3.ValidResultContent = TempMessage;
                    btn_ExportSeqNum.Visible = true;
                }
                else
                {
                    this.validWIPOResultData.DataRow3.ValidResult = "○";
                    this.validWIPOResultData.DataRow3.ValidResultContent = "確認符合!!";
                    btn_ExportSeqNum.Visible = false;
                }
            }
        }
        /// <summary>
        /// Copies each selected node's InnerText in document order, so the two arrays line up by
        /// position for the comparison.
        /// </summary>
        private string[] XmlNodeText2stringArray(System.Xml.XmlNodeList xmlNodeList)
        {
            string[] TempToArrary = new string[xmlNodeList.Count];
            int Index = 0;
            foreach (System.Xml.XmlNode xmlNode in xmlNodeList)
            {
                TempToArrary[Index] = xmlNode.InnerText;
                Index++;
            }
            return TempToArrary;
        }
        /// <summary>
        /// Up to ten positions are returned in full; with more, the caller's list is cut to its
        /// first ten and a pointer to the export button is appended. For example, 12 positions show
        /// 1–10 plus that note.
        /// </summary>
        private string CombineNumberMessag(List<string> ErrorNumbers)
        {
            string SetMessage = "";
            if (ErrorNumbers.Count < 11) return string.Join(",", ErrorNumbers);
            ErrorNumbers.RemoveRange(10, ErrorNumbers.Count - 10);
            SetMessage = string.Join(",", ErrorNumbers) + "...(詳細完整請參考\"匯出序列號超出比對結果\")";
            return SetMessage;
        }
        #endregion
        /// <summary>
        /// 匯出序列號超出比對結果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ExportSeqNum_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgv_CkeckState.Rows[2].Cells["比對結果說明"].Value.ToString() != "")
                {
                    string SavePath = string.Empty;
                    //--------------↓存檔區↓--------------                    
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Filter = "*.txt | *.txt";
                    sfd.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    // The timestamp goes down to the second, so each export suggests a new file
                    // name.
                    sfd.FileName = "序列號超出比對結果_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
                    if (sfd.ShowDialog() == DialogResult.OK) SavePath = sfd.FileName;
                    else return;
                    //--------------↑存檔區↑--------------
                    System.IO.File.WriteAllText(SavePath, "比對失敗。\n比對失敗序列號：\n" + _ErrorNumbers);
                    System.Diagnostics.Process.Start("xdg-open", "\"" + SavePath + "\"");
                }
            }
            catch (Exception ex)
            {
                // A failure while saving or opening the file is written to a timestamped error
                // file in the startup folder, and then a generic save-error message is shown.
                System.IO.File.WriteAllText(Path.Combine(Application.StartupPath, "error_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt"), ex.Message);
                MessageBox.Show("存檔發生錯誤，請確認檔案名稱正確後再嘗試");
            }
        }
    }
}
