/*
 * A user control for assembling patent drawing images: the user picks JPG or TIF files whose names
 * carry a label in square brackets, the names and image properties are checked, accepted files are
 * listed as radio buttons with a preview, and the list can be reordered and exported. A batch
 * passes through checkFileNameValid, which stages label-to-path pairs in tempdic, then through
 * ProSpecificationDrawings; only then is it copied into fildic and fileList. AddImges rebuilds the
 * radio buttons from fileList, and ShowIndex moves `current` and refreshes the preview, labels and
 * buttons, so both must run again after every change to the list. Export writes an HTML page with
 * copied images and, for PDF, converts that page afterwards. Each export runs on a background
 * delegate; WorkCallBack ends it and UpdateUI closes the waiting form on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using log4net;
using DalvaTec.Util;

namespace DrawingsEditor
{
    public partial class FmDrawingsEditor : UserControl
    {
        /// <summary>
        /// Bracket label to file name for every file accepted into the list, used to reject a new
        /// file whose label is already taken.
        /// </summary>
        private Dictionary<string, string> fildic = new Dictionary<string, string>();
        /// <summary>
        /// Staging map of bracket label to full path for the batch being checked; it is emptied
        /// whenever that batch is rejected, so nothing partial is added.
        /// </summary>
        private Dictionary<string, string> tempdic = new Dictionary<string, string>();
        /// <summary>
        /// The display and export order of the accepted files; the reorder buttons rearrange this
        /// list.
        /// </summary>
        private List<FileInfo> fileList = new List<FileInfo>();
        /// <summary>
        /// Index into fileList of the file shown in the preview, or -1 when nothing has been shown;
        /// ShowIndex adds an offset to it rather than setting it.
        /// </summary>
        private int current = -1;
        /// <summary>
        /// An empty pdfFullName marks a plain HTML export, which is how ExpHtml decides whether to
        /// show its own result message.
        /// </summary>
        private string htmlFullName = "";
        private string pdfFullName = "";
        /// <summary>
        /// Copy of fileList.Count taken after each change; ShowIndex tests this value, not the list
        /// itself.
        /// </summary>
        private int count;

        /// <summary>
        /// Holds whichever export method is started through BeginInvoke, so WorkCallBack can
        /// recover it from the async result.
        /// </summary>
        private WorkDelegate workDelegate;
        private delegate void WorkDelegate();
        private UpdateUIDelegate updateUIDelegate;
        private delegate void UpdateUIDelegate();
        private AsyncCallback workCallback;
        /// <summary>
        /// log4net logger named "AppLogger", used for export timing and failures.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");
        public FmDrawingsEditor()
        {
            InitializeComponent();
        }

        private void FmDrawingsEditor_Load(object sender, EventArgs e)
        {
            // Clears the placeholder label texts set in the designer and keeps navigation and
            // export disabled until files are loaded.
            lbConvertName.Text = "";
            lbCurrentFileName.Text = "";
            btnNext.Enabled = false;
            btnPrevious.Enabled = false;
            btnExpHtml.Enabled = false;
            btnExpPdf.Enabled = false;
        }

        private void btnSelImgs_Click(object sender, EventArgs e)
        {
            // Replaces the whole selection, so all state is cleared first; with fildic empty,
            // checkFileNameValid only compares labels within this batch.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                panel4ImageList.Controls.Clear();
                fileList.Clear();
                tempdic.Clear();
                fildic.Clear();
                // The image check only runs when every name is valid, because || stops at the
                // first false.
                if (!checkFileNameValid(openFileDialog1.FileNames) || !ProSpecificationDrawings(tempdic))
                {
                    //圖式不符合規範，不顯示圖式
                    current = -1;
                    // On rejection the control is left with no files and no preview.
                    count = 0;
                    fildic.Clear();
                    fileList.Clear();
                    btnNext.Enabled = fileList.Count > 0;
                    btnPrevious.Enabled = fileList.Count > 0;
                    pictureBox1.Image = null;
                    lbCurrentFileName.Text = "";
                    return;
                }
                foreach (string key in tempdic.Keys)
                {
                    FileInfo inFo = new FileInfo(tempdic[key]);
                    fildic.Add(key, inFo.Name);//存檔名-->key,name
                    fileList.Add(inFo);
                }
                // Resetting to -1 and then calling ShowIndex(1) lands on index 0, the first file.
                current = -1;
                count = fileList.Count;
                AddImges();
                ShowIndex(1);
            }

        }

        /// <summary>檢查檔名是否正確 </summary>
        private bool checkFileNameValid(String[] inFileList)
        {
            // Returns true only when every name matches the bracket pattern and no label repeats;
            // on success tempdic holds label to full path for each file, on a naming error it is
            // empty.
            bool valid = true;
            try
            {
                tempdic.Clear();
                string MsgErro = "";
                foreach (string file in inFileList)
                {
                    // Needs a '[' and a later ']', then text, any one character and jpg or tif at
                    // the end, ignoring case; the dot before the extension is unescaped, so it
                    // matches any character.
                    Regex reg = new Regex(@"\[.*\].*.(jpg|tif)$", RegexOptions.IgnoreCase);
                    FileInfo FInfo = new FileInfo(file);
                    string FileName = FInfo.Name;
                    if (!reg.IsMatch(FileName))
                    {
                        valid = false;
                        if (MsgErro == "")
                        {
                            // The rule text is added once, before the first bad name; each bad
                            // name then follows on its own line.
                            MsgErro += "檔案命名規則錯誤！\r\n\r\n";
                            MsgErro += "圖檔命名規則：\r\n";
                            MsgErro += "請用括號[ ]標示圖號，\r\n";
                            MsgErro += "例：TW-0001[圖1-1].jpg 或 TW-0001[立體圖]_v5.tif \r\n 或 [第2圖]TW-0001.jpg 或 TW-0001[放大圖]ABC.tif。";
                        }
                        MsgErro += "\r\n" + FileName;
                    }
                    else
                    {
                        // The label is the text between the first '[' and the first ']' of the
                        // match; e.g. "TW-0001[圖1-1].jpg" matches "[圖1-1].jpg" and yields "圖1-1",
                        // and "[第2圖]TW-0001.jpg" yields "第2圖".
                        string key = reg.Match(FileName).Value;
                        key = key.Substring(key.IndexOf("[") + 1, key.IndexOf("]") - key.IndexOf("[") - 1);
                        // A label clashes either with a file already in the list (fildic holds its
                        // name) or with an earlier file of the same batch (tempdic holds its
                        // path).
                        if (fildic.ContainsKey(key))
                        {
                            valid = false;
                            MsgErro += String.Format("\r\n[{0}]與[{1}]命名規格衝突。", fildic[key], FileName);
                        }
                        else if (tempdic.ContainsKey(key))
                        {
                            valid = false;
                            MsgErro += String.Format("\r\n[{0}]與[{1}]命名規格衝突。", tempdic[key], FileName);
                        }
                        else
                        {
                            tempdic.Add(key, FInfo.FullName);
                        }
                    }
                }
                if (!valid)
                {//any error?
                    // Any error drops the whole batch, so none of the selected files are added.
                    tempdic.Clear();
                    System.Windows.Forms.MessageBox.Show(MsgErro, "檔案命名規則錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading names also makes the batch invalid.
                valid = false;
                System.Windows.Forms.MessageBox.Show(ex.Message, "檔案命名規則錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return valid;
        }//chkFileNameValid()


        /// <summary>圖式檢核。</summary>
        public bool ProSpecificationDrawings(List<FileInfo> inList)
        {
            // Wraps the list in a dictionary keyed "0", "1", … only because the other overload
            // reads just the values.
            bool valid = true;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            int i = 0;
            foreach (FileInfo inFile in inList)
            {
                dic.Add((i++).ToString(), inFile.FullName);
            }

            valid = ProSpecificationDrawings(dic);

            return valid;
        }//ProSpecificationDrawings()

        /// <summary>圖式檢核。</summary>
        public bool ProSpecificationDrawings(Dictionary<string, string> inDic)
        {
            // Returns false when any image fails a check and shows every failing file in one modal
            // report; the dictionary values are the full paths that are checked.
            bool valid = true;
            StringBuilder strData = new StringBuilder();
            foreach (string key in inDic.Values)
            {
                FileInfo inFile = new FileInfo(key);
                string imgMsgData = inFile.Name;
                string imgMsgData_Normal = imgMsgData;
                string ImgfullName = inFile.FullName;

                // These endings are not checked at all; the comparison is case-sensitive.
                if (imgMsgData.EndsWith(".wmz") || imgMsgData.EndsWith(".emz") || imgMsgData.EndsWith(".gif") || imgMsgData.EndsWith(".png"))
                {
                    //skip
                }
                else
                {
                    Image image = null;
                    try
                    {
                        // The image is loaded to read its pixel format, resolution and real
                        // encoding, so a renamed file of another type is caught by content rather
                        // than extension.
                        image = Image.FromFile(ImgfullName);
                        // The pixel format is compared as a raw integer, against Format32bppRgb
                        // and the value 8207.
                        int iFormatPixel = (int)image.PixelFormat;

                        // 判斷格式是不是為RGB。
                        if (iFormatPixel == (int)PixelFormat.Format32bppRgb || iFormatPixel == 8207)
                        {
                            imgMsgData += "<br/>[非RGB格式] ";
                            valid = false;
                        }

                        // 判斷圖片格式
                        string strguid = image.RawFormat.Guid.ToString();
                        //dpi
                        if (image.HorizontalResolution < 300 || image.VerticalResolution < 300)
                        {
                            imgMsgData += "<br/>[長寬未達300dpi] ";
                            valid = false;
                        }
                        if (!strguid.Equals(System.Drawing.Imaging.ImageFormat.Jpeg.Guid.ToString()))
                        {
                            if (!strguid.Equals(System.Drawing.Imaging.ImageFormat.Tiff.Guid.ToString()))
                            {
                                imgMsgData += "<br/>[非JPG或TIF格式]";
                                valid = false;
                            }
                        }

                        // Messages are appended to the name, so a report row is written only when
                        // the text differs from the bare name, that is, when some check failed;
                        // other exception types are not caught here.
                        if (!imgMsgData_Normal.Equals(imgMsgData))
                        {
                            strData.AppendLine(getHtmlRowText(imgMsgData, ImgfullName));
                        }

                    }
                    catch (OutOfMemoryException)
                    {
                        // Image.FromFile throws this for a file that holds no image it can read.
                        strData.AppendLine(getHtmlRowText(imgMsgData + "<br/>[非JPG或TIF格式]", ImgfullName));
                        valid = false;
                    }
                    finally
                    {
                        // Disposing releases the file, which Image.FromFile keeps open while the
                        // image lives.
                        image?.Dispose();
                    }
                }
            }

            //格式錯誤，跳出視窗。
            if (!valid)
            {
                // The Msg resource is an HTML template whose "@row@" marker is replaced by the
                // collected table rows.
                string strpopup = DrawingsEditor.Properties.Resources.Msg;
                strpopup = strpopup.Replace("@row@", strData.ToString());
                FmDrawingsValid strform = new FmDrawingsValid(strpopup);
                strform.ShowDialog();
            }
            return valid;
        }//ProSpecificationDrawings()

        private string getHtmlRowText(string msg, string imgsrc)
        {
            // Builds one table row: the message cell, then a 200 by 200 thumbnail whose src and
            // alt are the file's full path.
            StringBuilder str = new StringBuilder();
            str.AppendLine("<tr><td>" + msg + " &nbsp;</td>");
            str.AppendLine(@"<td><img src=""" + imgsrc + @""" alt=""" + imgsrc + @""" width=""200px"" height=""200px"" />&nbsp;</td></tr>");
            return str.ToString();
        }

        private void pbAddImg_Click(object sender, EventArgs e)
        {
            // Unlike btnSelImgs_Click this appends, so labels are checked against the files
            // already listed as well as within the new batch.
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (!checkFileNameValid(openFileDialog1.FileNames)) return;
                if (!ProSpecificationDrawings(tempdic))
                {
                    //圖式不符合規範，不顯示圖式
                    tempdic.Clear();
                    return;
                }
                foreach (string key in tempdic.Keys)
                {
                    FileInfo inFo = new FileInfo(tempdic[key]);
                    // Cannot throw on a duplicate key, because checkFileNameValid already rejected
                    // labels found in fildic or earlier in the batch.
                    fildic.Add(key, inFo.Name);//存檔名-->key,name
                    fileList.Add(inFo);
                }
                // AddImges only appends buttons, so the old ones are removed first.
                panel4ImageList.Controls.Clear();
                count = fileList.Count;
                AddImges();//重新顯示檔名
                btnExpHtml.Enabled = count > 0;
                btnExpPdf.Enabled = count > 0;
                // If a file was already shown, offset 0 keeps the same index and refreshes it; if
                // `current` is still -1, offset 1 moves to the first file.
                ShowIndex(current >= 0 ? 0 : 1);
            }
        }

        private void AddImges()
        {
            // One radio button per file, stacked 25 pixels apart from y = 25; they share one
            // panel, so checking one unchecks the others.
            int top = 25;
            int left = 5;
            foreach (FileInfo file in fileList)
            {
                string name = file.Name;
                RadioButton rb = new RadioButton();
                // The "rb" prefix plus file name is what ShowIndex searches for to check the
                // button of the shown file.
                rb.Name = "rb" + name;
                rb.Text = name;
                rb.Top = top;
                rb.Left = left;
                rb.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
                rb.Width = 135;
                top += 25;
                rb.Click += new EventHandler(rb_Click);
                panel4ImageList.Controls.Add(rb);
            }
        }

        private void pbDelImg_Click(object sender, EventArgs e)
        {
            // The file to delete is the one whose radio button is checked, found by its text;
            // nothing happens when no button is checked.
            string selectedImg = getSelectedImg();
            if (!string.IsNullOrEmpty(selectedImg))
            {
                foreach (FileInfo file in fileList)
                {
                    if (file.Name == selectedImg)
                    {
                        Regex reg = new Regex(@"\[.*\].*.(jpg|tif)$", RegexOptions.IgnoreCase);
                        // The label is derived again from the name with the same pattern used on
                        // entry, so it matches the key stored in fildic.
                        string key = reg.Match(file.Name).Value;
                        key = key.Substring(key.IndexOf("[") + 1, key.IndexOf("]") - key.IndexOf("[") - 1);
                        fildic.Remove(key);
                        fileList.Remove(file);
                        // Leaving the loop right after Remove avoids continuing a foreach over a
                        // list that has just changed, which would throw.
                        break;
                    }
                }
                panel4ImageList.Controls.Clear();
                count = fileList.Count;
                AddImges();//重新顯示檔名
                // Steps back one place, floored at 0: deleting index 2 of 4 shows the file now at
                // index 1, and deleting index 0 shows the new first file; if the list becomes
                // empty, ShowIndex clears the preview.
                current = current > 0 ? current - 1 : 0;
                ShowIndex(0);
            }
        }

        private void rb_Click(object sender, EventArgs e)
        {
            // Finds the index of the file whose name equals the button text, makes it current, and
            // lets ShowIndex(0) refresh the labels and buttons, which loads the same image again.
            if (sender is RadioButton)
            {
                RadioButton rb = (RadioButton)sender;
                int i = 0;
                foreach (FileInfo file in fileList)
                {
                    if (file.Name == rb.Text)
                    {
                        DrawToScale(file);
                        current = i;
                        ShowIndex(0);
                        break;
                    }
                    i++;
                }
            }
        }

        private void DrawToScale(FileInfo file)
        {
            // The picture box is in Zoom mode, so the whole image is scaled to fit; the previous
            // image is disposed first so its file is released.
            Image roughImage = Image.FromFile(file.FullName);
            pictureBox1.Image?.Dispose();
            pictureBox1.Image = roughImage;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // Offsets -1 and 1 step through the list; ShowIndex disables these buttons at the
            // ends, which keeps `current` in range.
            ShowIndex(-1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            ShowIndex(1);
        }

        /// <summary>移至最上方。</summary>
        private void pictureBoxToTop_Click(object sender, EventArgs e)
        {
            // Moves the shown file to the start of the list.
            MoveFileListCurrentItem(0);
        }

        /// <summary>往上移一格。</summary>
        private void pictureBoxUpward_Click(object sender, EventArgs e)
        {
            // The shown file swaps places with the one above it; at the top a message is shown and
            // nothing moves.
            int i_index = current - 1;
            if (i_index < 0)
            {
                MessageBox.Show("已移至最上端");
                return;
            }
            MoveFileListCurrentItem(i_index);
        }

        /// <summary>往下移一格。</summary>
        private void pictureBoxDownward_Click(object sender, EventArgs e)
        {
            // Same as moving up, bounded by the last index instead of zero.
            int i_index = current + 1;
            if (i_index >= fileList.Count)
            {
                MessageBox.Show("已移至最下端");
                return;
            }
            MoveFileListCurrentItem(i_index);
        }

        /// <summary>移至最下方。</summary>
        private void pictureBoxToBottom_Click(object sender, EventArgs e)
        {
            // On an empty list this passes -1, but MoveFileListCurrentItem returns before using
            // it.
            MoveFileListCurrentItem(fileList.Count - 1);
        }

        private void ShowIndex(int i)
        {
            // `i` is an offset added to `current` (1 next, -1 previous, 0 refresh), not an
            // absolute index; with no files the preview, labels and export buttons are cleared.
            if (count <= 0)
            {
                btnExpHtml.Enabled = count > 0;
                btnExpPdf.Enabled = count > 0;
                pictureBox1.Image = null;
                lbCurrentFileName.Text = "";
                lbConvertName.Text = "";
                return;
            }
            else if (current >= count)
            {
                return;
            }
            Regex regEx = new Regex(@"\[.*\].*.(jpg|tif)$", RegexOptions.IgnoreCase);
            // There is no range check after this step; callers keep the result within 0..count-1
            // through the button states and their own index choices.
            current += i;
            DrawToScale(fileList[current]);
            lbCurrentFileName.Text = fileList[current].Name;
            string key = regEx.Match(fileList[current].Name).Value;
            key = key.Substring(key.IndexOf("[") + 1, key.IndexOf("]") - key.IndexOf("[") - 1);
            lbConvertName.Text = "轉檔後標籤：【" + key + "】";
            // E.g. with count 3 and current 1, both Next (2 > 1) and Previous (1 > 0) are enabled;
            // at current 2 only Previous is.
            btnNext.Enabled = count - 1 > current;
            btnPrevious.Enabled = current > 0;
            btnExpHtml.Enabled = count > 0;
            btnExpPdf.Enabled = count > 0;
            // Takes the first match, so the buttons must already have been rebuilt by AddImges for
            // the current fileList.
            object temp = panel4ImageList.Controls.Find("rb" + fileList[current].Name, true)[0];
            if (temp is RadioButton)
            {
                RadioButton rb = (RadioButton)temp;
                rb.Checked = true;
            }
        }

        private void WorkCallBack(IAsyncResult ar)
        {
            // Runs on a pool thread when the background export returns; EndInvoke completes the
            // call, after which UpdateUI closes the waiting form.
            WorkDelegate d = (WorkDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
            d.EndInvoke(ar);
            UpdateUI();
        }

        /// <summary>更新UI</summary>
        private void UpdateUI()
        {
            // Off the UI thread this re-invokes itself there through Invoke, skipped if the
            // control is disposed; on the UI thread it closes the waiting form.
            if (this.InvokeRequired)
            {
                //如果有來自主UI操作緒以外的UI更新，則進行更新UI的委派動作
                this.updateUIDelegate = new UpdateUIDelegate(UpdateUI);
                if (!(this.IsDisposed))
                {
                    this.Invoke(this.updateUIDelegate);
                }
                return;
            }

            DalvaTec.WaitingForm.CloseForm();
        }

        private void btnExpHtml_Click(object sender, EventArgs e)
        {
            //檢查圖片是否被刪除
            if (fileList.Count == 0) return;
            // The files are checked again because they may have been changed or deleted on disk
            // since they were selected.
            if (!ProSpecificationDrawings(fileList)) return;//重新檢查一次圖式規格，以同步圖片是否已有刪除
            saveFileDialog1.Filter = "Html Files (*.htm)|*.htm";
            if (DialogResult.OK == saveFileDialog1.ShowDialog())
            {
                try
                {
                    htmlFullName = saveFileDialog1.FileName;
                    // An empty PDF name tells ExpHtml that this is a plain HTML export, so it
                    // shows its own result message.
                    pdfFullName = "";
                    workDelegate = new WorkDelegate(ExpHtml);
                    workCallback = new AsyncCallback(WorkCallBack);
                    // ExpHtml runs on a background thread; the waiting form is shown afterwards
                    // and WorkCallBack closes it.
                    workDelegate.BeginInvoke(workCallback, null);
                    DalvaTec.WaitingForm.ShowForm("執行中......");
                }
                catch (Exception ex)
                {
                    DalvaTec.WaitingForm.CloseForm();
                    MessageBox.Show(ex.Message, "ERROR");
                }
            }
        }

        private void ExpHtml()
        {

            Stopwatch sWatch = new Stopwatch();
            sWatch.Reset();
            sWatch.Start();
            _logger.Info(String.Format("------ 圖式製作開始匯出HTML ------ 檔名:{0}", saveFileDialog1.FileName));

            try
            {
                // Builds a title from the selected case type, then one centered page per image,
                // and copies each image into an "image" folder beside the HTML file that the img
                // tags point to.
                string type = getSelectedType() + "圖式";
                //轉檔(只有圖式)
                FileInfo htmlFile = new FileInfo(htmlFullName);
                string imgpath = htmlFile.DirectoryName + "/image";
                if (!Directory.Exists(imgpath)) Directory.CreateDirectory(imgpath);

                StringBuilder strData = new StringBuilder();
                strData.AppendLine("<p align=center style='text-align:center'>");
                strData.AppendLine("<font style=font-size:26.0pt face=\"新細明體\"  >【" + type + "】</font></p>");
                if (type.Equals("設計圖式") || type.Equals("衍生設計圖式"))
                {
                    strData.AppendLine("<p align=center ><font style=font-size:16.0pt face=\"新細明體\">(指定代表圖)</font></p>");
                }

                Regex regEx = new Regex(@"\[.*\].*.(jpg|tif)$", RegexOptions.IgnoreCase);
                int i = 0;
                foreach (FileInfo file in fileList)
                {
                    float orgWidth, height;

                    using (Image roughImage = Image.FromFile(file.FullName))
                    {
                        orgWidth = roughImage.Width;
                        height = roughImage.Height;
                        // The side that exceeds its limit more (height over 780 or width over 676)
                        // is shrunk by 0.1% per step, with the other side scaled alike, until it
                        // fits; e.g. 1000 wide by 1200 high ends near 650 by 780, while 600 by 700
                        // fits both limits and stays unchanged.
                        float size = (height - 780) >= (orgWidth - 676) ? height : orgWidth;//超出規格的大小
                        float scale = (height - 780) >= (orgWidth - 676) ? 780 : 676;//標準
                        while (size > scale)
                        {
                            size *= 0.999f;
                            orgWidth *= 0.999f;
                            height *= 0.999f;
                        }
                    }
                    string key = regEx.Match(file.Name).Value;
                    key = key.Substring(key.IndexOf("[") + 1, key.IndexOf("]") - key.IndexOf("[") - 1);
                    // A page break goes before every image but the first; `i` is only compared
                    // with zero, so the second increment below doesn't change the output.
                    if (i++ > 0)
                    {
                        strData.AppendLine("<br style=\"page-break-after:always;\" />");
                    }
                    strData.AppendLine("<p align=\"center\" lang=\"zh-TW\" style=\"margin-bottom: 0cm\">");
                    strData.AppendLine(@"<img src=""image/" + file.Name + @""" name=""【" + key + @"】"" alt=""【" + key + @"】""  width=""" + (int)orgWidth + @""" height=""" + (int)height + @""" />");
                    strData.AppendLine("</p>");
                    // With the box unchecked the label paragraph is still written, only hidden by
                    // display:none.
                    if (!cbShowName.Checked)
                        strData.AppendLine("<p align=center lang=\"zh-TW\" style=\"margin-bottom: 0cm;display:none;\">");
                    else
                        strData.AppendLine("<p align=center lang=\"zh-TW\" style=\"margin-bottom: 0cm\">");
                    strData.AppendLine("<font style=font-size:16.0pt face=\"新細明體\"  >【" + key + "】</font></p>");

                    // The copy is skipped when the source already is the target file in the image
                    // folder, and an existing copy is overwritten.
                    if (file.FullName != Path.GetFullPath(Path.Combine(imgpath, file.Name))) File.Copy(file.FullName, imgpath + @"\" + file.Name, true);
                    i++;
                }
                // The TEMP resource is the page template, and "##body##" marks where the generated
                // content goes.
                string htmltxt = DrawingsEditor.Properties.Resources.TEMP;
                htmltxt = htmltxt.Replace("##body##", strData.ToString());

                File.WriteAllText(htmlFullName, htmltxt, Encoding.UTF8);
                sWatch.Stop();
                _logger.Info(String.Format("------ 匯出HTML所花時間總共：{0}秒 檔名:{1}", sWatch.Elapsed.TotalSeconds.ToString(), saveFileDialog1.FileName));
                // In a PDF export the message is left to the PDF step.
                if (pdfFullName.Equals(""))
                {
                    MessageBox.Show("匯出成功!!!", "結果", MessageBoxButtons.OK);
                }
            }
            catch (Exception exp)
            {
                _logger.Error("------ 匯出HTML失敗!!" + "\n" + exp.Message + "\n" + exp.StackTrace);
                if (pdfFullName.Equals(""))
                {
                    MessageBox.Show("匯出失敗!!!", "結果", MessageBoxButtons.OK);
                }
            }

        }
        private void btnExpPdf_Click(object sender, EventArgs e)
        {
            //檢查圖片是否被刪除
            if (fileList.Count == 0) return;
            if (!ProSpecificationDrawings(fileList)) return;//重新檢查一次圖式規格，以同步圖片是否已有刪除
            saveFileDialog1.Filter = "PDF Files (*.pdf)|*.pdf";
            if (DialogResult.OK == saveFileDialog1.ShowDialog())
            {
                try
                {
                    pdfFullName = saveFileDialog1.FileName;

                    // A missing "big-case" setting is stored as "1"; only the value "2" selects
                    // ExpPdf_Big, and any other value selects ExpPdf.
                    if (Config.getConfigInfo("big-case").Equals(""))
                        Config.setConfigInfo("big-case", "1");

                    if (Config.getConfigInfo("big-case").Equals("2"))
                        workDelegate = new WorkDelegate(ExpPdf_Big);
                    else
                        workDelegate = new WorkDelegate(ExpPdf);

                    workCallback = new AsyncCallback(WorkCallBack);
                    workDelegate.BeginInvoke(workCallback, null);
                    DalvaTec.WaitingForm.ShowForm("執行中......");
                }
                catch (Exception ex)
                {
                    DalvaTec.WaitingForm.CloseForm();
                    MessageBox.Show(ex.Message, "ERROR");
                }
            }
        }
        private void ExpPdf()
        {
            try
            {
                Stopwatch sWatch = new Stopwatch();
                sWatch.Reset();
                sWatch.Start();

                _logger.Info(String.Format("====== 圖式製作開始匯出PDF ====== 檔名:{0}", saveFileDialog1.FileName));

                // The HTML goes beside the PDF under the same name, e.g. "out\case.pdf" becomes
                // "out\case.htm"; Replace changes every ".pdf" in the path.
                htmlFullName = pdfFullName.Replace(".pdf", ".htm");

                ExpHtml();
                // ExpHtml shows its failure message only for a plain HTML export, so the file's
                // existence is the only success signal available here.
                if (!File.Exists(htmlFullName))
                {
                    MessageBox.Show("匯出失敗!!!", "結果", MessageBoxButtons.OK);
                    return;
                }

                string seltype = getSelectedType();
                string transtype = "";
                // Maps the case type to the first argument for the converter; if none matches, an
                // empty type is passed.
                if (seltype == "發明") transtype = "A0101_I_DRAWINGS";
                else if (seltype == "新型") transtype = "A0101_U_DRAWINGS";
                else if (seltype == "設計") transtype = "A0101_D_DRAWINGS";
                else if (seltype == "衍生設計") transtype = "A0101_DD_DRAWINGS";


                ProcessStartInfo proInfo = new ProcessStartInfo();
                proInfo.Arguments = transtype + " \"" + htmlFullName + "\"";
                proInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                proInfo.FileName = Path.Combine(proInfo.WorkingDirectory, "Html2PdfCMD.exe");
                proInfo.RedirectStandardOutput = true;
                proInfo.CreateNoWindow = true;
                proInfo.UseShellExecute = false;
                proInfo.WindowStyle = ProcessWindowStyle.Hidden;
                Process tmp_Process = new Process();// 啟動指定的檔案
                tmp_Process.StartInfo = proInfo;
                tmp_Process.Start();
                // All output is read before WaitForExit, which keeps the child from blocking on a
                // full output buffer.
                string result = tmp_Process.StandardOutput.ReadToEnd();
                tmp_Process.WaitForExit();
                tmp_Process.Close();
                // The last output line holds the result as parts split on "|+"; e.g.
                // "converting\n0|+done\n" becomes ["0", "done"], but output of a single line
                // leaves resultary null and the method ends with no message.
                if (result.LastIndexOf("\n") == result.Length - 1)
                {
                    result = result.Substring(0, result.Length - 1);
                }
                string[] resultary = null;
                if (result.LastIndexOf("\n") > -1)
                {
                    result = result.Substring(result.LastIndexOf("\n") + 1);
                    if (result.IndexOf("|+") > -1)
                    {
                        string sp = "\\|\\+";
                        resultary = Regex.Split(result, sp, RegexOptions.IgnoreCase);
                    }
                }

                sWatch.Stop();
                _logger.Info(String.Format("====== 匯出PDF 所花時間總共：{0}秒 檔名:{1}", sWatch.Elapsed.TotalSeconds.ToString() , saveFileDialog1.FileName));

                if (resultary == null || resultary.Length < 2)
                {
                    return;
                }
                // Success requires the first part to contain a '0' and the PDF file to exist;
                // otherwise the last part is shown as the reason.
                if (resultary[0].IndexOf("0") > -1 && File.Exists(pdfFullName))//轉檔結果
                {//成功
                    MessageBox.Show("匯出成功!!!", "結果", MessageBoxButtons.OK);
                }
                else
                {//失敗
                    MessageBox.Show("匯出失敗!!!\n" + resultary[resultary.Length - 1], "結果", MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "結果", MessageBoxButtons.OK);
            }
        }


        private void ExpPdf_Big()
        {
            Stopwatch sWatch = new Stopwatch();
            sWatch.Reset();
            sWatch.Start();

            _logger.Info(String.Format("====== 圖式製作 開始匯出PDF ====== 檔名:{0}", saveFileDialog1.FileName));

            // Same HTML step as ExpPdf, then conversion in process through ConvertHTML2PDF_Big
            // instead of the external program.
            htmlFullName = pdfFullName.Replace(".pdf", ".htm");

            ExpHtml();
            if (!File.Exists(htmlFullName))
            {
                MessageBox.Show("匯出失敗!!!", "結果", MessageBoxButtons.OK);
                return;
            }

            Stopwatch sWatch_conv = new Stopwatch();
            sWatch_conv.Reset();
            sWatch_conv.Start();

            _logger.Info(String.Format("-----> 圖式製作 取得XML資料開始 ------ 檔名:{0}", htmlFullName));

            ConvertParser.ConvertHTML2PDF_Big convObj = new ConvertParser.ConvertHTML2PDF_Big("D");

            try
            {
                // This path shows a message only on failure.
                convObj.Convert_Html2PDF_byEvo(htmlFullName);

                sWatch.Stop();
            }
            catch (Exception exc)
            {
                sWatch.Stop();

                _logger.Error(String.Format("轉檔失敗 {0} \n ---- {1}\n", exc.Message, exc.StackTrace));

                MessageBox.Show("匯出失敗!!!\n" + exc.Message, "結果", MessageBoxButtons.OK);
            }
            finally
            {
                // The intermediate HTML is deleted whether conversion succeeds or fails; the
                // copied images in the image folder stay.
                if (File.Exists(htmlFullName)) File.Delete(htmlFullName);
                convObj.Dispose();
                // sWatch_conv is never stopped, so this logs the time elapsed up to this point.
                _logger.Info(String.Format("------ 轉檔所花時間總共：{0}秒 \n", sWatch_conv.Elapsed.TotalSeconds.ToString()));
                _logger.Info(String.Format("====== 圖式製作  結束匯出PDF  ====== 檔名:{0}", htmlFullName));
            }

        }

        /// <summary>取得案件類型(發明、新型或設計)</summary>
        private string getSelectedType()
        {
            // Returns the text of the checked radio button in the type group (発明, 新型, 設計 or 衍生設計
            // as set in the designer), or "" if none; the checkbox in the group is skipped by the
            // type test.
            System.Collections.IEnumerator ie = groupBoxSelType.Controls.GetEnumerator();
            while (ie.MoveNext())
            {
                if (ie.Current is RadioButton)
                {
                    RadioButton rb = (RadioButton)ie.Current;
                    if (rb.Checked) return rb.Text;
                }
            }
            return "";
        }

        /// <summary>被選取的圖片</summary>
        private string getSelectedImg()
        {
            // Returns the checked file's name, which is the button text, or "" when no button is
            // checked.
            System.Collections.IEnumerator ie = panel4ImageList.Controls.GetEnumerator();
            while (ie.MoveNext())
            {
                if (ie.Current is RadioButton)
                {
                    RadioButton rb = (RadioButton)ie.Current;
                    if (rb.Checked) return rb.Text;
                }
            }
            return "";
        }

        private void ReDrawImages(int selIndex)
        {
            // Unlike ShowIndex this sets an absolute index, then rebuilds the buttons; offset 0
            // then displays that index.
            current = selIndex;
            count = fileList.Count;
            panel4ImageList.Controls.Clear();
            AddImges();//重新顯示檔名
            btnExpHtml.Enabled = count > 0;
            btnExpPdf.Enabled = count > 0;
            ShowIndex(current >= 0 ? 0 : 1);
        }

        /// <summary>當前項目移至指定位置。</summary>
        private void MoveFileListCurrentItem(int index)
        {
            // Does nothing unless a valid file is shown.
            if (current < 0 || current >= fileList.Count) return;
            FileInfo[] tmp = new FileInfo[1];
            tmp[0] = fileList[current];
            fileList.CopyTo(current, tmp, 0, 1);
            // After removal the later items shift up, so inserting at the target index leaves the
            // item at exactly that final position: [A,B,C,D] with B at 1 moved to 3 gives
            // [A,C,D,B], and moved to 2 gives [A,C,B,D].
            fileList.RemoveAt(current);
            fileList.Insert(index, tmp[0]);
            ReDrawImages(index);
        }

        
    }

}
