/*
 * Starts the updater. It forces TLS 1.2 for web requests, loads log4net settings from the
 * application configuration, then runs the hidden UpdateRollCheck form on an STA thread.
 */
using System;
using System.Net;
using System.Windows.Forms;
using log4net.Config;

namespace UpdateRollCheck
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new UpdateRollCheck());
        }
    }
}
