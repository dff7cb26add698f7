using System;
using System.Configuration;
using System.Windows.Forms;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Client;

namespace PELDEBEX.Client
{
    public static class Program
    {
        /// <summary>Starts the program on the server data file named first on the command line, else in the settings.</summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(Start(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["DataFile"]));
        }

        /// <summary>Sets the language, connects to the server, signs in and makes the main window.</summary>
        public static Form Start(string dataFile)
        {
            LanguageService.SetLanguage(ConfigurationManager.AppSettings["Language"] ?? "en");
            ServerProvider.Server = new Server(dataFile);
            ServerProvider.Server.MessageSent += ModuleInfoCollection.DefaultModule.OnServerMessage;
            Global.Global.LoginUserId = ServerProvider.Server.SignIn();
            Global.Global.FrmMain = new frmMain();
            return Global.Global.FrmMain;
        }
    }
}
