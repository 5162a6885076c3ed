/*
 * Checks a set of survey data files that sit in the same folder as a chosen header file. It also
 * holds the structs the checks use for options, per-file counts, log rows and result totals. Exec
 * collects every file in that folder with one of nine extensions into a dictionary keyed by
 * extension, shows an options dialog, and on OK hands off to ExecCheck. ExecCheck runs
 * ProgressDlg_DoWork inside a progress dialog, and that work method picks the general or the Gaiku
 * check sequence from the chosen data type, then writes the log and reports and sets the final
 * status. All state passes through static fields of CheckDefine, chiefly m_objProcInfo, so Exec
 * must run first to reset and fill it. A cancel only raises a flag, which the sequence polls
 * between steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FormatChecker
{
    /// <summary>
    /// チェック用構造体
    /// </summary>
    public struct CHECKFLAG
    {
        /// <summary>
        /// Chosen in the options dialog; ProgressDlg_DoWork branches on it, sending 一般地籍調査データ to
        /// ExecCheck_CF2000 and any other value to ExecCheck_Gaiku.
        /// </summary>
        public CheckDefine.DataType m_eDataType;                //データ種類
        public bool m_bKeishikiChkFlag;                         //記録形式チェックフラグ
        public bool m_bSyoshikiChkFlag;                         //範囲・書式チェックフラグ
        public bool m_bHedChkFlag;                              //ヘッダファイルチェックフラグ
        public bool m_bMapChkFlag;                              //各ファイルチェックフラグ
        public bool m_bPntChkFlag;
        public bool m_bTcpChkFlag;
        public bool m_bPolChkFlag;
        public bool m_bAtrChkFlag;
        public bool m_bCosChkFlag;
        public bool m_bUndChkFlag;
        public bool m_bLinChkFlag;
        public bool m_bHedMapChkFlag;                           //相互関係チェック
        public bool m_bPntMapChkFlag;
        public bool m_bPntPolChkFlag;
        public bool m_bPntTcpChkFlag;
        public bool m_bPntLinChkFlag;
        public bool m_bFigZokChkFlag;                           //図形と属性との関連チェックフラグ
        public bool m_bZokChkFlag;                              //属性関係チェックフラグ
        public bool m_bHedPolChkFlag;                           //地区別情報－筆・長狭物図形情報チェックフラグ

        /// <summary>
        ///  初期化
        /// </summary>
        public void Init()
        {
            // Init selects the general survey type and switches on every check. A
            // default(CHECKFLAG) would instead leave every flag false and the type at the enum's
            // zero value, so callers wanting all checks on must call Init.
            m_eDataType = CheckDefine.DataType.一般地籍調査データ;
            m_bKeishikiChkFlag = true;
            m_bSyoshikiChkFlag = true;
            m_bHedChkFlag = true;
            m_bMapChkFlag = true;
            m_bPntChkFlag = true;
            m_bTcpChkFlag = true;
            m_bPolChkFlag = true;
            m_bAtrChkFlag = true;
            m_bCosChkFlag = true;
            m_bUndChkFlag = true;
            m_bLinChkFlag = true;
            m_bHedMapChkFlag = true;
            m_bPntMapChkFlag = true;
            m_bPntPolChkFlag = true;
            m_bPntTcpChkFlag = true;
            m_bPntLinChkFlag = true;
            m_bFigZokChkFlag = true;
            m_bZokChkFlag = true;
            m_bHedPolChkFlag = true;
        }
    }

    /// <summary>
    /// チェック用構造体
    /// </summary>
    public struct EXECINFO
    {
        /// <summary>
        /// Holds only the file name with extension, not a path; the folder is kept separately in
        /// m_strBasePath.
        /// </summary>
        public string m_strFileName;                 //0:入力地籍調査データファイル名
        public int m_iDataCnt;                       //1:データレコード件数
        /// <summary>
        /// These arrays are null in a default EXECINFO and only get created by Init, so indexing
        /// them before Init throws.
        /// </summary>
        public int[] m_objErrorCntList;              //エラー件数：検査毎
        public int[] m_objWarningCntList;            //注意件数：検査毎

        /// <summary>
        ///  初期化
        /// </summary>
        public void Init()
        {
            m_strFileName = "";
            m_iDataCnt = 0;
            // Both per-check arrays get 35 slots, one fewer than the 36 in INSP_RESULT_INFO.
            m_objErrorCntList = new int[35];
            m_objWarningCntList = new int[35];
        }
    }

    /// <summary>
    /// 地番情報構造体
    /// </summary>
    public struct GAIKUCHIBANKOUSEIINFO
    {
        /// <summary>
        /// Only declared and initialized here; how it is filled is not visible in this code.
        /// </summary>
        public int m_iStartRecNo;
        public List<string> m_objChibanList;

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            m_iStartRecNo = 0;
            // Init must run before use, since a default struct leaves this list null.
            m_objChibanList = new List<string>();
        }
    }

    /// <summary>
    /// ログテーブル
    /// </summary>
    public struct LOGTABLE
    {
        /// <summary>
        /// One log row: which check raised it, whether it is an error or a warning, and the file
        /// extension it concerns.
        /// </summary>
        public int m_iKensaNo;              //検査番号
        public int m_iKubun;                //区分          　0 ：エラー、1 ：注意（ ワーニング）
        public string m_strExt;             //拡張子       　 hed,map 等
        /// <summary>
        /// Holds a record number rather than a text line number; the existence checks below pass 0
        /// because no record applies to a missing file.
        /// </summary>
        public int m_iLineNo;               //行番号        　行番号ではなくレコード番号を出力
        public string m_strItemName;        //項目名       　 単体以外は空白
        public string m_strMessage;         //メッセージ     

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            m_iKensaNo = 0;
            m_iKubun = 0;
            m_strExt = "";
            m_iLineNo = 0;
            m_strItemName = "";
            m_strMessage = "";
        }
    }

    /// <summary>
    /// チェック結果一覧出力データ
    /// </summary>
    public struct INSP_RESULT_INFO
    {
        /// <summary>
        /// Per-extension counts for the result list, one field for each of the nine extensions Exec
        /// accepts, plus a total error count.
        /// </summary>
        public int m_iHedCnt;
        public int m_iAtrCnt;
        public int m_iPolCnt;
        public int m_iMapCnt;
        public int m_iCosCnt;
        public int m_iTcpCnt;
        public int m_iPntCnt;
        public int m_iUndCnt;
        public int m_iLinCnt;
        public int m_iErrCnt;
        public int[] m_objErrorCntList;              //エラー件数：検査毎
        public int[] m_objWarningCntList;            //注意件数：検査毎

        /// <summary>
        ///  初期化
        /// </summary>
        public void Init()
        {
            m_iHedCnt = 0;
            m_iAtrCnt = 0;
            m_iPolCnt = 0;
            m_iMapCnt = 0;
            m_iCosCnt = 0;
            m_iTcpCnt = 0;
            m_iPntCnt = 0;
            m_iUndCnt = 0;
            m_iLinCnt = 0;
            m_iErrCnt = 0;
            // Sized 36, one more than the 35 EXECINFO uses for its own per-check arrays.
            m_objErrorCntList = new int[36];
            m_objWarningCntList = new int[36];
        }
    }

    /// <summary>
    /// チェック本体
    /// </summary>
    public static class CheckMain
    {
        #region 公開メソッド

        /// <summary>
        /// チェック実行
        /// </summary>
        /// <param name="strHedFilePath">ヘッダーファイルパス</param>
        /// <returns></returns>
        public static CheckStatus Exec(Form ownerForm, string strHedFilePath, out bool isGaiku)
        {
            // Set first because an out parameter must be assigned on every path; it stays false
            // when the options dialog is not confirmed with OK.
            isGaiku = false;

            //チェック結果ステータス
            CheckStatus ret = CheckStatus.未チェック;

            //チェック用情報
            CheckDefine.m_objProcInfo.Init();

            //実行ファイルのフルパスを保存
            CheckDefine.m_objProcInfo.m_strExecutePath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

            //ベースとなるフォルダを取得
            string strBasePath = System.IO.Path.GetDirectoryName(strHedFilePath);
            // Only this one folder is searched for sibling files; Directory.GetFiles without a
            // search option does not look into subfolders.
            CheckDefine.m_objProcInfo.m_strBasePath = strBasePath;

            //ヘッダーファイル名保存
            CheckDefine.m_objProcInfo.m_strHeadFileName = System.IO.Path.GetFileName(strHedFilePath);
            // The header's name without extension decides which file wins when several files share
            // an extension.
            string strBaseFileName = System.IO.Path.GetFileNameWithoutExtension(strHedFilePath);

            //実行ファイル情報
            CheckDefine.m_objProcInfo.m_objExecInfoDic = new Dictionary<string, EXECINFO>();

            // The extension test below lowercases it first, so "A.MAP" and "A.map" both count as
            // map files; files with any other extension are ignored.
            string[] strFiles = System.IO.Directory.GetFiles(strBasePath);
            for (int i = 0; i < strFiles.Length; i++)
            {
                //拡張子だけおっ取ります。
                string strExt = System.IO.Path.GetExtension(strFiles[i]).ToLower().TrimStart('.'); //拡張子小文字で取るの.がつくので削ります。

                //拡張子がでたらやります、そうじゃない物はチェックしません！
                if ((strExt == "hed" || strExt == "map" || strExt == "pnt" || strExt == "tcp" ||
                    strExt == "pol" || strExt == "atr" || strExt == "und" || strExt == "cos" ||
                    strExt == "lin"))
                {
                    // Only the bare file name is stored; later steps rebuild paths from
                    // m_strBasePath.
                    string strFileName = System.IO.Path.GetFileName(strFiles[i]);

                    // A fresh EXECINFO per file, so each gets its own zeroed count arrays from
                    // Init.
                    EXECINFO objExecInfo = new EXECINFO();
                    objExecInfo.Init();
                    objExecInfo.m_strFileName = strFileName;

                    // Name comparisons below use ordinal string equality, so they are
                    // case-sensitive even though the extension was lowercased.
                    string strTmpFileName = System.IO.Path.GetFileNameWithoutExtension(strFileName);
                    // When two files share an extension, the one named like the header wins. With
                    // header A.hed, B.map found first is replaced by a later A.map; if A.map comes
                    // first, a later B.map is ignored. If neither name matches the header, the
                    // first one in GetFiles order stays.
                    if (CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey(strExt))
                    {
                        string strName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_objExecInfoDic[strExt].m_strFileName);
                        if (strBaseFileName != strName)
                        {
                            if (strBaseFileName == strTmpFileName)
                            {
                                // Replaces the earlier entry outright, dropping the other file
                                // from the check.
                                CheckDefine.m_objProcInfo.m_objExecInfoDic[strExt] = objExecInfo;
                            }
                        }
                    }
                    else
                    {
                        // The first file seen for an extension is always recorded, even if its
                        // name differs from the header.
                        CheckDefine.m_objProcInfo.m_objExecInfoDic.Add(strExt, objExecInfo);
                    }
                }
            }

            // The options form is disposed when the block ends, but the check itself runs inside
            // the block after ShowDialog returns OK.
            using (CheckMainForm obj = new CheckMainForm())
            {
                obj.Owner = ownerForm;
                obj.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

                if (System.Windows.Forms.DialogResult.OK == obj.ShowDialog())
                {
                    // The dialog writes the user's choices into the shared process info, so the
                    // check routines read them from CheckDefine rather than from parameters.
                    obj.GetCheckFlag(ref CheckDefine.m_objProcInfo, out CheckDefine.m_objProcInfo.m_objCheckFlag);
                    // Tells the caller which sequence ran, so it can tell results from the two
                    // data types apart.
                    isGaiku = (CheckDefine.m_objProcInfo.m_objCheckFlag.m_eDataType == CheckDefine.DataType.街区境界調査データ);
                    // Everything after the options dialog, including reports, happens inside
                    // ExecCheck; its status is returned directly.
                    return ExecCheck(ownerForm);
                }
            }
            // Reached when the dialog closes with anything but OK: no check runs and the status
            // stays 未チェック.
            return ret;
        }

        /// <summary>
        /// チェック実行
        /// </summary>
        /// <returns></returns>
        private static CheckStatus ExecCheck(Form ownerForm)
        {
            // ProcessDlg is handed the work method; the cast at the start of that method shows it
            // arrives as a BackgroundWorker.
            ProcessDlg obj = new ProcessDlg(ProgressDlg_DoWork);
            obj.Owner = ownerForm;
            obj.StartPosition = FormStartPosition.CenterParent;

            // The cancel event only sets m_bExecCancelFlag; the running check stops at its next
            // poll of that flag, not at once.
            obj.ExecCancelEvent += ObjProgressDlg_ExecCancelEvent;
            // Blocks until the work method finishes, so m_bNotError and m_ChkRet below already
            // hold that run's results.
            obj.ShowDialog();
            obj.Dispose();

            // Set by the work method only when the log holds no entries, in which case it returned
            // before writing any reports.
            if (CheckDefine.m_bNotError)
            {
                //エラー件数が０件だった場合は、チェック結果確認不要の為、メッセージを表示し、終了
                MessageBox.Show("エラーデータは、ありませんでした。", "チェック結果", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // With no errors, no error list was produced, so the status depends only on
                // whether the inspection result list is written next.
                CheckDefine.m_ChkRet = CheckStatus.チェック済_エラーなし_成績表なし;

                // The inspection result list is still produced for a clean run when the option
                // asks for it.
                if (CheckDefine.m_objProcInfo.m_bKensaKekkaOutFlag)
                {
                    CheckReport.InspResultList(CheckDefine.m_objProcInfo);  //検査結果一覧
                    CheckDefine.m_ChkRet = CheckStatus.チェック済_エラーなし_成績表あり;
                }
            }
            // For runs that found errors, this is the value the work method set; after a cancel it
            // is 未チェック.
            return CheckDefine.m_ChkRet;
        }

        #endregion 公開メソッド

        /// <summary>
        /// チェック実行
        /// </summary>
        /// <param name="sender">バックグラウンドワーカー</param>
        /// <param name="e"></param>
        private static void ProgressDlg_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //ログ
            LogInfo.LogInit(CheckDefine.m_objProcInfo);
            // Holds the sequence's result: false only when one of the five required files is
            // missing, which later turns the status into a 未チェック_エラーあり variant.
            bool bRetCf = true;

            // Kept in shared state so code outside this method can reach the running worker.
            CheckDefine.m_objBgw = (System.ComponentModel.BackgroundWorker)sender;
            // Both flags are reset per run so a cancel or a clean result from an earlier run does
            // not leak into this one.
            CheckDefine.m_bExecCancelFlag = false;
            // Cleared here so ExecCheck shows the no-error message only when this run sets it
            // again.
            CheckDefine.m_bNotError = false;

            //規定
            if (CheckDefine.m_objProcInfo.m_objCheckFlag.m_eDataType == CheckDefine.DataType.一般地籍調査データ)
            {
                //一般地籍調査データチェック
                bRetCf = ExecCheck_CF2000();
            }
            else
            {
                //街区境界調査データチェック
                bRetCf = ExecCheck_Gaiku();
            }

            //初期化
            CheckDefine.m_ChkRet = CheckStatus.未チェック;

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                // A cancelled run writes no log file or reports and leaves the status at 未チェック.
                return;
            }

            //ログファイル出力
            LogInfo.LogFileOut(CheckDefine.m_objProcInfo);

            //エラー件数取得
            int iExtCnt = 0;
            // Becomes true only after the log count check below has found at least one entry.
            bool isError = false;
            // Zero log entries means a clean run; it ends here with no status set, so ExecCheck
            // shows the message and picks the status.
            if (LogInfo.GetLogInfoCnt(out iExtCnt) == 0)
            {
                //エラー件数が０件だった場合は終了
                CheckDefine.m_bNotError = true;
                // Returning here skips both the error list and the inspection result list;
                // ExecCheck may still write the latter.
                return;
            }

            //ログファイルをエクセルにする
            CheckReport.CheckResultList();

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                // A cancel during the error list ends the run with status 未チェック, even though the
                // log file was already written.
                return;
            }
            // Reaching this line means the log count was non-zero, so the run counts as having
            // errors.
            isError = true;

            // Example: a missing pnt file logs one error and makes bRetCf false, so with the
            // report option on, the final status is 未チェック_エラーあり_成績表あり.
            if (CheckDefine.m_objProcInfo.m_bKensaKekkaOutFlag)
            {
                // Written after the error list, so both reports exist when this branch completes.
                CheckReport.InspResultList(CheckDefine.m_objProcInfo);  //検査結果一覧
                CheckDefine.m_ChkRet = CheckStatus.チェック済_エラーなし_成績表あり;
                if (isError)
                {
                    CheckDefine.m_ChkRet = CheckStatus.チェック済_エラーあり_成績表あり;
                }
                //処理終了
                if (!bRetCf)
                {
                    // The early return has no effect here, because this branch is the method's
                    // last statement.
                    CheckDefine.m_ChkRet = CheckStatus.未チェック_エラーあり_成績表あり;
                    return;
                }
            }
            else
            {
                // Without the report option, only the error list was produced, so every status set
                // here is a 成績表なし variant.
                CheckDefine.m_ChkRet = CheckStatus.チェック済_エラーなし_成績表なし;
                if (isError)
                {
                    CheckDefine.m_ChkRet = CheckStatus.チェック済_エラーあり_成績表なし;
                }
                //処理終了
                if (!bRetCf)
                {
                    // Same meaning as the branch above, but without the inspection result list.
                    CheckDefine.m_ChkRet = CheckStatus.未チェック_エラーあり_成績表なし;
                }
            }
        }

        /// <summary>
        /// 一般地籍調査データのチェック実行
        /// </summary>
        private static bool ExecCheck_CF2000()
        {
            // One EXECINFO value is reused as a placeholder for whichever file is found missing;
            // since it is a struct, each Add stores its own copy.
            EXECINFO objExecInfo = new EXECINFO();
            objExecInfo.Init();

            //チェック開始(hed)
            //1.独立チェック 
            Check_hed.Check_hed_Exec(ref CheckDefine.m_objProcInfo);

            //2.存在チェック(map)　  
            bool bLogRet = false;
            // The else-if chain stops at the first missing file in the order map, pnt, pol, atr,
            // tcp. With header A.hed and both pnt and pol missing, only A.pnt is logged and added.
            if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("map"))
            {
                // The placeholder is named after the header, so later steps and reports see an
                // entry for the missing file.
                objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".map";
                CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("map", objExecInfo);
                LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "map", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                bLogRet = true;
            }
            else if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("pnt"))
            {
                objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".pnt";
                CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("pnt", objExecInfo);
                LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "pnt", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                bLogRet = true;
            }
            else if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("pol"))
            {
                objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".pol";
                CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("pol", objExecInfo);
                LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "pol", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                bLogRet = true;
            }
            else if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("atr"))
            {
                objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".atr";
                CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("atr", objExecInfo);
                LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "atr", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                bLogRet = true;
            }
            else if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("tcp"))
            {
                objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".tcp";
                CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("tcp", objExecInfo);
                LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "tcp", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                bLogRet = true;
            }
            // Any missing required file stops the sequence after the hed check, and the false
            // result marks the run as not fully checked.
            if (bLogRet)
            {
                return false;
            }

            //3.独立チェック(map) 
            Check_map.Check_map_Exec(ref CheckDefine.m_objProcInfo);

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                // A cancel returns true, so it is not mistaken for a missing file;
                // ProgressDlg_DoWork then sees the flag and stops.
                return true;
            }

            //4.独立チェック(tcp)
            Check_tcp.Check_tcp_Exec(ref CheckDefine.m_objProcInfo);

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                return true;
            }

            //5.相互関係チェック(pnt)
            Check_pnt.Check_pnt_Exec(ref CheckDefine.m_objProcInfo);
            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                return true;
            }

            //6.相互関係チェック(pol)
            Check_pol.Check_pol_Exec(ref CheckDefine.m_objProcInfo);

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                return true;
            }

            //7.データ独立チェック(atr)
            Check_atr.Check_atr_Exec(ref CheckDefine.m_objProcInfo);

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                return true;
            }

            //存在チェック(cos)
            if (0 < CheckDefine.m_objProcInfo.m_objAtrCosShozaiChibanDic.Count)
            {
                // If a cos file was already found, nothing is logged here.
                if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("cos"))
                {
                    objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".cos";
                    CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("cos", objExecInfo);
                    // Uses the same file-configuration error as the required files, so it adds to
                    // the log count that decides whether reports are produced.
                    LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "cos", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                }
            }

            //存在チェック(und)
            if (0 < CheckDefine.m_objProcInfo.m_objAtrKariShozaiChibanDic.Count)
            {
                if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("und"))
                {
                    objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".und";
                    CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("und", objExecInfo);
                    LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "und", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                }
            }

            //9.相互関係チェック(und, atr)
            Check_und.Check_und_Exec(ref CheckDefine.m_objProcInfo);

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                return true;
            }

            //10.相互関係チェック(cos) 
            Check_cos.Check_cos_Exec(ref CheckDefine.m_objProcInfo);

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                return true;
            }

            //11.チェック開始(lin)
            //独立チェック 
            Check_lin.Check_lin_Exec(ref CheckDefine.m_objProcInfo);

            // Reaching the end returns true even if later steps logged errors; only the
            // required-file check above returns false.
            return true;
        }

        /// <summary>
        /// 街区境界データのチェック
        /// </summary>
        private static bool ExecCheck_Gaiku()
        {
            // Same order and placeholder rule as the general sequence, but hed, map, pnt, pol and
            // atr go through their Gaiku variants while tcp, und, cos and lin use the shared
            // routines.
            EXECINFO objExecInfo = new EXECINFO();
            objExecInfo.Init();

            //チェック開始(hed)
            //1.独立チェック 
            Check_hed_Gaiku.Check_hed_Gaiku_Exec(ref CheckDefine.m_objProcInfo);

            //2.存在チェック(map)　  
            bool bLogRet = false;
            // Checks the same five required files in the same order as the general sequence,
            // logging only the first one missing.
            if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("map"))
            {
                objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".map";
                CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("map", objExecInfo);
                LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "map", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                bLogRet = true;
            }
            else if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("pnt"))
            {
                objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".pnt";
                CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("pnt", objExecInfo);
                LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "pnt", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                bLogRet = true;
            }
            else if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("pol"))
            {
                objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".pol";
                CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("pol", objExecInfo);
                LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "pol", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                bLogRet = true;
            }
            else if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("atr"))
            {
                objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".atr";
                CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("atr", objExecInfo);
                LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "atr", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                bLogRet = true;
            }
            else if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("tcp"))
            {
                objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".tcp";
                CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("tcp", objExecInfo);
                LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "tcp", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                bLogRet = true;
            }
            if (bLogRet)
            {
                // As in the general sequence, false means a required file was missing and later
                // checks were skipped.
                return false;
            }

            //3.独立チェック(map) 
            Check_map_Gaiku.Check_map_Gaiku_Exec(ref CheckDefine.m_objProcInfo);

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                return true;
            }

            //4.独立チェック(tcp)
            Check_tcp.Check_tcp_Exec(ref CheckDefine.m_objProcInfo);

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                return true;
            }

            //5.相互関係チェック(pnt)
            Check_pnt_Gaiku.Check_pnt_Gaiku_Exec(ref CheckDefine.m_objProcInfo);

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                return true;
            }

            //6.相互関係チェック(pol)
            Check_pol_Gaiku.Check_pol_Gaiku_Exec(ref CheckDefine.m_objProcInfo);

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                return true;
            }

            //7.データ独立チェック(atr)
            Check_atr_Gaiku.Check_atr_Gaiku_Exec(ref CheckDefine.m_objProcInfo);

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                return true;
            }

            //存在チェック(cos)
            if (0 < CheckDefine.m_objProcInfo.m_objAtrCosShozaiChibanDic.Count)
            {
                if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("cos"))
                {
                    objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".cos";
                    CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("cos", objExecInfo);
                    LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "cos", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                }
            }

            //存在チェック(und)
            if (0 < CheckDefine.m_objProcInfo.m_objAtrKariShozaiChibanDic.Count)
            {
                if (!CheckDefine.m_objProcInfo.m_objExecInfoDic.ContainsKey("und"))
                {
                    objExecInfo.m_strFileName = System.IO.Path.GetFileNameWithoutExtension(CheckDefine.m_objProcInfo.m_strHeadFileName) + ".und";
                    CheckDefine.m_objProcInfo.m_objExecInfoDic.Add("und", objExecInfo);
                    LogInfo.LogWrite(LogInfo.InspNo.ファイル構成チェック, LogInfo.ErrorKind.エラー, "und", 0, "", LogInfo.ErrMess.ファイルが見つかりません, "");
                }
            }

            //9.相互関係チェック(und, atr)
            Check_und.Check_und_Exec(ref CheckDefine.m_objProcInfo);

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                return true;
            }

            //10.相互関係チェック(cos) 
            Check_cos.Check_cos_Exec(ref CheckDefine.m_objProcInfo);

            //中断ボタン押された場合は終了
            if (CheckDefine.m_bExecCancelFlag)
            {
                return true;
            }

            //11.チェック開始(lin)
            //独立チェック 
            Check_lin.Check_lin_Exec(ref CheckDefine.m_objProcInfo);

            // Reaching the end returns true even if these steps logged errors.
            return true;
        }

        /// <summary>
        /// 中止ボタンが押された
        /// </summary>
        static void ObjProgressDlg_ExecCancelEvent()
        {
            //中断フラグON
            CheckDefine.m_bExecCancelFlag = true;
        }
    }
}
