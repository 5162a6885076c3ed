/*
 * Validates a comma-separated polygon file, found through the "pol" entry of the exec info
 * dictionary. In this file, each header record of six items is followed by point records of two
 * items each: a point name and a segment type. Check_pol_Exec reads the file with one record of
 * lookahead. It passes each header to CheckFudeRecord and each point record to CheckFudekaiRecord,
 * then runs shape checks on the collected points. Problems are reported through LogInfo.LogWrite
 * rather than returned. The header check fills a FUDEINFO and a key string; the caller uses these
 * for the duplicate-parcel dictionary and for every later log line of that polygon. Point names
 * are resolved against the point dictionary only when a "pnt" entry is present, so that dictionary
 * must already be filled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Security.Policy;
using System.IO;
using System.Security.Permissions;
using Microsoft.VisualBasic;

namespace FormatChecker
{
    public class Check_pol
    {
        /// <summary>
        /// Key into m_objExecInfoDic, and the file-kind label passed to every log call.
        /// </summary>
        static string Extension = "pol";

        /// <summary>
        /// Allowed segment types, compared as strings, so "05" or "+3" parse as integers but still
        /// fail the range test in CheckFudekaiRecord.
        /// </summary>
        static List<string> SenbunShubetuList = new List<string>() { "0", "1", "2", "3", "4", "5", "6" };
        /// <summary>
        /// Set by Check_pol_Exec before the file is opened; being static, it keeps the path of the
        /// most recent run.
        /// </summary>
        static string m_strFilePath;
        /// <summary>
        /// Item count of a header record; the inner loop also uses it to recognise the start of the
        /// next polygon.
        /// </summary>
        private const int MaxItem = 6;
        /// <summary>
        /// Item count of a point record: point name and segment type.
        /// </summary>
        private const int MaxItem2 = 2;

        public Check_pol()
        {
        }

        /// <summary>
        /// Returns 0 when the pol entry or the file is absent, or when the run completes, and -1
        /// when the open or a header read fails. Format and shape problems are only logged. On
        /// completion it also stores the number of polygons that reached the full shape checks.
        /// </summary>
        public static int Check_pol_Exec(ref PROCINFO objProcInfo)
        {
            int iRet = 0;
            // A missing pol entry means there is nothing to check, and is not an error.
            if (!objProcInfo.m_objExecInfoDic.ContainsKey(Extension))
            {
                return iRet;
            }

            EXECINFO objExecInfo = objProcInfo.m_objExecInfoDic[Extension];

            //ファイルパス
            m_strFilePath = Path.Combine(objProcInfo.m_strBasePath, objExecInfo.m_strFileName);

            //ファイル存在チェック
            if (!File.Exists(m_strFilePath))
            {
                // A missing file also returns success, with no log entry.
                return 0;
            }

            //ファイル名チェック
            iRet = CheckComFunc.IsFileNameCheck(m_strFilePath);
            // Both name checks log the same message, and processing continues either way.
            if (iRet == 1)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります, "");
            }
            else if (!CheckComFunc.IsFileNameSameCheck(Extension, objProcInfo))
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります, "");
            }

            //ファイル内行数取得
            CF2InfoFileInput objInfoFileInput = new CF2InfoFileInput();
            // The line count is the progress total and also sizes the progress step below.
            int iLineNo = objInfoFileInput.GetLineNo(m_strFilePath);
            CheckComFunc.ProgressFormUpdate("筆・長狭物図形情報チェック中", 1, iLineNo, CheckDefine.m_objBgw);

            //ファイルオープン
            int iRtn = objInfoFileInput.Open(m_strFilePath);
            // An open failure returns before Initialize, so Close is never reached on this path.
            if (iRtn < 0)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルオープン異常, "");
                return -1;
            }
            objInfoFileInput.Initialize();

            //結果初期化
            iRet = 0;

            //ファイルを１行ずつ読み込む
            string strRecord = "";
            // Counts only polygons that pass the point-format checks and reach the final shape
            // branch; stored as m_iDataCnt.
            int iDataCnt = 0;
            int iKeyLine = 0;
            // When 1, strWrk holds a header already read by the inner loop, and the outer loop
            // must use it instead of reading; otherwise that polygon would be skipped.
            int iNeedRead = 0;
            int iEndPoint = 0;
            string strWrk = "";
            // Progress step: 2500 lines gives 25, so the bar updates every 25th counted record;
            // under 100 lines gives 0, which updates on every record.
            int iLineChkCnt = iLineNo / 100;
            int iLineChkNo = 0;
            while (true)
            {
                // Checked once per polygon; after a cancel the file is still closed and m_iDataCnt
                // holds the polygons done so far.
                if (CheckDefine.m_bExecCancelFlag)
                {
                    break;
                }

                if (iNeedRead == 0)
                {
                    iRtn = objInfoFileInput.Read(out strRecord);
                    if (iRtn < 0)
                    {
                        //ファイルリードエラー
                        LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルリード異常, "");
                        iRet = -1;
                        break;
                    }
                    else if (iRtn == 0)
                    {
                        // End of file on a header read is the normal exit.
                        break;
                    }
                }
                else
                {
                    //前回読込結果を設定
                    strRecord = strWrk;
                    iNeedRead = 0;
                }

                // This record is treated as a header; CheckFudeRecord logs a format error when it
                // does not split into six items.
                string[] arrRecord = strRecord.Split(',');
                FUDEINFO objFudeInfo = new FUDEINFO();
                string strKeyItem = "";
                // strKeyItem filled here is reused in every log line for this polygon, including
                // point-record lines.
                int subRet = CheckFudeRecord(ref CheckDefine.m_objProcInfo, objInfoFileInput, arrRecord, ref objFudeInfo, ref strKeyItem);
                if ((iLineChkCnt == 0) || ((iLineChkCnt > 0) && (iLineChkNo % iLineChkCnt == 0)))
                {
                    CheckComFunc.ProgressFormUpdate("筆・長狭物図形情報チェック中", objInfoFileInput.RecordNum, iLineNo, CheckDefine.m_objBgw);
                }

                // Only a header with no counted errors joins the dictionary. For example, codes
                // 001 and 02 with the raw chiban １２３ give the key "001|02|１２３". The first
                // occurrence keeps its record number and key text; later ones are logged at their
                // own record.
                if (subRet == 0)
                {
                    //所在地番辞書(大字コード＿小字コード＿地番)
                    string strKey1 = objFudeInfo.m_strLvilCode + "|" + objFudeInfo.m_strSvilCode + "|" + objFudeInfo.m_strChiban;
                    if (objProcInfo.m_objPolShozaiChibanDic.ContainsKey(strKey1))
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.筆長狭物図形地番重複チェック, LogInfo.ErrorKind.エラー, Extension, objInfoFileInput.RecordNum, "地番", LogInfo.ErrMess.筆＿長狭物図形地番が重複しています, strKeyItem);
                    }
                    else
                    {
                        object[] objInfo = new object[2];
                        objInfo[0] = objInfoFileInput.RecordNum;
                        objInfo[1] = strKeyItem;

                        objProcInfo.m_objPolShozaiChibanDic.Add(strKey1, objInfo);
                    }
                }

                //ポリゴン情報の行番号
                iKeyLine = objInfoFileInput.RecordNum;

                // 座標点リストの初期化
                List<string> ListTenName = new List<string>();
                List<int> listSenbunShubetu = new List<int>();
                List<POINT> listPoints = new List<POINT>();

                // 項目書式エラー有無
                bool bChkErr = false;

                // Reads point records until end of file, a read failure, or the next header.
                while (true)
                {
                    iRtn = objInfoFileInput.Read(out strRecord);
                    if (iRtn == 0)
                    {
                        CheckComFunc.ProgressFormUpdate("筆・長狭物図形情報チェック中", objInfoFileInput.RecordNum, iLineNo, CheckDefine.m_objBgw);
                        break;
                    }
                    else if (iRtn < 0)
                    {
                        break;
                    }
                    else
                    {
                        string[] arrChkRecord = strRecord.Split(',');
                        // Any line of exactly six items is taken as the next header and kept in
                        // strWrk, so a point line with six items also starts a new polygon.
                        if (arrChkRecord.GetLength(0) - 1 == MaxItem - 1)
                        {
                            //次のポリゴン情報
                            strWrk = strRecord;
                            iNeedRead = 1;
                            break;
                        }

                        // Counts point records for progress throttling.
                        iLineChkNo++;

                        string strTenName = "";
                        int iSenbunShubetu = 0;
                        POINT objPoint = new POINT();
                        int iFudekaiRet = CheckFudekaiRecord(ref CheckDefine.m_objProcInfo, objInfoFileInput, arrChkRecord, strKeyItem, out strTenName, out iSenbunShubetu, out objPoint);

                        if ((iLineChkCnt == 0) || ((iLineChkCnt > 0) && (iLineChkNo % iLineChkCnt == 0)))
                        {
                            CheckComFunc.ProgressFormUpdate("筆・長狭物図形情報チェック中", objInfoFileInput.RecordNum, iLineNo, CheckDefine.m_objBgw);
                        }

                        // An empty name means the point was rejected, so it is left out of all
                        // three lists, which keeps them index-aligned. iEndPoint tracks the last
                        // accepted point for end-point errors.
                        if (strTenName != "")
                        {
                            ListTenName.Add(strTenName);
                            listSenbunShubetu.Add(iSenbunShubetu);
                            listPoints.Add(objPoint);
                            iEndPoint = objInfoFileInput.RecordNum;
                        }

                        // A nonzero result includes the early return of 1 for too few items.
                        if (iFudekaiRet != 0)
                        {
                            //項目書式エラーの場合は、図形構成チェックを行わない
                            bChkErr = true;
                        }
                    }

                }

                // bChkErr is set when any point record has a format error; the shape checks are
                // then skipped, because the point lists may be incomplete.
                if (!bChkErr)
                {
                    // An invalid count item sets int.MaxValue, which passes this test and then
                    // always fails the mismatch test. Four is the minimum because the last point
                    // repeats the first, leaving three distinct points.
                    if (objFudeInfo.m_iFudeTenNo < 4)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, iKeyLine, "筆界点数", LogInfo.ErrMess.筆図形の場合＿4以上の筆界点が必要です, strKeyItem);
                    }
                    else if (objFudeInfo.m_iFudeTenNo != ListTenName.Count)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, iKeyLine, "筆界点数", LogInfo.ErrMess.筆界点数と記録されている筆界点の数が一致しません, strKeyItem);
                    }
                    else
                    {
                        // Count equals m_iFudeTenNo, which is at least 4 here, so these indexes
                        // exist.
                        string strStartName = ListTenName[0];
                        string endName = ListTenName[ListTenName.Count - 1];
                        // The type stored with point i describes the segment from i to i+1; the
                        // last point starts no segment, so its type must be 0.
                        int endSenbunShubetu = listSenbunShubetu[ListTenName.Count - 1];

                        // 始点と終点の名称が異なる場合はエラー
                        if (strStartName != endName)
                        {
                            LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, iEndPoint, "筆界点名称", LogInfo.ErrMess.筆図形の始点と終点の名称が異なります, strKeyItem);
                        }

                        // 終点の線分種別が0でない場合はエラー
                        if (endSenbunShubetu != 0)
                        {
                            LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, iEndPoint, "線分種別", LogInfo.ErrMess.筆図形の終点の線分種別が0最終点＿となっていません, strKeyItem);
                        }

                        // 往復線分チェック
                        for (int i = 0; i < ListTenName.Count - 1; i++)
                        {
                            string strWrkFrom = ListTenName[i];
                            string strWrkTo = ListTenName[i + 1];

                            for (int j = i + 2; j < ListTenName.Count; j++)
                            {
                                if (((strWrkFrom == ListTenName[j]) && (strWrkTo == ListTenName[j - 1])))
                                {
                                    // 往復線分の線分種別が5でない場合はエラー
                                    if (listSenbunShubetu[i] != 5)
                                    {
                                        LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, iKeyLine + i + 1, "線分種別", LogInfo.ErrMess.往復線分の線分種別が5＿区切線＿となっていません, strKeyItem);
                                    }
                                    if (listSenbunShubetu[j - 1] != 5)
                                    {
                                        LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, Extension, iKeyLine + j, "線分種別", LogInfo.ErrMess.往復線分の線分種別が5＿区切線＿となっていません, strKeyItem);
                                    }
                                }
                            }
                        }


                        // 多角形チェック
                        int iGeoRet = CheckComFunc.GeometricCheckOfFudeArea(true, listPoints, listSenbunShubetu);
                        if ((iGeoRet == 2) || (iGeoRet == 3))
                        {
                            LogInfo.LogWrite(LogInfo.InspNo.筆界点＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, iKeyLine, "筆界点名称", LogInfo.ErrMess.筆図形が左回りで構成されています, strKeyItem);
                        }
                        if ((iGeoRet == 1) || (iGeoRet == 3))
                        {
                            LogInfo.LogWrite(LogInfo.InspNo.筆界点＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, iKeyLine, "筆界点名称", LogInfo.ErrMess.図形の構成が正しくありません, strKeyItem);
                        }

                        // The header also counts toward the progress throttle here.
                        iDataCnt++;
                        iLineChkNo++;
                    }
                }

            }

            // Writes the updated entry back into the dictionary.
            objExecInfo.m_iDataCnt = iDataCnt;
            objProcInfo.m_objExecInfoDic[Extension] = objExecInfo;

            // Reached after end of file, a header read error, or a cancel.
            objInfoFileInput.Close();

            return iRet;
            }

        /// <summary>
        /// ポリゴン情報１レコードをチェック
        /// </summary>
        private static int CheckFudeRecord(
            ref PROCINFO objProcInfo,
            CF2InfoFileInput objFileInput,
            string[] items, ref
            FUDEINFO objFudeInfo,
            ref string strKeyItem)
        {
            // "a,b,c,d,e,f" gives six items, so iRecordCount is 5. More items log an error but the
            // first six are still checked. Fewer items return 1 before items[5] is indexed; the
            // caller treats this like any nonzero error count.
            int iRecordCount = items.GetLength(0) - 1;
            if (iRecordCount != MaxItem - 1)
            {
                //ファイル形式エラー
                LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません, "");
                if (iRecordCount < MaxItem - 1)
                {
                    //項目不正は以降のチェックを行わない
                    return 1;
                }
            }

            int iErrCnt = 0;
            int iCheckNum = 0;

            //キー項目
            strKeyItem = string.Format("[所在地番 \"{0} {1} {2}\"]", items[0], items[1], items[4]);

            //大字コードチェック
            iCheckNum = 0;
            // Item 0 must be non-empty, pass IsNumber and not be full-width. Only a valid value is
            // stored; any error count keeps the header out of the duplicate dictionary.
            if (items[iCheckNum].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "大字コード", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                iErrCnt++;
            }
            else if (!CheckComFunc.IsNumber(items[iCheckNum]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "大字コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                iErrCnt++;
            }
            else if (CheckComFunc.IsZenkaku(items[iCheckNum]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "大字コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                iErrCnt++;
            }
            else
            {
                objFudeInfo.m_strLvilCode = items[iCheckNum];
            }

            //小字コードチェック
            iCheckNum = 1;
            // Same rules as item 0, applied to item 1.
            if (items[iCheckNum].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "小字コード", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                iErrCnt++;
            }
            else if (!CheckComFunc.IsNumber(items[iCheckNum]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "小字コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                iErrCnt++;
            }
            else if (CheckComFunc.IsZenkaku(items[iCheckNum]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "小字コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                iErrCnt++;
            }
            else
            {
                objFudeInfo.m_strSvilCode = items[iCheckNum];
            }

            //大字名称
            iCheckNum = 2;
            // Name items are optional; when present they must be full-width. Errors here are
            // logged but not counted, so they do not block the duplicate check.
            if ((!items[iCheckNum].Equals("")) && (!CheckComFunc.IsZenkaku(items[iCheckNum])))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "大字名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
            }

            iCheckNum = 3;
            //小字名称
            if ((!items[iCheckNum].Equals("")) && (!CheckComFunc.IsZenkaku(items[iCheckNum])))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "小字名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
            }

            //地番
            iCheckNum = 4;
            // The chiban must be full-width. CheckChiban runs on a half-width copy: 1 gives an
            // alphabet caution and 2 a provisional-number caution. Cautions are not errors, so the
            // raw full-width value is still stored.
            if (items[iCheckNum].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                iErrCnt++;
            }
            else if (!CheckComFunc.IsZenkaku(items[iCheckNum]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                iErrCnt++;
            }
            else
            {
                int iRet = CheckComFunc.CheckChiban(CheckComFunc.ToHankaku(items[iCheckNum]));
                if (iRet != 0)
                {
                    if (iRet == 1)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.地番書式チェック, LogInfo.ErrorKind.注意, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.注意＿地番にアルファベットが使用されています, strKeyItem);
                    }
                    else if (iRet == 2)
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.地番書式チェック, LogInfo.ErrorKind.注意, Extension, objFileInput.RecordNum, "地番", LogInfo.ErrMess.注意＿設定基準以外の地番が仮地番として使用されています, strKeyItem);
                    }
                }
                objFudeInfo.m_strChiban = items[iCheckNum];
            }

            iCheckNum = 5;
            //筆界点数
            if (items[iCheckNum].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点数", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                // The int.MaxValue sentinel guarantees the caller's point-count mismatch error.
                objFudeInfo.m_iFudeTenNo = int.MaxValue;
                iErrCnt++;
            }
            else if (!CheckComFunc.IsNumber(items[iCheckNum]) || !int.TryParse(items[iCheckNum], out _))     // Int32 に収まらない数字も型の誤り
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点数", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                objFudeInfo.m_iFudeTenNo = int.MaxValue;
                iErrCnt++;
            }
            else
            {
                // Conversion cannot fail here because TryParse has already succeeded.
                objFudeInfo.m_iFudeTenNo = Convert.ToInt32(items[iCheckNum]);
            }
            // Zero means every required item was valid.
            return iErrCnt;
        }

        /// <summary>
        /// Checks one point record and returns its error count; strTenName is non-empty only for a
        /// usable point, and then objPoint holds its coordinates when a point dictionary is loaded.
        /// </summary>
        private static int CheckFudekaiRecord(
            ref PROCINFO objProcInfo,
            CF2InfoFileInput objFileInput,
            string[] items, string strKeyItem,
            out string strTenName,
            out int iSenbunShubetu,
            out POINT objPoint)
        {
            // Outputs are set first, so an early return yields an empty name and the caller skips
            // the point.
            strTenName = "";
            iSenbunShubetu = 0;
            objPoint = new POINT();

            // "Ａ１,5" splits into two items, giving 1; fewer items return before items[1] is
            // indexed.
            int iRecordCount = items.GetLength(0) - 1;
            if (iRecordCount != MaxItem2 - 1)
            {
                //ファイル形式エラー
                LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません, strKeyItem);
                if (iRecordCount < MaxItem2 - 1)
                {
                    //項目不正は以降のチェックを行わない
                    return 1;
                }
            }

            int iErrCnt = 0;
            int iCheckNum = 0;
            if (items[iCheckNum].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                iErrCnt++;
            }
            else if (!CheckComFunc.IsZenkaku(items[iCheckNum]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
            }
            else
            {
                // The name is converted to narrow form unless it is already half-width, so
                // dictionary lookups and the start/end comparison use the narrow form.
                if (!CheckComFunc.IsHankaku(items[iCheckNum]))
                {
                    items[iCheckNum] = CheckComFunc.ToNarrowChar(items[iCheckNum]);
                }
                strTenName = items[iCheckNum];

                // Without a "pnt" entry the name is accepted as is and objPoint keeps its default
                // coordinates, which then reach the geometric check.
                if (objProcInfo.m_objExecInfoDic.ContainsKey("pnt"))
                {
                    // 筆界点情報に存在しない点はエラー
                    if (!objProcInfo.m_objFudeTenDic.ContainsKey(strTenName))
                    {
                        LogInfo.LogWrite(LogInfo.InspNo.筆界点＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "筆界点名称", LogInfo.ErrMess.筆界点が筆界点情報に記録されていません, strKeyItem);
                        iErrCnt++;
                        strTenName = "";
                    }
                    else
                    {
                        // Copies number and coordinates from the point dictionary entry for the
                        // geometric check.
                        objPoint.m_iNo = objProcInfo.m_objFudeTenDic[strTenName].m_iNo;
                        objPoint.m_dX = objProcInfo.m_objFudeTenDic[strTenName].m_dX;
                        objPoint.m_dY = objProcInfo.m_objFudeTenDic[strTenName].m_dY;
                    }
                }
            }

            iCheckNum = 1;
            int iWrk = 0;
            // The segment type must be non-empty, an integer, and one of "0" to "6" as written.
            if (items[iCheckNum].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "線分種別", LogInfo.ErrMess.データが格納されていません, strKeyItem);
                iErrCnt++;
            }
            else if (!int.TryParse(items[iCheckNum], out iWrk))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "線分種別", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strKeyItem);
                iErrCnt++;
            }
            else if (!SenbunShubetuList.Contains(items[iCheckNum]))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "線分種別", LogInfo.ErrMess.記録されている値が指定範囲外です, strKeyItem);
                iErrCnt++;
            }
            else
            {
                // Parsing cannot fail here, because the value matched one of the digit strings.
                iSenbunShubetu = int.Parse(items[iCheckNum]);
            }

            return iErrCnt;
        }
    }
}
