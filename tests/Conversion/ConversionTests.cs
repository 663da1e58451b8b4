/*
 * Converts the sample HTML files with ConvertHTML2PDF, calling it in the same ways as the two
 * converter windows, and reads the XML and images back out of the PDFs it writes. A static
 * constructor prepares the run once: it makes the progress log folder and puts a recording
 * xdg-open script first on PATH. Each test then converts a fresh copy of the data folder, which is
 * deleted afterwards. Every dialog is closed by TestSupport.Answering, and its texts show whether
 * a conversion reported success, a validation error or nothing. The tests cover single-file
 * conversion, merged documents cut into parts, validation failures with their written report, and
 * the large-file path with password zips.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using ConvertParser;
using DalvaTec.Html2Pdf;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Tests.Conversion
{
    /// <summary>
    /// Converts the example HTML files (tests/data/Conversion, Word "Unicode" web pages) through
    /// ConvertHTML2PDF as ConvertPanel (MainForm) and MainForm2 call it, and reads the XML back out
    /// of the PDF's document information.
    /// </summary>
    public class ConversionTests : IDisposable
    {
        /// <summary>
        /// Resolved from the test binaries folder up to tests/data/Conversion.
        /// </summary>
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "data", "Conversion");
        /// <summary>
        /// Holds the recording script and the "log" file it writes. It is one folder per run,
        /// shared by all tests.
        /// </summary>
        private static readonly string Opened = Path.Combine(Path.GetTempPath(), "conv_opened_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A per-test working copy, so files written or changed by one test do not reach another.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "conv_" + Guid.NewGuid().ToString("N"));

        static ConversionTests()
        {
            TestSupport.InstallBase();
            // Program.Main makes the progress log folder the large-file path writes to
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DetailedLogs");
            // xdg-open stand-in that records the file the converter opens for the user
            Directory.CreateDirectory(Opened);
            // The script writes its first argument to "part" and then renames it to "log". A
            // reader polling for "log" therefore never sees a half-written path.
            File.WriteAllText(Path.Combine(Opened, "xdg-open"), "#!/bin/sh\nprintf '%s' \"$1\" > '" + Opened + "/part' && mv '" + Opened + "/part' '" + Opened + "/log'\n");
            Process.Start("chmod", "+x " + Path.Combine(Opened, "xdg-open")).WaitForExit();
            // Putting the folder first on PATH makes the script be found before any system
            // xdg-open.
            Environment.SetEnvironmentVariable("PATH", Opened + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        public ConversionTests()
        {
            TestSupport.CopyTree(Data, dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>Runs the action, closing each message box and ErrorWin it opens (ErrorWin answers No); returns their texts.</summary>
        private static List<string> Closing(Action action) => TestSupport.Answering(DialogResult.No, action);

        /// <summary>MainForm2's 執行轉檔: the form is found from the file, merged documents are cut into their parts.</summary>
        private static List<string> ConvertAsMainForm2(string html)
        {
            return Closing(() =>
            {
                // The root is the text between the first 【 and the first 】. For "…【摘要】…" it is
                // "摘要". The keyword list holds every bracketed heading, brackets included.
                string allTxt = new Html2XmlParser().getHtmlAllText(html);
                string root = allTxt.Substring(allTxt.IndexOf("【") + 1, allTxt.IndexOf("】") - allTxt.IndexOf("【") - 1);
                List<string> keyWords = Regex.Matches(allTxt, "【[^】]*】").Cast<Match>().Select(m => m.Value).ToList();
                var c = new ConvertHTML2PDF { HtmlPath = html };
                // AutoJudgeConvert decides from the root and headings whether the file is a merged
                // document. Only then is the merge XPath used, and it must be non-empty.
                c.IsWithBaseInf = c.AutoJudgeConvert(root, keyWords);
                if (c.IsWithBaseInf)
                {
                    string xpath = c.getCombConvertXPath(keyWords);
                    Assert.NotEqual("", xpath);
                    if (c.CombConvert4MSO(xpath, string.Empty)) c.GeneratePDF(c.HTML045s);
                }
                else
                {
                    // An unmerged file must have its form type recognised before the single-file
                    // conversion runs. A PDF is generated only when that conversion returns true.
                    Assert.True(c.queryFormType());
                    if (c.convertSingleFile4MSO()) c.GeneratePDF(c.HTML045s);
                }
            });
        }

        [Fact]
        public void UtilityApplication_ConvertedAsConvertPanelDoes_GivesPdfNamedForTheFormWithItsXml()
        {
            string html = Path.Combine(dir, "utility-application.htm");
            var c = new ConvertHTML2PDF();
            c.setFormType("專利申請書");
            c.setConvertData(html, "新型專利申請書", false);

            // A successful single conversion shows no dialog at all.
            Assert.Empty(Closing(c.convertSingleFile));

            // ReName 1: "<html>_[<form>].pdf"
            XmlDocument xml = TestSupport.PdfXmlData(Path.Combine(dir, "utility-application_[新型專利申請書].pdf"));
            Assert.Equal("utility-application", xml.DocumentElement.Name);
            Assert.Equal("折疊式手機支架", xml.SelectSingleNode("/utility-application/utility-title-tw").InnerText);
            // The check list names the drawings file as drawings.pdf.
            Assert.Equal("drawings.pdf", xml.SelectSingleNode("/utility-application/check-list/drawing02").InnerText);
        }

        [Fact]
        public void ApplicationWithBaseInformation_MergedAsConvertPanelDoes_GivesApplicationAndContactPdfs()
        {
            string html = Path.Combine(dir, "invention-application.htm");
            var c = new ConvertHTML2PDF();
            c.setFormType("專利申請書");
            c.setConvertData(html, "發明專利申請書", true);

            // The merged path shows exactly one success message.
            Assert.Equal(new[] { "轉檔成功!!!" }, Closing(c.convertWithBaseInf));

            XmlDocument app = TestSupport.PdfXmlData(Path.Combine(dir, "invention-application_APPLICATION.pdf"));
            Assert.Equal("折疊式手機支架", app.SelectSingleNode("/invention-application/invention-title-tw").InnerText);
            // the base information part is named after the application's 【基本資料表】 entry
            Assert.Equal("contact.pdf", app.SelectSingleNode("//check-list/contact").InnerText);
            XmlDocument contact = TestSupport.PdfXmlData(Path.Combine(dir, "contact.pdf"));
            Assert.Equal("A123456789", contact.SelectSingleNode("/contact/applicant/ap-tw-iid").InnerText);
            // The intermediate HTML for the application part is deleted after conversion.
            Assert.False(File.Exists(Path.Combine(dir, "invention-application_APPLICATION.htm")));
        }

        [Fact]
        public void ApplicationWithBaseInformation_FailingValidation_ReportsNoSuccess()
        {
            string html = Path.Combine(dir, "invention-application.htm");
            // Blanking the title makes validation fail. The file is rewritten as Encoding.Unicode,
            // which is how these pages are stored.
            File.WriteAllText(html, File.ReadAllText(html).Replace("折疊式手機支架", ""), Encoding.Unicode);
            var c = new ConvertHTML2PDF();
            c.setFormType("專利申請書");
            c.setConvertData(html, "發明專利申請書", true);

            List<string> shown = Closing(c.convertWithBaseInf);

            // Exactly one message is shown, and it starts with the blank-title error.
            Assert.StartsWith("【中文發明名稱】不可空白", Assert.Single(shown));
            // No PDF is written when validation fails.
            Assert.Empty(Directory.GetFiles(dir, "*.pdf"));
            // Error reports go to the program folder, not the working copy, so they are removed
            // here.
            foreach (string report in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "error-發明專利申請書-*.txt")) File.Delete(report);
        }

        [Fact]
        public void InventionSpecification_ConvertedAsMainForm2Does_IsCutIntoItsFourParts()
        {
            Assert.Empty(ConvertAsMainForm2(Path.Combine(dir, "invention-specification.htm")));

            // Each part is named "<html>_<PART>.pdf", and its XML root names the part.
            Assert.Equal("invention-specification-abstract", TestSupport.PdfXmlData(Path.Combine(dir, "invention-specification_ABSTRACT.pdf")).DocumentElement.Name);
            XmlDocument description = TestSupport.PdfXmlData(Path.Combine(dir, "invention-specification_DESCRIPTION.pdf"));
            // The first description paragraph is numbered "0003".
            Assert.Equal("0003", description.SelectSingleNode("//disclosure/p/@general").Value);
            // The claims part carries two claim01 elements.
            Assert.Equal(2, TestSupport.PdfXmlData(Path.Combine(dir, "invention-specification_CLAIMS.pdf")).SelectNodes("//claim01").Count);
            string drawings = Path.Combine(dir, "invention-specification_DRAWINGS.pdf");
            Assert.Equal("第1圖", TestSupport.PdfXmlData(drawings).SelectSingleNode("//figure/@figure-labels").Value);
            var images = new XmlDocument();
            // The drawings PDF also holds an ImagesXml info entry with each image as base64. It
            // must decode to the exact bytes of the source jpg.
            images.LoadXml(TestSupport.PdfInfo(drawings, "ImagesXml"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "invention-specification.files", "image001.jpg")),
                Convert.FromBase64String(images.SelectSingleNode("/images/image[@fileName='image001.jpg']").InnerText));
        }

        /// <summary>An ampersand in the goods list is text to check, not markup.</summary>
        [Fact]
        public void TrademarkGoodsWithAnAmpersand_AreValidatedAndCarriedAsWritten()
        {
            string html = Path.Combine(dir, "trademark-application.htm");
            // In the page source the ampersand is an entity; the items text must hold a plain "&".
            // The goods are joined with full-width semicolons.
            File.WriteAllText(html, File.ReadAllText(html).Replace("餅乾", "餅乾&amp;糖果"), Encoding.Unicode);

            Assert.Empty(ConvertAsMainForm2(html));

            XmlDocument xml = TestSupport.PdfXmlData(Path.Combine(dir, "trademark-application_[商標註冊申請書].pdf"));
            Assert.Equal("咖啡；茶葉；餅乾&糖果", xml.SelectSingleNode("//goodsandservicelist/items").InnerText);
        }

        [Fact]
        public void TrademarkApplication_ConvertedAsMainForm2Does_GivesPdfWithXmlAndTheMarkImage()
        {
            Assert.Empty(ConvertAsMainForm2(Path.Combine(dir, "trademark-application.htm")));

            string pdf = Path.Combine(dir, "trademark-application_[商標註冊申請書].pdf");
            XmlDocument xml = TestSupport.PdfXmlData(pdf);
            Assert.Equal("咖啡；茶葉；餅乾", xml.SelectSingleNode("//goodsandservicelist/items").InnerText);
            // The mark image is referenced by file name in the XML and is also embedded in
            // ImagesXml.
            Assert.Equal("image001.jpg", xml.SelectSingleNode("//cl-mark-representation/img/@file").Value);
            Assert.Contains("fileName=\"image001.jpg\"", TestSupport.PdfInfo(pdf, "ImagesXml"));
        }

        [Fact]
        public void ApplicationMissingARequiredField_ShowsErrorWinAndOpensTheWrittenReport()
        {
            string html = Path.Combine(dir, "invention-application-error.htm");
            var c = new ConvertHTML2PDF();
            c.setFormType("專利申請書");
            c.setConvertData(html, "發明專利申請書", false);

            // A missing required field shows one dialog, whose text names the form and the field.
            List<string> shown = Closing(c.convertSingleFile);

            Assert.Single(shown);
            Assert.Contains("【發明專利申請書】【中文發明名稱】為必填項目。", shown[0]);
            string log = Path.Combine(Opened, "log");
            // The report is opened by a separate process, so the test polls for up to 50 × 100 ms,
            // about 5 seconds, for the log.
            for (int i = 0; i < 50 && !File.Exists(log); i++) System.Threading.Thread.Sleep(100);
            string report = File.ReadAllText(log);
            // The report file is named "error-<form>-<8 digits>-<6 digits>.txt".
            Assert.Matches(@"/error-發明專利申請書-\d{8}-\d{6}\.txt$", report);
            Assert.Contains("【中文發明名稱】為必填項目。", File.ReadAllText(report));
            File.Delete(report);
        }

        [Fact]
        public void LargeFilePath_Specification_GivesPdfsWithPasswordZipsOfXmlAndImages()
        {
            // The large-file path runs with no dialog. It writes a zip next to each part PDF.
            Assert.Empty(Closing(() => MainForm2.backgroundWorker1_DoWork_Big(Path.Combine(dir, "invention-specification.htm"))));

            string pdf = Path.Combine(dir, "invention-specification_DRAWINGS.pdf");
            var big = new XmlDocument();
            big.LoadXml(TestSupport.PdfInfo(pdf, "Big-fileXml"));
            using (var zip = new ZipFile(Path.Combine(dir, "invention-specification_DRAWINGS.zip")))
            {
                // The PDF's Big-fileXml entry holds the zip password as base64 of UTF-8 text. The
                // zip holds XmlData.xml and the part's images.
                zip.Password = Encoding.UTF8.GetString(Convert.FromBase64String(big.SelectSingleNode("//zip").InnerText));
                var xml = new XmlDocument();
                xml.Load(zip.GetInputStream(zip.GetEntry("XmlData.xml")));
                Assert.Equal("invention-specification-drawings", xml.DocumentElement.Name);
                Assert.NotNull(zip.GetEntry("image001.jpg"));
            }
            // A zip is written for the abstract part as well, not only for drawings.
            Assert.True(File.Exists(Path.Combine(dir, "invention-specification_ABSTRACT.zip")));
        }

        [Theory]
        [InlineData("摘要")]
        [InlineData("說明書")]
        public void AutoJudgeConvert_ShortRootName_IsNotMerged(string root)
        {
            // Each of these roots alone, even with both headings present, is not treated as a
            // merged document.
            Assert.False(new ConvertHTML2PDF().AutoJudgeConvert(root, new List<string> { "【摘要】", "【說明書】" }));
        }
    }
}
