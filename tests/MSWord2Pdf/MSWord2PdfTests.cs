/*
 * Runs the MSWord2Pdf program under mono as a separate process on Word documents that headless
 * soffice makes from HTML forms copied into a fresh temporary folder for each test, then checks
 * its answer and the PDFs it writes. Run is the one path for every process: it starts in that
 * folder, feeds standard input, reads standard output and gives up after five minutes. Results
 * counts RESPONSE/RESULT blocks in the output, and TestSupport.PdfXmlData reads back the form XML
 * each PDF carries.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using Xunit;

namespace Tests.MSWord2Pdf
{
    /// <summary>
    /// MSWord2Pdf.exe started as a user starts it, in the install folder beside Html2Pdf.exe, on Word documents
    /// that LibreOffice saves from the example forms (tests/data/Conversion).
    /// </summary>
    public class MSWord2PdfTests : IDisposable
    {
        /// <summary>
        /// Trimming and then appending gives exactly one trailing slash, so Bin + "MSWord2Pdf.exe"
        /// forms a path whether or not the base already ended in one.
        /// </summary>
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        private static readonly string Data = Path.Combine(Bin, "..", "data", "Conversion");
        /// <summary>
        /// xunit builds a new instance for each test, so each test gets its own copy of the data
        /// here, and Dispose removes it again.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "w2p_" + Guid.NewGuid().ToString("N"));

        public MSWord2PdfTests()
        {
            TestSupport.CopyTree(Data, dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>Saves dir/name.htm as a Word document (docx or doc) into outDir.</summary>
        private string Word(string name, string format, string outDir = null)
        {
            outDir = outDir ?? dir;
            // The soffice profile lives inside the test folder and is deleted with it; the HTML
            // filter makes soffice read the .htm as a Writer document before converting it to
            // format.
            Run("soffice", "-env:UserInstallation=" + new Uri(Path.Combine(dir, "lo")).AbsoluteUri + " --headless --infilter=\"HTML (StarWriter)\" --convert-to "
                + format + " --outdir \"" + outDir + "\" \"" + Path.Combine(dir, name + ".htm") + "\"", "");
            // soffice keeps the base name and takes format as the extension:
            // "trademark-application" with "docx" gives outDir/trademark-application.docx.
            return Path.Combine(outDir, name + "." + format);
        }

        private string MSWord2Pdf(string args, string input = "")
        {
            return Run("mono", "\"" + Bin + "MSWord2Pdf.exe\" " + args, input);
        }

        private string Run(string file, string args, string input)
        {
            var psi = new ProcessStartInfo(file, args)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8, WorkingDirectory = dir
            };
            // Html2Pdf names the install folder for the started program; MONO_IOMAP=all lets mono
            // resolve paths case-insensitively and with backslashes.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["Html2Pdf"] = Bin;
            using (Process p = Process.Start(psi))
            {
                // Reading starts before the input is written, so a child that fills its output
                // pipe cannot block while the input is still being sent.
                Task<string> output = p.StandardOutput.ReadToEndAsync();
                p.StandardInput.Write(input);
                p.StandardInput.Close();
                if (!p.WaitForExit(300000))
                {
                    p.Kill();
                    throw new TimeoutException(file + " " + args);
                }
                return output.Result;
            }
        }

        private static int Results(string output, string result)
        {
            // result goes into the pattern unescaped, so it must be a plain word such as SUCCESS
            // or FAIL.
            return Regex.Matches(output, "<RESPONSE><RESULT>" + result + "</RESULT>").Count;
        }

        [Fact]
        public void File_GivesPdfWithItsXmlBesideTheDocumentAndSuccess()
        {
            string doc = Word("trademark-application", "docx");

            string output = MSWord2Pdf("\"" + doc + "\"");

            Assert.Equal(1, Results(output, "SUCCESS"));
            XmlDocument xml = TestSupport.PdfXmlData(Path.Combine(dir, "trademark-application_[商標註冊申請書].pdf"));
            Assert.Equal("綠葉", xml.SelectSingleNode("/trademark-application/denomination").InnerText);
            Assert.Equal("045MsWord64", xml.SelectSingleNode("//app-edit-type").InnerText);
        }

        [Fact]
        public void File_PdfCannotTakeItsName_GivesFailNotSuccess()
        {
            string doc = Word("trademark-application", "docx");
            // a link left at the output name whose folder is gone: the copy cannot write through it
            Run("ln", "-s /nonexistent/out.pdf \"trademark-application_[商標註冊申請書].pdf\"", "");

            string output = MSWord2Pdf("\"" + doc + "\"");

            Assert.Equal(0, Results(output, "SUCCESS"));
            // One FAIL and no SUCCESS: the conversion is not reported as done when the PDF cannot
            // be written under its name.
            Assert.Equal(1, Results(output, "FAIL"));
        }

        [Fact]
        public void CombinedFile_GivesPdfOfEachPart()
        {
            string doc = Word("invention-application", "doc");

            // /C splits a combined document, here into the application PDF and a separate
            // contact.pdf.
            string output = MSWord2Pdf("\"" + doc + "\" /C");

            Assert.Equal(1, Results(output, "SUCCESS"));
            Assert.Equal("折疊式手機支架", TestSupport.PdfXmlData(Path.Combine(dir, "invention-application_[發明專利申請書].pdf")).SelectSingleNode("//invention-title-tw").InnerText);
            Assert.Equal("contact", TestSupport.PdfXmlData(Path.Combine(dir, "contact.pdf")).DocumentElement.Name);
        }

        [Fact]
        public void Folder_ConvertsEachWordDocumentAndWebPage()
        {
            string folder = Directory.CreateDirectory(Path.Combine(dir, "D")).FullName;
            Word("utility-application", "docx", folder);
            File.Copy(Path.Combine(dir, "invention-claims.htm"), Path.Combine(folder, "invention-claims.htm"));

            // /D converts a whole folder: the .docx and the copied .htm each give one SUCCESS, so
            // two in all.
            string output = MSWord2Pdf("\"" + folder + "\" /D");

            Assert.Equal(2, Results(output, "SUCCESS"));
            Assert.Equal("utility-application", TestSupport.PdfXmlData(Path.Combine(folder, "utility-application_[新型專利申請書].pdf")).DocumentElement.Name);
            Assert.Equal("invention-specification-claims", TestSupport.PdfXmlData(Path.Combine(folder, "invention-claims.pdf")).DocumentElement.Name);
        }

        [Fact]
        public void Prompt_ConvertsTheTypedDocumentAndEndsWithTheInput()
        {
            string doc = Word("invention-specification", "docx");

            // With no arguments the program prompts: the path and /C arrive on standard input, the
            // newline ends the line, and closing input ends the program with its goodbye line.
            string output = MSWord2Pdf("", doc + " /C\n");

            Assert.Equal(1, Results(output, "SUCCESS"));
            Assert.EndsWith("0 ;bye bye....", output.TrimEnd());
            // The specification gives four PDFs, one per part, each named document_PART.pdf.
            foreach (string part in new[] { "ABSTRACT", "DESCRIPTION", "CLAIMS", "DRAWINGS" })
                Assert.True(File.Exists(Path.Combine(dir, "invention-specification_" + part + ".pdf")), part);
        }

        [Fact]
        public void ValidationError_GivesFailWithItsReasonAndNoPdf()
        {
            string html = Path.Combine(dir, "invention-application.htm");
            // Deletes the paragraph holding the field that the expected error names, so validation
            // fails before any PDF is made.
            File.WriteAllText(html, Regex.Replace(File.ReadAllText(html), "<p[^>]*><span[^>]*>【中文發明名稱】[^<]*</span></p>", ""), Encoding.Unicode);
            string doc = Word("invention-application", "docx");

            string output = MSWord2Pdf("\"" + doc + "\"");

            Assert.Equal(1, Results(output, "FAIL"));
            Assert.Contains("【發明專利申請書】【中文發明名稱】為必填項目", output);
            // Only the top level of the folder is searched, where the PDF would have been written.
            Assert.Empty(Directory.GetFiles(dir, "*.pdf"));
        }
    }
}
