/*
 * Runs the command-line converter as a separate mono process on copies of the sample HTML forms,
 * then checks its output lines, the PDFs it writes and the XML embedded in them. The forms are
 * copied into a unique folder whose last part, "my forms", contains a space; the quoting tests
 * depend on that space. An executable xdg-open script placed first on PATH appends each path it
 * receives to a file named opened, which lets the show option be checked. The helper writes
 * standard input and collects standard output, which drives both argument mode and interactive
 * mode.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Xunit;

namespace Tests.Html2PdfCMD
{
    /// <summary>
    /// Html2PdfCMD.exe started as 002 and a user start it, from the install folder, on copies of the example forms
    /// (tests/data/Conversion): it deletes the source HTML after a conversion.
    /// </summary>
    public class Html2PdfCMDTests : IDisposable
    {
        /// <summary>
        /// The path ends with "/" so that file names can be appended directly.
        /// </summary>
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        private static readonly string Data = Path.Combine(Bin, "..", "data", "Conversion");
        private readonly string dir = Path.Combine(Path.GetTempPath(), "cmd_" + Guid.NewGuid().ToString("N"), "my forms");

        public Html2PdfCMDTests()
        {
            TestSupport.CopyTree(Data, dir);
            // xdg-open stand-in that records the files show=1 opens
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\nprintf '%s\\n' \"$1\" >> \"$(dirname \"$0\")/opened\"\n");
            // The script must be executable for the converter to find and run it through PATH.
            Process.Start("chmod", "+x \"" + Path.Combine(dir, "xdg-open") + "\"").WaitForExit();
        }

        public void Dispose()
        {
            // Deleting the unique parent folder removes the copied forms and everything the
            // converter wrote.
            Directory.Delete(Path.GetDirectoryName(dir), true);
        }

        /// <summary>Runs Html2PdfCMD.exe with the arguments and standard input; returns its output lines.</summary>
        private string[] Html2PdfCMD(string args, string input = "")
        {
            var psi = new ProcessStartInfo("mono", "\"" + Bin + "Html2PdfCMD.exe\" " + args)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8, WorkingDirectory = Bin
            };
            // MONO_IOMAP=all lets Mono resolve Windows-style paths, including backslashes and case
            // differences.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["Html2Pdf"] = Bin;
            // dir comes first on PATH, so the xdg-open script there is found before any system
            // one.
            psi.EnvironmentVariables["PATH"] = dir + ":" + psi.EnvironmentVariables["PATH"];
            using (Process p = Process.Start(psi))
            {
                // Output is read asynchronously before any input is written, so a full output pipe
                // cannot stall the converter while the test is still writing or waiting.
                Task<string> output = p.StandardOutput.ReadToEndAsync();
                p.StandardInput.Write(input);
                // Closing standard input gives interactive mode its end of input, after which the
                // converter prints its closing line.
                p.StandardInput.Close();
                // The wait is at most 120 s; a hung converter is killed and the test fails, naming
                // its arguments.
                if (!p.WaitForExit(120000))
                {
                    p.Kill();
                    throw new TimeoutException(args);
                }
                return output.Result.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        private string Form(string name) => Path.Combine(dir, name + ".htm");

        [Fact]
        public void ArgumentMode_Drawings_GivesPdfWithTheXmlAndShowOpensIt()
        {
            string[] output = Html2PdfCMD("a0101_i_drawings \"" + Form("invention-drawings") + "\" show=1");

            Assert.StartsWith("0|+", output.Last());
            // The last line starts with 0|+ and ends with the success text.
            Assert.EndsWith("|+轉檔成功!!!", output.Last());
            XmlDocument xml = TestSupport.PdfXmlData(Path.Combine(dir, "invention-drawings.pdf"));
            Assert.Equal("invention-specification-drawings", xml.DocumentElement.Name);
            Assert.Equal("image001.jpg", xml.SelectSingleNode("//figure/img/@file").Value);
            Assert.Equal("03", xml.SelectSingleNode("//spec-edit-type").InnerText);
            // The converter deletes the source HTML once the conversion succeeds.
            Assert.False(File.Exists(Form("invention-drawings")));
            // xdg-open runs on after the converter has ended
            string opened = Path.Combine(dir, "opened");
            // This polls for up to 10 s until the PDF's path appears in the opened file.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(opened) && File.ReadAllLines(opened).Contains(Path.Combine(dir, "invention-drawings.pdf")), 10000));
        }

        [Fact]
        public void InteractiveMode_ListsKeysConvertsAQuotedPathAndAnswersTheRestUntilEndOfInput()
        {
            string[] output = Html2PdfCMD("", "H\n"
                + "P0101 \"" + Form("invention-application-error") + "\"\n"
                + "hello\n"
                + "A0101_I_DESCRIPTION " + Form("invention-description") + "\n"
                + "A0101_I_DESCRIPTION \"" + Form("invention-description") + "\"\n");

            // The H command lists each form key with its name.
            Assert.Contains("A0101_I_DRAWINGS：專利說明書-發明圖式", output);
            // a failed conversion is not run again by the next, unrecognised command
            Assert.Single(output, l => l == "表單編號：P0101");
            Assert.Contains("您輸入的指令   hello  無法辨識", output);
            // unquoted, the path ends at its space
            Assert.Contains("您輸入的指令   A0101_I_DESCRIPTION " + Form("invention-description") + "  無法辨識", output);
            // Of the four commands after H, only the quoted description path converts.
            Assert.Single(output, l => l.StartsWith("0|+"));
            Assert.Equal("0 ;bye bye....", output.Last());
            XmlDocument xml = TestSupport.PdfXmlData(Path.Combine(dir, "invention-description.pdf"));
            Assert.Equal("折疊式手機支架", xml.SelectSingleNode("//tw-invention-title").InnerXml);
            Assert.Equal("0005", xml.SelectSingleNode("//mode-for-invention/p/@general").Value);
        }

        [Fact]
        public void InteractiveMode_QuotedKeyThenAnUnquotedPath_IsConverted()
        {
            // The file is copied outside "my forms", so its path has no space from that folder
            // name and can be passed unquoted.
            string html = Path.Combine(Path.GetDirectoryName(dir), "description.htm");
            File.Copy(Form("invention-description"), html);

            string[] output = Html2PdfCMD("", "\"A0101_I_DESCRIPTION\" " + html + "\n");

            Assert.Contains("HTML檔案路徑：" + html, output);
            Assert.Single(output, l => l.StartsWith("0|+"));
        }

        [Fact]
        public void ValidationError_IsOneFailureLineWithTheMessagesAndWrittenToErrMessage()
        {
            string[] output = Html2PdfCMD("P0101 \"" + Form("invention-application-error") + "\"");

            string line = output.Last();
            // A leading -1 marks failure; all the validation messages share this one line, and
            // errMessage.txt in the install folder receives the same message.
            Assert.StartsWith("-1|+", line);
            Assert.Contains("|+驗證失敗!!! 發明專利表單結構驗證開始：", line);
            Assert.Contains("【發明專利申請書】【中文發明名稱】為必填項目。", line);
            Assert.DoesNotContain("list-seq", line);
            Assert.Contains("【中文發明名稱】為必填項目。", File.ReadAllText(Path.Combine(Bin, "errMessage.txt")));
            // A failed conversion leaves the source HTML in place and writes no PDF.
            Assert.True(File.Exists(Form("invention-application-error")));
            Assert.False(File.Exists(Path.Combine(dir, "invention-application-error.pdf")));
        }
    }
}
