/*
 * Exercises tcp checking by calling Check_tcp_Exec on a folder holding only a tcp file and
 * comparing the exact list of logged lines, so both the findings and their order are fixed. One
 * full run also covers how tcp points serve pnt. Findings are logged rather than returned: every
 * direct call asserts a return value of 0, even when lines are reported. Stored points land in
 * m_objZukonTenDic, keyed by the name as recorded, and only the first record of a name is kept.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace FormatChecker.Tests
{
    /// <summary>
    /// 図根点等情報（tcp）のチェック
    /// </summary>
    public class Check_tcpTests
    {
        // tcp だけのフォルダで Check_tcp を直接呼び、登録されたログを返す
        private static List<string> CheckTcp(params string[] lines)
        {
            PROCINFO objProcInfo;
            // Overload for cases that only need the log.
            return CheckTcp(out objProcInfo, lines);
        }

        private static List<string> CheckTcp(out PROCINFO objProcInfo, params string[] lines)
        {
            string strDir = TestUtil.MakeFolder(new Dictionary<string, string[]> { { "tcp", lines } });
            objProcInfo = TestUtil.NewProcInfo(strDir, CheckDefine.DataType.一般地籍調査データ, "tcp");
            // Asserting 0 here, for faulty input too, pins down that findings never change the
            // return value.
            Assert.Equal(0, Check_tcp.Check_tcp_Exec(ref objProcInfo));
            return TestUtil.Logged(objProcInfo);
        }

        [Fact]
        public void Job15_Tcp_SharedPointFoundAndDuplicateReported()
        {
            var files = TestUtil.General();
            files["tcp"] = files["tcp"].Concat(new[] { "Ｔ２,120.000,120.000,,4,9," }).ToArray();
            string strDir = TestUtil.MakeFolder(files);
            TestUtil.Run(strDir);
            string[] log = TestUtil.ReadLog(strDir);
            // 筆界点Ｐ１の図根点等の兼用Ｔ１は図根点情報で見つかる
            Assert.DoesNotContain(log, l => l.Contains(".pnt,"));
            // Cutting each line at ",01234" drops whatever the log puts before the file name,
            // leaving fixed text to compare in order.
            Assert.Equal(new[]
            {
                ",01234_001_01.tcp,3,等級又は次数,図根点種別が 4(地籍図根三角点) の場合、等級又は次数は 0～3 です。[図根点名称 \"Ｔ２\"]",
                ",01234_001_01.tcp,3,図根点名称,図根点名称が重複しています。[図根点名称 \"Ｔ２\"]",
            }, log.Where(l => l.Contains(".tcp,")).Select(l => l.Substring(l.IndexOf(",01234"))));
        }

        [Fact]
        public void Duplicates_NameAndCoordinates_FirstRecordKept()
        {
            PROCINFO objProcInfo;
            // Ｔ３'s "10.0,10" equals Ｔ１'s 10.000,10.000 as numbers and is reported on the Y item.
            // Ｔ４ matches only in X and passes. Ｔ５, which lacks X, gets only the missing-data
            // finding.
            List<string> logged = CheckTcp(out objProcInfo,
                "Ｔ１,10.000,10.000,,1,0,",
                "Ｔ１,20.000,20.000,,1,0,",          // 名称重複
                "Ｔ３,10.0,10,,1,0,",                // 座標重複（数値として同じ）
                "Ｔ４,10.000,20.000,,1,0,",          // Ｘだけ同じ
                "Ｔ５,,10.000,,1,0,");               // Ｘ未記録は座標比較しない
            Assert.Equal(new[]
            {
                "tcp,2,図根点名称,図根点名称が重複しています。[図根点名称 \"Ｔ１\"]",
                "tcp,3,Ｙ座標,座標値が重複しています。[図根点名称 \"Ｔ３\"]",
                "tcp,5,Ｘ座標,データが格納されていません。[図根点名称 \"Ｔ５\"]",
            }, logged);
            // 記録されたままの名称で、最初のレコードが格納される
            Assert.Equal(new[] { "Ｔ１", "Ｔ３", "Ｔ４", "Ｔ５" }, objProcInfo.m_objZukonTenDic.Keys);
            // The second Ｔ１ was not stored, while Ｔ３ and Ｔ５ were stored despite their findings.
            // The stored Ｔ１ carries the first record's number and coordinates.
            POINT pnt = objProcInfo.m_objZukonTenDic["Ｔ１"];
            Assert.Equal(1, pnt.m_iNo);
            Assert.Equal(10.0, pnt.m_dX);
            Assert.Equal(10.0, pnt.m_dY);
            // All five records are counted, including the duplicate that was not stored.
            Assert.Equal(5, objProcInfo.m_objExecInfoDic["tcp"].m_iDataCnt);
        }

        // 図根点種別毎の等級又は次数（null は指摘なし）
        [Theory]
        [InlineData("1", "3", null)]
        [InlineData("1", "4", "図根点種別が 1(基本三角点) の場合、等級又は次数は 0～3 です。")]
        [InlineData("4", "4", "図根点種別が 4(地籍図根三角点) の場合、等級又は次数は 0～3 です。")]
        [InlineData("5", "0", null)]
        [InlineData("5", "4", "図根点種別が 5(地籍図根多角点) の場合、等級又は次数は 0～3 です。")]
        [InlineData("6", "2", null)]
        [InlineData("6", "3", "図根点種別が 6(細部図根点) の場合、等級又は次数は 0～2 です。")]
        [InlineData("7", "3", "図根点種別が 7(細部放射点) の場合、等級又は次数は 0～2 です。")]
        [InlineData("11", "1", null)]
        [InlineData("11", "0", "図根点種別が11(電子基準点) の場合、等級又は次数は 1 です。")]
        [InlineData("16", "3", "図根点種別が16(都市部官民境界基本三角点) の場合、等級又は次数は 0～2 です。")]
        [InlineData("17", "3", "図根点種別が17(都市部官民境界基本多角点) の場合、等級又は次数は 0～2 です。")]
        [InlineData("18", "3", "図根点種別が 18(都市部官民境界基本細部点) の場合、等級又は次数は 0～2 です。")]
        [InlineData("19", "3", "図根点種別が 19(山村境界基本三角点) の場合、等級又は次数は 0～2 です。")]
        [InlineData("20", "3", "図根点種別が 20(山村境界基本多角点) の場合、等級又は次数は 0～2 です。")]
        [InlineData("21", "-1", "図根点種別が 21(山村境界基本細部点) の場合、等級又は次数は 0～2 です。")]
        [InlineData("2", "9", null)]
        [InlineData("15", "9", null)]
        public void TokyuJisuu_RangeByShubetsu(string strShubetsu, string strTokyu, string strExpected)
        {
            // The cases pin these ranges: types 1, 4 and 5 allow 0–3; types 6, 7 and 16–21 allow
            // 0–2, so -1 fails for type 21; type 11 needs exactly 1; types 2 and 15 accept 9, so
            // their grade goes unreported.
            List<string> logged = CheckTcp(string.Format("Ｔ１,10.000,10.000,,{0},{1},", strShubetsu, strTokyu));
            Assert.Equal(strExpected == null ? new string[0] : new[] { "tcp,1,等級又は次数," + strExpected + "[図根点名称 \"Ｔ１\"]" }, logged);
        }

        // 項目の型・必須・範囲（期待は "項目名,メッセージ"、null は指摘なし）
        [Theory]
        [InlineData(",10.000,10.000,,1,0,", "図根点名称,データが格納されていません。")]
        [InlineData("T1,10.000,10.000,,1,0,", "図根点名称,記録されている値が指定のデータ型と異なります。")]
        [InlineData("Ｔ１,,10.000,,1,0,", "Ｘ座標,データが格納されていません。")]
        [InlineData("Ｔ１,10.0000,10.000,,1,0,", "Ｘ座標,記録されている値が指定のデータ型と異なります。")]
        [InlineData("Ｔ１,10.000,,,1,0,", "Ｙ座標,データが格納されていません。")]
        [InlineData("Ｔ１,10.000,ａ,,1,0,", "Ｙ座標,記録されている値が指定のデータ型と異なります。")]
        [InlineData("Ｔ１,10.000,10.000,12.500,1,0,", null)]
        [InlineData("Ｔ１,10.000,10.000,ａ,1,0,", "標高,記録されている値が指定のデータ型と異なります。")]
        [InlineData("Ｔ１,10.000,10.000,,,0,", "図根点種別,データが格納されていません。")]
        [InlineData("Ｔ１,10.000,10.000,,ａ,0,", "図根点種別,記録されている値が指定のデータ型と異なります。")]
        [InlineData("Ｔ１,10.000,10.000,,0,0,", "図根点種別,記録されている値が指定範囲外です。")]
        [InlineData("Ｔ１,10.000,10.000,,22,9,", "図根点種別,記録されている値が指定範囲外です。")]
        [InlineData("Ｔ１,10.000,10.000,,1,,", "等級又は次数,データが格納されていません。")]
        [InlineData("Ｔ１,10.000,10.000,,1,ａ,", "等級又は次数,記録されている値が指定のデータ型と異なります。")]
        [InlineData("Ｔ１,10.000,10.000,,1,0,２０１９０４", null)]
        [InlineData("Ｔ１,10.000,10.000,,1,0,201904", "測量年月,記録されている値が指定のデータ型と異なります。")]
        [InlineData("Ｔ１,10.000,10.000,,1,0,２０１９１３", "測量年月,日付の形式が正しくありません。")]
        [InlineData("Ｔ１,10.000,10.000,,1,0,２０１９", "測量年月,日付の形式が正しくありません。")]
        public void Fields_TypesAndRanges(string strLine, string strExpected)
        {
            // For X, three decimals pass and four fail. Half-width text fails the type check for
            // the name and for the year-month, while a full-width year-month of the wrong form
            // gets a date-format finding. Types 0 and 22 are out of range, and an empty elevation
            // passes.
            List<string> logged = CheckTcp(strLine);
            if (strExpected == null)
            {
                Assert.Empty(logged);
            }
            else
            {
                // The label uses the first field as written, so the empty-name case expects [図根点名称
                // ""].
                Assert.Equal(new[] { string.Format("tcp,1,{0}[図根点名称 \"{1}\"]", strExpected, strLine.Split(',')[0]) }, logged);
            }
        }

        [Fact]
        public void FieldCount_TooManyStillChecked()
        {
            PROCINFO objProcInfo;
            // Record 1 has one field too many and record 2 one too few. Record 1 is still checked
            // (grade 4 with type 1) and stored, while record 2 gets only the field-count finding
            // and is not stored.
            List<string> logged = CheckTcp(out objProcInfo, "Ｔ１,10.000,10.000,,1,4,,", "Ｔ２,20.000,20.000,,1,0");
            Assert.Equal(new[]
            {
                "tcp,1,,記録されている項目数が正しくありません。",
                "tcp,1,等級又は次数,図根点種別が 1(基本三角点) の場合、等級又は次数は 0～3 です。[図根点名称 \"Ｔ１\"]",
                "tcp,2,,記録されている項目数が正しくありません。",
            }, logged);
            Assert.Equal(new[] { "Ｔ１" }, objProcInfo.m_objZukonTenDic.Keys);
        }
    }
}
