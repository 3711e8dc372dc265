/*
 * Starts the Windows Forms application: shows the splash form until it closes, then runs the main
 * form with the command-line arguments.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace SecretHolder
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmSplash());
            Application.Run(new FrmMainLow(args));
        }
    }
}
