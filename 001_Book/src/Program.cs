/*
 * Starts the Windows Forms app on an STA thread: turns on visual styles and GDI text rendering,
 * then runs the BookMain form until it closes.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using Book.Lib;

namespace Book
{
    internal static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new BookMain());
        }
    }
}
