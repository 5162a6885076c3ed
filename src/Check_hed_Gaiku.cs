/*
 * Entry point for block boundary survey data; it hands off to the shared header check with the
 * block data type, so records need eight fields and block numbers are validated.
 */
namespace FormatChecker
{
    public class Check_hed_Gaiku
    {
        /**************************************************
         * インスタンス作成
         *************************************************/
        public Check_hed_Gaiku()
        {

        }

        /*************************************************
         * メイン実行関数（街区境界調査データ）
         * 引数：
         *     objProcInfo：チェック初期設定
         * 戻値： 0=正常終了、-1=エラー
         *************************************************/
        public static int Check_hed_Gaiku_Exec(ref PROCINFO objProcInfo)
        {
            // レコードのチェックは一般と共通（街区番号の項目が加わる）
            return Check_hed.Check_hed_Main(ref objProcInfo, CheckDefine.DataType.街区境界調査データ);
        }
    }
}
