/*
 * Validates the comma-separated district header file with extension hed for either general
 * cadastral survey data or block boundary survey data. Check_hed_Main finds the file through the
 * execution info and checks its name. It then reads the file record by record and hands each split
 * record to CheckChikubetsu. CheckChikubetsu logs every field problem through LogInfo and copies
 * first-record values into the shared header info of PROCINFO. The first record's coordinate
 * system is kept in a static field so later records can be compared with it, which is why
 * Check_hed_Main resets that field before reading. In block mode each accepted block number is
 * also added to a list in PROCINFO.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace FormatChecker
{
    public class Check_hed
    {

        /// <summary>
        /// Key of this file in m_objExecInfoDic and the file label passed to every log entry
        /// written by this class.
        /// </summary>
        private static string Extension = "hed";                                                    //  拡張子

        /// <summary>
        /// Both limits count fields per record; CheckChikubetsu subtracts one from the limit and
        /// compares it with the last index of the split array.
        /// </summary>
        private const int MaxItem = 7;                                          //  最大項目数（一般）
        private const int MaxItemGaiku = 8;                                     //  最大項目数（街区）
        /// <summary>
        /// Compared as an exact string with the version field, so a value such as "3.00" is
        /// reported as a different version.
        /// </summary>
        private const string CF2000Version = "3.0";                             //  バージョン
        /// <summary>
        /// Full path of the file being checked, set by Check_hed_Main before any record is checked,
        /// because CheckChikubetsu compares the city code with this file name.
        /// </summary>
        private static string m_strFilePath;                                    //  ファイル名
        /// <summary>
        /// Valid coordinate system of the first record, or empty when none was captured; shared by
        /// all records read in one pass through the file.
        /// </summary>
        private static string m_strZahyoukei;                                   //  先頭レコードの座標系

        /**************************************************
         * インスタンス作成
         *************************************************/
        public Check_hed()
        {

        }

        /*************************************************
         * メイン実行関数（一般地籍調査データ）
         * 引数：
         *     objProcInfo：チェック初期設定
         * 戻値： 0=正常終了、-1=エラー
         *************************************************/
        public static int Check_hed_Exec(ref PROCINFO objProcInfo)
        {
            // The general and block entry points share Check_hed_Main; only the data type differs,
            // and it selects the field count and whether block numbers are checked.
            return Check_hed_Main(ref objProcInfo, CheckDefine.DataType.一般地籍調査データ);
        }

        /*************************************************
         * 地区別情報チェック実行（一般・街区共通）
         * 引数：
         *     objProcInfo：チェック初期設定
         *     eDataType：データ種別（一般地籍調査データ／街区境界調査データ）
         * 戻値： 0=正常終了、-1=エラー
         *************************************************/
        internal static int Check_hed_Main(ref PROCINFO objProcInfo, CheckDefine.DataType eDataType)
        {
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
            // The file name held in the execution info is relative to m_strBasePath.
            m_strFilePath = Path.Combine(objProcInfo.m_strBasePath, objExecInfo.m_strFileName);

            if(File.Exists(m_strFilePath) == false)                            // 当該ファイルが存在しなければ何もしない
            {
                return 0;
            }

            /********************************************
             * 積込ファイル名チェック
             ********************************************/
            iRet = CheckComFunc.IsFileNameCheck(m_strFilePath);
            // A naming error is only logged and record checking continues either way; the
            // duplicate name check runs only when the basic naming check did not return 1.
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
            CheckComFunc.ProgressFormUpdate("地区別情報チェック中", 1, lineCount, CheckDefine.m_objBgw);

            // An open failure is logged as a file existence error and ends the check of this file
            // without reading any records.
            iRet = FileInput.Open(m_strFilePath);
            if(iRet < 0)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルオープン異常);
                return 0;
            }

            // Read is only called after both Open and Initialize have run on the same FileInput.
            FileInput.Initialize();
            iRet = 0;
            strBuf = "";
            int dataCnt = 0;            // 読込データ件数

            // 先頭レコードの座標系はファイルごとに取り直す
            m_strZahyoukei = "";
            // The loop ends on cancel, on a read failure or at end of file; only a read failure
            // changes the return value to -1.
            while (true)
            {
                if(CheckDefine.m_bExecCancelFlag) break;            // チェック中止ボタン・ESCキー押下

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
                // Split keeps empty fields, so "a,,b" yields three items with an empty middle one,
                // which the field checks report as not recorded.
                string[] items = strBuf.Split(',');

                /***************************************************
                 * 地区別情報チェック
                 ***************************************************/
                CheckChikubetsu(ref objProcInfo, FileInput, items, eDataType);
                // Every record read is counted, including records rejected early for having too
                // few fields.
                dataCnt++;

                // プログレスバーを更新する
                CheckComFunc.ProgressFormUpdate("地区別情報チェック中", FileInput.RecordNum, lineCount, CheckDefine.m_objBgw);
            }
            // The count is written back under this extension after the loop, also when the loop
            // stopped early on cancel or a read error.
            objExecInfo.m_iDataCnt = dataCnt;
            objProcInfo.m_objExecInfoDic[Extension] = objExecInfo;

            FileInput.Close();

            return iRet;
        }

        /*************************************************
         * 地区別情報チェック処理（１レコード）
         * 引数：
         *     objProcInfo：チェック初期設定
         *     objFileInput：ファイルクラス
         *     items：格納データ
         *     eDataType：データ種別
         * 戻値：エラー件数
         *************************************************/
        private static int CheckChikubetsu(ref PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items, CheckDefine.DataType eDataType)
        {
            int iErrCnt;
            int iLen;
            int iNum;
            string strMess;
            bool bGaiku = (eDataType == CheckDefine.DataType.街区境界調査データ);
            // Only the record with RecordNum 1 fills the header info and captures the first
            // coordinate system.
            bool bFirst = (objFileInput.RecordNum == 1);                        // 先頭レコードか（ヘッダ情報を取る）

            // 項目数チェック（一般：7項目、街区：8項目）
            iLen = items.GetLength(0) - 1; // 項目数 - 1
            // Example: general data with 7 fields gives iLen 6 against iMaxLen 6. With 6 fields
            // iLen is 5 and the record is rejected. With 8 fields the count error is logged but
            // the first 7 fields are still checked.
            int iMaxLen = (bGaiku ? MaxItemGaiku : MaxItem) - 1;
            if(iLen != iMaxLen)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません);
                if(iLen < iMaxLen)
                {
                    // Returning here ensures every index up to iMaxLen exists for the field checks
                    // below, including index 7 in block mode.
                    return 1;
                }
            }

            /*************************************************
             * エラーメッセージ取得
             *************************************************/
            int iColIndex = 0;
            string strYear = "";
            string strMonth = "";
            // The context text appended to every log entry of this record names the block number
            // in block mode and the city code otherwise.
            if(bGaiku)
            {
                strMess = string.Format("[街区番号 \"{0}\"]", items[7]);
            }
            else
            {
                strMess = string.Format("[市区町村コード \"{0}\"]", items[0]);
            }

            /*************************************************
             * 市区町村コード
             *************************************************/
            iErrCnt = 0;
            // iErrCnt is raised only for empty fields; type, range and mismatch errors are logged
            // without increasing it.
            iColIndex = 0;
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "市区町村コード", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(!CheckComFunc.IsNumber(items[iColIndex]))          //  半角数字でない
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "市区町村コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else if(items[iColIndex] != Path.GetFileNameWithoutExtension(m_strFilePath).Split('_')[0])     //  ファイル名の先頭（最初の'_'まで）と比較
            {
                // The expected code is the file name without extension up to the first '_'.
                // Example: for 123456_abc.hed the expected code is 123456. A name without '_' is
                // compared whole.
                LogInfo.LogWrite(LogInfo.InspNo.市町村コードチェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "市区町村コード", LogInfo.ErrMess.ファイル名と市区町村コードが一致していません, strMess);
            }

            /*************************************************
             * 市区町村名
             *************************************************/
            iColIndex = 1;
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "市区町村名", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(CheckComFunc.IsZenkaku(items[iColIndex]) == false)  //  全角でない
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "市区町村名", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            // The header receives the first record's value even when that value failed the checks
            // above; the same holds for the district name and the version.
            if(bFirst)
            {
                objProcInfo.m_objHeadInfo.m_strCityName = items[iColIndex];
            }

            /*************************************************
             * 調査地区名
             *************************************************/
            iColIndex = 2;
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "調査地区名", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(CheckComFunc.IsZenkaku(items[iColIndex]) == false)  //  全角でない
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "調査地区名", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            if(bFirst)
            {
                objProcInfo.m_objHeadInfo.m_strCheckAreaName = items[iColIndex];
            }

            /*************************************************
             * 作成年月
             *************************************************/
            iColIndex = 3;
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "作成年月", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(CheckComFunc.IsZenkaku(items[iColIndex]) == false)  //  全角でない
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "作成年月", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else
            {
                // iNum acts as a failure flag here. It stays 1 unless the value has six characters
                // whose first four and last two are digits after narrowing. So a wrong length or
                // non-digits give exactly one date format error below.
                iNum = 1;
                if(items[iColIndex].Length == 6)      // ２０１９０４
                {
                    // 半角にして年と月に分ける
                    string sTemp = CheckComFunc.ToNarrowChar(items[iColIndex]);
                    strYear = sTemp.Substring(0, 4);
                    strMonth = sTemp.Substring(4, 2);

                    if(CheckComFunc.IsNumber(strYear) && CheckComFunc.IsNumber(strMonth))
                    {
                        // Example: "２０１９０４" narrows to "201904" and is checked as "2019/04". An
                        // invalid date is logged here, and iNum is still cleared below so the
                        // record does not get a second date message.
                        if(CheckComFunc.DateCheckSeireki(strYear + "/" + strMonth, 0) == false)
                        {
                            LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "作成年月", LogInfo.ErrMess.日付の形式が正しくありません, strMess);
                        }
                        else if(bFirst)
                        {
                            // ヘッダ情報には "yyyy/mm" で格納する（成績書で yyyy年mm月 になる）
                            objProcInfo.m_objHeadInfo.m_strCreateYear = strYear + "/" + strMonth;
                        }
                        iNum = 0;
                    }
                }

                // 桁数違い・数字以外
                if(iNum != 0)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "作成年月", LogInfo.ErrMess.日付の形式が正しくありません, strMess);
                }
            }

            /*************************************************
             * バージョン
             *************************************************/
            iColIndex = 4;
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "バージョン", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(items[iColIndex] != CF2000Version)
            {
                LogInfo.LogWrite(LogInfo.InspNo.バージョンチェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "バージョン", LogInfo.ErrMess.バージョンが異なります, strMess);
            }
            // The version is stored as recorded, even when it differs from CF2000Version.
            if(bFirst)
            {
                objProcInfo.m_objHeadInfo.m_strCF2000Version = items[iColIndex];
            }

            /*************************************************
             * 測地系
             *************************************************/
            iColIndex = 5;
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測地系", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(!int.TryParse(items[iColIndex], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測地系", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else if(!SokuchikeiList.Contains(items[iColIndex]))
            {
                // Membership is tested on the original text, so "01" parses as a number but is
                // still reported as out of range; the coordinate system check below works the same
                // way.
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "測地系", LogInfo.ErrMess.記録されている値が指定範囲外です, strMess);
            }
            else if(bFirst)
            {
                // 地図番号情報チェックで図郭サイズ・区画番号の判定に使う
                objProcInfo.m_objHeadInfo.m_iSokuchiSeika = iNum;
            }

            /*************************************************
             * 座標系
             *************************************************/
            iColIndex = 6;
            if(items[iColIndex].Equals(""))                            //  未記録
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "座標系", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(!int.TryParse(items[iColIndex], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "座標系", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else if(!ZahyoukeiList.Contains(items[iColIndex]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "座標系", LogInfo.ErrMess.記録されている値が指定範囲外です, strMess);
            }
            else if(bFirst)
            {
                // A first record with an invalid coordinate system leaves m_strZahyoukei empty,
                // which turns off the comparison for all later records of the file.
                m_strZahyoukei = items[iColIndex];
            }
            else if(m_strZahyoukei != "" && items[iColIndex] != m_strZahyoukei)     //  先頭レコードと異なる座標系
            {
                // Example: a first record with 9 and a later record with 10 produce a notice, not
                // an error, on the later record only.
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.注意, Extension, objFileInput.RecordNum, "座標系", LogInfo.ErrMess.注意＿複数の座標系が記録されています, strMess);
            }

            /*************************************************
             * 街区番号（街区のみ）
             *************************************************/
            if(bGaiku)
            {
                iColIndex = 7;
                if(items[iColIndex].Equals(""))                        //  未記録
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "街区番号", LogInfo.ErrMess.街区番号が設定されていません, strMess);
                    iErrCnt++;
                }
                else if(CheckComFunc.IsZenkaku(items[iColIndex]) == false)  //  全角でない
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "街区番号", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                }
                else if(objProcInfo.m_objGaikuBangouList.Contains(items[iColIndex]))
                {
                    // The list lives in PROCINFO and grows across records. So the second record
                    // with a block number already seen is reported, while the first occurrence
                    // stays in the list.
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "街区番号", LogInfo.ErrMess.街区番号が重複しています, strMess);
                }
                else
                {
                    // 筆・長狭物図形情報（街区）で街区図形数と比較する
                    objProcInfo.m_objGaikuBangouList.Add(items[iColIndex]);
                }
            }

            // Returns the number of empty required fields; a record with too few fields returns 1
            // before any field is checked.
            return iErrCnt;
        }

        // 各リスト
        private static List<string> SokuchikeiList = new List<string>() { "1",                         //  日本測地系
                                                                          "2"};                        //  世界測地系

        /// <summary>
        /// Valid codes are the text forms 1 to 19 without leading zeros, matched as strings.
        /// </summary>
        private static List<string> ZahyoukeiList = new List<string>() { "1", "2", "3", "4", "5",      //  平面直角座標系 1～19
                                                                         "6", "7", "8", "9", "10",
                                                                         "11", "12", "13", "14", "15",
                                                                         "16", "17", "18", "19"};

    }
}
