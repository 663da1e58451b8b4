/*
 * Declares a processor that holds XML text in Xml and runs a parameterless Process step.
 */
namespace DalvaTec.XmlProcess
{
    public interface IXmlProcess
    {
        string Xml { get; set; }
        void Process();
    }
}
