/*
 * Checks a comma-separated point file registered under the "pnt" extension and logs every problem
 * it finds through LogInfo. Check_pnt_Exec finds the file through the shared PROCINFO, checks its
 * name, then reads it record by record with CF2InfoFileInput, splits each record and passes it to
 * CheckFudekaiten while moving the progress bar. CheckFudekaiten checks the fields in order. It
 * also tests coordinates against the map sheet corners in m_objMapInfoDic, tests the shared-point
 * field against m_objZukonTenDic, and adds accepted point names to m_objFudeTenDic. Duplicate
 * coordinates are tracked in the static m_objZahyouList, which Check_pnt_Exec clears before
 * reading. The record count is written back into the execution info for the extension.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

namespace FormatChecker
{
    /// <summary>
    /// Every member that does work is static, so m_strFilePath and m_objZahyouList belong to the
    /// class rather than to an instance, and each call to Check_pnt_Exec overwrites them.
    /// </summary>
    public class Check_pnt
    {

        /// <summary>
        /// This key is used to look up the file in m_objExecInfoDic, and it is passed to LogWrite
        /// as the file kind on every message this class writes.
        /// </summary>
        private static string Extension = "pnt";                                                    //  拡張子

        /// <summary>
        /// A valid record splits into exactly this many comma-separated items, and CheckFudekaiten
        /// reads indexes 0 to 10 without further bounds checks.
        /// </summary>
        private const int MaxItem = 11;                                         //  最大項目数
        /// <summary>
        /// Rebuilt from the base path and the registered file name on every call to Check_pnt_Exec.
        /// </summary>
        private static string m_strFilePath;                                    //  ファイル名

        /**************************************************
         * インスタンス作成
         *************************************************/
        public Check_pnt()
        {

        }

        /*************************************************
         * メイン実行関数
         * 引数：
         *     objProcInfo：チェック初期設定
         * 戻値： 0=正常終了、-1=エラー
         *************************************************/
        public static int Check_pnt_Exec(ref PROCINFO objProcInfo)
        {
            int iRet;
            int iReadRet;
            EXECINFO objExecInfo;
            string strBuf;
            // The reader is created first but opened only after the name checks and the line
            // count, and it is closed after the read loop.
            CF2InfoFileInput FileInput = new CF2InfoFileInput();

            iRet = 0;

            // A missing registration is not treated as an error: the method returns 0 and logs
            // nothing.
            if(objProcInfo.m_objExecInfoDic.ContainsKey(Extension) == false)    // 実行情報にファイル情報がなければ何もしない
            {
                return iRet;
            }

            objExecInfo = objProcInfo.m_objExecInfoDic[Extension];
            // The registered name is resolved against the run's base path, so a name without a
            // directory points into that base folder.
            m_strFilePath = Path.Combine(objProcInfo.m_strBasePath, objExecInfo.m_strFileName);

            // A registered but absent file also returns 0 without a log entry.
            if(File.Exists(m_strFilePath) == false)                            // 当該ファイルが存在しなければ何もしない
            {
                return 0;
            }

            /********************************************
             * 積込ファイル名チェック
             ********************************************/
            iRet = CheckComFunc.IsFileNameCheck(m_strFilePath);
            // A return of 1 means the name broke the naming rule. The multiple-name check in the
            // else branch runs only when this first check passes, so at most one naming error is
            // logged per file.
            if(iRet == 1)
            {
                // Record number 0 is used because the message concerns the file, not any record in
                // it.
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります);
            }
            else
            {
                // 各チェック関数は必ずint型をリターンさせること
                // リターン値1は命名規則NGな場合
                // マルチプルフルネームチェック
                if(CheckComFunc.IsFileNameSameCheck(Extension, objProcInfo) == false)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります);
                }
            }

            // 行数をカウント
            int lineCount = FileInput.GetLineNo(m_strFilePath);

            // プログレスバーを表示する。
            CheckComFunc.ProgressFormUpdate("筆界点情報チェック中", 1, lineCount, CheckDefine.m_objBgw);

            // A negative result from Open means the file could not be opened.
            iRet = FileInput.Open(m_strFilePath);
            if(iRet < 0)
            {
                // After the open error is logged, the method returns 0, so the failure shows only
                // in the log and not in the return value.
                LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルオープン異常);
                return 0;
            }

            // Initialize is called after a successful Open and before the first Read, which is the
            // order in which the reader is used here.
            FileInput.Initialize();
            iRet = 0;
            strBuf = "";
            // Counts every record handed to CheckFudekaiten, including records that produced
            // errors.
            int dataCnt = 0;            // 読込データ件数

            // For example, 250 lines give 2, so the bar moves every second record; 99 lines give
            // 0, and the bar then moves on every record.
            int iLineChkCnt = lineCount / 100;          // 進捗更新間隔（1%ごとの件数）

            // The list is cleared before reading, so coordinate duplicates are found only within
            // this file and not against a previous run.
            m_objZahyouList.Clear();
            while (true)
            {
                // The cancel flag is checked once per record. On cancel, the loop ends with iRet
                // still 0, and the records counted so far are stored.
                if(CheckDefine.m_bExecCancelFlag) break;            // チェック中止ボタン・ESCキー押下

                // A negative result is a read error, 0 is end of file, and a positive result
                // leaves the next record in strBuf.
                iReadRet = FileInput.Read(out strBuf);
                if(iReadRet < 0)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルリード異常);
                    // This is the only path that makes the method return -1.
                    iRet = -1;
                    break;
                }
                else if(iReadRet == 0)                                  // ファイル終了
                {
                    break;
                }
                // Split keeps empty fields, so "A,,B" gives three items with an empty middle one.
                // Commas inside quotes are not treated specially.
                string[] items = strBuf.Split(',');

                /***************************************************
                 * 筆界点情報チェック
                 ***************************************************/
                CheckFudekaiten(ref CheckDefine.m_objProcInfo, FileInput, items);
                // The count rises even when CheckFudekaiten returned early on a short record.
                dataCnt++;

                // プログレスバーを更新する
                // 更新単位は件数を100で割って取得した件数毎に更新する
                if(iLineChkCnt != 0)
                {
                    // iLineChkCnt is lineCount / 100 in integer division, so for files under
                    // 100 lines it is zero and the outer test lets every record update the bar;
                    // this inner test can only trigger if the count went negative.
                    if(iLineChkCnt <= 0)
                    {
                        continue;
                    }
                    // With iLineChkCnt at 2, the bar moves on records 2, 4, 6 and so on, and skips
                    // the records between them.
                    if((dataCnt % iLineChkCnt) != 0)
                    {
                        continue;
                    }
                }

                // The bar position is the reader's record number rather than dataCnt; both advance
                // once per successful Read here.
                // プログレスバーの心臓部・パフォーマンス向上のため100等分した単位毎に更新する
                CheckComFunc.ProgressFormUpdate("筆界点情報チェック中", FileInput.RecordNum, lineCount, CheckDefine.m_objBgw);

            }
            // The count is stored, and the entry is assigned again under the same key so that the
            // dictionary holds the updated info.
            objExecInfo.m_iDataCnt = dataCnt;
            objProcInfo.m_objExecInfoDic[Extension] = objExecInfo;

            // Close is reached after end of file, a read error or a cancel, because all three only
            // break out of the loop.
            FileInput.Close();

            // The result is 0 unless a read failed.
            return iRet;
        }

        /*************************************************
         * 筆界点情報チェック処理
         * 引数：
         *     objProcInfo：チェック初期設定
         *     objFileInput：ファイルクラス
         *     items：格納データ
         * 戻値：エラー件数
         *************************************************/
        private static int CheckFudekaiten(ref PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items)
        {
            // iErrCnt counts only empty required fields and invalid X or Y values. Type and range
            // problems in the other fields are logged but not counted.
            int iErrCnt;
            int iLen;
            int iNum;
            string strMess;

            // 項目数チェック
            iLen = items.GetLength(0) - 1; // 項目数 - 1
            // iLen is the item count minus one. With 11 items it is 10 and the check passes. With
            // 9 items the error is logged and the method returns 1 before any index reaches past
            // the array. With 12 items the error is logged, checking continues and the extra item
            // is ignored.
            if(iLen != (MaxItem - 1))
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません);
                if(iLen < (MaxItem - 1))
                {
                    return 1;
                }
            }

            /*************************************************
             * エラーメッセージ取得
             *************************************************/
            int iColIndex = 0;
            string strFudeNo = "";
            string strDate = "";
            string strOriYear = "";
            string strOriMonth = "";
            // Built from item 0 before any width conversion, and appended to every message logged
            // for this record.
            strMess = string.Format("[筆界点名称 \"{0}\"]", items[0]);

            /*************************************************
             * 筆界点名称
             *************************************************/
            iErrCnt = 0;
            iColIndex = 0;
            strFudeNo = "";
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if( CheckComFunc.IsZenkaku( items[iColIndex] ) == false )      // 全角でないならば
            {
                // A non-full-width name is logged but not counted, and strFudeNo stays empty, so
                // the duplicate checks and registration at the end are skipped.
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else
            {
                // Names that are not already narrow are converted with ToNarrowChar, and the
                // converted value replaces the entry in items.
                if(CheckComFunc.IsHankaku(items[iColIndex]) == false)             // 全角
                {
                    items[iColIndex] = CheckComFunc.ToNarrowChar(items[iColIndex]);           // 半角変換
                }

                // strFudeNo is set only on this path, and a non-empty value is what enables the
                // duplicate checks and registration at the end.
                strFudeNo = items[iColIndex];
            }

            /*************************************************
             * Ｘ座標・Ｙ座標
             *************************************************/
            double dX = double.NaN;
            double dY = double.NaN;
            iColIndex = 1;
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "Ｘ座標", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(!CheckComFunc.IsFloatNumber(items[iColIndex], 10, 3))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "Ｘ座標", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                iErrCnt++;
            }
            else
            {
                // IsFloatNumber has already accepted the text, with 10 and 3 as its limits, before
                // it is parsed into dX.
                double.TryParse(items[iColIndex], out dX);
            }
            iColIndex = 2;
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "Ｙ座標", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(!CheckComFunc.IsFloatNumber(items[iColIndex], 10, 3))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "Ｙ座標", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                iErrCnt++;
            }
            else
            {
                double.TryParse(items[iColIndex], out dY);
            }

            // 筆界点座標が図郭外
            if(objProcInfo.m_objExecInfoDic.ContainsKey("map") && objProcInfo.m_objMapInfoDic.Count > 0)
            {
                // The map-sheet test runs only when both coordinates parsed, the "map" file is
                // registered and at least one sheet was loaded.
                if(double.IsNaN(dX) == false && double.IsNaN(dY) == false)
                {
                    bool bFlag = false;
                    // The loop stops at the first sheet whose corners contain the point, so a
                    // point inside any one sheet passes.
                    foreach(string key in objProcInfo.m_objMapInfoDic.Keys)
                    {
                        POINT[] zukakuArray = objProcInfo.m_objMapInfoDic[key];
                        // The first four corner points of each sheet are passed to CheckIO
                        // together with the point being tested.
                        bFlag = CheckComFunc.CheckIO(zukakuArray[0], zukakuArray[1], zukakuArray[2], zukakuArray[3], dX, dY);
                        if(bFlag)
                        {
                            break;
                        }
                    }
                    if(bFlag == false)
                    {
                        // Logged once per record, after all sheets were tried, not once per sheet.
                        LogInfo.LogWrite(LogInfo.InspNo.筆界点＿地図番号情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点座標", LogInfo.ErrMess.筆界点の座標が図郭外です, strMess);
                    }
                }

            }

            /**************************************************
             * 標高
             *************************************************/
            iColIndex = 3;
            // Elevation is optional. An empty value passes, and a bad format is logged under the
            // data range category without being counted.
            if(!items[iColIndex].Equals(""))
            {
                if(!CheckComFunc.IsFloatNumber(items[iColIndex], 10, 3))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "標高", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                }
            }

            /*************************************************
             * 筆界点の区分
             *************************************************/
            iColIndex = 4;
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点の区分", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else
            {
                iNum = 0;
                // The value is parsed as an int but then compared as a string against the list, so
                // "01" parses yet fails the range check, because only "1" is listed.
                if(!int.TryParse(items[iColIndex], out iNum))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点の区分", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                }
                else
                {
                    if(!FudekaitenKubunList.Contains(items[iColIndex]))
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点の区分", LogInfo.ErrMess.記録されている値が指定範囲外です, strMess);
                    }
                }

                // 区分が図郭点（2）の筆界点が図郭線上にあるかチェック
                if(items[iColIndex].Equals("2") && !double.IsNaN(dX) && !double.IsNaN(dY) && objProcInfo.m_objMapInfoDic.Count > 0)
                {
                    // Unlike the map-sheet test above, this check does not require the "map" file
                    // to be registered, only loaded sheets and valid coordinates. It also runs
                    // whether or not the range check passed.
                    bool bFlag = false;
                    // 図郭外チェックと同じく、図郭が１つも無ければチェックしない
                    foreach(string key in objProcInfo.m_objMapInfoDic.Keys)
                    {
                        POINT[] zukakuArray = objProcInfo.m_objMapInfoDic[key];
                        // The point passes if CheckLinePoint places it on the boundary of any one
                        // sheet, and the loop stops at the first match.
                        if(CheckComFunc.CheckLinePoint(zukakuArray[0], zukakuArray[1], zukakuArray[2], zukakuArray[3], dX, dY))
                        {
                            bFlag = true;
                            break;
                        }
                    }
                    if(bFlag == false)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.筆界点＿地図番号情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点の区分", LogInfo.ErrMess.図郭点が図郭線上にありません, strMess);
                    }
                }
            }

            /*************************************************
             * 標識区分
             *************************************************/
            iColIndex = 5;
            // The marker type field is required: an empty value is counted, while type and range
            // problems are only logged.
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "標識区分", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(!int.TryParse(items[iColIndex], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "標識区分", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else
            {
                if(!HyoushikiKubunList.Contains(items[iColIndex]))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "標識区分", LogInfo.ErrMess.記録されている値が指定範囲外です, strMess);
                }
            }


            /*************************************************
             * 材質区分
             *************************************************/
            iColIndex = 6;
            // The material type is optional. Entries "10" and "11" are two-character strings, so a
            // value such as "010" parses but is reported out of range.
            if(!items[iColIndex].Equals(""))
            {
                if(!int.TryParse(items[iColIndex], out iNum))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "材質区分", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                }
                else
                {
                    if(!ZaishituKubunList.Contains(items[iColIndex]))
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "材質区分", LogInfo.ErrMess.記録されている値が指定範囲外です, strMess);
                    }
                }
            }

            /*************************************************
             * 測量年月
             *************************************************/
            iColIndex = 7;
            if(!items[iColIndex].Equals(""))
            {
                // iNum acts as a flag here. It is cleared only when a six-character value gives a
                // numeric year and month, so every other shape is reported once at the check
                // below.
                iNum = 1;
                if( CheckComFunc.IsZenkaku( items[iColIndex] ) == false )      // 全角でないならば
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測量年月", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                }
                else
                {
                    // The length is measured before narrowing, so six full-width digits also pass
                    // this test.
                    if( items[iColIndex].Length == 6 )      // 201902
                    {
                        // For example, "２０２１１１" narrows to "2021111"-free text "202111", which
                        // splits into "2021" and "11" and is checked as "2021/11".
                        string sTemp = CheckComFunc.ToNarrowChar(items[iColIndex]);
                        strOriYear = sTemp.Substring(0, 4);
                        strOriMonth = sTemp.Substring(4, 2);

                        if( CheckComFunc.IsNumber(strOriYear) && CheckComFunc.IsNumber(strOriMonth) )
                        {
                            strDate = strOriYear + "/" + strOriMonth;
                            // When the calendar check fails, it logs here, and iNum is still
                            // cleared afterwards, so the same record does not also get the generic
                            // date message.
                            if( CheckComFunc.DateCheckSeireki(strDate, 0) == false )
                            {
                                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測量年月", LogInfo.ErrMess.日付の形式が正しくありません , strMess);
                            }
                            iNum = 0;
                        }
                    }

                    if( iNum != 0 )
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測量年月", LogInfo.ErrMess.日付の形式が正しくありません , strMess);
                    }

                }
            }


            /*************************************************
             * 測定方式
             *************************************************/
            iColIndex = 8;
            // The measurement method is required. An empty value is counted, and a non-integer or
            // unlisted value is logged only.
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測定方式", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(!int.TryParse(items[iColIndex], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測定方式", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else
            {
                if(!SokuteihoushikiList.Contains(items[iColIndex]))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測定方式", LogInfo.ErrMess.記録されている値が指定範囲外です, strMess);
                }
            }

            /*************************************************
             * 数値取得方法
             *************************************************/
            iColIndex = 9;
            // The value-acquisition method is required and accepts only the two listed codes.
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "数値取得方法", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(!int.TryParse(items[iColIndex], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "数値取得方法", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else
            {
                if(!SuuchishutokuHouhouList.Contains(items[iColIndex]))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "数値取得方法", LogInfo.ErrMess.記録されている値が指定範囲外です, strMess);
                }
            }
            // Index 10 is the last field, and it is optional.
            iColIndex = 10;

            // 図根点情報にあるかチェック
            if(!items[iColIndex].Equals(""))
            {
                // The shared-point lookup runs only when the "tcp" file is registered. The key is
                // the raw field text, without width conversion.
                if(objProcInfo.m_objExecInfoDic.ContainsKey("tcp"))
                {
                    if(objProcInfo.m_objZukonTenDic.ContainsKey(items[iColIndex]) == false)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.筆界点＿図根点情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "図根点等の兼用", LogInfo.ErrMess.兼用点が図根点情報に記録されていません, strMess);
                    }
                }
            }

            // 同一筆界点名と同一座標チェック
            bool bAddFlag = true;
            // Records whose name was empty or rejected skip the duplicate-name check, the
            // duplicate-coordinate check and registration.
            if(strFudeNo != "")
            {
                // The first record with a name wins. Later records with the same name are logged
                // and not stored.
                if(objProcInfo.m_objFudeTenDic.ContainsKey(strFudeNo))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.筆界点名重複チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称", LogInfo.ErrMess.筆界点名称が重複しています, strMess);
                    bAddFlag = false;
                }

                // The key is built from the parsed doubles, so "100.0" and "100.000" count as the
                // same point.
                // 座標が未記録・不正（NaN）の行は座標重複チェックをしない
                string key = string.Format("{0} {1}", dX.ToString(), dY.ToString());
                if(!double.IsNaN(dX) && !double.IsNaN(dY) && m_objZahyouList.Contains(key))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.筆界点同一座標チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点座標", LogInfo.ErrMess.筆界点座標値が重複しています, strMess);
                }
                else
                {
                    // List.Contains is a linear search, so each record costs time in proportion to
                    // the coordinates already seen.
                    m_objZahyouList.Add(key);
                }

                // ディクショナリ格納
                if(bAddFlag)
                {
                    // The stored POINT holds the reader's record number and the parsed
                    // coordinates, which may be NaN if they were missing or invalid.
                    POINT pnt = default(POINT);
                    pnt.m_iNo = objFileInput.RecordNum;
                    pnt.m_dX = dX;
                    pnt.m_dY = dY;

                    // Add cannot hit an existing key, because bAddFlag is false whenever the name
                    // was already present.
                    objProcInfo.m_objFudeTenDic.Add(strFudeNo, pnt);
                }
            }

            // The caller does not look at this count. The results reach the user only through the
            // log.
            return iErrCnt;
        }

        // 各リスト
        private static List<string> FudekaitenKubunList = new List<string>() { "1",                     //  新設点
                                                                               "2", 
                                                                               "3"};

        /// <summary>
        /// Marker type codes are compared as strings against the field text, the same way as the
        /// other lists.
        /// </summary>
        private static List<string> HyoushikiKubunList = new List<string>() {  "0",                     //  なし
                                                                               "1", 
                                                                               "2", 
                                                                               "3", 
                                                                               "4"};

        /// <summary>
        /// Material codes run from "0" to "11", matched as exact strings.
        /// </summary>
        private static List<string> ZaishituKubunList = new List<string>() {  "0",                      //  標類なし
                                                                              "1",                      //  石杭
                                                                              "2",                      //  コンクリ杭
                                                                              "3",                      //  木杭
                                                                              "4",                      //  金属標
                                                                              "5",                      //  ビニールテープ
                                                                              "6",                      //  住宅ブロック
                                                                              "7",                      //  住宅くい
                                                                              "8",                      //  コンクリブロック
                                                                              "9",                      //  注意杭
                                                                              "10",                     //  金属鋲
                                                                              "11"};                    //  その他

        /// <summary>
        /// Measurement method codes from "0" to "7".
        /// </summary>
        private static List<string> SokuteihoushikiList = new List<string>() {  "0",                     //  一覧表のみ
                                                                                "1",                     //  トータルステーション
                                                                                "2",                     //  キネマカラートレーサ
                                                                                "3",                     //  セオドライト
                                                                                "4",                     //  平板
                                                                                "5",                     //  コンパス
                                                                                "6",                     //  GPS
                                                                                "7"};                    //  その他

        /// <summary>
        /// Only "1" and "2" are accepted for the value-acquisition method.
        /// </summary>
        private static List<string> SuuchishutokuHouhouList = new List<string>() {  "1",                 //  計算
                                                                                    "2"};               //  実測

        /// <summary>
        /// Holds keys of the form "X Y" built from parsed doubles. It is shared across calls and
        /// cleared only at the start of Check_pnt_Exec.
        /// </summary>
        private static List<string> m_objZahyouList = new List<string>();       //  座標重複チェック用リスト

    }
}
