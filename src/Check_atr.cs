/*
 * Validates every comma-separated record of the "atr" file listed in the run's exec info and
 * writes format, range and cross-file findings through LogInfo. Check_atr_Main reads the file
 * record by record and passes each split record to CheckZokuseiRecord. That method checks the
 * columns and copies only the values that pass into a ZOKUSEIINFO. Records whose three key columns
 * pass are then joined into the key lvil|svil|chiban, checked for duplicates and registered in
 * shared PROCINFO dictionaries that Check_cos and other checks read later, and matched both ways
 * against m_objPolShozaiChibanDic when a "pol" entry exists, so that dictionary must already be
 * filled. In 街区境界調査データ mode every record is also buffered and re-examined after reading against
 * the district block numbers, the m_objGaikuSenbun67List keys and m_objGaikuKouseiChibanList.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace FormatChecker
{
    /// <summary>
    /// Holds only static members, so the public constructor creates an object with no state, and
    /// all work goes through the static entry points.
    /// </summary>
    public class Check_atr
    {
        /// <summary>
        /// Serves as the key into m_objExecInfoDic, as the file label on every log entry, and as
        /// the value stored in m_objAtrShozaiChibanDic. Check_cos reads that value back to tell
        /// this source apart from "und".
        /// </summary>
        private static string Extension = "atr";                                // 拡張子

        /// <summary>
        /// Minimum column count for a general record: fixed columns 0 to 10, ending with the
        /// map-number count, followed by a variable number of map numbers. A general record
        /// carrying 2 map numbers therefore has 13 columns.
        /// </summary>
        private const int MaxItem = 11;                                         // 固定項目数（一般：地図番号数まで）
        /// <summary>
        /// One more fixed column than MaxItem because the block number sits at index 10 and pushes
        /// the map-number count to index 11.
        /// </summary>
        private const int MaxItemGaiku = 12;                                    // 固定項目数（街区：街区番号、地図番号数まで）
        /// <summary>
        /// Static and reassigned on every call of Check_atr_Main. It is read only inside that call,
        /// to check, count and open the file.
        /// </summary>
        private static string m_strFilePath;                                    // ファイル名

        /**************************************************
         * インスタンス作成
         *************************************************/
        public Check_atr()
        {

        }

        /*************************************************
         * メイン実行関数（一般地籍調査データ）
         * 引数：
         *     objProcInfo：チェック初期設定
         * 戻値： 0=正常終了、-1=エラー
         *************************************************/
        public static int Check_atr_Exec(ref PROCINFO objProcInfo)
        {
            // Runs the shared routine with bGaiku false, so records use the 11-column layout and a
            // state value of 10 fails the range check.
            return Check_atr_Main(ref objProcInfo, CheckDefine.DataType.一般地籍調査データ);
        }

        /*************************************************
         * 筆属性情報チェック（一般・街区共通）
         * 引数：
         *     objProcInfo：チェック初期設定
         *     eDataType：データ種別（街区の場合は街区番号を含む）
         * 戻値： 0=正常終了、-1=エラー
         *************************************************/
        internal static int Check_atr_Main(ref PROCINFO objProcInfo, CheckDefine.DataType eDataType)
        {
            // iRet ends as -1 only after a read error. A missing exec entry, a missing file or an
            // open failure all return 0.
            int iRet;
            int iReadRet;
            EXECINFO objExecInfo;
            string strBuf;
            // Used first to count lines and then to open and read the file; its RecordNum is the
            // record number written on every log entry for the current record.
            CF2InfoFileInput FileInput = new CF2InfoFileInput();

            iRet = 0;

            // Returning here adds nothing to the shared PROCINFO dictionaries, so later checks
            // that read m_objAtrShozaiChibanDic find no entries from this file.
            if (objProcInfo.m_objExecInfoDic.ContainsKey(Extension) == false)   // 実行情報にファイル情報がなければ何もしない
            {
                return iRet;
            }

            objExecInfo = objProcInfo.m_objExecInfoDic[Extension];
            // The file named in the exec info is resolved against m_strBasePath.
            m_strFilePath = Path.Combine(objProcInfo.m_strBasePath, objExecInfo.m_strFileName);

            // A listed file that does not exist is skipped without any log entry.
            if (File.Exists(m_strFilePath) == false)                            // 当該ファイルが存在しなければ何もしない
            {
                return 0;
            }

            /********************************************
             * 積込ファイル名チェック
             ********************************************/
            iRet = CheckComFunc.IsFileNameCheck(m_strFilePath);
            // The same-name check runs only when IsFileNameCheck does not return 1, so each file
            // gets at most one naming error.
            if (iRet == 1)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります);
            }
            else if (CheckComFunc.IsFileNameSameCheck(Extension, objProcInfo) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります);
            }

            // 行数をカウント
            int iLineCount = FileInput.GetLineNo(m_strFilePath);

            // プログレスバーを表示する。
            CheckComFunc.ProgressFormUpdate("筆属性情報チェック中", 1, iLineCount, CheckDefine.m_objBgw);

            // On an open failure the routine returns 0 after logging at record 0, and m_iDataCnt
            // in the exec info is left unchanged.
            iRet = FileInput.Open(m_strFilePath);
            if (iRet < 0)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルオープン異常);
                return 0;
            }

            // Initialize is called after a successful Open and before the first Read.
            FileInput.Initialize();
            iRet = 0;
            strBuf = "";
            int iDataCnt = 0;                                                   // 読込データ件数
            // Sets the progress interval. For example, 250 lines gives 2, so progress is updated
            // every second record. Fewer than 100 lines gives 0, and the check in the loop then
            // updates on every record, which also avoids a modulo by zero.
            int iLineChkCnt = iLineCount / 100;                                 // 進捗更新間隔
            // bGaiku selects the 12-column layout and the state list that includes "10", and turns
            // on the buffered checks that run after reading.
            bool bGaiku = (eDataType == CheckDefine.DataType.街区境界調査データ);

            // 【街区】ファイル読込後のチェック用 {レコード番号, キー項目, 所在地番キー, 属性データ}
            List<object[]> objGaikuRecList = new List<object[]>();
            // 【街区】所在地番キー毎の街区番号（最初に記録されたもの）
            Dictionary<string, string> objGaikuBangouDic = new Dictionary<string, string>();

            // The loop stops on the cancel flag, on a read error or at end of file. In every case
            // the cross checks below still run over the records already read.
            while (true)
            {
                // Cancelling leaves iRet at 0, so a cancelled run returns the same value as a
                // complete one.
                if (CheckDefine.m_bExecCancelFlag) break;                       // チェック中止ボタン・ESCキー押下

                iReadRet = FileInput.Read(out strBuf);
                // A negative Read result sets iRet to -1 and ends reading. The pol and block
                // checks after the loop still run.
                if (iReadRet < 0)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルリード異常);
                    iRet = -1;
                    break;
                }
                else if (iReadRet == 0)                                         // ファイル終了
                {
                    break;
                }
                // The record is split on every comma with no quoting, so the column count is the
                // raw number of commas plus one.
                string[] items = strBuf.Split(',');

                /***************************************************
                 * 筆属性情報チェック
                 ***************************************************/
                ZOKUSEIINFO objZokuseiInfo = new ZOKUSEIINFO();
                // Stays "" when CheckZokuseiRecord rejects the record for too few columns, because
                // the key item is built only after that test.
                string strKeyItem = "";
                // iSubRet is the error count for key columns 0, 1 and 4, or 1 for a short record.
                // Only 0 lets the record into the key-based checks below.
                int iSubRet = CheckZokuseiRecord(objProcInfo, FileInput, items, bGaiku, ref objZokuseiInfo, ref strKeyItem);
                // Counts every record read, including short and malformed ones. This count is what
                // is stored as m_iDataCnt.
                iDataCnt++;

                // プログレスバーを更新する（件数を100で割った件数毎）
                if ((iLineChkCnt == 0) || (iDataCnt % iLineChkCnt == 0))
                {
                    CheckComFunc.ProgressFormUpdate("筆属性情報チェック中", FileInput.RecordNum, iLineCount, CheckDefine.m_objBgw);
                }

                // 所在地番（大字コード、小字コード、地番）に誤りがなければ所在地番の関連をチェックする
                string strKey = "";
                // iSubRet is 0 only when columns 0, 1 and 4 all passed, so all three key parts
                // were copied into objZokuseiInfo. The chiban part keeps its original text, not
                // the ToHankaku form. For example, "001", "000" and "１２" give the key
                // "001|000|１２".
                if (iSubRet == 0)
                {
                    //所在地番辞書(大字コード|小字コード|地番)
                    strKey = objZokuseiInfo.m_strLvilCode + "|" + objZokuseiInfo.m_strSvilCode + "|" + objZokuseiInfo.m_strChiban;
                    // For a duplicate key only the error is logged, and the first registration is
                    // kept. The duplicate's co-owner and state-3 flags are therefore not
                    // registered, although the pol comparison below still runs for it.
                    if (objProcInfo.m_objAtrShozaiChibanDic.ContainsKey(strKey))
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.筆属性重複地番チェック, LogInfo.ErrorKind.エラー, Extension, FileInput.RecordNum, "地番", LogInfo.ErrMess.地番が重複しています, strKeyItem);
                    }
                    else
                    {
                        // The stored value "atr" records which file registered the key. Check_cos
                        // passes it to GetInspNo and uses it as the file label when it reports
                        // missing co-owner data.
                        objProcInfo.m_objAtrShozaiChibanDic.Add(strKey, Extension);

                        // 共有者情報の有無が1（有）の地番（共有者情報で使用）
                        if (objZokuseiInfo.m_iKyouyuuUmu == 1)
                        {
                            // Stores [record number, key item] so that Check_cos can report a
                            // missing co-owner group on this atr record. Check_cos also casts the
                            // values in exactly this order.
                            objProcInfo.m_objAtrCosShozaiChibanDic.Add(strKey, new object[] { FileInput.RecordNum, strKeyItem });
                        }

                        // 筆状態が3（筆界未定地）の地番（筆界未定構成筆属性情報で使用）
                        if (objZokuseiInfo.m_iFudeJyoutai == 3)
                        {
                            // State-3 keys are kept with the same [record number, key item] layout
                            // for a later check of another file.
                            objProcInfo.m_objAtrKariShozaiChibanDic.Add(strKey, new object[] { FileInput.RecordNum, strKeyItem });
                        }
                    }

                    // 筆・長狭物図形情報との関連チェック
                    if (objProcInfo.m_objExecInfoDic.ContainsKey("pol"))
                    {
                        // Records in states 2, 5 and 7 must have no figure in pol. Records in
                        // every other state, including 10, must have one.
                        if ((objZokuseiInfo.m_iFudeJyoutai == 2) || (objZokuseiInfo.m_iFudeJyoutai == 5) || (objZokuseiInfo.m_iFudeJyoutai == 7))
                        {
                            // 現地確認不能地、滅失、不存在は図形がないこと
                            if (objProcInfo.m_objPolShozaiChibanDic.ContainsKey(strKey))
                            {
                                LogInfo.LogWrite(LogInfo.InspNo.筆属性＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, FileInput.RecordNum, "筆状態", LogInfo.ErrMess.現地確認不能＿滅失＿不存在の地番が筆＿長狭物図形情報に記録されています, strKeyItem);
                            }
                        }
                        else if (!objProcInfo.m_objPolShozaiChibanDic.ContainsKey(strKey))
                        {
                            LogInfo.LogWrite(LogInfo.InspNo.筆属性＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, FileInput.RecordNum, "地番", LogInfo.ErrMess.同一地番の情報が筆＿長狭物図形情報に記録されていません, strKeyItem);
                        }
                    }

                    // 【街区】所在地番毎の街区番号
                    if (bGaiku && (objZokuseiInfo.m_strGaikuBangou != null) && !objGaikuBangouDic.ContainsKey(strKey))
                    {
                        // Only the first block number seen for a key is kept. A key is skipped
                        // when its block-number column failed IsZenkaku, because m_strGaikuBangou
                        // then stays null.
                        objGaikuBangouDic.Add(strKey, objZokuseiInfo.m_strGaikuBangou);
                    }
                }

                if (bGaiku)
                {
                    // Every record is buffered, including those whose key failed. Such records
                    // carry an empty strKey, which the state-10 check below skips.
                    objGaikuRecList.Add(new object[] { FileInput.RecordNum, strKeyItem, strKey, objZokuseiInfo });
                }
            }

            /*************************************************
             * 【街区】地区別情報・筆長狭物図形情報との関連チェック
             *************************************************/
            if (bGaiku)
            {
                // Runs over the buffered records after the whole file is read, using the record
                // number and key item saved with each one so that each log entry points back to
                // the right line.
                foreach (object[] objRec in objGaikuRecList)
                {
                    int iRecordNum = (int)objRec[0];
                    string strKeyItem = (string)objRec[1];
                    string strKey = (string)objRec[2];
                    ZOKUSEIINFO objZokuseiInfo = (ZOKUSEIINFO)objRec[3];

                    // 地区別情報にない街区番号
                    if ((objZokuseiInfo.m_strGaikuBangou != null) && !objProcInfo.m_objGaikuBangouList.Contains(objZokuseiInfo.m_strGaikuBangou))
                    {
                        // A block number missing from m_objGaikuBangouList is logged with kind 注意
                        // rather than as an error. Records whose block number failed validation
                        // are skipped.
                        LogInfo.LogWrite(LogInfo.InspNo.地区別_筆長狭物図形情報チェック, LogInfo.ErrorKind.注意, Extension, iRecordNum, "街区番号", LogInfo.ErrMess.注意＿街区番号が地区別情報と異なります, strKeyItem);
                    }

                    // 筆状態10（街区境界未定）は線分種別6、7の図形があること
                    if ((objZokuseiInfo.m_iFudeJyoutai == 10) && (strKey != "") && !objProcInfo.m_objGaikuSenbun67List.Contains(strKey))
                    {
                        // A record in state 10 must have its key in m_objGaikuSenbun67List. The
                        // empty-key test leaves out records whose key columns failed.
                        LogInfo.LogWrite(LogInfo.InspNo.筆属性＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, iRecordNum, "筆状態", LogInfo.ErrMess.筆状態が筆＿長狭物図形情報と適合しません, strKeyItem);
                    }
                }

                // 同一の街区図形を構成する地番の街区番号が異なる
                foreach (GAIKUCHIBANKOUSEIINFO objKouseiInfo in objProcInfo.m_objGaikuKouseiChibanList)
                {
                    // Collects the distinct block numbers among the parcels of one composition
                    // entry, ignoring keys that have no entry in objGaikuBangouDic. For example,
                    // parcels numbered "１", "１" and "２" give {"１","２"}, which then produces a
                    // warning.
                    List<string> objBangouList = new List<string>();
                    foreach (string strChibanKey in objKouseiInfo.m_objChibanList)
                    {
                        if (objGaikuBangouDic.ContainsKey(strChibanKey) && !objBangouList.Contains(objGaikuBangouDic[strChibanKey]))
                        {
                            objBangouList.Add(objGaikuBangouDic[strChibanKey]);
                        }
                    }

                    // A single warning is written per composition entry, however many distinct
                    // numbers it holds.
                    if (objBangouList.Count > 1)
                    {
                        // キー項目は街区図形の先頭の地番のもの
                        string strPolKeyItem = "";
                        // The key item is taken from the pol entry of the composition's first
                        // parcel when that key exists, and is "" otherwise.
                        if (objProcInfo.m_objPolShozaiChibanDic.ContainsKey(objKouseiInfo.m_objChibanList[0]))
                        {
                            strPolKeyItem = (string)objProcInfo.m_objPolShozaiChibanDic[objKouseiInfo.m_objChibanList[0]][1];
                        }
                        // The warning is filed against the "pol" file at m_iStartRecNo, the
                        // composition's first record, not against an atr record.
                        LogInfo.LogWriteInsert(LogInfo.InspNo.地区別_筆長狭物図形情報チェック, LogInfo.ErrorKind.注意, "pol", objKouseiInfo.m_iStartRecNo, "街区番号", LogInfo.ErrMess.注意＿同一の街区に異なる街区番号が入力されています, strPolKeyItem);
                    }
                }
            }

            /*************************************************
             * 筆属性情報にない筆・長狭物図形情報の地番
             *************************************************/
            if (objProcInfo.m_objExecInfoDic.ContainsKey("pol"))
            {
                // Reverse check: each pol key that no atr record registered is reported on its pol
                // record.
                foreach (KeyValuePair<string, object[]> objPolShozaiChiban in objProcInfo.m_objPolShozaiChibanDic)
                {
                    if (!objProcInfo.m_objAtrShozaiChibanDic.ContainsKey(objPolShozaiChiban.Key))
                    {
                        object[] objInfo = objPolShozaiChiban.Value;
                        // The casts assume each pol dictionary value is [record number as int, key
                        // item as string].
                        LogInfo.LogWriteInsert(LogInfo.InspNo.筆属性＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, "pol", (int)objInfo[0], "地番", LogInfo.ErrMess.同一地番の情報が筆属性情報に記録されていません, (string)objInfo[1]);
                    }
                }
            }

            // The exec entry is written back after its count is set. If EXECINFO is a value type,
            // objExecInfo is a copy, and without the write-back the count would be lost.
            objExecInfo.m_iDataCnt = iDataCnt;
            objProcInfo.m_objExecInfoDic[Extension] = objExecInfo;

            // The file is closed only here, after the loop and the cross checks have finished.
            FileInput.Close();

            return iRet;
        }

        /*************************************************
         * 筆属性情報チェック処理（１レコード）
         * 引数：
         *     objProcInfo：チェック初期設定
         *     objFileInput：ファイルクラス
         *     items：格納データ
         *     bGaiku：街区境界調査データ（街区番号あり）
         *     objZokuseiInfo：属性データ（正しい項目のみ設定）
         *     strKeyItem：キー項目
         * 戻値：所在地番（大字コード、小字コード、地番）のエラー件数
         *************************************************/
        private static int CheckZokuseiRecord(PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items, bool bGaiku, ref ZOKUSEIINFO objZokuseiInfo, ref string strKeyItem)
        {
            // Counts errors only in key columns 0, 1 and 4. Errors in other columns are logged but
            // not counted, so the record still takes part in the key-based checks.
            int iErrCnt = 0;
            int iColIndex = 0;
            // iNum receives each TryParse result in turn and is overwritten by every numeric
            // column.
            int iNum = 0;

            // 項目数チェック（地図番号は地図番号数の後に可変個）
            int iMaxItem = bGaiku ? MaxItemGaiku : MaxItem;
            // iLen is the last index, so iLen < iMaxItem - 1 means the same as fewer than iMaxItem
            // columns. For example, a general record of 10 columns gives iLen 9, which is below
            // 10, so the record is rejected.
            int iLen = items.GetLength(0) - 1;
            if (iLen < iMaxItem - 1)
            {
                //項目不正は以降のチェックを行わない
                LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません);
                // Returns 1 so the caller skips all key-based checks. objZokuseiInfo and
                // strKeyItem are left untouched.
                return 1;
            }

            //キー項目
            strKeyItem = string.Format("[所在地番 \"{0} {1} {2}\"]", items[0], items[1], items[4]);

            /*************************************************
             * 大字コード
             *************************************************/
            iColIndex = 0;
            // Each key column logs either an empty error or a type error and counts once. Only a
            // passing value is copied, so a field left unset in objZokuseiInfo means the column
            // failed.
            if (items[iColIndex].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "大字コード", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                iErrCnt++;
            }
            else if (!CheckComFunc.IsNumber(items[iColIndex]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "大字コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                iErrCnt++;
            }
            else
            {
                objZokuseiInfo.m_strLvilCode = items[iColIndex];
            }

            /*************************************************
             * 小字コード
             *************************************************/
            iColIndex = 1;
            if (items[iColIndex].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "小字コード", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                iErrCnt++;
            }
            else if (!CheckComFunc.IsNumber(items[iColIndex]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "小字コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                iErrCnt++;
            }
            else
            {
                objZokuseiInfo.m_strSvilCode = items[iColIndex];
            }

            /*************************************************
             * 大字名称・小字名称
             *************************************************/
            iColIndex = 2;
            // The two name columns may be empty. A non-empty value must pass IsZenkaku, and a
            // failure is logged but not counted and nothing is stored.
            if ((!items[iColIndex].Equals("")) && (!CheckComFunc.IsZenkaku(items[iColIndex])))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "大字名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
            }

            iColIndex = 3;
            if ((!items[iColIndex].Equals("")) && (!CheckComFunc.IsZenkaku(items[iColIndex])))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "小字名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
            }

            /*************************************************
             * 地番
             *************************************************/
            iColIndex = 4;
            // The chiban must be present and pass IsZenkaku. Both failures count toward the key
            // error total.
            if (items[iColIndex].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                iErrCnt++;
            }
            else if (!CheckComFunc.IsZenkaku(items[iColIndex]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                iErrCnt++;
            }
            else
            {
                // 地番書式チェック
                int iRet = CheckComFunc.CheckChiban(CheckComFunc.ToHankaku(items[iColIndex]));
                // CheckChiban works on the ToHankaku form. A result of 1 or 2 is only a 注意
                // warning, and the value is still accepted.
                if (iRet == 1)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.地番書式チェック, LogInfo.ErrorKind.注意, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.注意＿地番にアルファベットが使用されています, strKeyItem);
                }
                else if (iRet == 2)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.地番書式チェック, LogInfo.ErrorKind.注意, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.注意＿設定基準以外の地番が仮地番として使用されています, strKeyItem);
                }
                // The original, unconverted text is stored, so the key compares the file's own
                // text exactly.
                objZokuseiInfo.m_strChiban = items[iColIndex];
            }

            /*************************************************
             * 筆状態
             *************************************************/
            iColIndex = 5;
            // The state value goes through three tiers: empty, not an integer, and not in the
            // list. The list test compares strings, so "01" parses to 1 but fails the list and
            // gets a range error.
            if (items[iColIndex].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆状態", LogInfo.ErrMess.データが格納されていません, strKeyItem);
            }
            else if (!int.TryParse(items[iColIndex], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆状態", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
            }
            else if (!(bGaiku ? FudeJyoutaiGaikuList : FudeJyoutaiList).Contains(items[iColIndex]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆状態", LogInfo.ErrMess.記録されている値が指定範囲外です, strKeyItem);
            }
            else
            {
                // Stored only when valid. The 地目 and owner checks below read m_iFudeJyoutai, so
                // this column must be processed before them.
                objZokuseiInfo.m_iFudeJyoutai = iNum;
            }

            /*************************************************
             * 地目（0～24、81～92、筆状態による範囲）
             *************************************************/
            iColIndex = 6;
            // Checks are chained, so each record logs at most one 地目 error. For example, 50 fails
            // the general range, while 85 with state 1 passes the range and then fails the state-1
            // rule.
            if (items[iColIndex].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地目", LogInfo.ErrMess.データが格納されていません, strKeyItem);
            }
            else if (!int.TryParse(items[iColIndex], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地目", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
            }
            else if (!(((iNum >= 0) && (iNum <= 24)) || ((iNum >= 81) && (iNum <= 92))))
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地目", LogInfo.ErrMess.地目は0＿24＿81＿92です, strKeyItem);
            }
            else if ((objZokuseiInfo.m_iFudeJyoutai == 1) && (iNum > 24))
            {
                // The rules that depend on the state apply only when the state was stored above.
                // State 3 requires 0, states 1 and 4 allow only 0 to 24, and state 6 requires 81
                // or more.
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地目", LogInfo.ErrMess.筆状態が1＿筆＿の場合＿地目は0＿24です, strKeyItem);
            }
            else if ((objZokuseiInfo.m_iFudeJyoutai == 4) && (iNum > 24))
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地目", LogInfo.ErrMess.筆状態が4＿表示登記＿の場合＿地目は0＿24です, strKeyItem);
            }
            else if ((objZokuseiInfo.m_iFudeJyoutai == 3) && (iNum != 0))
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地目", LogInfo.ErrMess.筆状態が3＿筆界未定地＿の場合＿地目は0です, strKeyItem);
            }
            else if ((objZokuseiInfo.m_iFudeJyoutai == 6) && (iNum < 81))
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地目", LogInfo.ErrMess.筆状態が6＿長狭物＿の場合＿地目は81＿92です, strKeyItem);
            }

            /*************************************************
             * 所有者コード・所有者氏名
             * 筆状態が6（長狭物）、3（筆界未定地）、街区の10（街区境界未定）以外は必須
             *************************************************/
            bool bShoyuushaHissu = !((objZokuseiInfo.m_iFudeJyoutai == 6) || (objZokuseiInfo.m_iFudeJyoutai == 3) || (objZokuseiInfo.m_iFudeJyoutai == 10));

            // bShoyuushaHissu makes an owner code and name required unless the state is 6, 3 or
            // 10. A general record can never hold 10, because that value fails the general state
            // list.
            iColIndex = 7;
            if (items[iColIndex].Equals(""))
            {
                if (bShoyuushaHissu)
                {
                    // The message that names state 10 is chosen only in gaiku mode. A non-empty
                    // code is type-checked whatever the state.
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者コード",
                        bGaiku ? LogInfo.ErrMess.筆状態が6＿長狭物＿および3＿筆界未定地＿および10＿街区境界未定＿以外の場合＿所有者コードが必要です : LogInfo.ErrMess.筆状態が6＿長狭物＿および3＿筆界未定地＿以外の場合＿所有者コードが必要です, strKeyItem);
                }
            }
            else if (!CheckComFunc.IsNumber(items[iColIndex]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
            }

            // The owner name follows the same rule as the code: it is required depending on the
            // state, and when present it must pass IsZenkaku.
            iColIndex = 8;
            if (items[iColIndex].Equals(""))
            {
                if (bShoyuushaHissu)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者氏名",
                        bGaiku ? LogInfo.ErrMess.筆状態が6＿長狭物＿および3＿筆界未定地＿および10＿街区境界未定＿以外の場合＿所有者氏名が必要です : LogInfo.ErrMess.筆状態が6＿長狭物＿および3＿筆界未定地＿以外の場合＿所有者氏名が必要です, strKeyItem);
                }
            }
            else if (!CheckComFunc.IsZenkaku(items[iColIndex]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者氏名", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
            }

            /*************************************************
             * 共有者情報の有無
             *************************************************/
            iColIndex = 9;
            // Accepts only the strings "0" or "1". The caller reads the stored m_iKyouyuuUmu to
            // decide whether the key goes into m_objAtrCosShozaiChibanDic.
            if (items[iColIndex].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "共有者情報の有無", LogInfo.ErrMess.データが格納されていません, strKeyItem);
            }
            else if (!int.TryParse(items[iColIndex], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "共有者情報の有無", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
            }
            else if (!KyouyuuUmuList.Contains(items[iColIndex]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "共有者情報の有無", LogInfo.ErrMess.記録されている値が指定範囲外です, strKeyItem);
            }
            else
            {
                objZokuseiInfo.m_iKyouyuuUmu = iNum;
            }

            /*************************************************
             * 街区番号（街区のみ）
             *************************************************/
            iColIndex = 10;
            // The block-number column exists only in gaiku mode. A passing value is later used by
            // the caller for objGaikuBangouDic and the block checks.
            if (bGaiku)
            {
                if (!CheckComFunc.IsZenkaku(items[iColIndex]))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "街区番号", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                }
                else
                {
                    objZokuseiInfo.m_strGaikuBangou = items[iColIndex];
                }
                // Advancing the index here places the map-number count at column 10 in general
                // mode and column 11 in gaiku mode.
                iColIndex++;
            }

            /*************************************************
             * 地図番号数
             *************************************************/
            int iMapCntIndex = iColIndex;
            // iMapCntIndex fixes the count column, and every column after it is read as a map
            // number.
            if (items[iColIndex].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地図番号数", LogInfo.ErrMess.データが格納されていません, strKeyItem);
            }
            else if (!int.TryParse(items[iColIndex], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地図番号数", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
            }
            else
            {
                // The count is stored even when it is 0. A count of 0 logs its own error, and the
                // mismatch check below can fire as well.
                objZokuseiInfo.m_iMapNo = iNum;
                if (iNum == 0)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.筆属性地図番号チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地図番号数", LogInfo.ErrMess.地図番号が記録されていません, strKeyItem);
                }
                // 地図番号数の後の項目が地図番号
                if (iNum != items.GetLength(0) - iMapCntIndex - 1)
                {
                    // The count must equal the number of columns after it. For example, a general
                    // record of 13 columns has 13 - 10 - 1 = 2 map numbers, so a declared "3" is
                    // logged as a mismatch.
                    LogInfo.LogWrite(LogInfo.InspNo.筆属性地図番号チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地図番号数", LogInfo.ErrMess.地図番号数と記録されている地図番号の数が一致しません, strKeyItem);
                }
            }

            /*************************************************
             * 地図番号
             *************************************************/
            for (iColIndex = iMapCntIndex + 1; iColIndex < items.GetLength(0); iColIndex++)
            {
                // Every column after the count is checked, whatever count was declared. A map
                // number is looked up in m_objMapInfoDic only when a "map" entry exists in the
                // exec info.
                if (!CheckComFunc.IsZenkaku(items[iColIndex]))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地図番号", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                }
                else if (objProcInfo.m_objExecInfoDic.ContainsKey("map") && !objProcInfo.m_objMapInfoDic.ContainsKey(items[iColIndex]))
                {
                    // 地図番号情報に記録されていない地図番号
                    LogInfo.LogWrite(LogInfo.InspNo.筆属性＿地図番号情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地図番号", LogInfo.ErrMess.地図番号が地図番号情報に記録されていません, strKeyItem);
                }
            }

            // Only key-column errors are returned. The caller treats any non-zero value as "no
            // usable key".
            return iErrCnt;
        }

        // 各リスト
        private static List<string> FudeJyoutaiList = new List<string>() { "1",                         //  筆
                                                                           "2",                         //  現地確認不能地
                                                                           "3",                         //  筆界未定地
                                                                           "4",                         //  表示登記
                                                                           "5",                         //  滅失
                                                                           "6",                         //  長狭物
                                                                           "7"};                        //  不存在

        /// <summary>
        /// The same state list as FudeJyoutaiList plus "10". Membership is tested by string, so
        /// values must match these exact texts.
        /// </summary>
        private static List<string> FudeJyoutaiGaikuList = new List<string>() { "1",                    //  筆
                                                                                "2",                    //  現地確認不能地
                                                                                "3",                    //  筆界未定地
                                                                                "4",                    //  表示登記
                                                                                "5",                    //  滅失
                                                                                "6",                    //  長狭物
                                                                                "7",                    //  不存在
                                                                                "10"};                  //  街区境界未定

        /// <summary>
        /// The co-owner flag must be exactly "0" or "1" as text.
        /// </summary>
        private static List<string> KyouyuuUmuList = new List<string>() { "0",                          //  無
                                                                          "1"};                         //  有
    }
}
