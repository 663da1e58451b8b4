// Stand-in for System.Runtime.InteropServices.Marshal.FinalReleaseComObject in the projects that compile the Word
// stand-in: there is no COM here, the Word objects are managed stand-ins holding nothing to release, and the
// framework's call throws for an object that is not a COM object. Declared in the project's source, this internal
// class is the one those projects' Marshal calls bind to (CS0436); no other Marshal member is called there.
namespace System.Runtime.InteropServices
{
    internal static class Marshal
    {
        public static int FinalReleaseComObject(object o) => 0;
    }
}
