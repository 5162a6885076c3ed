/*
 * Opens the inspection result list with the shell's associated application, using the configured
 * path or, when that is empty or null, the matching workbook in the header file's directory whose
 * name sorts last; nothing opens if no such workbook exists.
 */
using System.IO;
using System.Windows.Forms;

namespace FormatChecker
{
    /// <summary>
    /// 検査結果一覧のプレビュー
    /// </summary>
    public static  class ResultList
    {


        /// <summary>
        /// 検査結果一覧を表示する。
        /// </summary>
        /// <param name="hedFilePath">検索対象ヘッダーファイルパス</param>     
        public static void Preview(string hedFilePath)
        {


            string strListFilePath = CheckDefine.m_objProcInfo.m_strInspResultListPath;
            if (CheckDefine.m_objProcInfo.m_strInspResultListPath == "" || CheckDefine.m_objProcInfo.m_strInspResultListPath == null)
            {
                // 検査結果一覧のパスが無い場合、最新の成績書を使用する

                // 検索ディレクトリにある検査結果成績書を取得
                var files = Directory.GetFiles(Path.GetDirectoryName(hedFilePath), "検査結果成績書_*.xlsx");
                // With no matching workbook there is no path to open, so a warning is shown
                // instead.
                if (files.Length == 0)
                {
                    // 検査結果成績書無し
                    // 終了メッセージ表示
                    MessageBox.Show("検査結果成績書はありません。", "チェック処理", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // 成績書が2つ以上ある場合は、最近のものにする。
                // 2つ以上の場合は最近に作成された物を使用する。
                var strNewestFile = files[0];
                for (int i = 1; i < files.Length; i++)
                {
                    // Names are compared with the culture-sensitive String.CompareTo, so the name
                    // that sorts last wins, not the one with the latest file timestamp.
                    if (strNewestFile.CompareTo(files[i]) < 0)
                    {
                        strNewestFile = files[i];
                    }
                }

                strListFilePath = strNewestFile;
            }

            // 検査結果成績書をプレビュー表示
            System.Diagnostics.Process.Start(strListFilePath);
        }


    }
}
