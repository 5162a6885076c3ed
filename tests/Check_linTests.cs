/*
 * Exercises the lin checker once through a full run over the general sample, and otherwise by
 * calling Check_lin.Check_lin_Exec directly on a folder that holds only a lin file. In the direct
 * calls, the PROCINFO's list of target files decides whether point names are looked up at all.
 * With "pnt" listed, names are checked against m_objFudeTenDic, which the test fills itself
 * instead of running the pnt checker.
 */
using System.Collections.Generic;
using Xunit;

namespace FormatChecker.Tests
{
    /// <summary>
    /// 仮行政界線情報（lin）
    /// </summary>
    public class Check_linTests
    {
        [Fact]
        public void Run_PointMissingFromPnt()
        {
            var files = TestUtil.General();
            files["lin"][2] = "Ｐ９";
            string strDir = TestUtil.MakeFolder(files);
            TestUtil.Run(strDir);
            Assert.Contains(TestUtil.ReadLog(strDir), l => l.EndsWith(",01234_001_01.lin,3,点名称,筆界点情報に記録されていません。[行政界線の名称 \"境界一\"]"));
        }

        [Theory]
        [InlineData("境界一,2|Ｐ５|Ｐ６|境界二,1|Ｐ６", null)]
        [InlineData("境界一,3|Ｐ５|Ｐ６|境界二,1|Ｐ６", "lin,1,仮行政界点数,仮行政界点数と記録されている点名称の数が一致しません。[行政界線の名称 \"境界一\"]")]
        [InlineData("境界一,2|Ｐ５|Ｐ６|境界二,2|Ｐ６", "lin,4,仮行政界点数,仮行政界点数と記録されている点名称の数が一致しません。[行政界線の名称 \"境界二\"]")]
        [InlineData(",2|Ｐ５|Ｐ６", "lin,1,行政界線の名称,行政界線の名称が記録されていません。")]
        [InlineData("境界一,Ａ|Ｐ５|Ｐ６", "lin,1,仮行政界点数,記録されている値が指定のデータ型と異なります。")]
        [InlineData("境界一,2|Ｐ５|P6", "lin,3,点名称,記録されている値が指定のデータ型と異なります。")]
        [InlineData("境界一,2|Ｐ５|Ｐ７", "lin,3,点名称,筆界点情報に記録されていません。")]
        [InlineData("境界一,2,3|Ｐ５|Ｐ６", "lin,1,,記録されている項目数が正しくありません。")]
        public void LinRules(string strLin, string strExpected)
        {
            string strDir = TestUtil.MakeFolder(new Dictionary<string, string[]> { { "lin", strLin.Split('|') } });
            PROCINFO objProcInfo = TestUtil.NewProcInfo(strDir, CheckDefine.DataType.一般地籍調査データ, "lin", "pnt");
            // The lin lines record full-width Ｐ５ and Ｐ６ while these keys are half-width, yet the
            // clean case expects both names to be found.
            objProcInfo.m_objFudeTenDic.Add("P5", new POINT());
            objProcInfo.m_objFudeTenDic.Add("P6", new POINT());
            Check_lin.Check_lin_Exec(ref objProcInfo);
            List<string> logged = TestUtil.Logged(objProcInfo);
            if (strExpected == null)
            {
                Assert.Empty(logged);
                // The clean case has four lin lines but only two line records, so the count of 2
                // shows that m_iDataCnt counts header records only.
                Assert.Equal(2, objProcInfo.m_objExecInfoDic["lin"].m_iDataCnt);
            }
            else
            {
                // A prefix match is used because findings may end with a bracketed label that the
                // cases leave off.
                Assert.Contains(logged, l => l.StartsWith(strExpected));
            }
        }

        [Fact]
        public void WithoutPnt_PointsNotLookedUp()
        {
            // Ｐ９ is in no dictionary, so the empty log shows that names go unchecked when pnt is
            // not a target.
            string strDir = TestUtil.MakeFolder(new Dictionary<string, string[]> { { "lin", new[] { "境界一,1", "Ｐ９" } } });
            PROCINFO objProcInfo = TestUtil.NewProcInfo(strDir, CheckDefine.DataType.一般地籍調査データ, "lin");
            Check_lin.Check_lin_Exec(ref objProcInfo);
            Assert.Empty(TestUtil.Logged(objProcInfo));
        }
    }
}
