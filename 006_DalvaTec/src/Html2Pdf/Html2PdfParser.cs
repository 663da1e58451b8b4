/*
 * Works in two steps on the same pdfPath. EvoHTML2PDF calls HTML2PDF_byEvo, which reads the HTML
 * and re-decodes it with its declared charset. It then strips font settings and the title and
 * parses it with HtmlWorker. The resulting elements are written to a new A4 PDF. During that parse
 * HtmlWorker calls back into GetImage, which reads imageDir set earlier in the same method.
 * addMateData must run after that step, because it reads the finished PDF. It copies the pages
 * into "<name>_new.pdf" with the footer and header entries, then replaces the original.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.util;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;

namespace DalvaTec.Html2Pdf
{
    /// <summary>
    /// HTML 轉 PDF：以 iTextSharp 的 HtmlWorker 把 html 的文字、表格與圖片排成 A4 的 PDF，
    /// 再以 addMateData 加上頁尾並把資料寫進 PDF 的文件資訊。
    /// </summary>
    public class Html2PdfParser : IImageProvider
    {
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger("AppLogger");

        /// <summary>
        /// 中文字型：Debian 套件 fonts-arphic-uming 的 AR PL UMing TW（uming.ttc 的第 3 個字型）
        /// </summary>
        public static string FontPath = "/usr/share/fonts/truetype/arphic/uming.ttc,2";

        private string pdfPath;
        private string htmlPath;
        private string docName;
        /// <summary>
        /// This is set by HTML2PDF_byEvo just before parsing. If GetImage runs before any
        /// conversion, Path.Combine receives null and throws.
        /// </summary>
        private string imageDir;

        public Html2PdfParser(string pdfPath, string htmlPath, string docName)
        {
            this.pdfPath = pdfPath;
            this.htmlPath = htmlPath;
            this.docName = docName;
        }

        public void EvoHTML2PDF()
        {
            // The top margin is 50 points, compared with 36 on the left and right and 50 at the
            // bottom.
            HTML2PDF_byEvo(htmlPath, pdfPath, 50f);
        }

        /// <summary>
        /// src 的 html 轉成 dest 的 A4 PDF
        /// </summary>
        /// <param name="topMargin">上邊界(點)</param>
        public void HTML2PDF_byEvo(string src, string dest, float topMargin)
        {
            _logger.Info(string.Format("HTML2PDF：{0} -> {1}", src, dest));
            // html 的 meta 宣告的編碼（Word 另存的 big5 或 utf-8）
            string html = File.ReadAllText(src);
            // This returns null when the HTML declares no charset, and then the first read is
            // kept.
            Encoding encoding = new HtmlAgilityPack.HtmlDocument().DetectEncodingHtml(html);
            if (encoding != null)
            {
                html = File.ReadAllText(src, encoding);
            }
            // 字型一律用中文字型，Word 指定的字型在這台機器上沒有
            html = Regex.Replace(html, "font-family:[^;\"']*|face=\"[^\"]*\"", "");
            // head 裡的 title 不是內文
            html = Regex.Replace(html, "<title>.*?</title>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            // Font registration in FontFactory is process-wide, so later conversions reuse the
            // alias "cjk" instead of registering it again.
            if (!FontFactory.IsRegistered("cjk"))
            {
                FontFactory.Register(FontPath, "cjk");
            }
            StyleSheet style = new StyleSheet();
            style.LoadTagStyle("body", "face", "cjk");
            // Identity-H encoding lets the CJK font encode any Unicode character in the text.
            style.LoadTagStyle("body", "encoding", BaseFont.IDENTITY_H);
            INullValueDictionary<string, object> props = new NullValueDictionary<string, object>();
            // HtmlWorker resolves every img tag through this object's GetImage.
            props["img_provider"] = this;
            imageDir = Path.GetDirectoryName(Path.GetFullPath(src));

            Document doc = new Document(PageSize.A4, 36, 36, topMargin, 50);
            // With StrictImageSequence, images stay in their place among the text instead of being
            // pushed behind text that fits first.
            PdfWriter.GetInstance(doc, new FileStream(dest, FileMode.Create)).StrictImageSequence = true;
            doc.Open();
            foreach (IElement element in HtmlWorker.ParseToList(new StringReader(html), style, props))
            {
                doc.Add(element);
            }
            doc.Close();
        }

        /// <summary>
        /// img 的 src 是相對於 html 檔的路徑（Word 另存的 xxx.files/image001.png）
        /// </summary>
        public Image GetImage(string src, INullValueDictionary<string, string> h, ChainedProperties cprops, IDocListener doc)
        {
            // html 的寬高是像素(96 dpi)，PDF 是點；圖片自成一段，對齊同所在的段落
            foreach (string key in new string[] { "width", "height" })
            {
                float px;
                // For example, width "640" becomes "480" points. A value like "50%" fails to parse
                // and is left unchanged.
                if (float.TryParse(h[key], NumberStyles.Float, CultureInfo.InvariantCulture, out px))
                {
                    h[key] = (px * 0.75f).ToString(CultureInfo.InvariantCulture);
                }
            }
            // An image with no align in its surrounding properties is aligned left.
            h["align"] = cprops["align"] ?? "left";
            // Unescaping turns "image%20001.png" into "image 001.png". The path is resolved
            // against the HTML file's folder.
            return Image.GetInstance(Path.Combine(imageDir, Uri.UnescapeDataString(src)));
        }

        /// <summary>
        /// 重寫 PDF：加上 FooterHelper 的頁尾，每一組 key/value 寫成文件資訊的一個項目
        /// </summary>
        public void addMateData(Dictionary<string, string> dic)
        {
            PdfReader reader = new PdfReader(pdfPath);
            // For example, "out/report.pdf" gives "out/report_new.pdf".
            string newPath = Path.ChangeExtension(pdfPath, null) + "_new.pdf";
            Document doc = new Document(reader.GetPageSizeWithRotation(1));
            PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(newPath, FileMode.Create));

            FooterHelper _footerHelper = new FooterHelper();
            _footerHelper.NumberOfPages = reader.NumberOfPages;
            _footerHelper.PageName = docName;
            _footerHelper.FontPath = FontPath;
            // The footer settings are attached before doc.Open, so the page events see them from
            // the first page onward.
            writer.PageEvent = _footerHelper;

            // 檔頭資訊要在 doc.Open() 之前加入，空值不寫
            foreach (string item in dic.Keys)
            {
                if (dic[item] != string.Empty)
                {
                    doc.AddHeader(item, dic[item]);
                }
            }
            doc.Open();
            for (int i = 1; i <= reader.NumberOfPages; i++)
            {
                // Each page keeps its own size and rotation. SetPageSize must come before NewPage
                // for the new size to apply.
                doc.SetPageSize(reader.GetPageSizeWithRotation(i));
                doc.NewPage();
                // The imported page is drawn unscaled at the origin.
                writer.DirectContent.AddTemplate(writer.GetImportedPage(reader, i), 0, 0);
            }
            doc.Close();
            // The reader is closed before the delete so the source file is no longer held open.
            reader.Close();

            // Between the Delete and the Move no file exists at pdfPath. If the Move fails, the
            // result is left only in the _new file.
            File.Delete(pdfPath);
            File.Move(newPath, pdfPath);
        }
    }
}
