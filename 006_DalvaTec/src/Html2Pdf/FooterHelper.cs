/*
 * Draws a grey page-number label near the bottom centre of each PDF page as iTextSharp finishes
 * it. OnOpenDocument loads the font and gets the direct content layer, and OnEndPage uses both, so
 * the document must be opened before any page ends. The label's numbering and whether it is drawn
 * depend on the static flags in Global and on settings in ConvertParser.ConvertHTML2PDF.
 * NumberOfPages and PageName are read at each page end, so they must be set before pages are
 * written.
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace DalvaTec.Html2Pdf
{
    public class FooterHelper : PdfPageEventHelper
    {
        private string _Title;
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                this._Title = value;
            }
        }
        private string _HeaderLeft;
        /// <summary>
        /// 页眉左边显示的文字
        /// </summary>
        public string HeaderLeft
        {
            get
            {
                return this._HeaderLeft;
            }
            set
            {
                this._HeaderLeft = value;
            }
        }
        private string _HeaderRight;
        /// <summary>
        /// 页眉右边边显示的文字
        /// </summary>
        public string HeaderRight
        {
            get
            {
                return this._HeaderRight;
            }
            set
            {
                this._HeaderRight = value;
            }
        }

        private Font _HeaderFont;
        /// <summary>
        /// 页眉文字字体
        /// </summary>
        public Font HeaderFont
        {
            get
            {
                return this._HeaderFont;
            }
            set
            {
                this._HeaderFont = value;
            }
        }

        private Font _FooterFont;
        /// <summary>
        /// 页脚文字字体
        /// </summary>
        public Font FooterFont
        {
            get
            {
                return this._FooterFont;
            }
            set
            {
                this._FooterFont = value;
            }
        }

        /// <summary>
        /// Set in OnOpenDocument and drawn on in OnEndPage.
        /// </summary>
        PdfContentByte cb;
        PdfTemplate template;
        BaseFont bf = null;
        DateTime PrintTime = DateTime.Now;

        /// <summary>
        /// Total shown after the current page number. It is not counted here, so the caller must
        /// supply it before the pages are written.
        /// </summary>
        private int numberOfPages;
        public int NumberOfPages
        {
            get
            {
                return numberOfPages;
            }
            set
            {
                numberOfPages = value;
            }
        }

        private string fontPath;
        public string FontPath
        {
            get
            {
                return fontPath;
            }
            set
            {
                fontPath = value;
            }
        }

        private string pageName;
        public string PageName
        {
            get {
                return pageName;
            }
            set
            {
                pageName = value;
            }
        }

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            try
            {
                PrintTime = DateTime.Now;
                // Loads the font file at FontPath with the Identity-H encoding and without
                // embedding it. The font is then used to measure and draw the footer text.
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

        public override void OnEndPage(PdfWriter writer, Document document)
        {
            base.OnEndPage(writer, document);

            int pageN = writer.PageNumber;
            String text = string.Empty;
            // In this mode the document is split into two parts, each with its own numbering and
            // total. Pages up to DESCRIPTIONPageCount count against that total.
            if (ConvertParser.ConvertHTML2PDF.isSeqToRePage)
            {
                if (pageN <= ConvertParser.ConvertHTML2PDF.DESCRIPTIONPageCount)
                {
                    text = "第 " + pageN + "頁，共 " + ConvertParser.ConvertHTML2PDF.DESCRIPTIONPageCount + "頁";
                    text += "(發明說明書)";
                }
                else
                {
                    // Later pages restart at 1. For example, with DESCRIPTIONPageCount 10, writer
                    // page 12 is shown as page 2 of SEQUENCELISTPageCount.
                    text = "第 " + (pageN - ConvertParser.ConvertHTML2PDF.DESCRIPTIONPageCount).ToString() + "頁，共 " + ConvertParser.ConvertHTML2PDF.SEQUENCELISTPageCount + "頁";
                    text += "(序列表)";
                }
            }
            else
            if (!Global.isWordAddIn && 
                !ConvertParser.ConvertHTML2PDF.EditType.Equals("045MsWord") &&
                !ConvertParser.ConvertHTML2PDF.EditType.Equals("045MsWord64") 
                )
            {
                // The label holds the current page and NumberOfPages. A non-empty PageName is
                // appended in parentheses.
                text = "第 " + pageN + "頁，共 " + numberOfPages + "頁";
                if (!string.IsNullOrEmpty(pageName))
                {
                    text = text + "(" + pageName+ ")";
                }
            }

            // This check runs independently of the branches above, so in the Word add-in with page
            // numbers enabled it replaces any label built earlier, including the two-part one.
            if(Global.isWordAddIn && Global.isAddPageNum)
            {
                text = "第 " + pageN + "頁，共 " + numberOfPages + "頁";
                if (!string.IsNullOrEmpty(pageName))
                {
                    text = text + "(" + pageName + ")";
                }
            }
            
            var len = bf.GetWidthPoint(text, 8);
            Rectangle pageSize = document.PageSize;
            cb.SetRgbColorFill(100, 100, 100);
            cb.BeginText();
            cb.SetFontAndSize(bf, 8);
            // The x position is half the page width minus 4 points per character, not the measured
            // width in len. For example, with Right at 595 and a 20-character label, x is 297.5 -
            // 80 = 217.5. The y position is 30 points above the page bottom.
            cb.SetTextMatrix(pageSize.Right / 2 - (text.Length) * 4, pageSize.GetBottom(30));
            // Text is shown unless the run is in the Word add-in with page numbering off. In that
            // case BeginText and EndText still run but nothing is drawn.
            if (!Global.isWordAddIn)
            {
                cb.ShowText(text);
            }
            else  if (Global.isWordAddIn && Global.isAddPageNum)
            {
                cb.ShowText(text);
            }
            cb.EndText();
        }
    }
}
