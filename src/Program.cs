/*
 * Chooses the mode from the command-line arguments. Exactly "/preview" followed by a path previews
 * the result report, a single path runs the check, and any other argument count exits without
 * doing anything.
 */
using System;
using System.Windows.Forms;

namespace FormatChecker
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイント
        /// 　FormatChecker.exe &lt;hedファイル&gt;　　　　　　：チェック実行
        /// 　FormatChecker.exe /preview &lt;hedファイル&gt;　：検査結果成績書のプレビュー
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();

            if (args.Length == 2 && args[0] == "/preview")
            {
                ResultList.Preview(args[1]);
            }
            else if (args.Length == 1)
            {
                bool isGaiku;
                CheckMain.Exec(null, args[0], out isGaiku);
            }
        }
    }
}
