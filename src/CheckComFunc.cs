/*
 * Static helpers that validate data-file fields: file names, hyphenated lot numbers, map numbers,
 * dates, digit patterns and Shift_JIS character widths. They also provide plane-geometry tests for
 * points against quadrilaterals and for a parcel outline's orientation and self-crossing.
 * CheckChiban and MapNoCheck build on IsNumber, IsNumerical, IsIncludeAlphabet and ChkIntRange.
 * GeometricCheckOfFudeArea drives the geometry chain: PolygonChange orders the vertices, Detach
 * copies them into a POLY, GetArea gives the signed area, and IsCrossPoints with IntersectionCheck
 * looks for crossing edges. CheckShozai logs through LogInfo using a CF2InfoFileInput's record
 * number, and ProgressFormUpdate reports to a BackgroundWorker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace FormatChecker
{
    public class CheckComFunc
    {

        //SJISエンコーディングオブジェクト
        static private Encoding SjisEnc = Encoding.GetEncoding("Shift_JIS");

        /// <summary>
        /// データファイルのファイル名形式チェック
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <returns></returns>
        public static int IsFileNameCheck(string strFilePath)
        {
            int iRet = 0;
            int intParse;
            string[] strFilename;

            // Returns 0 when the name without its extension has exactly three underscore-separated
            // parts, each either empty or parsable by int.TryParse; otherwise returns 1.
            // "12_345_6.hed" and even "__.hed" give 0. "12_ab_6.hed", "12_34.hed" and parts beyond
            // int range give 1.
            strFilename = Path.GetFileNameWithoutExtension(strFilePath).Split(new char[] { '_' });

            if (strFilename.Length != 3
                || (strFilename[0].Length > 0 && !int.TryParse(strFilename[0], out intParse))
                || (strFilename[1].Length > 0 && !int.TryParse(strFilename[1], out intParse))
                || (strFilename[2].Length > 0 && !int.TryParse(strFilename[2], out intParse)))
            {
                //フォーマットが異常
                iRet = 1;
            }

            return iRet;
        }

        /// <summary>
        /// データファイル群のファイル名組み合わせチェック
        /// </summary>
        /// <param name="objProcInfo"></param>
        /// <returns></returns>
        public static bool IsFileNameSameCheck(string strExt, PROCINFO objProcInfo)
        {
            bool bRet = true;

            // Compares base names without extensions, so "a.hed" matches "a.xyz". Both the "hed"
            // key and strExt must exist in m_objExecInfoDic, or the dictionary indexer throws.
            string strFileName_1 = Path.GetFileNameWithoutExtension(objProcInfo.m_objExecInfoDic["hed"].m_strFileName);
            string strFileName_2 = Path.GetFileNameWithoutExtension(objProcInfo.m_objExecInfoDic[strExt].m_strFileName);

            //HEDとの親ファイル名が一致しない場合はエラー
            if (strFileName_1 != strFileName_2)
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// 地番のチェック
        /// </summary>
        /// <param name="strChiban"></param>
        /// <returns></returns>
        public static int CheckChiban(string strChiban)
        {

            int iRet = 0;

            string[] strChibans;

            // Checks each '-' part in order and stops at the first failure. It returns 3 for an
            // empty part and 1 for a non-digit part containing a Latin letter. It returns 2 when
            // the first part is neither all digits nor an exact KariChibanList entry, and 0
            // otherwise. "不12-3" and "道路-5" give 0, "12-A" gives 1, and "12--3" or an empty string
            // gives 3.
            strChibans = strChiban.Split(new char[] { '-' });      //'-'区切りで配列へ

            //-で区切った地番の数を判定
            for (int i = 0; i < strChibans.Length; i++)
            {
                string strChiban2 = strChibans[i];
                //-で区切った地番が0バイトのときはエラー
                if (strChiban2.Length == 0)
                {
                    iRet = 3;
                    break;
                }

                //地番の１文字目に"不"を含んでいたら次の文字から、そうでなければ,まるごととって
                if (strChiban2.Substring(0, 1) == "不" && strChiban2.Length >= 2)
                {
                    strChiban2 = strChiban2.Substring(1);
                }



                // 地番が数値型か
                if (!IsNumber(strChiban2))
                {
                    // 地番が数値型でない場合で、地番の中にアルファベットを含む場合はエラー
                    if (IsIncludeAlphabet(strChiban2))
                    {
                        iRet = 1;
                        break;
                    }

                    //非法定外地番で仮地番が-区切り最初の場合
                    //仮地番のリスト(KariChibanList)に入っているか確認
                    if (i == 0 && !KariChibanList.Contains(strChiban2))
                    {
                        //入っていない場合はエラー
                        iRet = 2;
                        break;
                    }
                }
            }

            return iRet;
        }

        /// <summary>
        /// 図郭番号のチェック
        /// </summary>
        /// <param name="iScale"></param>
        /// <param name="strOrgMapNo"></param>
        /// <returns></returns>
        public static bool MapNoCheck(int iScale, string strOrgMapNo)
        {
            // Returns false when the number does not fit the layout for iScale. Any scale other
            // than 250, 500, 1000, 2500 or 5000 matches no case and returns true. Valid examples
            // are "A0915-3-2" for 250, "A0915-3" for 500, "A0915" for 1000, "A0930" for 2500 and
            // "A09" for 5000.
            bool bRet = true;

            string strMapNo = strOrgMapNo;

            //先頭文字チェック（アルファベット・数字以外はカット）
            for (int i = 0; i < strOrgMapNo.Length; i++)
            {
                if (IsNumerical(strOrgMapNo.Substring(i, 1)) || IsIncludeAlphabet(strOrgMapNo.Substring(i, 1)))
                {
                    strMapNo = strOrgMapNo.Substring(i);
                    break;
                }
            }

            //図郭番号が地番図レベルごとに定められた書式に従っているか、従っていない場合はエラーを出力する
            switch (iScale)
            {
                //1/250地番区域図
                case 250:
                    // Positions 0 to 4 must be a capital letter, two digits, then two digits from
                    // 1 to 5. Positions 5 and 7 must be hyphens, and 6 and 8 digits from 1 to 4;
                    // each position is tested on its own with ChkIntRange.
                    if (strMapNo.Length == 9)
                    {
                        if (strMapNo.Substring(5, 1) != "-" || strMapNo.Substring(7, 1) != "-")
                        {
                            bRet = false;
                        }
                        else
                        {
                            if ((!ChkIntRange(strMapNo.Substring(0, 1), "A", "Z"))
                                || !ChkIntRange(strMapNo.Substring(1, 1), "0", "9")
                                || !ChkIntRange(strMapNo.Substring(2, 1), "0", "9")
                                || !ChkIntRange(strMapNo.Substring(3, 1), "1", "5")
                                || !ChkIntRange(strMapNo.Substring(4, 1), "1", "5")
                                || !ChkIntRange(strMapNo.Substring(6, 1), "1", "4")
                                || !ChkIntRange(strMapNo.Substring(8, 1), "1", "4")
                            )
                            {
                                bRet = false;
                            }
                        }
                    }
                    else
                    {
                        bRet = false;
                    }
                    break;
                //1/500地番区域図
                case 500:
                    if (strMapNo.Length == 7)
                    {
                        if (strMapNo.Substring(5, 1) != "-")
                        {
                            bRet = false;
                        }
                        else
                        {
                            if (!ChkIntRange(strMapNo.Substring(0, 1), "A", "Z")
                                || !ChkIntRange(strMapNo.Substring(1, 1), "0", "9")
                                || !ChkIntRange(strMapNo.Substring(2, 1), "0", "9")
                                || !ChkIntRange(strMapNo.Substring(3, 1), "1", "5")
                                || !ChkIntRange(strMapNo.Substring(4, 1), "1", "5")
                                || !ChkIntRange(strMapNo.Substring(6, 1), "1", "4")
                            )
                            {
                                bRet = false;
                            }
                        }
                    }
                    else
                    {
                        bRet = false;
                    }
                    break;
                //1/1000地番区域図
                case 1000:
                    if (strMapNo.Length == 5)
                    {
                        if (!ChkIntRange(strMapNo.Substring(0, 1), "A", "Z")
                                || !ChkIntRange(strMapNo.Substring(1, 1), "0", "9")
                                || !ChkIntRange(strMapNo.Substring(2, 1), "0", "9")
                                || !ChkIntRange(strMapNo.Substring(3, 1), "1", "5")
                                || !ChkIntRange(strMapNo.Substring(4, 1), "1", "5")
                        )
                        {
                            bRet = false;
                        }
                    }
                    else
                    {
                        bRet = false;
                    }
                    break;
                //1/2500拡大図
                case 2500:
                    // At this scale the fourth character is limited to 1 to 4, and the fifth must
                    // be exactly "0".
                    if (strMapNo.Length == 5)
                    {
                        if (!ChkIntRange(strMapNo.Substring(0, 1), "A", "Z")
                                || !ChkIntRange(strMapNo.Substring(1, 1), "0", "9")
                                || !ChkIntRange(strMapNo.Substring(2, 1), "0", "9")
                                || !ChkIntRange(strMapNo.Substring(3, 1), "1", "4")       //1～4
                                || !strMapNo.Substring(4, 1).Equals("0")
                        )
                        {
                            bRet = false;
                        }
                    }
                    else
                    {
                        bRet = false;
                    }
                    break;
                //街区レベル
                case 5000:
                    if (strMapNo.Length == 3)
                    {
                        if (!ChkIntRange(strMapNo.Substring(0, 1), "A", "Z")
                                || !ChkIntRange(strMapNo.Substring(1, 1), "0", "9")
                                || !ChkIntRange(strMapNo.Substring(2, 1), "0", "9")
                        )
                        {
                            bRet = false;
                        }
                    }
                    else
                    {
                        bRet = false;
                    }
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// 内外判定
        /// </summary>
        /// <param name="LP1"></param>
        /// <param name="LP2"></param>
        /// <param name="LP3"></param>
        /// <param name="LP4"></param>
        /// <param name="dCheckX"></param>
        /// <param name="dCheckY"></param>
        /// <returns></returns>
        public static bool CheckIO(POINT LP1, POINT LP2, POINT LP3, POINT LP4, double dCheckX, double dCheckY)
        {

            // Returns true when the point is on the left of each edge LP1→LP2→LP3→LP4→LP1, or
            // within 1e-6 of that edge's line, so the corners must run with the inside on
            // CheckLR's left. For the square (0,0),(1,0),(1,1),(0,1), the point (0.5,0.5) is
            // inside and (2,0.5) fails on the edge (1,0)→(1,1).
            if (CheckLR(LP1, LP2, dCheckX, dCheckY) == -1) return false;
            if (CheckLR(LP2, LP3, dCheckX, dCheckY) == -1) return false;
            if (CheckLR(LP3, LP4, dCheckX, dCheckY) == -1) return false;
            if (CheckLR(LP4, LP1, dCheckX, dCheckY) == -1) return false;

            return true;
        }

        /// <summary>
        /// 同一座標判定
        /// </summary>
        /// <param name="LP1"></param>
        /// <param name="LP2"></param>
        /// <param name="LP3"></param>
        /// <param name="LP4"></param>
        /// <param name="dCheckX"></param>
        /// <param name="dCheckY"></param>
        /// <returns></returns>
        public static bool CheckLinePoint(POINT LP1, POINT LP2, POINT LP3, POINT LP4, double dCheckX, double dCheckY)
        {
            // Returns true when the point lies within 1e-6 of the infinite line through any edge,
            // or when any edge is shorter than 1e-6. The line is not limited to the segment, so
            // (5,0) counts against the edge (0,0)-(1,0).
            if (CheckLR(LP1, LP2, dCheckX, dCheckY) == 0) return true;
            if (CheckLR(LP2, LP3, dCheckX, dCheckY) == 0) return true;
            if (CheckLR(LP3, LP4, dCheckX, dCheckY) == 0) return true;
            if (CheckLR(LP4, LP1, dCheckX, dCheckY) == 0) return true;

            return false;
        }
        /// <summary>
        /// 内外＆同一座標判定
        /// </summary>
        /// <param name="LPS"></param>
        /// <param name="LPE"></param>
        /// <param name="dCheckX"></param>
        /// <param name="dCheckY"></param>
        /// <returns></returns>
        private static int CheckLR(POINT LPS, POINT LPE, double dCheckX, double dCheckY)
        {
            double eps = 0.000001;
            double dDx, dDy, dXYLen, dSin, dCos, dKj;
            // dKj is the signed distance from the point to the line LPS→LPE: the cross product of
            // the unit direction (dCos, dSin) with the vector from LPS to the point. With x to the
            // right and y up, positive means left. For LPS (0,0) and LPE (1,0), the point (0,2)
            // gives 2 and returns 1, and (0,-2) returns -1.
            dDx = LPE.m_dX - LPS.m_dX;
            dDy = LPE.m_dY - LPS.m_dY;
            dXYLen = Math.Sqrt(dDx * dDx + dDy * dDy);
            // A zero-length edge has no direction, so it is reported as 0, the same as a point on
            // the line.
            if (dXYLen < eps)
            {
                return (0);
            }
            dSin = dDy / dXYLen;
            dCos = dDx / dXYLen;

            dKj = -dSin * (dCheckX - LPS.m_dX) + dCos * (dCheckY - LPS.m_dY);
            if (Math.Abs(dKj) < eps) return (0);
            if (dKj > 0) return (1);         //←左側
            return (-1);                                //←右側
        }

        /// <summary>
        /// アルファベット判定
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsIncludeAlphabet(string str)
        {
            //全角文字列 -> 半角文字列に変換
            str = Strings.StrConv(str, VbStrConv.Narrow, 0);

            //アルファベットの判定
            var regex = new Regex("[a-zA-Z]");
            // The string is narrowed with VbStrConv.Narrow first, so full-width Latin letters also
            // count.
            return regex.IsMatch(str);
        }

        /// <summary>
        /// 数字判定　半角アラビア数字（0～9の整数）か
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNumber(String str)
        {
            // Requires at least one ASCII digit and nothing else. "007" is true; "", "-1", "1.0"
            // and full-width digits are false.
            var regex = new Regex("^[0-9]+$");
            return regex.IsMatch(str);
        }

        /// <summary>
        /// 数字判定　半角アラビア数字（0～9）,半角スペースか
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNumberB(String str)
        {
            // Accepts digits and half-width spaces in any mix, such as "12 3" or even "   "; an
            // empty string is false.
            var regex = new Regex("^[0-9 ]+$");
            return regex.IsMatch(str);
        }
        /// <summary>
        /// 実数か
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNumerical(String str)
        {
            // Accepts an optional sign, at least one digit, then an optional point followed by any
            // number of digits. "+7", "-3.25" and "12." pass; ".5", "1e3" and "" fail.
            var regex = new Regex(@"^[+-]{0,1}[0-9]+(\.[0-9]*){0,1}$");
            return regex.IsMatch(str);
        }

        /// <summary>
        /// 全角文字であるか
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsZenkaku(String str)
        {
            // Every character must take two Shift_JIS bytes, for example 3 characters and 6 bytes.
            // An empty string gives 0 == 0 and is therefore true.
            return SjisEnc.GetByteCount(str) == str.Length * 2;
        }
        /// <summary>
        /// 半角文字であるか
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsHankaku(String str)
        {
            // Every character must take one byte, which holds for ASCII and half-width katakana;
            // an empty string is also true.
            return SjisEnc.GetByteCount(str) == str.Length;
        }

        /// <summary>
        /// 整数部、小数部桁数チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="keta1"></param>
        /// <param name="keta2"></param>
        /// <returns></returns>
        public static bool IsFloatNumber(String str, int keta1, int keta2)
        {
            int iKeta1, iKeta2;

            // After IsNumerical accepts the form, the digit counts on each side of the point are
            // compared with keta1 and keta2. For "-123.45" the sign is trimmed and the point sits
            // at index 3, giving 3 integer and 2 fraction digits. So (3, 2) passes and (3, 1)
            // fails; "12." counts 2 and 0, and leading zeros count as digits.
            if (IsNumerical(str))
            {
                str = str.TrimStart(" +-".ToCharArray());
                // The search can start at index 1 because IsNumerical guarantees a digit before
                // any point.
                int posP = str.IndexOf(".", 1);
                if (posP > 0)
                {
                    iKeta1 = posP;
                    iKeta2 = str.Length - posP - 1;
                }
                else
                {
                    iKeta1 = str.Length;
                    iKeta2 = 0;
                }
                if ((iKeta1 > keta1) || (iKeta2 > keta2)) return false;
                else return true;
            }

            return false;

        }

        /// <summary>
        /// S_JIS文字コードが指定した範囲か
        /// </summary>
        /// <param name="strChar"></param>
        /// <param name="strLowChar"></param>
        /// <param name="strHighChar"></param>
        /// <returns></returns>
        public static bool ChkIntRange(String strChar, String strLowChar, String strHighChar)
        {
            // Builds the character class [low-high] anchored only at the end, so the test passes
            // when the string ends with at least one character in range. For the single characters
            // MapNoCheck passes, this is a plain UTF-16 code unit range test. An empty string
            // fails, and bounds in reverse order make the Regex constructor throw.
            string strMatchWord = String.Format("[{0}-{1}]+$", strLowChar, strHighChar);

            var regex = new Regex(strMatchWord);
            return regex.IsMatch(strChar);
        }

        /// <summary>
        /// CheckChiban accepts these names as the first part of a non-numeric lot number. The match
        /// is exact, so a name with extra characters is rejected.
        /// </summary>
        private readonly static List<string> KariChibanList = new List<string>
        {
            //非法定外地番で許可する仮地番のリスト
            "道路",
            "里道",
            "林道",
            "農道",
            "高速道路",
            "国道",
            "都道",
            "道道",
            "府道",
            "県道",
            "市道",
            "区道",
            "町道",
            "村道",
            "道",
            "水路",
            "水",
            "河川",
            "沢",
            "排水路",
            "幹線排水路",
            "堤防",
            "堤",
            "白地",
            "鉄道",
            "国有地",
            "国有林",
            "筆界未定地",
            "除外地",
            "他行政区",
        };

        /// <summary>
        /// 法定・非法定年号チェック
        /// 引数：    日付
        /// 返値：    TRUE=正常
        ///         FALSE=異常
        /// </summary>
        public static bool DateCheckSeireki(string strSeireki, int iDayFlg)
        {
            // Accepts a year, a year followed by '!', year/month, year/month/ or year/month/day,
            // with '/' or '!' at index 4 and '/' at index 7. With iDayFlg 0 a month from 1 to 12
            // is required and any day is ignored, so "1954/01/31" passes. With iDayFlg 1 a bare
            // year or "1954!" is also accepted, and a given day is checked against its month.
            // Other iDayFlg values skip the range checks, but a three-part date then leaves the
            // year at 0 and fails.
            string[] arStr;	                // StringTokenizer配列
            int iYear = 0, iMonth = 0, iDay = 0;	// 年、月、日
            int iMonthFlag = 0,				// 月指定フラグ
                iDayFlag = 0;				// 日指定フラグ

            int iMojiCnt = strSeireki.Length;


            //日付バイト数確認年決め打ち
            if ((iMojiCnt != 4)		// "1954"
                && (iMojiCnt != 5)		// "1954!"
                && (iMojiCnt != 7)		// "1954/01"
                && (iMojiCnt != 8)		// "1954/01/"
                && (iMojiCnt != 10)	// "1954/01/01"
            )
            {
                return false;
            }

            //入力可能な文字チェック（0～9、/、!のみ入力可能）
            for (int i = 0; i < iMojiCnt; i++)
            {
                if (i == 4)
                {
                    if (strSeireki[i] != '/' && strSeireki[i] != '!')
                    {
                        return false;
                    }
                }
                else if (i == 7)
                {
                    if (strSeireki[i] != '/') return false;
                }
                else
                {
                    if ((strSeireki[i] < '0') || (strSeireki[i] > '9'))
                    {
                        return false;
                    }
                }
            }
            // StringTokenizer配列生成
            arStr = strSeireki.Split(new char[] { '/', '!' });
            // Given the layout checks above, Split yields at most three parts. An empty part, as
            // in "1954!" or "1954/01/", leaves that field at 0 and sets its flag, which later lets
            // the missing month or day through.
            switch (arStr.Length)
            {
                // 年のみ指定されている場合
                case 1:
                    iYear = (arStr[0].Length == 0) ? 0 : int.Parse(arStr[0]);

                    iMonthFlag = iDayFlag = 1;
                    iMonth = iDay = 0;
                    break;
                // 年と月のみ指定されている場合
                case 2:
                    iYear = (arStr[0].Length == 0) ? 0 : int.Parse(arStr[0]);

                    iMonth = (arStr[1].Length == 0) ? 0 : int.Parse(arStr[1]);
                    if (arStr[1].Length == 0)	iMonthFlag = 1;

                    iDayFlag = 1;
                    iDay = 0;
                    break;
                // 年月日すべて指定されている場合
                case 3:
                    if (iDayFlg == 0)
                    {
                        iYear = (arStr[0].Length == 0) ? 0 : int.Parse(arStr[0]);

                        iMonth = (arStr[1].Length == 0) ? 0 : int.Parse(arStr[1]);
                        if (arStr[1].Length == 0)	iMonthFlag = 1;

                        iDayFlag = 1;
                        iDay = 0;
                    }
                    else if (iDayFlg == 1)
                    {
                        iYear = (arStr[0].Length == 0) ? 0 : int.Parse(arStr[0]);

                        iMonth = (arStr[1].Length == 0) ? 0 : int.Parse(arStr[1]);
                        if (arStr[1].Length == 0)	iMonthFlag = 1;

                        iDay = (arStr[2].Length == 0) ? 0 : int.Parse(arStr[2]);
                        if (arStr[2].Length == 0)	iDayFlag = 1;
                    }
                    break;
                // 年月日すべて指定されていない場合
                default:
                    if (iDayFlg == 0)
                    {
                        iYear = (arStr[0].Length == 0) ? 0 : int.Parse(arStr[0]);
                        iMonth = (arStr[1].Length == 0) ? 0 : int.Parse(arStr[1]);
                        iDayFlag = 1;
                        iDay = 0;
                    }
                    else if (iDayFlg == 1)
                    {
                        iYear = (arStr[0].Length == 0) ? 0 : int.Parse(arStr[0]);
                        iMonth = (arStr[1].Length == 0) ? 0 : int.Parse(arStr[1]);
                        iDay = (arStr[2].Length == 0) ? 0 : int.Parse(arStr[2]);
                    }
                    break;
            }

            // 年必須チェック
            if ((iYear == 0) || (iYear > 9999))
            {
                return false;
            }

            // 月のみ、年月、年月日の場合で、月が指定されていない場合
            if (iDayFlg == 0)
            {
                if (iMonth != 0)
                {
                    // 月範囲チェック（0～12）
                    if ((iMonth < 0) || (iMonth > 12))
                    {
                        return false;
                    }
                    // 月範囲チェック（0の場合、月指定フラグが立っていない（"/"がついていない）場合はエラー
                    if ((iMonth == 0) && (iMonthFlag == 0))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            //年月日する場合の月、日が指定されていない場合
            if (iDayFlg == 1)
            {
                // With iDayFlg 1 and both month and day present, the day is checked against the
                // month, and a month above 12 falls to default and fails. February follows the
                // Gregorian rule: "2000/02/29" passes, while "1900/02/29" and "2023/02/29" fail.
                if ((iMonth != 0) && (iDay != 0))
                {
                    switch (iMonth)
                    {
                        case 1:
                        case 3:
                        case 5:
                        case 7:
                        case 8:
                        case 10:
                        case 12:
                            if (iDay > 31)
                            {
                                return false;
                            }
                            break;
                        case 4:
                        case 6:
                        case 9:
                        case 11:
                            if (iDay > 30)
                            {
                                return false;
                            }
                            break;
                        case 2:

                            if (iYear % 4 != 0)
                            {
                                if (iDay < 0 || iDay > 28)
                                    return false;
                            }
                            else if (iYear % 100 != 0)
                            {
                                if (iDay < 0 || iDay > 29)
                                    return false;
                            }
                            else if (iYear % 400 != 0)
                            {
                                if (iDay < 0 || iDay > 28)
                                    return false;
                            }
                            else if (iDay < 0 || iDay > 29)
                                return false;
                            break;
                        default:
                            return false;
                    }
                }
                else
                {
                    // A month or day written as zeros, such as "2023/02/00" or "1954/00", leaves
                    // its flag 0 and fails. One left empty, such as "2023/02/", passes.
                    if ((iMonth != 0) && (iDay == 0))
                    {
                        // 月範囲チェック（0～12）
                        if ((iMonth < 0) || (iMonth > 12))
                        {
                            return false;
                        }
                        // 日指定フラグが立っていない場合はエラー
                        if (iDayFlag == 0)
                        {
                            return false;
                        }
                    }
                    else if ((iMonth == 0) && (iDay != 0))
                    {
                        return false;
                    }
                    else
                    {
                        // 日範囲チェック（0の場合、月指定フラグ、日指定フラグが立っていない場合はエラー
                        if ((iMonthFlag == 0) || (iDayFlag == 0))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// 全角→半角に変換
        /// 例）ＴＫ１５→TK15
        /// Ｔ０Ｋ０Ｌ０１３→T0K0L013
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string ToNarrowChar(string source)
        {
            // Each full-width digit or Latin letter sits at a fixed offset from its ASCII form, so
            // ToNarrowReplace shifts it by '０' − '0'. For example, 'Ｔ' (U+FF34) becomes U+0054
            // 'T'. Other characters, including full-width symbols, are left as they are.
            return Regex.Replace(source, "[０-９Ａ-Ｚａ-ｚ]", ToNarrowReplace);
        }
        /// <summary>
        /// 文字列の置き換え（数字、アルファベットのみ置き換え）
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        private static string ToNarrowReplace(Match m)
        {
            // Each match is a single character, so only its first char is shifted.
            return ((char)(m.Value[0] - '０' + '0')).ToString();   //指定した文字列
        }


        /// <summary>
        /// ひらがなカタカナ全角英数字全角記号を半角に変換する
        /// </summary>
        /// <param name="zenkaku"></param>
        /// <returns></returns>
        public static string ToHankaku(string zenkaku)
        {
            // Unlike ToNarrowChar, this narrows every character StrConv can convert, not only
            // digits and Latin letters.
            return Microsoft.VisualBasic.Strings.StrConv(zenkaku, Microsoft.VisualBasic.VbStrConv.Narrow, 0);
        }

        /// <summary>
        /// 剰余
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public static int mod(int n)
        {
            // Integer division truncates toward zero, so the result equals n % 2: 7 gives 1, 8
            // gives 0 and -7 gives -1.
            return n - ((n / 2) * 2);
        }


        //指定した座標と同一か？
        public static bool CheckSamePoint(POINT objPoint, double dX, double dY, double eps)
        {
            double dxa, dya, s;
            dxa = objPoint.m_dX - dX;
            dya = objPoint.m_dY - dY;
            s = dxa * dxa + dya * dya;
            // The squared distance is compared with eps + eps, not with eps squared. With eps
            // 0.01, squared distances below 0.02 pass, which means points within about 0.141.
            if (s < (eps + eps)) return (true);
            return (false);
        }


        /// <summary>
        /// 筆ポリ１筆内部の幾何チェック
        /// </summary>
        /// <param name="bMode"></param>
        /// <param name="objPointList"></param>
        /// <param name="objSenbunShubetuInfoList"></param>
        /// <returns></returns>
        public static int GeometricCheckOfFudeArea(bool bMode, List<POINT> objPointList, List<int> objSenbunShubetuInfoList)
        {
            // Returns 0 when the outline passes and 1 when Detach reports points it could not
            // place. Returns 2 for a negative area when bMode is true, then adds 1 if any two
            // non-adjacent edges cross, so 3 means both. A crossing alone also gives 1. bMode
            // false skips the area test and treats the outline as open. objSenbunShubetuInfoList
            // needs an entry for every point.
            int iRet = 0;

            int iPntCnt = objPointList.Count();

            double[] dx = new double[iPntCnt];
            double[] dy = new double[iPntCnt];
            int[] ig_PntInfo = new int[iPntCnt];
            int[] ig_ShubetuInfo = new int[iPntCnt];
            POLY stPoly;

            for (int i = 0; i < objPointList.Count(); i++)
            {
                dx[i] = objPointList[i].m_dX;
                dy[i] = objPointList[i].m_dY;
                ig_PntInfo[i] = objPointList[i].m_iNo;      //連番
                ig_ShubetuInfo[i] = objSenbunShubetuInfoList[i];
            }

            //迂回型ポリゴンのチェック(INTERSECT)
            stPoly = new POLY();                 //struct
            stPoly.plLineDS = new int[iPntCnt];
            stPoly.plLineID = new int[iPntCnt];
            stPoly.plLTmpID = new int[iPntCnt];
            stPoly.pLattr = new IntPtr[iPntCnt];
            stPoly.plSTenDS = new int[iPntCnt];
            stPoly.plSTenID = new int[iPntCnt];
            stPoly.plSTTmpID = new int[iPntCnt];
            stPoly.pSattr = new IntPtr[iPntCnt];
            stPoly.pdSX = new double[iPntCnt];
            stPoly.pdSY = new double[iPntCnt];
            // PolygonChange negates entries of the type array while it runs and flips non-positive
            // values back before Detach reads the types.
            if (Detach(iPntCnt, ig_PntInfo, ig_ShubetuInfo, dx, dy, ref stPoly) < 0)
            {
                return 1;
            }
            if (bMode)
            {
                if (GetArea(stPoly) < 0)
                {
                    iRet = 2;
                }
            }

            //自線交差チェック
            if (IsCrossPoints(bMode, objPointList))
            {
                iRet++;
            }

            return iRet;
        }

        /// <summary>
        /// Turns PolygonChange's order list into the POLY arrays. A positive entry k places point
        /// k−1 with line id equal to its output position plus one and its segment type in plLTmpID.
        /// A negative entry −k−1 places point k as a loop end with line id and type 0. X and Y are
        /// swapped on the way, with pdSX taking dy and pdSY taking dx. lTempID is the number of
        /// loop ends minus one, and a negative count is returned without touching stPoly.
        /// </summary>
        static private int Detach(int n, int[] pnt, int[] dlm, double[] dx, double[] dy, ref POLY stPoly)
        {
            int iCnt, cnt, id_cnt, sp, n_lno;
            int[] orders = new int[n];

            iCnt = PolygonChange(n, pnt, dlm, ref orders);
            if (iCnt >= 0)
            {
                stPoly.lPolyDS = 0;
                stPoly.iTenCnt = iCnt;
                stPoly.plLineDS = new int[iCnt];
                stPoly.plLineID = new int[iCnt];
                stPoly.plLTmpID = new int[iCnt];
                stPoly.pLattr = new IntPtr[iCnt];
                stPoly.plSTenDS = new int[iCnt];
                stPoly.plSTenID = new int[iCnt];
                stPoly.plSTTmpID = new int[iCnt];
                stPoly.pSattr = new IntPtr[iCnt];
                stPoly.pdSX = new double[iCnt];
                stPoly.pdSY = new double[iCnt];
                cnt = 0;
                for (int i = 0; i < iCnt; i++)
                {
                    if ((sp = orders[i]) < 0)
                    {
                        sp = -sp - 1;
                        cnt++;
                        n_lno = 0;
                        id_cnt = 0;
                    }
                    else
                    {
                        sp--;
                        n_lno = i + 1;
                        id_cnt = dlm[sp];
                    }
                    stPoly.pdSX[i] = dy[sp];
                    stPoly.pdSY[i] = dx[sp];
                    stPoly.plLineID[i] = n_lno;
                    stPoly.plLTmpID[i] = id_cnt;
                    stPoly.plLineDS[i] = 0;
                    stPoly.plSTenID[i] = pnt[sp];
                    stPoly.plSTTmpID[i] = 0;
                    stPoly.plSTenDS[i] = 0;
                }
                stPoly.lTempID = cnt - 1;
            }
            return (iCnt);
        }
        /// <summary>
        /// Builds the visiting order in ord and returns its length, negated when some point with a
        /// positive type was never visited. Visited points are marked by negating their dlm value,
        /// and a point with type 0 or less is stored as −i−1 as a loop end. A type-5 segment
        /// pnt[i]→pnt[i+1] later run back by another type-5 segment is cut out with everything
        /// between. For pnt 1,2,3,2,4 and dlm 1,5,5,1,0, ord becomes 1,4,−5, dropping the spur
        /// 2→3→2.
        /// </summary>
        private static int PolygonChange(int n, int[] pnt, int[] dlm, ref int[] ord)
        {
            int i, j, n_cnt, o_cnt;

            o_cnt = i = j = 0;

            n_cnt = 0;
            for (; i < n; ++i)
            {
                int idlm;
                if ((idlm = dlm[i]) <= 0)
                {
                    ord[o_cnt++] = -i - 1;
                    ++n_cnt;
                    // After a loop end, the n_cnt cursor moves past visited points and loop ends
                    // to the next point still to place; if none remains, the pass stops.
                    while (n_cnt < n)
                    {
                        if ((idlm = dlm[n_cnt]) > 0) break;
                        ++n_cnt;
                    }
                    if (n_cnt >= n) break;
                    i = n_cnt;
                }
                if ((idlm == 5) && (i < n - 1))
                {
                    int ip = pnt[i];
                    int ipNext = pnt[i + 1];
                    for (j = i + 1; j < n; ++j)
                    {
                        if (dlm[j - 1] == 5)
                        {
                            if ((pnt[j - 1] == ipNext) && (pnt[j] == ip))
                            {
                                break;
                            }
                        }
                    }
                    if (j < n)
                    {
                        dlm[i] = -dlm[i];
                        // Both segments of the pair are marked visited and i moves to j−1, so the
                        // loop's ++i continues at point j.
                        dlm[i = j - 1] = -dlm[j - 1];
                        continue;
                    }
                }
                ord[o_cnt++] = i + 1;
                dlm[i] = -dlm[i];
            }
            // The second pass flips non-positive values back and counts positive ones, which are
            // points that were never visited.
            n_cnt = 0;
            for (i = 0; i < n; ++i)
            {
                if (dlm[i] <= 0)
                {
                    dlm[i] = -dlm[i];
                }
                else
                {
                    n_cnt++;
                }
            }
            if (n_cnt > 0)
            {
                o_cnt = -o_cnt;
            }
            return o_cnt;
        }
        static private double GetArea(POLY stPoly)
        {
            double dArea = 0.0;
            int i, j, k;
            // The sum covers the iTenCnt points Detach stored, loop ends included. It uses
            // Detach's swapped axes (pdSX from input Y, pdSY from input X), so the sign refers to
            // that frame.
            int n = stPoly.iTenCnt;

            // Shoelace formula: area = ½Σ y[i]·(x[i+1] − x[i−1]), wrapping at both ends. For the
            // square (0,0),(1,0),(1,1),(0,1) it gives -1.
            for (i = 0, j = 1, k = n - 1; i < n; ++i, ++j, ++k)
            {
                if (k >= n) k = 0;
                if (j >= n) j = 0;
                dArea += (stPoly.pdSY[i] * (stPoly.pdSX[j] - stPoly.pdSX[k]));
            }
            dArea /= 2.0;

            return dArea;
        }
        static private bool IsCrossPoints(bool bMode, List<POINT> objPoints)
        {
            int iLoopStart = 0;
            int k;
            int ik = iLoopStart;

            // Edge i runs from point i to point i+1. The last edge closes from the final point
            // back to point ik, which stays 0, and only when bMode is true. Each edge is compared
            // only with edges starting at least two points later. The closing edge is skipped
            // against edge 0 because they share point 0. Returns true at the first crossing.
            int iMaxLineCount = objPoints.Count;
            for (int i = 0; i < iMaxLineCount; i++)
            {
                double x1, y1, x2, y2;

                if (i == iMaxLineCount - 1)
                {
                    if (!bMode && ik == 0) continue;
                    x1 = objPoints[iLoopStart].m_dX;
                    y1 = objPoints[iLoopStart].m_dY;
                    x2 = objPoints[ik].m_dX;
                    y2 = objPoints[ik].m_dY;
                }
                else
                {
                    x1 = objPoints[iLoopStart].m_dX;
                    y1 = objPoints[iLoopStart].m_dY;
                    x2 = objPoints[iLoopStart + 1].m_dX;
                    y2 = objPoints[iLoopStart + 1].m_dY;
                }
                iLoopStart++;

                k = iLoopStart + 1;
                for (int j = i + 2; j < iMaxLineCount; j++)
                {
                    double x3, y3, x4, y4;

                    if (j == iMaxLineCount - 1)
                    {
                        if (i == 0 || (!bMode && ik == 0)) continue;

                        x3 = objPoints[k].m_dX;
                        y3 = objPoints[k].m_dY;
                        x4 = objPoints[ik].m_dX;
                        y4 = objPoints[ik].m_dY;
                    }
                    else
                    {
                        x3 = objPoints[k].m_dX;
                        y3 = objPoints[k].m_dY;
                        x4 = objPoints[k + 1].m_dX;
                        y4 = objPoints[k + 1].m_dY;
                    }
                    k++;

                    // Pairs sharing any endpoint exactly are skipped, so edges meeting at a vertex
                    // are never reported.
                    if ((x1 != x3) || (y1 != y3))
                    {
                        if ((x1 != x4) || (y1 != y4))
                        {
                            if ((x2 != x3) || (y2 != y3))
                            {
                                if ((x2 != x4) || (y2 != y4))
                                {
                                    POINT p1 = new POINT();
                                    POINT p2 = new POINT();
                                    POINT p3 = new POINT();
                                    POINT p4 = new POINT();

                                    p1.m_dX = x1;
                                    p1.m_dY = y1;
                                    p2.m_dX = x2;
                                    p2.m_dY = y2;
                                    p3.m_dX = x3;
                                    p3.m_dY = y3;
                                    p4.m_dX = x4;
                                    p4.m_dY = y4;

                                    if (IntersectionCheck(p1, p2, p3, p4))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        static private bool IntersectionCheck(POINT p1, POINT p2, POINT p3, POINT p4)
        {
            // Decides whether segments p1p2 and p3p4 meet, counting touching and collinear overlap
            // as meeting. Exactly one shared endpoint counts as no crossing. Bounding-box tests on
            // X and Y reject pairs that cannot meet before the straddle tests run.
            int iEqualNumber = 0;	// 他の線分と同一座標になっている数
            if (PointEqual(p1, p3))
            {
                iEqualNumber++;
            }
            if (PointEqual(p1, p4))
            {
                iEqualNumber++;
            }
            if (PointEqual(p2, p3))
            {
                iEqualNumber++;
            }
            if (PointEqual(p2, p4))
            {
                iEqualNumber++;
            }

            if (iEqualNumber == 1)
            {
                return false;
            }

            if (p1.m_dX >= p2.m_dX)
            {
                if (p1.m_dX < p3.m_dX && p1.m_dX < p4.m_dX)
                {
                    return false;
                }
                if (p2.m_dX > p3.m_dX && p2.m_dX > p4.m_dX)
                {
                    return false;
                }
            }
            else
            {
                if (p2.m_dX < p3.m_dX && p2.m_dX < p4.m_dX)
                {
                    return false;
                }
                if (p1.m_dX > p3.m_dX && p1.m_dX > p4.m_dX)
                {
                    return false;
                }
            }

            if (p1.m_dY >= p2.m_dY)
            {
                if (p1.m_dY < p3.m_dY && p1.m_dY < p4.m_dY)
                {
                    return false;
                }
                if (p2.m_dY > p3.m_dY && p2.m_dY > p4.m_dY)
                {
                    return false;
                }
            }
            else
            {
                if (p2.m_dY < p3.m_dY && p2.m_dY < p4.m_dY)
                {
                    return false;
                }
                if (p1.m_dY > p3.m_dY && p1.m_dY > p4.m_dY)
                {
                    return false;
                }
            }

            // dKJ12 multiplies the side values of p3 and p4 relative to the line p1p2, and a
            // positive product means both lie on one side. For p1 (0,0), p2 (2,2), p3 (0,2) and p4
            // (2,0) the factors are −4 and 4, giving −16. dKJ34 does the same for p1 and p2
            // against p3p4, also −16, so the segments cross.
            double dKJ12 = ((p1.m_dX - p2.m_dX) * (p3.m_dY - p1.m_dY) + (p1.m_dY - p2.m_dY) * (p1.m_dX - p3.m_dX)) * ((p1.m_dX - p2.m_dX) * (p4.m_dY - p1.m_dY) + (p1.m_dY - p2.m_dY) * (p1.m_dX - p4.m_dX));
            if (dKJ12 > 0.0)
            {
                return false;
            }

            double dKJ34 = ((p3.m_dX - p4.m_dX) * (p1.m_dY - p3.m_dY) + (p3.m_dY - p4.m_dY) * (p3.m_dX - p1.m_dX)) * ((p3.m_dX - p4.m_dX) * (p2.m_dY - p3.m_dY) + (p3.m_dY - p4.m_dY) * (p3.m_dX - p2.m_dX));
            if (dKJ34 > 0.0)
            {
                return false;
            }
            return true;
        }

        static private bool PointEqual(POINT p1, POINT p2)
        {
            // Exact floating-point equality, with no tolerance.
            return (p1.m_dX == p2.m_dX) && (p1.m_dY == p2.m_dY);
        }

        /*************************************************
         * 大字コード・小字コード・大字名称・小字名称（und・cos 共通）
         * 戻値：大字コード・小字コードのエラー件数
         *************************************************/
        public static int CheckShozai(string strExt, CF2InfoFileInput objFileInput, string[] items, string strMess)
        {
            // items needs at least four entries. items[0] and items[1] must be non-empty ASCII
            // digit strings, and each failure is logged and counted. items[2] and items[3] may be
            // empty; otherwise they must be all double-byte in Shift_JIS, and their failures are
            // logged but not counted. Each log line carries objFileInput.RecordNum, the line last
            // read.
            int iErrCnt = 0;

            // 大字コード
            if(items[0].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, strExt, objFileInput.RecordNum, "大字コード", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(CheckComFunc.IsNumber(items[0]) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, strExt, objFileInput.RecordNum, "大字コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                iErrCnt++;
            }

            // 小字コード
            if(items[1].Equals(""))
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, strExt, objFileInput.RecordNum, "小字コード", LogInfo.ErrMess.データが格納されていません, strMess);
                iErrCnt++;
            }
            else if(CheckComFunc.IsNumber(items[1]) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, strExt, objFileInput.RecordNum, "小字コード", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
                iErrCnt++;
            }

            // 大字名称
            if(!items[2].Equals("") && CheckComFunc.IsZenkaku(items[2]) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, strExt, objFileInput.RecordNum, "大字名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }

            // 小字名称
            if(!items[3].Equals("") && CheckComFunc.IsZenkaku(items[3]) == false)
            {
                LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, strExt, objFileInput.RecordNum, "小字名称", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります, strMess);
            }

            return iErrCnt;
        }

        //プログレスバー
        public static void ProgressFormUpdate(string strInfoName, int iNowCnt, int iMaxCnt, System.ComponentModel.BackgroundWorker bw)
        {
            object[] objProgress = new object[3];

            objProgress[0] = iNowCnt.ToString();        //処理件数
            objProgress[1] = iMaxCnt.ToString();        //全件数
            objProgress[2] = strInfoName;               //チェック種別

            // The percentage truncates, so 3 of 8 gives 37. It stays 1 when iMaxCnt is 0 or
            // iNowCnt exceeds it. bw must have WorkerReportsProgress set, or ReportProgress
            // throws.
            int iPercent = 1;
            if (iMaxCnt > 0 && iNowCnt <= iMaxCnt)
            {
                iPercent = (int)(((double)iNowCnt / iMaxCnt) * 100);
            }

            //「消去」のときは999を送り、メッセージを表示せずにダイアログを隠す
            if (strInfoName == "消去") { iPercent = 999; }

            bw.ReportProgress(iPercent, objProgress);
        }
    }
}
