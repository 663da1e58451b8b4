// Stand-in for System.Windows.Forms.MessageBoxManager, a third-party class that hooks Win32 to relabel the buttons
// of the next MessageBox. There is no such hook here: it keeps the labels it is given and the boxes keep their own.
namespace System.Windows.Forms
{
    public static class MessageBoxManager
    {
        public static string Yes = "&Yes";
        public static string No = "&No";

        public static void Register() { }

        public static void Unregister() { }
    }
}
