/*
 * Runs the Main_WIPOSequenceCheck form as the program's window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace WIPOSequenceCheck
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Main_WIPOSequenceCheck());
        }
    }
}
