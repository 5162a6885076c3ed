/*
 * Tests the district header checks for general and block-boundary data. Full runs over a sample
 * folder check the log and the report workbook, which is read through ClosedXML. Direct runs use
 * CheckHed, which builds a folder holding only hed records, calls the checker that matches the
 * data type, and returns both the logged lines and the process info. Tests can then inspect the
 * stored header values, the block number list and the record count. Each hed record holds city
 * code, city name, district name, year-month, version, datum and coordinate system, plus a block
 * number for gaiku data.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Xunit;

namespace FormatChecker.Tests
{
    /// <summary>
    /// 地区別情報（hed）：Check_hed・Check_hed_Gaiku
    /// </summary>
    public class Check_hedTests
    {
        private const string FrameSize = ",01234_001_01.map,1,図郭Ｘ座標,図郭のサイズが 30㎝×40㎝ で記録されていません。[地図番号 \"Ａ０１１１－１\"]";

        // 図郭のＸ方向を 160 にした地図番号情報（縮尺 500 では 150 のはず）
        private static string[] WideFrameMap()
        {
            // At scale 500, the 30 cm by 40 cm frame spans 150 by 200, so the 200 span passes and
            // only the 160 span fails.
            return new[] { "Ａ０１１１－１,500,0.000,0.000,160.000,0.000,160.000,200.000,0.000,200.000,某市,1,1,２０１９０４,２０１９０５" };
        }

        // hed だけのフォルダで地区別情報チェックを直接呼ぶ
        private static List<string> CheckHed(CheckDefine.DataType eType, out PROCINFO objProcInfo, params string[] lines)
        {
            string strDir = TestUtil.MakeFolder(new Dictionary<string, string[]> { { "hed", lines } });
            objProcInfo = TestUtil.NewProcInfo(strDir, eType);
            if (eType == CheckDefine.DataType.街区境界調査データ)
            {
                Check_hed_Gaiku.Check_hed_Gaiku_Exec(ref objProcInfo);
            }
            else
            {
                Check_hed.Check_hed_Exec(ref objProcInfo);
            }
            return TestUtil.Logged(objProcInfo);
        }

        [Fact]
        public void General_Run_FillsReportHeaderAndMapFrameCheck()
        {
            var files = TestUtil.General();
            files["map"] = WideFrameMap();
            string strDir = TestUtil.MakeFolder(files);
            // bReport also writes the result report. No hed finding shows that the sample header
            // is valid, and cells D2 to D5 take city name, district name, year-month and version
            // from it. The frame finding shows that the map check runs alongside.
            TestUtil.Run(strDir, bReport: true);
            string[] log = TestUtil.ReadLog(strDir);
            Assert.DoesNotContain(log, l => l.Contains(".hed,"));
            Assert.Contains(log, l => l.EndsWith(FrameSize));
            IXLWorksheet ws = TestUtil.OpenSheet(strDir, "検査結果成績書_*.xlsx", "検査結果成績書");
            Assert.Equal("某市", ws.Cell("D2").GetString());
            Assert.Equal("某地区", ws.Cell("D3").GetString());
            Assert.StartsWith("2019年04月 ／ ", ws.Cell("D4").GetString());
            Assert.Equal("3.0", ws.Cell("D5").GetString());
        }

        [Fact]
        public void Gaiku_Run_CountsHedRecordsAndMapFrameCheck()
        {
            var files = TestUtil.Gaiku();
            files["map"] = WideFrameMap();
            string strDir = TestUtil.MakeFolder(files);
            // The same sample-based check for gaiku data, where the report also records the hed
            // record count.
            TestUtil.Run(strDir, bGaiku: true, bReport: true);
            string[] log = TestUtil.ReadLog(strDir);
            Assert.DoesNotContain(log, l => l.Contains(".hed,"));
            Assert.Contains(log, l => l.EndsWith(FrameSize));
            IXLWorksheet ws = TestUtil.OpenSheet(strDir, "検査結果成績書_*.xlsx", "検査結果成績書");
            Assert.Equal("某市", ws.Cell("D2").GetString());
            Assert.Equal("1", ws.Cell("M6").GetString());         // hed のレコード数
        }

        [Theory]
        [InlineData("09999", "hed,1,市区町村コード,ファイル名と市区町村コードが一致していません。[市区町村コード \"09999\"]")]
        [InlineData("０１２３４", "hed,1,市区町村コード,記録されている値が指定のデータ型と異なります。[市区町村コード \"０１２３４\"]")]
        [InlineData("", "hed,1,市区町村コード,データが格納されていません。[市区町村コード \"\"]")]
        public void CityCode_MustBeCodeOfFileName(string strCode, string strExpected)
        {
            PROCINFO objProcInfo;
            // The code must be half-width digits equal to the prefix of the file name
            // 01234_001_01. A valid but different code, full-width digits and an empty value each
            // give one finding quoting the raw value.
            List<string> logged = CheckHed(CheckDefine.DataType.一般地籍調査データ, out objProcInfo, strCode + ",某市,某地区,２０１９０４,3.0,1,9");
            Assert.Equal(new[] { strExpected }, logged);
        }

        [Theory]
        [InlineData("2.0", "hed,1,バージョン,バージョンが異なります。[市区町村コード \"01234\"]")]
        [InlineData("", "hed,1,バージョン,データが格納されていません。[市区町村コード \"01234\"]")]
        public void Version_Must_Be_3_0(string strVersion, string strExpected)
        {
            PROCINFO objProcInfo;
            // Anything other than 3.0 is reported, yet the value is stored as given, even when
            // empty.
            List<string> logged = CheckHed(CheckDefine.DataType.一般地籍調査データ, out objProcInfo, "01234,某市,某地区,２０１９０４," + strVersion + ",1,9");
            Assert.Equal(new[] { strExpected }, logged);
            Assert.Equal(strVersion, objProcInfo.m_objHeadInfo.m_strCF2000Version);
        }

        [Theory]
        [InlineData("２０１９０４", null, "2019/04")]
        [InlineData("２０１９１３", "日付の形式が正しくありません。", "")]
        [InlineData("２０１９４", "日付の形式が正しくありません。", "")]
        [InlineData("201904", "記録されている値が指定のデータ型と異なります。", "")]
        [InlineData("", "データが格納されていません。", "")]
        public void CreateYear_YearMonth(string strDate, string strMessage, string strStored)
        {
            PROCINFO objProcInfo;
            // The year-month must be six full-width digits with a real month, and ２０１９０４ is stored
            // as 2019/04. Month 13, five digits, half-width digits and a blank are each reported
            // and leave the stored value empty.
            List<string> logged = CheckHed(CheckDefine.DataType.一般地籍調査データ, out objProcInfo, "01234,某市,某地区," + strDate + ",3.0,1,9");
            Assert.Equal(strMessage == null ? new string[0] : new[] { "hed,1,作成年月," + strMessage + "[市区町村コード \"01234\"]" }, logged);
            Assert.Equal(strStored, objProcInfo.m_objHeadInfo.m_strCreateYear);
        }

        [Theory]
        [InlineData("2,9", null, 2)]
        [InlineData("3,9", "測地系,記録されている値が指定範囲外です。", 0)]
        [InlineData("Ａ,9", "測地系,記録されている値が指定のデータ型と異なります。", 0)]
        [InlineData("1,20", "座標系,記録されている値が指定範囲外です。", 1)]
        [InlineData("1,", "座標系,データが格納されていません。", 1)]
        public void Datum_And_CoordinateSystem(string strFields, string strMessage, int iSokuchi)
        {
            PROCINFO objProcInfo;
            // strFields fills datum and coordinate system. The datum is stored only when valid, so
            // 3 (out of range) and Ａ (wrong type) both leave 0. A bad coordinate system such as 20
            // does not clear a valid datum.
            List<string> logged = CheckHed(CheckDefine.DataType.一般地籍調査データ, out objProcInfo, "01234,某市,某地区,２０１９０４,3.0," + strFields);
            Assert.Equal(strMessage == null ? new string[0] : new[] { "hed,1," + strMessage + "[市区町村コード \"01234\"]" }, logged);
            Assert.Equal(iSokuchi, objProcInfo.m_objHeadInfo.m_iSokuchiSeika);
        }

        [Fact]
        public void SecondCoordinateSystem_Warns_HeadInfoFromFirstRecord()
        {
            PROCINFO objProcInfo;
            // Record 2 differs in city, district, year-month and datum but keeps system 9, and it
            // raises nothing. Record 3 changes the system to 10, which gives the warning. Header
            // values stay those of record 1, and all three records are counted.
            List<string> logged = CheckHed(CheckDefine.DataType.一般地籍調査データ, out objProcInfo,
                                           "01234,某市,某地区,２０１９０４,3.0,1,9", "01234,別市,別地区,２０２００５,3.0,2,9", "01234,某市,某地区,２０１９０４,3.0,1,10");
            Assert.Equal(new[] { "hed,3,座標系,（注意）複数の座標系が記録されています。[市区町村コード \"01234\"]" }, logged);
            Assert.Equal("某市", objProcInfo.m_objHeadInfo.m_strCityName);
            Assert.Equal("某地区", objProcInfo.m_objHeadInfo.m_strCheckAreaName);
            Assert.Equal("2019/04", objProcInfo.m_objHeadInfo.m_strCreateYear);
            Assert.Equal(1, objProcInfo.m_objHeadInfo.m_iSokuchiSeika);
            Assert.Equal(3, objProcInfo.m_objExecInfoDic["hed"].m_iDataCnt);
        }

        [Fact]
        public void FieldCount_PerDataType()
        {
            PROCINFO objProcInfo;
            // 一般は７項目、街区は８項目：少なければその先は見ない
            Assert.Equal(new[] { "hed,1,,記録されている項目数が正しくありません。", "hed,2,,記録されている項目数が正しくありません。" },
                         CheckHed(CheckDefine.DataType.一般地籍調査データ, out objProcInfo, "01234,某市,某地区,２０１９０４,3.0,1,9,１", "09999,某市,某地区,２０１９０４,3.0,1"));
            Assert.Equal(new[] { "hed,1,,記録されている項目数が正しくありません。" },
                         CheckHed(CheckDefine.DataType.街区境界調査データ, out objProcInfo, "09999,某市,某地区,２０１９０４,3.0,1,9"));
        }

        [Fact]
        public void BlockNumber_BlankWrongTypeDuplicate_ListFilled()
        {
            PROCINFO objProcInfo;
            // Blocks are １ (valid), a blank, half-width 2, a repeated １, then ２. Only valid first
            // occurrences enter the list, in file order, while all five records are counted.
            List<string> logged = CheckHed(CheckDefine.DataType.街区境界調査データ, out objProcInfo,
                                           "01234,某市,某地区,２０１９０４,3.0,1,9,１", "01234,某市,某地区,２０１９０４,3.0,1,9,",
                                           "01234,某市,某地区,２０１９０４,3.0,1,9,2", "01234,某市,某地区,２０１９０４,3.0,1,9,１",
                                           "01234,某市,某地区,２０１９０４,3.0,1,9,２");
            Assert.Equal(new[] { "hed,2,街区番号,街区番号が設定されていません。[街区番号 \"\"]",
                                 "hed,3,街区番号,記録されている値が指定のデータ型と異なります。[街区番号 \"2\"]",
                                 "hed,4,街区番号,街区番号が重複しています。[街区番号 \"１\"]" }, logged);
            Assert.Equal(new[] { "１", "２" }, objProcInfo.m_objGaikuBangouList);
            Assert.Equal(5, objProcInfo.m_objExecInfoDic["hed"].m_iDataCnt);
        }

        [Theory]
        [InlineData(new[] { "１" }, false)]
        [InlineData(new[] { "１", "２" }, true)]
        public void PolGaiku_ComparesBlockCountWithHed(string[] blocks, bool bMismatch)
        {
            var files = TestUtil.Gaiku();
            files["hed"] = blocks.Select(b => "01234,某市,某地区,２０１９０４,3.0,1,9," + b).ToArray();
            string strDir = TestUtil.MakeFolder(files);
            PROCINFO objProcInfo = TestUtil.NewProcInfo(strDir, CheckDefine.DataType.街区境界調査データ, "pnt", "pol");
            // hed runs first so that its block count is in place when pol compares it with the
            // block figures. Since a mismatch appears only when hed lists two blocks, the sample
            // pol holds a single block figure.
            Check_hed_Gaiku.Check_hed_Gaiku_Exec(ref objProcInfo);
            Check_pnt_Gaiku.Check_pnt_Gaiku_Exec(ref objProcInfo);
            Check_pol_Gaiku.Check_pol_Gaiku_Exec(ref objProcInfo);
            bool bLogged = TestUtil.Logged(objProcInfo).Contains("pol,0,街区図形,地区別情報の街区数と街区図形数が一致しません。");
            Assert.Equal(bMismatch, bLogged);
        }
    }
}
