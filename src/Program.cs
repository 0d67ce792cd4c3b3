/*
 * Starts the application and runs FormMain with the command-line arguments, whose first entry
 * carries the pack info.
 */
using System;
using System.Windows.Forms;

namespace BririZo
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain(args));
        }
    }
}
