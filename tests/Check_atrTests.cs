/*
 * Tests the parcel attribute checks for general and block-boundary data, either through a full run
 * over a sample folder or by calling the checker directly on a folder holding only atr records.
 * For direct calls, RunAtr builds the folder and the process info with atr plus any extra targets.
 * The test then seeds the shared dictionaries and lists that other checkers read or fill, and Exec
 * dispatches on the data type and returns what was logged. Expected log lines read extension, line
 * number, field, then message with the lot label.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace FormatChecker.Tests
{
    /// <summary>
    /// 筆属性情報（atr）：Check_atr（一般）と Check_atr_Gaiku（街区）
    /// </summary>
    public class Check_atrTests
    {
        /// <summary>
        /// The lot label that the checker appends to findings on lot 123; its three codes are the
        /// first, second and fifth fields of a record.
        /// </summary>
        private const string Label123 = "[所在地番 \"001 000 １２３\"]";

        // atr だけ（必要なら pol、map も）を実行対象にしてチェッカーを直接呼ぶ
        private static PROCINFO RunAtr(CheckDefine.DataType eType, string[] atr, params string[] exts)
        {
            string strDir = TestUtil.MakeFolder(new Dictionary<string, string[]> { { "atr", atr } });
            // Extra extensions become run targets. Cross-checks against pol or map run only when
            // that extension is listed, as MapNo_CountAndLookup shows with tcp.
            return TestUtil.NewProcInfo(strDir, eType, new[] { "atr" }.Concat(exts).ToArray());
        }

        private static List<string> Exec(PROCINFO objProcInfo)
        {
            // The block-boundary type has its own checker because its records carry an extra
            // block-number field.
            if (objProcInfo.m_objCheckFlag.m_eDataType == CheckDefine.DataType.街区境界調査データ)
            {
                Check_atr_Gaiku.Check_atr_Gaiku_Exec(ref objProcInfo);
            }
            else
            {
                Check_atr.Check_atr_Exec(ref objProcInfo);
            }
            return TestUtil.Logged(objProcInfo);
        }

        // 一般：地目・地図番号・図形のない地番（と、サンプル由来の指摘が他にないこと）
        [Fact]
        public void General_Run_ReportsAtrFindings()
        {
            var files = TestUtil.General();
            files["pnt"][0] = "Ｐ１,10.000,10.000,,1,1,1,２０１９０４,1,1,";
            files["atr"][0] = "001,000,大字,小字,１２３,1,30,001,山田太郎,1,1,Ａ０２２２－１";
            files["atr"] = files["atr"].Concat(new[] { "001,000,大字,小字,１２５,1,1,005,鈴木三郎,0,1,Ａ０１１１－１" }).ToArray();
            string strDir = TestUtil.MakeFolder(files);
            TestUtil.Run(strDir);
            string[] log = TestUtil.ReadLog(strDir);
            Assert.Contains(log, l => l.EndsWith(",01234_001_01.atr,1,地目,地目は 0～24、81～92 です。" + Label123));
            Assert.Contains(log, l => l.EndsWith(",01234_001_01.atr,1,地図番号,地図番号が地図番号情報に記録されていません。" + Label123));
            Assert.Contains(log, l => l.EndsWith(",01234_001_01.atr,3,地番,同一地番の情報が筆・長狭物図形情報に記録されていません。[所在地番 \"001 000 １２５\"]"));
            // Exactly three atr findings means the sample's own records raise none, and the pol
            // side stays silent.
            Assert.Equal(3, log.Count(l => l.Contains(".atr,")));
            Assert.DoesNotContain(log, l => l.Contains(".pol,"));
        }

        // 街区：筆状態 10 は街区だけの値で、線分種別 6、7 の街区図形が要る
        [Fact]
        public void Gaiku_Run_FudeJyoutai10WithoutSenbun67()
        {
            var files = TestUtil.Gaiku();
            // Gaiku records carry a block number (here １) between the co-owner flag and the map
            // number count. State 10 on lot 123 is expected to be reported because no segment of
            // type 6 or 7 backs it.
            files["atr"][0] = "001,000,大字,小字,１２３,10,1,001,山田太郎,0,１,1,Ａ０１１１－１";
            string strDir = TestUtil.MakeFolder(files);
            TestUtil.Run(strDir, bGaiku: true);
            Assert.Contains(TestUtil.ReadLog(strDir), l => l.EndsWith(",01234_001_01.atr,1,筆状態,筆状態が筆・長狭物図形情報と適合しません。" + Label123));
        }

        // 地目の範囲と筆状態ごとの範囲（null：指摘なし）
        [Theory]
        [InlineData("1", "24", null)]
        [InlineData("1", "25", "地目は 0～24、81～92 です。")]
        [InlineData("2", "93", "地目は 0～24、81～92 です。")]
        [InlineData("1", "81", "筆状態が 1(筆) の場合、地目は 0～24 です。")]
        [InlineData("4", "92", "筆状態が 4(表示登記) の場合、地目は 0～24 です。")]
        [InlineData("3", "1", "筆状態が 3(筆界未定地) の場合、地目は 0 です。")]
        [InlineData("6", "24", "筆状態が 6(長狭物) の場合、地目は 81～92 です。")]
        [InlineData("6", "81", null)]
        [InlineData("2", "81", null)]
        public void Chimoku_ByFudeJyoutai(string strJyoutai, string strChimoku, string strMess)
        {
            // Fields six and seven hold the parcel state and the land category. Only atr is a
            // target, so neither the pol relation nor the map lookup runs, and the record can
            // raise only a category finding. For example, state 1 with category 81 passes the
            // overall range 0–24 or 81–92, but state 1 narrows the range to 0–24, which gives the
            // state-specific message.
            PROCINFO objProcInfo = RunAtr(CheckDefine.DataType.一般地籍調査データ,
                new[] { string.Format("001,000,大字,小字,１２３,{0},{1},001,山田太郎,0,1,Ａ０１１１－１", strJyoutai, strChimoku) });
            List<string> logged = Exec(objProcInfo);
            Assert.Equal(strMess == null ? new string[0] : new[] { "atr,1,地目," + strMess + Label123 }, logged);
        }

        // 所有者コード・氏名は筆状態 6、3（街区は 10 も）以外で必須
        [Theory]
        [InlineData(CheckDefine.DataType.一般地籍調査データ, "1", "0", "筆状態が 6(長狭物)および 3(筆界未定地)以外の場合、")]
        [InlineData(CheckDefine.DataType.一般地籍調査データ, "3", "0", null)]
        [InlineData(CheckDefine.DataType.一般地籍調査データ, "6", "81", null)]
        [InlineData(CheckDefine.DataType.街区境界調査データ, "10", "0", null)]
        [InlineData(CheckDefine.DataType.街区境界調査データ, "2", "0", "筆状態が 6(長狭物)、3(筆界未定地)、10(街区境界未定)以外の場合、")]
        public void Shoyuusha_RequiredByFudeJyoutai(CheckDefine.DataType eType, string strJyoutai, string strChimoku, string strMess)
        {
            // Owner code and owner name are left empty. Gaiku records insert block number １ before
            // the map count. Registering that block and lot 123's segment entry below keeps the
            // block-number and state-10 checks quiet, so only owner findings can appear.
            string strGaiku = eType == CheckDefine.DataType.街区境界調査データ ? "１," : "";
            PROCINFO objProcInfo = RunAtr(eType,
                new[] { string.Format("001,000,大字,小字,１２３,{0},{1},,,0,{2}1,Ａ０１１１－１", strJyoutai, strChimoku, strGaiku) });
            objProcInfo.m_objGaikuBangouList.Add("１");
            objProcInfo.m_objGaikuSenbun67List.Add("001|000|１２３");
            List<string> logged = Exec(objProcInfo);
            // Each missing field is reported separately, code before name, with the same
            // state-dependent prefix. State 10 is exempt only for gaiku data.
            Assert.Equal(strMess == null ? new string[0] : new[] { "atr,1,所有者コード," + strMess + "所有者コードが必要です。" + Label123,
                                                                    "atr,1,所有者氏名," + strMess + "所有者氏名が必要です。" + Label123 }, logged);
        }

        // 地図番号数と地図番号、地図番号情報（map が実行対象のときだけ）
        [Theory]
        [InlineData("0", "map", "atr,1,地図番号数,地図番号が記録されていません。")]
        [InlineData("2,Ａ０１１１－１", "map", "atr,1,地図番号数,地図番号数と記録されている地図番号の数が一致しません。")]
        [InlineData("1,Ａ０２２２－１", "map", "atr,1,地図番号,地図番号が地図番号情報に記録されていません。")]
        [InlineData("1,Ａ０２２２－１", "tcp", null)]
        [InlineData("2,Ａ０１１１－１,Ａ０１１１－２", "map", null)]
        public void MapNo_CountAndLookup(string strMap, string strExt, string strExpected)
        {
            // strMap supplies the map number count and the numbers that follow it, and two numbers
            // are registered in the map info below. Count 2 with a single number gives the count
            // mismatch. Count 1 with an unregistered number is flagged only when map is the extra
            // target, so with tcp nothing is logged.
            PROCINFO objProcInfo = RunAtr(CheckDefine.DataType.一般地籍調査データ,
                new[] { "001,000,大字,小字,１２３,1,1,001,山田太郎,0," + strMap }, strExt);
            objProcInfo.m_objMapInfoDic.Add("Ａ０１１１－１", new POINT[4]);
            objProcInfo.m_objMapInfoDic.Add("Ａ０１１１－２", new POINT[4]);
            List<string> logged = Exec(objProcInfo);
            Assert.Equal(strExpected == null ? new string[0] : new[] { strExpected + Label123 }, logged);
        }

        // 重複地番と、後のチェッカーが読む辞書（共有者 1 → cos、筆状態 3 → und）
        [Fact]
        public void Dictionaries_FilledOnce_DuplicateAndShortRecordLogged()
        {
            // Record 3 repeats lot 123, and record 4 stops after the co-owner flag with ten fields
            // instead of twelve; the short record is logged with an empty field name and no label.
            PROCINFO objProcInfo = RunAtr(CheckDefine.DataType.一般地籍調査データ, new[] {
                "001,000,大字,小字,１２３,1,1,001,山田太郎,1,1,Ａ０１１１－１",
                "001,000,大字,小字,１２４,3,0,,,0,1,Ａ０１１１－１",
                "001,000,大字,小字,１２３,3,0,,,1,1,Ａ０１１１－１",
                "001,000,大字,小字,１２６,1,1,001,山田太郎,1" });
            List<string> logged = Exec(objProcInfo);
            Assert.Equal(new[] { "atr,3,地番,地番が重複しています。" + Label123, "atr,4,,記録されている項目数が正しくありません。" }, logged);
            Assert.Equal(new[] { "001|000|１２３", "001|000|１２４" }, objProcInfo.m_objAtrShozaiChibanDic.Keys);
            Assert.All(objProcInfo.m_objAtrShozaiChibanDic.Values, v => Assert.Equal("atr", v));
            Assert.Equal(new object[] { 1, Label123 }, objProcInfo.m_objAtrCosShozaiChibanDic["001|000|１２３"]);
            Assert.Single(objProcInfo.m_objAtrCosShozaiChibanDic);
            Assert.Equal(new object[] { 2, "[所在地番 \"001 000 １２４\"]" }, objProcInfo.m_objAtrKariShozaiChibanDic["001|000|１２４"]);
            Assert.Single(objProcInfo.m_objAtrKariShozaiChibanDic);
            // The record count includes both the duplicate and the short record.
            Assert.Equal(4, objProcInfo.m_objExecInfoDic["atr"].m_iDataCnt);
        }

        // pol との関連（両方向）：pol 側の指摘は pol の行順に、atr の指摘より前に入る
        [Fact]
        public void Pol_BothWays_InsertedInPolLineOrder()
        {
            PROCINFO objProcInfo = RunAtr(CheckDefine.DataType.一般地籍調査データ, new[] {
                "001,000,大字,小字,１２４,1,1,001,山田太郎,0,1,Ａ０１１１－１",
                "001,000,大字,小字,１２５,1,1,001,山田太郎,0,1,Ａ０１１１－１",
                "001,000,大字,小字,１２７,5,1,001,山田太郎,0,1,Ａ０１１１－１",
                "001,000,大字,小字,１２８,7,1,001,山田太郎,0,1,Ａ０１１１－１" }, "pol");
            // Pol lots 123 and 126 have no atr record, 124 matches, and 127 appears in pol
            // although its atr state is 5. Values are the pol line and the label.
            objProcInfo.m_objPolShozaiChibanDic.Add("001|000|１２３", new object[] { 1, Label123 });
            objProcInfo.m_objPolShozaiChibanDic.Add("001|000|１２４", new object[] { 7, "[所在地番 \"001 000 １２４\"]" });
            objProcInfo.m_objPolShozaiChibanDic.Add("001|000|１２６", new object[] { 13, "[所在地番 \"001 000 １２６\"]" });
            objProcInfo.m_objPolShozaiChibanDic.Add("001|000|１２７", new object[] { 19, "[所在地番 \"001 000 １２７\"]" });
            // Check_pol が先に出した指摘（図形の途中の行）
            LogInfo.LogWrite(LogInfo.InspNo.ポリゴン構成チェック, LogInfo.ErrorKind.エラー, "pol", 12, "筆界点名称", LogInfo.ErrMess.筆図形の始点と終点の名称が異なります, "[所在地番 \"001 000 １２４\"]");
            List<string> logged = Exec(objProcInfo);
            Assert.Equal(new[] {
                "pol,1,地番,同一地番の情報が筆属性情報に記録されていません。" + Label123,
                "pol,12,筆界点名称,筆図形の始点と終点の名称が異なります。[所在地番 \"001 000 １２４\"]",
                "pol,13,地番,同一地番の情報が筆属性情報に記録されていません。[所在地番 \"001 000 １２６\"]",
                "atr,2,地番,同一地番の情報が筆・長狭物図形情報に記録されていません。[所在地番 \"001 000 １２５\"]",
                "atr,3,筆状態,現地確認不能・滅失・不存在の地番が筆・長狭物図形情報に記録されています。[所在地番 \"001 000 １２７\"]" }, logged);
        }

        // 共有者情報の有無 1、筆状態 3 があれば CheckMain が cos、und を求める
        [Fact]
        public void CosAndUnd_DemandedByCheckMain()
        {
            var files = TestUtil.General();
            files.Remove("cos");
            files.Remove("und");
            string strDir = TestUtil.MakeFolder(files);
            TestUtil.Run(strDir);
            string[] log = TestUtil.ReadLog(strDir);
            Assert.Contains(log, l => l.EndsWith(",01234_001_01.cos,0,,ファイルが見つかりません。"));
            Assert.Contains(log, l => l.EndsWith(",01234_001_01.und,0,,ファイルが見つかりません。"));
        }

        // 街区：地区別情報にない街区番号、同一街区図形に異なる街区番号、筆状態 10 と線分種別 6、7
        [Fact]
        public void Gaiku_Warnings()
        {
            // Lots 123 and 126 have block １, which hed lists, while 124 has block ２, which hed
            // does not list. Lots 124 and 125 both have state 10, but only 124 is in the segment
            // list.
            PROCINFO objProcInfo = RunAtr(CheckDefine.DataType.街区境界調査データ, new[] {
                "001,000,大字,小字,１２３,1,1,001,山田太郎,0,１,1,Ａ０１１１－１",
                "001,000,大字,小字,１２４,10,1,001,山田太郎,0,２,1,Ａ０１１１－１",
                "001,000,大字,小字,１２５,10,1,001,山田太郎,0,１,1,Ａ０１１１－１",
                "001,000,大字,小字,１２６,1,1,001,山田太郎,0,１,1,Ａ０１１１－１" }, "pol");
            objProcInfo.m_objGaikuBangouList.Add("１");
            objProcInfo.m_objGaikuSenbun67List.Add("001|000|１２４");
            string[] keys = { "001|000|１２３", "001|000|１２４", "001|000|１２５", "001|000|１２６" };
            for (int i = 0; i < keys.Length; i++)
            {
                objProcInfo.m_objPolShozaiChibanDic.Add(keys[i], new object[] { i * 3 + 1, string.Format("[所在地番 \"001 000 {0}\"]", keys[i].Substring(8)) });
            }
            GAIKUCHIBANKOUSEIINFO objKousei1 = new GAIKUCHIBANKOUSEIINFO();
            objKousei1.Init();
            objKousei1.m_iStartRecNo = 1;
            objKousei1.m_objChibanList.AddRange(new[] { keys[0], keys[1] });
            GAIKUCHIBANKOUSEIINFO objKousei2 = new GAIKUCHIBANKOUSEIINFO();
            objKousei2.Init();
            objKousei2.m_iStartRecNo = 7;
            objKousei2.m_objChibanList.AddRange(new[] { keys[2], keys[3] });
            objProcInfo.m_objGaikuKouseiChibanList.AddRange(new[] { objKousei1, objKousei2 });
            List<string> logged = Exec(objProcInfo);
            // Only figure 1 mixes block numbers, so that warning is logged at its start line with
            // its first lot's label, ahead of the atr findings.
            Assert.Equal(new[] {
                "pol,1,街区番号,（注意）同一の街区に異なる街区番号が入力されています。" + Label123,
                "atr,2,街区番号,（注意）街区番号が地区別情報と異なります。[所在地番 \"001 000 １２４\"]",
                "atr,3,筆状態,筆状態が筆・長狭物図形情報と適合しません。[所在地番 \"001 000 １２５\"]" }, logged);
        }
    }
}
