using System;
using System.Windows.Forms;

namespace LannoVia
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Deploy is the main form; closing it ends the message loop and the application.
            Application.Run(new Deploy());
        }
    }
}
