/*
 * Drives the update checker as a separate process through a private install folder, a temp folder
 * and a local update server with a single update slot. The constructor builds all three, copies
 * the checker and its libraries into the install folder, and points UpdateFolder's static folders
 * and the environment there. StartChecker writes the FLOW record and the items file and starts the
 * checker; each test then reads its state back from UpdateRecord.xml, the downloaded files, the
 * server's request lines and both logs. Dispose kills the checker found by its command line, stops
 * the server and restores everything before deleting the tree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using DalvaTec.util;
using Xunit;

namespace Tests.UpdateRollCheck
{
    /// <summary>
    /// Html2PdfUpdaterCheck.exe (004) as 006 starts it for a queued client: UpdateFolder.CopyToTemp and CreateRoCheck
    /// into a private temp folder (TMPDIR) for a private install folder (the Html2Pdf variable), against the stand-in
    /// server (UpdateServer.exe beside the tests) started here on 127.0.0.1 and stopped after. The checker asks every
    /// 30 s; no test answers its question: each ends the checker once the state is there.
    /// </summary>
    public class RollCheckTests : IDisposable
    {
        static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
        const string Package = "pkg/Html2Pdf_1.0.1.zip";
        /// <summary>
        /// The package's bytes, written to the site and compared with what the checker downloads.
        /// </summary>
        static readonly byte[] Zip = Encoding.UTF8.GetBytes("package 1.0.1");
        readonly string root = Path.Combine(Path.GetTempPath(), "RollCheckTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// inst ends in a slash because the paths below are built by appending names to it.
        /// </summary>
        readonly string inst, temp, site, server;
        readonly string[] savedEnv;
        readonly object[] savedFolder;
        /// <summary>
        /// Lines the server prints, counted by Served; guarded by a lock because the server's
        /// output arrives on another thread.
        /// </summary>
        readonly List<string> served = new List<string>();
        readonly Process stand;
        static readonly string[] Env = { "Html2Pdf", "TMPDIR", "MONO_IOMAP" };
        static readonly FieldInfo[] Folder = { typeof(UpdateFolder).GetField("html2Pdf", BindingFlags.NonPublic | BindingFlags.Static),
            typeof(UpdateFolder).GetField("tempPath", BindingFlags.NonPublic | BindingFlags.Static) };

        public RollCheckTests()
        {
            inst = Path.Combine(root, "inst") + "/";
            temp = Path.Combine(root, "tmp", "Html2Pdf");
            site = Path.Combine(root, "site");
            Directory.CreateDirectory(Path.Combine(inst, "Config"));
            Directory.CreateDirectory(Path.Combine(site, "pkg"));
            File.WriteAllBytes(Path.Combine(site, Package), Zip);
            File.WriteAllText(Path.Combine(site, "clientupdate.xml"), "<update><update-item><update-type>ALL</update-type><version-num>1.0.0</version-num></update-item>"
                + "<update-item><update-type>ALL</update-type><version-num>1.0.1</version-num><url>" + Package + "</url></update-item></update>");
            File.WriteAllText(inst + "clientupdate.xml", "<update><update-item><update-type>ALL</update-type><version-num>1.0.0</version-num></update-item></update>");
            // The checker and the programs it starts are copied so they run from the private
            // install folder.
            foreach (var f in new[] { "Html2PdfUpdaterCheck.exe", "Html2PdfUpdaterCheck.exe.config", "Html2PdfUpdater.exe", "Html2PdfUpdater.exe.config",
                "Html2Pdf.exe", "Html2Pdf.exe.config", "log4net.dll", "ICSharpCode.SharpZipLib.dll" })
                File.Copy(Path.Combine(Base, f), inst + f);

            // "1" is the number of update slots, so a second client has to queue.
            stand = TestSupport.StartUpdateServer(site, "1", served, out int port);
            server = $"http://127.0.0.1:{port}/";
            File.WriteAllText(inst + "config.xml", $"<configuration><setting name=\"UpdateServerUrl\"><value>{server}</value></setting></configuration>");

            // the checker finds the install folder and its temp folder as 006 left them for it
            savedFolder = Folder.Select(f => f.GetValue(null)).ToArray();
            savedEnv = Env.Select(Environment.GetEnvironmentVariable).ToArray();
            // Processes started from here inherit these: TMPDIR puts the temp root at root/tmp,
            // whose Html2Pdf subfolder is temp.
            Environment.SetEnvironmentVariable("Html2Pdf", inst);
            Environment.SetEnvironmentVariable("TMPDIR", Path.Combine(root, "tmp"));
            Environment.SetEnvironmentVariable("MONO_IOMAP", "all");
            Folder[0].SetValue(null, inst);
            Folder[1].SetValue(null, temp);
        }

        public void Dispose()
        {
            // the checker that CreateRoCheck started: the one process whose command line names this test's folder
            foreach (var dir in Directory.GetDirectories("/proc"))
                try
                {
                    // A pid folder of a process that has ended, or an unreadable cmdline, throws
                    // and is skipped.
                    if (int.TryParse(Path.GetFileName(dir), out int pid) && File.ReadAllText(dir + "/cmdline").Contains(temp))
                        Process.GetProcessById(pid).Kill();
                }
                catch (Exception) { }
            if (!stand.HasExited) stand.Kill();
            stand.WaitForExit();
            for (int i = 0; i < Env.Length; i++) Environment.SetEnvironmentVariable(Env[i], savedEnv[i]);
            for (int i = 0; i < Folder.Length; i++) Folder[i].SetValue(null, savedFolder[i]);
            // Gives the killed processes a moment to let go of their files before the tree is
            // deleted.
            Thread.Sleep(500);
            Directory.Delete(root, true);
        }

        /// <summary>006's hand-over: UpdateRecord FLOW, the items file in temp, then the checker started.</summary>
        void StartChecker(string flow, string items)
        {
            File.WriteAllText(inst + @"Config\UpdateRecord.xml", $"<UPDATE><FLOW>{flow}</FLOW></UPDATE>");
            // Order matters: FLOW and the items file are in place before CreateRoCheck starts the
            // checker.
            UpdateFolder.CopyToTemp(items);
            UpdateFolder.CreateRoCheck();
        }

        /// <summary>
        /// A QUEUE reply with no URL, as a waiting client holds it; queueNo reappears in the later
        /// log lines.
        /// </summary>
        static string Queued(string queueNo) => "<UPDATE><VERSION_NO>1.0.1</VERSION_NO><OLD_VERSION_NO>1.0.0</OLD_VERSION_NO><UPDATE_TYPE>ALL</UPDATE_TYPE><MSG>QUEUE</MSG>"
            + $"<QUEUE_NO>{queueNo}</QUEUE_NO><FLOW_TYPE>UpdateByAuto</FLOW_TYPE><exec>MSWord2Pdf.exe</exec></UPDATE>";

        string Flow() => File.ReadAllText(inst + "Config/UpdateRecord.xml");
        /// <summary>
        /// Tab-separated lines the server writes, such as updateStart, HTML2PDF, FALSE, 2; empty
        /// until the first one.
        /// </summary>
        string Log() => File.Exists(Path.Combine(site, "UpdateVersionLog.txt")) ? File.ReadAllText(Path.Combine(site, "UpdateVersionLog.txt")) : "";
        string CheckerLog() => File.Exists(Path.Combine(temp, "log", "Html2PdfUpdaterCheck.log")) ? File.ReadAllText(Path.Combine(temp, "log", "Html2PdfUpdaterCheck.log")) : "";
        int Served(string path) { lock (served) return served.Count(l => l.Contains(path)); }

        [Fact]
        public void QueuedClient_WaitsWhileQueued_DownloadsAndVerifiesWhenServiceGivesUrls()
        {
            // a first client holds the only slot
            new WebClient().UploadString(server + "S045/services/ClientUpdateService", "<Envelope xmlns=\"http://schemas.xmlsoap.org/soap/envelope/\"><Body><queryVersionHandler>"
                + "<arg0>&lt;UPDATE&gt;&lt;VERSION_NO&gt;1.0.0&lt;/VERSION_NO&gt;&lt;UPDATE_TYPE&gt;ALL&lt;/UPDATE_TYPE&gt;&lt;/UPDATE&gt;</arg0></queryVersionHandler></Body></Envelope>");
            StartChecker("10", Queued("2"));

            // At least two asks within 45 s means the checker asked again after its 30 s wait
            // while still queued.
            Assert.True(TestSupport.WaitFor(() => Served("ClientUpdateService") >= 2, 45), "the checker asks the service");
            Thread.Sleep(1000);
            Assert.False(Directory.Exists(inst + "UpdateZip"));
            Assert.Equal("<UPDATE><FLOW>10</FLOW></UPDATE>", Flow());

            // Finishing the first client frees the slot for the checker's next ask.
            new WebClient().DownloadString(server + "S045/UpdateVersionLogServlet?func=updateFinish&appname=HTML2PDF&byhand=FALSE&identifyId=1");

            // 75 s leaves room for two more 30 s asks plus the download.
            Assert.True(TestSupport.WaitFor(() => Log().Contains("updateFinish\tHTML2PDF\tFALSE\t2"), 75), "updateFinish logged for the queued client");
            Assert.Contains("updateStart\tHTML2PDF\tFALSE\t2", Log());
            // FLOW 40 after the download and hash check; the items now list the package URL and
            // keep the queue fields.
            Assert.Equal("<UPDATE><FLOW>40</FLOW></UPDATE>", Flow());
            Assert.Equal(Zip, File.ReadAllBytes(inst + "UpdateZip/Html2Pdf_1.0.1.zip"));
            string items = File.ReadAllText(inst + "UpdateZip/Html2Pdf-update-items.xml");
            Assert.Contains($"<URL>{server}{Package}</URL>", items);
            Assert.EndsWith("<QUEUE_NO>2</QUEUE_NO><FLOW_TYPE>UpdateByAuto</FLOW_TYPE><exec>MSWord2Pdf.exe</exec></UPDATE>", items);
            Assert.Equal(items, File.ReadAllText(Path.Combine(temp, "Html2Pdf-update-items.xml")));
        }

        [Fact]
        public void HashNeverMatches_TriesThreeTimesMore_ResetsFlowAndRemovesDownloads()
        {
            // A published hash that differs from the package's, so every check fails.
            File.WriteAllText(Path.Combine(site, Package + ".sha256"), new string('0', 64));
            StartChecker("10", Queued("5"));

            Assert.True(TestSupport.WaitFor(() => Flow() == "<UPDATE><FLOW>00</FLOW></UPDATE>" && !Directory.Exists(inst + "UpdateZip"), 100), "FLOW 00 and UpdateZip removed");
            // Four downloads, the first and three retries, after which FLOW goes back to 00 and
            // UpdateZip is removed.
            Assert.Equal(4, Served("GET /" + Package));
            Assert.Contains("updateStart\tHTML2PDF\tFALSE\t5", Log());
            Assert.DoesNotContain("updateFinish", Log());
        }

        [Fact]
        public void StartedAgainAtFlow30_RehashesDownloadedPackageAndAsks()
        {
            Directory.CreateDirectory(inst + "UpdateZip");
            File.WriteAllBytes(inst + "UpdateZip/Html2Pdf_1.0.1.zip", Zip);
            // FLOW 30 with the package already in UpdateZip and its URL in the items.
            StartChecker("30", Queued("3").Replace("<MSG>", $"<URL>{server}{Package}</URL><MSG>"));

            Assert.True(TestSupport.WaitFor(() => CheckerLog().Contains("確認hashcode比對相符，詢問使用者"), 20), "asks after the hashes match");
            // One checkOne request and no download: the file already present is hashed and
            // compared.
            Assert.Equal(1, Served("checkOne"));
            Assert.Equal(0, Served("GET /" + Package));
            Assert.Equal("<UPDATE><FLOW>30</FLOW></UPDATE>", Flow());
        }

        [Fact]
        public void StartedAgainAtFlow30_AnEarlierPackageCorrupt_WaitsInsteadOfAsking()
        {
            const string second = "pkg/Html2Pdf_1.0.1-2.zip";
            File.WriteAllBytes(Path.Combine(site, second), Zip);
            Directory.CreateDirectory(inst + "UpdateZip");
            File.WriteAllBytes(inst + "UpdateZip/Html2Pdf_1.0.1.zip", Encoding.UTF8.GetBytes("damaged"));
            File.WriteAllBytes(inst + "UpdateZip/Html2Pdf_1.0.1-2.zip", Zip);
            // The first URL's local copy is damaged and the second's is intact; the one mismatch
            // is enough to hold back the question.
            StartChecker("30", Queued("3").Replace("<MSG>", $"<URL>{server}{Package}</URL><URL>{server}{second}</URL><MSG>"));

            // Waits for either outcome, so a wrong result fails on the assertions below rather
            // than on the timeout.
            Assert.True(TestSupport.WaitFor(() => CheckerLog().Contains("比對相符，") || CheckerLog().Contains("比對不相符，"), 20), "the hashes compared");
            Assert.Contains("hashcode比對不相符", CheckerLog());
            Assert.DoesNotContain("詢問使用者", CheckerLog());
        }

        [Fact]
        public void Yes_ProcessEndedDuringTheWalk_KillProcessLogsAndGoesOn()
        {
            UpdateFolder.CopyToTemp(Queued("2"));
            var ended = Process.Start(new ProcessStartInfo("true") { UseShellExecute = false });
            ended.WaitForExit();
            var type = typeof(global::UpdateRollCheck.UpdateRollCheck);
            // Skipping the constructor leaves every field unset except tempPath, set next, so only
            // KillProcess's own work runs.
            object check = FormatterServices.GetUninitializedObject(type);
            type.GetField("tempPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(check, temp);

            // The test passes when the call returns; an exception inside would come back wrapped
            // and fail it.
            type.GetMethod("KillProcess", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(check, new object[] { ended });
        }
    }
}
