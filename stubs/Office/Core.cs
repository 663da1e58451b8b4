// Stand-in for Microsoft.Office.Core (office.dll, shared by the Office interop assemblies): the MsoEncoding values
// that the Word stand-in's Document.SaveEncoding takes. Each value is the Windows code page of the encoding.
namespace Microsoft.Office.Core
{
    public enum MsoEncoding { msoEncodingUnicodeLittleEndian = 1200, msoEncodingUTF8 = 65001 }
}
