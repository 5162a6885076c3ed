/*
 * Validates a comma-separated file in which each undetermined-boundary record (six fields) is
 * followed by its component parcel records (ten fields), and only the field count tells them
 * apart. Check_und_Exec sends six-field lines to CheckFudeMitei and ten-field lines to
 * CheckKouseiFude. It tracks the current header's row, declared count and following-line count so
 * CheckMiteiSuu can compare them when the next header arrives and once more at end of file.
 * Location keys are matched against PROCINFO dictionaries filled by the parcel attribute check,
 * and only entries already present when this runs can match.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace FormatChecker
{
    /// <summary>
    /// 筆界未定構成筆属性情報チェック
    /// 筆界未定地レコード（6項目）と、それに続く構成筆レコード（10項目）を項目数で見分ける
    /// </summary>
    public class Check_und
    {
        /// <summary>
        /// Key for this file in m_objExecInfoDic, the log file kind, and the value stored in
        /// m_objAtrShozaiChibanDic for parcels first registered by this check.
        /// </summary>
        private static string Extension = "und";                               //  拡張子

        /// <summary>
        /// The two counts must differ, because the main loop dispatches on the exact field count. A
        /// line with any other count is logged and counted as neither kind.
        /// </summary>
        private const int MaxItem = 6;                                          //  筆界未定地レコードの項目数
        private const int MaxItem2 = 10;                                        //  構成筆レコードの項目数
        private static string m_strFilePath;                                    //  ファイル名

        // 筆状態（1:筆 2 3:長狭物 4:除外地 5:他行政区）
        private static List<string> FudeJyoutaiList = new List<string>() { "1", "2", "3", "4", "5" };

        // 所有者コード・所有者氏名が無くてもよい筆状態（3:長狭物 4:除外地 5:他行政区）
        private static List<string> ShoyuushaFuyouList = new List<string>() { "3", "4", "5" };

        // 共有者情報の有無（0:無 1:有）
        private static List<string> KyouyuuUmuList = new List<string>() { "0", "1" };

        /**************************************************
         * インスタンス作成
         *************************************************/
        public Check_und()
        {

        }

        /*************************************************
         * メイン実行関数
         * 引数：
         *     objProcInfo：チェック初期設定
         * 戻値： 0=正常終了、-1=エラー
         *************************************************/
        public static int Check_und_Exec(ref PROCINFO objProcInfo)
        {
            // Returns -1 only after a read failure. A missing entry, a missing file and an open
            // failure all return 0.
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
            m_strFilePath = Path.Combine(objProcInfo.m_strBasePath, objExecInfo.m_strFileName);

            if(File.Exists(m_strFilePath) == false)                            // 当該ファイルが存在しなければ何もしない
            {
                return 0;
            }

            /********************************************
             * 積込ファイル名チェック
             ********************************************/
            iRet = CheckComFunc.IsFileNameCheck(m_strFilePath);
            // The duplicate-name comparison runs only when the format check passes, so at most one
            // naming error is logged.
            if(iRet == 1)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります);
            }
            else if(CheckComFunc.IsFileNameSameCheck(Extension, objProcInfo) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります);
            }

            // 行数をカウント
            int lineCount = FileInput.GetLineNo(m_strFilePath);

            // プログレスバーを表示する。
            CheckComFunc.ProgressFormUpdate("筆界未定構成筆属性情報チェック中", 1, lineCount, CheckDefine.m_objBgw);

            iRet = FileInput.Open(m_strFilePath);
            if(iRet < 0)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルオープン異常);
                return 0;
            }

            // Initialize comes before the first Read. RecordNum is then both the position logged
            // for each line and the row remembered for each header.
            FileInput.Initialize();
            iRet = 0;
            strBuf = "";
            int dataCnt = 0;                // 筆界未定地レコード件数
            // 0 means no header has been seen yet. Component lines before the first header still
            // raise iKouseiCnt, but they are never compared, because CheckMiteiSuu skips a row of
            // 0.
            int iMiteiRecNo = 0;            // 筆界未定地レコードの行番号（0：まだ無い）
            int iMiteiSuu = -1;             // 筆界未定地番数（-1：不正）
            int iKouseiCnt = 0;             // 記録されている構成筆レコードの数
            // Message of the current header. It is reused for lines with a wrong field count and
            // for the count comparison, both of which are logged under that header.
            string strMess = "";            // 筆界未定地のメッセージ
            // Both sets last only for this run, so duplicate detection covers a single file.
            // objKariChibanList is also used after the loop to find attribute entries that have no
            // header here.
            HashSet<string> objKariChibanList = new HashSet<string>();      // 筆界未定地の所在地番（仮地番）
            HashSet<string> objKouseiChibanList = new HashSet<string>();    // 構成筆の所在地番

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
                string[] items = strBuf.Split(',');

                if(items.GetLength(0) == MaxItem)
                {
                    /***************************************************
                     * 筆界未定地レコード：前の筆界未定地の地番数を確かめて次へ
                     ***************************************************/
                    CheckMiteiSuu(iMiteiRecNo, iMiteiSuu, iKouseiCnt, strMess);
                    iMiteiRecNo = FileInput.RecordNum;
                    iMiteiSuu = CheckFudeMitei(ref objProcInfo, FileInput, items, objKariChibanList, out strMess);
                    // dataCnt counts headers only, so the stored data count leaves out component
                    // lines.
                    iKouseiCnt = 0;
                    dataCnt++;
                }
                else if(items.GetLength(0) == MaxItem2)
                {
                    /***************************************************
                     * 構成筆レコード
                     ***************************************************/
                    CheckKouseiFude(ref objProcInfo, FileInput, items, objKouseiChibanList);
                    // Counted even when its fields have errors, because the declared number is
                    // compared with the lines actually present.
                    iKouseiCnt++;
                }
                else
                {
                    LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, FileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません, strMess);
                }

                // Progress is updated after every line here, with no interval.
                CheckComFunc.ProgressFormUpdate("筆界未定構成筆属性情報チェック中", FileInput.RecordNum, lineCount, CheckDefine.m_objBgw);
            }
            // 最後の筆界未定地の地番数
            CheckMiteiSuu(iMiteiRecNo, iMiteiSuu, iKouseiCnt, strMess);

            // 筆状態が3（筆界未定地）の筆属性で、同一仮地番の筆界未定地レコードが無いもの（筆属性情報の行に出力）
            // ファイルを読み終えた場合だけ行う
            if(iRet == 0)
            {
                // iRet is -1 only after a read error; a cancelled run leaves it at 0 and still
                // reaches this loop. Each key in m_objAtrKariShozaiChibanDic that no header used
                // is logged with LogWriteInsert on the attribute file's row.
                foreach(string strKey in objProcInfo.m_objAtrKariShozaiChibanDic.Keys)
                {
                    if(objKariChibanList.Contains(strKey) == false)
                    {
                        object[] objInfo = objProcInfo.m_objAtrKariShozaiChibanDic[strKey];
                        // The casts require each entry to hold the record number as an int at
                        // index 0 and the message string at index 1.
                        LogInfo.LogWriteInsert(LogInfo.InspNo.筆属性＿筆未構成情報チェック, LogInfo.ErrorKind.エラー, "atr", (int)objInfo[0], "地番", LogInfo.ErrMess.同一仮地番の筆界未定構成筆属性情報が見つかりません, (string)objInfo[1]);
                    }
                }
            }

            // Writing the EXECINFO back keeps the header count in the dictionary even if EXECINFO
            // is a value type.
            objExecInfo.m_iDataCnt = dataCnt;
            objProcInfo.m_objExecInfoDic[Extension] = objExecInfo;

            FileInput.Close();

            return iRet;
        }

        /*************************************************
         * 筆界未定地レコードチェック処理
         * 戻値：筆界未定地番数（不正な場合は -1）
         *************************************************/
        private static int CheckFudeMitei(ref PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items, HashSet<string> objKariChibanList, out string strMess)
        {
            // Only location errors from CheckShozai and 仮地番 errors are counted, so a bad count
            // field does not stop the key checks at the end.
            int iErrCnt = 0;                // 所在地番（キー項目）のエラー件数
            int iMiteiSuu = -1;
            // Built from raw fields 0, 1 and 4 before validation. The caller keeps it as the
            // header message for the lines that follow.
            strMess = string.Format("[所在地番 \"{0} {1} {2}\"]", items[0], items[1], items[4]);

            // 大字コード・小字コード・大字名称・小字名称
            iErrCnt += CheckComFunc.CheckShozai(Extension, objFileInput, items, strMess);

            // 仮地番
            if(items[4].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "仮地番", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(CheckComFunc.IsZenkaku(items[4]) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "仮地番", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                iErrCnt++;
            }

            // 筆界未定地番数
            if(items[5].Equals(""))
            {
                // An empty count leaves iMiteiSuu at its initial -1, so CheckMiteiSuu skips this
                // header.
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界未定地番数", LogInfo.ErrMess.データが格納されていません, strMess);
            }
            else if(!int.TryParse(items[5], out iMiteiSuu))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界未定地番数", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                // A failed TryParse sets 0, so -1 is restored to mark the count as unusable
                // instead of claiming zero components.
                iMiteiSuu = -1;
            }

            // 所在地番（大字コード|小字コード|仮地番）は、キー項目が正しい場合だけ照合する
            if(iErrCnt == 0)
            {
                // Example: 大字コード 001, 小字コード 00 and 仮地番 １２ give the key 001|00|１２, the same layout
                // as the attribute dictionaries use.
                string strKey = items[0] + "|" + items[1] + "|" + items[4];
                // The first header with a key is kept. Later ones are logged as duplicates but
                // still handled as headers for the count comparison.
                if(objKariChibanList.Contains(strKey))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.筆未構成地番重複チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "仮地番", LogInfo.ErrMess.筆界未定仮地番が重複しています, strMess);
                }
                else
                {
                    objKariChibanList.Add(strKey);
                }

                // 筆属性情報が検査対象にある場合だけ、筆状態が3（筆界未定地）の筆属性と照合する
                if(objProcInfo.m_objExecInfoDic.ContainsKey("atr") && objProcInfo.m_objAtrKariShozaiChibanDic.ContainsKey(strKey) == false)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.筆属性＿筆未構成情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "仮地番", LogInfo.ErrMess.同一仮地番の情報が筆属性情報に記録されていません, strMess);
                }
            }

            return iMiteiSuu;
        }

        /*************************************************
         * 構成筆レコードチェック処理
         *************************************************/
        private static void CheckKouseiFude(ref PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items, HashSet<string> objKouseiChibanList)
        {
            // As in CheckFudeMitei, only location and 地番 errors block the key steps at the end.
            // Errors in the other fields are logged without affecting them.
            int iErrCnt = 0;                // 所在地番（キー項目）のエラー件数
            int iNum;
            string strMess = string.Format("[所在地番 \"{0} {1} {2}\"]", items[0], items[1], items[4]);

            // 大字コード・小字コード・大字名称・小字名称
            iErrCnt += CheckComFunc.CheckShozai(Extension, objFileInput, items, strMess);

            // 地番
            if(items[4].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(CheckComFunc.IsZenkaku(items[4]) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                iErrCnt++;
            }

            // 筆状態
            if(items[5].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆状態", LogInfo.ErrMess.データが格納されていません, strMess);
            }
            else if(!int.TryParse(items[5], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆状態", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else if(!FudeJyoutaiList.Contains(items[5]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆状態", LogInfo.ErrMess.記録されている値が指定範囲外です, strMess);
            }

            // 地目（0～24、81～92。筆状態 1 は 0～24、3 は 81～92）
            if(items[6].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地目", LogInfo.ErrMess.データが格納されていません, strMess);
            }
            else if(!int.TryParse(items[6], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地目", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else if(!((iNum >= 0 && iNum <= 24) || (iNum >= 81 && iNum <= 92)))
            {
                // The general range is checked first, then the rule for the specific state.
                // Example: 筆状態 "1" with 地目 85 passes the general range and is logged by the
                // state-1 rule, and 筆状態 "3" with 5 is logged by the state-3 rule. Other states
                // accept either range.
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地目", LogInfo.ErrMess.筆未＿地目は0＿24＿81＿92です, strMess);
            }
            else if(items[5].Equals("1") && iNum > 24)
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地目", LogInfo.ErrMess.筆未＿筆状態が1＿筆＿の場合＿地目は0＿24です, strMess);
            }
            else if(items[5].Equals("3") && iNum < 81)
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地目", LogInfo.ErrMess.筆状態が3＿長狭物＿の場合＿地目は81＿92です, strMess);
            }

            // 所有者コード（筆状態 3、4、5 以外は必須）
            if(items[7].Equals(""))
            {
                // The exemption compares the raw text of field 5, so when 筆状態 is empty or invalid,
                // a missing code is always an error.
                if(!ShoyuushaFuyouList.Contains(items[5]))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者コード", LogInfo.ErrMess.筆状態が3＿長狭物＿4＿除外地＿および5＿他行政区以外の場合＿所有者コードが必要です, strMess);
                }
            }
            else if(CheckComFunc.IsNumber(items[7]) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }

            // 所有者氏名（筆状態 3、4、5 以外は必須）
            if(items[8].Equals(""))
            {
                if(!ShoyuushaFuyouList.Contains(items[5]))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者氏名", LogInfo.ErrMess.筆状態が3＿長狭物＿4＿除外地および5＿他行政区＿以外の場合＿所有者氏名が必要です, strMess);
                }
            }
            else if(CheckComFunc.IsZenkaku(items[8]) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者氏名", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }

            // 共有者情報の有無
            if(items[9].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "共有者情報の有無", LogInfo.ErrMess.データが格納されていません, strMess);
            }
            else if(!int.TryParse(items[9], out iNum))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "共有者情報の有無", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else if(!KyouyuuUmuList.Contains(items[9]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "共有者情報の有無", LogInfo.ErrMess.記録されている値が指定範囲外です, strMess);
            }

            // 所在地番（大字コード|小字コード|地番）は、キー項目が正しい場合だけ照合する
            if(iErrCnt == 0)
            {
                string strKey = items[0] + "|" + items[1] + "|" + items[4];
                // Duplicates are detected within this file only. The first record with a key is
                // kept, and later ones are logged.
                if(objKouseiChibanList.Contains(strKey))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.筆未構成地番重複チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.筆界未定地番が重複しています, strMess);
                }
                else
                {
                    objKouseiChibanList.Add(strKey);
                }

                // 筆属性情報が検査対象にある場合、筆属性に同じ地番があればエラー
                if(objProcInfo.m_objExecInfoDic.ContainsKey("atr") && objProcInfo.m_objAtrShozaiChibanDic.ContainsKey(strKey) && objProcInfo.m_objAtrShozaiChibanDic[strKey] == "atr")
                {
                    LogInfo.LogWrite(LogInfo.InspNo.筆属性＿筆未構成情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.同一地番の情報が筆属性情報に記録されています, strMess);
                }

                // 共有者情報チェック用：まだ無い地番を "und" として登録し、共有者情報の有無が1なら共有の地番にも登録する
                // （既にある地番は、その登録元の行で共有者情報と照合する）
                if(objProcInfo.m_objAtrShozaiChibanDic.ContainsKey(strKey) == false)
                {
                    // Only the first registration of a key reaches here, so
                    // m_objAtrCosShozaiChibanDic gets at most one entry per new key. That entry
                    // uses the same record-number and message layout read after the main loop.
                    objProcInfo.m_objAtrShozaiChibanDic.Add(strKey, Extension);
                    if(items[9].Equals("1"))
                    {
                        object[] objInfo = new object[2];
                        objInfo[0] = objFileInput.RecordNum;
                        objInfo[1] = strMess;
                        objProcInfo.m_objAtrCosShozaiChibanDic.Add(strKey, objInfo);
                    }
                }
            }
        }

        /*************************************************
         * 筆界未定地番数と構成筆レコード数の照合（筆界未定地レコードの行に出力）
         *************************************************/
        private static void CheckMiteiSuu(int iMiteiRecNo, int iMiteiSuu, int iKouseiCnt, string strMess)
        {
            // Skipped when there is no header yet (row 0) or when the count was empty, unparsable
            // or negative. Otherwise any mismatch is logged on the header's row with the header's
            // message, not on the current line.
            if(iMiteiRecNo > 0 && iMiteiSuu >= 0 && iMiteiSuu != iKouseiCnt)
            {
                LogInfo.LogWrite(LogInfo.InspNo.筆未構成地番数チェック, LogInfo.ErrorKind.エラー, Extension, iMiteiRecNo, "筆界未定地番数", LogInfo.ErrMess.筆界未定地番数と記録されている筆界未定地番の数が一致しません, strMess);
            }
        }
    }
}
