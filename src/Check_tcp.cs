/*
 * Validates a comma-separated file of control-point records, one per line with seven fields: name,
 * X, Y, elevation, type, grade or order, and survey year-month. Check_tcp_Exec finds the file
 * through PROCINFO, checks its name, then reads it line by line and passes each split line to
 * CheckZukonten, which logs every field problem through LogInfo. Two pieces of state span records:
 * the static coordinate-key list, and PROCINFO.m_objZukonTenDic, which collects each valid,
 * first-seen name with its record number and coordinates. GetTokyuJisuuList supplies the allowed
 * grade values for a given type.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace FormatChecker
{
    // ----------図根点等情報チェッククラス（一般・街区共通）----------------
    public class Check_tcp
    {

        /// <summary>
        /// Key for this file's entry in m_objExecInfoDic, and the file kind passed to every log
        /// entry written here.
        /// </summary>
        private static string Extension = "tcp";                                                    //  拡張子

        /// <summary>
        /// Exact field count per record. A line with fewer fields stops after the count error, so
        /// the fixed indexes 0 to 6 used below never go out of range.
        /// </summary>
        private const int MaxItem = 7;                                          //  最大項目数
        private static string m_strFilePath;                                    //  ファイル名

        /**************************************************
         * インスタンス作成
         *************************************************/
        public Check_tcp()
        {

        }

        /*************************************************
         * メイン実行関数
         * 引数：
         *     objProcInfo：チェック初期設定
         * 戻値： 0=正常終了、-1=エラー
         *************************************************/
        public static int Check_tcp_Exec(ref PROCINFO objProcInfo)
        {
            // Returns -1 only after a read failure. A missing dictionary entry, a missing file and
            // an open failure all return 0, the last one after logging, so the result alone does
            // not separate them from a clean run.
            int iRet;
            int iReadRet;
            EXECINFO objExecInfo;
            string strBuf;
            CF2InfoFileInput FileInput = new CF2InfoFileInput();

            iRet = 0;

            if(objProcInfo.m_objExecInfoDic.ContainsKey(Extension) == false)    // 実行情報にファイル情報がなければ何もしない
            {
                return iRet;
            }

            objExecInfo = objProcInfo.m_objExecInfoDic[Extension];
            // Path.Combine is used, so a rooted m_strFileName replaces the base path instead of
            // being appended to it.
            m_strFilePath = Path.Combine(objProcInfo.m_strBasePath, objExecInfo.m_strFileName);

            if(File.Exists(m_strFilePath) == false)                            // 当該ファイルが存在しなければ何もしない
            {
                return 0;
            }

            /********************************************
             * 積込ファイル名チェック
             ********************************************/
            iRet = CheckComFunc.IsFileNameCheck(m_strFilePath);
            // IsFileNameCheck returning 1 means the name breaks the format. IsFileNameSameCheck
            // runs only when the format passes, so at most one naming error is logged per file.
            if(iRet == 1)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります);
            }
            else
            {
                // マルチプルフルネームチェック
                if(CheckComFunc.IsFileNameSameCheck(Extension, objProcInfo) == false)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります);
                }
            }

            // 行数をカウント
            int lineCount = FileInput.GetLineNo(m_strFilePath);

            // プログレスバーを表示する。
            CheckComFunc.ProgressFormUpdate("図根点等情報チェック中", 1, lineCount, CheckDefine.m_objBgw);

            // The line count above comes from GetLineNo on the path before the file is opened, and
            // it is used only as the progress-bar total.
            iRet = FileInput.Open(m_strFilePath);
            if(iRet < 0)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルオープン異常);
                return 0;
            }

            // Initialize runs after a successful Open and before the first Read. From then on
            // FileInput.RecordNum is the record position passed to each log entry.
            FileInput.Initialize();
            iRet = 0;
            strBuf = "";
            int dataCnt = 0;            // 読込データ件数

            // Example: 250 lines gives 2, so the bar advances every second record. Fewer than 100
            // lines gives 0, and the check below then updates after every record.
            int iLineChkCnt = lineCount / 100;          // 進捗更新間隔（1%ごとの件数）

            // 座標重複チェック用リストは静的なので、ファイル毎に空にする
            m_objZahyouList.Clear();
            while (true)
            {
                // Cancelling leaves iRet at 0, so a cancelled run returns 0 and stores the count
                // of records checked up to that point.
                if(CheckDefine.m_bExecCancelFlag) break;            // チェック中止ボタン・ESCキー押下

                // A negative result is a read failure, 0 is end of file, and any other value means
                // strBuf holds the next line.
                iReadRet = FileInput.Read(out strBuf);
                if(iReadRet < 0)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルリード異常);
                    iRet = -1;
                    break;
                }
                else if(iReadRet == 0)                                  // ファイル終了
                {
                    break;
                }
                // A plain split with no quoting, so a comma inside a value adds a field and
                // triggers the item-count error in CheckZukonten.
                string[] items = strBuf.Split(',');

                /***************************************************
                 * 図根点等情報チェック
                 ***************************************************/
                CheckZukonten(ref objProcInfo, FileInput, items);
                // Counts every line read, with or without errors. The error count that
                // CheckZukonten returns is not used here.
                dataCnt++;

                // プログレスバーを更新する
                // 更新単位は件数を100で割って取得した件数毎に更新する
                if(iLineChkCnt != 0)
                {
                    // Skips the progress update unless dataCnt is a whole multiple of the
                    // interval.
                    if((dataCnt % iLineChkCnt) != 0)
                    {
                        continue;
                    }
                }

                CheckComFunc.ProgressFormUpdate("図根点等情報チェック中", FileInput.RecordNum, lineCount, CheckDefine.m_objBgw);

            }
            // Writing the EXECINFO back under the same key keeps the count in the dictionary even
            // if EXECINFO is a value type.
            objExecInfo.m_iDataCnt = dataCnt;
            objProcInfo.m_objExecInfoDic[Extension] = objExecInfo;

            FileInput.Close();

            return iRet;
        }

        /*************************************************
         * 図根点等情報チェック処理
         * 引数：
         *     objProcInfo：チェック初期設定
         *     objFileInput：ファイルクラス
         *     items：格納データ
         * 戻値：エラー件数
         *************************************************/
        private static int CheckZukonten(ref PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items)
        {
            // Returns how many required fields were missing or malformed. Not every logged problem
            // adds to it, and a record that is too short returns 1.
            int iErrCnt;
            int iLen;
            int iNum;
            string strMess;

            // 項目数チェック
            iLen = items.GetLength(0);  // 項目数
            // A record with more than seven fields is logged once here and then checked on its
            // first seven fields. A record with fewer returns before any field is indexed.
            if(iLen != MaxItem)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません);
                if(iLen < MaxItem)
                {
                    return 1;
                }
            }

            /*************************************************
             * エラーメッセージ取得
             *************************************************/
            int iColIndex = 0;
            // strZukonNo and strShubetsu stay empty unless their fields pass, and later steps
            // depend on that. An empty name skips name registration, and an empty type leaves the
            // grade unrestricted.
            string strZukonNo = "";
            string strShubetsu = "";
            string strDate = "";
            string strOriYear = "";
            string strOriMonth = "";
            // Built from the raw first field before it is validated, so every log entry for this
            // record shows the name exactly as written.
            strMess = string.Format("[図根点名称 \"{0}\"]", items[0]);

            /*************************************************
             * 図根点名称
             *************************************************/
            iErrCnt = 0;
            iColIndex = 0;
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "図根点名称", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if( CheckComFunc.IsZenkaku( items[iColIndex] ) == false )      // 全角でないならば
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "図根点名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else
            {
                // 筆界点情報の図根点等の兼用は記録されたままの名称で引くので、変換せずに使う
                strZukonNo = items[iColIndex];
            }

            /*************************************************
             * Ｘ座標・Ｙ座標
             *************************************************/
            double dX = double.NaN;
            // NaN marks a coordinate that could not be read. The duplicate-position check needs
            // both values to be non-NaN, while the stored POINT keeps whatever was read.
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

            // 同一座標チェック（Ｘ・Ｙ座標とも読めた場合のみ）
            if(double.IsNaN(dX) == false && double.IsNaN(dY) == false)
            {
                // 数値から作るので "100.0" と "100.000" は同じ座標になる
                string key = string.Format("{0} {1}", dX.ToString(), dY.ToString());
                // The first record at a position adds its key. Every later record with the same
                // numeric X and Y is logged against its own record number and adds nothing.
                if(m_objZahyouList.Contains(key))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.図根点同一座標チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "Ｙ座標", LogInfo.ErrMess.図根点座標値が重複しています, strMess);
                }
                else
                {
                    m_objZahyouList.Add(key);
                }
            }

            /**************************************************
             * 標高
             *************************************************/
            iColIndex = 3;
            // Elevation is optional. An empty field is accepted, and only a non-empty one must
            // pass IsFloatNumber with the same 10 and 3 limits used for the coordinates.
            if(!items[iColIndex].Equals(""))
            {
                if(!CheckComFunc.IsFloatNumber(items[iColIndex], 10, 3))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "標高", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                }
            }

            /*************************************************
             * 図根点種別
             *************************************************/
            iColIndex = 4;
            // Type is checked in three steps: empty, integer, then membership in
            // ZukontenShubetsuList. The membership test compares raw text, so "01" parses as an
            // integer but is still reported as out of range.
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "図根点種別", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(!int.TryParse(items[iColIndex], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "図根点種別", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else if(!ZukontenShubetsuList.Contains(items[iColIndex]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "図根点種別", LogInfo.ErrMess.記録されている値が指定範囲外です, strMess);
            }
            else
            {
                // 等級又は次数の範囲は正しい図根点種別からだけ決める
                strShubetsu = items[iColIndex];
            }

            /*************************************************
             * 等級又は次数
             *************************************************/
            iColIndex = 5;
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "等級又は次数", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(!int.TryParse(items[iColIndex], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "等級又は次数", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else
            {
                // Example: type "6" with grade "3" is logged with the type-6 message, because "3"
                // is not in the 0 to 2 list. When the type was missing or invalid, strShubetsu is
                // empty, GetTokyuJisuuList returns false, and the grade is only checked for being
                // an integer.
                List<string> objTokyuList;
                LogInfo.ErrMess eErrMess;
                // 範囲の決まっていない図根点種別は何でもよい
                if(GetTokyuJisuuList(strShubetsu, out objTokyuList, out eErrMess))
                {
                    if(!objTokyuList.Contains(items[iColIndex]))
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "等級又は次数", eErrMess, strMess);
                    }
                }
            }

            /*************************************************
             * 測量年月
             *************************************************/
            iColIndex = 6;
            // The field is optional. iNum is reused here as a flag: it is set to 1 and cleared
            // only when the value has six characters and both the year and month parts pass
            // IsNumber. Any other shape is logged once by the check at the end.
            if(!items[iColIndex].Equals(""))
            {
                iNum = 1;
                if( CheckComFunc.IsZenkaku( items[iColIndex] ) == false )      // 全角でないならば
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測量年月", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                }
                else
                {
                    if( items[iColIndex].Length == 6 )      // 201902
                    {
                        // Example: a six-character full-width value is narrowed, then split into
                        // the year from characters 0 to 3 and the month from 4 to 5. These are
                        // joined as year/month for DateCheckSeireki.
                        string sTemp = CheckComFunc.ToNarrowChar(items[iColIndex]);
                        strOriYear = sTemp.Substring(0, 4);
                        strOriMonth = sTemp.Substring(4, 2);

                        if( CheckComFunc.IsNumber(strOriYear) && CheckComFunc.IsNumber(strOriMonth) )
                        {
                            strDate = strOriYear + "/" + strOriMonth;
                            // A well-shaped value that fails DateCheckSeireki is logged here and
                            // still clears the flag, so the same format error is not logged a
                            // second time below.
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

            // 同一図根点名チェック
            if(strZukonNo != "")
            {
                // Names go into m_objZukonTenDic, which is shared through PROCINFO. The first
                // record with a name wins, and later ones are logged as duplicates. A stored entry
                // may hold NaN for an X or Y that failed.
                if(objProcInfo.m_objZukonTenDic.ContainsKey(strZukonNo))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.図根点名重複チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "図根点名称", LogInfo.ErrMess.図根点名称が重複しています, strMess);
                }
                else
                {
                    // ディクショナリ格納
                    POINT pnt = default(POINT);
                    // The record number of this line is kept with the coordinates so the entry can
                    // point back to its source record.
                    pnt.m_iNo = objFileInput.RecordNum;
                    pnt.m_dX = dX;
                    pnt.m_dY = dY;

                    objProcInfo.m_objZukonTenDic.Add(strZukonNo, pnt);
                }
            }

            return iErrCnt;
        }

        /*************************************************
         * 図根点種別毎の等級又は次数の取得
         * 引数：
         *     strShubetsu：図根点種別
         *     objTokyuList：等級又は次数のリスト
         *     eErrMess：範囲外の場合のエラー文章
         * 戻値：true=範囲あり、false=範囲なし
         *************************************************/
        private static bool GetTokyuJisuuList(string strShubetsu, out List<string> objTokyuList, out LogInfo.ErrMess eErrMess)
        {
            // Maps a valid type to one of the shared grade lists and its matching message. Types
            // 2, 3, 8 to 10 and 12 to 15, and the empty string, hit default and return false,
            // which leaves the grade unrestricted. The returned lists are the static instances
            // themselves.
            switch(strShubetsu)
            {
                case "1":
                    objTokyuList = TokyuJisuu0_3List;
                    eErrMess = LogInfo.ErrMess.図根点種別が1＿基本三角点＿の場合＿等級又は次数は0＿3です;
                    return true;
                case "4":
                    objTokyuList = TokyuJisuu0_3List;
                    eErrMess = LogInfo.ErrMess.図根点種別が4＿地籍図根三角点＿の場合＿等級又は次数は0＿3です;
                    return true;
                case "5":
                    objTokyuList = TokyuJisuu0_3List;
                    eErrMess = LogInfo.ErrMess.図根点種別が5＿地籍図根多角点＿の場合＿等級又は次数は0＿3です;
                    return true;
                case "6":
                    objTokyuList = TokyuJisuu0_2List;
                    eErrMess = LogInfo.ErrMess.図根点種別が6＿細部図根点＿の場合＿等級又は次数は0＿2です;
                    return true;
                case "7":
                    objTokyuList = TokyuJisuu0_2List;
                    eErrMess = LogInfo.ErrMess.図根点種別が7＿細部放射点＿の場合＿等級又は次数は0＿2です;
                    return true;
                case "11":
                    objTokyuList = TokyuJisuu1List;
                    eErrMess = LogInfo.ErrMess.図根点種別が11＿電子基準点＿の場合＿等級又は次数は1です;
                    return true;
                case "16":
                    objTokyuList = TokyuJisuu0_2List;
                    eErrMess = LogInfo.ErrMess.図根点種別が16＿都市部官民境界基本三角点＿の場合＿等級又は次数は0＿2です;
                    return true;
                case "17":
                    objTokyuList = TokyuJisuu0_2List;
                    eErrMess = LogInfo.ErrMess.図根点種別が17＿都市部官民境界基本多角点＿の場合＿等級又は次数は0＿2です;
                    return true;
                case "18":
                    objTokyuList = TokyuJisuu0_2List;
                    eErrMess = LogInfo.ErrMess.図根点種別が18＿都市部官民境界基本細部点＿の場合＿等級又は次数は0＿2です;
                    return true;
                case "19":
                    objTokyuList = TokyuJisuu0_2List;
                    eErrMess = LogInfo.ErrMess.図根点種別が19＿山村境界基本三角点＿の場合＿等級又は次数は0＿2です;
                    return true;
                case "20":
                    objTokyuList = TokyuJisuu0_2List;
                    eErrMess = LogInfo.ErrMess.図根点種別が20＿山村境界基本多角点＿の場合＿等級又は次数は0＿2です;
                    return true;
                case "21":
                    objTokyuList = TokyuJisuu0_2List;
                    eErrMess = LogInfo.ErrMess.図根点種別が21＿山村境界基本細部点＿の場合＿等級又は次数は0＿2です;
                    return true;
                default:
                    // Out parameters must be assigned on every path. CheckZukonten reads them only
                    // after a true return.
                    objTokyuList = null;
                    eErrMess = default(LogInfo.ErrMess);
                    return false;
            }
        }

        // 各リスト
        private static List<string> ZukontenShubetsuList = new List<string>() {  "1",  "2",  "3",  "4",  "5",  "6",  "7",      //  図根点種別
                                                                                 "8",  "9",  "10", "11", "12", "13", "14",
                                                                                 "15", "16", "17", "18", "19", "20", "21"};

        /// <summary>
        /// Values are compared as strings with Contains, so "01" or " 1" never match.
        /// </summary>
        private static List<string> TokyuJisuu0_3List = new List<string>() { "0", "1", "2", "3" };        //  等級又は次数 0～3
        private static List<string> TokyuJisuu0_2List = new List<string>() { "0", "1", "2" };             //  等級又は次数 0～2
        private static List<string> TokyuJisuu1List = new List<string>() { "1" };                         //  等級又は次数 1

        /// <summary>
        /// Keys are the parsed X and Y joined by a space. Contains scans the list linearly, so each
        /// record costs time in proportion to the number of positions already seen in the file.
        /// </summary>
        private static List<string> m_objZahyouList = new List<string>();       //  座標重複チェック用リスト

    }
}
