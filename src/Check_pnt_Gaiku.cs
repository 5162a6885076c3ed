/*
 * Checks a comma-separated boundary-point file, found under the "pnt" key of the process info, and
 * logs every problem through LogInfo while building a name-to-point dictionary.
 * Check_pnt_Gaiku_Exec resolves and opens the file, checks its name, reads it line by line, and
 * passes each split record to CheckFudekaiten while updating a progress window. It stops early
 * when the cancel flag is set. CheckFudekaiten checks the twelve fields in order and compares
 * coordinates with map sheet outlines and control-point entries already held in
 * CheckDefine.m_objProcInfo. The static coordinate list is cleared at the start of each run and
 * shared by all records of that run, so duplicate coordinates are found across the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic;

namespace FormatChecker
{
    // ----------（街区）筆界点情報チェッククラス---------------- 
    public class Check_pnt_Gaiku
    {
        /// <summary>
        /// Expected field count. The check compares the index of the last split element with
        /// MaxItem - 1, so a valid line has exactly 11 commas.
        /// </summary>
        private const int MaxItem = 12;
        /// <summary>
        /// Key used to look up this file's EXECINFO entry, and the file type written into every log
        /// entry.
        /// </summary>
        private static string Extension = "pnt";
        /// <summary>
        /// The code lists are matched as strings with Contains, so a value like "01" or "+1" parses
        /// as an integer but is still reported as out of range.
        /// </summary>
        private static List<string> FudekaitenKubunList = new List<string>{"1", "2", "3"};
        private static List<string> HyoushikiKubunList = new List<string>{"0", "1", "2", "3", "4"};
        private static List<string> ZaishituKubunList = new List<string>{"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11"};
        private static List<string> SokuteihoushikiList = new List<string>{"0", "1", "2", "3", "4", "5", "6", "7"};
        private static List<string> SuuchishutokuHouhouList = new List<string>{"1", "2"};
        private static List<string> FudekaitenJyoutaiList = new List<string>{"0", "1", "2", "3"};
        /// <summary>
        /// Holds an "X Y" string for each coordinate pair seen in the current run. It is static, so
        /// it keeps its contents between calls to CheckFudekaiten and is cleared once per run
        /// before the read loop. Lookup is a linear List.Contains, so its cost grows with the
        /// number of points.
        /// </summary>
        private static List<string> m_objZahyouList = new List<string>();
        /// <summary>
        /// Full path of the checked file, set by Check_pnt_Gaiku_Exec.
        /// </summary>
        private static string m_strFilePath; //ファイル名
        /// <summary>
        /// Does nothing, because every member of the class is static.
        /// </summary>
        public Check_pnt_Gaiku()
        {
        }

        // ---------------チェック処理メイン-------------------------
        // 引数　：　objProcInfo　　PROCINFO   筆界点情報,図形情報格納
        //         
        // 戻り値：　0:正常、-1:異常
        public static int Check_pnt_Gaiku_Exec(ref PROCINFO objProcInfo)
        {
            // Becomes -1 only on a read error. A missing entry, a missing file, or a failed open
            // all return 0.
            int iRet = 0;

            // With no "pnt" entry in the job, the file is not part of this run, and nothing is
            // logged.
            if (!objProcInfo.m_objExecInfoDic.ContainsKey(Extension))
            {
                return iRet;
            }

            // Get Target Filename

            EXECINFO execInfo = objProcInfo.m_objExecInfoDic[Extension];

            // The file name from the EXECINFO entry is resolved against the job's base path. A
            // file that does not exist is skipped without logging.
            m_strFilePath = Path.Combine(objProcInfo.m_strBasePath, execInfo.m_strFileName);
            if ( !File.Exists(m_strFilePath) )
            {
                return 0;
            }

            // ファイル名チェック
            iRet = CheckComFunc.IsFileNameCheck(m_strFilePath);
            // The same-name check runs only when the naming-rule check passes, so at most one
            // naming error is logged. Checking continues either way.
            if ( iRet == 1 )
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります, "");
            }
            else if ( !CheckComFunc.IsFileNameSameCheck(Extension, objProcInfo) )
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります, "");
            }

            // 入力ファイルオープン
            CF2InfoFileInput objFileInput = new CF2InfoFileInput();

            // The line count is read before the file is opened. It serves as the progress total
            // and as the basis for the update interval.
            int lineCount = objFileInput.GetLineNo(m_strFilePath);  // 筆界点情報ファイル行数
            CheckComFunc.ProgressFormUpdate("筆界点情報チェック中", 1, lineCount, CheckDefine.m_objBgw); // プログレスウィンドウ更新

            // An open failure is logged and returns 0, so only the log entry tells it apart from a
            // file with no records.
            int iFileRet = objFileInput.Open(m_strFilePath);
            if ( iFileRet < 0 )
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルオープン異常, "");
                return 0;
            }

            // Called after Open and before the first Read.
            objFileInput.Initialize();

            // 入力データチェック
            iRet = 0;

            string strLine = "";
            int iRecordCnt = 0;
            // Progress update interval; see the comment at the progress check below.
            int iLineChkCnt = lineCount / 100;
            m_objZahyouList.Clear();
            for ( ; ; )
            {
                // The cancel flag is tested before each read. On cancel, the records processed so
                // far are still counted and stored, the file is closed, and iRet is returned.
                if ( CheckDefine.m_bExecCancelFlag )
                {
                    break;
                }

                // The branches below treat a negative result as a read error and 0 as end of file.
                // Any other value means strLine holds the next record.
                iFileRet = objFileInput.Read(out strLine);

                if ( iFileRet < 0 )
                {
                    LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルリード異常, "");

                    // After a read error the loop still falls through to store the count and close
                    // the file.
                    iRet = -1;
                    break;
                }

                if ( iFileRet == 0 )
                {
                    break;
                }

                // The split is a plain one with no quote handling. A comma inside a field shifts
                // the later fields and changes the field count.
                string[] items = strLine.Split(',');
                // Records are checked against CheckDefine.m_objProcInfo, not the objProcInfo
                // argument, and the returned error count is not used here.
                CheckFudekaiten(ref CheckDefine.m_objProcInfo, objFileInput, items);

                // プログレスウィンドウ更新
                iRecordCnt++;
                // With fewer than 100 records iLineChkCnt is 0 and the progress window is updated on
                // every record; otherwise once every iLineChkCnt records, e.g. 1,250 lines give an
                // update every 12 records.
                if ( iLineChkCnt == 0 || ( iLineChkCnt > 0 && (iRecordCnt % iLineChkCnt) == 0 ) )
                {
                    // Reports the reader's current record number against the line count taken
                    // before opening.
                    CheckComFunc.ProgressFormUpdate("筆界点情報チェック中", objFileInput.RecordNum, lineCount, CheckDefine.m_objBgw);
                }
            }

            // The count includes every record handed to CheckFudekaiten, including those rejected
            // for a wrong field count. Assigning execInfo back replaces the dictionary entry with
            // the updated value.
            execInfo.m_iDataCnt = iRecordCnt;
            objProcInfo.m_objExecInfoDic[Extension] = execInfo;

            objFileInput.Close();

            return iRet;
        }

        // ---------------項目チェック-------------------------
        // 引数　：　items()      ファイルの項目
        //         　objFileInput CF2INFO入力  
        // 戻り値：　項目チェックエラー数
        private static int CheckFudekaiten(ref PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items)
        {
            // 項目数チェック
            int iItemCnt = items.GetLength(0) - 1;
            // Too few fields return 1 at once, so the fixed indexes below never run past the
            // array. For example, 10 commas give 11 elements, so iItemCnt is 10 and the method
            // returns. Too many fields are logged but the first twelve are still checked, and the
            // extras are ignored.
            if ( iItemCnt != (MaxItem - 1) )
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません, "");
                if ( iItemCnt < (MaxItem - 1) )
                {
                    return 1;
                }
            }

            // Counts only missing required values and badly formatted coordinates. Other format
            // and range errors are logged without incrementing it.
            int iChkErr = 0;
            int iItem = 0;

            // Stays empty unless the name passes its checks, which gates the duplicate checks and
            // storage at the end.
            string strFudeten = "";
            string strSokuryouYY = "";
            string strSokuryouMM = "";

            // Built from the raw name before any conversion, so log messages show the value
            // exactly as it appears in the file.
            string strMsg = string.Format("[筆界点名称 \"{0}\"]", items[0]);

            // 項目[1] 筆界点名称
            iChkErr = 0;
            iItem = 0;
            // Only an empty name increments iChkErr. A name that fails IsZenkaku is logged without
            // being counted.
            if ( items[iItem].Equals("") )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称",
                                 LogInfo.ErrMess.データが格納されていません, strMsg);
                iChkErr++;
            }
            else if ( !CheckComFunc.IsZenkaku(items[iItem]) )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称",
                                 LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMsg);
            }
            else
            {
                // A name that is not already IsHankaku is replaced in items[0] by ToNarrowChar's
                // result, and that converted form becomes the dictionary key and duplicate-check
                // value.
                if ( !CheckComFunc.IsHankaku(items[iItem]) )
                {
                    items[iItem] = CheckComFunc.ToNarrowChar(items[iItem]);
                }

                strFudeten = items[iItem];
            }

            // 項目[2] 筆界点座標値(X座標)チェック
            // 項目[3] 筆界点座標値(Y座標)チェック
            double dX = Double.NaN;
            // NaN marks a coordinate that was not accepted. The map, on-line and
            // duplicate-coordinate checks below all skip such points.
            double dY = Double.NaN;
            int iCode = 0;
            // X 座標値
            iItem = 1;
            if ( items[iItem].Equals("") )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "Ｘ座標",
                                 LogInfo.ErrMess.データが格納されていません, strMsg);
                iChkErr++;
            }
            else if ( !CheckComFunc.IsFloatNumber(items[iItem], 10, 3) )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "Ｘ座標",
                                 LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMsg);
                iChkErr++;
            }
            else
            {
                // The TryParse result is ignored. If parsing failed anyway, dX would be 0 rather
                // than NaN, and later checks would treat it as a real coordinate.
                Double.TryParse(items[iItem], out dX);
            }

            // Y 座標値
            iItem = 2;
            if ( items[iItem].Equals("") )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "Ｙ座標",
                                 LogInfo.ErrMess.データが格納されていません, strMsg);
                iChkErr++;
            }
            else if ( !CheckComFunc.IsFloatNumber(items[iItem], 10, 3) )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "Ｙ座標",
                                 LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMsg);
                iChkErr++;
            }
            else
            {
                Double.TryParse(items[iItem], out dY);
            }

            // 筆界点座標が図郭外
            if ( objProcInfo.m_objExecInfoDic.ContainsKey("map") && objProcInfo.m_objMapInfoDic.Count > 0 && !Double.IsNaN(dX) && !Double.IsNaN(dY) )
            {
                // Each map sheet's POINT array supplies its first four entries to CheckIO. The
                // point counts as inside once any sheet accepts it, and an error is logged only if
                // no sheet does. The whole test is skipped when there is no "map" entry, no
                // sheets, or either coordinate is NaN.
                bool bRet_Chk = false;
                foreach ( string strMapNo in objProcInfo.m_objMapInfoDic.Keys )
                {
                    POINT[] zukakuArray = objProcInfo.m_objMapInfoDic[strMapNo];
                    bRet_Chk = CheckComFunc.CheckIO(zukakuArray[0], zukakuArray[1], zukakuArray[2], zukakuArray[3], dX, dY);
                    if ( bRet_Chk )
                    {
                        break;
                    }
                }

                if ( !bRet_Chk )
                {
                    LogInfo.LogWrite(LogInfo.InspNo.筆界点＿地図番号情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点座標",
                                     LogInfo.ErrMess.筆界点の座標が図郭外です, strMsg);
                }
            }

            // 項目[4] 標高値  任意項目
            iItem = 3;
            // Elevation is optional. A badly formatted value is logged under the data range
            // inspection and not counted in iChkErr.
            if ( !items[iItem].Equals("") )
            {
                if ( !CheckComFunc.IsFloatNumber(items[iItem], 10, 3) )
                {
                    LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "標高",
                                     LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMsg);
                }
            }

            // 項目[5] 筆界点の区分値
            iItem = 4;
            if ( items[iItem].Equals("") )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点の区分",
                                 LogInfo.ErrMess.データが格納されていません, strMsg);
                iChkErr++;
            }
            else
            {
                int iTemp = 0;
                // A non-integer is reported as a type error, and an integer outside the list as a
                // range error. Neither increments iChkErr.
                if ( !int.TryParse(items[iItem], out iTemp) )
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点の区分",
                                     LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMsg);
                }
                else if ( !FudekaitenKubunList.Contains(items[iItem]) )
                {
                    LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点の区分",
                                     LogInfo.ErrMess.記録されている値が指定範囲外です, strMsg);
                }

                // 区分が図郭点（2）の筆界点が図郭線上にあるかチェック
                if ( items[iItem].Equals("2") && !Double.IsNaN(dX) && !Double.IsNaN(dY) && objProcInfo.m_objMapInfoDic.Count > 0 )
                {
                    // The on-line check runs whenever the raw value is exactly "2" and both
                    // coordinates parsed. Unlike the outside check, it needs only a non-empty
                    // sheet dictionary, not a "map" entry. CheckLinePoint is tried against each
                    // sheet's first four points, and an error is logged only if it fails for all
                    // of them.
                    bool bRet_Chk = false;
                    foreach ( string strMapNo in objProcInfo.m_objMapInfoDic.Keys )
                    {
                        POINT[] zukakuArray = objProcInfo.m_objMapInfoDic[strMapNo];
                        if ( CheckComFunc.CheckLinePoint(zukakuArray[0], zukakuArray[1], zukakuArray[2], zukakuArray[3], dX, dY) )
                        {
                            bRet_Chk = true;
                            break;
                        }
                    }

                    if ( !bRet_Chk )
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.筆界点＿地図番号情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点の区分",
                                         LogInfo.ErrMess.図郭点が図郭線上にありません, strMsg);
                    }
                }
            }

            // 項目[6] 標識区分値
            iItem = 5;
            // The sign-type field is required. Only its absence is counted, while type and range
            // errors are just logged.
            if ( items[iItem].Equals("") )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "標識区分",
                                 LogInfo.ErrMess.データが格納されていません, strMsg);
                iChkErr++;
            }
            else if ( !int.TryParse(items[iItem], out iCode) )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "標識区分",
                                 LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMsg);
            }
            else if ( !HyoushikiKubunList.Contains(items[iItem]) )
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "標識区分",
                                 LogInfo.ErrMess.記録されている値が指定範囲外です, strMsg);
            }

            // 項目[7] 材質区分値
            iItem = 6;
            // The material field is optional. An empty value is skipped entirely.
            if ( !items[iItem].Equals("") )
            {
                if ( !int.TryParse(items[iItem], out iCode) )
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "材質区分",
                                     LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMsg);
                }
                else if ( !ZaishituKubunList.Contains(items[iItem]) )
                {
                    LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "材質区分",
                                     LogInfo.ErrMess.記録されている値が指定範囲外です, strMsg);
                }
            }

            // 項目[8] 測量年月
            iItem = 7;
            if ( !items[iItem].Equals("") )
            {
                // Stays 1 unless the value is six characters and both its year and month parts are
                // numeric. The fallback error after the length check is therefore logged only when
                // the shape is wrong.
                int iErr = 1;

                if ( !CheckComFunc.IsZenkaku(items[iItem]) )
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測量年月",
                                     LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMsg);
                }
                else
                {
                    // Length is measured on the raw value. After conversion, the first four
                    // characters are taken as the year and the next two as the month. For example,
                    // "20235" has five characters and is logged once by the fallback error.
                    if ( items[iItem].Length == 6 )
                    {
                        string strDateHan = CheckComFunc.ToNarrowChar(items[iItem]);
                        strSokuryouYY = strDateHan.Substring(0, 4);
                        strSokuryouMM = strDateHan.Substring(4, 2);

                        if ( CheckComFunc.IsNumber(strSokuryouYY) && CheckComFunc.IsNumber(strSokuryouMM) )
                        {
                            int iDateMode = 0;
                            // The value is passed as "YYYY/MM" with mode 0. When it is rejected,
                            // the error is logged here, and iErr is still cleared so the fallback
                            // does not log it a second time.
                            if ( !CheckComFunc.DateCheckSeireki(strSokuryouYY + "/" + strSokuryouMM, iDateMode) )
                            {
                                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測量年月",
                                                 LogInfo.ErrMess.日付の形式が正しくありません, strMsg);
                            }

                            iErr = 0;
                        }
                    }

                    if ( iErr != 0 )
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測量年月",
                                         LogInfo.ErrMess.日付の形式が正しくありません, strMsg);
                    }
                }
            }

            // 項目[9] 測定方式
            iItem = 8;
            // Measurement method is required, with the same counting rules as the sign type.
            if ( items[iItem].Equals("") )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測定方式",
                                 LogInfo.ErrMess.データが格納されていません, strMsg);
                iChkErr++;
            }
            else if ( !int.TryParse(items[iItem], out iCode) )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測定方式",
                                 LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMsg);
            }
            else if ( !SokuteihoushikiList.Contains(items[iItem]) )
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測定方式",
                                 LogInfo.ErrMess.記録されている値が指定範囲外です, strMsg);
            }

            // 項目[10] 数値取得方法
            iItem = 9;
            // Value-acquisition method is required and must be "1" or "2".
            if ( items[iItem].Equals("") )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "数値取得方法",
                                 LogInfo.ErrMess.データが格納されていません, strMsg);
                iChkErr++;
            }
            else if ( !int.TryParse(items[iItem], out iCode) )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "数値取得方法",
                                 LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMsg);
            }
            else if ( !SuuchishutokuHouhouList.Contains(items[iItem]) )
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "数値取得方法",
                                 LogInfo.ErrMess.記録されている値が指定範囲外です, strMsg);
            }

            // 項目[11] 図根点等の兼用（任意項目）
            iItem = 10;
            // The shared-point field is optional. It is compared as written, without the width
            // conversion applied to the point name.
            if ( !items[iItem].Equals("") )
            {
                // 図根点情報にあるかチェック
                if ( objProcInfo.m_objExecInfoDic.ContainsKey("tcp") && !objProcInfo.m_objZukonTenDic.ContainsKey(items[iItem]) )
                {
                    LogInfo.LogWrite(LogInfo.InspNo.筆界点＿図根点情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "図根点等の兼用",
                                     LogInfo.ErrMess.兼用点が図根点情報に記録されていません, strMsg);
                }
            }

            // 項目[12] 筆界点の状態
            iItem = 11;
            // Stays 0 when the status is missing or invalid, so a stored point then gets status 0.
            int iTenJyoutai = 0;
            if ( items[iItem].Equals("") )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点の状態",
                                 LogInfo.ErrMess.データが格納されていません, strMsg);
                iChkErr++;
            }
            else if ( !int.TryParse(items[iItem], out iCode) )
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点の状態",
                                 LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMsg);
            }
            else if ( !FudekaitenJyoutaiList.Contains(items[iItem]) )
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点の状態",
                                 LogInfo.ErrMess.記録されている値が指定範囲外です, strMsg);
            }
            else
            {
                // Cannot throw here, because the same string already passed int.TryParse above.
                iTenJyoutai = int.Parse(items[iItem]);
            }

            // 筆界点名の重複チェック＆筆界点情報格納
            bool bAddFlag = true;
            // Duplicate checks and storage happen only for records whose name passed the name
            // checks.
            if ( strFudeten != "" )
            {
                // 筆界点情報重複チェック
                if ( objProcInfo.m_objFudeTenDic.ContainsKey(strFudeten) )
                {
                    // The first record with a given name stays in the dictionary, and later ones
                    // are logged and not stored.
                    LogInfo.LogWrite(LogInfo.InspNo.筆界点名重複チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称",
                                     LogInfo.ErrMess.筆界点名称が重複しています, strMsg);
                    bAddFlag = false;
                }

                // 筆界点情報座標重複チェック
                string strXY = string.Format("{0} {1}", dX.ToString(), dY.ToString());
                // Coordinates are compared through their formatted strings, so "100.000" and "100"
                // parse to the same double, format identically, and are reported as duplicates.
                // Coordinate duplicates are checked even for records rejected as duplicate names.
                // A record with a repeated coordinate is still stored if its name is new.
                if ( !Double.IsNaN(dX) && !Double.IsNaN(dY) && m_objZahyouList.Contains(strXY) )
                {
                    LogInfo.LogWrite(LogInfo.InspNo.筆界点同一座標チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点座標",
                                     LogInfo.ErrMess.筆界点座標値が重複しています, strMsg);
                }
                else
                {
                    // The else branch also runs when a coordinate is NaN, so a "NaN" pair string
                    // is added to the list as well.
                    m_objZahyouList.Add(strXY);
                }

                if ( bAddFlag )
                {
                    // Stores the record number, both coordinates (NaN if not accepted), and the
                    // status for later cross-checks by name.
                    POINT objPoint = new POINT();

                    objPoint.m_iNo = objFileInput.RecordNum;
                    objPoint.m_dX = dX;
                    objPoint.m_dY = dY;
                    objPoint.m_iTenJyoutai = iTenJyoutai;

                    objProcInfo.m_objFudeTenDic.Add(strFudeten, objPoint);
                }
            }

            // The count of missing required values and bad coordinates for this record. The loop
            // in Check_pnt_Gaiku_Exec does not use it.
            return iChkErr;
        }
    }
}
