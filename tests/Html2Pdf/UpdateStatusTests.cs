/*
 * Checks the update record that Helpform writes and reads, and the question the update window asks
 * when the server queues this client. The static constructor fixes the Html2Pdf folder before
 * UpdateCheck reads it, then takes the folder from UpdateCheck's own field, so the record path
 * matches the one the code uses. Each instance keeps the record's text; Dispose restores it, or
 * deletes the record if none existed before.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalvaTec;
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
            // The variable is set only when it is missing, and with a trailing slash, because the
            // record path is built by appending to it.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("Html2Pdf")))
                Environment.SetEnvironmentVariable("Html2Pdf", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
            Dir = (string)typeof(UpdateCheck).GetField("html2Pdf", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Record = Dir + @"Config\UpdateRecord.xml";
        }

        public UpdateStatusTests()
        {
            Directory.CreateDirectory(Dir + "Config");
            // A null here means no record existed, so Dispose deletes the one the test created.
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
            // Flow value 10 is reported as waiting for the update in the background.
            Assert.Equal("背景等待更新中", Helpform.CheckUpdateStatus());
        }

        [Fact]
        public void CheckUpdateStatus_WithoutRecord_ReportsNotUpdated()
        {
            File.Delete(Record);

            Assert.Equal("未更新", Helpform.CheckUpdateStatus());
        }

        [Fact]
        public void UpdateForm_UpdateThenNoToWaitingInTheBackground_AnswersCancel()
        {
            // the server queues this client: no URL yet
            var form = new UpdateForm("<UPDATE><VERSION_NO>1.0.1</VERSION_NO><MSG>QUEUE</MSG><QUEUE_NO>2</QUEUE_NO><FLOW_TYPE>UpdateByHand</FLOW_TYPE></UPDATE>");
            var texts = new List<string>();
            bool clicked = false;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    if (f != form)
                    {
                        // Every other modal form is treated as a message box: its text is kept and
                        // it is answered No.
                        texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.DialogResult = DialogResult.No;
                    }
                    else if (!clicked && f.IsHandleCreated)
                    {
                        // clicked limits the click to one, and IsHandleCreated waits until the
                        // window can take BeginInvoke.
                        clicked = true;
                        // 更新, after this tick: its question box is answered by the next ones
                        var update = (Button)typeof(UpdateForm).GetField("buttonno", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                        f.BeginInvoke(new Action(update.PerformClick));
                    }
            };
            timer.Start();
            DialogResult result;
            try { result = form.ShowDialog(); }
            finally { timer.Dispose(); form.Dispose(); }

            // Answering No to background waiting closes the window with Cancel; texts.Single shows
            // that exactly one question was asked.
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal("目前等待更新人數過多，是否確認於背景等待下載更新檔?", texts.Single());
        }
    }
}
