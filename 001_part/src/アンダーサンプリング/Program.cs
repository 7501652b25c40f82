/*
 * Entry point: enables visual styles and the default text rendering, then runs Form1 on an STA
 * thread until the form closes.
 */
using System;
using System.Windows.Forms;

namespace アンダーサンプリング {
    static class Program {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
