/*
 * Tests the Html2Pdf program's start-up against a local update server: the version handshake,
 * fetching product.xml, encrypting the proxy password, the news windows and package hashes. Each
 * test instance saves the install folder's config, product, update record and news files and
 * clientupdate.xml, writes a site offering versions 1.0.0 and 1.0.1, starts the server and points
 * UpdateServerUrl at it; Dispose stops the server and puts every saved file back. RunMain invokes
 * the program's entry point on an STA thread and answers the product.xml prompt, while
 * NewsShownAtStart builds MainForm and clicks through its news windows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DalvaTec;
using DalvaTec.Html2Pdf;
using DalvaTec.Util;
using DalvaTec.util;
using Xunit;

namespace Tests.Startup
{
    /// <summary>
    /// Html2Pdf.exe's start against the stand-in server (stubs/UpdateServer, UpdateServer.exe beside the tests),
    /// started on 127.0.0.1 for each test from a site written here and stopped after; config.xml points at it
    /// through UpdateServerUrl.
    /// </summary>
    public class StartupTests : IDisposable
    {
        static readonly string Base;
        static readonly string Dir; // UpdateCheck's install folder (the Html2Pdf variable)
        static readonly string[] Kept;
        readonly string[] saved;
        readonly string savedClient;
        readonly string site = Path.Combine(Path.GetTempPath(), "StartupTests-" + Guid.NewGuid().ToString("N"));
        readonly string server;
        readonly Process stand;
        const string Package = "downloads/module045/HTML2PDF/update/Html2Pdf_1.0.1.zip";

        static StartupTests()
        {
            // Must run before Base is read, so Base and every path built from it end in a
            // separator.
            TestSupport.InstallBase();
            Base = AppDomain.CurrentDomain.BaseDirectory;
            Kept = new[] { Base + "config.xml", Base + "product.xml", Path.Combine(Base, "Config", "UpdateRecord.xml"), Base + "NewsList.xml" };
            // Set only when unset, so an install folder chosen outside the tests is kept.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("Html2Pdf")))
                Environment.SetEnvironmentVariable("Html2Pdf", Base);
            // Read only after the variable is set; the tests write and restore clientupdate.xml in
            // this folder.
            Dir = (string)typeof(UpdateCheck).GetField("html2Pdf", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        public StartupTests()
        {
            // A file missing at the start is saved as null, so Dispose deletes it instead of
            // writing it back.
            saved = Kept.Select(f => File.Exists(f) ? File.ReadAllText(f) : null).ToArray();
            savedClient = File.ReadAllText(Path.Combine(Dir, "clientupdate.xml"));
            // The server offers two versions, and only 1.0.1 carries a package URL, relative to
            // the server address.
            Write("clientupdate.xml", "<update><update-item><update-type>ALL</update-type><version-num>1.0.0</version-num></update-item>"
                + "<update-item><update-type>ALL</update-type><version-num>1.0.1</version-num><url>" + Package + "</url></update-item></update>");
            Write("downloads/module045/product.xml", "<goods-book version=\"2\"></goods-book>");
            Write(Package, "package 1.0.1");

            stand = TestSupport.StartUpdateServer(site, "", new List<string>(), out int port);
            server = $"http://127.0.0.1:{port}/";
            Config.setConfigInfo("UpdateServerUrl", server);
        }

        public void Dispose()
        {
            if (!stand.HasExited) stand.Kill();
            stand.WaitForExit();
            for (int i = 0; i < Kept.Length; i++)
                if (saved[i] != null) File.WriteAllText(Kept[i], saved[i]); else File.Delete(Kept[i]);
            File.WriteAllText(Path.Combine(Dir, "clientupdate.xml"), savedClient);
            Directory.Delete(site, true);
        }

        void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(site, path)));
            File.WriteAllText(Path.Combine(site, path), text);
        }

        static void LocalVersion(string version) =>
            File.WriteAllText(Path.Combine(Dir, "clientupdate.xml"), $"<update><update-item><update-type>ALL</update-type><version-num>{version}</version-num></update-item></update>");

        /// <summary>
        /// Builds the client's request for UpdateByAuto, sends it through CheckVersionUpdate and
        /// has getServerXml turn the answer, with the local VERSION_NO as the old version, into the
        /// reply parsed here.
        /// </summary>
        static XmlDocument Handshake()
        {
            string local = UpdateCheck.getLocalXml("UpdateByAuto");
            string oldVersion = new XmlDocument { InnerXml = local }.SelectSingleNode("//VERSION_NO").InnerText;
            var reply = new XmlDocument();
            reply.LoadXml(UpdateCheck.getServerXml("UpdateByAuto", Util_001.CheckVersionUpdate(local), oldVersion));
            return reply;
        }

        [Fact]
        public void Handshake_ClientOlderThanServer_OffersNewerPackage()
        {
            LocalVersion("1.0.0");

            var reply = Handshake();

            Assert.Equal("UPDATE", reply.SelectSingleNode("//MSG").InnerText);
            Assert.Equal("1.0.1", reply.SelectSingleNode("//VERSION_NO").InnerText);
            Assert.Equal("1.0.0", reply.SelectSingleNode("//OLD_VERSION_NO").InnerText);
            // The relative package path from the site's clientupdate.xml comes back joined to the
            // server address, as the only URL.
            Assert.Equal(new[] { server + Package }, reply.SelectNodes("//URL").Cast<XmlNode>().Select(n => n.InnerText));
        }

        [Fact]
        public void Handshake_ClientUpToDate_AnswersOK()
        {
            LocalVersion("1.0.1");

            // Equal versions: the reply carries only the version, OK and the flow type, with no
            // URL.
            Assert.Equal("<UPDATE><VERSION_NO>1.0.1</VERSION_NO><MSG>OK</MSG><FLOW_TYPE>UpdateByAuto</FLOW_TYPE></UPDATE>", Handshake().OuterXml);
        }

        [Fact]
        public void Handshake_ServerStopped_ReturnsClientXmlWithoutMsg()
        {
            // Killed before the call, so CheckVersionUpdate gets no answer and hands back its
            // input unchanged.
            stand.Kill();
            stand.WaitForExit();
            string local = UpdateCheck.getLocalXml("UpdateByAuto");

            // Program.UpdateProgram then fails on the missing MSG and opens the main form.
            Assert.Equal(local, Util_001.CheckVersionUpdate(local));
        }

        /// <summary>Runs Html2Pdf.exe's Main (StartMode 2 opens no window after it); answers the product.xml prompt with OK.</summary>
        static bool RunMain()
        {
            // StartMode 2 keeps Main from opening a window, and 1.0.1 equals the server's newest
            // version, so no package is offered.
            Config.setConfigInfo("StartMode", "2");
            LocalVersion("1.0.1");
            bool prompted = false;
            // WinForms needs an STA thread; as a background thread it cannot keep the test host
            // alive if Main hangs.
            var main = new Thread(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, null)) { IsBackground = true };
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            // Polls up to 600 × 100 ms, one minute, answering the prompt whenever it shows, until
            // Main returns.
            for (int i = 0; i < 600 && !main.Join(100); i++)
            {
                Form box = null;
                // OpenForms is read from this thread while Main's thread changes it, which can
                // throw; the next round simply tries again. The handle must exist before Invoke
                // can reach the form's thread.
                try { box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "商品服務名稱更新" && f.IsHandleCreated); } catch (InvalidOperationException) { }
                if (box == null) continue;
                prompted = true;
                // DialogResult is set on the form's own thread, which closes the modal prompt with
                // OK.
                box.Invoke((Action)(() => box.DialogResult = DialogResult.OK));
            }
            Assert.False(main.IsAlive, "Html2Pdf's start did not finish");
            return prompted;
        }

        [Fact]
        public void ProductXml_MissingLocally_IsFetchedWithoutPrompt()
        {
            File.Delete(Base + "product.xml");

            // With no local file there is nothing to compare, so it is fetched without a prompt.
            Assert.False(RunMain());
            Assert.Contains("version=\"2\"", File.ReadAllText(Base + "product.xml"));
        }

        [Fact]
        public void ProductXml_NewerOnServer_ReplacedAfterPrompt()
        {
            // Local version 1 against the server's 2 makes Main prompt before replacing the file.
            File.WriteAllText(Base + "product.xml", "<goods-book version=\"1\"></goods-book>");

            Assert.True(RunMain());
            Assert.Contains("version=\"2\"", File.ReadAllText(Base + "product.xml"));
        }

        [Fact]
        public void ProxyPassword_EncryptedAtStart_ReadBackThroughConfig()
        {
            var doc = new XmlDocument();
            doc.Load(Base + "config.xml");
            var node = (XmlElement)doc.SelectSingleNode("//setting[@name='ProxySettingPassword']");
            // Without isEncrypt and with plain text, the value looks unencrypted to start-up.
            node.RemoveAttribute("isEncrypt");
            node.SelectSingleNode("value").InnerText = "p@ss 密碼";
            doc.Save(Base + "config.xml");

            RunMain();

            doc.Load(Base + "config.xml");
            node = (XmlElement)doc.SelectSingleNode("//setting[@name='ProxySettingPassword']");
            Assert.Equal("true", node.GetAttribute("isEncrypt"));
            Assert.NotEqual("p@ss 密碼", node.InnerText);
            // The stored text differs from the plain password, yet getConfigInfo still returns the
            // plain one.
            Assert.Equal("p@ss 密碼", Config.getConfigInfo("ProxySettingPassword"));
        }

        /// <summary>Builds MainForm; answers each news window it opens with 確定, ticking 不再顯示此公告資訊 on the first when asked. Returns their titles.</summary>
        static List<string> NewsShownAtStart(bool hideFirst)
        {
            const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
            var titles = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            // The timer fires on this thread's message loop, which each modal news window keeps
            // running while MainForm is being built.
            timer.Tick += (s, e) =>
            {
                foreach (CheckNewsListForm f in Application.OpenForms.OfType<CheckNewsListForm>().Where(f => f.Modal).ToArray())
                {
                    titles.Add(((RichTextBox)typeof(CheckNewsListForm).GetField("MsgTextBox", Any).GetValue(f)).Text);
                    ((CheckBox)typeof(CheckNewsListForm).GetField("CKCancelShowNews", Any).GetValue(f)).Checked = hideFirst && titles.Count == 1;
                    ((Button)typeof(CheckNewsListForm).GetField("buttonno", Any).GetValue(f)).PerformClick();
                }
            };
            timer.Start();
            // MainForm is disposed at once; only the windows it opens while being built matter.
            try { new MainForm().Dispose(); }
            finally { timer.Dispose(); }
            return titles;
        }

        [Fact]
        public void News_EachShownAtStart_OneDismissedStaysHidden()
        {
            string item = "<News><TITLE>{0}</TITLE><POST_TIME_S>202612010000</POST_TIME_S><POST_TIME_E>209912312359</POST_TIME_E><POST_TYPE>3</POST_TYPE></News>";
            Write("news.xml", "<NEWSLIST createtime=\"20261210090000\">" + string.Format(item, "系統維護公告") + string.Format(item, "新版轉檔工具上線") + "</NEWSLIST>");
            // With no local NewsList.xml no item is hidden yet, so both appear on the first start.
            File.Delete(Base + "NewsList.xml");

            Assert.Equal(new[] { "系統維護公告", "新版轉檔工具上線" }, NewsShownAtStart(true));
            // The first start ticked the box on the first item, so the second start shows only the
            // other.
            Assert.Equal(new[] { "新版轉檔工具上線" }, NewsShownAtStart(false));
        }

        [Fact]
        public void HashCheck_ServerHashMatchesOnlyTheSameBytes()
        {
            string copy = Path.Combine(site, "copy.zip");
            File.WriteAllText(copy, "package 1.0.1");

            string serverHash = Util_001.GetServerFileHashCode(server + Package);

            // 64 lowercase hex digits.
            Assert.Matches("^[0-9a-f]{64}$", serverHash);
            Assert.Equal(serverHash, Util_001.GetClientFileHashCode(copy));
            File.WriteAllText(copy, "package 1.0.2");
            Assert.NotEqual(serverHash, Util_001.GetClientFileHashCode(copy));
            // A path the server cannot find gives an empty string rather than an exception.
            Assert.Equal("", Util_001.GetServerFileHashCode(server + "downloads/missing.zip"));
        }
    }
}
