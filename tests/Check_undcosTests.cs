/*
 * Covers the und (composing parcels of unsettled parcels) and cos (co-owners) checks and their
 * cross-checks with atr. Check runs Check_und and then Check_cos on one PROCINFO, because und adds
 * its composing parcels to m_objAtrShozaiChibanDic with the value "und" and cos then looks chibans
 * up there. The atr dictionaries are filled by FillAtr and by the cosChiban list. Any atr finding
 * that is due shows up in the log of these calls, as the cross-check cases assert. Dictionary keys
 * join code, code and chiban with "|".
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace FormatChecker.Tests
{
    /// <summary>
    /// 筆界未定構成筆属性情報（und）・共有者情報（cos）
    /// </summary>
    public class Check_undcosTests
    {
        /// <summary>
        /// Header of an unsettled-parcel block; cases append the number of composing parcels, as in
        /// Mitei + "2".
        /// </summary>
        private const string Mitei = "001,000,大字,小字,１２４,";                // 筆界未定地レコード（筆界未定地番数を足す）
        /// <summary>
        /// A composing-parcel record whose last field (0 here) is its co-owner flag; the last
        /// cross-check theory replaces that final character.
        /// </summary>
        private const string Kousei1 = "001,000,大字,小字,１２４－１,1,1,003,佐藤一郎,0";
        private const string Kousei2 = "001,000,大字,小字,１２４－２,1,1,004,佐藤二郎,0";
        /// <summary>
        /// Cases append the co-owner count and the owner record count, as in Fude + "2,2".
        /// </summary>
        private const string Fude = "001,000,大字,小字,１２３,";                 // 筆レコード（共有者数、所有者レコード数を足す）

        private static string Label(string strChiban)
        {
            // Swaps the "|" of a key for spaces, so key "001|000|１２３" pairs with [所在地番 "001 000
            // １２３"].
            return string.Format("[所在地番 \"001 000 {0}\"]", strChiban);
        }

        // 一般データの筆属性情報（１２３ 共有、１２４ 筆界未定地）から Check_atr が作る辞書
        private static void FillAtr(PROCINFO objProcInfo)
        {
            objProcInfo.m_objAtrShozaiChibanDic.Add("001|000|１２３", "atr");
            objProcInfo.m_objAtrShozaiChibanDic.Add("001|000|１２４", "atr");
            objProcInfo.m_objAtrCosShozaiChibanDic.Add("001|000|１２３", new object[] { 1, Label("１２３") });
            objProcInfo.m_objAtrKariShozaiChibanDic.Add("001|000|１２４", new object[] { 2, Label("１２４") });
        }

        // und と cos を CheckMain の順に直接呼ぶ（行は '|' 区切り、null はファイル無し）
        // bAtr：筆属性情報を検査対象にして辞書を埋める。cosChiban：共有者情報の有無が1の筆属性として足す地番
        private static List<string> Check(string strUnd, string strCos, bool bAtr, out PROCINFO objProcInfo, params string[] cosChiban)
        {
            var files = new Dictionary<string, string[]>();
            if (strUnd != null) files.Add("und", strUnd.Split('|'));
            if (strCos != null) files.Add("cos", strCos.Split('|'));
            string strDir = TestUtil.MakeFolder(files);
            // Without atr among the targets, the atr dictionaries stay empty and no und–atr
            // cross-check is made, as the last und cross-check case expects.
            objProcInfo = bAtr ? TestUtil.NewProcInfo(strDir, CheckDefine.DataType.一般地籍調査データ, "atr", "und", "cos")
                               : TestUtil.NewProcInfo(strDir, CheckDefine.DataType.一般地籍調査データ, "und", "cos");
            if (bAtr) FillAtr(objProcInfo);
            foreach (string strChiban in cosChiban)
            {
                objProcInfo.m_objAtrShozaiChibanDic.Add("001|000|" + strChiban, "atr");
                objProcInfo.m_objAtrCosShozaiChibanDic.Add("001|000|" + strChiban, new object[] { 3, Label(strChiban) });
            }
            Check_und.Check_und_Exec(ref objProcInfo);
            Check_cos.Check_cos_Exec(ref objProcInfo);
            return TestUtil.Logged(objProcInfo);
        }

        // strExt の行（null は全部）が、期待した行（'|' 区切り、null は無し）だけであること
        private static void AssertLogged(List<string> logged, string strExt, string strExpected)
        {
            // The trailing comma keeps one extension from matching a longer prefix. With strExt
            // null, atr lines are counted too.
            List<string> actual = logged.Where(l => strExt == null || l.StartsWith(strExt + ",")).ToList();
            string[] expected = strExpected == null ? new string[0] : strExpected.Split('|');
            // The count is compared first, so an unexpected extra line fails the test even if
            // every expected prefix is found. The failure message lists what was logged.
            Assert.True(expected.Length == actual.Count, string.Join("\n", actual));
            foreach (string e in expected)
            {
                Assert.Contains(actual, l => l.StartsWith(e));
            }
        }

        [Fact]
        public void Run_Und_MiteiSuuMismatch()
        {
            var files = TestUtil.General();
            files["und"][0] = Mitei + "3";
            string strDir = TestUtil.MakeFolder(files);
            TestUtil.Run(strDir);
            Assert.Contains(TestUtil.ReadLog(strDir), l => l.EndsWith(",01234_001_01.und,1,筆界未定地番数,筆界未定地番数と記録されている筆界未定地番の数が一致しません。" + Label("１２４")));
        }

        [Fact]
        public void Run_Cos_ShareSumWrong()
        {
            var files = TestUtil.General();
            files["cos"][2] = "002,山田花子,1,3";
            string strDir = TestUtil.MakeFolder(files);
            TestUtil.Run(strDir);
            Assert.Contains(TestUtil.ReadLog(strDir), l => l.EndsWith(",01234_001_01.cos,1,持分,持分の合計が正しくありません。" + Label("１２３")));
        }

        [Fact]
        public void GeneralSample_WithAtrDictionaries_NoFinding_UndFillsForCos()
        {
            var files = TestUtil.General();
            PROCINFO objProcInfo;
            List<string> logged = Check(string.Join("|", files["und"]), string.Join("|", files["cos"]), true, out objProcInfo);
            Assert.Empty(logged);
            Assert.Equal(1, objProcInfo.m_objExecInfoDic["und"].m_iDataCnt);
            Assert.Equal(1, objProcInfo.m_objExecInfoDic["cos"].m_iDataCnt);
            // The composing parcel １２４－２ was added by und, while １２４, already present from
            // FillAtr, keeps "atr" and was not overwritten.
            Assert.Equal("und", objProcInfo.m_objAtrShozaiChibanDic["001|000|１２４－２"]);
            Assert.Equal("atr", objProcInfo.m_objAtrShozaiChibanDic["001|000|１２４"]);
        }

        [Theory]
        // 筆界未定地番数：次の筆界未定地で、最後はファイルの終わりで照合
        [InlineData("und", Mitei + "1|" + Kousei1 + "|" + Kousei2 + "|001,000,大字,小字,１２５,1|001,000,大字,小字,１２５－１,1,1,003,佐藤一郎,0",
                    "und,1,筆界未定地番数,筆界未定地番数と記録されている筆界未定地番の数が一致しません。[所在地番 \"001 000 １２４\"]")]
        [InlineData("und", Mitei + "2|" + Kousei1 + "|" + Kousei2 + "|001,000,大字,小字,１２５,2|001,000,大字,小字,１２５－１,1,1,003,佐藤一郎,0",
                    "und,4,筆界未定地番数,筆界未定地番数と記録されている筆界未定地番の数が一致しません。[所在地番 \"001 000 １２５\"]")]
        [InlineData("und", Mitei + "Ａ|" + Kousei1, "und,1,筆界未定地番数,記録されている値が指定のデータ型と異なります。")]
        [InlineData("und", Mitei + "2|" + Kousei1 + "|" + Kousei2 + ",0", "und,3,,記録されている項目数が正しくありません。|und,1,筆界未定地番数,筆界未定地番数と")]
        [InlineData("und", Mitei + "1|" + Kousei1 + "|" + Mitei + "1|" + Kousei2, "und,3,仮地番,筆界未定仮地番が重複しています。")]
        [InlineData("und", Mitei + "1|" + Kousei1 + "|001,000,大字,小字,１２５,1|" + Kousei1, "und,4,地番,筆界未定地番が重複しています。")]
        // 共有者数・所有者レコード数
        [InlineData("cos", Fude + "2,2|001,山田太郎,1,2|002,山田花子,1,2|001,000,大字,小字,１２５,1,1|003,佐藤一郎,1,1", null)]
        [InlineData("cos", Fude + "2,3|001,山田太郎,1,2|002,山田花子,1,2", "cos,1,共有者数,共有者数と共有者レコード数が異なります。|cos,1,所有者レコード数,")]
        [InlineData("cos", Fude + "1,1|001,山田太郎,1,2|002,山田花子,1,2|001,000,大字,小字,１２５,1,1|003,佐藤一郎,1,1",
                    "cos,1,所有者レコード数,所有者レコード数と記録されている所有者の数が一致しません。[所在地番 \"001 000 １２３\"]")]
        [InlineData("cos", Fude + "2,2|001,山田太郎,1,2|002,山田花子,1,2|001,000,大字,小字,１２５,2,2|003,佐藤一郎,1,1",
                    "cos,4,所有者レコード数,所有者レコード数と記録されている所有者の数が一致しません。[所在地番 \"001 000 １２５\"]")]
        [InlineData("cos", Fude + "2,2|001,山田太郎,1,2|002,山田花子,1", "cos,3,,記録されている項目数が正しくありません。[所在地番 \"001 000 １２３\"]|cos,1,所有者レコード数,|cos,1,持分,")]
        public void CountsAndDuplicates(string strExt, string strLines, string strExpected)
        {
            PROCINFO objProcInfo;
            List<string> logged = strExt == "und" ? Check(strLines, null, false, out objProcInfo)
                                                  : Check(null, strLines, true, out objProcInfo, "１２５");
            AssertLogged(logged, strExt, strExpected);
        }

        [Theory]
        // 構成筆の 筆状態,地目,所有者コード,所有者氏名
        [InlineData("2,85,003,佐藤一郎", null)]
        [InlineData("1,25,003,佐藤一郎", "und,2,地目,地目は 0～24、81～92 です。")]
        [InlineData("1,81,003,佐藤一郎", "und,2,地目,筆状態が 1(筆) の場合、地目は 0～24 です。")]
        [InlineData("3,24,,", "und,2,地目,筆状態が 3(長狭物) の場合、地目は 81～92 です。")]
        [InlineData("3,81,,", null)]
        [InlineData("5,0,,", null)]
        [InlineData("2,1,,佐藤一郎", "und,2,所有者コード,筆状態が 3(長狭物)、4(除外地)および 5(他行政区)以外の場合、所有者コードが必要です。")]
        [InlineData("1,1,003,", "und,2,所有者氏名,筆状態が 3(長狭物)、4(除外地)および 5(他行政区)以外の場合、所有者氏名が必要です。")]
        [InlineData("6,1,003,佐藤一郎", "und,2,筆状態,記録されている値が指定範囲外です。")]
        public void Und_JimokuAndShoyuusha_ByFudeJyoutai(string strFields, string strExpected)
        {
            PROCINFO objProcInfo;
            // Wraps strFields in a block for １２４ that claims one composing parcel, １２４－１, so only
            // the rules on that single line can be reported.
            List<string> logged = Check(Mitei + "1|001,000,大字,小字,１２４－１," + strFields + ",0", null, false, out objProcInfo);
            AssertLogged(logged, "und", strExpected);
        }

        [Theory]
        // 所有者ごとの 持分の分子,持分の分母
        [InlineData("1,2|1,2", null)]
        [InlineData("1,2|1,3", "cos,1,持分,持分の合計が正しくありません。")]
        [InlineData("1,10|1,10|1,10|1,10|1,10|1,10|1,10|1,10|1,10|1,10", null)]               // 小数で足すと 1 にならない
        [InlineData("2147483646,2147483647|1,2147483646", "cos,1,持分,持分の合計が正しくありません。")]  // 小数で足すと 1 になる
        [InlineData("3,2", "cos,2,持分の分子,持分の分子が大きすぎます。|cos,1,持分,持分の合計が正しくありません。")]
        [InlineData("0,2|1,2", "cos,2,持分の分子,記録されている値が指定範囲外です。")]             // 使えない持分があれば合計は見ない
        [InlineData("1,2|1,Ｂ", "cos,3,持分の分母,記録されている値が指定のデータ型と異なります。")]
        public void Cos_Mochibun(string strShares, string strExpected)
        {
            // Exact totals are expected. Ten tenths make exactly one. 2147483646/2147483647 +
            // 1/2147483646 = 1 + 1/(2147483647 × 2147483646), about 2.2e-19 above one, which is
            // far below the gap between one and the next double, so a double sum would show one.
            string[] shares = strShares.Split('|');
            string strCos = Fude + shares.Length + "," + shares.Length + "|" + string.Join("|", shares.Select(s => "001,山田太郎," + s));
            PROCINFO objProcInfo;
            List<string> logged = Check(null, strCos, true, out objProcInfo);
            AssertLogged(logged, "cos", strExpected);
        }

        [Theory]
        // 筆界未定地の仮地番が筆属性（筆状態3）に無い ⇔ 筆属性（筆状態3）の仮地番が筆界未定地に無い
        [InlineData("001,000,大字,小字,１２５,1|" + Kousei1, true,
                    "und,1,仮地番,同一仮地番の情報が筆属性情報に記録されていません。|atr,2,地番,同一仮地番の筆界未定構成筆属性情報が見つかりません。[所在地番 \"001 000 １２４\"]")]
        // 構成筆の地番が筆属性にある
        [InlineData(Mitei + "1|001,000,大字,小字,１２３,1,1,003,佐藤一郎,0", true, "und,2,地番,同一地番の情報が筆属性情報に記録されています。")]
        // 筆属性情報が検査対象に無ければ照合しない
        [InlineData("001,000,大字,小字,１２５,1|" + Kousei1, false, null)]
        public void Und_CrossChecksWithAtr(string strUnd, bool bAtr, string strExpected)
        {
            PROCINFO objProcInfo;
            List<string> logged = Check(strUnd, null, bAtr, out objProcInfo);
            AssertLogged(logged, null, strExpected);
        }

        [Theory]
        // 構成筆１２４－１の共有者情報の有無、共有者情報の筆レコードの地番、期待する行、筆属性＿・筆未構成＿共有者情報チェックの件数
        [InlineData("0", "１２５", "cos,1,地番,共有者情報の地番が、筆属性情報または筆界未定構成筆属性情報に記録されていません。|atr,1,共有者情報の有無,共有者情報が見つかりません。[所在地番 \"001 000 １２３\"]", 2, 0)]
        [InlineData("0", "１２４", "cos,1,地番,共有者情報が存在するのに、「共有者情報の有無」が 0（無）で記録されています。|atr,1,共有者情報の有無,共有者情報が見つかりません。", 2, 0)]
        [InlineData("0", "１２４－１", "cos,1,地番,共有者情報が存在するのに、「共有者情報の有無」が 0（無）で記録されています。|atr,1,共有者情報の有無,共有者情報が見つかりません。", 1, 1)]
        [InlineData("1", "１２３", "und,2,共有者情報の有無,共有者情報が見つかりません。[所在地番 \"001 000 １２４－１\"]", 0, 1)]
        [InlineData("1", "１２３|１２４－１", null, 0, 0)]
        public void Cos_CrossChecksWithAtrAndUnd(string strKyouyuu, string strChiban, string strExpected, int iZokusei, int iMikousei)
        {
            // Sets the co-owner flag of １２４－１ to strKyouyuu; １２４－２ keeps 0.
            string strUnd = Mitei + "2|" + Kousei1.Substring(0, Kousei1.Length - 1) + strKyouyuu + "|" + Kousei2;
            // One cos parcel per chiban, each with two owners at 1/2, so the counts and totals
            // pass and only cross-check findings remain.
            string strCos = string.Join("|", strChiban.Split('|').Select(s => "001,000,大字,小字," + s + ",2,2|001,山田太郎,1,2|002,山田花子,1,2"));
            PROCINFO objProcInfo;
            List<string> logged = Check(strUnd, strCos, true, out objProcInfo);
            AssertLogged(logged, null, strExpected);
            INSP_RESULT_INFO objInspResultInfo;
            // GetInspResultInfo tallies findings per inspection number. With flag 0 and cos for
            // １２５, the unknown-chiban finding and atr's missing co-owner finding for １２３ both fall
            // under 筆属性＿共有者情報チェック, giving 2. When cos names １２４－１, its finding moves to
            // 筆未構成＿共有者情報チェック, giving 1 and 1.
            LogInfo.GetInspResultInfo(objProcInfo, out objInspResultInfo);
            Assert.Equal(iZokusei, objInspResultInfo.m_objErrorCntList[(int)LogInfo.InspNo.筆属性＿共有者情報チェック]);
            Assert.Equal(iMikousei, objInspResultInfo.m_objErrorCntList[(int)LogInfo.InspNo.筆未構成＿共有者情報チェック]);
        }
    }
}
