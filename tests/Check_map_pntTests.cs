/*
 * Checks map records for both data types and shows how the pnt checkers behave when no map was
 * read. ExecMap writes a map-only folder and sets the datum value in m_objHeadInfo itself, because
 * hed is never read. It then calls Check_map_Gaiku or Check_map depending on the type. The frames
 * those checkers register in m_objMapInfoDic, keyed by map number, are what the assertions
 * inspect. The pnt theory runs each pnt checker with no map at all.
 */
using System.Collections.Generic;
using Xunit;

namespace FormatChecker.Tests
{
    /// <summary>
    /// 地図番号情報（map）と筆界点情報（pnt）：Check_map・Check_map_Gaiku（図郭）と Check_pnt・Check_pnt_Gaiku（図郭線上の点）
    /// </summary>
    public class Check_map_pntTests
    {
        private const CheckDefine.DataType General = CheckDefine.DataType.一般地籍調査データ;
        private const CheckDefine.DataType Gaiku = CheckDefine.DataType.街区境界調査データ;
        /// <summary>
        /// The suffix that every finding carries for the full-width map number used by most cases.
        /// </summary>
        private const string MapLabel = "[地図番号 \"Ａ０１１１－１\"]";

        // 地図番号・縮尺・図郭の四隅（左下、左上、右上、右下の X,Y）・新旧区分を差し替えた地図番号情報
        private static string MapRecord(string strMapNo, string strScale, string strCorners, string strKubun)
        {
            // The fields in order are: map number, scale, the eight corner values, two fixed
            // fields, the division, then two fixed year-month values.
            return string.Format("{0},{1},{2},某市,1,{3},２０１９０４,２０１９０５", strMapNo, strScale, strCorners, strKubun);
        }

        // map だけを実行対象にして地図番号情報チェックを直接呼ぶ（測地系は hed を読まずに入れる）
        private static List<string> ExecMap(CheckDefine.DataType eType, int iSokuchi, out PROCINFO objProcInfo, params string[] map)
        {
            string strDir = TestUtil.MakeFolder(new Dictionary<string, string[]> { { "map", map } });
            objProcInfo = TestUtil.NewProcInfo(strDir, eType, "map");
            // Set here before the checker runs because no hed is read in these tests; only the
            // values 1 and 2 are used.
            objProcInfo.m_objHeadInfo.m_iSokuchiSeika = iSokuchi;
            if (eType == Gaiku)
            {
                Check_map_Gaiku.Check_map_Gaiku_Exec(ref objProcInfo);
            }
            else
            {
                Check_map.Check_map_Exec(ref objProcInfo);
            }
            return TestUtil.Logged(objProcInfo);
        }

        // 半角の地図番号は型違いとして数え、図郭を登録しない（２件目で例外にならない）
        [Fact]
        public void Gaiku_HalfWidthMapNos_CountedAndNotStored()
        {
            const string Corners = "0.000,0.000,150.000,0.000,150.000,200.000,0.000,200.000";
            PROCINFO objProcInfo;
            List<string> logged = ExecMap(Gaiku, 1, out objProcInfo,
                MapRecord("A0111-1", "500", Corners, "1"), MapRecord("A0111-2", "500", Corners, "1"));
            // Each half-width number is reported at its own line, and the empty dictionary shows
            // that neither record was registered.
            Assert.Equal(new[] { "map,1,地図番号,記録されている値が指定のデータ型と異なります。[地図番号 \"A0111-1\"]",
                                 "map,2,地図番号,記録されている値が指定のデータ型と異なります。[地図番号 \"A0111-2\"]" }, logged);
            Assert.Empty(objProcInfo.m_objMapInfoDic);
        }

        // short に収まらない縮尺は例外で止まらず、縮尺の型違いになる
        [Theory]
        [InlineData(General)]
        [InlineData(Gaiku)]
        public void Scale_AboveShort_IsTypeError(CheckDefine.DataType eType)
        {
            PROCINFO objProcInfo;
            // 40000 exceeds 32767, the largest short. The single expected line shows that no other
            // finding, such as one on the frame, follows from the bad scale.
            List<string> logged = ExecMap(eType, 1, out objProcInfo,
                MapRecord("Ａ０１１１－１", "40000", "0.000,0.000,150.000,0.000,150.000,200.000,0.000,200.000", "1"));
            Assert.Equal(new[] { "map,1,縮尺,記録されている値が指定のデータ型と異なります。" + MapLabel }, logged);
        }

        // 小数部のある四隅でも、正しい大きさ（縮尺 500 で 150×200）の図郭は指摘なく登録される
        [Theory]
        [InlineData(1, "1")]
        [InlineData(2, "2")]
        public void General_FrameWithDecimalCorners_Stored(int iSokuchi, string strKubun)
        {
            PROCINFO objProcInfo;
            // Width is 256.047 − 106.047 = 150 and height is 256.004 − 56.004 = 200, so the frame
            // matches scale 500 although no corner is a whole number. Both datum values pass.
            List<string> logged = ExecMap(General, iSokuchi, out objProcInfo,
                MapRecord("Ａ０１１１－１", "500", "106.047,56.004,256.047,56.004,256.047,256.004,106.047,256.004", strKubun));
            Assert.Empty(logged);
            // The frame is stored under the full-width number exactly as recorded.
            Assert.True(objProcInfo.m_objMapInfoDic.ContainsKey("Ａ０１１１－１"));
        }

        // 地図番号情報の無い実行では、区分 2 の筆界点を図郭線上にないとしない
        [Theory]
        [InlineData(General, "Ｐ１,10.000,10.000,,2,1,1,２０１９０４,1,1,")]
        [InlineData(Gaiku, "Ｐ１,10.000,10.000,,2,1,1,２０１９０４,1,1,,0")]
        public void PointOfDivision2_WithoutMap_NotReported(CheckDefine.DataType eType, string strPnt)
        {
            // The gaiku pnt record carries one more field than the general one. The fifth field,
            // 2, is the division the test name refers to.
            string strDir = TestUtil.MakeFolder(new Dictionary<string, string[]> { { "pnt", new[] { strPnt } } });
            PROCINFO objProcInfo = TestUtil.NewProcInfo(strDir, eType, "pnt");
            if (eType == Gaiku)
            {
                Check_pnt_Gaiku.Check_pnt_Gaiku_Exec(ref objProcInfo);
            }
            else
            {
                Check_pnt.Check_pnt_Exec(ref objProcInfo);
            }
            Assert.Empty(TestUtil.Logged(objProcInfo));
        }
    }
}
