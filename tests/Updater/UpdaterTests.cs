/*
 * Drives the updater form's background-worker handlers end to end against an update server started
 * on a local port for each test. The install folder comes from the private static html2Pdf field
 * of DownloadFiles. The constructor first saves the config, the update record and the items file.
 * It then zips a package whose UpdaterTests.txt says "new", writes the target as "old" and the
 * record at FLOW 10, and points UpdateServerUrl at the server. Dispose kills the server and
 * restores or deletes every file touched. Each test writes the items file with WriteItems, runs
 * the handlers through reflection via Handler, and checks the target, the backup, the record and
 * the server's logs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DalvaTec.VerifyTool;
using ICSharpCode.SharpZipLib.Zip;
using Updater.util;
using Xunit;
using Common = Updater.Common;
using UpdaterForm = Updater.Updater;

namespace Tests.Updater
{
    /// <summary>
    /// Html2PdfUpdater.exe's job against the stand-in server (stubs/UpdateServer), started on 127.0.0.1 for each test:
    /// the items file in %TEMP%\Html2Pdf as CopyToTemp leaves it, the install folder the Html2Pdf variable names.
    /// Paths are joined as the code joins them: xunit's AppDomain base on Mono has no trailing separator.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// Install folder as the updater's DownloadFiles holds it, read once by the static
        /// constructor; later paths are built by appending to it, so it must end in a separator,
        /// which the constructor supplies when it sets Html2Pdf itself.
        /// </summary>
        private static readonly string Dir;
        private static readonly string Items = Path.Combine(Path.GetTempPath(), "Html2Pdf", "Html2Pdf-update-items.xml");
        /// <summary>
        /// Built by concatenation, as the updater builds it: when the base lacks a trailing
        /// separator this names a file next to the base folder rather than Path.Combine(base,
        /// "config.xml"), so the constructor may have to copy one to the other.
        /// </summary>
        private static readonly string ConfigFile = AppDomain.CurrentDomain.BaseDirectory + "config.xml";
        /// <summary>
        /// record, target, site and zip are per-test paths; the saved fields hold the prior
        /// contents of the config, record and items files so Dispose can put them back, with null
        /// meaning the file did not exist.
        /// </summary>
        private readonly string record, target, site, zip, savedConfig, savedRecord, savedItems;
        /// <summary>
        /// True when the constructor created ConfigFile by copying, so Dispose deletes it instead
        /// of restoring savedConfig.
        /// </summary>
        private readonly bool configCopied;
        private readonly int port;
        private readonly Process server;
        /// <summary>
        /// Lines the update server reports while it runs; always locked, and read only through
        /// ServerLog.
        /// </summary>
        private readonly List<string> serverLog = new List<string>();

        static UpdaterTests()
        {
            // Set only when unset, so an existing install folder is kept; the trailing separator
            // lets Dir be joined by plain concatenation.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("Html2Pdf")))
                Environment.SetEnvironmentVariable("Html2Pdf", AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar);
            // Reflection on the private static html2Pdf field gives exactly the folder the updater
            // writes to; a renamed field makes GetField return null and the type initializer fail.
            Dir = (string)typeof(DownloadFiles).GetField("html2Pdf", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        public UpdaterTests()
        {
            // Concatenated with a backslash exactly as the updater names the record, so the test
            // and the updater read and write the same file.
            record = Dir + @"Config\UpdateRecord.xml";
            target = Path.Combine(Dir, "UpdaterTests.txt");
            Directory.CreateDirectory(Dir + "Config");
            Directory.CreateDirectory(Path.GetDirectoryName(Items));
            // Copy only when the concatenated path is absent, e.g. base "/x/bin" gives
            // "/x/binconfig.xml" while the shipped file is "/x/bin/config.xml".
            configCopied = !File.Exists(ConfigFile);
            if (configCopied) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml"), ConfigFile);
            savedConfig = File.ReadAllText(ConfigFile);
            // Prior contents are kept before the writes below and the config change at the end of
            // this constructor overwrite them.
            savedRecord = File.Exists(record) ? File.ReadAllText(record) : null;
            savedItems = File.Exists(Items) ? File.ReadAllText(Items) : null;

            // the package: UpdaterTests.txt with new content
            site = Path.Combine(Path.GetTempPath(), "UpdaterTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(site, "pkg"));
            File.WriteAllText(Path.Combine(site, "pkg", "UpdaterTests.txt"), "new");
            zip = Path.Combine(site, "UpdaterTests.zip");
            // Zips only the top-level files of pkg with no filter, so the archive holds
            // UpdaterTests.txt at its root, the same name as the target file in Dir.
            new FastZip().CreateZip(zip, Path.Combine(site, "pkg"), false, null);
            File.WriteAllText(target, "old");
            // Starting FLOW of 10; a successful run leaves 70, a failed one 00.
            File.WriteAllText(record, "<UPDATE><FLOW>10</FLOW></UPDATE>");

            // The server's output lines go into serverLog; the port it listens on comes back
            // through port.
            server = TestSupport.StartUpdateServer(site, "", serverLog, out port);
            // Points the updater at this test's server; the config file this changes is restored
            // in Dispose.
            Common.Config.setConfigInfo("UpdateServerUrl", $"http://127.0.0.1:{port}/");
        }

        public void Dispose()
        {
            // Kill only a server that still runs, then wait at most 5000 ms so its files in site
            // can be deleted below.
            if (!server.HasExited) server.Kill();
            server.WaitForExit(5000);
            // Each saved file is written back, or deleted if the test created it.
            if (configCopied) File.Delete(ConfigFile); else File.WriteAllText(ConfigFile, savedConfig);
            if (savedRecord != null) File.WriteAllText(record, savedRecord); else File.Delete(record);
            if (savedItems != null) File.WriteAllText(Items, savedItems); else File.Delete(Items);
            File.Delete(target);
            // The package as the updater downloaded it, and the backup it made, are removed so the
            // next test starts without them.
            File.Delete(Dir + @"UpdateZip\UpdaterTests.zip");
            if (Directory.Exists(Path.Combine(Dir, "Backup", "UpdaterTests"))) Directory.Delete(Path.Combine(Dir, "Backup", "UpdaterTests"), true);
            Directory.Delete(site, true);
        }

        private List<string> ServerLog()
        {
            // A copy taken under the lock lets callers run LINQ over it while the server keeps
            // adding lines.
            lock (serverLog) return serverLog.ToList();
        }

        /// <summary>
        /// One of the form's BackgroundWorker handlers, on a pool thread as the worker runs them. (Mono posts every form's
        /// worker events to the first thread in the process that used WinForms, which in a test run need not be pumping.)
        /// </summary>
        private static void Handler(UpdaterForm form, string name, EventArgs e) =>
            Task.Run(() => typeof(UpdaterForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, e })).GetAwaiter().GetResult();

        private void WriteItems(string exec)
        {
            // OLD_VERSION_NO is also the name the first test finds the backup folder under
            // (Backup/UpdaterTests); URL points at the zip on this test's port, and exec is
            // inserted as raw XML, empty for no program to start.
            File.WriteAllText(Items, $"<UPDATE><VERSION_NO>1.0.1</VERSION_NO><OLD_VERSION_NO>UpdaterTests</OLD_VERSION_NO><URL>http://127.0.0.1:{port}/UpdaterTests.zip</URL>"
                + $"<MSG>UPDATE</MSG><QUEUE_NO>7</QUEUE_NO><FLOW_TYPE>UpdateByAuto</FLOW_TYPE>{exec}</UPDATE>");
        }

        [Fact]
        public void Update_DownloadsVerifiesBacksUpAppliesAndStartsExec()
        {
            // A script that writes started.txt next to itself when run, so the test can see that
            // the updater started it.
            string script = Path.Combine(site, "started.sh");
            File.WriteAllText(script, "#!/bin/sh\necho started > \"$(dirname \"$0\")/started.txt\"\n");
            // The script must be executable before the updater can start it.
            Process.Start("chmod", $"+x \"{script}\"").WaitForExit();
            WriteItems($"<exec>{script}</exec>");

            using (var form = new UpdaterForm())
            {
                // DoWork then RunWorkerCompleted, in the order the worker would raise them, with
                // no error and no cancellation.
                Handler(form, "backgroundWorker1_DoWork", new DoWorkEventArgs(null));
                Handler(form, "backgroundWorker1_RunWorkerCompleted", new RunWorkerCompletedEventArgs(null, null, false));
            }
            // After the run the target holds the package content, the backup holds the old
            // content, and the record holds FLOW 70.
            Assert.Equal("new", File.ReadAllText(target));
            Assert.Equal("old", File.ReadAllText(Path.Combine(Dir, "Backup", "UpdaterTests", "UpdaterTests.txt")));
            Assert.Equal("<UPDATE><FLOW>70</FLOW></UPDATE>", File.ReadAllText(record));
            // The server's version log: the second tab-separated field of each line, first
            // updateStart then updateFinish.
            Assert.Equal(new[] { "updateStart", "updateFinish" }, File.ReadAllLines(Path.Combine(site, "UpdateVersionLog.txt")).Select(l => l.Split('\t')[1]));
            // The program is started without waiting for it, so its output file is polled for.
            Assert.True(TestSupport.WaitFor(() => File.Exists(Path.Combine(site, "started.txt")), 10), "exec was not started");
        }

        [Fact]
        public void Update_HashTheServerReportsOtherwise_FailsAfterThreeRetriesAndResetsFlow()
        {
            // A .sha256 file beside the zip gives the server a hash to report that differs from
            // the package's.
            File.WriteAllText(zip + ".sha256", new string('0', 64));
            WriteItems("");

            using (var form = new UpdaterForm())
            {
                // the worker's code beneath the form's error message box
                var ex = Assert.Throws<TargetInvocationException>(() => Handler(form, "backgroundWorker1_DoWork", new DoWorkEventArgs(null)));
                Assert.IsType<MyException>(ex.InnerException);
                Assert.Equal("雜湊值比對錯誤，本次更新失敗", ex.InnerException.Message);
            }
            // On failure FLOW goes back to 00 and the target keeps its old content.
            Assert.Equal("<UPDATE><FLOW>00</FLOW></UPDATE>", File.ReadAllText(record));
            Assert.Equal("old", File.ReadAllText(target));
            // Four checkOne requests, the first attempt and three retries, polled because the
            // server may log the last one late; the whole log becomes the failure message.
            Assert.True(TestSupport.WaitFor(() => ServerLog().Count(l => l.Contains("func=checkOne")) == 4, 10), string.Join("\n", ServerLog()));
        }
    }
}
