/*
 * Checks the provisional administrative boundary file with extension lin. Each two-field line
 * record gives a boundary name and a point count and is followed by one-field point records.
 * Check_lin_Exec reads records in order and carries the current line record's row number, declared
 * count, points seen so far and message text between iterations. When a new line record arrives,
 * and once more after the last record, CheckTenSuu compares the declared count with the points
 * actually seen. Point names are also matched against the boundary point dictionary in PROCINFO
 * when that file is part of the run.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace FormatChecker
{
    /// <summary>
    /// 仮行政界線情報チェック
    /// 行政界線レコード（2項目）と、それに続く点レコード（1項目）を項目数で見分ける
    /// </summary>
    public class Check_lin
    {
        /// <summary>
        /// Key into m_objExecInfoDic and the file label for every log entry of this class.
        /// </summary>
        private static string Extension = "lin";                               //  拡張子

        /// <summary>
        /// The record kind is told only by field count, so a record with three fields, or an
        /// empty-split mismatch, is neither kind and is logged as malformed.
        /// </summary>
        private const int MaxItem = 2;                                          //  行政界線レコードの項目数
        private const int MaxItem2 = 1;                                         //  点レコードの項目数
        private static string m_strFilePath;                                    //  ファイル名

        /**************************************************
         * インスタンス作成
         *************************************************/
        public Check_lin()
        {

        }

        /*************************************************
         * メイン実行関数
         * 引数：
         *     objProcInfo：チェック初期設定
         * 戻値： 0=正常終了、-1=エラー
         *************************************************/
        public static int Check_lin_Exec(ref PROCINFO objProcInfo)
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
            CheckComFunc.ProgressFormUpdate("仮行政界線情報チェック中", 1, lineCount, CheckDefine.m_objBgw);

            iRet = FileInput.Open(m_strFilePath);
            if(iRet < 0)
            {
                LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0, "ファイル", LogInfo.ErrMess.ファイルオープン異常);
                return 0;
            }

            FileInput.Initialize();
            iRet = 0;
            strBuf = "";
            int dataCnt = 0;                // 行政界線レコード件数
            // Also marks whether a line record has been seen; CheckTenSuu does nothing while this
            // is 0.
            int iLineRecNo = 0;             // 行政界線レコードの行番号（0：まだ無い）
            // -1 means the declared count was missing or not a number, which skips the count
            // comparison.
            int iTenSuu = -1;               // 仮行政界点数（-1：不正）
            int iTenCnt = 0;                // 記録されている点名称の数
            // Carries the current line's context text so point records cite the line they belong
            // to; empty before the first line record.
            string strMess = "";            // 行政界線のメッセージ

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
                     * 行政界線レコード：前の行政界線の点数を確かめて次へ
                     ***************************************************/
                    CheckTenSuu(iLineRecNo, iTenSuu, iTenCnt, strMess);
                    iLineRecNo = FileInput.RecordNum;
                    iTenSuu = CheckGyouseiKaisen(FileInput, items, out strMess);
                    iTenCnt = 0;
                    // Only line records are counted; point records are not included in the data
                    // count.
                    dataCnt++;
                }
                else if(items.GetLength(0) == MaxItem2)
                {
                    /***************************************************
                     * 点レコード
                     ***************************************************/
                    CheckTen(ref objProcInfo, FileInput, items, strMess);
                    // Point records before the first line record are counted too, but the count is
                    // reset at the next line record and never compared.
                    iTenCnt++;
                }
                else
                {
                    LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, FileInput.RecordNum, "", LogInfo.ErrMess.記録されている項目数が正しくありません, strMess);
                }

                CheckComFunc.ProgressFormUpdate("仮行政界線情報チェック中", FileInput.RecordNum, lineCount, CheckDefine.m_objBgw);
            }
            // 最後の行政界線の点数
            CheckTenSuu(iLineRecNo, iTenSuu, iTenCnt, strMess);

            objExecInfo.m_iDataCnt = dataCnt;
            objProcInfo.m_objExecInfoDic[Extension] = objExecInfo;

            FileInput.Close();

            return iRet;
        }

        /*************************************************
         * 行政界線レコードチェック処理
         * 戻値：仮行政界点数（不正な場合は -1）
         *************************************************/
        private static int CheckGyouseiKaisen(CF2InfoFileInput objFileInput, string[] items, out string strMess)
        {
            // Stays -1 when the count field is empty, so no count comparison is made for this
            // line.
            int iTenSuu = -1;
            strMess = string.Format("[行政界線の名称 \"{0}\"]", items[0]);

            // 行政界線の名称
            if(items[0].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.仮行政界線チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "行政界線の名称", LogInfo.ErrMess.行政界線の名称が記録されていません, strMess);
            }
            else if(CheckComFunc.IsZenkaku(items[0]) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "行政界線の名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }

            // 仮行政界点数
            if(items[1].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "仮行政界点数", LogInfo.ErrMess.データが格納されていません, strMess);
            }
            else if(!int.TryParse(items[1], out iTenSuu))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "仮行政界点数", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                // TryParse sets the out value to 0 on failure, so it is reset to -1 to keep the
                // count comparison turned off.
                iTenSuu = -1;
            }

            // A negative number that parses is returned as is and also skips the comparison,
            // because CheckTenSuu requires a count of 0 or more.
            return iTenSuu;
        }

        /*************************************************
         * 点レコードチェック処理
         *************************************************/
        private static void CheckTen(ref PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items, string strMess)
        {
            if(items[0].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "点名称", LogInfo.ErrMess.データが格納されていません, strMess);
            }
            else if(CheckComFunc.IsZenkaku(items[0]) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "点名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }
            else
            {
                // 筆界点情報のキーに合わせて半角にする
                string strTenName = items[0];
                // Names that are not entirely half-width are narrowed so they can match the keys
                // of m_objFudeTenDic.
                if(CheckComFunc.IsHankaku(strTenName) == false)
                {
                    strTenName = CheckComFunc.ToNarrowChar(strTenName);
                }

                // 筆界点情報が検査対象にある場合だけ照合する
                if(objProcInfo.m_objExecInfoDic.ContainsKey("pnt") && objProcInfo.m_objFudeTenDic.ContainsKey(strTenName) == false)
                {
                    // The lookup is made only when a pnt entry exists in the execution info, so
                    // without that file no missing point errors are reported.
                    LogInfo.LogWrite(LogInfo.InspNo.筆界点＿仮行政界線情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum, "点名称", LogInfo.ErrMess.折れ点が筆界点情報に記録されていません, strMess);
                }
            }
        }

        /*************************************************
         * 仮行政界点数と点レコード数の照合（行政界線レコードの行に出力）
         *************************************************/
        private static void CheckTenSuu(int iLineRecNo, int iTenSuu, int iTenCnt, string strMess)
        {
            // All three conditions must hold: no line record yet, an invalid declared count or
            // equal counts each produce no message. The message is written at the line record's
            // row, not at the row being read.
            if(iLineRecNo > 0 && iTenSuu >= 0 && iTenSuu != iTenCnt)
            {
                LogInfo.LogWrite(LogInfo.InspNo.折れ点数チェック, LogInfo.ErrorKind.エラー, Extension, iLineRecNo, "仮行政界点数", LogInfo.ErrMess.折れ点数と記録されている点名称の数が一致しません, strMess);
            }
        }
    }
}
