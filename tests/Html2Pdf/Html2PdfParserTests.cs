/*
 * Converts a small Big5 Word-style HTML page, with CJK text, a table and a relatively referenced
 * image, into a PDF. It then reopens the PDF with PdfPig to check the page text, the single image
 * and the extra entries written to the information dictionary. The temp folder copies the layout
 * the page refers to, and it is deleted even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DalvaTec.Html2Pdf;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Tokens;
using Xunit;

namespace Tests.Html2Pdf
{
    public class Html2PdfParserTests
    {
        [Fact]
        public void WordHtmlWithCjkTableAndImage_GivesPdfWithTextAndInfoEntries()
        {
            string dir = Path.Combine(Path.GetTempPath(), "h2p_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "申請書.files"));
            try
            {
                // Word saves Big5 html with its images in "<name>.files", referenced relative to the html
                File.WriteAllBytes(Path.Combine(dir, "申請書.files", "image001.png"), Convert.FromBase64String(
                    "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAECAIAAAA8r+mnAAAAEUlEQVR42mM4ISeHFTFQTwIAbv4ggT2otR8AAAAASUVORK5CYII="));
                string htmlPath = Path.Combine(dir, "申請書.htm");
                // The page is written in code page 950 to match its declared big5 charset, so the
                // CJK text only comes back if the converter decodes that charset.
                File.WriteAllText(htmlPath,
                    "<html><head><meta http-equiv=Content-Type content=\"text/html; charset=big5\"></head>" +
                    "<body lang=ZH-TW><div class=WordSection1>" +
                    "<p class=MsoNormal><span style='font-family:\"新細明體\",serif'>發明名稱：測試裝置</span></p>" +
                    "<table class=MsoTableGrid border=1><tr><td><p>申請人</p></td><td><p>王小明</p></td></tr></table>" +
                    "<p class=MsoNormal><![if !vml]><img width=80 height=40 src=\"申請書.files/image001.png\"><![endif]></p>" +
                    "</div></body></html>", Encoding.GetEncoding(950));
                string pdfPath = Path.Combine(dir, "申請書.pdf");

                Html2PdfParser parser = new Html2PdfParser(pdfPath, htmlPath, "專利申請書");
                parser.EvoHTML2PDF();
                // The metadata is added after the PDF exists; the key with an empty value is
                // expected to be left out of the information dictionary.
                parser.addMateData(new Dictionary<string, string> { { "XmlData", "<form>發明</form>" }, { "ImagesXml", "<images></images>" }, { "Empty", "" } });

                using (PdfDocument pdf = PdfDocument.Open(pdfPath))
                {
                    // Spaces are removed so the checks do not depend on how PdfPig spaces the
                    // extracted glyphs.
                    string text = string.Concat(pdf.GetPages().Select(p => p.Text)).Replace(" ", "");
                    Assert.Contains("發明名稱：測試裝置", text);
                    Assert.Contains("申請人", text);
                    Assert.Contains("王小明", text);
                    // This is the page footer: the page number, the page count and the title
                    // passed to the constructor.
                    Assert.Contains("第1頁，共1頁(專利申請書)", text);
                    Assert.Single(pdf.GetPage(1).GetImages());
                    IReadOnlyDictionary<string, IToken> info = pdf.Information.DocumentInformationDictionary.Data;
                    Assert.Equal("<form>發明</form>", ((StringToken)info["XmlData"]).Data);
                    Assert.Equal("<images></images>", ((StringToken)info["ImagesXml"]).Data);
                    Assert.False(info.ContainsKey("Empty"));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
