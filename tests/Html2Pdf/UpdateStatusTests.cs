using System;
using System.IO;
using System.Reflection;
using DalvaTec.Html2Pdf;
using DalvaTec.util;
using Xunit;

namespace Tests.Html2Pdf
{
    public class UpdateStatusTests : IDisposable
    {
        // UpdateCheck reads the Html2Pdf variable once; the record lives in <that folder>Config\UpdateRecord.xml
        private static readonly string Dir;
        private static readonly string Record;
        private readonly string saved;

        static UpdateStatusTests()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("Html2Pdf")))
                Environment.SetEnvironmentVariable("Html2Pdf", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
            Dir = (string)typeof(UpdateCheck).GetField("html2Pdf", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Record = Dir + @"Config\UpdateRecord.xml";
        }

        public UpdateStatusTests()
        {
            Directory.CreateDirectory(Dir + "Config");
            saved = File.Exists(Record) ? File.ReadAllText(Record) : null;
        }

        public void Dispose()
        {
            if (saved != null) File.WriteAllText(Record, saved);
            else File.Delete(Record);
        }

        [Fact]
        public void UpdateStatus_WritesFlow_CheckUpdateStatusReportsIt()
        {
            // UpdateForm/DrawingsEditor record "10" when the user waits for the update in the background
            Helpform.UpdateStatus("10");

            Assert.Equal("<UPDATE><FLOW>10</FLOW></UPDATE>", File.ReadAllText(Record));
            Assert.Equal("背景等待更新中", Helpform.CheckUpdateStatus());
        }

        [Fact]
        public void CheckUpdateStatus_WithoutRecord_ReportsNotUpdated()
        {
            File.Delete(Record);

            Assert.Equal("未更新", Helpform.CheckUpdateStatus());
        }
    }
}
