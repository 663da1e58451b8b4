/*
 * Starts the updater: it restricts connections to TLS 1.2, configures log4net from the application
 * configuration, then runs the Updater form on the UI thread until the form closes.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace Updater
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            //加入TLS1.2
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Updater());
        }
    }
}
