/*
 * Stores the inputs for one document job (paths, a document name, XML text, image XML, a page
 * range and a SplitWord) without acting on them.
 */
namespace DalvaTec
{
    using HtmlAgilityPack;
    using System.Web.Services;
    using System.Windows.Forms;

    public class HTML045
    {
        public string thisPath;
        public string docName;
        public string xml;

        public string imagesXml;
        public string FileName;
        public string zipPath;

         public int startPageNum;
        public int endPageNum  ;
       
        private SplitWord _splitWord;

        public SplitWord SplitWord
        {
            get { return _splitWord; }
            set { _splitWord = value; }
        }

        /// <summary>
        /// Fills only four fields; FileName, zipPath, the page numbers and SplitWord stay null or 0
        /// until a caller sets them.
        /// </summary>
        public HTML045(string thisPath, string docName, string xml, string imagesXml)
        {
            this.thisPath = thisPath;
            this.docName = docName;
            this.xml = xml;
            this.imagesXml = imagesXml;
        }

    }
}
