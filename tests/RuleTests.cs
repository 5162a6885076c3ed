/*
 * Pins down the rules the checkers depend on by calling CheckComFunc, Check_pol and LogInfo
 * directly, without going through the selection screen. Map number, parcel number, date and frame
 * cases call static helpers with inline data. The polygon and log tests first build a temporary
 * folder and a PROCINFO through TestUtil.NewProcInfo, which also resets the static LogInfo and
 * CheckDefine state. They then read back what was logged with TestUtil.Logged. Because that state
 * is static, these tests rely on the assembly-wide setting in TestUtil.cs that runs tests one at a
 * time.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace FormatChecker.Tests
{
    /// <summary>
    /// 仕事が頼る規則：CheckComFunc の地図番号・地番・日付・図形、Check_pol の図形構成、LogInfo の並び
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Each case gives a scale, a map number and whether it should pass. The expected shape
        /// changes with scale: 250 needs a second branch such as A0111-1-4 and rejects a single
        /// branch, 1000 and 2500 take five characters, and 2500 also needs a final 0.
        /// </summary>
        [Theory]
        [InlineData(500, "Ａ０１１１－１", true)]
        [InlineData(500, "A0111-1", true)]
        [InlineData(500, "A0161-1", false)]         // 4桁目は 1～5
        [InlineData(500, "A0111-5", false)]         // 枝番は 1～4
        [InlineData(500, "A01111", false)]          // '-' が無い
        [InlineData(250, "A0111-1-4", true)]
        [InlineData(250, "A0111-1", false)]
        [InlineData(1000, "A0155", true)]
        [InlineData(2500, "A0140", true)]
        [InlineData(2500, "A0141", false)]          // 拡大図は末尾 0
        [InlineData(5000, "Z99", true)]
        public void MapNoCheck_FormatByScale(int iScale, string strMapNo, bool bExpected)
        {
            // The number goes through ToHankaku first, so the full-width first row and its
            // half-width twin must give the same result.
            Assert.Equal(bExpected, CheckComFunc.MapNoCheck(iScale, CheckComFunc.ToHankaku(strMapNo)));
        }

        /// <summary>
        /// CheckChiban returns a kind code rather than a bool. The rows expect 0 for an acceptable
        /// number, 1 when letters appear, 2 for a provisional name outside the allowed set and 3
        /// for an empty branch.
        /// </summary>
        [Theory]
        [InlineData("123", 0)]
        [InlineData("123-4", 0)]
        [InlineData("12A", 1)]                      // アルファベット
        [InlineData("道路", 0)]                     // 許される仮地番
        [InlineData("山林", 2)]                     // 設定基準以外の仮地番
        [InlineData("道路-1", 0)]
        [InlineData("123-", 3)]                     // 空の枝番
        [InlineData("不1", 0)]                      // 先頭の不を除いて数値
        [InlineData("不A1", 1)]                     // 先頭の不を除いてアルファベット
        public void CheckChiban_Kinds(string strChiban, int iExpected)
        {
            Assert.Equal(iExpected, CheckComFunc.CheckChiban(strChiban));
        }

        /// <summary>
        /// A year-month value passes only as four digits, a slash and two digits, with the month
        /// from 01 to 12 and a non-zero year.
        /// </summary>
        [Theory]
        [InlineData("2019/04", true)]
        [InlineData("2019/12", true)]
        [InlineData("2019/13", false)]
        [InlineData("2019/00", false)]
        [InlineData("0000/04", false)]
        [InlineData("2019/4", false)]
        [InlineData("20a9/04", false)]
        [InlineData("2019/0a", false)]              // 最後の文字も数字か見る
        public void DateCheckSeireki_YearMonth(string strDate, bool bExpected)
        {
            // The second argument is 0 in every case, so only this mode of DateCheckSeireki is
            // covered here.
            Assert.Equal(bExpected, CheckComFunc.DateCheckSeireki(strDate, 0));
        }

        [Fact]
        public void Frame_InsideAndOnTheLine()
        {
            // POINT behaves as a value type here, so array elements start at (0,0) and only
            // non-zero coordinates are set. This gives corners (0,0), (150,0), (150,200) and
            // (0,200).
            POINT[] p = new POINT[4];
            p[1].m_dX = 150; p[2].m_dX = 150; p[2].m_dY = 200; p[3].m_dY = 200;
            // (10,10) lies inside the 150 by 200 frame, while (160,10) is past its right edge at x
            // = 150.
            Assert.True(CheckComFunc.CheckIO(p[0], p[1], p[2], p[3], 10, 10));
            Assert.False(CheckComFunc.CheckIO(p[0], p[1], p[2], p[3], 160, 10));
            // CheckLinePoint is true on an edge: (150,100) sits on the right side, while (149,100)
            // is one unit inside and so is not on the line.
            Assert.True(CheckComFunc.CheckLinePoint(p[0], p[1], p[2], p[3], 150, 100));
            Assert.False(CheckComFunc.CheckLinePoint(p[0], p[1], p[2], p[3], 149, 100));
        }

        // 筆・長狭物図形情報の１筆分（筆界点は P1(10,10) P2(50,10) P3(50,50) P4(10,50)、右回り）
        [Theory]
        [InlineData("１２３,5|Ｐ１,1|Ｐ２,1|Ｐ３,1|Ｐ４,1|Ｐ１,0", null)]
        [InlineData("１２３,3|Ｐ１,1|Ｐ２,1|Ｐ１,0", "pol,1,筆界点数,筆図形の場合、4以上の筆界点が必要です。")]
        [InlineData("１２３,5|Ｐ１,1|Ｐ２,1|Ｐ３,1|Ｐ１,0", "pol,1,筆界点数,筆界点数と記録されている筆界点の数が一致しません。")]
        [InlineData("１２３,5|Ｐ１,1|Ｐ２,1|Ｐ３,1|Ｐ４,1|Ｐ２,0", "pol,6,筆界点名称,筆図形の始点と終点の名称が異なります。")]
        [InlineData("１２３,5|Ｐ１,1|Ｐ２,1|Ｐ３,1|Ｐ４,1|Ｐ１,1", "pol,6,線分種別,筆図形の終点の線分種別が 0（最終点）となっていません。")]
        [InlineData("１２３,5|Ｐ１,1|Ｐ２,1|Ｐ３,1|Ｐ２,1|Ｐ１,0", "pol,3,線分種別,往復線分の線分種別が 5（区切線）となっていません。")]
        [InlineData("１２３,5|Ｐ１,1|Ｐ４,1|Ｐ３,1|Ｐ２,1|Ｐ１,0", "pol,1,筆界点名称,筆図形が左回りで構成されています。")]
        [InlineData("１２３,5|Ｐ１,1|Ｐ２,1|Ｐ４,1|Ｐ３,1|Ｐ１,0", "pol,1,筆界点名称,図形の構成が正しくありません。")]
        [InlineData("１２３,5|Ｐ１,1|Ｐ２,1|Ｐ９,1|Ｐ４,1|Ｐ１,0", "pol,4,筆界点名称,筆界点が筆界点情報に記録されていません。")]
        [InlineData("１２３,5,9|Ｐ１,1|Ｐ２,1|Ｐ３,1|Ｐ４,1|Ｐ１,0", "pol,1,,記録されている項目数が正しくありません。")]
        public void Pol_OutlineRules(string strPol, string strExpected)
        {
            // Each case is one parcel record with '|' between file lines. The first line is a
            // header holding the parcel number and the point count, and the rest are pairs of
            // point name and segment kind.
            List<string> lines = new List<string>(strPol.Split('|'));
            // With this prefix the header becomes 001,000,大字,小字,１２３,5, and the stored key asserted
            // below comes from its first two fields and the parcel number.
            lines[0] = "001,000,大字,小字," + lines[0];
            string strDir = TestUtil.MakeFolder(new Dictionary<string, string[]> { { "pol", lines.ToArray() } });
            PROCINFO objProcInfo = TestUtil.NewProcInfo(strDir, CheckDefine.DataType.一般地籍調査データ, "pol", "pnt");
            // The points are registered under half-width names P1 to P4 while the file uses
            // full-width names, so the clean case only passes if the lookup matches across the two
            // forms. Ｐ９ has no entry, which the not-recorded case relies on.
            double[,] xy = { { 10, 10 }, { 50, 10 }, { 50, 50 }, { 10, 50 } };
            for (int i = 0; i < 4; i++)
            {
                objProcInfo.m_objFudeTenDic.Add("P" + (i + 1), new POINT { m_iNo = i + 1, m_dX = xy[i, 0], m_dY = xy[i, 1] });
            }
            // Check_pol_Exec reads the pol file together with the point dictionary filled above.
            Check_pol.Check_pol_Exec(ref objProcInfo);
            List<string> logged = TestUtil.Logged(objProcInfo);
            // A null expectation means a clean record: nothing is logged and the parcel is stored
            // under its header fields joined with '|'.
            if (strExpected == null)
            {
                Assert.Empty(logged);
                Assert.True(objProcInfo.m_objPolShozaiChibanDic.ContainsKey("001|000|１２３"));
            }
            else
            {
                Assert.Contains(logged, l => l.StartsWith(strExpected));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]                         // 同じファイルの行番号付きの記録しか無い
        public void LogWrite_LineZeroGoesAheadOfItsFile(bool bOtherFileFirst)
        {
            PROCINFO objProcInfo = TestUtil.NewProcInfo(TestUtil.MakeFolder(new Dictionary<string, string[]>()), CheckDefine.DataType.一般地籍調査データ, "map", "pnt");
            if (bOtherFileFirst) LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, "map", 2, "縮尺", LogInfo.ErrMess.データが格納されていません);
            LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, "pnt", 3, "Ｘ座標", LogInfo.ErrMess.データが格納されていません);
            LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, "pnt", 5, "Ｘ座標", LogInfo.ErrMess.データが格納されていません);
            LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, "pnt", 0, "ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります);
            // Each entry is cut at the comma after the line number; the search starts at index 4,
            // just past the three-letter extension and its comma. This leaves strings like
            // "pnt,3". The false case skips the map entry in the expected list.
            Assert.Equal(new[] { "map,2", "pnt,0", "pnt,3", "pnt,5" }.Skip(bOtherFileFirst ? 0 : 1), TestUtil.Logged(objProcInfo).ConvertAll(l => l.Substring(0, l.IndexOf(',', 4))));
        }

        [Fact]
        public void LogWriteInsert_KeepsLineOrderAndFileOrder()
        {
            // The extensions are given as pol, atr, cos, and the expected list below keeps entries
            // grouped in that same file order.
            PROCINFO objProcInfo = TestUtil.NewProcInfo(TestUtil.MakeFolder(new Dictionary<string, string[]>()), CheckDefine.DataType.一般地籍調査データ, "pol", "atr", "cos");
            LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, "pol", 2, "地番", LogInfo.ErrMess.データが格納されていません);
            LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, "pol", 8, "地番", LogInfo.ErrMess.データが格納されていません);
            LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, "atr", 1, "地番", LogInfo.ErrMess.データが格納されていません);
            LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, "cos", 1, "地番", LogInfo.ErrMess.データが格納されていません);
            // Inserted entries are expected to land among the existing ones by line number: pol 5
            // goes between 2 and 8, pol 20 goes after 8, and atr 3 goes after atr 1 but before
            // cos.
            LogInfo.LogWriteInsert(LogInfo.InspNo.筆属性＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, "pol", 5, "地番", LogInfo.ErrMess.同一地番の情報が筆属性情報に記録されていません, "");
            LogInfo.LogWriteInsert(LogInfo.InspNo.筆属性＿筆長狭物図形情報チェック, LogInfo.ErrorKind.エラー, "pol", 20, "地番", LogInfo.ErrMess.同一地番の情報が筆属性情報に記録されていません, "");
            LogInfo.LogWriteInsert(LogInfo.InspNo.筆属性＿共有者情報チェック, LogInfo.ErrorKind.エラー, "atr", 3, "地番", LogInfo.ErrMess.共有者情報が見つかりません, "");
            Assert.Equal(new[] { "pol,2", "pol,5", "pol,8", "pol,20", "atr,1", "atr,3", "cos,1" }, TestUtil.Logged(objProcInfo).ConvertAll(l => l.Substring(0, l.IndexOf(',', 4))));
        }
    }
}
