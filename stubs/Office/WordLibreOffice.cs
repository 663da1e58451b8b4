// Stand-in for Microsoft Word behind Microsoft.Office.Interop.Word (see Word.cs): LibreOffice (soffice, headless,
// Debian package libreoffice-writer-nogui) does Word's work. Each Application is one LibreOffice user profile in a
// temp folder of its own (-env:UserInstallation), removed by Quit. Documents.Open converts the file to flat ODF XML
// (.fodt) and the Document works on that XML: Content/footer text, comments, accepting tracked changes; SaveAs
// (HTML, PDF, doc, docx) and ExportAsFixedFormat (PDF) convert the current XML with LibreOffice. HTML is handed over
// as Word writes it: in Document.SaveEncoding with its charset named, images in a "<name>.files" folder, headers and
// footers not in the body. Window state and the Normal template are kept as plain values.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Microsoft.Office.Interop.Word
{
    public class ApplicationClass : Application, Documents
    {
        const string HtmlFilter = "HTML (StarWriter)";
        readonly string soffice = Environment.GetEnvironmentVariable("PATH").Split(':').Select(d => System.IO.Path.Combine(d, "soffice")).FirstOrDefault(File.Exists)
            ?? throw new COMException("Retrieving the COM class factory for component with CLSID {000209FF-0000-0000-C000-000000000046} failed: 80040154 Class not registered (LibreOffice soffice not found)", unchecked((int)0x80040154));
        readonly string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "word-" + Guid.NewGuid().ToString("N"));
        internal readonly List<DocumentClass> open = new List<DocumentClass>();
        int runs;

        public Documents Documents => this;
        public Template NormalTemplate { get; } = new TemplateClass();
        public bool Visible { get; set; }
        /// <summary>
        /// Gives the folder soffice was found in on PATH, where Word gives its own program folder.
        /// </summary>
        public string Path => System.IO.Path.GetDirectoryName(soffice);
        /// <summary>
        /// Runs soffice --version and returns LibreOffice's version number, where Word returns its
        /// own version.
        /// </summary>
        public string Version => Regex.Match(RunOffice("--version"), @"\d+(\.\d+)+").Value;

        /// <summary>
        /// SaveChanges is passed on but ignored, so no open document is ever saved; Word with
        /// wdSaveChanges saves changed documents before quitting.
        /// </summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            foreach (DocumentClass d in open.ToList()) d.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }

        /// <summary>
        /// Only FileName and Format are read; ReadOnly, the passwords, Visible, Revert and the rest
        /// are ignored, while Word applies them.
        /// </summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            string file = System.IO.Path.GetFullPath(((string)FileName).Replace('\\', '/'));
            if (!File.Exists(file)) throw new COMException("This file could not be found. (" + file + ")");
            // Word finds out by itself that a file is a web page; LibreOffice needs its HTML filter named to load one
            // as a text document.
            bool web = !(Format is Missing) && Format != null && Convert.ToInt32(Format) == (int)WdOpenFormat.wdOpenFormatWebPages;
            string fodt = (web ? null : ConvertTo(file, "fodt")) ?? ConvertTo(file, "fodt", HtmlFilter)
                ?? throw new COMException("Word was unable to open the document: " + file);
            var doc = new DocumentClass(this, file, fodt);
            open.Add(doc);
            return doc;
        }

        // Converts a file with LibreOffice into a new folder and returns the file it wrote there, null if none.
        internal string ConvertTo(string file, string format, string inFilter = null)
        {
            string outDir = System.IO.Path.Combine(root, (++runs).ToString());
            RunOffice((inFilter == null ? "" : Quote("--infilter=" + inFilter) + " ") + "--convert-to " + Quote(format) + " --outdir " + Quote(outDir) + " " + Quote(file));
            string[] made = Directory.Exists(outDir) ? Directory.GetFiles(outDir, "*." + format.Split(':')[0]) : new string[0];
            return made.Length == 1 ? made[0] : null;
        }

        string RunOffice(string args)
        {
            var psi = new ProcessStartInfo(soffice, "-env:UserInstallation=" + new Uri(System.IO.Path.Combine(root, "profile")).AbsoluteUri + " --headless --norestore --nologo " + args)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process p = Process.Start(psi))
            {
                if (!p.WaitForExit(600000)) { p.Kill(); throw new COMException("LibreOffice did not finish: " + args); }
                return p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
            }
        }

        static string Quote(string s) => "\"" + s.Replace("\"", "\\\"") + "\"";
    }

    class TemplateClass : Template { public bool Saved { get; set; } }

    class TextRange : Range
    {
        readonly Func<string> text;
        public TextRange(Func<string> text) { this.text = text; }
        public string Text => text();
    }

    class CommentList : List<Comment>, Comments { }

    class CommentClass : Comment
    {
        readonly XmlNode note;
        public CommentClass(XmlNode note) { this.note = note; }

        // A comment on a span of text also has an end mark of the same name.
        public void Delete()
        {
            string name = ((XmlElement)note).GetAttribute("name", DocumentClass.Office);
            foreach (XmlNode end in note.OwnerDocument.GetElementsByTagName("annotation-end", DocumentClass.Office).Cast<XmlNode>().ToList())
                if (name != "" && ((XmlElement)end).GetAttribute("name", DocumentClass.Office) == name) end.ParentNode.RemoveChild(end);
            note.ParentNode?.RemoveChild(note);
        }
    }

    class DocumentClass : Document, Paragraphs, Sections, Section, HeadersFooters
    {
        internal const string Office = "urn:oasis:names:tc:opendocument:xmlns:office:1.0", Text = "urn:oasis:names:tc:opendocument:xmlns:text:1.0",
            Table = "urn:oasis:names:tc:opendocument:xmlns:table:1.0", Style = "urn:oasis:names:tc:opendocument:xmlns:style:1.0";
        readonly ApplicationClass app;
        readonly string dir;
        readonly XmlDocument xml = new XmlDocument { PreserveWhitespace = true };
        readonly XmlNamespaceManager ns;
        readonly XmlNode body;
        int paragraphs;

        public DocumentClass(ApplicationClass app, string file, string fodt)
        {
            this.app = app;
            FullName = file;
            dir = System.IO.Path.GetDirectoryName(fodt);
            xml.Load(fodt);
            ns = new XmlNamespaceManager(xml.NameTable);
            ns.AddNamespace("office", Office);
            ns.AddNamespace("text", Text);
            ns.AddNamespace("style", Style);
            body = xml.SelectSingleNode("//office:body/office:text", ns);
        }

        public string FullName { get; private set; }
        public Microsoft.Office.Core.MsoEncoding SaveEncoding { get; set; } = Microsoft.Office.Core.MsoEncoding.msoEncodingUTF8;
        public Range Content => new TextRange(() => TextOf(body));
        public Paragraphs Paragraphs => this;
        public int Count { get { TextOf(body); return paragraphs; } }
        public Sections Sections => this;
        /// <summary>
        /// Only index 1 is served and other indexes throw, even for a document that has several
        /// sections in Word.
        /// </summary>
        public Section this[int Index] => Index == 1 ? this : throw new COMException("The requested member of the collection does not exist.");
        public HeadersFooters Footers => this;
        /// <summary>
        /// The index is ignored: each one gives the footer of the page style the first paragraph
        /// starts. Word gives section 1's primary, first-page or even-page footer as asked.
        /// </summary>
        public HeaderFooter this[WdHeaderFooterIndex Index] => new FooterClass(this);
        public Comments Comments
        {
            get
            {
                var list = new CommentList();
                list.AddRange(body.SelectNodes(".//office:annotation[not(ancestor::text:tracked-changes)]", ns).Cast<XmlNode>().Select(n => new CommentClass(n)));
                return list;
            }
        }

        /// <summary>
        /// Does nothing here, while Word makes this document the active one.
        /// </summary>
        public void Activate() { }

        // LibreOffice keeps deleted text between change-start and change-end marks in the body (and, as ODF also
        // allows, in the changed region); accepting drops it, joining the paragraphs a deletion spans, then drops
        // every mark and the change list.
        public void AcceptAllRevisions()
        {
            foreach (XmlElement region in xml.SelectNodes("//text:changed-region[text:deletion]", ns).Cast<XmlElement>().ToList())
            {
                string id = region.GetAttribute("id", Text);
                XmlNode start = xml.SelectSingleNode("//text:change-start[@text:change-id='" + id + "']", ns);
                XmlNode end = xml.SelectSingleNode("//text:change-end[@text:change-id='" + id + "']", ns);
                if (start != null && end != null) RemoveBetween(start, end);
            }
            foreach (XmlNode n in xml.SelectNodes("//text:tracked-changes|//text:change|//text:change-start|//text:change-end", ns).Cast<XmlNode>().ToList())
                n.ParentNode.RemoveChild(n);
        }

        static void RemoveBetween(XmlNode start, XmlNode end)
        {
            var endPath = new List<XmlNode>();
            for (XmlNode a = end; a != null; a = a.ParentNode) endPath.Add(a);
            XmlNode s = start;
            for (; !endPath.Contains(s.ParentNode); s = s.ParentNode)
                while (s.NextSibling != null) s.ParentNode.RemoveChild(s.NextSibling);
            XmlNode e = endPath[endPath.IndexOf(s.ParentNode) - 1];
            for (XmlNode y = end; y != e; y = y.ParentNode)
                while (y.PreviousSibling != null) y.ParentNode.RemoveChild(y.PreviousSibling);
            while (s.NextSibling != e) s.ParentNode.RemoveChild(s.NextSibling);
            if (s != start && e != end && IsParagraph(s) && IsParagraph(e))
            {
                while (e.FirstChild != null) s.AppendChild(e.FirstChild);
                e.ParentNode.RemoveChild(e);
            }
        }

        static bool IsParagraph(XmlNode n) => n.NamespaceURI == Text && (n.LocalName == "p" || n.LocalName == "h");

        /// <summary>
        /// Only FileName and FileFormat are read, so Encoding, the passwords and the other options
        /// are ignored, unlike Word. Filtered HTML is written the same as full HTML. Formats other
        /// than HTML, PDF, doc and docx throw NotSupportedException.
        /// </summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles,
            ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat,
            ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions,
            ref object LineEnding, ref object AddBiDiMarks)
        {
            string target = System.IO.Path.GetFullPath(((string)FileName).Replace('\\', '/'));
            WdSaveFormat format = FileFormat is Missing || FileFormat == null ? WdSaveFormat.wdFormatDocumentDefault : (WdSaveFormat)Convert.ToInt32(FileFormat);
            if (format == WdSaveFormat.wdFormatHTML || format == WdSaveFormat.wdFormatFilteredHTML) SaveHtml(target);
            else Export(xml, target, format == WdSaveFormat.wdFormatPDF ? "pdf" : format == WdSaveFormat.wdFormatDocument ? "doc" : format == WdSaveFormat.wdFormatXMLDocument || format == WdSaveFormat.wdFormatDocumentDefault ? "docx" : throw new NotSupportedException("SaveAs format " + format));
            FullName = target;
        }

        /// <summary>
        /// Every option but the file name is ignored. The whole document becomes a plain PDF, with
        /// no page range, markup choice, bookmarks or PDF/A, and nothing is opened afterwards; Word
        /// honours each of these options.
        /// </summary>
        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport, WdExportOptimizeFor OptimizeFor,
            WdExportRange Range, int From, int To, WdExportItem Item, bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks,
            bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr)
        {
            Export(xml, System.IO.Path.GetFullPath(OutputFileName.Replace('\\', '/')), "pdf");
        }

        // The XML is written beside the file LibreOffice made at Open, so links to images it holds still resolve.
        string Export(XmlDocument doc, string target, string format)
        {
            string fodt = System.IO.Path.Combine(dir, "doc.fodt");
            doc.Save(fodt);
            string made = app.ConvertTo(fodt, format) ?? throw new COMException("LibreOffice could not write " + target);
            if (target != null) File.Copy(made, target, true);
            return made;
        }

        void SaveHtml(string target)
        {
            var doc = (XmlDocument)xml.Clone();
            foreach (XmlNode n in doc.SelectNodes("//style:master-page/*[starts-with(local-name(),'header') or starts-with(local-name(),'footer')]", ns).Cast<XmlNode>().ToList())
                n.ParentNode.RemoveChild(n);
            string made = Export(doc, null, "html");
            string folder = System.IO.Path.GetFileNameWithoutExtension(target) + ".files";
            var images = new Dictionary<string, string>();
            string html = Regex.Replace(File.ReadAllText(made), "(<img\\b[^>]*?\\bsrc=\")([^\"]+)\"", m =>
            {
                Uri src;
                if (!Uri.TryCreate(new Uri("file://" + System.IO.Path.GetDirectoryName(made) + "/"), System.Net.WebUtility.HtmlDecode(m.Groups[2].Value), out src)
                    || !src.IsFile || !File.Exists(src.LocalPath)) return m.Value;
                if (!images.TryGetValue(src.LocalPath, out string name))
                {
                    name = folder + "/image" + (images.Count + 1).ToString("000") + System.IO.Path.GetExtension(src.LocalPath);
                    images[src.LocalPath] = name;
                    Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(target), folder));
                    File.Copy(src.LocalPath, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(target), name), true);
                }
                return m.Groups[1].Value + name + "\"";
            });
            Encoding encoding = System.Text.Encoding.GetEncoding((int)SaveEncoding);
            html = Regex.Replace(html, "charset=utf-8", "charset=" + (SaveEncoding == Microsoft.Office.Core.MsoEncoding.msoEncodingUnicodeLittleEndian ? "unicode" : encoding.WebName), RegexOptions.IgnoreCase);
            File.WriteAllText(target, html, encoding);
        }

        /// <summary>
        /// The arguments are ignored and nothing is saved; the document's working folder is
        /// deleted. Word saves first when told wdSaveChanges.
        /// </summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            app.open.Remove(this);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        // The footer of the page style the first paragraph starts, LibreOffice's "Standard" when it names none.
        internal XmlNode Footer()
        {
            XmlElement first = (XmlElement)body.SelectSingleNode("(.//text:p|.//text:h)[1]", ns);
            string master = first == null ? null : xml.SelectSingleNode("//style:style[@style:name='" + first.GetAttribute("style-name", Text) + "']/@style:master-page-name", ns)?.Value;
            XmlNode page = xml.SelectSingleNode("//style:master-page[@style:name='" + (string.IsNullOrEmpty(master) ? "Standard" : master) + "']", ns)
                ?? xml.SelectSingleNode("//style:master-page", ns);
            return page?.SelectSingleNode("style:footer[not(@style:display='false')]", ns);
        }

        // Text as Word gives it: "\r" ends a paragraph, "\v" is a line break, "\r\a" ends a table cell and a row.
        // Comments, notes, drawings and the tracked-change list are not part of it.
        internal string TextOf(XmlNode node)
        {
            var sb = new StringBuilder();
            paragraphs = 0;
            Walk(node, sb, false);
            return sb.ToString();
        }

        void Walk(XmlNode node, StringBuilder sb, bool inParagraph)
        {
            foreach (XmlNode c in node.ChildNodes)
            {
                if (c is XmlText || c is XmlSignificantWhitespace || c is XmlWhitespace)
                {
                    if (inParagraph && !(c is XmlWhitespace && c.Value.Contains("\n"))) sb.Append(c.Value);
                }
                else if (c.NodeType != XmlNodeType.Element || c.NamespaceURI == Office || c.LocalName == "tracked-changes" || c.LocalName == "note-body"
                    || c.NamespaceURI == "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0") { }
                else if (IsParagraph(c)) { Walk(c, sb, true); sb.Append('\r'); paragraphs++; }
                else if (c.NamespaceURI == Text && c.LocalName == "s") sb.Append(' ', int.Parse(((XmlElement)c).GetAttribute("c", Text) is string n && n != "" ? n : "1"));
                else if (c.NamespaceURI == Text && c.LocalName == "tab") sb.Append('\t');
                else if (c.NamespaceURI == Text && c.LocalName == "line-break") sb.Append('\v');
                else
                {
                    Walk(c, sb, inParagraph);
                    if (c.NamespaceURI == Table && c.LocalName == "table-cell" && sb.Length > 0 && sb[sb.Length - 1] == '\r') sb.Append('\a');
                    if (c.NamespaceURI == Table && c.LocalName == "table-row") sb.Append("\r\a");
                }
            }
        }
    }

    class FooterClass : HeaderFooter
    {
        readonly DocumentClass doc;
        public FooterClass(DocumentClass doc) { this.doc = doc; }

        // An empty footer holds only its paragraph mark.
        public Range Range => new TextRange(() =>
        {
            XmlNode footer = doc.Footer();
            string text = footer == null ? "" : doc.TextOf(footer);
            return text == "" ? "\r" : text;
        });
    }
}
