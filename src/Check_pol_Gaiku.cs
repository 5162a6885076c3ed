using System;
using System.Collections.Generic;
using System.Linq;

namespace FormatChecker
{
    public class Check_pol_Gaiku
    {
        const Int32 MaxItem = 6;       // 明細行最大項目数
        const Int32 MaxItem2 = 2;       // 明細行最大項目数
        private static string Extension = "pol";                    // 拡張子
        private static string m_strFilePath;                        // ファイルパス

        private static List<string> SenbunShubetuList = new List<string>() { "0", "1", "2", "3", "4", "5", "6", "7" };
        //=============================================================================
        //　機能　　  ：　コンストラクタ
        //=============================================================================
        public Check_pol_Gaiku()
        {
            return;
        }

        //=============================================================================
        //　機能　　  ：　街区図形情報チェックを行う
        //　入力　　  ：　objProcInfo                CPROCINFO処理情報
        //　入力/出力　：　
        //　出力　　  ：
        //　戻り値　　：　int ＯＫ:0 エラー:0以外
        //　備考　　  ：　
        //=============================================================================
        public static int Check_pol_Gaiku_Exec(ref PROCINFO objProcInfo)
        {
            int iRetCode = 0;                           // 戻り値
            if (!objProcInfo.m_objExecInfoDic.ContainsKey(Extension))
            {
                return iRetCode;
            }
            var objExecInfo = objProcInfo.m_objExecInfoDic[Extension];
            m_strFilePath = System.IO.Path.Combine(objProcInfo.m_strBasePath, objExecInfo.m_strFileName);
            // ファイルの存在チェック
            if (!System.IO.File.Exists(m_strFilePath))
            {
                // 何もしないで終了する
                return 0;
            }

            // ファイルが命名規則に則っているかチェックする
            iRetCode = CheckComFunc.IsFileNameCheck(m_strFilePath);
            if (iRetCode == (int)1)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります);
            }
            else if (!CheckComFunc.IsFileNameSameCheck(Extension, objProcInfo))
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります);
            }

            // ファイルを開く
            var objFileInput = new CF2InfoFileInput();
            var MaxLine = objFileInput.GetLineNo(m_strFilePath);
            CheckComFunc.ProgressFormUpdate("筆・長狭物図形情報チェック中", 1, MaxLine, CheckDefine.m_objBgw);
            int iRet = objFileInput.Open(m_strFilePath);
            if (iRet < (int)0)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルオープン異常);
                return -1;                   // 重大なエラー
            }
            objFileInput.Initialize();
            iRetCode = 0;
            string strLine = "";                    // １行入力バッファ
            int isstatus = 0;                       // 0=レコード処理以降、 1=線分
            int nStartRecord = 0;                      // 最終筆界点のレコード番号
            int nEndRecord = 0;                        // 街区図形の開始レコード番号
            string oldline = "";                    // 前線分
            string strStartTen = "";                // 街区図形の始点名称
            string strChiban = "";                  // 地番
            var nOKZohuKai = new Dictionary<string, int>(); // 地番、街区図形番号
            GAIKUCHIBANKOUSEIINFO tiInfo = new GAIKUCHIBANKOUSEIINFO();
            bool isKouseiError = false;             // ポリゴン構成エラー

            int k = 0;
            int nChum = 0;
            // Progress is updated every hundredth of the file; for files under 100 lines nCheckCnt
            // is 0 and the bar is updated on every record. Example: 2,500 lines give an update
            // every 25 records.
            int nCheckCnt = MaxLine / 100;               // 進捗更新間隔
            int m = 0;
            int nWriteCnt = 0;
            while (true)
            {
                // Cancel is checked once per block, so a cancel takes effect only between header
                // records.
                if (CheckDefine.m_bExecCancelFlag)
                {
                    // 処理中断
                    break;
                }
                // A block header read one line too far by the inner loop is held in oldline, so it
                // is reprocessed here instead of reading a new line; isstatus 1 means "use the
                // held line".
                if (isstatus == 0)
                {
                    iRet = objFileInput.Read(out strLine);
                    if (iRet < (int)0)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルリード異常);
                        iRetCode = -1;
                        break;
                    }
                    else if (iRet == 0) // EOF
                    {
                        break;
                    }
                }
                else
                {
                    // iRet is forced to 1 so the end-of-file test at the bottom of the loop does
                    // not fire for a held header line.
                    strLine = oldline;
                    iRet = 1;
                    isstatus = 0;
                }
                var items = strLine.Split(',');                                      // カンマで分割
                FUDEINFO fInfo = new FUDEINFO();
                string strFudeInfo = "";
                var rc = CheckFudeRecord(ref CheckDefine.m_objProcInfo, objFileInput, items, ref fInfo, ref strFudeInfo);

                // 進捗バー更新
                if (nCheckCnt == 0 || (nCheckCnt > 0 && (m % nCheckCnt == 0)))
                {
                    CheckComFunc.ProgressFormUpdate("筆・長狭物図形情報チェック中", objFileInput.RecordNum, MaxLine, CheckDefine.m_objBgw);
                }
                string strKey = "";
                if (rc == 0)
                {
                    strKey = fInfo.m_strLvilCode + "|" + fInfo.m_strSvilCode + "|" + fInfo.m_strChiban; // 地域、地番
                    // Only the first record for each region and parcel key is kept, with its
                    // record number and label text, for use by later checks.
                    if (!objProcInfo.m_objPolShozaiChibanDic.ContainsKey(strKey))
                    {
                        object[] objArray = new object[2] { objFileInput.RecordNum, strFudeInfo };
                        objProcInfo.m_objPolShozaiChibanDic.Add(strKey, objArray);
                    }

                    // The same parcel key may appear more than once within one chain, since one
                    // outline can take several records; it is a duplicate only when it shows up
                    // again in a different chain.
                    if (nOKZohuKai.ContainsKey(strKey)) // 地番重複チェック
                    {
                        if (nOKZohuKai[strKey] != nWriteCnt)
                        {
                            LogInfo.LogWrite(LogInfo.InspNo.筆長狭物図形地番重複チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.街区図形の地番が重複しています, strFudeInfo);
                        }
                    }
                    else
                    {
                        nOKZohuKai.Add(strKey, nWriteCnt);
                    }
                }
                nChum = objFileInput.RecordNum;
                var iOoazaCd = fInfo.m_strLvilCode + " " + fInfo.m_strSvilCode;     // 大字コード小字コード
                /* 一行目の項目数・項目内容のチェックが終わったらデータレコード２行目以降を読み出す */
                List<string> objChihan = new List<string>();                         // 地番リスト
                List<int> objSenbun = new List<int>();                               // 線分種別リスト
                List<POINT> objTen = new List<POINT>();                              // 位置リスト
                bool isError = false;
                bool isTenJyoutai = false;
                while (true)
                {
                    iRet = objFileInput.Read(out strLine);
                    if (iRet == 0)
                    {
                        CheckComFunc.ProgressFormUpdate("筆・長狭物図形情報チェック中", objFileInput.RecordNum, MaxLine, CheckDefine.m_objBgw);
                        break;
                    }
                    else if (iRet < 0)
                    {
                        break;
                    }

                    var tItems = strLine.Split(',');                                 // カンマで分割
                    // A line that splits into six fields (five commas) is taken as the next block
                    // header, which ends this block's point list; any other field count is treated
                    // as a boundary point record.
                    if ((tItems.GetLength(0) - 1) == 5)                              // 項目数が "5" だったら次のレコードタイプを処理します
                    {
                        oldline = strLine;
                        isstatus = 1;
                        break;
                    }

                    // 筆界点処理
                    m++;
                    string strTenName;
                    int iKouseisenType;
                    POINT objFudeTenData;
                    var ans = CheckFudekaiRecord(ref CheckDefine.m_objProcInfo, objFileInput, tItems, strFudeInfo, out strTenName, out iKouseisenType, out objFudeTenData);

                    // 進捗バー更新
                    if (nCheckCnt == 0 || (nCheckCnt > 0 && (m % nCheckCnt == 0)))
                    {
                        CheckComFunc.ProgressFormUpdate("筆・長狭物図形情報チェック中", objFileInput.RecordNum, MaxLine, CheckDefine.m_objBgw);
                    }
                    if (strTenName != "")
                    {
                        objChihan.Add(strTenName);
                        objSenbun.Add(iKouseisenType);
                        objTen.Add(objFudeTenData);
                        nStartRecord = objFileInput.RecordNum;
                    }
                    if (ans != 0)
                    {
                        isError = true;
                    }
                    if (objProcInfo.m_objFudeTenDic.ContainsKey(strTenName) && (objProcInfo.m_objFudeTenDic[strTenName].m_iTenJyoutai == 0))     // 点の状態が 0（表示点（新規））の筆界点がある
                    {
                        isTenJyoutai = true;
                    }
                } //while(true) 筆界点処理
                if (isError == false)
                {
                    if (fInfo.m_iFudeTenNo < (int)1)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, nChum, "筆界点数", LogInfo.ErrMess.街区境界線の場合＿1以上の筆界点が必要です, strFudeInfo);
                        // Skipping here with continue also skips the chain bookkeeping below and
                        // the k increment, so this record is neither counted nor added to an
                        // outline.
                        continue;
                    }
                    if (fInfo.m_iFudeTenNo != objChihan.Count)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, nChum, "筆界点数", LogInfo.ErrMess.筆界点数と記録されている筆界点の数が一致しません, strFudeInfo);
                        continue;
                    }
                    // The last point of every record must carry line type 0, which marks the final
                    // point.
                    if (objSenbun[objChihan.Count - 1] != (int)0)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, nStartRecord, "線分種別", LogInfo.ErrMess.筆図形の終点の線分種別が0最終点＿となっていません, strFudeInfo);
                    }
                    int iGeoRet = CheckComFunc.GeometricCheckOfFudeArea(false, objTen, objSenbun);
                    if (iGeoRet == (int)1)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.筆界点＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, nChum, "筆界点名称", LogInfo.ErrMess.図形の構成が正しくありません, strFudeInfo);
                    }
                    // Each line between consecutive points is checked against the status of both
                    // end points; status 2 and 3 are compared with line types 1, 6 and 7.
                    if (objChihan.Count > 1)
                    {
                        bool is67 = false;
                        for (int iout = 0; iout < objChihan.Count - 1; iout++)
                        {
                            bool isOk = true;
                            int iSenbun = objSenbun[iout];
                            string sChihan1 = objChihan[iout];
                            string sChihan2 = objChihan[iout + 1];
                            // 筆界点情報（pnt）が実行対象なら、isError が偽の時は全ての名称が辞書にある。
                            // 実行対象でなければ名称を照合していないので、点の状態は 0（どの線分種別とも適合）とみなす
                            int iTenJyoutai1 = objProcInfo.m_objExecInfoDic.ContainsKey("pnt") ? objProcInfo.m_objFudeTenDic[sChihan1].m_iTenJyoutai : 0;
                            int iTenJyoutai2 = objProcInfo.m_objExecInfoDic.ContainsKey("pnt") ? objProcInfo.m_objFudeTenDic[sChihan2].m_iTenJyoutai : 0;
                            // A line from a status 2 point may not be type 1 unless it leads to a
                            // status 3 point; toward a status 3 point, types 1 and 7 are both
                            // refused.
                            if (iTenJyoutai1 == 2)      // 街区境界杭
                            {
                                if (iTenJyoutai2 != 3)  // 街区境界線
                                {
                                    if (iSenbun == 1)   // 直線
                                    {
                                        isOk = false;
                                    }
                                }
                                else
                                {
                                    if (iTenJyoutai2 == 3)  // 街区境界線
                                    {
                                        if ((iSenbun == 1) || (iSenbun == 7))   // 直線、街区境界線
                                        {
                                            isOk = false;
                                        }
                                    }
                                }
                            }
                            else if (iTenJyoutai1 == 3) // 街区境界線
                            {
                                if ((iSenbun == 1) || (iSenbun == 7))   // 直線、街区境界線
                                {
                                    isOk = false;
                                }
                            }
                            else if (iTenJyoutai2 == 2) // 街区境界杭
                            {
                                if (iTenJyoutai1 != 3) // 街区境界線
                                {
                                    if (iSenbun == 1)   // 直線
                                    {
                                        isOk = false;
                                    }
                                }
                            }
                            else if (iTenJyoutai2 == 3) // 街区境界線
                            {
                                if ((iSenbun == 1) || (iSenbun == 7))   // 直線、街区境界線
                                {
                                    isOk = false;
                                }
                            }
                            if (isOk == true)   // 問題なし
                            {
                                // Line type 7 requires at least one end to have status 0 or 2;
                                // type 6 requires at least one end to have status 0 or 3.
                                if (iSenbun == 7)
                                {
                                    switch (iTenJyoutai1)
                                    {
                                        case 0: break;
                                        case 2: break;  // 街区境界杭
                                        default:
                                            switch (iTenJyoutai2)
                                            {
                                                case 0: break;
                                                case 2: break;  // 街区境界杭
                                                default:
                                                    isOk = false;
                                                    break;
                                            }
                                            break;
                                    }
                                }
                                else if (iSenbun == 6)
                                {
                                    if ((iTenJyoutai1 != 0) && (iTenJyoutai1 != 3) && (iTenJyoutai2 != 0) && (iTenJyoutai2 != 3))
                                    {
                                        isOk = false;
                                    }
                                }
                            }
                            if (isOk == false)
                            {
                                // The record number points at the line of the start point: the
                                // header is nChum, so point iout sits at nChum + iout + 1.
                                LogInfo.LogWrite(LogInfo.InspNo.筆界点＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, (nChum + iout + 1), "線分種別", LogInfo.ErrMess.線分種別が筆界点情報と適合しません, strFudeInfo);
                            }
                            // Any type 6 or 7 line puts the parcel key on the list used by other
                            // checks; the key is added at most once.
                            if ((iSenbun == 6) || (iSenbun == 7))
                            {
                                is67 = true;
                            }
                        } // for (iOut = 0; iOut < iItemCnt - 1; iOut++)
                        if (is67 == true)
                        {
                            if (objProcInfo.m_objGaikuSenbun67List.Contains(strKey) == false)
                            {
                                objProcInfo.m_objGaikuSenbun67List.Add(strKey);
                            }
                        }
                    }
                    else if (objProcInfo.m_objExecInfoDic.ContainsKey("pnt"))    // 課題No.12-0027（点の状態は筆界点情報が実行対象の時だけ引く）
                    {
                        string sChihan = objChihan[0];
                        int iTenJyoutai = objProcInfo.m_objFudeTenDic[sChihan].m_iTenJyoutai;
                        if ((iTenJyoutai == 2) || (iTenJyoutai == 3))
                        {
                            if (objProcInfo.m_objGaikuSenbun67List.Contains(strKey) == false)
                            {
                                objProcInfo.m_objGaikuSenbun67List.Add(strKey);
                            }
                        }
                        else if (iTenJyoutai == 0)  // 表示点（新規）
                        {
                            if (objProcInfo.m_objGaikuTenJyoutai0List.Contains(strKey) == false)
                            {
                                objProcInfo.m_objGaikuTenJyoutai0List.Add(strKey);
                            }
                        }
                    }
                }
                // 筆図形はなくても街区図形は存在することあり
                if (((isError == true) || (isTenJyoutai == true)) && (objProcInfo.m_objGaikuTenJyoutai0List.Contains(strKey) == false))
                {
                    objProcInfo.m_objGaikuTenJyoutai0List.Add(strKey);
                }
                // 筆界点名称が１つも取れなかったレコードは街区図形をつなげないので、数えずに次へ
                if (objChihan.Count == 0)
                {
                    continue;
                }
                if (strStartTen == "")
                {
                    strStartTen = objChihan[0];   // チェックここから
                    nEndRecord = nChum;
                    tiInfo.Init();
                    tiInfo.m_iStartRecNo = nChum;
                    tiInfo.m_objChibanList.Add(strKey);
                }
                else
                {
                    tiInfo.m_objChibanList.Add(strKey);
                }
                if (strChiban != "")
                {
                    // When a record does not start where the previous record ended, the open chain
                    // is logged, saved as it stands and a new chain is started from this record.
                    if (strChiban != objChihan[0])
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, nEndRecord, "筆界点名称", LogInfo.ErrMess.街区図形の始点と終点の名称が異なります, strFudeInfo);
                        isKouseiError = true;                                     // ポリゴン構成関連で以下のチェックを飛ばすため
                        strStartTen = objChihan[0];   // チェックここから
                        strChiban = objChihan[objChihan.Count - 1];
                        nEndRecord = nChum;
                        tiInfo.m_objChibanList.RemoveAt(tiInfo.m_objChibanList.Count - 1);     // 上で加えたこのレコードの地番は新しい街区図形の方に入れる
                        objProcInfo.m_objGaikuKouseiChibanList.Add(tiInfo);
                        tiInfo.Init();
                        tiInfo.m_iStartRecNo = nChum;
                        tiInfo.m_objChibanList.Add(strKey);
                    }
                    else
                    {
                        strChiban = objChihan[objChihan.Count - 1];
                    }
                }
                else
                {
                    strChiban = objChihan[objChihan.Count - 1];
                }
                // Closing a chain bumps nWriteCnt, so nWriteCnt counts closed block outlines; it
                // also serves as the chain number used by the duplicate-parcel check.
                if (strStartTen != "" && strChiban != "" && strStartTen == strChiban)
                {
                    strStartTen = "";                  // チェックここまで
                    strChiban = "";
                    nWriteCnt++;
                    objProcInfo.m_objGaikuKouseiChibanList.Add(tiInfo);
                }
                else if (iRet == 0)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, nEndRecord, "筆界点名称", LogInfo.ErrMess.街区図形の始点と終点の名称が異なります, strFudeInfo);
                    isKouseiError = true;                                         // ポリゴン構成関連で以下のチェックを飛ばすため
                }
                // k counts every header that reaches the end of the loop body and is stored as the
                // data count of this file.
                k++;
                m++;
            } //whie (true)
            // PROCINFO entries may be value types, so the changed entry is written back into the
            // dictionary.
            objExecInfo.m_iDataCnt = k;
            objProcInfo.m_objExecInfoDic[Extension] = objExecInfo;
            // The block count is compared only when no outline error occurred, because a broken
            // chain would make nWriteCnt wrong anyway.
            if (isKouseiError == false)
            {
                if (nWriteCnt != objProcInfo.m_objGaikuBangouList.Count)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.地区別_筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, 0, "街区図形", LogInfo.ErrMess.街区数が不一致です, "");
                }
            }
            // ファイルをクローズする
            objFileInput.Close();
            return iRetCode;
        }

        //=============================================================================
        //　機能　　  ：　筆図形情報チェック（１レコード）を行う
        //　入力　　  ：　objProcInfo                CPROCINFO処理情報
        //　入力/出力　：　
        //　出力　　  ：
        //　戻り値　　：　int ＯＫ:0  エラー:エラー数
        //　備考　　  ：　
        //=============================================================================
        private static int CheckFudeRecord(ref PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items, ref FUDEINFO objFudeInfo, ref string strKeyItem)
        {
            // A header must have exactly six fields; fewer fields stop the check at once, while
            // extra fields are logged and the first six are still checked.
            int cnt = items.GetLength(0) - 1;
            if (cnt != 5)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません, strKeyItem);
                if (cnt < 5)
                {
                    return 1;
                }
            }

            int ErrCount = 0;
            int index = 0;
            // The label text is built before the field checks, so it needs the item count check
            // above to guarantee fields 0 to 4 exist.
            strKeyItem = string.Format("[所在地番 \"{0} {1} {2}\"]", items[0], items[1], items[4]);

            //1:大字コード
            index = 0;
            if (items[index].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "大字コード", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                ErrCount++;
            }
            else if (!CheckComFunc.IsNumber(items[index]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "大字コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                ErrCount++;
            }
            else if (CheckComFunc.IsZenkaku(items[index]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "大字コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                ErrCount++;
            }
            else
            {
                objFudeInfo.m_strLvilCode = items[index];
            }

            //2:小字コード
            index = 1;
            if (items[index].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "小字コード", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                ErrCount++;
            }
            else if (!CheckComFunc.IsNumber(items[index]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "小字コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                ErrCount++;
            }
            else if (CheckComFunc.IsZenkaku(items[index]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "小字コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                ErrCount++;
            }
            else
            {
                objFudeInfo.m_strSvilCode = items[index];
            }

            //3:大字名称
            index = 2;
            // The name fields are optional; a wrong character type is logged but not counted, so
            // it does not block the parcel key.
            if (!items[index].Equals(""))
            {
                if (!CheckComFunc.IsZenkaku(items[index]))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "大字名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                }
            }

            //4:小字名称
            index = 3;
            if (!items[index].Equals(""))
            {
                if (!CheckComFunc.IsZenkaku(items[index]))
                {
                    LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "小字名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                }
            }
            //5:地番
            index = 4;
            if (items[index].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                ErrCount++;
            }
            else if (!CheckComFunc.IsZenkaku(items[index]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                ErrCount++;
            }
            else
            {
                // 地番書式チェック
                int iRtn = CheckComFunc.CheckChiban(CheckComFunc.ToHankaku(items[index]));
                if (iRtn != 0)
                {
                    if (iRtn == 1)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.地番書式チェック, LogInfo.ErrorKind.注意, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.注意＿地番にアルファベットが使用されています, strKeyItem);
                    }
                    else if (iRtn == 2)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.地番書式チェック, LogInfo.ErrorKind.注意, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.注意＿設定基準以外の地番が仮地番として使用されています, strKeyItem);
                    }
                }
                objFudeInfo.m_strChiban = items[index];
            }
            //6:筆界点数
            index = 5;
            if (items[index].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点数", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                ErrCount++;
            }
            else if (!CheckComFunc.IsNumber(items[index]) || !int.TryParse(items[index], out _))     // Int32 に収まらない数字も型の誤り
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点数", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                ErrCount++;
            }
            else
            {
                objFudeInfo.m_iFudeTenNo = Convert.ToInt32(items[index]);
            }
            return ErrCount;
        }

        /// <summary>
        /// 筆界点１レコード（筆界点名称と線分種別）をチェックする。戻り値は図形の構成チェックを止める誤りの数で、
        /// 線分種別の誤りも数える
        /// </summary>
        private static int CheckFudekaiRecord(ref PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items, string strKeyItem, out string strTenName, out int iSenbunShubetu, out POINT objPoint)
        {
            strTenName = "";
            // 線分種別に誤りがあれば 0 のまま返すが、誤りとして数えるので呼び出し側は図形の構成チェックをしない
            iSenbunShubetu = 0;
            objPoint = new POINT();
            int cnt = items.GetLength(0) - 1;
            // A point record needs exactly two fields; with only one field the record is rejected
            // before any field is read.
            if (cnt != 1)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません, strKeyItem);
                if (cnt < 1)
                {
                    return 1;
                }
            }
            int TenCount = 0;
            int index = 0;
            //1:筆界点名称
            index = 0;
            if (items[index].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                TenCount++;
            }
            else if (!CheckComFunc.IsZenkaku(items[index]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
            }
            else
            {
                // Names are stored in half-width form so that they match the keys of the boundary
                // point dictionary.
                if (!CheckComFunc.IsHankaku(items[index]))
                {
                    items[index] = CheckComFunc.ToNarrowChar(items[index]);
                }
                strTenName = items[index];
                // The existence check runs only when a point file (pnt) is part of this run;
                // without one, every well-formed name is accepted and the coordinates stay at
                // their defaults.
                if (objProcInfo.m_objExecInfoDic.ContainsKey("pnt"))            // 筆界点情報の存在チェック
                {
                    if (!objProcInfo.m_objFudeTenDic.ContainsKey(strTenName))
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.筆界点＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称", LogInfo.ErrMess.筆界点が筆界点情報に記録されていません, strKeyItem);
                        TenCount++;
                    }
                    else
                    {
                        objPoint.m_iNo = objProcInfo.m_objFudeTenDic[strTenName].m_iNo;
                        objPoint.m_dX = objProcInfo.m_objFudeTenDic[strTenName].m_dX;
                        objPoint.m_dY = objProcInfo.m_objFudeTenDic[strTenName].m_dY;
                    }
                }
            }

            // 2:線分種別
            index = 1;
            int Senbun;
            if (items[index].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "線分種別", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                TenCount++;
            }
            else if (!int.TryParse(items[index], out Senbun))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "線分種別", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                TenCount++;
            }
            else if (!SenbunShubetuList.Contains(items[index]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "線分種別", LogInfo.ErrMess.記録されている値が指定範囲外です, strKeyItem);
                TenCount++;
            }
            else
            {
                iSenbunShubetu = int.Parse(items[index]);
            }
            return TenCount;
        }
    }
}
