using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using System.Xml;
using DalvaTec.Html2Pdf;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Tokens;

namespace Tests
{
    /// <summary>What several test classes need alike: the install folder's base, copies of test data, answering dialogs, what a PDF carries,
    /// and the stand-in update server.</summary>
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
        /// Starts the stand-in server (UpdateServer.exe beside the tests) on a free 127.0.0.1 port, serving site, and
        /// waits until it listens; each line it prints goes to log. args follow the port (update slots).
        /// </summary>
        public static Process StartUpdateServer(string site, string args, List<string> log, out int port)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new Process { StartInfo = new ProcessStartInfo("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateServer.exe")}\" \"{site}\" {port} {args}") { UseShellExecute = false, RedirectStandardOutput = true } };
            server.OutputDataReceived += (s, e) => { lock (log) if (e.Data != null) log.Add(e.Data); };
            server.Start();
            server.BeginOutputReadLine();
            if (!WaitFor(() => { lock (log) return log.Any(l => l.StartsWith("UpdateServer listening")); }, 10))
                throw new TimeoutException("stand-in server did not start");
            return server;
        }

        /// <summary>Whether done() holds within the seconds, asked every 100 ms.</summary>
        public static bool WaitFor(Func<bool> done, int seconds)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
                if (done()) return true;
            return done();
        }

        /// <summary>A string the PDF carries in its document information.</summary>
        public static string PdfInfo(string pdf, string key)
        {
            using (PdfDocument doc = PdfDocument.Open(pdf))
                return ((StringToken)doc.Information.DocumentInformationDictionary.Data[key]).Data;
        }

        /// <summary>The form XML GeneratePDF puts into the PDF (XmlData).</summary>
        public static XmlDocument PdfXmlData(string pdf)
        {
            var xml = new XmlDocument();
            xml.LoadXml(PdfInfo(pdf, "XmlData"));
            return xml;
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
