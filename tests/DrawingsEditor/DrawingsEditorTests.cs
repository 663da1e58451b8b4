using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DrawingsEditor;
using Xunit;

namespace Tests.DrawingsEditor
{
    /// <summary>
    /// DrawingsEditor.exe's main window with its FmDrawingsEditor; the images (JPEG/TIFF with their dpi, made with
    /// ImageMagick) are in DrawingsEditor/data.
    /// </summary>
    public class DrawingsEditorTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DrawingsEditor", "data");
        private readonly string dir = Path.Combine(Path.GetTempPath(), "draw_" + Guid.NewGuid().ToString("N"));
        private readonly MainForm main = new MainForm();
        private readonly FmDrawingsEditor ed;

        public DrawingsEditorTests()
        {
            Directory.CreateDirectory(dir);
            main.Show();
            ed = (FmDrawingsEditor)Field(main, "fmDrawingsEditor");
        }

        public void Dispose()
        {
            main.Dispose();
            Directory.Delete(dir, true);
        }

        private static object Field(object o, string name) => o.GetType().GetField(name, Any).GetValue(o);
        private T Control<T>(string name) => (T)Field(ed, name);
        private void Call(string method) => typeof(FmDrawingsEditor).GetMethod(method, Any)
            .Invoke(ed, method.EndsWith("_Click") ? new object[] { null, EventArgs.Empty } : null);
        private static string[] Images(params string[] names) => names.Select(n => Path.Combine(Data, n)).ToArray();

