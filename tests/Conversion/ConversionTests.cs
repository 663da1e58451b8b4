using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ConvertParser;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Tokens;
using Xunit;

namespace Tests.Conversion
{
    public class ConversionTests : IDisposable
    {
        // the example HTML files (Word, Unicode) beside the test project: tests/data/Conversion
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "data", "Conversion");
        private readonly string dir = Path.Combine(Path.GetTempPath(), "conv_" + Guid.NewGuid().ToString("N"));

        static ConversionTests()
        {
            // the converter reads BaseDirectory + "config.xml" as the installed program does, where the base ends in a separator
            if (!AppDomain.CurrentDomain.BaseDirectory.EndsWith("/"))
                ((AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(AppDomain.CurrentDomain)).ApplicationBase = AppDomain.CurrentDomain.BaseDirectory + "/";
        }

        public ConversionTests()
        {
            foreach (string f in Directory.GetFiles(Data, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(dir, f.Substring(Data.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>Runs the action, closing each message box and ErrorWin it opens; returns their texts.</summary>
        private static List<string> Closing(Action action)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    FieldInfo box = typeof(DalvaTec.Html2Pdf.ErrorWin).GetField("txtMsg", BindingFlags.NonPublic | BindingFlags.Instance);
                    texts.Add(text != null ? (string)text.GetValue(f) : f is DalvaTec.Html2Pdf.ErrorWin ? ((RichTextBox)box.GetValue(f)).Text : f.Text);
                    f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return texts;
        }

        /// <summary>The XML a PDF carries in its document information (XmlData), as GeneratePDF writes it.</summary>
        private static XmlDocument XmlData(string pdf, string key = "XmlData")
        {
            using (PdfDocument doc = PdfDocument.Open(pdf))
            {
                var xml = new XmlDocument();
                xml.LoadXml(((StringToken)doc.Information.DocumentInformationDictionary.Data[key]).Data);
                return xml;
            }
        }

        [Fact]
        public void UtilityApplication_ConvertedAsConvertPanelDoes_GivesPdfWithItsXml()
        {
            string html = Path.Combine(dir, "utility-application.htm");
            var c = new ConvertHTML2PDF();
            c.setFormType("專利申請書");
            c.setConvertData(html, "新型專利申請書", false);

            List<string> shown = Closing(c.convertSingleFile);

            Assert.Empty(shown);
            XmlDocument xml = XmlData(Path.Combine(dir, "utility-application_[新型專利申請書].pdf"));
            Assert.Equal("utility-application", xml.DocumentElement.Name);
            Assert.Equal("折疊式手機支架", xml.SelectSingleNode("//utility-title-tw").InnerText);
        }
    }
}
