/*
 * Fills two Excel reports from copies of template workbooks kept beside the executable, then saves
 * each copy under the base path with a timestamp in its name and opens it. The error list reads
 * log records from LogInfo in turn and writes one row per record. It puts a blank row between
 * files and starts a new 34-row page every 31 rows, and PageLayout gives each page after the first
 * the template's title, headings, borders, row heights, print area and page break. The inspection
 * report writes header values and per-file counts, then one error(warning) cell per numbered
 * check, blanking checks whose category was not selected. Both methods read shared state in
 * CheckDefine and show failures in a message box instead of throwing.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace FormatChecker
{
    /// <summary>
    /// Static report writer; the constants below describe the page layout of the error list
    /// template's first page, which every later page copies.
    /// </summary>
    public class CheckReport
    {
        /// <summary>
        /// Rows per printed page: page n occupies rows (n-1)*34+1 to n*34, e.g. page 2 is rows 35
        /// to 68.
        /// </summary>
        private const int ChkErrListMaxRow = 34;                //エラーリスト最大行
        /// <summary>
        /// Row 1 of a page holds the title and date and row 2 the column headings, so entries start
        /// on the third row.
        /// </summary>
        private const int ChkErrListStartRow = 3;               //エラーリスト開始行
        /// <summary>
        /// Entries per page, counting blank separator rows: rows 3 to 33 give 31, and with the
        /// title, heading and page-number rows that makes 31 + 3 = 34.
        /// </summary>
        private const int ChkErrListOutCnt = 31;                //１ページ最大エラー出力件数
        /// <summary>
        /// PageLayout merges A:C, E:F and G:M on data rows, so each value goes into the first cell
        /// of its merged span.
        /// </summary>
        private const string ChkErrListFileCol = "A";           //エラーリストのファイル名の列
        private const string ChkErrListLineNoCol = "D";         //エラーリストの行数の列
        private const string ChkErrListItemNameCol = "E";       //エラーリストの項目名の列
        private const string ChkErrListMessageCol = "G";        //エラーリストのメッセージの列
        /// <summary>
        /// The date sits on each page's first row in column L, and the page number on the page's
        /// last row in column M.
        /// </summary>
        private const string ChkErrListDateCol = "L";           //エラーリストの作成日の列
        private const string ChkErrListPageCol = "M";           //エラーリストのページ番号の列

        /// <summary>
        /// エラーリスト出力機能
        /// </summary>
        public static void CheckResultList()
        {
            // Any exception, including File.Copy failing because the timestamped file already
            // exists, is shown in a message box by the catch at the end.
            try
            {
                //■エラーリストExcelを開く
                string srcFilePath = System.IO.Path.Combine(CheckDefine.m_objProcInfo.m_strExecutePath, CheckDefine.CheckReportOrgFile);
                DateTime dt = DateTime.Now;
                // Each part is padded to at least two digits, so the suffix is an underscore, the
                // four-digit year, then two digits each for month, day, hour, minute and second;
                // two reports made in the same second get the same name.
                string newSuffix = string.Format("_{0:00}{1:00}{2:00}{3:00}{4:00}{5:00}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
                // The suffix replaces the （原本） marker in the template name, so the copy keeps the
                // template's extension.
                string newFileName = CheckDefine.CheckReportOrgFile.Replace("（原本）", newSuffix);
                string dstFilePath = System.IO.Path.Combine(CheckDefine.m_objProcInfo.m_strBasePath, newFileName);
                // The template itself is never opened; all edits go to this copy, which is the
                // file saved and opened later.
                File.Copy(srcFilePath, dstFilePath);
                ClosedXMLCom objXMLCom = new ClosedXMLCom();
                string strError = "";
                bool bSave = false;
                // Resets the progress display before the loop reports i of iLogInfoCnt.
                CheckComFunc.ProgressFormUpdate("エラーリスト出力中", 0, 100, CheckDefine.m_objBgw);
                // When opening fails, bSave stays false and the error text from OpenExcel is shown
                // further down.
                if (objXMLCom.OpenExcel(dstFilePath, out strError))
                {
                    //エラーリストのシート
                    IXLWorksheet objErrListSheet = objXMLCom.Worksheets.Worksheet("エラーリスト");

                    int iExtCnt = 0;
                    //ログの取得
                    int iLogInfoCnt = LogInfo.GetLogInfoCnt(out iExtCnt);

                    string strCellPos = "";
                    List<double> objRowHeightList = new List<double>();

                    //セルの高さの保存
                    for (int i = 0; i < ChkErrListMaxRow; i++)
                    {
                        // Heights of template rows 1 to 34, stored at indexes 0 to 33; PageLayout
                        // copies them onto each later page at the same offset.
                        objRowHeightList.Add(objErrListSheet.Row(i + 1).Height);
                    }

                    int iOutCnt = 0;                //出力件数
                    int iPageNo = 1;                //ページ番号
                    int iRowNum = ChkErrListStartRow;               //行番号
                    string strPrevFileName = "";    //ひとつ前のファイル名
                    // First sheet row of the current page: 1, then 35, 69 and so on.
                    int iStartRowNo = 1;
                    // Running count of sheet rows used: each entry or blank row adds 1 and each
                    // page break adds the 3 non-entry rows, so after a break it equals the last
                    // row of the closed page, e.g. 31 + 3 = 34, then 65 + 3 = 68.
                    int iAddRow = 0;
                    // The loop index is not passed to GetLogData; it only counts records and
                    // drives the progress bar and the last-record test before a page break.
                    for (int i = 0; i < iLogInfoCnt; i++)
                    {
                        //キャンセルボタンが押された場合
                        if (CheckDefine.m_bExecCancelFlag == true)
                        {
                            break;
                        }

                        //ログの取得
                        string strErrFileName;
                        int iLineNo;
                        string strChkName;
                        string strErrMessage;

                        // A record for which GetLogData returns false writes nothing and uses no
                        // row, but the loop still advances.
                        if (LogInfo.GetLogData(CheckDefine.m_objProcInfo,
                                               out strErrFileName, out iLineNo,
                                               out strChkName, out strErrMessage) == true)
                        {
                            // Consecutive records for the same file show the name only on the
                            // group's first row; strPrevFileName is reset at page breaks, so a
                            // group continuing onto a new page shows its name again.
                            if (strPrevFileName == strErrFileName)
                            {
                                //ひとつ前の処理と一緒の場合、ファイル名を非表示にする
                                strErrFileName = "";
                            }
                            else
                            {
                                //前回処理ファイル名が存在する場合
                                //ひとつ前の行の改行
                                if (iOutCnt > 0)
                                {
                                    // A blank separator row is written between file groups but
                                    // never before the first entry; it counts toward the 31-entry
                                    // page limit.
                                    strCellPos = ChkErrListFileCol + iRowNum.ToString();
                                    objErrListSheet.Cells(strCellPos).Value = "";
                                    strCellPos = ChkErrListLineNoCol + iRowNum.ToString();
                                    objErrListSheet.Cells(strCellPos).Value = "";
                                    strCellPos = ChkErrListItemNameCol + iRowNum.ToString();
                                    objErrListSheet.Cells(strCellPos).Value = "";
                                    strCellPos = ChkErrListMessageCol + iRowNum.ToString();
                                    objErrListSheet.Cells(strCellPos).Value = "";
                                    iRowNum++;
                                    iOutCnt++;
                                    iAddRow++;

                                    //エラーが１ページ最大行に達したら改ページする
                                    if (iOutCnt == ChkErrListOutCnt)
                                    {
                                        // Moves to the third row of the next page, e.g. leaving
                                        // page 1 gives row 1*34+3 = 37.
                                        iRowNum = iPageNo * ChkErrListMaxRow + ChkErrListStartRow;
                                        iAddRow += 3;
                                        // At this point iAddRow equals iStartRowNo + 33, the same
                                        // end row the break after an entry passes explicitly.
                                        PageLayout(objErrListSheet, iStartRowNo, iAddRow, objRowHeightList);
                                        iOutCnt = 0;
                                        iPageNo++;
                                        strPrevFileName = "";
                                        // The new page begins on the row after the closed page's
                                        // last row, e.g. 35.
                                        iStartRowNo = iAddRow + 1;
                                    }
                                }
                            }

                            //日付とページ
                            if (iOutCnt == 0)
                            {
                                // The date is written as a year/month/day string under a Japanese
                                // date format; it is written only when a page's first entry goes
                                // out, so a page no entry reaches stays undated.
                                string strCreateDate = String.Format("{0}/{1}/{2}", dt.Year, dt.Month, dt.Day);
                                // Page 2 puts the date in L35 and its page number in M68.
                                strCellPos = ChkErrListDateCol + ((iPageNo - 1) * ChkErrListMaxRow + 1).ToString();
                                objErrListSheet.Cells(strCellPos).Style.DateFormat.SetFormat("yyyy年m月d日");
                                objErrListSheet.Cells(strCellPos).Value = strCreateDate;
                                strCellPos = ChkErrListPageCol + ((iPageNo - 1) * ChkErrListMaxRow + ChkErrListMaxRow).ToString();
                                objErrListSheet.Cells(strCellPos).Value = iPageNo;
                            }

                            //ファイル名
                            strCellPos = ChkErrListFileCol + iRowNum.ToString();
                            // Shrink-to-fit keeps long file names inside the merged A:C span.
                            objErrListSheet.Cell(strCellPos).Style.Alignment
                                .SetShrinkToFit(true);
                            objErrListSheet.Cells(strCellPos).Value = strErrFileName;

                            //行数
                            if (iLineNo > 0)
                            {
                                // A line number of zero or less leaves the cell as an empty string
                                // instead of writing 0.
                                strCellPos = ChkErrListLineNoCol + iRowNum.ToString();
                                objErrListSheet.Cells(strCellPos).Value = iLineNo;
                            }
                            else
                            {
                                //文字列として入れる
                                strCellPos = ChkErrListLineNoCol + iRowNum.ToString();
                                objErrListSheet.Cells(strCellPos).Value = "";
                            }

                            //項目名
                            strCellPos = ChkErrListItemNameCol + iRowNum.ToString();
                            objErrListSheet.Cells(strCellPos).Value = strChkName;

                            //内容
                            strCellPos = ChkErrListMessageCol + iRowNum.ToString();
                            objErrListSheet.Cell(strCellPos).Style.Alignment.
                                               SetShrinkToFit(true);
                            objErrListSheet.Cells(strCellPos).Value = strErrMessage;

                            // A blanked name means the same file continues, so the previous name
                            // is kept.
                            if (strErrFileName != "")
                            {
                                strPrevFileName = strErrFileName;
                            }

                            iRowNum++;
                            iOutCnt++;
                            iAddRow++;

                            //エラーが１ページ最大行に達したら改ページする
                            if (iOutCnt == ChkErrListOutCnt && i < iLogInfoCnt - 1)
                            {
                                // The break is skipped after the last record, so a final full page
                                // is laid out once after the loop instead of opening an empty
                                // page.
                                iRowNum = iPageNo * ChkErrListMaxRow + ChkErrListStartRow;
                                iAddRow += 3;
                                // PageLayout receives the page's first and last rows, e.g. 35 and
                                // 68 for page 2.
                                PageLayout(objErrListSheet, iStartRowNo, iStartRowNo + ChkErrListMaxRow - 1, objRowHeightList);
                                iOutCnt = 0;
                                iPageNo++;
                                strPrevFileName = "";
                                iStartRowNo = iAddRow + 1;
                            }
                        }
                        // Progress is reported after every record, including ones GetLogData
                        // skipped.
                        CheckComFunc.ProgressFormUpdate("エラーリスト出力中", i, iLogInfoCnt, CheckDefine.m_objBgw);
                    }

                    //キャンセルボタンが押されていない場合
                    if (CheckDefine.m_bExecCancelFlag == false)
                    {
                        // Lays out the last page when it holds any entry; with no entries at all,
                        // the template's first page is left as it is.
                        if (iOutCnt > 0)
                        {
                            PageLayout(objErrListSheet, iStartRowNo, iStartRowNo + ChkErrListMaxRow - 1, objRowHeightList);
                        }

                        // Whole-sheet print area covering every page, e.g. 3 pages gives A1:M102.
                        // ページごとの印刷範囲と重ねると各ページが２度印刷されるので、この範囲１つに置き換える（改ページは PageLayout で入れてある）
                        strCellPos = "A1:" + ChkErrListPageCol + (iPageNo * ChkErrListMaxRow).ToString();
                        objErrListSheet.PageSetup.PrintAreas.Clear();
                        objErrListSheet.PageSetup.PrintAreas.Add(strCellPos);

                        bSave = true;
                    }
                    else
                    {
                        // Cancelling closes the workbook without saving and returns, so no file is
                        // opened and m_strErrorListPath is not set.
                        objXMLCom.CloseExcel(out strError);
                        return;
                    }
                }
                if (bSave == true)
                {
                    // The shared cancel flag is cleared only on the saving path; the cancelled
                    // path returns above with the flag still set.
                    CheckDefine.m_bExecCancelFlag = false;
                    objXMLCom.CloseSaveExcel(out strError);
                    CheckDefine.m_objProcInfo.m_strErrorListPath = dstFilePath;
                    // The path is stored before the saved workbook is handed to Process.Start.
                    Process.Start(dstFilePath);
                }
                else
                {
                    // Reached only when OpenExcel failed, so strError holds its message.
                    MessageBox.Show(strError, "チェック", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    objXMLCom.CloseExcel(out strError);
                }
            }
            catch (Exception e)
            {
                // Errors from copying, writing or saving all end here and are reported only
                // through this message.
                MessageBox.Show(e.Message, "チェック", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Gives a later page the layout of the template's first page and registers its print area
        /// and page break; iEndRowNo is the page's last row, which holds the page number.
        /// </summary>
        private static void PageLayout(IXLWorksheet objSheet,int iStartRowNo,
                                 int iEndRowNo,List<double> objRowHeightList)
        {
            string strCellPos;
            // Page 1 already has this layout in the template, so only its print area and page
            // break are added.
            if (iStartRowNo > 1)
            {
                strCellPos = "";
                for (int i = iStartRowNo; i < iEndRowNo; i++)
                {
                    // Row i takes the height of the template row at the same offset, e.g. row 37
                    // uses the height of row 3; the loop stops before iEndRowNo.
                    objSheet.Row(i).Height = objRowHeightList[i - iStartRowNo];

                    // Data rows begin two rows below the page's first row and get the same A:C,
                    // E:F and G:M merges as the heading row.
                    if (i > iStartRowNo + 1)
                    {
                        strCellPos = "A" + i.ToString() + ":C" + i.ToString();
                        objSheet.Range(strCellPos).Merge();
                        strCellPos = "E" + i.ToString() + ":F" + i.ToString();
                        objSheet.Range(strCellPos).Merge();
                        strCellPos = "G" + i.ToString() + ":M" + i.ToString();
                        objSheet.Range(strCellPos).Merge();
                    }
                }

                // The title, heading texts and L:M date merge repeat what the template shows on
                // page 1.
                strCellPos = "A" + iStartRowNo.ToString();
                objSheet.Cell(strCellPos).Value = "エラーリスト";
                objSheet.Cell(strCellPos).Style.Font.FontSize = 16;
                strCellPos = "L" + iStartRowNo.ToString() + ":M" + iStartRowNo.ToString();
                objSheet.Range(strCellPos).Merge();
                strCellPos = "L" + iStartRowNo.ToString();
                objSheet.Cell(strCellPos).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                strCellPos = "A" + (iStartRowNo + 1).ToString() + ":C" + (iStartRowNo + 1).ToString();
                objSheet.Range(strCellPos).Merge();
                strCellPos = "A" + (iStartRowNo + 1).ToString();
                objSheet.Cell(strCellPos).Value = "ファイル名";
                strCellPos = "D" + (iStartRowNo + 1).ToString();
                objSheet.Cell(strCellPos).Value = "行数";
                objSheet.Cell(strCellPos).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                strCellPos = "E" + (iStartRowNo + 1).ToString() + ":F" + (iStartRowNo + 1).ToString();
                objSheet.Range(strCellPos).Merge();
                strCellPos = "E" + (iStartRowNo + 1).ToString();
                objSheet.Cell(strCellPos).Value = "項目名";
                strCellPos = "G" + (iStartRowNo + 1).ToString() + ":M" + (iStartRowNo + 1).ToString();
                objSheet.Range(strCellPos).Merge();
                strCellPos = "G" + (iStartRowNo + 1).ToString();
                objSheet.Cell(strCellPos).Value = "内容";
                // Right-aligns the page number written to column M of the last row.
                strCellPos = "M" + (iEndRowNo).ToString();
                objSheet.Cell(strCellPos).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;

                string strCellPosStr = "A" + (iStartRowNo + 1).ToString();
                string strCellPosEnd = "M" + (iStartRowNo + 1).ToString();
                // Heading row: medium outer border with thin lines between cells.
                objSheet.Range(strCellPosStr, strCellPosEnd).Style
                    .Border.SetTopBorder(XLBorderStyleValues.Medium)
                    .Border.SetRightBorder(XLBorderStyleValues.Medium)
                    .Border.SetBottomBorder(XLBorderStyleValues.Medium)
                    .Border.SetLeftBorder(XLBorderStyleValues.Medium)
                    .Border.SetInsideBorder(XLBorderStyleValues.Thin);

                // The data block spans rows iStartRowNo + 2 to iEndRowNo - 1, e.g. 37 to 67, which
                // are the 31 entry rows.
                strCellPosStr = "A" + (iStartRowNo + 2).ToString();
                strCellPosEnd = "M" + (iEndRowNo - 1).ToString();
                objSheet.Range(strCellPosStr, strCellPosEnd).Style
                    .Border.SetTopBorder(XLBorderStyleValues.Medium)
                    .Border.SetRightBorder(XLBorderStyleValues.Medium)
                    .Border.SetBottomBorder(XLBorderStyleValues.Medium)
                    .Border.SetLeftBorder(XLBorderStyleValues.Medium)
                    .Border.SetInsideBorder(XLBorderStyleValues.Thin);
            }

            // One print area per page, e.g. A35:M68; CheckResultList later clears these and sets a
            // single area over all pages.
            string strPrintArea = "A" + iStartRowNo + ":M" + iEndRowNo;
            objSheet.PageSetup.PrintAreas.Add(strPrintArea);
            // A horizontal page break at iEndRowNo keeps each 34-row block on its own printed
            // page.
            objSheet.PageSetup.AddHorizontalPageBreak(iEndRowNo);
        }

        /// <summary>
        /// 検査結果一覧表出力機能
        /// </summary>
        public static void InspResultList(PROCINFO objProcInfo)
        {
            // Paths, header data and data type come from CheckDefine.m_objProcInfo, while the
            // check-selection flags come from the objProcInfo argument.
            try
            {
                //■検査結果成績書Excelを開く
                string srcFilePath = System.IO.Path.Combine(CheckDefine.m_objProcInfo.m_strExecutePath, CheckDefine.InspReportOrgFile);
                DateTime dt = DateTime.Now;
                string newSuffix = string.Format("_{0:00}{1:00}{2:00}{3:00}{4:00}{5:00}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
                // Same timestamp suffix pattern as the error list.
                string newFileName = CheckDefine.InspReportOrgFile.Replace("（原本）", newSuffix);
                
                //街区境界調査データの場合は「検査結果成績書_街区（原本）.xlsx」
                if (CheckDefine.m_objProcInfo.m_objCheckFlag.m_eDataType == CheckDefine.DataType.街区境界調査データ)
                {
                    srcFilePath = System.IO.Path.Combine(CheckDefine.m_objProcInfo.m_strExecutePath, CheckDefine.InspReportGaikuOrgFile);
                    // For this template the replaced marker includes _街区, so that part is dropped
                    // from the saved name.
                    newFileName = CheckDefine.InspReportGaikuOrgFile.Replace("_街区（原本）", newSuffix);
                }
                string dstFilePath = System.IO.Path.Combine(CheckDefine.m_objProcInfo.m_strBasePath, newFileName);
                File.Copy(srcFilePath, dstFilePath);

                //検査結果情報の取得
                INSP_RESULT_INFO objInspInfo;
                // Every count written below, both per file and per check, comes from this call's
                // out parameter.
                LogInfo.GetInspResultInfo(CheckDefine.m_objProcInfo, out objInspInfo);
                ClosedXMLCom objXMLCom = new ClosedXMLCom();
                string strError = "";
                bool bSave = false;
                if (objXMLCom.OpenExcel(dstFilePath, out strError))
                {
                    //検査結果成績書のシート
                    IXLWorksheet objResultSheet = objXMLCom.Worksheets.Worksheet("検査結果成績書");
                    objResultSheet.Cells("D2").Value = CheckDefine.m_objProcInfo.m_objHeadInfo.m_strCityName;
                    objResultSheet.Cells("D3").Value = CheckDefine.m_objProcInfo.m_objHeadInfo.m_strCheckAreaName;
                    // Each slash in the header's creation year becomes 年 and 月 is appended, so a
                    // year/month value reads as year 年 month 月.
                    string strCreateYear = CheckDefine.m_objProcInfo.m_objHeadInfo.m_strCreateYear.Replace("/", "年") + "月";
                    string strCreateDate = String.Format("{0}年{1}月{2}日", dt.Year, dt.Month, dt.Day);
                    objResultSheet.Cells("D4").Value = strCreateYear + " ／ " + strCreateDate;
                    objResultSheet.Cells("D5").Value = CheckDefine.m_objProcInfo.m_objHeadInfo.m_strCF2000Version;
                    objResultSheet.Cells("D6").Value = GetProgramName();

                    // Per-file record counts go to the template's M and S columns.
                    objResultSheet.Cells("M2").Value = objInspInfo.m_iAtrCnt;
                    objResultSheet.Cells("S2").Value = objInspInfo.m_iPolCnt;
                    objResultSheet.Cells("M3").Value = objInspInfo.m_iMapCnt;
                    objResultSheet.Cells("S3").Value = objInspInfo.m_iCosCnt;
                    objResultSheet.Cells("M4").Value = objInspInfo.m_iTcpCnt;
                    objResultSheet.Cells("S4").Value = objInspInfo.m_iPntCnt;
                    objResultSheet.Cells("M5").Value = objInspInfo.m_iUndCnt;
                    objResultSheet.Cells("S5").Value = objInspInfo.m_iLinCnt;
                    objResultSheet.Cells("M6").Value = objInspInfo.m_iErrCnt;
                    if (CheckDefine.m_objProcInfo.m_objCheckFlag.m_eDataType == CheckDefine.DataType.街区境界調査データ)
                    {
                        // For 街区 data, M6 holds the head count and the error count moves to S6.
                        objResultSheet.Cells("M6").Value = objInspInfo.m_iHedCnt;
                        objResultSheet.Cells("S6").Value = objInspInfo.m_iErrCnt;
                    }

                    // Cell for each check number: entry k-1 receives check k, e.g. check 1 goes to
                    // F9, check 34 to S25 and check 35 to F26; with 35 entries the error count
                    // list can have at most 36 elements, index 0 being unused.
                    List<string> objOutCellList = new List<string>()
                        { "F9","F10",
                          "S9","S10","F11",
                          "S11","F12","S12",
                          "F13","S13","F14","S14",
                          "F15","S15","F16","S16",
                          "F17","S17","F18","S18",
                          "F19","S19","F20","S20",
                          "F21","F22","F23","F24",
                          "F25","S21","S22","S23",
                          "S24","S25","F26"};

                    string strOutCell = "";
                    // Starts at 1 because check numbers start at 1 and element 0 is not written.
                    for (int i = 1; i < objInspInfo.m_objErrorCntList.Length; i++)
                    {
                        //一般地籍調査データの場合は　35番目のエラー情報を出力しない
                        if (CheckDefine.m_objProcInfo.m_objCheckFlag.m_eDataType == CheckDefine.DataType.一般地籍調査データ)
                        {
                            // Unlike the selection flags below, which write an empty string, this
                            // skip leaves the template's cell untouched.
                            if (i == (int)LogInfo.InspNo.地区別_筆長狭物図形情報チェック)
                            {
                                continue;
                            }
                        }

                        strOutCell = objOutCellList[i - 1];
                        string strOut = "";
                        // The text is the error count, followed by the warning count in
                        // parentheses when there are warnings, e.g. 3 errors and 2 warnings give
                        // 3(2).
                        if (objInspInfo.m_objWarningCntList[i] == 0)
                        {
                            strOut = objInspInfo.m_objErrorCntList[i].ToString();
                        }
                        else
                        {
                            strOut = string.Format("{0}({1})", objInspInfo.m_objErrorCntList[i].ToString(),
                                                               objInspInfo.m_objWarningCntList[i].ToString());
                        }

                        //形式チェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bKeishikiChkFlag == false)
                        {
                            // Each unselected category blanks the inclusive range of check numbers
                            // between its first and last InspNo members, so these ranges depend on
                            // the order of the enum.
                            if (i >= (int)LogInfo.InspNo.ファイル形式チェック && i <= (int)LogInfo.InspNo.ファイル命名規則チェック)
                            {
                                strOut = "";
                            }
                        }

                        //書式チェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bSyoshikiChkFlag == false)
                        {
                            if (i >= (int)LogInfo.InspNo.データ範囲チェック && i <= (int)LogInfo.InspNo.地番書式チェック)
                            {
                                strOut = "";
                            }
                        }

                        //headデータチェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bHedChkFlag == false)
                        {
                            if (i >= (int)LogInfo.InspNo.市町村コードチェック && i <= (int)LogInfo.InspNo.バージョンチェック)
                            {
                                strOut = "";
                            }
                        }

                        //mapデータチェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bMapChkFlag == false)
                        {
                            if (i >= (int)LogInfo.InspNo.地図番号書式チェック && i <= (int)LogInfo.InspNo.図郭サイズチェック)
                            {
                                strOut = "";
                            }
                        }

                        //点データチェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bPntChkFlag == false)
                        {
                            if (i >= (int)LogInfo.InspNo.筆界点名重複チェック && i <= (int)LogInfo.InspNo.筆界点同一座標チェック)
                            {
                                strOut = "";
                            }
                        }

                        //tcpデータチェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bTcpChkFlag == false)
                        {
                            if (i >= (int)LogInfo.InspNo.図根点名重複チェック && i <= (int)LogInfo.InspNo.図根点同一座標チェック)
                            {
                                strOut = "";
                            }
                        }

                        //polデータチェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bPolChkFlag == false)
                        {
                            if (i >= (int)LogInfo.InspNo.筆長狭物図形地番重複チェック && i <= (int)LogInfo.InspNo.ポリゴン構成チェック)
                            {
                                strOut = "";
                            }
                        }

                        //atrデータチェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bAtrChkFlag == false)
                        {
                            if (i >= (int)LogInfo.InspNo.筆属性重複地番チェック && i <= (int)LogInfo.InspNo.筆属性地図番号チェック)
                            {
                                strOut = "";
                            }
                        }

                        //cosデータチェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bCosChkFlag == false)
                        {
                            if (i >= (int)LogInfo.InspNo.共有者数チェック && i <= (int)LogInfo.InspNo.持分チェック)
                            {
                                strOut = "";
                            }
                        }

                        //undデータチェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bUndChkFlag == false)
                        {
                            if (i >= (int)LogInfo.InspNo.筆未構成地番重複チェック && i <= (int)LogInfo.InspNo.筆未構成地番数チェック)
                            {
                                strOut = "";
                            }
                        }

                        //linデータチェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bLinChkFlag == false)
                        {
                            if (i >= (int)LogInfo.InspNo.仮行政界線チェック && i <= (int)LogInfo.InspNo.折れ点数チェック)
                            {
                                strOut = "";
                            }
                        }

                        //headとmapの整合性チェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bHedMapChkFlag == false)
                        {
                            // Blanks check 34 (地区別＿地図番号情報チェック, cell S25), the one LogInfo
                            // drops for this flag.
                            if (i == (int)LogInfo.InspNo.地区別＿地図番号情報チェック)
                            {
                                strOut = "";
                            }
                        }

                        //点とmapの整合性チェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bPntMapChkFlag == false)
                        {
                            // The remaining flags blank one or a few named checks instead of a
                            // range.
                            if (i == (int)LogInfo.InspNo.筆界点＿地図番号情報チェック)
                            {
                                strOut = "";
                            }
                        }

                        //点とポリゴンの整合性チェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bPntPolChkFlag == false)
                        {
                            if (i == (int)LogInfo.InspNo.筆界点＿筆長狭物図形情報チェック)
                            {
                                strOut = "";
                            }
                        }

                        //点と図根点の整合性チェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bPntTcpChkFlag == false)
                        {
                            if (i == (int)LogInfo.InspNo.筆界点＿図根点情報チェック)
                            {
                                strOut = "";
                            }
                        }

                        //点と線の整合性チェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bPntLinChkFlag == false)
                        {
                            if (i == (int)LogInfo.InspNo.筆界点＿仮行政界線情報チェック)
                            {
                                strOut = "";
                            }
                        }

                        //図形属性間整合性チェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bFigZokChkFlag == false)
                        {
                            if (i == (int)LogInfo.InspNo.筆属性＿地図番号情報チェック || i == (int)LogInfo.InspNo.筆属性＿筆長狭物図形情報チェック)
                            {
                                strOut = "";
                            }
                        }

                        //属性間整合性チェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bZokChkFlag == false)
                        {
                            if (i == (int)LogInfo.InspNo.筆属性＿共有者情報チェック || i == (int)LogInfo.InspNo.筆未構成＿共有者情報チェック || i == (int)LogInfo.InspNo.筆属性＿筆未構成情報チェック)
                            {
                                strOut = "";
                            }
                        }

                        //headとpolの整合性チェックが選択されていない場合
                        if (objProcInfo.m_objCheckFlag.m_bHedPolChkFlag == false)
                        {
                            if (i == (int)LogInfo.InspNo.地区別_筆長狭物図形情報チェック)
                            {
                                strOut = "";
                            }
                        }
                        // Counts are written as text, or as an empty string for checks whose
                        // category was not selected.
                        objResultSheet.Cells(strOutCell).Value = strOut;
                    }

                    //エラーが０件の場合、１行多めに出力する
                    if (objInspInfo.m_iErrCnt == 0)
                    {
                        // The closing sentence goes in B27, or one row lower in B28 for the 街区
                        // template, and only when the total error count is zero.
                        strOutCell = "B27";

                        if (CheckDefine.m_objProcInfo.m_objCheckFlag.m_eDataType == CheckDefine.DataType.街区境界調査データ)
                        {
                            strOutCell = "B28";
                        }

                        objResultSheet.Cells(strOutCell).Value = "地籍調査成果データの検査を上記のとおり行った結果、検査した範囲内においてデータが正しく格納されています。";
                    }
                    
                    bSave = true;
                }

                if (bSave == true)
                {
                    // There is no cancel test here; after saving, the path is stored in
                    // m_strInspResultListPath and the workbook is opened.
                    objXMLCom.CloseSaveExcel(out strError);

                    CheckDefine.m_objProcInfo.m_strInspResultListPath = dstFilePath;
                    Process.Start(dstFilePath);
                }
                else
                {
                    MessageBox.Show(strError, "チェック", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    objXMLCom.CloseExcel(out strError);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "チェック", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //プログラム名
        private static string GetProgramName()
        {
            // Reads the version resource of the running assembly's file.
            System.Diagnostics.FileVersionInfo fileVersion =
                System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Only the product major and minor parts appear, e.g. product version 2.1.3 gives
            // Ver.2.1.
            return string.Format("フォーマットチェッカー Ver.{0}.{1}",
                                 fileVersion.ProductMajorPart, fileVersion.ProductMinorPart);
        }
    }
}
