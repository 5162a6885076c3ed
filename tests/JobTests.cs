/*
 * Runs the program end to end, one test per job, through TestUtil.Run with options for starting,
 * data type, report output, cancelling, clearing the log and unticking a check box. Each test
 * writes a sample folder, sometimes with one fault, then reads three things: the RunResult
 * (status, messages and progress), the log file, and the Excel workbooks, which are opened through
 * ClosedXML and read cell by cell. The status values combine whether checks ran, whether errors
 * were found, and whether a report was written.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Xunit;

namespace FormatChecker.Tests
{
    /// <summary>
    /// JOBS.md の仕事ごとに、プログラムと同じ入口（CheckMain.Exec と画面）から１本ずつ
    /// </summary>
    public class JobTests
    {
        // 筆界点６の標識区分を範囲外にした一般データ（データ範囲チェックが１件）
        private static Dictionary<string, string[]> GeneralWithPntFault()
        {
            var files = TestUtil.General();
            files["pnt"][5] = "Ｐ６,10.000,90.000,,1,9,1,２０１９０４,1,1,";
            return files;
        }

        // 全角数字
        private static string Wide(int i)
        {
            // Shifts each character by the gap from '0' to '０', so 12 gives "１２"; callers pass
            // only positive numbers.
            return string.Concat(i.ToString().Select(c => (char)(c - '0' + '０')));
        }

        private const string PntFault = ",01234_001_01.pnt,6,標識区分,記録されている値が指定範囲外です。[筆界点名称 \"Ｐ６\"]";

        [Fact]
        public void Job01_Dialog_Cancel_ReturnsUncheckedAndWritesNothing()
        {
            string strDir = TestUtil.MakeFolder(TestUtil.General());
            // With bStart false the dialog is cancelled: the status stays unchecked and the folder
            // keeps just the nine files it was made with.
            TestUtil.RunResult r = TestUtil.Run(strDir, bStart: false);
            Assert.Equal(CheckStatus.未チェック, r.Status);
            Assert.False(r.IsGaiku);
            Assert.Equal(9, Directory.GetFiles(strDir).Length);
        }

        private const string Closing = "地籍調査成果データの検査を上記のとおり行った結果、検査した範囲内においてデータが正しく格納されています。";

        [Fact]
        public void Job02_General_CleanSample_ReportHeaderCountsAndClosing()
        {
            string strDir = TestUtil.MakeFolder(TestUtil.General());
            TestUtil.RunResult r = TestUtil.Run(strDir, bReport: true);
            Assert.Equal(CheckStatus.チェック済_エラーなし_成績表あり, r.Status);
            Assert.False(r.IsGaiku);
            Assert.Contains("エラーデータは、ありませんでした。", r.Messages);
            Assert.Empty(TestUtil.ReadLog(strDir));
            // Besides the header cells in column D, each file's record count sits in the M and S
            // columns of rows 2–5 in the order of the comment below, and the error count is in M6.
            // The pnt count of 6 is the sample's six pnt lines.
            IXLWorksheet ws = TestUtil.OpenSheet(strDir, "検査結果成績書_*.xlsx", "検査結果成績書");
            Assert.Equal(new[] { "某市", "某地区", "3.0", "フォーマットチェッカー Ver.3.0" }, new[] { "D2", "D3", "D5", "D6" }.Select(c => ws.Cell(c).GetString()));
            Assert.StartsWith("2019年04月 ／ ", ws.Cell("D4").GetString());
            // atr pol map cos tcp pnt und lin、エラー件数
            Assert.Equal(new[] { "2", "2", "1", "1", "2", "6", "1", "1", "0" },
                         new[] { "M2", "S2", "M3", "S3", "M4", "S4", "M5", "S5", "M6" }.Select(c => ws.Cell(c).GetString()));
            // The closing sentence appears only when nothing was found. It sits in B27 here and in
            // B28 on the gaiku sheet.
            Assert.Equal(Closing, ws.Cell("B27").GetString());
        }

        [Fact]
        public void Job03_Gaiku_CleanSample_ReportWithHedCount()
        {
            string strDir = TestUtil.MakeFolder(TestUtil.Gaiku());
            TestUtil.RunResult r = TestUtil.Run(strDir, bGaiku: true, bReport: true);
            Assert.True(r.IsGaiku);
            Assert.Equal(CheckStatus.チェック済_エラーなし_成績表あり, r.Status);
            Assert.Empty(TestUtil.ReadLog(strDir));
            IXLWorksheet ws = TestUtil.OpenSheet(strDir, "検査結果成績書_*.xlsx", "検査結果成績書");
            // The gaiku sheet's layout differs from the general one, with rows for hed among the
            // counts.
            Assert.Equal(new[] { "1", "1", "1", "2", "4", "1", "0", "0" },
                         new[] { "M2", "S2", "M3", "M4", "S4", "M6", "S6", "F26" }.Select(c => ws.Cell(c).GetString()));
            Assert.Equal(Closing, ws.Cell("B28").GetString());
        }

        [Fact]
        public void Job04_MissingFile_StopsChecks()
        {
            var files = GeneralWithPntFault();
            files.Remove("pol");
            string strDir = TestUtil.MakeFolder(files);
            TestUtil.RunResult r = TestUtil.Run(strDir);
            Assert.Equal(CheckStatus.未チェック_エラーあり_成績表なし, r.Status);
            string[] log = TestUtil.ReadLog(strDir);
            Assert.Contains(log, l => l.EndsWith(",01234_001_01.pol,0,,ファイルが見つかりません。"));
            Assert.DoesNotContain(log, l => l.Contains(".pnt,"));
        }

        [Fact]
        public void Job05_ErrorList_PagesOf31()
        {
            var files = TestUtil.General();
            // 図郭内の使われない筆界点を35点、どれも標識区分を範囲外にする
            files["pnt"] = files["pnt"].Concat(Enumerable.Range(1, 35).Select(i => string.Format("Ｑ{0},{1}.000,100.000,,1,9,1,２０１９０４,1,1,", Wide(i), i))).ToArray();
            string strDir = TestUtil.MakeFolder(files);
            TestUtil.Run(strDir);
            IXLWorksheet ws = TestUtil.OpenSheet(strDir, "エラーリスト_*.xlsx", "エラーリスト");
            Assert.Equal("01234_001_01.pnt", ws.Cell("A3").GetString());
            Assert.Equal("7", ws.Cell("D3").GetString());
            Assert.Equal("標識区分", ws.Cell("E3").GetString());
            Assert.StartsWith("記録されている値が指定範囲外です。", ws.Cell("G3").GetString());
            Assert.Equal("", ws.Cell("A4").GetString());
            Assert.Equal("1", ws.Cell("M34").GetString());
            // ２ページ目：見出しを作り直し、ファイル名を再び出す
            Assert.Equal("エラーリスト", ws.Cell("A35").GetString());
            Assert.Equal("01234_001_01.pnt", ws.Cell("A37").GetString());
            Assert.Equal("38", ws.Cell("D37").GetString());
            Assert.Equal("41", ws.Cell("D40").GetString());
            // Page 2's number sits in M68, 34 rows below M34, and a single print area spans both
            // pages.
            Assert.Equal("2", ws.Cell("M68").GetString());
            // 印刷範囲は全ページで１つ（ページごとの範囲と重ねると２度印刷される）
            Assert.Equal(new[] { "A1:M68" }, ws.PageSetup.PrintAreas.Select(a => a.RangeAddress.ToStringRelative()));
        }

        [Fact]
        public void Job06_InspectionReport_CountsPerFileAndCheck()
        {
            string strDir = TestUtil.MakeFolder(GeneralWithPntFault());
            TestUtil.RunResult r = TestUtil.Run(strDir, bReport: true);
            Assert.Equal(CheckStatus.チェック済_エラーあり_成績表あり, r.Status);
            IXLWorksheet ws = TestUtil.OpenSheet(strDir, "検査結果成績書_*.xlsx", "検査結果成績書");
            Assert.Equal("フォーマットチェッカー Ver.3.0", ws.Cell("D6").GetString());
            // The single pnt finding shows in the error count and under データ範囲チェック (F11). B27 stays
            // empty because findings exist.
            Assert.Equal("1", ws.Cell("M3").GetString());         // map
            Assert.Equal("6", ws.Cell("S4").GetString());         // pnt
            Assert.Equal("2", ws.Cell("S2").GetString());         // pol
            Assert.Equal("1", ws.Cell("F11").GetString());        // データ範囲チェック
            Assert.Equal("0", ws.Cell("S9").GetString());         // 項目書式チェック
            Assert.Equal("1", ws.Cell("M6").GetString());         // エラー件数
            Assert.Equal("", ws.Cell("B27").GetString());
        }

        [Fact]
        public void Job07_NoFindings_SaysSoAndWritesNoList()
        {
            string strDir = TestUtil.MakeFolder(TestUtil.General());
            TestUtil.RunResult r = TestUtil.Run(strDir);
            Assert.Equal(CheckStatus.チェック済_エラーなし_成績表なし, r.Status);
            Assert.Equal(new[] { "エラーデータは、ありませんでした。" }, r.Messages);
            // Nothing was found and no report was asked for, so no workbook is written at all.
            Assert.Empty(Directory.GetFiles(strDir, "*.xlsx"));
        }

        [Fact]
        public void Job08_Cancel_StopsTheRun()
        {
            var files = TestUtil.General();
            // 30000 points make the run long enough to cancel while the checks are under way. i %
            // 150 and i / 150 keep X in 0–149 and Y in 0–200, inside the 150 × 200 frame; for
            // example, i = 151 sits at (1, 1).
            files["pnt"] = Enumerable.Range(1, 30000).Select(i => string.Format("Ｑ{0},{1}.000,{2}.000,,1,1,1,２０１９０４,1,1,", Wide(i), i % 150, i / 150)).ToArray();
            string strDir = TestUtil.MakeFolder(files);
            // The cancel leaves the status unchecked, the progress shows that a checking stage was
            // reached, and the log stays empty.
            TestUtil.RunResult r = TestUtil.Run(strDir, bCancel: true);
            Assert.Equal(CheckStatus.未チェック, r.Status);
            Assert.Contains(r.Progress, p => p.EndsWith("チェック中"));
            Assert.Empty(TestUtil.ReadLog(strDir));
        }

        [Fact]
        public void Job09_LogFile_AppendedOrCleared()
        {
            string strDir = TestUtil.MakeFolder(GeneralWithPntFault());
            TestUtil.Run(strDir);
            // A second run appends to the same log, giving two copies of the finding. bClearLog
            // empties the log first, leaving one.
            TestUtil.Run(strDir);
            Assert.Equal(2, TestUtil.ReadLog(strDir).Count(l => l.EndsWith(PntFault)));
            TestUtil.Run(strDir, bClearLog: true);
            Assert.Equal(1, TestUtil.ReadLog(strDir).Count(l => l.EndsWith(PntFault)));
        }

        [Fact]
        public void Job10_UntickedGroup_DroppedAndBlank()
        {
            var files = GeneralWithPntFault();
            string strDir = TestUtil.MakeFolder(files);
            // Unticking HaniShoshikiCB drops the range checks, so the pnt fault disappears and the
            // run reports no errors. On the sheet, the dropped check's cells are blank rather than
            // 0, while F9, for a check that ran, still reads 0.
            TestUtil.RunResult r = TestUtil.Run(strDir, bReport: true, untick: "HaniShoshikiCB");
            Assert.Contains("エラーデータは、ありませんでした。", r.Messages);
            Assert.DoesNotContain(TestUtil.ReadLog(strDir), l => l.EndsWith(PntFault));
            IXLWorksheet ws = TestUtil.OpenSheet(strDir, "検査結果成績書_*.xlsx", "検査結果成績書");
            Assert.Equal("", ws.Cell("F11").GetString());
            Assert.Equal("", ws.Cell("S11").GetString());
            Assert.Equal("0", ws.Cell("F9").GetString());
        }

        [Fact]
        public void Job10_HedMapUnticked_BlanksOnlyItsCell()
        {
            string strDir = TestUtil.MakeFolder(GeneralWithPntFault());
            // Unticking Check_hed_map_CB blanks only S25; the other check cells still read 0.
            TestUtil.Run(strDir, bReport: true, untick: "Check_hed_map_CB");
            IXLWorksheet ws = TestUtil.OpenSheet(strDir, "検査結果成績書_*.xlsx", "検査結果成績書");
            Assert.Equal("", ws.Cell("S25").GetString());
            Assert.Equal(new[] { "0", "0", "0", "0" }, new[] { "F9", "F10", "S9", "S10" }.Select(c => ws.Cell(c).GetString()));
        }

        [Fact]
        public void Job10_MapUnticked_FrameSizeDroppedAndBlank()
        {
            var files = TestUtil.General();
            // Moving the right-hand corners to X = 151 makes the frame 151 wide, a frame-size
            // fault. With Check_map_CB unticked, nothing about the frame size is logged and F13
            // and S13 stay blank.
            files["map"][0] = files["map"][0].Replace("150.000,0.000,150.000,200.000", "151.000,0.000,151.000,200.000");
            string strDir = TestUtil.MakeFolder(files);
            TestUtil.Run(strDir, bReport: true, untick: "Check_map_CB");
            Assert.DoesNotContain(TestUtil.ReadLog(strDir), l => l.Contains("図郭のサイズ"));
            IXLWorksheet ws = TestUtil.OpenSheet(strDir, "検査結果成績書_*.xlsx", "検査結果成績書");
            Assert.Equal(new[] { "", "" }, new[] { "F13", "S13" }.Select(c => ws.Cell(c).GetString()));
        }

        [Fact]
        public void Job11_Preview_NoReport_Warns()
        {
            string strDir = TestUtil.MakeFolder(TestUtil.General());
            // CheckDefine.m_objProcInfo is static and shared by every run, so clearing its report
            // path here leaves Preview with no report to open. Drive runs the preview and collects
            // its messages.
            CheckDefine.m_objProcInfo.m_strInspResultListPath = "";
            TestUtil.RunResult r = TestUtil.Drive(new TestUtil.RunResult(), () => ResultList.Preview(TestUtil.HedPath(strDir)));
            Assert.Equal(new[] { "検査結果成績書はありません。" }, r.Messages);
        }

        [Fact]
        public void Job13_Map_DateChecked()
        {
            var files = TestUtil.General();
            // The first survey year-month is replaced by a full-width value of the wrong form,
            // which is reported as a date-format finding.
            files["map"][0] = files["map"][0].Replace("２０１９０４,２０１９０５", "２０１９１３,２０１９０５");
            string strDir = TestUtil.MakeFolder(files);
            TestUtil.Run(strDir);
            Assert.Contains(TestUtil.ReadLog(strDir), l => l.EndsWith(",01234_001_01.map,1,調査年月(1),日付の形式が正しくありません。[地図番号 \"Ａ０１１１－１\"]"));
        }

        [Fact]
        public void Job14_Pnt_OutsideFrame()
        {
            var files = TestUtil.General();
            files["pnt"] = files["pnt"].Concat(new[] { "Ｐ７,300.000,300.000,,1,1,1,２０１９０４,1,1," }).ToArray();
            string strDir = TestUtil.MakeFolder(files);
            TestUtil.Run(strDir);
            Assert.Contains(TestUtil.ReadLog(strDir), l => l.EndsWith(",01234_001_01.pnt,7,筆界点座標,筆界点の座標が図郭外です。[筆界点名称 \"Ｐ７\"]"));
        }

        [Fact]
        public void Job16_Pol_OutlineNotClosed()
        {
            var files = TestUtil.General();
            files["pol"][5] = "Ｐ２,0";
            string strDir = TestUtil.MakeFolder(files);
            TestUtil.Run(strDir);
            Assert.Contains(TestUtil.ReadLog(strDir), l => l.EndsWith(",01234_001_01.pol,6,筆界点名称,筆図形の始点と終点の名称が異なります。[所在地番 \"001 000 １２３\"]"));
        }
    }
}
