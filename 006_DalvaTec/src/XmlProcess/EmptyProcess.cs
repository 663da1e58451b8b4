/*
 * Passes XML through unchanged: Process does nothing, so Xml keeps the value given to the
 * constructor.
 */
namespace DalvaTec.XmlProcess
{
    public class EmptyProcess : IXmlProcess
    {

        #region IXmlProcess 成員
        private string xml;
        public string Xml
        {
            get { return xml; }
            set { xml = value; }
        }
        #endregion
        public EmptyProcess(string xml)
        {
            this.xml = xml;
        }

        public void Process()
        {
            //方便觀察·故意留空
        }
    }
}
