/*
 * Runs the validator and the converter against sample forms copied into a fresh temp folder for
 * each test. Validate filters the form XML as conversion does, builds a File045 with a mapping
 * template from html2xml-mapping, runs ValidController.Valid, and returns each collected message
 * as showMsgInBox formats it. Contact fills the Applicant template for the basic-data mapping.
 * Convert takes ConvertHTML2PDF's single-file path, with TestSupport answering its dialog.
 * OpenedFile and DrawingsReport read what the converter produced on the side: files handed to
 * xdg-open, which a script placed first on PATH by the static constructor logs, and the
 * image-check form. Tests then check the messages, the report contents and that no PDF was
 * written.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ConvertParser;
using DalvaTec.Html2Pdf;
using DalvaTec.Validator;
using Xunit;

namespace Tests.Validator
{
    /// <summary>
    /// The validator as ConvertHTML2PDF runs it: File045 of the filtered form XML and its mapping template,
    /// ValidController.Valid(), MegCollect shown in ErrorWin and written to the error report; and the checks
    /// on the way (images, self-made characters). Forms in tests/data/Validator are Word-style "Unicode" pages.
    /// </summary>
    public class ValidatorTests : IDisposable
    {
        /// <summary>
        /// Sample forms shipped with the test output, one folder above the base directory.
        /// </summary>
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "data", "Validator");
        /// <summary>
        /// One folder for the whole class: the xdg-open script and the log it appends to, shared by
        /// all tests.
        /// </summary>
        private static readonly string Opened = Path.Combine(Path.GetTempPath(), "valid_opened_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// xunit makes a new instance per test, so each test gets its own copy of the forms.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "valid_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Valid applicant, with {0} the name type, {1} the ID number and {2} the Chinese name;
        /// every other element is fixed.
        /// </summary>
        private const string Applicant = "<applicant><ap-country>TW中華民國</ap-country><ap-name-type>{0}</ap-name-type><ap-tw-iid>{1}</ap-tw-iid>"
            + "<ap-tw-name>{2}</ap-tw-name><ap-en-name>WANG, DA-MING</ap-en-name><ap-living-country>TW中華民國</ap-living-country><ap-zip-code>100</ap-zip-code>"
            + "<ap-tw-address>臺北市中正區重慶南路一段1號</ap-tw-address><ap-tw-phone>02-23456789</ap-tw-phone></applicant>";

        static ValidatorTests()
        {
            TestSupport.InstallBase();
            // xdg-open stand-in that records what the converter opens for the user
            Directory.CreateDirectory(Opened);
            // The script appends its first argument and a newline to log, so opens from all tests
            // accumulate there.
            File.WriteAllText(Path.Combine(Opened, "xdg-open"), "#!/bin/sh\nprintf '%s\\n' \"$1\" >> '" + Opened + "/log'\n");
            Process.Start("chmod", "+x " + Path.Combine(Opened, "xdg-open")).WaitForExit();
            // Prepending the folder puts this xdg-open ahead of any other for the rest of the
            // process.
            Environment.SetEnvironmentVariable("PATH", Opened + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        public ValidatorTests()
        {
            // Tests may rewrite forms in dir or add new ones without touching the originals.
            TestSupport.CopyTree(Data, dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>Validates the form XML as ConvertHTML2PDF.convertSingleFile does; returns the messages as the error report writes them.</summary>
        private static List<string> Validate(string xml, string mapping, out bool result)
        {
            // Joined with a backslash, as the converter joins the mapping path.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html2xml-mapping\\" + mapping);
            // The XML goes through filterSpecAttribute first, as conversion does, before the
            // validator sees it.
            var vc = new ValidController(new List<File045> { new File045(new ConvertHTML2PDF().filterSpecAttribute(xml), path) });
            vc.Valid();
            // ValidResult and MegCollect are read only after Valid has run.
            result = vc.ValidResult;
            return vc.MegCollect.Select(m => m.showMsgInBox()).ToList();
        }

        private static List<string> Contact(string nameType, string id, string twName, out bool result)
        {
            // Wrapped in a contact element and checked against the 基本資料.xml mapping.
            return Validate("<contact>" + string.Format(Applicant, nameType, id, twName) + "</contact>", "基本資料.xml", out result);
        }

        /// <summary>Converts the page as ConvertPanel does for a single form.</summary>
        private static List<string> Convert(string html, string formType, string formName, DialogResult answer = DialogResult.No)
        {
            var c = new ConvertHTML2PDF();
            // Form type and data are set before convertSingleFile, as the panel does; the html
            // argument is the page's path.
            c.setFormType(formType);
            c.setConvertData(html, formName, false);
            // TestSupport.Answering gives answer to the question the converter asks and returns
            // the messages it shows; No is the default.
            return TestSupport.Answering(answer, c.convertSingleFile);
        }

        /// <summary>The last file the converter handed to xdg-open whose path matches <paramref name="pattern"/> (the stand-in writes it a moment later).</summary>
        private static string OpenedFile(string pattern)
        {
            string log = Path.Combine(Opened, "log"), hit = null;
            // Up to 50 reads 100 ms apart, about 5 seconds, because the script writes after the
            // converter hands the file over; the last match is taken so that files opened earlier
            // in the run don't count.
            for (int i = 0; i < 50 && hit == null; i++, Thread.Sleep(100))
                hit = File.Exists(log) ? File.ReadAllLines(log).LastOrDefault(l => Regex.IsMatch(l, pattern)) : null;
            // Fails the test when nothing matched in that time.
            Assert.NotNull(hit);
            return hit;
        }

        /// <summary>Waits for the image-check report (its own thread), reads its rows (message, has image) and closes it.</summary>
        private static List<string> DrawingsReport()
        {
            Form fm = null;
            // The report runs on its own thread; poll up to 100 times at 100 ms for it, and wait
            // for its handle too, because Invoke needs one.
            for (int i = 0; i < 100 && fm == null; i++)
            {
                Thread.Sleep(100);
                fm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is FmDrawingsValid && f.IsHandleCreated);
            }
            Assert.NotNull(fm);
            var rows = new List<string>();
            // Reading the grid and closing the form both run on the form's own thread through
            // Invoke.
            fm.Invoke(new Action(() =>
            {
                foreach (DataGridViewRow r in ((DataGridView)fm.Controls[0]).Rows)
                    rows.Add(r.Cells[0].Value + (r.Cells[1].Value is System.Drawing.Image ? " +image" : ""));
                fm.Close();
            }));
            return rows;
        }

        [Fact]
        public void CorrectContact_IsValid()
        {
            // A correct applicant gives no message and a true result.
            List<string> msgs = Contact("自然人", "A123456789", ",王大明", out bool result);

            Assert.Empty(msgs);
            Assert.True(result);
        }

        [Fact]
        public void TextStyleInAField_BreaksTheSchema_OneMessageNamingTheField()
        {
            // Bold markup inside the Chinese name is a single schema error, reported once with the
            // field's label.
            List<string> msgs = Contact("自然人", "A123456789", "王<b>大明</b>", out bool result);

            Assert.False(result);
            Assert.StartsWith("項目【中文姓名】請確認輸入的文字或空白不允許有文字樣式。", Assert.Single(msgs));
            // Each message ends with its code and a newline, as showMsgInBox formats it.
            Assert.EndsWith("[ER10030140]\n", msgs[0]);
        }

        [Fact]
        public void MissingRequiredFieldAndNoName_BreakTheOccurrenceAndChoiceRules()
        {
            // The name-type element and both names are left out.
            List<string> msgs = Validate("<contact><applicant><ap-country>TW中華民國</ap-country><ap-tw-iid>A123456789</ap-tw-iid><ap-living-country>TW中華民國</ap-living-country>"
                + "<ap-zip-code>100</ap-zip-code><ap-tw-address>臺北市中正區重慶南路一段1號</ap-tw-address><ap-tw-phone>02-23456789</ap-tw-phone></applicant></contact>", "基本資料.xml", out bool result);

            Assert.False(result);
            // the structure check runs first; the relation rules then add their own message about the name
            Assert.Equal(new[] { "【基本資料】【申請人】【身分種類】為必填項目。[ER10030140]\n", "【申請人】的【中文姓名】【英文姓名】應選擇一至二項填寫。[ER10030140]\n" }, msgs.Take(2));
        }

        [Fact]
        public void NationalIdWithWrongCheckDigit_BreaksTheRelationRule()
        {
            // The same ID with its last digit changed from 9 to 0, so the check digit no longer
            // fits.
            List<string> msgs = Contact("自然人", "A123456780", ",王大明", out bool result);

            Assert.False(result);
            Assert.Equal("第1位申請人的身分證明文件字號(身分證統一編號、居留證號或統一編號)格式錯誤。[ER10030093]\n", Assert.Single(msgs));
        }

        [Fact]
        public void FormBreakingEachRuleFamily_ShowsOneMessageEachInErrorWin_WritesTheReport_YesStops()
        {
            string html = Path.Combine(dir, "contact-errors.htm");

            // Answering Yes to the converter's question stops the conversion after the messages
            // are shown.
            List<string> shown = Convert(html, "基本資料表", "基本資料", DialogResult.Yes);

            // Three messages each end in a newline, so the split gives three lines plus an empty
            // fourth.
            string[] lines = shown[0].Split('\n');
            Assert.Equal(4, lines.Length);
            Assert.Equal("【基本資料】【申請人】【身分種類】為必填項目。[ER10030140]", lines[0]);
            Assert.StartsWith("項目【中文姓名】請確認輸入的文字或空白不允許有文字樣式。", lines[1]);
            Assert.EndsWith("[ER10030140]", lines[1]);
            Assert.Equal("第1位申請人的身分證明文件字號(身分證統一編號、居留證號或統一編號)格式錯誤。[ER10030093]", lines[2]);
            // The error report is named after the form with an eight-digit date and a six-digit
            // time, and is opened for the user.
            string report = OpenedFile(@"/error-基本資料-\d{8}-\d{6}\.txt$");
            // The report holds exactly the text shown, and is deleted whether or not that
            // assertion holds.
            try { Assert.Equal(shown[0], File.ReadAllText(report)); }
            finally { File.Delete(report); }
            // No PDF is written when validation fails.
            Assert.Empty(Directory.GetFiles(dir, "*.pdf"));
        }

        [Fact]
        public void SpecificationDrawingBelow300Dpi_StopsAndShowsTheImageReport()
        {
            // A drawing under 300 dpi: the image check stops conversion before the validator shows
            // any message.
            List<string> shown = Convert(Path.Combine(dir, "drawing-72dpi.htm"), "專利說明書", "發明圖式");

            // One row for the first drawing, with its reason and the image.
            Assert.Equal(new[] { "第1圖\n[長寬未達300dpi] +image" }, DrawingsReport());
            Assert.Empty(shown);
            Assert.Empty(Directory.GetFiles(dir, "*.pdf"));
        }

        [Fact]
        public void TrademarkImageNotSquare_StopsAndShowsTheImageReport()
        {
            Convert(Path.Combine(dir, "trademark-oblong.htm"), "商標申請書", "商標註冊申請書");

            // A single row carries both failed rules for the trademark image, shape and size.
            Assert.Equal(new[] { "商標圖樣\n[圖片必須正方形] \n[長寬必須為5公分~8公分] +image" }, DrawingsReport());
            Assert.Empty(Directory.GetFiles(dir, "*.pdf"));
        }

        [Fact]
        public void SelfMadeCharacter_StopsWithAWarningAndOpensTheMarkedCopy()
        {
            string html = Path.Combine(dir, "contact-ttc.htm");
            // One character of a name is replaced with U+E000, a private-use code point, and the
            // page is written as UTF-16 like the sample forms.
            File.WriteAllText(html, File.ReadAllText(Path.Combine(dir, "contact-errors.htm")).Replace("李小華", "李\uE000華"), Encoding.Unicode);

            List<string> shown = Convert(html, "基本資料表", "基本資料");

            // The only message shown is the self-made-character warning.
            Assert.Equal(new[] { "文件包含自造字元，請修正!!!" }, shown);
            // A marked copy, with TTC appended to the file name, is written beside the page and
            // opened.
            string marked = OpenedFile("contact-ttcTTC.htm$");
            Assert.Equal(Path.Combine(dir, "contact-ttcTTC.htm"), marked);
            // In the marked copy the character is wrapped in a red font tag.
            Assert.Contains("李<font color=\"Red\"  size=\"10\">\uE000</font>華", File.ReadAllText(marked));
            Assert.Empty(Directory.GetFiles(dir, "*.pdf"));
        }
    }
}
