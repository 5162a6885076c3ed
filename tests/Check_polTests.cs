/*
 * Covers pol checking, mainly how Check_pol_Gaiku assembles gaiku outlines from blocks made of a
 * header record followed by point-name records. It also covers the point-count type check that
 * Check_pol_Gaiku shares with Check_pol. RunGaiku takes the gaiku sample and swaps in pol (and pnt
 * when given). On one PROCINFO it calls hed, then pnt only if pnt is a target, then pol, so what
 * the earlier checkers recorded is there when pol runs. Results are read from
 * m_objGaikuKouseiChibanList (one entry per outline) and m_objGaikuTenJyoutai0List.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace FormatChecker.Tests
{
    /// <summary>
    /// 筆・長狭物図形情報（pol）：Check_pol_Gaiku（街区）の街区図形の構成と、Check_pol（一般）と共通の筆界点数
    /// </summary>
    public class Check_polTests
    {
        /// <summary>
        /// The prefix given to every header record. The resulting chiban keys join these codes with
        /// "|", as in "001|000|１２３".
        /// </summary>
        private const string Header = "001,000,大字,小字,";

        // 街区のサンプル一式の pol（pnt を渡せばそれも）を差し替え、hed、pnt（実行対象の時）、pol の順にチェッカーを直接呼ぶ
        private static PROCINFO RunGaiku(string[] pol, string[] pnt, bool bPnt = true)
        {
            var files = TestUtil.Gaiku();
            files["pol"] = pol;
            // When pnt is null, the sample's own pnt is kept.
            files["pnt"] = pnt ?? files["pnt"];
            string strDir = TestUtil.MakeFolder(files);
            // The target list decides whether pnt is checked and whether point states are
            // available to pol.
            PROCINFO objProcInfo = TestUtil.NewProcInfo(strDir, CheckDefine.DataType.街区境界調査データ, bPnt ? new[] { "pnt", "pol" } : new[] { "pol" });
            Check_hed_Gaiku.Check_hed_Gaiku_Exec(ref objProcInfo);
            if (bPnt)
            {
                Check_pnt_Gaiku.Check_pnt_Gaiku_Exec(ref objProcInfo);
            }
            Check_pol_Gaiku.Check_pol_Gaiku_Exec(ref objProcInfo);
            return objProcInfo;
        }

        // "|" 区切りの pol の行。地番で始まる行（見出し）には大字・小字を前に付ける
        private static string[] Pol(string strPol)
        {
            // char.IsDigit is true for full-width digits too, so "１２３,5" becomes
            // "001,000,大字,小字,１２３,5", while point lines starting with Ｐ are left as they are. The
            // empty-string test keeps l[0] from throwing on a blank line.
            return strPol.Split('|').Select(l => l != "" && char.IsDigit(l[0]) ? Header + l : l).ToArray();
        }

        // 筆界点情報（pnt）が実行対象でなくても、点の状態は引かずに街区図形を閉じて数える
        [Theory]
        [InlineData("１２３,5|Ｐ１,1|Ｐ２,1|Ｐ３,1|Ｐ４,1|Ｐ１,0")]
        [InlineData("１２３,1|Ｐ１,0")]
        public void Gaiku_WithoutPnt_OutlineChecked(string strPol)
        {
            PROCINFO objProcInfo = RunGaiku(Pol(strPol), null, false);
            Assert.Empty(TestUtil.Logged(objProcInfo));
            // A five-point outline returning to Ｐ１ and a one-point block each give exactly one
            // outline.
            Assert.Single(objProcInfo.m_objGaikuKouseiChibanList);
        }

        // 崩れたレコードは指摘して、後に続く街区図形（地番１２３）を調べ終える
        [Theory]
        [InlineData("", "pol,1,,記録されている項目数が正しくありません。")]                                           // 先頭行が空
        [InlineData("１２２,1|,0", "pol,2,筆界点名称,データが格納されていません。[所在地番 \"001 000 １２２\"]")]     // 筆界点名称が全て空
        public void Gaiku_BrokenRecord_LoggedAndNextBlockChecked(string strBroken, string strExpected)
        {
            PROCINFO objProcInfo = RunGaiku(Pol(strBroken + "|１２３,5|Ｐ１,1|Ｐ２,1|Ｐ３,1|Ｐ４,1|Ｐ１,0"), null);
            Assert.Contains(strExpected, TestUtil.Logged(objProcInfo));
            // The only outline holds just １２３, so the broken block before it contributed nothing.
            Assert.Equal(new[] { "001|000|１２３" }, objProcInfo.m_objGaikuKouseiChibanList.Single().m_objChibanList);
        }

        // 筆界点数が Int32 に収まらない数字でも、例外にせず型の誤りとして指摘する（一般・街区）
        [Theory]
        [InlineData(CheckDefine.DataType.一般地籍調査データ)]
        [InlineData(CheckDefine.DataType.街区境界調査データ)]
        public void FudeTenNo_BeyondInt32_Logged(CheckDefine.DataType eType)
        {
            // 99999999999 is larger than Int32.MaxValue, which is 2147483647.
            string strDir = TestUtil.MakeFolder(new Dictionary<string, string[]> { { "pol", Pol("１２３,99999999999|Ｐ１,0") } });
            PROCINFO objProcInfo = TestUtil.NewProcInfo(strDir, eType, "pol");
            if (eType == CheckDefine.DataType.街区境界調査データ)
            {
                Check_pol_Gaiku.Check_pol_Gaiku_Exec(ref objProcInfo);
            }
            else
            {
                Check_pol.Check_pol_Exec(ref objProcInfo);
            }
            Assert.Contains("pol,1,筆界点数,記録されている値が指定のデータ型と異なります。[所在地番 \"001 000 １２３\"]", TestUtil.Logged(objProcInfo));
        }

        // 点の状態が 0 の筆界点を持つ地番だけを、２レコードに分かれていても１度だけ控える
        [Theory]
        [InlineData("0", 1)]
        [InlineData("1", 0)]
        public void Gaiku_TenJyoutai0List_ByPointState(string strJyoutai, int iExpected)
        {
            // Keeps each sample pnt line up to and including its last comma, then replaces the
            // last field (the point state) with strJyoutai.
            string[] pnt = TestUtil.Gaiku()["pnt"].Select(l => l.Substring(0, l.LastIndexOf(',') + 1) + strJyoutai).ToArray();
            PROCINFO objProcInfo = RunGaiku(Pol("１２３,3|Ｐ１,1|Ｐ２,1|Ｐ３,0|１２３,3|Ｐ３,1|Ｐ４,1|Ｐ１,0"), pnt);
            Assert.Empty(TestUtil.Logged(objProcInfo));
            // Enumerable.Repeat gives one key for state 0 and an empty sequence for state 1, so a
            // chiban met in two records must still be listed once.
            Assert.Equal(Enumerable.Repeat("001|000|１２３", iExpected), objProcInfo.m_objGaikuTenJyoutai0List);
        }
    }
}
