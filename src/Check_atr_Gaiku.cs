/*
 * Gives the 街区境界調査データ run its own entry point that delegates to Check_atr.Check_atr_Main with that
 * data type, so the block-number column, state 10 and the block checks run through the shared
 * code.
 */
namespace FormatChecker
{
    public class Check_atr_Gaiku
    {
        /**************************************************
         * インスタンス作成
         *************************************************/
        public Check_atr_Gaiku()
        {

        }

        /*************************************************
         * メイン実行関数（街区境界調査データ）
         * 筆属性情報のチェックは Check_atr と共通（街区番号、筆状態10、街区図形の関連を含む）
         * 引数：
         *     objProcInfo：チェック初期設定
         * 戻値： 0=正常終了、-1=エラー
         *************************************************/
        public static int Check_atr_Gaiku_Exec(ref PROCINFO objProcInfo)
        {
            return Check_atr.Check_atr_Main(ref objProcInfo, CheckDefine.DataType.街区境界調査データ);
        }
    }
}