        /// <summary>
        /// Runs the action; the file dialog it opens is answered with OK on these files, every message box and
        /// FmDrawingsValid is closed. Returns their texts (FmDrawingsValid: its message column, rows joined by |).
        /// </summary>
        private List<string> Answering(Action action, params string[] files)
        {
            var texts = new List<string>();
            // an empty folder: Mono's dialog makes no thumbnails, whose thread fails when the dialog closes first
            ((FileDialog)Field(ed, "openFileDialog1")).InitialDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DrawingsEditorTests-empty")).FullName;
            // and no file name: Mono opens the folder of the last file chosen instead
            ((FileDialog)Field(ed, "openFileDialog1")).FileName = "";
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    if (f is FmDrawingsValid)
                        texts.Add(string.Join("|", f.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value)));
                    else if (f.GetType().GetField("msgbox_text", Any) != null)
                        texts.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
                    if (f.GetType().Name == "DialogForm")
                    {
                        object dialog = Field(ed, "openFileDialog1");
                        typeof(FileDialog).GetField("fileNames", Any).SetValue(dialog, files);
                        // as its Open button does: the dialog then does not take the closing for Cancel
                        typeof(FileDialog).GetField("disable_form_closed_event", Any).SetValue(dialog, true);
                        f.DialogResult = DialogResult.OK;
                    }
                    else f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return texts;
        }

        private List<string> Select(params string[] names) => Answering(() => Call("btnSelImgs_Click"), Images(names));
        private List<string> Add(params string[] names) => Answering(() => Call("pbAddImg_Click"), Images(names));
        private string[] Listed() => Control<Panel>("panel4ImageList").Controls.OfType<RadioButton>().Select(r => r.Text).ToArray();

        [Fact]
        public void Selecting_BadNamesOrDuplicateLabels_RejectsTheWholeBatchAndResetsBrowsing()
        {
            Select("TW-0001[圖1].jpg", "[圖2]TW-0001.tif");
            System.Drawing.Image first = Control<PictureBox>("pictureBox1").Image;
            Call("btnNext_Click");
            Assert.Equal("[圖2]TW-0001.tif", Control<Label>("lbCurrentFileName").Text);
            // the image shown before is released
            Assert.Throws<ArgumentException>(() => first.Width);

            List<string> msg = Select("TW-0001[圖1].jpg", "TW-0002.jpg", "TW-0006[圖1].tif");
            Assert.Contains("\r\nTW-0002.jpg", msg.Single());
            Assert.Contains("[TW-0006[圖1].tif]命名規格衝突", msg.Single());
            Assert.Empty(Listed());
            Assert.False(Control<Button>("btnPrevious").Enabled);

            // browsing starts again at the first image of what is added next
            Assert.Empty(Add("TW-0001[圖1].jpg"));
            Assert.Equal("TW-0001[圖1].jpg", Control<Label>("lbCurrentFileName").Text);
            Assert.Contains("[TW-0001[圖1].jpg]與[TW-0009[圖1].jpg]命名規格衝突", Add("TW-0009[圖1].jpg").Single());
        }

        [Fact]
        public void Selecting_LowDpiCmykOrNonJpegImages_ShowsEachInFmDrawingsValidAndListsNone()
        {
            List<string> report = Select("TW-0001[圖1].jpg", "TW-0003[圖3]low.jpg", "TW-0004[圖4]cmyk.jpg", "TW-0005[圖5]png.jpg", "TW-0008[圖8]text.jpg");

            string[] rows = report.Single().Split('|');
            Assert.Equal(new[] { "TW-0003[圖3]low.jpg\n[長寬未達300dpi]", "TW-0004[圖4]cmyk.jpg\n[非RGB格式]" }, rows.Take(2));
            Assert.StartsWith("TW-0005[圖5]png.jpg", rows[2]);
            Assert.EndsWith("[非JPG或TIF格式]", rows[2]);
            Assert.Equal("TW-0008[圖8]text.jpg\n[非JPG或TIF格式]", rows[3]);
            Assert.Empty(Listed());
            Assert.Empty(Select("TW-0001[圖1].jpg", "[圖2]TW-0001.tif"));
            Assert.Equal(new[] { "TW-0001[圖1].jpg", "[圖2]TW-0001.tif" }, Listed());
        }

        [Fact]
        public void ExportHtml_WritesTheLabelledPageWithHeadingAndCopiesTheImages()
        {
            Select("TW-0001[圖1].jpg", "[圖2]TW-0001.tif", "TW-0007[圖3]square.jpg");
            Control<GroupBox>("groupBoxSelType").Controls.OfType<RadioButton>().Single(r => r.Text == "設計").Checked = true;
            string html = Path.Combine(dir, "draw.htm");
            typeof(FmDrawingsEditor).GetField("htmlFullName", Any).SetValue(ed, html);

            Assert.Equal(new[] { "匯出成功!!!" }, Answering(() => Call("ExpHtml")));

            string page = File.ReadAllText(html);
            Assert.DoesNotContain("##body##", page);
            Assert.Contains("【設計圖式】", page);
            Assert.Contains("(指定代表圖)", page);
            // the wide image is shrunk to the 676 px page width; the small one keeps its size
            Assert.Contains(@"<img src=""image/TW-0001[圖1].jpg"" name=""【圖1】"" alt=""【圖1】""  width=""675"" height=""149"" />", page);
            Assert.Contains(@"width=""40"" height=""30""", page);
            // a square one overshoots the width limit more, so it is shrunk to that width too
            Assert.Contains(@"alt=""【圖3】""  width=""675"" height=""675"" />", page);
            Assert.True(page.IndexOf(">【圖1】</font>") < page.IndexOf(">【圖2】</font>"));
            Assert.True(File.Exists(Path.Combine(dir, "image", "[圖2]TW-0001.tif")));

            // images already in the export's image folder are exported again in place
            Answering(() => Call("btnSelImgs_Click"), Directory.GetFiles(Path.Combine(dir, "image")));
            Assert.Equal(new[] { "匯出成功!!!" }, Answering(() => Call("ExpHtml")));
            // a folder that cannot be made beside the page
            typeof(FmDrawingsEditor).GetField("htmlFullName", Any).SetValue(ed, Path.Combine(html, "draw.htm"));
            Assert.Equal(new[] { "匯出失敗!!!" }, Answering(() => Call("ExpHtml")));
        }

        [Fact]
        public void ExportPdf_RunsHtml2PdfCMDAndThePdfCarriesTheDrawingsXml()
        {
            Select("TW-0001[圖1].jpg", "[圖2]TW-0001.tif");
            Call("btnNext_Click");
            Call("pictureBoxToTop_Click");
            string pdf = Path.Combine(dir, "draw.pdf");
            typeof(FmDrawingsEditor).GetField("pdfFullName", Any).SetValue(ed, pdf);

            Assert.Equal(new[] { "匯出成功!!!" }, Answering(() => Call("ExpPdf")));

            XmlDocument xml = TestSupport.PdfXmlData(pdf);
            Assert.Equal("invention-specification-drawings", xml.DocumentElement.Name);
            Assert.Equal(new[] { "圖2", "圖1" }, xml.SelectNodes("//figure/@figure-labels").Cast<XmlNode>().Select(n => n.Value));
        }

        [Fact]
        public void ExportPdf_ConverterFailure_ShowsTheReasonFromItsLastLine()
        {
            Select("TW-0006[圖6]16bit.tif");
            typeof(FmDrawingsEditor).GetField("pdfFullName", Any).SetValue(ed, Path.Combine(dir, "draw.pdf"));

            string msg = Answering(() => Call("ExpPdf")).Single();

            Assert.StartsWith("匯出失敗!!!\n", msg);
            Assert.Contains("Bits per sample 16", msg);
        }
    }
}
