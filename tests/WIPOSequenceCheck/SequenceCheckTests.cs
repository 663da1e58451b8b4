/*
 * Drives Main_WIPOSequenceCheck through reflection, with the form shown anew for each test. File
 * paths go into its private text boxes, and the start-check handler is invoked directly on the
 * test thread while a WinForms timer records and closes each dialog it opens. Check then reads the
 * three results from the private validWIPOResultData and pairs each with the description column of
 * the grid's DataTable. Sample listings come from the data folder; variants are written to a
 * per-test temp folder, including TwelveOfThird's listings for the count and overflow cases. The
 * export test captures the exported file through an xdg-open script put on PATH.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using MainForm = WIPOSequenceCheck.Main_WIPOSequenceCheck;

namespace Tests.WIPOSequenceCheck
{
    // Runs 開始比對 on Main_WIPOSequenceCheck as the button does; a timer answers the dialogs it opens.
    public class SequenceCheckTests : IDisposable
    {
        /// <summary>
        /// Private instance members: the form's controls, fields and handlers alike.
        /// </summary>
        const BindingFlags F = BindingFlags.NonPublic | BindingFlags.Instance;
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WIPOSequenceCheck", "data");
        readonly string tmp = Path.Combine(Path.GetTempPath(), "wipotest" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A new form per test, shown in the constructor so its controls have handles before any
        /// handler runs.
        /// </summary>
        readonly MainForm form = new MainForm();
        readonly List<string> messages = new List<string>();

        public SequenceCheckTests() { Directory.CreateDirectory(tmp); form.Show(); }
        public void Dispose() { form.Dispose(); Directory.Delete(tmp, true); }

        string Xml(string name) => File.ReadAllText(Path.Combine(Data, name));
        string Write(string name, string xml) { string p = Path.Combine(tmp, name); File.WriteAllText(p, xml); return p; }
        /// <summary>
        /// Reads a private field of the form; a wrong name makes GetField return null, and this
        /// line then throws.
        /// </summary>
        T Field<T>(string name) => (T)typeof(MainForm).GetField(name, F).GetValue(form);

        void Click(string handler)
        {
            // Forms open before the click; any form that appears after it is a dialog the handler
            // opened.
            var before = Application.OpenForms.Cast<Form>().ToList();
            // The WinForms timer ticks on this thread only while messages are pumped. A dialog's
            // modal loop pumps them, so the timer answers the dialog while the Invoke below is
            // blocked inside it.
            var t = new Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(x => !before.Contains(x));
                if (d == null) return;
                // Dialogs with a private msgbox_text field are recorded by that text and closed;
                // any other form is recorded by its title and answered through its AcceptButton.
                var text = (string)d.GetType().GetField("msgbox_text", F)?.GetValue(d);
                messages.Add(text ?? d.Text);
                if (text != null) d.Close(); else ((Button)d.AcceptButton).PerformClick();
            };
            t.Start();
            // The handler runs on the test thread with a null sender; the timer is disposed even
            // if the handler throws, so it cannot act on later forms.
            try { typeof(MainForm).GetMethod(handler, F).Invoke(form, new object[] { null, EventArgs.Empty }); }
            finally { t.Dispose(); }
        }

        // Each row as "mark|description", the mark from the results SET_DGV shows, the text from the grid's table.
        string[] Check(string tw, string en)
        {
            // The paths go into the form's text boxes as a user would type them.
            Field<TextBox>("tb_TW_Sequence").Text = tw;
            Field<TextBox>("tb_EN_Sequence").Text = en;
            Click("btn_StartCheck_Click");
            var r = Field<global::WIPOSequenceCheck.ValidWIPOResultData>("validWIPOResultData");
            // Only three marks exist, so the grid's table may hold at most three rows; row i takes
            // marks[i].
            var marks = new[] { r.DataRow1.ValidResult, r.DataRow2.ValidResult, r.DataRow3.ValidResult };
            return Field<DataTable>("dgv_DataTable").Rows.Cast<DataRow>().Select((row, i) => marks[i] + "|" + row["比對結果說明"]).ToArray();
        }

        // The third SequenceData block repeated 12 times with the given sequence.
        static string TwelveOfThird(string xml, string seq)
        {
            // a is where the third SequenceData block starts, with its four-space indent, and b is
            // the closing root tag; the text between is treated as the last block.
            int a = xml.IndexOf("    <SequenceData sequenceIDNumber=\"3\">"), b = xml.IndexOf("</ST26SequenceListing>");
            // The block is repeated 12 times with GLFGAIAGFI replaced, so a three-block listing
            // becomes fourteen blocks while SequenceTotalQuantity is left as it was.
            return xml.Substring(0, a) + string.Concat(Enumerable.Repeat(xml.Substring(a, b - a).Replace("GLFGAIAGFI", seq), 12)) + xml.Substring(b);
        }

        [Fact]
        public void MatchingPair_PassesAllThreeChecks()
        {
            var rows = Check(Path.Combine(Data, "TW_SequenceListing.xml"), Path.Combine(Data, "EN_SequenceListing.xml"));
            // All three checks pass, so the export button stays hidden and no dialog opens.
            Assert.Equal(new[] { "○|確認符合!!", "○|確認符合!!", "○|確認符合!!" }, rows);
            Assert.False(Field<Button>("btn_ExportSeqNum").Visible);
            Assert.Empty(messages);
        }

        [Fact]
        public void Check1_FileWithoutDoctypeFails_AndDtdErrorsAreShown()
        {
            string tw = Xml("TW_SequenceListing.xml");
            // Dropping the DOCTYPE fails check 1, and checks 2 and 3 then report ▲ instead of a
            // result.
            string noDoctype = Write("tw_nodoctype.xml", tw.Replace("<!DOCTYPE ST26SequenceListing PUBLIC \"-//WIPO//DTD Sequence Listing 1.3//EN\" \"ST26SequenceListing_V1_3.dtd\">", ""));
            var rows = Check(noDoctype, Path.Combine(Data, "EN_SequenceListing.xml"));
            Assert.Equal("╳|檢查中文本序列表XML發生錯誤，請確認序列表結構完整。", rows[0]);
            Assert.Equal("▲|未附中文本序列表，無須檢核", rows[1]);
            Assert.Equal("▲|僅附一種序列表，無須檢核", rows[2]);

            // Dropping the total quantity also fails check 1, and only this run opens a dialog,
            // which names the element.
            string noTotal = Write("tw_nototal.xml", tw.Replace("<SequenceTotalQuantity>3</SequenceTotalQuantity>", ""));
            Assert.Equal("╳|檢查中文本序列表XML發生錯誤，請確認序列表結構完整。", Check(noTotal, "")[0]);
            Assert.Contains("SequenceTotalQuantity", Assert.Single(messages));
        }

        [Fact]
        public void Check2_ApplicantWithoutChineseFails()
        {
            // The applicant name in the Chinese listing is replaced with an English one; only
            // check 2 fails.
            string tw = Write("tw_en_applicant.xml", Xml("TW_SequenceListing.xml").Replace(">台灣生物科技股份有限公司<", ">Taiwan Biotech Co., Ltd.<"));
            var rows = Check(tw, Path.Combine(Data, "EN_SequenceListing.xml"));
            Assert.Equal(new[] { "○|確認符合!!", "╳|中文本序列表XML之「申請人」尚未翻譯!!", "○|確認符合!!" }, rows);
        }

        [Fact]
        public void Check3_DifferingSequencesFailWithTheirNumbers()
        {
            string tw = Path.Combine(Data, "TW_SequenceListing.xml");
            // Sequences 2 and 3 differ and are listed in check 3's description, and the export
            // button appears.
            Assert.Equal("╳|比對失敗。\n比對失敗序列號：\n2,3", Check(tw, Path.Combine(Data, "EN_Mismatch.xml"))[2]);
            Assert.True(Field<Button>("btn_ExportSeqNum").Visible);
            // The grid as Mono shows it: NewDGV's widths, an icon column, the three lines of row 3 in view.
            var grid = Field<DataGridView>("dgv_CkeckState");
            // Column widths of 48, 165, 48 and 340, with the 結果 column showing an image.
            Assert.Equal(new[] { 48, 165, 48, 340 }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Width));
            Assert.IsType<DataGridViewImageColumn>(grid.Columns["結果"]);
            // Row 3 is tall enough for three lines of the default font plus 18 px.
            Assert.True(grid.Rows[2].Height >= 3 * grid.DefaultCellStyle.Font.Height + 18);

            // Fourteen sequence blocks against the Chinese listing's three give a count mismatch,
            // with no numbers to export.
            string en12 = Write("en12.xml", TwelveOfThird(Xml("EN_SequenceListing.xml"), "GLFGAIAGFI"));
            Assert.Equal("╳|比對失敗。\n比對序列號異常：\n序列號總數比對不符!!", Check(tw, en12)[2]);
            Assert.False(Field<Button>("btn_ExportSeqNum").Visible);
        }

        [Fact]
        public void Export_WritesEveryMismatchAndOpensTheFile()
        {
            // xdg-open stand-in that records the file it is asked to open.
            string opened = Path.Combine(tmp, "opened"), path = Environment.GetEnvironmentVariable("PATH");
            // The script writes the path to a .part file and then renames it, so the test never
            // reads a partly written path.
            File.WriteAllText(Path.Combine(tmp, "xdg-open"), "#!/bin/sh\nprintf '%s' \"$1\" > '" + opened + ".part' && mv '" + opened + ".part' '" + opened + "'\n");
            Process.Start("chmod", "+x " + Path.Combine(tmp, "xdg-open")).WaitForExit();
            string tw = Write("tw12.xml", TwelveOfThird(Xml("TW_SequenceListing.xml"), "GLFGAIAGFI"));
            string en = Write("en12.xml", TwelveOfThird(Xml("EN_SequenceListing.xml"), "GLFGAIAGFL"));
            // Blocks 3 to 14 differ, twelve numbers in all; the grid lists the first ten and
            // refers to the export for the rest.
            Assert.Equal("╳|比對失敗。\n比對失敗序列號：\n3,4,5,6,7,8,9,10,11,12...(詳細完整請參考\"匯出序列號超出比對結果\")", Check(tw, en)[2]);

            // PATH is changed only around the export, so the script is found there and nowhere
            // else.
            Environment.SetEnvironmentVariable("PATH", tmp + ":" + path);
            try { Click("btn_ExportSeqNum_Click"); }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
            // Poll up to about 5 seconds for the script's file, which holds the path of the
            // exported text.
            for (int i = 0; i < 50 && !File.Exists(opened); i++) System.Threading.Thread.Sleep(100);
            string txt = File.ReadAllText(opened);
            // The export holds every failed number, 3 to 14, not only the first ten.
            try { Assert.Equal("比對失敗。\n比對失敗序列號：\n3,4,5,6,7,8,9,10,11,12,13,14", File.ReadAllText(txt)); }
            finally { File.Delete(txt); }
        }

        [Fact]
        public void StartWithoutFiles_ShowsTheCodesMessages()
        {
            // Empty paths, then a path to a nonexistent file, each open one dialog, recorded in
            // order.
            Check("", "");
            Check(Path.Combine(tmp, "missing.xml"), "");
            Assert.Equal(new[] { "請至少選擇一種序列表後再進行比對檢查!!", "中文本序列表檔案不存在!!\n請確認後再進行比對檢查!" }, messages);
            // The state label reads 比對完成 even when nothing was checked.
            Assert.Equal("比對完成", Field<Label>("lb_CheckState").Text);
        }
    }
}
