/*
 * Holds the checker's program-wide constants and the static state shared across a run. The
 * constants are the display name, the template workbook file names and the data-kind enum. The
 * shared state is the PROCINFO record, the cancel flag, the progress worker, the overall status
 * and the error flag. PROCINFO gathers paths, flags, per-extension file info and lookup tables
 * filled during checking, and HEADINFO holds header fields. Both are structs whose reference-type
 * fields stay null until Init runs, so Init must be called before their collections are used.
 */
using System.Collections.Generic;

namespace FormatChecker
{
    public class CheckDefine
    {
        /// <summary>
        /// Unlike the static members, this is an instance field, so each CheckDefine object has its
        /// own list.
        /// </summary>
        public List<LOGTABLE> m_objLogTableList = new List<LOGTABLE>();       //エラーリスト

        /// <summary>
        /// プログラム名
        /// </summary>
        public const string m_strKensaProgramName = "フォーマットチェッカー\u3000Ver.3.0";

        /// <summary>
        /// 検査結果成績書（地籍）原本
        /// </summary>
        public const string InspReportOrgFile = "検査結果成績書（原本）.xlsx";

        /// <summary>
        /// 検査結果成績書（街区）原本
        /// </summary>
        public const string InspReportGaikuOrgFile = "検査結果成績書_街区（原本）.xlsx";

        /// <summary>
        /// エラーリスト原本
        /// </summary>
        public const string CheckReportOrgFile = "エラーリスト（原本）.xlsx";



        /// <summary>
        /// The values are 1 and 2, so the default value 0 matches neither member.
        /// </summary>
        public enum DataType
        {
            一般地籍調査データ = 1,
            街区境界調査データ = 2
        }


        /// <summary>
        /// 処理情報
        /// </summary>
        public static PROCINFO m_objProcInfo = new PROCINFO();

        /// <summary>
        /// チェック処理の取消フラグ
        /// </summary>
        public static bool m_bExecCancelFlag = false;

        /// <summary>
        /// プログレスバー用BackgroundWorker
        /// </summary>
        public static System.ComponentModel.BackgroundWorker m_objBgw = null;

        /// <summary>
        /// 全体での判定　チェック途中は未チェック
        /// </summary>
        public static CheckStatus m_ChkRet = CheckStatus.未チェック;

        /// <summary>
        /// エラー有無判定　エラーなしの場合はTrue
        /// </summary>
        public static bool m_bNotError = true;


    }
    /// <summary>
    /// As a struct, copying a PROCINFO, for example into a local, copies its value fields. Paths
    /// and flags set on the copy therefore do not reach the shared static one, while the
    /// dictionaries and lists stay shared objects. new PROCINFO() leaves every collection null
    /// until Init runs.
    /// </summary>
    public struct PROCINFO
    {
        public string m_strExecutePath;                                                     //実行フォルダパス
        public string m_strBasePath;    	                                                //基点フォルダパス
        public string m_strHeadFileName;                                                    //ヘッダファイルのフルパス
        public string m_strErrorListPath;                                                   //エラーリストの出力先パス
        public string m_strInspResultListPath;                                              //検査結果成績書の出力先パス
        public bool m_bLogFileClearFlag;                                                    //ログファイルの上書きを行うフラグ
        public bool m_bKensaKekkaOutFlag;                                                   //検査結果一覧表を出力するフラグ
        public CHECKFLAG m_objCheckFlag;                                                    //チェック内容に関するフラグ
        /// <summary>
        /// Keyed by file extension. IsFileNameSameCheck reads the lowercase key "hed" and expects
        /// that entry to exist.
        /// </summary>
        public Dictionary<string, EXECINFO> m_objExecInfoDic;                               //拡張子をKeyにファイル名、データ件数、検査毎の件数を格納した情報が格納される。
        public HEADINFO m_objHeadInfo;                                                      //ヘッダ情報
        public List<string> m_objGaikuBangouList;                                           //街区番号を格納する配列
        public Dictionary<string, POINT[]> m_objMapInfoDic;                                 //地図番号をKeyに図郭の四隅の座標を格納するための配列
        public Dictionary<string, object[]> m_objPolShozaiChibanDic;                        //筆・長狭物図形情報の所在地番情報を格納する配列(筆属性情報で使用)
        public Dictionary<string, POINT> m_objFudeTenDic;                                   //筆界点名称をKeyに筆界点の座標を格納する配列
        public Dictionary<string, POINT> m_objZukonTenDic;                                  //図根点等情報の座標を格納する配列
        public Dictionary<string, string> m_objAtrShozaiChibanDic;                          //図形属性の所在地番情報を格納する配列
        public Dictionary<string, object[]> m_objAtrCosShozaiChibanDic;                     //図形属性の所在地番情報内に存在するCOS所在地番情報を格納する配列
        public Dictionary<string, object[]> m_objAtrKariShozaiChibanDic;                    //図形属性の所在地番情報内に存在する非法定外所在地番情報を格納する配列
        public List<string> m_objGaikuSenbun67List;                                         //【街区】線分種別6・7又は点の状態2・3を含む筆の所在地番を格納する配列
        public List<string> m_objGaikuTenJyoutai0List;                                      //【街区】点の状態が0又は誤りのある筆の所在地番を格納する配列
        public List<GAIKUCHIBANKOUSEIINFO> m_objGaikuKouseiChibanList;                      //【街区】境界点情報の地番構成点の情報を格納する配列


        /// <summary>
        /// Replaces every collection with a new empty one, so calling it during a run drops
        /// everything gathered so far. It also creates fresh CHECKFLAG and HEADINFO values and runs
        /// their Init.
        /// </summary>
        public void Init()
        {
            m_strExecutePath = "";
            m_strBasePath = "";
            m_strHeadFileName = "";
            m_strErrorListPath = "";
            m_strInspResultListPath = "";
            m_bLogFileClearFlag = false;
            m_bKensaKekkaOutFlag = false;
            m_objCheckFlag = new CHECKFLAG();
            m_objCheckFlag.Init();
            m_objExecInfoDic = new Dictionary<string, EXECINFO>();
            m_objHeadInfo = new HEADINFO();
            m_objHeadInfo.Init();
            m_objGaikuBangouList = new List<string>();
            m_objMapInfoDic = new Dictionary<string, POINT[]>();
            m_objPolShozaiChibanDic = new Dictionary<string, object[]>();
            m_objFudeTenDic = new Dictionary<string, POINT>();
            m_objZukonTenDic = new Dictionary<string, POINT>();
            m_objAtrShozaiChibanDic = new Dictionary<string, string>();
            m_objAtrCosShozaiChibanDic = new Dictionary<string, object[]>();
            m_objAtrKariShozaiChibanDic = new Dictionary<string, object[]>();
            m_objGaikuSenbun67List = new List<string>();
            m_objGaikuTenJyoutai0List = new List<string>();
            m_objGaikuKouseiChibanList = new List<GAIKUCHIBANKOUSEIINFO>();
        }
    }

    /// <summary>
    /// ヘッダ情報
    /// </summary>
    public struct HEADINFO
    {
        public string m_strCityName;                //市区町村名
        public string m_strCheckAreaName;           //調査地区名
        public string m_strCreateYear;              //作成年月（yyyy/mm）
        public string m_strCF2000Version;           //CF2000バージョン
        public int m_iSokuchiSeika;                 //測地系

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            // Sets the strings to empty rather than null and m_iSokuchiSeika to 0.
            m_strCityName = "";
            m_strCheckAreaName = "";
            m_strCreateYear = "";
            m_strCF2000Version = "";
            m_iSokuchiSeika = 0;
        }
    }
}
