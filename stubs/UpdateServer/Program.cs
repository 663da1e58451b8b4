// Stand-in for the product's servers that the suite calls (downloads.example, service.example, updates.example,
// portal.example, downloads.portal.example): one HTTP server on 127.0.0.1 that tells the calls apart by path and
// answers them from a folder of files.
//   mono UpdateServer.exe <folder> [port, default 18045] [slots, default 0 = no limit]
// The folder holds:
//   clientupdate.xml  the versions it holds: //update-item with update-type, version-num, lastupdate and url
//                     (the package's path in the folder, or a full address)
//   news.xml          //NEWSLIST with News items (TITLE, POST_TIME_S, POST_TIME_E, POST_TYPE); createtime and total
//                     are filled in from the file's time and the item count when missing
//   every other file  served by its path, e.g. downloads/module045/product.xml, downloads/module045/HTML2PDF/config.xml
//                     and .../Book.mdb; <file>.sha256 beside a file holds the hash published for it, which checkOne
//                     answers instead of hashing the file
//   UpdateVersionLog.txt  written here: one line per UpdateVersionLogServlet call
// Paths answered:
//   GET  /S045/S045UtilServert                        the clock, <ServerTimetamp>yyyyMMddHHmmss</ServerTimetamp>
//   GET  /S040/Download045File?func=checkOne&path=P   SHA-256 (lower-case hex) of file P (a path or a full address)
//   GET  /S045/UpdateVersionLogServlet?func=updateStart|updateFinish&appname&byhand&identifyId   "success"
//   POST /S045/services/ClientUpdateService           SOAP 1.1: queryVersionHandler, queryUpdateXMLHtml2Pdf,
//                                                      queryCheck045NewsList (each answers Base64 of UTF-8 XML)
//   GET  anything else                                the file at that path (or under downloads/, as 002 names them)
// Queue: with slots > 0, at most that many clients get package URLs at once; the others get a QUEUE_NO and no URL
// until a slot frees (updateFinish with their identifyId, or 10 minutes without a call).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace UpdateServer
{
    internal static class Program
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string ServiceNs = "http://services.S045/";
        static readonly TimeSpan HoldTime = TimeSpan.FromMinutes(10);
        static string root;
        static int slots;
        static int lastQueueNo;
        static readonly Dictionary<string, DateTime> holding = new Dictionary<string, DateTime>();
        static readonly object gate = new object();

        static int Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: UpdateServer.exe <folder> [port] [slots]");
                return 2;
            }
            root = Path.GetFullPath(args[0]).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            int port = args.Length > 1 ? int.Parse(args[1]) : 18045;
            slots = args.Length > 2 ? int.Parse(args[2]) : 0;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("UpdateServer listening on http://127.0.0.1:{0}/ serving {1}", port, root);
            while (true)
            {
                var ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            string path = req.Url.AbsolutePath.TrimEnd('/');
            int status = 200;
            try
            {
                if (Is(path, "/S045/S045UtilServert"))
                    Reply(ctx, 200, "text/xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><S045Util><ServerTimetamp>"
                        + DateTime.Now.ToString("yyyyMMddHHmmss") + "</ServerTimetamp></S045Util>");
                else if (Is(path, "/S040/Download045File"))
                    Reply(ctx, 200, "text/plain", req.QueryString["func"] == "checkOne" ? HashOf(req.QueryString["path"]) : "ERROR: unknown func");
                else if (Is(path, "/S045/UpdateVersionLogServlet"))
                    Reply(ctx, 200, "text/plain", LogCall(req));
                else if (Is(path, "/S045/services/ClientUpdateService") && req.HttpMethod == "POST")
                    status = Soap(ctx);
                else
                    status = ServeFile(ctx, Uri.UnescapeDataString(path));
            }
            catch (Exception ex)
            {
                status = 500;
                Console.WriteLine(ex);
                try { Reply(ctx, 500, "text/plain", "ERROR: " + ex.Message); } catch { }
            }
            Console.WriteLine("{0} {1} {2} -> {3}", DateTime.Now.ToString("HH:mm:ss"), req.HttpMethod, req.Url.PathAndQuery, status);
        }

        static bool Is(string path, string name) => path.Equals(name, StringComparison.OrdinalIgnoreCase);

        static void Reply(HttpListenerContext ctx, int status, string type, string text) =>
            Reply(ctx, status, type + "; charset=utf-8", new UTF8Encoding(false).GetBytes(text));

        static void Reply(HttpListenerContext ctx, int status, string type, byte[] body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        /// <summary>The file under the folder that a path or a full address names, or null when it names none.</summary>
        static string Local(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (Uri.TryCreate(path, UriKind.Absolute, out Uri uri) && uri.Scheme.StartsWith("http"))
                path = Uri.UnescapeDataString(uri.AbsolutePath);
            string full = Path.GetFullPath(Path.Combine(root, path.Replace('\\', '/').TrimStart('/')));
            return full.StartsWith(root) && File.Exists(full) ? full : null;
        }

        static int ServeFile(HttpListenerContext ctx, string path)
        {
            // 002 names the download files without the downloads/ segment that 006 uses.
            string file = Local(path) ?? Local("downloads/" + path.TrimStart('/'));
            if (file == null)
            {
                Reply(ctx, 404, "text/plain", "not found: " + path);
                return 404;
            }
            Reply(ctx, 200, file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? "text/xml" : "application/octet-stream", File.ReadAllBytes(file));
            return 200;
        }

        static string HashOf(string path)
        {
            string file = Local(path);
            if (file == null) return "ERROR: no such file " + path;
            if (File.Exists(file + ".sha256")) return File.ReadAllText(file + ".sha256").Trim();
            using (var sha = SHA256.Create())
            using (var fs = File.OpenRead(file))
                return string.Concat(sha.ComputeHash(fs).Select(b => b.ToString("x2")));
        }

        static string LogCall(HttpListenerRequest req)
        {
            string func = req.QueryString["func"], id = req.QueryString["identifyId"] ?? "";
            if (func != "updateStart" && func != "updateFinish") return "ERROR: unknown func";
            lock (gate)
            {
                if (func == "updateFinish") holding.Remove(id);
                else if (holding.ContainsKey(id)) holding[id] = DateTime.Now;
                File.AppendAllText(Path.Combine(root, "UpdateVersionLog.txt"), string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    func, req.QueryString["appname"], req.QueryString["byhand"], id) + Environment.NewLine);
            }
            return "success";
        }

        static int Soap(HttpListenerContext ctx)
        {
            var envelope = new XmlDocument();
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                envelope.LoadXml(reader.ReadToEnd());
            var ns = new XmlNamespaceManager(envelope.NameTable);
            ns.AddNamespace("s", SoapNs);
            var call = envelope.SelectSingleNode("/s:Envelope/s:Body/*", ns) as XmlElement;
            // A call without parameters sends an empty Body; its SOAPAction names it.
            string op = call?.LocalName ?? (ctx.Request.Headers["SOAPAction"] ?? "").Trim('"').Split('/', ':', '#').Last();
            string answer;
            try
            {
                switch (op)
                {
                    case "queryVersionHandler": answer = VersionReply(call?.FirstChild?.InnerText ?? "", ctx.Request.Url); break;
                    case "queryUpdateXMLHtml2Pdf": answer = LoadXml("clientupdate.xml")?.OuterXml ?? ""; break;
                    case "queryCheck045NewsList": answer = NewsList(); break;
                    default: throw new ArgumentException("unknown operation " + op);
                }
            }
            catch (Exception ex)
            {
                Reply(ctx, 500, "text/xml", Envelope("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>"
                    + System.Security.SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault>"));
                return 500;
            }
            string result = answer == "" ? "" : Convert.ToBase64String(Encoding.UTF8.GetBytes(answer));
            Reply(ctx, 200, "text/xml", Envelope("<ns:" + op + "Response xmlns:ns=\"" + (call?.NamespaceURI ?? ServiceNs) + "\"><return>" + result + "</return></ns:" + op + "Response>"));
            return 200;
        }

        static string Envelope(string body) => "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>";

        static XmlDocument LoadXml(string name)
        {
            string file = Path.Combine(root, name);
            if (!File.Exists(file)) return null;
            var doc = new XmlDocument();
            doc.Load(file);
            return doc;
        }

        static string NewsList()
        {
            var doc = LoadXml("news.xml");
            if (!(doc?.SelectSingleNode("//NEWSLIST") is XmlElement list)) return "";
            if (!list.HasAttribute("createtime")) list.SetAttribute("createtime", File.GetLastWriteTime(Path.Combine(root, "news.xml")).ToString("yyyyMMddHHmmss"));
            if (!list.HasAttribute("total")) list.SetAttribute("total", list.SelectNodes("News").Count.ToString());
            return doc.DocumentElement.OuterXml;
        }

        /// <summary>
        /// Answers the client's &lt;UPDATE&gt; (VERSION_NO, UPDATE_TYPE, QUEUE_NO) with
        /// &lt;UPDATE&gt;&lt;VERSION_NO/&gt;&lt;MSG/&gt;&lt;QUEUE_NO/&gt;&lt;URL/&gt;*&lt;/UPDATE&gt;: MSG OK when no package of its type is
        /// newer; else the newer packages' URLs, oldest first, or none while the client waits for a slot.
        /// </summary>
        static string VersionReply(string clientXml, Uri requestUrl)
        {
            if (!clientXml.TrimStart().StartsWith("<")) clientXml = Encoding.UTF8.GetString(Convert.FromBase64String(clientXml));
            var client = new XmlDocument();
            client.LoadXml(clientXml);
            string clientVersion = client.SelectSingleNode("//VERSION_NO")?.InnerText.Trim() ?? "";
            string type = client.SelectSingleNode("//UPDATE_TYPE")?.InnerText.Trim() ?? "";
            string queueNo = client.SelectSingleNode("//QUEUE_NO")?.InnerText.Trim() ?? "";
            var items = (LoadXml("clientupdate.xml")?.SelectNodes("//update-item")?.Cast<XmlNode>() ?? Enumerable.Empty<XmlNode>())
                .Where(n => (n.SelectSingleNode("update-type")?.InnerText.Trim() ?? "").Equals(type == "" ? "ALL" : type, StringComparison.OrdinalIgnoreCase))
                .OrderBy(n => n.SelectSingleNode("version-num")?.InnerText.Trim() ?? "", Comparer<string>.Create(CompareVersions)).ToList();
            var newer = items.Where(n => CompareVersions(n.SelectSingleNode("version-num")?.InnerText.Trim() ?? "", clientVersion) > 0
                && (n.SelectSingleNode("url")?.InnerText.Trim() ?? "") != "").ToList();
            string latest = items.Count > 0 ? items.Last().SelectSingleNode("version-num").InnerText.Trim() : clientVersion;

            var reply = new XmlDocument();
            var update = reply.AppendChild(reply.CreateElement("UPDATE"));
            update.AppendChild(reply.CreateElement("VERSION_NO")).InnerText = newer.Count > 0 ? latest : clientVersion;
            var msg = update.AppendChild(reply.CreateElement("MSG"));
            var queue = update.AppendChild(reply.CreateElement("QUEUE_NO"));
            bool granted;
            lock (gate)
            {
                foreach (var stale in holding.Where(h => DateTime.Now - h.Value > HoldTime).Select(h => h.Key).ToList()) holding.Remove(stale);
                if (newer.Count == 0)
                {
                    holding.Remove(queueNo);
                    granted = false;
                }
                else
                {
                    if (queueNo == "") queueNo = (++lastQueueNo).ToString();
                    granted = slots <= 0 || holding.ContainsKey(queueNo) || holding.Count < slots;
                    if (granted) holding[queueNo] = DateTime.Now;
                }
            }
            queue.InnerText = queueNo;
            msg.InnerText = newer.Count == 0 ? "OK" : granted ? "UPDATE" : "QUEUE";
            if (granted)
                foreach (var item in newer)
                {
                    string url = item.SelectSingleNode("url").InnerText.Trim();
                    update.AppendChild(reply.CreateElement("URL")).InnerText = Uri.TryCreate(url, UriKind.Absolute, out Uri abs) && abs.Scheme.StartsWith("http")
                        ? url : requestUrl.GetLeftPart(UriPartial.Authority) + "/" + url.TrimStart('/');
                }
            return update.OuterXml;
        }

        /// <summary>Dotted versions compared part by part as numbers, a missing part counting as 0, as the clients compare them.</summary>
        static int CompareVersions(string a, string b)
        {
            string[] pa = a.Split('.'), pb = b.Split('.');
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                int x = 0, y = 0;
                if (i < pa.Length) int.TryParse(pa[i], out x);
                if (i < pb.Length) int.TryParse(pb[i], out y);
                if (x != y) return x.CompareTo(y);
            }
            return 0;
        }
    }
}
