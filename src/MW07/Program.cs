/*
 * Starts the Windows Forms message loop on an STA thread with Form1 as main window.
 */
using System;
using System.Windows.Forms;

namespace MW07
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
