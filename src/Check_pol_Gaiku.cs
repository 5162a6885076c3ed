/*
 * Checks the "pol" block-outline file named in the processing info. Each 6-field header line is
 * validated, and the 2-field point lines under it are collected, checked against the point
 * dictionary and tested as a polygon. Consecutive polygons are then chained into closed block
 * outlines by matching the last point name of one polygon with the first point name of the next.
 * The outer loop reads a header and calls CheckFudeRecord, then an inner loop calls
 * CheckFudekaiRecord per point until a 6-field line appears. That line is kept in a one-line
 * look-ahead buffer for the next pass. Results go into shared PROCINFO collections, and point
 * lookups use m_objFudeTenDic only when "pnt" is also being executed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FormatChecker
{
    /// <summary>
    /// All work goes through static members; the only instance member is the empty constructor, so
    /// the static fields are shared by every call.
    /// </summary>
    public class Check_pol_Gaiku
    {
        /// <summary>
        /// A line that splits into exactly this many comma fields is treated as a header by the
        /// read loop; any other count is handled as a point record.
        /// </summary>
        const Int32 MaxItem = 6;       // ポリゴン情報レコードの項目数
        /// <summary>
        /// A point line with fewer fields than this is rejected before any field is read; a line
        /// with more is logged and its first two fields are still checked.
        /// </summary>
        const Int32 MaxItem2 = 2;       // 筆界点レコードの項目数
        /// <summary>
        /// Used both as the key into m_objExecInfoDic and as the file label passed to every log
        /// entry.
        /// </summary>
        private static string Extension = "pol";                    // 拡張子
        /// <summary>
        /// Reassigned on each Exec call from the base path and the registered file name.
        /// </summary>
        private static string m_strFilePath;                        // ファイルパス

        /// <summary>
        /// Segment types are matched as strings after int.TryParse succeeds, so for example "07"
        /// parses but fails Contains and is reported as out of range.
        /// </summary>
        private static List<string> SenbunShubetuList = new List<string>() { "0", "1", "2", "3", "4", "5", "6", "7" };
        //=============================================================================
        //　機能　　  ：　コンストラクタ
        //=============================================================================
        public Check_pol_Gaiku()
        {
        }

        //=============================================================================
        //　機能　　  ：　街区図形情報チェックを行う
        //　入力　　  ：　objProcInfo                PROCINFO処理情報
        //　入力/出力　：　
        //　出力　　  ：
        //　戻り値　　：　int ＯＫ:0 エラー:0以外
        //　備考　　  ：　
        //=============================================================================
        public static int Check_pol_Gaiku_Exec(ref PROCINFO objProcInfo)
        {
            // Stays 0 when "pol" is not part of this run or the file is absent, so a missing file
            // is not an error here.
            int iRetCode = 0;                           // 戻り値
            if (!objProcInfo.m_objExecInfoDic.ContainsKey(Extension))
            {
                return iRetCode;
            }
            var objExecInfo = objProcInfo.m_objExecInfoDic[Extension];
            // Only the file name comes from the exec entry; the directory is always m_strBasePath.
            m_strFilePath = System.IO.Path.Combine(objProcInfo.m_strBasePath, objExecInfo.m_strFileName);
            // ファイルの存在チェック
            if (!System.IO.File.Exists(m_strFilePath))
            {
                // 何もしないで終了する
                return 0;
            }

            // ファイルが命名規則に則っているかチェックする
            iRetCode = CheckComFunc.IsFileNameCheck(m_strFilePath);
            // Naming problems are only logged; checking goes on with the file either way.
            if (iRetCode == 1)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります);
            }
            else if (!CheckComFunc.IsFileNameSameCheck(Extension, objProcInfo))
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります);
            }

            // ファイルを開く
            var objFileInput = new CF2InfoFileInput();
            // The line count is taken before Open and serves both as the progress maximum and as
            // the base of the update interval.
            var MaxLine = objFileInput.GetLineNo(m_strFilePath);
            CheckComFunc.ProgressFormUpdate("筆・長狭物図形情報チェック中", 1, MaxLine, CheckDefine.m_objBgw);
            int iRet = objFileInput.Open(m_strFilePath);
            // A failed open is the only early return after the file exists, and it returns -1
            // without reading any record.
            if (iRet < 0)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルオープン異常);
                return -1;                   // 重大なエラー
            }
            objFileInput.Initialize();
            // Reset needed because iRetCode still holds the naming-check result; from here on it
            // reflects only read failures.
            iRetCode = 0;
            string strLine = "";                    // １行入力バッファ
            // When the point loop meets the next header it stores it in oldline and sets this to
            // 1, so the outer loop reuses that line instead of reading past it.
            int isstatus = 0;                       // 0=次の行を読む、 1=先読みした行を使う
            int nEndPoint = 0;                      // 最終筆界点のレコード番号
            // Record number of the header that started the outline currently being traced;
            // chaining errors are logged against it.
            int nGaikuStartRecord = 0;                        // 街区図形の開始レコード番号
            string oldline = "";                    // 先読みした次のヘッダ行
            string strStartTen = "";                // 街区図形の始点名称
            string strEndTen = "";                  // 街区図形の終点名称
            // Maps each location key to the outline index (nWriteCnt) where it first appeared, so
            // a key repeated inside the same outline passes but one seen in a different outline is
            // logged.
            var objChibanGaikuNoDic = new Dictionary<string, int>(); // 地番、街区図形番号
            // Collects the start record and the location keys of the outline currently being
            // traced until it closes or breaks.
            GAIKUCHIBANKOUSEIINFO tiInfo = new GAIKUCHIBANKOUSEIINFO();
            // Set by any chaining error; it suppresses the final block-count comparison.
            bool isKouseiError = false;             // ポリゴン構成エラー

            int nDataCnt = 0;
            int nKeyLine = 0;
            // For example, 250 lines give 2, so progress updates every second record; files under
            // 100 lines give 0, which updates on every record.
            int nCheckCnt = MaxLine / 100;               // 進捗更新間隔
            int nCheckNo = 0;
            int nWriteCnt = 0;
            while (true)
            {
                // Cancellation is checked only between headers, so a cancel takes effect after the
                // current polygon's points are read.
                if (CheckDefine.m_bExecCancelFlag)
                {
                    // 処理中断
                    break;
                }
                if (isstatus == 0)
                {
                    // A negative result sets -1 and stops everything; 0 is end of file.
                    iRet = objFileInput.Read(out strLine);
                    if (iRet < 0)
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
                    strLine = oldline;
                    isstatus = 0;
                }
                // Whatever line arrives here is treated as a header, even when a point line opens
                // the file.
                var items = strLine.Split(',');                                      // カンマで分割
                FUDEINFO fInfo = new FUDEINFO();
                string strKeyItem = "";
                // rc is the count of counted errors; with fewer than 6 fields it is 1 and fInfo is
                // left untouched.
                var rc = CheckFudeRecord(ref CheckDefine.m_objProcInfo, objFileInput, items, ref fInfo, ref strKeyItem);

                // 進捗バー更新
                if (nCheckCnt == 0 || (nCheckCnt > 0 && (nCheckNo % nCheckCnt == 0)))
                {
                    CheckComFunc.ProgressFormUpdate("筆・長狭物図形情報チェック中", objFileInput.RecordNum, MaxLine, CheckDefine.m_objBgw);
                }
                string strKey = "";
                // When rc is nonzero strKey stays empty, and that empty key is what the later list
                // steps receive.
                if (rc == 0)
                {
                    // For example, codes "12" and "3" with chiban "5" give the key "12|3|5".
                    strKey = fInfo.m_strLvilCode + "|" + fInfo.m_strSvilCode + "|" + fInfo.m_strChiban; // 地域、地番
                    // Only the first occurrence is kept, with its record number and label.
                    if (!objProcInfo.m_objPolShozaiChibanDic.ContainsKey(strKey))
                    {
                        object[] objArray = new object[2] { objFileInput.RecordNum, strKeyItem };
                        objProcInfo.m_objPolShozaiChibanDic.Add(strKey, objArray);
                    }

                    if (objChibanGaikuNoDic.ContainsKey(strKey)) // 地番重複チェック
                    {
                        // Keys already seen within the outline still being traced share the
                        // current nWriteCnt, so only a repeat after an outline has closed is
                        // reported.
                        if (objChibanGaikuNoDic[strKey] != nWriteCnt)
                        {
                            LogInfo.LogWrite(LogInfo.InspNo.筆長狭物図形地番重複チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.街区図形の地番が重複しています, strKeyItem);
                        }
                    }
                    else
                    {
                        objChibanGaikuNoDic.Add(strKey, nWriteCnt);
                    }
                }
                // Header record number, used below to report polygon errors and to compute point
                // record numbers.
                nKeyLine = objFileInput.RecordNum;
                /* 一行目の項目数・項目内容のチェックが終わったらデータレコード２行目以降を読み出す */
                List<string> objTenName = new List<string>();                         // 筆界点名称リスト
                List<int> objSenbun = new List<int>();                               // 線分種別リスト
                List<POINT> objTen = new List<POINT>();                              // 位置リスト
                bool isError = false;
                bool isTenJyoutai = false;
                // Reads point lines until end of file, a read error, or a line with exactly 6
                // fields.
                while (true)
                {
                    iRet = objFileInput.Read(out strLine);
                    // iRet stays 0 after this break, which the chaining step later uses to tell
                    // that this was the last polygon in the file.
                    if (iRet == 0)
                    {
                        CheckComFunc.ProgressFormUpdate("筆・長狭物図形情報チェック中", objFileInput.RecordNum, MaxLine, CheckDefine.m_objBgw);
                        break;
                    }
                    else if (iRet < 0)
                    {
                        // A read error here ends the point loop without a log entry.
                        break;
                    }

                    var tItems = strLine.Split(',');                                 // カンマで分割
                    // Field count minus one equals MaxItem minus one only when the line has
                    // exactly 6 fields.
                    if ((tItems.GetLength(0) - 1) == (MaxItem - 1))                              // 項目数が "5" だったら次のレコードタイプを処理します
                    {
                        oldline = strLine;
                        isstatus = 1;
                        break;
                    }

                    // 筆界点処理
                    nCheckNo++;
                    string strTenName;
                    int iKouseisenType;
                    POINT objFudeTenData;
                    var ans = CheckFudekaiRecord(ref CheckDefine.m_objProcInfo, objFileInput, tItems, strKeyItem, out strTenName, out iKouseisenType, out objFudeTenData);

                    // 進捗バー更新
                    if (nCheckCnt == 0 || (nCheckCnt > 0 && (nCheckNo % nCheckCnt == 0)))
                    {
                        CheckComFunc.ProgressFormUpdate("筆・長狭物図形情報チェック中", objFileInput.RecordNum, MaxLine, CheckDefine.m_objBgw);
                    }
                    // Only points with an accepted name enter the lists, so objTenName can be
                    // shorter than the number of point lines read.
                    if (strTenName != "")
                    {
                        objTenName.Add(strTenName);
                        objSenbun.Add(iKouseisenType);
                        objTen.Add(objFudeTenData);
                        nEndPoint = objFileInput.RecordNum;
                    }
                    if (ans != 0)
                    {
                        isError = true;
                    }
                    // Marks polygons containing a point whose state is 0; such keys are added to
                    // m_objGaikuTenJyoutai0List after the polygon checks.
                    if (objProcInfo.m_objFudeTenDic.ContainsKey(strTenName) && (objProcInfo.m_objFudeTenDic[strTenName].m_iTenJyoutai == 0))     // 点の状態が 0（表示点（新規））の筆界点がある
                    {
                        isTenJyoutai = true;
                    }
                } //while(true) 筆界点処理
                // Polygon checks run only when every point record passed, which also guarantees
                // each name is in m_objFudeTenDic when "pnt" is executed.
                if (isError == false)
                {
                    if (fInfo.m_iFudeTenNo < 1)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, nKeyLine, "筆界点数", LogInfo.ErrMess.街区境界線の場合＿1以上の筆界点が必要です, strKeyItem);
                        // Skipping here with continue also skips the chain bookkeeping below and
                        // the nDataCnt increment, so this record is neither counted nor added to an
                        // outline.
                        continue;
                    }
                    // For example, a header declaring 4 points with only 3 accepted names is
                    // reported here and the record is skipped.
                    if (fInfo.m_iFudeTenNo != objTenName.Count)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, nKeyLine, "筆界点数", LogInfo.ErrMess.筆界点数と記録されている筆界点の数が一致しません, strKeyItem);
                        continue;
                    }
                    // The last point's segment type closes the figure and must be 0; a mismatch is
                    // logged but checking continues.
                    if (objSenbun[objTenName.Count - 1] != 0)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, nEndPoint, "線分種別", LogInfo.ErrMess.筆図形の終点の線分種別が0最終点＿となっていません, strKeyItem);
                    }
                    // A return of 1 is the only result reported; the geometry check receives the
                    // coordinates taken from the point dictionary.
                    int iGeoRet = CheckComFunc.GeometricCheckOfFudeArea(false, objTen, objSenbun);
                    if (iGeoRet == 1)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.筆界点＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, nKeyLine, "筆界点名称", LogInfo.ErrMess.図形の構成が正しくありません, strKeyItem);
                    }
                    // Each segment runs from point iout to iout+1 and takes the segment type
                    // stored on its start point.
                    if (objTenName.Count > 1)
                    {
                        bool is67 = false;
                        for (int iout = 0; iout < objTenName.Count - 1; iout++)
                        {
                            bool isOk = true;
                            int iSenbun = objSenbun[iout];
                            string sTenName1 = objTenName[iout];
                            string sTenName2 = objTenName[iout + 1];
                            // 筆界点情報（pnt）が実行対象なら、isError が偽の時は全ての名称が辞書にある。
                            // 実行対象でなければ名称を照合していないので、点の状態は 0（どの線分種別とも適合）とみなす
                            int iTenJyoutai1 = objProcInfo.m_objExecInfoDic.ContainsKey("pnt") ? objProcInfo.m_objFudeTenDic[sTenName1].m_iTenJyoutai : 0;
                            int iTenJyoutai2 = objProcInfo.m_objExecInfoDic.ContainsKey("pnt") ? objProcInfo.m_objFudeTenDic[sTenName2].m_iTenJyoutai : 0;
                            // First stage: a segment touching a state-3 point may not be type 1 or
                            // 7, and one touching a state-2 point but no state-3 point may not be
                            // type 1; for example, states 2 and 3 with type 7 fail.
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
                            // Second stage, for segments that passed: type 7 needs at least one
                            // end in state 0 or 2, and type 6 needs at least one end in state 0 or
                            // 3; for example, states 1 and 1 with type 6 fail.
                            if (isOk == true)   // 問題なし
                            {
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
                                // header is nKeyLine, so point iout sits at nKeyLine + iout + 1.
                                LogInfo.LogWrite(LogInfo.InspNo.筆界点＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, (nKeyLine + iout + 1), "線分種別", LogInfo.ErrMess.線分種別が筆界点情報と適合しません, strKeyItem);
                            }
                            // Set even when the segment failed, so any type 6 or 7 marks the whole
                            // polygon.
                            if ((iSenbun == 6) || (iSenbun == 7))
                            {
                                is67 = true;
                            }
                        } // for (iout = 0; iout < objTenName.Count - 1; iout++)
                        if (is67 == true)
                        {
                            // Collects, without duplicates, the keys of polygons that have any
                            // type 6 or 7 segment.
                            if (objProcInfo.m_objGaikuSenbun67List.Contains(strKey) == false)
                            {
                                objProcInfo.m_objGaikuSenbun67List.Add(strKey);
                            }
                        }
                    }
                    else if (objProcInfo.m_objExecInfoDic.ContainsKey("pnt"))    // 課題No.12-0027（点の状態は筆界点情報が実行対象の時だけ引く）
                    {
                        // Reached only when the declared and actual counts are both exactly 1, so
                        // index 0 exists.
                        string sTenName = objTenName[0];
                        // The point was looked up successfully in CheckFudekaiRecord, because
                        // isError is false.
                        int iTenJyoutai = objProcInfo.m_objFudeTenDic[sTenName].m_iTenJyoutai;
                        // A single state-2 or state-3 point counts like a polygon with a type 6 or
                        // 7 segment; a single state-0 point marks the key instead.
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
                if (objTenName.Count == 0)
                {
                    continue;
                }
                // An empty start name means no outline is open, so this polygon starts a new one.
                if (strStartTen == "")
                {
                    strStartTen = objTenName[0];   // チェックここから
                    nGaikuStartRecord = nKeyLine;
                    tiInfo.Init();
                    tiInfo.m_iStartRecNo = nKeyLine;
                    tiInfo.m_objChibanList.Add(strKey);
                }
                else
                {
                    tiInfo.m_objChibanList.Add(strKey);
                }
                if (strEndTen != "")
                {
                    // A break in the chain closes the previous outline as it stands, adds it to
                    // m_objGaikuKouseiChibanList, and starts a new outline from this polygon,
                    // moving this record's key into the new one.
                    if (strEndTen != objTenName[0])
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, nGaikuStartRecord, "筆界点名称", LogInfo.ErrMess.街区図形の始点と終点の名称が異なります, strKeyItem);
                        isKouseiError = true;                                     // ポリゴン構成関連で以下のチェックを飛ばすため
                        strStartTen = objTenName[0];   // チェックここから
                        strEndTen = objTenName[objTenName.Count - 1];
                        nGaikuStartRecord = nKeyLine;
                        tiInfo.m_objChibanList.RemoveAt(tiInfo.m_objChibanList.Count - 1);     // 上で加えたこのレコードの地番は新しい街区図形の方に入れる
                        objProcInfo.m_objGaikuKouseiChibanList.Add(tiInfo);
                        tiInfo.Init();
                        tiInfo.m_iStartRecNo = nKeyLine;
                        tiInfo.m_objChibanList.Add(strKey);
                    }
                    else
                    {
                        // Chain continues: this polygon's last point becomes the point the next
                        // polygon must start from.
                        strEndTen = objTenName[objTenName.Count - 1];
                    }
                }
                else
                {
                    strEndTen = objTenName[objTenName.Count - 1];
                }
                // For example, polygons A→B, B→C and C→A close after the third: nWriteCnt rises
                // and the outline is stored; a polygon whose first and last names match closes by
                // itself.
                if (strStartTen != "" && strEndTen != "" && strStartTen == strEndTen)
                {
                    strStartTen = "";                  // チェックここまで
                    strEndTen = "";
                    nWriteCnt++;
                    objProcInfo.m_objGaikuKouseiChibanList.Add(tiInfo);
                }
                else if (iRet == 0)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, nGaikuStartRecord, "筆界点名称", LogInfo.ErrMess.街区図形の始点と終点の名称が異なります, strKeyItem);
                    isKouseiError = true;                                         // ポリゴン構成関連で以下のチェックを飛ばすため
                }
                // nDataCnt counts every header that reaches the end of the loop body and is stored as the
                // data count of this file.
                nDataCnt++;
                nCheckNo++;
            } //while (true)
            // The data count is written back so other checks can read how many headers this file
            // produced.
            objExecInfo.m_iDataCnt = nDataCnt;
            objProcInfo.m_objExecInfoDic[Extension] = objExecInfo;
            // The number of closed outlines must match m_objGaikuBangouList; the comparison is
            // skipped after a chaining error because the count would then be off.
            if (isKouseiError == false)
            {
                if (nWriteCnt != objProcInfo.m_objGaikuBangouList.Count)
                {
                    LogInfo.LogWrite(LogInfo.InspNo.地区別_筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, 0, "街区図形", LogInfo.ErrMess.街区数が不一致です, "");
                }
            }
            // ファイルをクローズする
            objFileInput.Close();
            // Returns 0 unless a read error occurred in the outer loop.
            return iRetCode;
        }

        //=============================================================================
        //　機能　　  ：　筆図形情報チェック（１レコード）を行う
        //　入力　　  ：　objProcInfo                PROCINFO処理情報
        //　入力/出力　：　
        //　出力　　  ：
        //　戻り値　　：　int ＯＫ:0  エラー:エラー数
        //　備考　　  ：　
        //=============================================================================
        private static int CheckFudeRecord(ref PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items, ref FUDEINFO objFudeInfo, ref string strKeyItem)
        {
            // Comma count; more than 5 is logged and the first six fields are still checked, fewer
            // returns 1 early so the indexing below stays in range.
            int cnt = items.GetLength(0) - 1;
            if (cnt != (MaxItem - 1))
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません, strKeyItem);
                if (cnt < (MaxItem - 1))
                {
                    return 1;
                }
            }

            int ErrCount = 0;
            int index = 0;
            // The label is built from the raw code and chiban fields before validation, so it
            // appears on every later message for this record.
            strKeyItem = string.Format("[所在地番 \"{0} {1} {2}\"]", items[0], items[1], items[4]);

            //1:大字コード
            index = 0;
            // Each code must be non-empty, numeric and not full-width; only a passing value is
            // copied into objFudeInfo.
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
            // Names are optional; a non-empty name failing IsZenkaku is logged but not added to
            // ErrCount, so it never blocks the record.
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
            // The chiban must pass IsZenkaku; its half-width form then goes through CheckChiban,
            // whose results 1 and 2 are only notices and still store the chiban.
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
            // Must be non-empty, numeric and within Int32, so Convert.ToInt32 below cannot throw.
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
            // The count excludes the notices and name-field messages, so a record can log messages
            // and still return 0.
            return ErrCount;
        }

        /// <summary>
        /// 筆界点１レコード（筆界点名称と線分種別）をチェックする。戻り値は図形の構成チェックを止める誤りの数で、
        /// 線分種別の誤りも数える
        /// </summary>
        private static int CheckFudekaiRecord(ref PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items, string strKeyItem, out string strTenName, out int iSenbunShubetu, out POINT objPoint)
        {
            // Stays empty on any name problem, which tells the caller to leave the point out of
            // its lists.
            strTenName = "";
            // 線分種別に誤りがあれば 0 のまま返すが、誤りとして数えるので呼び出し側は図形の構成チェックをしない
            iSenbunShubetu = 0;
            objPoint = new POINT();
            int cnt = items.GetLength(0) - 1;
            // A single field (no comma) returns 1 at once with strTenName empty and type 0.
            if (cnt != (MaxItem2 - 1))
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません, strKeyItem);
                if (cnt < (MaxItem2 - 1))
                {
                    return 1;
                }
            }
            int ErrCount = 0;
            int index = 0;
            //1:筆界点名称
            index = 0;
            // An empty name is counted, while a name failing IsZenkaku is logged without being
            // counted, so that point is dropped without setting isError.
            if (items[index].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                ErrCount++;
            }
            else if (!CheckComFunc.IsZenkaku(items[index]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
            }
            else
            {
                // Names not already half-width are converted, and the converted value is what is
                // stored and looked up.
                if (!CheckComFunc.IsHankaku(items[index]))
                {
                    items[index] = CheckComFunc.ToNarrowChar(items[index]);
                }
                strTenName = items[index];
                // Without "pnt" in the run, no lookup happens and objPoint keeps its default
                // values.
                if (objProcInfo.m_objExecInfoDic.ContainsKey("pnt"))            // 筆界点情報の存在チェック
                {
                    if (!objProcInfo.m_objFudeTenDic.ContainsKey(strTenName))
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.筆界点＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称", LogInfo.ErrMess.筆界点が筆界点情報に記録されていません, strKeyItem);
                        ErrCount++;
                    }
                    else
                    {
                        // Copies the number and coordinates of the dictionary point for the
                        // caller's geometry check.
                        objPoint.m_iNo = objProcInfo.m_objFudeTenDic[strTenName].m_iNo;
                        objPoint.m_dX = objProcInfo.m_objFudeTenDic[strTenName].m_dX;
                        objPoint.m_dY = objProcInfo.m_objFudeTenDic[strTenName].m_dY;
                    }
                }
            }

            // 2:線分種別
            index = 1;
            int Senbun;
            // A type is accepted only if it is non-empty, parses as an integer and matches one of
            // the strings "0" to "7".
            if (items[index].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "線分種別", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                ErrCount++;
            }
            else if (!int.TryParse(items[index], out Senbun))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "線分種別", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                ErrCount++;
            }
            else if (!SenbunShubetuList.Contains(items[index]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "線分種別", LogInfo.ErrMess.記録されている値が指定範囲外です, strKeyItem);
                ErrCount++;
            }
            else
            {
                // Parse cannot fail here, since the value matched the list.
                iSenbunShubetu = int.Parse(items[index]);
            }
            // Every name or type error counted here makes the caller skip the polygon checks for
            // the whole record.
            return ErrCount;
        }
    }
}
