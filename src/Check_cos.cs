/*
 * Validates the "cos" file, where each 7-column parent record is followed by its 4-column owner
 * records, and the two kinds are told apart by column count alone. Check_cos_Exec keeps running
 * state for the current group (declared owner count, owners seen, share sum as a fraction) and
 * passes it to CheckShoyuushaSuu whenever a new parent record arrives or the file ends. CheckFude
 * matches parent keys against m_objAtrShozaiChibanDic and m_objAtrCosShozaiChibanDic, so the
 * checks that fill those, such as Check_atr, must run first. After reading, keys flagged for
 * co-owner data but never seen as a parent are reported on their source file.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace FormatChecker
{
    /// <summary>
    /// 共有者情報チェック
    /// 筆レコード（7項目）と、それに続く所有者レコード（4項目）を項目数で見分ける
    /// </summary>
    public class Check_cos
    {
        /// <summary>
        /// Used both as the exec-info key and as the file label on every log entry.
        /// </summary>
        private static string Extension = "cos";                               //  拡張子

        /// <summary>
        /// Any record whose column count is neither 7 nor 4 is a format error and belongs to no
        /// group.
        /// </summary>
        private const int MaxItem = 7;                                          //  筆レコードの項目数
        private const int MaxItem2 = 4;                                         //  所有者レコードの項目数
        /// <summary>
        /// Reassigned on each call of Check_cos_Exec and read only within it.
        /// </summary>
        private static string m_strFilePath;                                    //  ファイル名

        /**************************************************
         * インスタンス作成
         *************************************************/
        public Check_cos()
        {

        }

        /*************************************************
         * メイン実行関数
         * 引数：
         *     objProcInfo：チェック初期設定
         * 戻値： 0=正常終了、-1=エラー
         *************************************************/
        public static int Check_cos_Exec(ref PROCINFO objProcInfo)
        {
            int iRet;
            int iReadRet;
            EXECINFO objExecInfo;
            string strBuf;
            CF2InfoFileInput FileInput = new CF2InfoFileInput();

            // Ends as -1 only after a read error. A missing entry, a missing file or an open
            // failure returns 0.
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
            CheckComFunc.ProgressFormUpdate("共有者情報チェック中", 1, lineCount, CheckDefine.m_objBgw);

            iRet = FileInput.Open(m_strFilePath);
            if(iRet < 0)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルオープン異常);
                // After an open failure nothing is read and m_iDataCnt is left unchanged.
                return 0;
            }

            FileInput.Initialize();
            iRet = 0;
            strBuf = "";
            int dataCnt = 0;                // 筆レコード件数
            // 0 means no parent record has been seen yet. CheckShoyuushaSuu returns at once for
            // it, so owner rows before the first parent are validated but never compared.
            int iFudeRecNo = 0;             // 筆レコードの行番号（0：まだ無い）
            // -1 marks an unusable declared count and suppresses the count comparison for the
            // group.
            int iShoyuushaSuu = -1;         // 所有者レコード数（-1：不正）
            int iShoyuushaCnt = 0;          // 記録されている所有者レコードの数
            long lBunshi = 0;               // 持分の合計（分子）
            // 0/1 is a sum of zero. It is reset to this at every parent record.
            long lBunbo = 1;                // 持分の合計（分母）
            // Becomes false after any bad share, which leaves the group's share sum unchecked.
            bool bMochibun = true;          // 持分がすべて正しく記録されているか
            // Key item of the current parent, attached to owner-row and format errors. It is ""
            // until the first parent is read.
            string strMess = "";            // 筆のメッセージ
            // Collects only parent keys that passed validation. It is checked against the co-owner
            // flags after reading.
            HashSet<string> objFudeChibanList = new HashSet<string>();      // 筆レコードの所在地番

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

                // The previous group is closed before any state is reset. Calling
                // CheckShoyuushaSuu after the assignments below would check the new parent
                // instead.
                if(items.GetLength(0) == MaxItem)
                {
                    /***************************************************
                     * 筆レコード：前の筆の所有者数と持分を確かめて次へ
                     ***************************************************/
                    CheckShoyuushaSuu(iFudeRecNo, iShoyuushaSuu, iShoyuushaCnt, bMochibun, lBunshi, lBunbo, strMess);
                    // Saves the parent's record number so that the group's summary errors are
                    // logged on the parent line rather than on the last owner row.
                    iFudeRecNo = FileInput.RecordNum;
                    iShoyuushaSuu = CheckFude(ref objProcInfo, FileInput, items, objFudeChibanList, out strMess);
                    iShoyuushaCnt = 0;
                    lBunshi = 0;
                    lBunbo = 1;
                    bMochibun = true;
                    dataCnt++;
                }
                else if(items.GetLength(0) == MaxItem2)
                {
                    /***************************************************
                     * 所有者レコード：持分を分数のまま足す
                     ***************************************************/
                    int iBunshi;
                    int iBunbo;
                    // Valid shares are added to the sum, and an invalid one marks the group
                    // instead.
                    if(CheckShoyuusha(FileInput, items, strMess, out iBunshi, out iBunbo))
                    {
                        AddMochibun(ref lBunshi, ref lBunbo, iBunshi, iBunbo);
                    }
                    else
                    {
                        bMochibun = false;
                    }
                    // Counted whether or not its shares are valid, so the count check does not
                    // depend on share validity.
                    iShoyuushaCnt++;
                }
                else
                {
                    // Logged with the current parent's key item and not counted anywhere.
                    LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, FileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません, strMess);
                }

                // Progress is updated after every record, with no interval.
                CheckComFunc.ProgressFormUpdate("共有者情報チェック中", FileInput.RecordNum, lineCount, CheckDefine.m_objBgw);
            }
            // 最後の筆の所有者数と持分
            CheckShoyuushaSuu(iFudeRecNo, iShoyuushaSuu, iShoyuushaCnt, bMochibun, lBunshi, lBunbo, strMess);

            // 共有者情報の有無が1の地番で、筆レコードが無いもの（登録元の筆属性情報・筆界未定構成筆属性情報の行に出力）
            // ファイルを読み終えた場合だけ行う
            if(iRet == 0)
            {
                // Runs only when reading did not fail. Each key flagged for co-owner data that
                // never appeared as a valid parent is reported.
                foreach(string strKey in objProcInfo.m_objAtrCosShozaiChibanDic.Keys)
                {
                    if(objFudeChibanList.Contains(strKey) == false)
                    {
                        // The stored extension names the file that registered the key. It selects
                        // the inspection number and is used as the log's file label.
                        string strExt = objProcInfo.m_objAtrShozaiChibanDic[strKey];
                        object[] objInfo = objProcInfo.m_objAtrCosShozaiChibanDic[strKey];
                        // The casts rely on the [record number, key item] layout stored by
                        // Check_atr.
                        LogInfo.LogWriteInsert(GetInspNo(strExt), LogInfo.ErrorKind.エラー, strExt, (int)objInfo[0], "共有者情報の有無", LogInfo.ErrMess.共有者情報が見つかりません, (string)objInfo[1]);
                    }
                }
            }

            // Only parent records are counted, not owner rows.
            objExecInfo.m_iDataCnt = dataCnt;
            objProcInfo.m_objExecInfoDic[Extension] = objExecInfo;

            FileInput.Close();

            return iRet;
        }

        /*************************************************
         * 筆レコードチェック処理
         * 戻値：所有者レコード数（不正な場合は -1）
         *************************************************/
        private static int CheckFude(ref PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items, HashSet<string> objFudeChibanList, out string strMess)
        {
            // Counts errors in the key fields, columns 0 to 4, through CheckShozai and the chiban
            // test. Only 0 allows the key lookups.
            int iErrCnt = 0;                // 所在地番（キー項目）のエラー件数
            int iKyouyuushaSuu = -1;
            int iShoyuushaSuu = -1;
            // Uses the same key-item format as Check_atr, so log entries for both files show the
            // same location text.
            strMess = string.Format("[所在地番 \"{0} {1} {2}\"]", items[0], items[1], items[4]);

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

            // 共有者数
            if(items[5].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "共有者数", LogInfo.ErrMess.データが格納されていません, strMess);
            }
            else if(!int.TryParse(items[5], out iKyouyuushaSuu))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "共有者数", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                // TryParse sets 0 on failure, so the value is reset to -1 to keep a bad field from
                // looking like a count of 0.
                iKyouyuushaSuu = -1;
            }

            // 所有者レコード数
            if(items[6].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者レコード数", LogInfo.ErrMess.データが格納されていません, strMess);
            }
            else if(!int.TryParse(items[6], out iShoyuushaSuu))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者レコード数", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                // The same reset as for the co-owner count. The returned -1 then disables the
                // group's count comparison.
                iShoyuushaSuu = -1;
            }

            // 共有者数と所有者レコード数（どちらも正しく記録されている場合）
            if(iKyouyuushaSuu >= 0 && iShoyuushaSuu >= 0 && iKyouyuushaSuu != iShoyuushaSuu)
            {
                // Compared only when both values parsed to non-negative numbers. A value such as
                // "-2" parses but skips this check.
                LogInfo.LogWrite(LogInfo.InspNo.共有者数チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "共有者数", LogInfo.ErrMess.共有者数と共有者レコード数が異なります, strMess);
            }

            // 所在地番（大字コード|小字コード|地番）は、キー項目が正しい場合だけ照合する
            if(iErrCnt == 0)
            {
                // Built from the raw columns in the same lvil|svil|chiban form as Check_atr's key,
                // so lookups match only identical text.
                string strKey = items[0] + "|" + items[1] + "|" + items[4];
                // Added before the lookups, so a parent that fails them still counts as present in
                // the check after reading.
                objFudeChibanList.Add(strKey);

                if(objProcInfo.m_objAtrShozaiChibanDic.ContainsKey(strKey) == false)
                {
                    // 筆属性情報にも筆界未定構成筆属性情報にも無い地番
                    LogInfo.LogWrite(LogInfo.InspNo.筆属性＿共有者情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.共有者情報の地番が＿筆属性情報または筆界未定構成筆属性情報に記録されていません, strMess);
                }
                else if(objProcInfo.m_objAtrCosShozaiChibanDic.ContainsKey(strKey) == false)
                {
                    // 登録元で共有者情報の有無が0（無）の地番
                    LogInfo.LogWrite(GetInspNo(objProcInfo.m_objAtrShozaiChibanDic[strKey]), LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.共有者情報が存在するのに＿共有者情報の有無＿が0＿無＿で記録されています, strMess);
                }
            }

            // Returns the parsed count unchanged, including a negative one. CheckShoyuushaSuu
            // ignores any negative count.
            return iShoyuushaSuu;
        }

        /*************************************************
         * 所有者レコードチェック処理
         * 戻値：持分の分子・分母がともに正しく記録されている場合 true
         *************************************************/
        private static bool CheckShoyuusha(CF2InfoFileInput objFileInput, string[] items, string strMess, out int iBunshi, out int iBunbo)
        {
            // 所有者コード
            if(items[0].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者コード", LogInfo.ErrMess.データが格納されていません, strMess);
            }
            else if(CheckComFunc.IsNumber(items[0]) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }

            // 所有者氏名
            if(items[1].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者氏名", LogInfo.ErrMess.データが格納されていません, strMess);
            }
            else if(CheckComFunc.IsZenkaku(items[1]) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "所有者氏名", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }

            // 持分の分子・持分の分母（1以上の整数）
            bool bBunshi = CheckMochibun(objFileInput, items[2], "持分の分子", strMess, out iBunshi);
            // Both shares are checked with no short-circuit, so errors in both fields are logged.
            bool bBunbo = CheckMochibun(objFileInput, items[3], "持分の分母", strMess, out iBunbo);
            // A numerator larger than the denominator is logged, but the share is still returned
            // as valid. For example, 3/2 is added, which makes the group total wrong as well.
            if(bBunshi && bBunbo && iBunshi > iBunbo)
            {
                LogInfo.LogWrite(LogInfo.InspNo.持分チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "持分の分子", LogInfo.ErrMess.持分の分子が大きすぎます, strMess);
            }

            return bBunshi && bBunbo;
        }

        /*************************************************
         * 持分の分子・分母（1以上の整数）
         * 戻値：正しく記録されている場合 true
         *************************************************/
        private static bool CheckMochibun(CF2InfoFileInput objFileInput, string strValue, string strItemName, string strMess, out int iValue)
        {
            // Every failing branch falls through to set iValue to 0, which satisfies the out
            // parameter.
            if(strValue.Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, strItemName, LogInfo.ErrMess.データが格納されていません, strMess);
            }
            else if(!int.TryParse(strValue, out iValue))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, strItemName, LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else if(iValue < 1)
            {
                // Rejecting values below 1 also keeps every denominator non-zero for the division
                // and Gcd in AddMochibun.
                LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, strItemName, LogInfo.ErrMess.記録されている値が指定範囲外です, strMess);
            }
            else
            {
                return true;
            }
            iValue = 0;
            return false;
        }

        /*************************************************
         * 持分を分数のまま足す（合計は約分して持つ）
         *************************************************/
        private static void AddMochibun(ref long lBunshi, ref long lBunbo, int iBunshi, int iBunbo)
        {
            // 分母は最小公倍数にそろえる
            long lBunboNew = lBunbo / Gcd(lBunbo, iBunbo) * iBunbo;
            lBunshi = lBunshi * (lBunboNew / lBunbo) + iBunshi * (lBunboNew / iBunbo);
            lBunbo = lBunboNew;

            // The numerator is at least 1 after any addition, so the Gcd is positive and the sum
            // stays in lowest terms.
            long lGcd = Gcd(lBunshi, lBunbo);
            lBunshi /= lGcd;
            lBunbo /= lGcd;
        }

        /*************************************************
         * 最大公約数
         *************************************************/
        private static long Gcd(long lA, long lB)
        {
            // Euclid's algorithm. For example, Gcd(6,4) goes to (4,2) and then (2,0), giving 2.
            while(lB != 0)
            {
                long lWrk = lA % lB;
                lA = lB;
                lB = lWrk;
            }
            return lA;
        }

        /*************************************************
         * 所有者レコード数と所有者レコードの数、持分の合計の照合（筆レコードの行に出力）
         *************************************************/
        private static void CheckShoyuushaSuu(int iFudeRecNo, int iShoyuushaSuu, int iShoyuushaCnt, bool bMochibun, long lBunshi, long lBunbo, string strMess)
        {
            // Nothing is checked before the first parent record.
            if(iFudeRecNo == 0)
            {
                return;
            }

            // Skipped when the declared count was unusable, which is any negative value.
            if(iShoyuushaSuu >= 0 && iShoyuushaSuu != iShoyuushaCnt)
            {
                LogInfo.LogWrite(LogInfo.InspNo.共有者数チェック, LogInfo.ErrorKind.エラー, Extension, iFudeRecNo, "所有者レコード数", LogInfo.ErrMess.所有者レコード数と記録されている所有者の数が一致しません, strMess);
            }

            // 持分の合計はちょうど 1（すべての持分が正しく記録されている場合）
            if(bMochibun && (lBunshi != 1 || lBunbo != 1))
            {
                LogInfo.LogWrite(LogInfo.InspNo.持分チェック, LogInfo.ErrorKind.エラー, Extension, iFudeRecNo, "持分", LogInfo.ErrMess.持分の合計が正しくありません, strMess);
            }
        }

        /*************************************************
         * 登録元の拡張子に応じたチェック番号（atr：筆属性、und：筆未構成）
         *************************************************/
        private static LogInfo.InspNo GetInspNo(string strExt)
        {
            // Only "und" selects its own inspection number; any other source, such as "atr", gets
            // the atr one.
            if(strExt == "und")
            {
                return LogInfo.InspNo.筆未構成＿共有者情報チェック;
            }
            return LogInfo.InspNo.筆属性＿共有者情報チェック;
        }
    }
}
