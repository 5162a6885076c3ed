/*
 * Checks a comma-separated map-number file, the execution entry stored under the key "map", one
 * record per line. Check_map_Gaiku_Exec finds the file and checks its name. It then reads records
 * one at a time, updating the progress form and honouring the cancel flag, and hands each split
 * record to CheckChizuJouhou. CheckChizuJouhou logs item errors through LogInfo and compares the
 * frame size with the scale and the datum code from objProcInfo.m_objHeadInfo. Only for a record
 * with no counted error does it add the four frame corners to objProcInfo.m_objMapInfoDic. Later
 * records are checked against those stored keys for duplicates, so records are not independent.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace FormatChecker
{
    /// <summary>
    /// Every member used is static, and the per-run state lives in objProcInfo and in the static
    /// path field.
    /// </summary>
    public class Check_map_Gaiku
    {
        /// <summary>
        /// Index of the first year-month item, which is also the number of fixed items at indexes 0
        /// to 12; the date-pair loop starts here.
        /// </summary>
        private const int MaxItem = 13;
        /// <summary>
        /// Key into objProcInfo.m_objExecInfoDic and the file kind passed to every log entry
        /// written by this class.
        /// </summary>
        private static string Extension = "map";
        /// <summary>
        /// Allowed codes for item 11, compared as raw strings, so a value such as "01" parses as an
        /// int but still fails the list check.
        /// </summary>
        private static List<string> JisshiKubunList = new List<string> { "1", "2", "3", "4", "5", "6", "7" };
        /// <summary>
        /// Allowed codes for item 12; the datum and frame-size checks later compare the stored item
        /// against "1" and "2".
        /// </summary>
        private static List<string> ChizuShinKyuuKubunList = new List<string> { "1", "2" };
        /// <summary>
        /// Static, so it is overwritten by each call to Check_map_Gaiku_Exec and holds the path of
        /// the most recent run.
        /// </summary>
        private static string m_strFilePath;

        public Check_map_Gaiku()
        {
        }
        /// <summary>
        /// Returns 0 when the map entry or its file is absent, when the file cannot be opened,
        /// after EOF, or after a cancel. Returns -1 only after a read error. objProcInfo is passed
        /// by ref so the updated execution entry and the registered map numbers reach the caller.
        /// </summary>
        public static int Check_map_Gaiku_Exec(
          ref PROCINFO objProcInfo
            )
        {
            // ret is reused: first for the file-name check result, then as the value this method
            // returns.
            int ret = 0;

            //ファイル存在チェック
            if (!objProcInfo.m_objExecInfoDic.ContainsKey(Extension))
            {
                // A file type absent from the execution list is not an error here, and nothing is
                // logged.
                return ret;
            }
            EXECINFO objExecInfo = objProcInfo.m_objExecInfoDic[Extension];
            // The file name comes from the execution entry and is joined to the base folder of the
            // run.
            m_strFilePath = Path.Combine(objProcInfo.m_strBasePath, objExecInfo.m_strFileName);
            if (!File.Exists(m_strFilePath))
            {
                // A listed but missing file also returns 0 without a log entry.
                return 0;
            }
            //ファイル名チェック
            ret = CheckComFunc.IsFileNameCheck(m_strFilePath);
            // IsFileNameCheck returning 1 means the name breaks the naming rule; only otherwise is
            // it compared with the key file name. Both cases log the same message with record
            // number 0, marking a file-level entry.
            if (ret == 1)
            {
                //ファイル命名違反　エラーログ出力
                LogInfo.LogWrite(
                        LogInfo.InspNo.ファイル命名規則チェック,
                        LogInfo.ErrorKind.エラー,
                        Extension,
                        0,
                        "ファイル名",
                        LogInfo.ErrMess.ファイル名が指定様式と異なります,
                        "");
            }
            else
            {
                //キーファイル名と比較(大文字小文字は区別しない)
                if (!CheckComFunc.IsFileNameSameCheck(Extension, objProcInfo))
                {
                    LogInfo.LogWrite(
                            LogInfo.InspNo.ファイル命名規則チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            0,
                            "ファイル名",
                            LogInfo.ErrMess.ファイル名が指定様式と異なります,
                            "");
                }
            }
            //検定対象ファイルのデータ数を取得する。
            CF2InfoFileInput objFileInput = new CF2InfoFileInput();
            // The total line count is read before Open and serves as the progress denominator. The
            // first update shows position 1.
            int lineAll = objFileInput.GetLineNo(m_strFilePath);
            CheckComFunc.ProgressFormUpdate(
                        "地図番号情報チェック中",
                        1,
                        lineAll,
                        CheckDefine.m_objBgw);

            //検定対象ファイルオープン
            int nReturn = objFileInput.Open(m_strFilePath);
            // A negative result from Open means failure; the method logs it and returns 0, the
            // same value as a missing file, so the failure is visible only in the log.
            if (nReturn < 0)
            {
                //ファイルオープン失敗
                LogInfo.LogWrite(
                        LogInfo.InspNo.ファイル存在チェック,
                        LogInfo.ErrorKind.エラー,
                        Extension,
                        0,
                        "ファイル",
                        LogInfo.ErrMess.ファイルオープン異常,
                        "");
                return 0;
            }
            // Initialize runs after a successful Open and before the first Read.
            objFileInput.Initialize();
            // Resetting ret here keeps a naming result of 1 from becoming this method's return
            // value.
            ret = 0;
            string readStr = "";
            int cnt = 0;
            while (true)
            {
                // The cancel flag is read before each record. A cancelled run leaves with ret 0
                // but still stores the count so far and closes the file.
                if (CheckDefine.m_bExecCancelFlag)
                {
                    break;
                }
                // Read returns a negative value on error, 0 at end of file, and otherwise leaves
                // the next line in readStr.
                nReturn = objFileInput.Read(out readStr);
                if (nReturn < 0)
                {
                    LogInfo.LogWrite(
                                LogInfo.InspNo.ファイル存在チェック,
                                LogInfo.ErrorKind.エラー,
                                Extension,
                                0,
                                "ファイル",
                                LogInfo.ErrMess.ファイルリード異常,
                                "");
                    objFileInput.Close();
                    // After the break, the count is still stored and the method returns -1.
                    ret = -1;
                    break;
                }
                else if (nReturn == 0)
                {
                    //EOF
                    break;
                }

                // A plain split with no quoting, so a comma inside a value shifts every later
                // item. A trailing comma adds an empty last item: "A,B," gives three items.
                string[] items = readStr.Split(',');
                // Records share objProcInfo.m_objMapInfoDic, so a map number registered by an
                // earlier record makes a later record with the same number fail.
                CheckChizuJouhou(
                                    ref objProcInfo,
                                    objFileInput,
                                    items);
                // cnt counts every record read, including records that fail checks or return early
                // for too few items.
                cnt++;
                // The progress position is the reader's RecordNum, not cnt.
                CheckComFunc.ProgressFormUpdate(
                           "地図番号情報チェック中",
                           objFileInput.RecordNum,
                           lineAll,
                           CheckDefine.m_objBgw);

            }
            objExecInfo.m_iDataCnt = cnt;
            // Storing the entry back under the same key makes the new count visible through the
            // dictionary even when EXECINFO is a value type.
            objProcInfo.m_objExecInfoDic[Extension] = objExecInfo;
            objFileInput.Close();

            return ret;
        }
        /// <summary>
        /// Checks one split record. It returns 0 when no counted error occurred and the corners
        /// were registered, and a positive value otherwise. Some problems are logged without being
        /// counted, so a logged record can still return 0.
        /// </summary>
        private static int CheckChizuJouhou(
                            ref PROCINFO objProcInfo,
                            CF2InfoFileInput objFileInput,
                            string[] items)
        {
            //項目数のチェック
            int iNum = items.GetLength(0) - 1;

            // iNum is the last index, not the count, so 13 fields give 12. A record with too few
            // fields returns at once, because the checks below read up to items[12]. Otherwise the
            // count error is logged and the record is still checked.
            if (iNum < 12 || CheckComFunc.mod(iNum) == 1)
            {
                // A record-level entry, so the item name is left empty.
                LogInfo.LogWrite(
                                LogInfo.InspNo.ファイル形式チェック,
                                LogInfo.ErrorKind.エラー,
                                Extension,
                                objFileInput.RecordNum,
                                "",
                                LogInfo.ErrMess.記録されている項目数が正しくありません,
                                "");
                if (iNum < 12)
                {
                    // Returns before any item check, so the record is neither checked further nor
                    // registered.
                    return 1;
                }
            }
            string msg = "";
            int i = 0;
            string strYear = "";
            string strMonth = "";
            // Each corner stays 0 when its item is blank or does not parse. In the names, Z, K, U
            // and R are lower-left, upper-left, upper-right and lower-right.
            double dblZukakuZX = 0;//図郭左下X座標
            double dblZukakuZY = 0;//図郭左下Ｙ座標
            double dblZukakuKX = 0;//図郭左上Ｘ座標
            double dblZukakuKY = 0;//図郭左上Ｙ座標
            double dblZukakuUX = 0;//図郭右上Ｘ座標
            double dblZukakuUY = 0;//図郭右上Ｙ座標
            double dblZukakuRX = 0;//図郭右下Ｘ座標
            double dblZukakuRY = 0;//図郭右下Ｙ座標
            // Counts errors that block registration. The size checks overwrite it with 1 instead
            // of adding to it.
            int ret = 0;
            // Stays "" unless item 0 passes IsZenkaku. It drives the duplicate test, the
            // map-number format check and the registration key.
            string key = "";
            // Built from the raw item 0 even when it is blank, and attached to every item-level
            // entry for this record.
            msg = string.Format("[地図番号 \"{0}\"]", items[0]);

            //地図番号
            i = 0;
            // Both this check and the IsZenkaku check run on a blank value, so a blank map number
            // can add 2 to ret when IsZenkaku also rejects an empty string.
            if (string.IsNullOrEmpty(items[i]))
            {
                //必須項目がブランク
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "地図番号",
                            LogInfo.ErrMess.データが格納されていません,
                            msg);
                ret++;
            }
            if (!CheckComFunc.IsZenkaku(items[i]))
            {
                //項目書式違反（データ型違反）
                LogInfo.LogWrite(
                        LogInfo.InspNo.項目書式チェック,
                        LogInfo.ErrorKind.エラー,
                        Extension,
                        objFileInput.RecordNum,
                        "地図番号",
                        LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                        msg);
                ret++;
            }
            else
            {
                key = items[i];
                // A duplicate adds to ret without a log entry, keeping the second record out of
                // the dictionary, whose Add would throw on an existing key. key stays set, so the
                // format check below still runs.
                if (objProcInfo.m_objMapInfoDic.ContainsKey(key))
                {
                    ret++;
                }
            }
            //縮尺
            i = 1;
            // scale stays 0 when item 1 is blank or invalid, and a 0 scale later turns off the
            // frame-size check.
            int scale = 0;
            if (string.IsNullOrEmpty(items[i]))
            {
                //必須項目がブランク
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "縮尺",
                            LogInfo.ErrMess.データが格納されていません,
                            msg);
                ret++;
            }
            else if (!CheckComFunc.IsNumber(items[i]) || !Int16.TryParse(items[i], out _))
            {
                //項目書式違反（データ型違反）
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "縮尺",
                            LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                            msg);
                ret++;
            }
            else
            {
                // short に収まらない値は上のチェックで型違いとしてある
                scale = System.Convert.ToInt16(items[i]);
                //地図番号書式チェック
                if (key != "")
                {
                    // The map number is narrowed with ToHankaku before it is compared with the
                    // scale.
                    string strNum = CheckComFunc.ToHankaku(key);
                    // A map number that does not suit the scale is logged but not counted in ret,
                    // so it does not block registration.
                    if (!CheckComFunc.MapNoCheck(scale, strNum))
                    {
                        LogInfo.LogWrite(
                                LogInfo.InspNo.地図番号書式チェック,
                                LogInfo.ErrorKind.エラー,
                                Extension,
                                objFileInput.RecordNum,
                                "地図番号",
                                LogInfo.ErrMess.地図番号の書式が正しくありません,
                                msg);
                    }
                }
            }
            //図郭左下Ｘ座標
            i = 2;
            if (string.IsNullOrEmpty(items[i]))
            {
                //必須項目がブランク
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "図郭左下Ｘ座標",
                            LogInfo.ErrMess.データが格納されていません,
                            msg);
                ret++;

            }
            else
            {
                // All eight coordinates are checked with IsFloatNumber using the same arguments.
                if (!CheckComFunc.IsFloatNumber(items[i], 10, 3))
                {
                    //項目書式違反（データ型違反
                    LogInfo.LogWrite(
                               LogInfo.InspNo.項目書式チェック,
                               LogInfo.ErrorKind.エラー,
                               Extension,
                               objFileInput.RecordNum,
                               "図郭左下Ｘ座標",
                               LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                               msg);
                    ret++;
                }
                // The parse runs even after a format error; if it fails the corner is 0. A value
                // rejected by IsFloatNumber has already raised ret, so it is not registered.
                double.TryParse(items[i], out dblZukakuZX);
            }
            //図郭左下Ｙ座標
            i = 3;
            if (string.IsNullOrEmpty(items[i]))
            {
                //必須項目がブランク
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "図郭左下Ｙ座標",
                            LogInfo.ErrMess.データが格納されていません,
                            msg);
                ret++;
            }
            else
            {
                if (!CheckComFunc.IsFloatNumber(items[i], 10, 3))
                {
                    //項目書式違反（データ型違反
                    LogInfo.LogWrite(
                               LogInfo.InspNo.項目書式チェック,
                               LogInfo.ErrorKind.エラー,
                               Extension,
                               objFileInput.RecordNum,
                               "図郭左下Ｙ座標",
                               LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                               msg);
                    ret++;
                }
                double.TryParse(items[i], out dblZukakuZY);
            }
            //図郭左上Ｘ座標
            i = 4;
            if (string.IsNullOrEmpty(items[i]))
            {
                //必須項目がブランク
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "図郭左上Ｘ座標",
                            LogInfo.ErrMess.データが格納されていません,
                            msg);
                ret++;
            }
            else
            {
                if (!CheckComFunc.IsFloatNumber(items[i], 10, 3))
                {
                    //項目書式違反（データ型違反
                    LogInfo.LogWrite(
                               LogInfo.InspNo.項目書式チェック,
                               LogInfo.ErrorKind.エラー,
                               Extension,
                               objFileInput.RecordNum,
                               "図郭左上Ｘ座標",
                               LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                               msg);
                    ret++;
                }
                double.TryParse(items[i], out dblZukakuKX);
            }
            //図郭左上Ｙ座標
            i = 5;
            if (string.IsNullOrEmpty(items[i]))
            {
                //必須項目がブランク
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "図郭左上Ｙ座標",
                            LogInfo.ErrMess.データが格納されていません,
                            msg);
                ret++;
            }
            else
            {
                if (!CheckComFunc.IsFloatNumber(items[i], 10, 3))
                {
                    //項目書式違反（データ型違反
                    LogInfo.LogWrite(
                               LogInfo.InspNo.項目書式チェック,
                               LogInfo.ErrorKind.エラー,
                               Extension,
                               objFileInput.RecordNum,
                               "図郭左上Ｙ座標",
                               LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                               msg);
                    ret++;
                }
                double.TryParse(items[i], out dblZukakuKY);
            }
            //図郭右上Ｘ座標
            i = 6;
            if (string.IsNullOrEmpty(items[i]))
            {
                //必須項目がブランク
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "図郭右上Ｘ座標",
                            LogInfo.ErrMess.データが格納されていません,
                            msg);
                ret++;
            }
            else
            {
                if (!CheckComFunc.IsFloatNumber(items[i], 10, 3))
                {
                    //項目書式違反（データ型違反
                    LogInfo.LogWrite(
                               LogInfo.InspNo.項目書式チェック,
                               LogInfo.ErrorKind.エラー,
                               Extension,
                               objFileInput.RecordNum,
                               "図郭右上Ｘ座標",
                               LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                               msg);
                    ret++;
                }
                double.TryParse(items[i], out dblZukakuUX);
            }
            //図郭右上Ｙ座標
            i = 7;
            if (string.IsNullOrEmpty(items[i]))
            {
                //必須項目がブランク
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "図郭右上Ｙ座標",
                            LogInfo.ErrMess.データが格納されていません,
                            msg);
                ret++;
            }
            else
            {
                if (!CheckComFunc.IsFloatNumber(items[i], 10, 3))
                {
                    //項目書式違反（データ型違反
                    LogInfo.LogWrite(
                               LogInfo.InspNo.項目書式チェック,
                               LogInfo.ErrorKind.エラー,
                               Extension,
                               objFileInput.RecordNum,
                               "図郭右上Ｙ座標",
                               LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                               msg);
                    ret++;
                }
                double.TryParse(items[i], out dblZukakuUY);
            }
            //図郭右下Ｘ座標
            i = 8;
            if (string.IsNullOrEmpty(items[i]))
            {
                //必須項目がブランク
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "図郭右下Ｘ座標",
                            LogInfo.ErrMess.データが格納されていません,
                            msg);
                ret++;
            }
            else
            {
                if (!CheckComFunc.IsFloatNumber(items[i], 10, 3))
                {
                    //項目書式違反（データ型違反
                    LogInfo.LogWrite(
                               LogInfo.InspNo.項目書式チェック,
                               LogInfo.ErrorKind.エラー,
                               Extension,
                               objFileInput.RecordNum,
                               "図郭右下Ｘ座標",
                               LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                               msg);
                    ret++;
                }
                double.TryParse(items[i], out dblZukakuRX);
            }
            //図郭右下Ｙ座標
            i = 9;
            if (string.IsNullOrEmpty(items[i]))
            {
                //必須項目がブランク
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "図郭右下Ｙ座標",
                            LogInfo.ErrMess.データが格納されていません,
                            msg);
                ret++;
            }
            else
            {
                if (!CheckComFunc.IsFloatNumber(items[i], 10, 3))
                {
                    //項目書式違反（データ型違反
                    LogInfo.LogWrite(
                               LogInfo.InspNo.項目書式チェック,
                               LogInfo.ErrorKind.エラー,
                               Extension,
                               objFileInput.RecordNum,
                               "図郭右下Ｙ座標",
                               LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                               msg);
                    ret++;
                }
                double.TryParse(items[i], out dblZukakuRY);
            }
            //実施機関名
            i = 10;
            // Only blankness is checked for the agency name, and the error is not counted in ret.
            if (string.IsNullOrEmpty(items[i]))
            {
                //必須項目がブランク
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "実施機関名",
                            LogInfo.ErrMess.データが格納されていません,
                            msg);
            }
            //実施区分
            i = 11;
            int iKubun = 0;
            // None of the errors for item 11 are counted in ret, so they never block registration.
            if (string.IsNullOrEmpty(items[i]))
            {
                //必須項目がブランク
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "実施区分",
                            LogInfo.ErrMess.データが格納されていません,
                            msg);
            }
            else
            {
                // int.TryParse accepts leading and trailing white space, but the later list test
                // compares the raw string, so " 1" passes here and is then reported out of range.
                if (!int.TryParse(items[i], out iKubun))
                {
                    //項目書式違反（データ型違反
                    LogInfo.LogWrite(
                               LogInfo.InspNo.項目書式チェック,
                               LogInfo.ErrorKind.エラー,
                               Extension,
                               objFileInput.RecordNum,
                               "実施区分",
                               LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                               msg);
                }
                else
                {
                    if (!JisshiKubunList.Contains(items[i]))
                    {
                        //値がコードリスト以外の場合
                        LogInfo.LogWrite(
                                LogInfo.InspNo.項目書式チェック,
                                LogInfo.ErrorKind.エラー,
                                Extension,
                                objFileInput.RecordNum,
                                "実施区分",
                                LogInfo.ErrMess.記録されている値が指定範囲外です,
                                msg);
                    }
                }
            }
            //地図番号の新旧区分
            i = 12;
            // Set only when item 12 parses as an int, even if it is not in the list. "3" is logged
            // as out of range, then matches neither datum test nor either size branch.
            string strMapNoKubun = "";
            if (string.IsNullOrEmpty(items[i]))
            {
                //必須項目がブランク
                LogInfo.LogWrite(
                            LogInfo.InspNo.項目書式チェック,
                            LogInfo.ErrorKind.エラー,
                            Extension,
                            objFileInput.RecordNum,
                            "地図番号の新旧区分",
                            LogInfo.ErrMess.データが格納されていません,
                            msg);
            }
            else
            {
                // iKubun is reused only as a parse target. Its value is not read afterwards.
                if (!int.TryParse(items[i], out iKubun))
                {
                    //項目書式違反（データ型違反
                    LogInfo.LogWrite(
                               LogInfo.InspNo.項目書式チェック,
                               LogInfo.ErrorKind.エラー,
                               Extension,
                               objFileInput.RecordNum,
                               "地図番号の新旧区分",
                               LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                               msg);
                }
                else
                {
                    strMapNoKubun = items[i];
                    // This out-of-range entry is logged under the data-range inspection, while the
                    // one for item 11 uses the item-format inspection.
                    if (!ChizuShinKyuuKubunList.Contains(items[i]))
                    {
                        //値がコードリスト以外の場合
                        LogInfo.LogWrite(
                                LogInfo.InspNo.データ範囲チェック,
                                LogInfo.ErrorKind.エラー,
                                Extension,
                                objFileInput.RecordNum,
                                "地図番号の新旧区分",
                                LogInfo.ErrMess.記録されている値が指定範囲外です,
                                msg);
                    }
                }
            }
            //調査年月・測図年月
            int s = 1;
            // Dates come in pairs: survey year-month at p, drawing year-month at p+1. With 17
            // fields (iNum 16) the pairs are 13/14 and 15/16. With exactly 13 fields the loop
            // does not run.
            for (int p = MaxItem; p <= iNum; p += 2)
            {
                // 調査年月
                i = p;
                // flg is cleared once IsZenkaku rejects the value or the value splits into a
                // numeric year and month. If it is still 1 afterwards, the value was non-empty and
                // its format was not recognised.
                int flg = 1;
                string strItemName = "調査年月(" + s.ToString() + ")";
                if (!CheckComFunc.IsZenkaku(items[i]))
                {
                    //項目書式違反（データ型違反
                    LogInfo.LogWrite(
                               LogInfo.InspNo.項目書式チェック,
                               LogInfo.ErrorKind.エラー,
                               Extension,
                               objFileInput.RecordNum,
                               strItemName,
                               LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                               msg);
                    flg = 0;
                }
                else
                {
                    // The length is counted on the raw item, before ToNarrowChar runs.
                    if (items[i].Length == 6)
                    {
                        // The narrowed value is split 4 + 2 and passed as year + "/" + month to
                        // DateCheckSeireki with 0.
                        string strNum = CheckComFunc.ToNarrowChar(items[i]);
                        strYear = strNum.Substring(0, 4);
                        strMonth = strNum.Substring(4, 2);
                        if (CheckComFunc.IsNumber(strYear) && CheckComFunc.IsNumber(strMonth))
                        {
                            if (!CheckComFunc.DateCheckSeireki(strYear + "/" + strMonth, 0))
                            {
                                //調査日に誤りある
                                LogInfo.LogWrite(
                                LogInfo.InspNo.データ範囲チェック,
                                LogInfo.ErrorKind.エラー,
                                Extension,
                                objFileInput.RecordNum,
                                strItemName,
                                LogInfo.ErrMess.日付の形式が正しくありません,
                                msg);
                            }
                            // flg is cleared whether or not the date is valid, so an impossible
                            // month gets only the entry from the DateCheckSeireki branch.
                            flg = 0;
                        }
                    }
                }
                // A value of five characters, or six with a non-numeric part, falls here as a
                // date-format error. An empty value always reaches the next branch and is logged
                // only as a caution.
                if (flg != 0 && !(string.IsNullOrEmpty(items[i])))
                {
                    //日付の形式が正しくありません。
                    LogInfo.LogWrite(
                                    LogInfo.InspNo.データ範囲チェック,
                                    LogInfo.ErrorKind.エラー,
                                    Extension,
                                    objFileInput.RecordNum,
                                    strItemName,
                                    LogInfo.ErrMess.日付の形式が正しくありません,
                                    msg);
                }
                else if (string.IsNullOrEmpty(items[i]))
                {
                    //注意
                    LogInfo.LogWrite(
                                LogInfo.InspNo.項目書式チェック,
                                LogInfo.ErrorKind.注意,
                                Extension,
                                objFileInput.RecordNum,
                                strItemName,
                                LogInfo.ErrMess.注意＿内容がブランクとなっています,
                                msg);
                }

                i = p + 1;
                // With an odd tail, such as iNum 13 for 14 items, survey date (1) is checked and
                // the loop ends with no drawing date.
                if (i > iNum)
                {
                    break;
                }
                flg = 1;
                strItemName = "測図年月(" + s.ToString() + ")";
                if (!CheckComFunc.IsZenkaku(items[i]))
                {
                    //項目書式違反（データ型違反
                    LogInfo.LogWrite(
                               LogInfo.InspNo.項目書式チェック,
                               LogInfo.ErrorKind.エラー,
                               Extension,
                               objFileInput.RecordNum,
                               strItemName,
                               LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
                               msg);
                    flg = 0;
                }
                else
                {

                    if (items[i].Length == 6)
                    {
                        string strNum = CheckComFunc.ToNarrowChar(items[i]);
                        strYear = strNum.Substring(0, 4);
                        strMonth = strNum.Substring(4, 2);
                        if (CheckComFunc.IsNumber(strYear) && CheckComFunc.IsNumber(strMonth))
                        {
                            if (!CheckComFunc.DateCheckSeireki(strYear + "/" + strMonth, 0))
                            {
                                //測図年月に誤りがある
                                LogInfo.LogWrite(
                                LogInfo.InspNo.データ範囲チェック,
                                LogInfo.ErrorKind.エラー,
                                Extension,
                                objFileInput.RecordNum,
                                strItemName,
                                LogInfo.ErrMess.日付の形式が正しくありません,
                                msg);
                            }
                            flg = 0;
                        }

                    }
                }
                if (flg != 0 && !(string.IsNullOrEmpty(items[i])))
                {
                    //日付の形式が正しくありません。
                    LogInfo.LogWrite(
                                    LogInfo.InspNo.データ範囲チェック,
                                    LogInfo.ErrorKind.エラー,
                                    Extension,
                                    objFileInput.RecordNum,
                                    strItemName,
                                    LogInfo.ErrMess.日付の形式が正しくありません,
                                    msg);
                }
                else if (string.IsNullOrEmpty(items[i]))
                {
                    //注意
                    LogInfo.LogWrite(
                                LogInfo.InspNo.項目書式チェック,
                                LogInfo.ErrorKind.注意,
                                Extension,
                                objFileInput.RecordNum,
                                strItemName,
                                LogInfo.ErrMess.注意＿内容がブランクとなっています,
                                msg);
                }
                // s numbers the pairs from 1, so items 13/14 are labelled (1) and 15/16 are
                // labelled (2).
                s++;
            }
            // Datum 1 with code "2" is logged but not counted, so it does not by itself stop
            // registration.
            if (objProcInfo.m_objHeadInfo.m_iSokuchiSeika == 1)
            {
                if (strMapNoKubun == "2")
                {
                    //ファイル作成地域が日本測地系にもかかわらず、一組の図番は世界測地系になっている。
                    LogInfo.LogWrite(
                                    LogInfo.InspNo.地区別＿地図番号情報チェック,
                                    LogInfo.ErrorKind.エラー,
                                    Extension,
                                    objFileInput.RecordNum,
                                    "地図の新旧区分",
                                    LogInfo.ErrMess.日本測地系の情報に世界測地系の区画番号で記録された地図番号が格納されています,
                                    msg);
                }
            }
            // Only a scale that passed its checks is above 0, so a blank or invalid scale skips
            // every size check.
            if (scale > 0)
            {
                // The scale is converted to double before dividing. Integer division would give 0
                // for any scale below 1000. Example: scale 500 gives dScaleFactor 0.5, so a 300×400 frame
                // spans 150 in X and 200 in Y.
                double dScaleFactor = System.Convert.ToDouble(scale) / 1000;
                // 座標は小数点以下3桁なので、差が 0.0005 未満なら同じ長さとみなす
                // The size is checked only for datum 1 with code "1" and for datum 2 with code
                // "2". Other combinations get no size check.
                if (objProcInfo.m_objHeadInfo.m_iSokuchiSeika == 1)
                {
                    if (strMapNoKubun == "1")
                    {
                        //日本測地系で30’X40'ではない場合
                        if (Math.Abs(dblZukakuKX - dblZukakuZX - 300 * dScaleFactor) >= 0.0005)
                        {
                            // A size error sets ret to exactly 1, replacing any earlier count.
                            ret = 1;
                            LogInfo.LogWrite(
                                LogInfo.InspNo.図郭サイズチェック,
                                LogInfo.ErrorKind.エラー,
                                Extension,
                                objFileInput.RecordNum,
                                "図郭Ｘ座標",
                                LogInfo.ErrMess.図郭のサイズが30＿40で記録されていません,
                                msg);
                        }
                        else if (Math.Abs(dblZukakuUX - dblZukakuRX - 300 * dScaleFactor) >= 0.0005)
                        {
                            ret = 1;
                            LogInfo.LogWrite(
                                LogInfo.InspNo.図郭サイズチェック,
                                LogInfo.ErrorKind.エラー,
                                Extension,
                                objFileInput.RecordNum,
                                "図郭Ｘ座標",
                                LogInfo.ErrMess.図郭のサイズが30＿40で記録されていません,
                                msg);
                        }

                        // Y spans are right edge minus left edge: lower edge RY-ZY, then upper
                        // edge UY-KY, again with at most one Y error.
                        if (Math.Abs(dblZukakuRY - dblZukakuZY - 400 * dScaleFactor) >= 0.0005)
                        {
                            ret = 1;
                            LogInfo.LogWrite(
                                LogInfo.InspNo.図郭サイズチェック,
                                LogInfo.ErrorKind.エラー,
                                Extension,
                                objFileInput.RecordNum,
                                "図郭Ｙ座標",
                                LogInfo.ErrMess.図郭のサイズが30＿40で記録されていません,
                                msg);
                        }
                        else if (Math.Abs(dblZukakuUY - dblZukakuKY - 400 * dScaleFactor) >= 0.0005)
                        {
                            ret = 1;
                            LogInfo.LogWrite(
                                LogInfo.InspNo.図郭サイズチェック,
                                LogInfo.ErrorKind.エラー,
                                Extension,
                                objFileInput.RecordNum,
                                "図郭Ｙ座標",
                                LogInfo.ErrMess.図郭のサイズが30＿40で記録されていません,
                                msg);
                        }

                        // The diagonal spans from the lower-left to the upper-right corner are
                        // tested only when ret is still 0. That means no counted item error and no
                        // edge error in this record.
                        if (ret == 0)
                        {
                            if (Math.Abs(dblZukakuUX - dblZukakuZX - 300 * dScaleFactor) >= 0.0005)
                            {
                                ret = 1;
                                LogInfo.LogWrite(
                                    LogInfo.InspNo.図郭サイズチェック,
                                    LogInfo.ErrorKind.エラー,
                                    Extension,
                                    objFileInput.RecordNum,
                                    "図郭Ｘ座標",
                                    LogInfo.ErrMess.図郭のサイズが30＿40で記録されていません,
                                    msg);
                            }
                            if (Math.Abs(dblZukakuUY - dblZukakuZY - 400 * dScaleFactor) >= 0.0005)
                            {
                                ret = 1;
                                LogInfo.LogWrite(
                                    LogInfo.InspNo.図郭サイズチェック,
                                    LogInfo.ErrorKind.エラー,
                                    Extension,
                                    objFileInput.RecordNum,
                                    "図郭Ｙ座標",
                                    LogInfo.ErrMess.図郭のサイズが30＿40で記録されていません,
                                    msg);
                            }
                        }
                    }
                }
                else if (objProcInfo.m_objHeadInfo.m_iSokuchiSeika == 2)
                {
                    // Either size may pass: 300×400 or 250×350 times dScaleFactor. Which one is tested on Y
                    // is decided by the X spans. At scale 500 that is 150×200 or 125×175.
                    if (strMapNoKubun == "2")
                    {
                        // X decides the size pair, and all three X spans must match 300 times the
                        // factor for Y to be held to 400.
                        if (Math.Abs(dblZukakuKX - dblZukakuZX - 300 * dScaleFactor) < 0.0005 &&
                            Math.Abs(dblZukakuUX - dblZukakuRX - 300 * dScaleFactor) < 0.0005 &&
                            Math.Abs(dblZukakuUX - dblZukakuZX - 300 * dScaleFactor) < 0.0005)
                        {
                            if (Math.Abs(dblZukakuRY - dblZukakuZY - 400 * dScaleFactor) >= 0.0005 ||
                                Math.Abs(dblZukakuUY - dblZukakuKY - 400 * dScaleFactor) >= 0.0005 ||
                                Math.Abs(dblZukakuUY - dblZukakuZY - 400 * dScaleFactor) >= 0.0005)
                            {
                                //世界測地系の場合
                                LogInfo.LogWrite(
                                        LogInfo.InspNo.図郭サイズチェック,
                                        LogInfo.ErrorKind.エラー,
                                        Extension,
                                        objFileInput.RecordNum,
                                        "図郭Ｙ座標",
                                        LogInfo.ErrMess.図郭のサイズが30＿40もしくは25＿35で記録されていません,
                                        msg);
                                ret = 1;
                            }
                        }
                        else if (Math.Abs(dblZukakuKX - dblZukakuZX - 250 * dScaleFactor) < 0.0005 &&
                        Math.Abs(dblZukakuUX - dblZukakuRX - 250 * dScaleFactor) < 0.0005 &&
                        Math.Abs(dblZukakuUX - dblZukakuZX - 250 * dScaleFactor) < 0.0005)
                        {
                            if (Math.Abs(dblZukakuRY - dblZukakuZY - 350 * dScaleFactor) >= 0.0005 ||
                                Math.Abs(dblZukakuUY - dblZukakuKY - 350 * dScaleFactor) >= 0.0005 ||
                                Math.Abs(dblZukakuUY - dblZukakuZY - 350 * dScaleFactor) >= 0.0005)
                            {
                                //世界測地系の場合
                                LogInfo.LogWrite(
                                        LogInfo.InspNo.図郭サイズチェック,
                                        LogInfo.ErrorKind.エラー,
                                        Extension,
                                        objFileInput.RecordNum,
                                        "図郭Ｙ座標",
                                        LogInfo.ErrMess.図郭のサイズが30＿40もしくは25＿35で記録されていません,
                                        msg);
                                ret = 1;
                            }
                        }
                        else
                        {
                            // X fitting neither size gives an X error and ret 1. Y is reported too
                            // only when it fits neither 350 nor 400: at scale 1000, X 260 with Y
                            // 400 gives only the X error.
                            LogInfo.LogWrite(
                                       LogInfo.InspNo.図郭サイズチェック,
                                       LogInfo.ErrorKind.エラー,
                                       Extension,
                                       objFileInput.RecordNum,
                                       "図郭Ｘ座標",
                                       LogInfo.ErrMess.図郭のサイズが30＿40もしくは25＿35で記録されていません,
                                       msg);
                            ret = 1;
                            // エラー時のみ出力
                            if (Math.Abs(dblZukakuRY - dblZukakuZY - 350 * dScaleFactor) >= 0.0005 ||
                                        Math.Abs(dblZukakuUY - dblZukakuKY - 350 * dScaleFactor) >= 0.0005 ||
                                        Math.Abs(dblZukakuUY - dblZukakuZY - 350 * dScaleFactor) >= 0.0005)
                            {
                                if (Math.Abs(dblZukakuRY - dblZukakuZY - 400 * dScaleFactor) >= 0.0005 ||
                                        Math.Abs(dblZukakuUY - dblZukakuKY - 400 * dScaleFactor) >= 0.0005 ||
                                        Math.Abs(dblZukakuUY - dblZukakuZY - 400 * dScaleFactor) >= 0.0005)
                                {
                                    //世界測地系の場合
                                    LogInfo.LogWrite(
                                            LogInfo.InspNo.図郭サイズチェック,
                                            LogInfo.ErrorKind.エラー,
                                            Extension,
                                            objFileInput.RecordNum,
                                            "図郭Ｙ座標",
                                            LogInfo.ErrMess.図郭のサイズが30＿40もしくは25＿35で記録されていません,
                                            msg);
                                }
                            }
                        }
                    }
                }
            }
            if (ret == 0)//チェックで異常が無い場合のみ座標データを登録する
            {
                // Key is non-empty here, since a blank map number raises ret. Corners are stored
                // as lower-left, upper-left, upper-right, lower-right, and readers of
                // m_objMapInfoDic get them in that order.
                POINT[] pnt = new POINT[4];
                pnt[0].m_dX = dblZukakuZX;
                pnt[0].m_dY = dblZukakuZY;
                pnt[1].m_dX = dblZukakuKX;
                pnt[1].m_dY = dblZukakuKY;
                pnt[2].m_dX = dblZukakuUX;
                pnt[2].m_dY = dblZukakuUY;
                pnt[3].m_dX = dblZukakuRX;
                pnt[3].m_dY = dblZukakuRY;
                // A duplicate key cannot reach this Add, because the ContainsKey test earlier
                // raised ret for it.
                objProcInfo.m_objMapInfoDic.Add(key, pnt);
            }
            // 0 means the record was registered. A positive value is either the count of item
            // errors or 1 after a size error, and the caller ignores the difference.
            return ret;

        }



    }
}
