using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalvaTec.Html2Pdf;

namespace Tests
{
    /// <summary>What several test classes need alike: the install folder's base, copies of test data, and answering dialogs.</summary>
    internal static class TestSupport
    {
        /// <summary>
        /// xunit under mono sets the test domain's base without the trailing separator that an installed program's
        /// base has and that the code's BaseDirectory + "config.xml" paths need: this adds it.
        /// </summary>
        public static void InstallBase()
        {
            if (!AppDomain.CurrentDomain.BaseDirectory.EndsWith("/"))
                ((AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(AppDomain.CurrentDomain)).ApplicationBase = AppDomain.CurrentDomain.BaseDirectory + "/";
        }

        /// <summary>Copies every file below from to the same place below to.</summary>
        public static void CopyTree(string from, string to)
        {
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, f.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(f, target);
            }
        }

        /// <summary>
        /// Runs the action, answering each modal window it opens: ErrorWin with <paramref name="answer"/>, every other
        /// one closed. Returns their texts.
        /// </summary>
        public static List<string> Answering(DialogResult answer, Action action)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    FieldInfo box = typeof(ErrorWin).GetField("txtMsg", BindingFlags.NonPublic | BindingFlags.Instance);
                    texts.Add(text != null ? (string)text.GetValue(f) : f is ErrorWin ? ((RichTextBox)box.GetValue(f)).Text : f.Text);
                    if (f is ErrorWin) f.DialogResult = answer; else f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return texts;
        }
    }
}
