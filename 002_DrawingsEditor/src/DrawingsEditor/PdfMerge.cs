/*
 * Merges PDF files into one output file and rewrites a single PDF in place, all through
 * iTextSharp. Both merge overloads open each source with a PdfReader in turn and copy its pages as
 * imported templates onto one Document. Each page is drawn through a matrix that cancels its
 * /Rotate value, so output pages carry no rotation. AddDrawingsMateData writes a copy to a
 * "_new.pdf" path with header entries, a title on page 1 and a FooterHelper page event that
 * numbers every page, then deletes the original and moves the copy into its place. removeMateData
 * does the same copy-and-replace with plain page copies, and FileComparer orders FileInfo lists by
 * a bracketed part of the file name.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace DrawingsEditor
{
    /// <summary>
    /// Orders files by the bracketed part of their names, with a null file ordered before any file.
    /// </summary>
    public class FileComparer : System.Collections.Generic.IComparer<FileInfo>
    {
        //自訂檔案比較方法
        public int Compare(FileInfo x, FileInfo y)
        {
            if (x == null)
            {
                if (y != null)
                {
                    // If x is null and y is not null, y
                    // is greater. 
                    return -1;
                }
                else
                {
                    // If x is null and y is null, they're
                    // equal.  
                    return 0;
                }
            }
            else
            {
                // If x is not null...
                //
                if (y == null)
                // ...and y is null, x is greater.
                {
                    return 1;
                }
                else
                {
                    // ...and y is not null, compare the 
                    // two files.
                    //

                    string xFormatted = x.Name;
                    string yFormatted = y.Name;

                    //排序條件為檔名中間括號內的流水號
                    Regex reg = new Regex(@"\[.*\]", RegexOptions.IgnoreCase);
                    // The greedy pattern spans from the first '[' to the last ']', so
                    // "a[1]b[2].pdf" yields "[1]b[2]"; a name without brackets yields an empty
                    // string and sorts before every bracketed name.
                    xFormatted = reg.Match(x.Name).Value;
                    yFormatted = reg.Match(y.Name).Value;

                    // String.Compare here is culture-aware and compares character by character,
                    // not numerically: "[10]" sorts before "[9]" because '1' precedes '9', so
                    // serial numbers only order correctly when zero-padded to equal width.
                    return String.Compare(xFormatted, yFormatted);
                }
            }
        }
    }
    public class PdfMerge
    {
        /// <summary>
        /// Shared by every method in the class; all timing and error messages go to the logger
        /// named "AppLogger".
        /// </summary>
        private static log4net.ILog _logger = log4net.LogManager.GetLogger("AppLogger");
        public static string ErrorMsg = "";
        /// <summary>
        /// Concatenates the sources in list order into destinationFile and logs the time spent
        /// reading each file and walking its pages.
        /// </summary>
        public static bool MergeFiles(string destinationFile, List<FileInfo> sourceFiles)
        {
            //20211022時間
            Stopwatch sw_all = new Stopwatch();
            sw_all.Reset();
            sw_all.Start();
            _logger.Info(string.Format("<==== 開始執行 ---> {0} ", "MergeFiles"));

            bool _result = false;
            bool _failed = false;
            Stopwatch sw = new Stopwatch();
            try
            {
                int i = 0;
                sw.Reset();
                sw.Start();
                // The first file is opened before the loop so the document can take its first page
                // size. An empty list throws here; the exception is logged and the method returns
                // false.
                PdfReader reader = new PdfReader(sourceFiles[i].FullName);
                sw.Stop();
                _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "讀入" + sourceFiles[i].FullName, sw.Elapsed.TotalSeconds.ToString()));


                // n always holds the page count of the reader currently in use; it is refreshed
                // whenever the next file is opened, so the inner loop walks the current file.
                int n = reader.NumberOfPages;
                // The starting size comes from page 1 of the first file, but every page sets its
                // own size before NewPage, because SetPageSize only takes effect on the next page
                // created.
                Document document = new Document(reader.GetPageSizeWithRotation(1));
                // FileMode.Create overwrites an existing destination file; the stream stays open
                // until document.Close.
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(destinationFile, FileMode.Create));
                document.Open();
                PdfContentByte cb = writer.DirectContent;
                while (i < sourceFiles.Count)
                {
                    sw.Reset();
                    sw.Start();
                    // page is incremented at the top of the body, so the body sees the 1-based
                    // numbers iTextSharp expects: for n = 3 it runs with 1, 2 and 3.
                    for (int page = 0; page < n;)
                    {
                        page++;
                        // GetPageSizeWithRotation gives the size as displayed, with width and
                        // height swapped for 90 and 270, so the new page takes the orientation a
                        // viewer showed.
                        document.SetPageSize(reader.GetPageSizeWithRotation(page));
                        document.NewPage();
                        PdfImportedPage page1 = writer.GetImportedPage(reader, page);
                        int rotation = reader.GetPageRotation(page);
                        //20190625 修改圖式倒置問題
                        int pageRotation = reader.GetPageRotation(page);
                        float width = reader.GetPageSizeWithRotation(page).Width;
                        float height = reader.GetPageSizeWithRotation(page).Height;
                        Console.WriteLine("rotation:" + rotation);
                        Console.WriteLine("pageRotation:" + pageRotation);
                        // Each matrix (a, b, c, d, e, f) maps a source point (x, y) to (a·x + c·y
                        // + e, b·x + d·y + f). For 90, an A4 portrait media box of 595×842
                        // displays as 842×595, so height is 595: (595, 0) lands on (0, 0) and (0,
                        // 842) lands on (842, 595). Any other rotation throws, and the catch below
                        // turns that into a false result.
                        switch (pageRotation)
                        {
                            case 0:
                                writer.DirectContent.AddTemplate(page1, 1f, 0, 0, 1, 0, 0);
                                break;
                            case 90:
                                writer.DirectContent.AddTemplate(page1, 0, -1f, 1f, 0, 0, height);
                                break;
                            case 180:
                                writer.DirectContent.AddTemplate(page1, -1f, 0, 0, -1f, width, height);
                                break;
                            case 270:
                                writer.DirectContent.AddTemplate(page1, 0, 1f, -1f, 0, width, 0);
                                break;
                            default:
                                throw new InvalidOperationException(string.Format("Unexpected page rotation: [{0}].", pageRotation));
                        }
                        // The annotation check runs only after the page has been drawn, so pages
                        // before the first annotated one are already in the output.
                        PdfDictionary pg = reader.GetPageN(page);
                        PdfArray annots = pg.GetAsArray(iTextSharp.text.pdf.PdfName.Annots);
                        //20210330 添加檢查圖式是否有含注釋
                        if (annots != null)
                        {
                            // The modal dialog blocks until dismissed. The partly merged output is
                            // closed and left on disk. The value returned is false, because it is
                            // evaluated before the finally block reassigns _result.
                            System.Windows.Forms.MessageBox.Show("PDF含有注釋，請移除PDF的注釋後再行轉檔。", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            document.Close();
                            reader.Close();
                            return _result;
                        }

                    }
                    sw.Stop();
                    _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "檢查注釋及圖式倒置", sw.Elapsed.TotalSeconds.ToString()));

                    // The next reader is opened only while files remain, so after the last file
                    // reader still refers to it and is closed below.
                    i++;
                    if (i < sourceFiles.Count)
                    {
                        sw.Reset();
                        sw.Start();
                        reader = new PdfReader(sourceFiles[i].FullName);
                        n = reader.NumberOfPages;
                        sw.Stop();
                        _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "讀入" + sourceFiles[i].FullName, sw.Elapsed.TotalSeconds.ToString()));

                    }
                }
                // Closing the document writes the final page and trailer and closes the
                // destination stream.
                document.Close();
                reader.Close();
            }
            catch (Exception ex)
            {
                // Any exception, including an empty list or the rotation error above, is logged
                // and makes the method return false.
                _failed = true;
                _logger.Error("MergeFiles", ex);
            }
            finally
            {
                // The return value is true only when no exception was caught and the destination
                // file exists afterwards.
                _result = !_failed && File.Exists(destinationFile);
            }

            //20211022時間
            sw_all.Stop();
            _logger.Info(string.Format("====> 結束執行 ---> {0} 時間：{1} 秒\n", "MergeFiles", sw_all.Elapsed.TotalSeconds.ToString()));

            return _result;
        }
        /// <summary>
        /// Concatenates the given paths in array order like the list overload, without timing logs;
        /// an empty array or any unreadable file is logged and returns false.
        /// </summary>
        public static bool MergeFiles(string destinationFile, string[] sourceFiles)
        {
            bool _result = false;
            bool _failed = false;
            try
            {
                int i = 0;
                PdfReader reader = new PdfReader(sourceFiles[i]);
                int n = reader.NumberOfPages;
                Document document = new Document(reader.GetPageSizeWithRotation(1));
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(destinationFile, FileMode.Create));
                document.Open();
                PdfContentByte cb = writer.DirectContent;
                while (i < sourceFiles.Length)
                {

                    for (int page = 0; page < n;)
                    {
                        page++;
                        document.SetPageSize(reader.GetPageSizeWithRotation(page));
                        document.NewPage();
                        PdfImportedPage page1 = writer.GetImportedPage(reader, page);
                        int rotation = reader.GetPageRotation(page);
                        // Each rotation gets its own matrix, as in the list overload. Pages are
                        // not checked for annotations in this overload.
                        if (rotation == 90)
                        {
                            cb.AddTemplate(page1, 0, -1f, 1f, 0, 0, reader.GetPageSizeWithRotation(page).Height);
                        }
                        else if (rotation == 270)
                        {
                            cb.AddTemplate(page1, 0, 1f, -1f, 0, reader.GetPageSizeWithRotation(page).Width, 0);
                        }
                        else if (rotation == 180)
                        {
                            cb.AddTemplate(page1, -1f, 0, 0, -1f, reader.GetPageSizeWithRotation(page).Width, reader.GetPageSizeWithRotation(page).Height);
                        }
                        else
                        {
                            // Any rotation other than 90, 180 or 270 falls here and is drawn
                            // unchanged instead of throwing.
                            cb.AddTemplate(page1, 1f, 0, 0, 1, 0, 0);
                        }
                    }
                    i++;
                    if (i < sourceFiles.Length)
                    {
                        reader = new PdfReader(sourceFiles[i]);
                        n = reader.NumberOfPages;
                    }
                }
                document.Close();
            }
            catch (Exception ex)
            {
                _failed = true;
                _logger.Error("MergeFiles", ex);
            }
            finally
            {
                _result = !_failed && File.Exists(destinationFile);
            }
            return _result;
        }
        /// <summary>
        /// Rewrites pdfpath in place by copying every page to a temporary file with header entries,
        /// a first-page title and numbered footers. It then swaps the copy in for the original.
        /// There is no catch, so an exception reaches the caller after the document is disposed;
        /// the original file is then still in place.
        /// </summary>
        public static void AddDrawingsMateData(string pdfpath, string pageName, Dictionary<string, string> dic)
            {
            //20211022時間
            Stopwatch sw_all = new Stopwatch();
            sw_all.Reset();
            sw_all.Start();
            _logger.Info(string.Format("<==== 開始執行 ---> {0} ", "AddDrawingsMateData"));

            Stopwatch sw = new Stopwatch();
            bool _result2 = false;

            //讀取原始pdf檔案

            sw.Reset();
            sw.Start();
            //開啟PdfReader來讀取這個pdf檔案－>
            PdfReader reader = new PdfReader(pdfpath);
            // The new file is written beside the original under this name, which swaps every ".pdf" in
            // the path, in any letter case, including any in folder names; it is moved back at the end.
            string newPdfPath = Regex.Replace(pdfpath, @"\.pdf", "_new.pdf", RegexOptions.IgnoreCase);
            sw.Stop();
            _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "讀入" + pdfpath, sw.Elapsed.TotalSeconds.ToString()));

            //取出第一頁的頁面
            Rectangle psize = reader.GetPageSizeWithRotation(1);
            //開啟文件
            Document doc = new Document();
            try
            {
                sw.Reset();
                sw.Start();
                // FileMode.Create overwrites a "_new" file left over from an earlier run.
                PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(newPdfPath, FileMode.Create, FileAccess.Write));

                // FooterHelper reads NumberOfPages, PageName and FontPath when it draws footers.
                FooterHelper _footerHelper = new FooterHelper();
                _footerHelper.Title = "";
                _footerHelper.HeaderLeft = "";
                _footerHelper.HeaderRight = "";
                _footerHelper.NumberOfPages = reader.NumberOfPages;
                _footerHelper.PageName = pageName;

                string fonts= Environment.GetFolderPath(Environment.SpecialFolder.System);      //获得字体目录文件路径
                DirectoryInfo fontfloder = new DirectoryInfo(fonts);
                // With a system folder of C:\Windows\System32 this gives
                // C:\Windows\Fonts\mingliu.ttc,1; the ",1" suffix picks the second font inside the
                // TrueType collection.
                string fontpath = fontfloder.Parent.FullName + "\\Fonts\\mingliu.ttc,1";
                _footerHelper.FontPath = fontpath;
                // The page event must be attached before doc.Open, because OnOpenDocument loads
                // the font and content handle that OnEndPage relies on.
                writer.PageEvent = _footerHelper;

                sw.Stop();
                _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "綁定PDF檔的頁尾資料", sw.Elapsed.TotalSeconds.ToString()));

                //利用dic字典寫入檔頭的附加資訊
                sw.Reset();
                sw.Start();
                // Header entries are added before doc.Open because iTextSharp only accepts
                // document info before the document is opened. Only values equal to string.Empty
                // are skipped, so a null value still reaches AddHeader.
                foreach (string item in dic.Keys)
                {
                    _logger.Info(string.Format("<==== 將XML資訊塞入匯出的PDF ---> {0}：取得匯出的PDF的路徑[{1}]", "InsertXMLToPDF", pdfpath));

                    string xmlvalue = dic[item];

                    if (xmlvalue != string.Empty)
                    {
                        doc.AddHeader(item, xmlvalue);
                    }
                }
                sw.Stop();
                _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "AddHeader", sw.Elapsed.TotalSeconds.ToString()));

                sw.Reset();
                sw.Start();


                doc.Open(); //開啟Document文件
                // Source pages are numbered from 1 through NumberOfPages.
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                    PdfImportedPage page1 = writer.GetImportedPage(reader, i);
                    PdfContentByte cb = writer.DirectContent;
                    doc.NewPage();//在PDF檔案中創建新的一頁
                    //20190827產品部通報:PDF的比對檔副本文件：章頁測試(2)_測試
                    int rotation = reader.GetPageRotation(i);
                    float width = reader.GetPageSizeWithRotation(i).Width;
                    float height = reader.GetPageSizeWithRotation(i).Height;

                    // _result2 is true when the page as displayed is taller than wide; it selects
                    // which of the two rotation tables below is used.
                    if (height > width) //如果是豎直的
                    {
                        _result2 = true;
                    }
                    else
                    {
                        _result2 = false;
                    }

                    // Landscape pages are turned upright to fit the portrait A4 page. For rotation
                    // 0 with a displayed size of 842×595, Height is 595 and the matrix maps (0, 0)
                    // to (595, 0) and (842, 595) to (0, 842). Rotations 90 and 270 here mean
                    // portrait media, which is drawn unchanged. A rotation outside the four cases
                    // falls through, and the page stays blank.
                    if (_result2 == false)
                    {
                        switch (rotation)
                        {
                            case 0:
                                cb.AddTemplate(page1, 0, 1f, -1f, 0, reader.GetPageSizeWithRotation(i).Height, 0);
                                break;
                            case 90:
                                cb.AddTemplate(page1, 1f, 0, 0, 1, 0, 0);
                                break;
                            case 180:
                                // width here is the media width, since 180 does not swap sides: a
                                // W×H landscape page maps (W, 0) to (0, 0) and (0, H) to (H, W),
                                // giving an upright H×W page.
                                cb.AddTemplate(page1, 0, -1f, 1f, 0, 0, width);
                                break;
                            case 270:
                                cb.AddTemplate(page1, 1f, 0, 0, 1, 0, 0);
                                break;
                        }
                    }
                    else
                    {
                        // Portrait pages use the same matrices as MergeFiles for 180 and 270,
                        // while rotation 90 is drawn without any transform. Any value other than
                        // 0, 90, 180 or 270 throws out of the method.
                        switch (rotation)
                        {
                            case 0:
                                if (height > width)
                                    cb.AddTemplate(page1, 1, 0, 0, 1, 0, 0);
                                else
                                    cb.AddTemplate(page1, 0, 1f, -1f, 0, reader.GetPageSizeWithRotation(i).Height, 0);
                                break;
                            //圖式與附圖有旋轉
                            case 90:
                                writer.DirectContent.AddTemplate(page1, 1, 0, 0, 1, 0, 0);
                                break;
                            case 180:
                                writer.DirectContent.AddTemplate(page1, -1, 0, 0, -1, width, height);
                                break;
                            case 270:
                                cb.AddTemplate(page1, 0, 1f, -1f, 0, width, 0);
                                break;
                            default:
                                throw new InvalidOperationException(string.Format("Unexpected page rotation: [{0}].", rotation));
                        }
                    }

                    // The title is drawn after the page content, so it sits on top of it. x = 300
                    // is near the middle of the 595-point-wide A4 page and y = 800 is 42 points
                    // below its top.
                    if (i == 1)
                    {
                        string _header = "【" + pageName + "】";
                        // Identity-H with an embedded font lets the CJK title display without the
                        // font being installed on the reader's machine.
                        BaseFont Headerbf = BaseFont.CreateFont(fontpath, BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
                        cb.SetFontAndSize(Headerbf, 22);
                        cb.BeginText();
                        cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, _header, 300, 800, 0);
                        // For the two listed page names, a 14-point second line is drawn 20 points
                        // below the title.
                        if (pageName.Equals("設計圖式") || pageName.Equals("衍生設計圖式"))
                        {
                            string _header2 = "（指定代表圖）";
                            cb.SetFontAndSize(Headerbf, 14);
                            cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, _header2, 300, 780, 0);
                        }
                        cb.EndText();
                    }

                   
                }
                sw.Stop();
                _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "解決轉檔後專利圖式倒置之問題", sw.Elapsed.TotalSeconds.ToString()));

                // Closing the document fires OnEndPage for the last page and closes the "_new"
                // stream; closing the reader frees the original so it can be deleted.
                doc.Close();
                reader.Close();
            }
            finally
            {
                ((IDisposable)doc).Dispose();
            }

            //刪除轉檔後原始版本的pdf
            sw.Reset();
            sw.Start();

            Thread.Sleep(1000);
            // The original must be gone before the move, because File.Move throws when the target
            // exists; between these two steps only the "_new" copy is on disk.
            if (File.Exists(pdfpath)) File.Delete(pdfpath);

            sw.Stop();
            _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "刪除" + pdfpath, sw.Elapsed.TotalSeconds.ToString()));

            //修改檔名為正式檔名
            sw.Reset();
            sw.Start();
            File.Move(newPdfPath, pdfpath);
            sw.Stop();
            _logger.Info(string.Format("----------------- {0} ------> 所花時間 : {1} 秒", "移動" + pdfpath, sw.Elapsed.TotalSeconds.ToString()));

            //強制釋放讀取的pdf


            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            //20211022時間
            sw_all.Stop();
            _logger.Info(string.Format("====> 結束執行 ---> {0} 時間：{1} 秒\n", "MergeFiles", sw_all.Elapsed.TotalSeconds.ToString()));

        }
        /// <summary>
        /// Copies each page of pdfpath unchanged into a new document at a "_new" path and moves it
        /// over the original, so document info from the source is not carried over.
        /// </summary>
        public void removeMateData(string pdfpath)
        {
            //讀取原始pdf檔案
            PdfReader reader = new PdfReader(pdfpath);
            string newPdfPath = Regex.Replace(pdfpath, @"\.pdf", "_new.pdf", RegexOptions.IgnoreCase);
            //取出第一頁的頁面
            Rectangle psize = reader.GetPageSizeWithRotation(1);
            //開啟文件
            using (Document doc = new Document(psize))
            {
                // Every page takes the size of source page 1, because the size is set only when
                // the Document is constructed.
                PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(newPdfPath, FileMode.Create, FileAccess.Write));
                string fonts = Environment.GetFolderPath(Environment.SpecialFolder.System);      //获得字体目录文件路径
                DirectoryInfo fontfloder = new DirectoryInfo(fonts);
                string fontpath = fontfloder.Parent.FullName + "\\Fonts\\mingliu.ttc,1";

                doc.Open(); //開啟Document文件
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                    PdfImportedPage page1 = writer.GetImportedPage(reader, i);
                    PdfContentByte cb = writer.DirectContent;
                    doc.NewPage();//在PDF檔案中創建新的一頁

                    // The template is drawn at the origin with no matrix, so the source page's
                    // /Rotate value is not applied.
                    cb.AddTemplate(page1, 0, 0);

                }
                doc.Close();
                reader.Close();
                writer.Close();
            }

            //刪除轉檔後原始版本的pdf
            if (File.Exists(pdfpath)) File.Delete(pdfpath);
            //修改檔名為正式檔名
            File.Move(newPdfPath, pdfpath);

            //強制釋放讀取的pdf


            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();

        }
    }

    /// <summary>
    /// Writes a gray page-number footer at the end of every page. OnOpenDocument loads the font
    /// from FontPath and keeps the writer's direct content; OnEndPage then uses both, so FontPath,
    /// NumberOfPages and PageName must be set before the document is opened.
    /// </summary>
    public class FooterHelper : PdfPageEventHelper
    {
        private PdfContentByte cb;
        private PdfTemplate template;
        private BaseFont bf;

        private string _Title;
        private string _HeaderLeft;
        private string _HeaderRight;
        private Font _HeaderFont;
        private Font _FooterFont;
        private DateTime PrintTime = DateTime.Now;
        /// <summary>
        /// Total shown in every footer; the caller sets it before the document opens, and it
        /// defaults to 0.
        /// </summary>
        private int numberOfPages = 0;
        private string fontPath;
        private string pageName;
        #region Properties
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        public string HeaderLeft
        {
            get { return _HeaderLeft; }
            set { _HeaderLeft = value; }
        }
        public string HeaderRight
        {
            get { return _HeaderRight; }
            set { _HeaderRight = value; }
        }
        public Font HeaderFont
        {
            get { return _HeaderFont; }
            set { _HeaderFont = value; }
        }
        public Font FooterFont
        {
            get { return _FooterFont; }
            set { _FooterFont = value; }
        }

        public int NumberOfPages
        {
            get { return numberOfPages; }
            set { numberOfPages = value; }
        }

        public string FontPath
        {
            get { return fontPath; }
            set { fontPath = value; }
        }

        public string PageName
        {
            get { return pageName; }
            set { pageName = value; }
        }


        #endregion
        // 在document物件被open時，事先初始化一些基本設定
        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            try
            {
                PrintTime = DateTime.Now;

                //字型的路徑，不然中文無法顯示
                
                bf = BaseFont.CreateFont(FontPath, BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED);
                cb = writer.DirectContent;
                template = cb.CreateTemplate(50, 50);

               
            }
            catch (DocumentException)
            {
            }
            catch (System.IO.IOException)
            {
            }
        }

        //每一頁結束時會被呼叫
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            base.OnEndPage(writer, document);
            #region Footer

            // writer.PageNumber is the 1-based number of the page being finished.
            int pageN = writer.PageNumber;
            // For page 2 of 5 with a page name, the footer reads the page number, the total and
            // then the name in parentheses.
            String _footerstr = "第 " + pageN + "頁，共 " + this.numberOfPages + "頁";

            if (!string.IsNullOrEmpty(pageName))
            {
                _footerstr = _footerstr + "(" + pageName + ")";
            }

            float len = bf.GetWidthPoint(_footerstr, 8);
            Rectangle pageSize = document.PageSize;
            // The components are on a 0 to 255 scale, so 100, 100, 100 gives a mid gray.
            cb.SetRgbColorFill(100, 100, 100);
            cb.BeginText();
            cb.SetFontAndSize(bf, 8);
            // Centering is approximated at 4 points per character: on A4 (Right = 595) a
            // 20-character footer starts at 297.5 − 80 = 217.5. The baseline is 30 points above
            // the page bottom.
            cb.SetTextMatrix(pageSize.Right / 2 - (_footerstr.Length * 4), pageSize.GetBottom(30));

            cb.ShowText(_footerstr);
            cb.EndText();

            #endregion
        }

    }
}
