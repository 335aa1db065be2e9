using System;
using System.Windows.Forms;

namespace ConfigurationManager
{
    static class Program
    {
        /// <summary>
        /// The first argument, like the service's, names the config file; without it the file is
        /// found as the service finds it.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args.Length > 0 ? args[0] : null));
        }
    }
}
