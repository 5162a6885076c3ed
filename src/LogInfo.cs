/*
 * Collects the results of the format checks in one static list and drops any whose check group is
 * switched off. It then serves those results three ways: as a Shift-JIS log file, as per-check
 * tallies, and through an entry-by-entry reader. LogInit must run first: it takes the check flags
 * from the process info, empties the entry and extension lists and rewinds the read cursor.
 * LogWrite and LogWriteInsert both go through RegLogInfo, which filters by flag, turns the ErrMess
 * member into its attribute text and places the entry by file type and line number. LogFileOut,
 * GetInspResultInfo, GetLogInfoCnt and GetLogData read that list without changing it, and resolve
 * an entry's extension to a file name through the process info's execution dictionary.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;                        // リフレクションアクセス用
using System.Text;
using System.Collections.Generic;

// 空間データ変換プログラムフォーマットチェック ver03.20 200202
// 空間データ変換プログラムフォーマットチェック ver03.10 110310
namespace FormatChecker
{
    // ログ情報管理クラス
    public class LogInfo
    {
        // システム共通定数定義
        // エラー(処理を停止する)なのか、注意(処理は行う)なのか
        public enum ErrorKind
        {
            /// <summary>
            /// The numeric value is stored in each entry as m_iKubun. GetInspResultInfo counts 0 as
            /// an error and every other value as a warning.
            /// </summary>
            エラー = 0,                       // エラー(処理を停止する)
            注意                              // 注意(処理は行う)
        }

        // チェック番号
        public enum InspNo
        {
            /// <summary>
            /// Members take consecutive values from 0 in declaration order. RegLogInfo stores that
            /// value as m_iKensaNo, and GetInspResultInfo uses it as an index into its count lists,
            /// so inserting or reordering members moves every later count. This first member is the
            /// only one that none of the check flags in RegLogInfo can suppress.
            /// </summary>
            ファイル存在チェック = 0,

            /// <summary>
            /// This and the next three checks are dropped together when m_bKeishikiChkFlag is off.
            /// </summary>
            ファイル形式チェック,

            ファイル構成チェック,

            項目書式チェック,
            ファイル命名規則チェック,

            /// <summary>
            /// Dropped together with 地番書式チェック when m_bSyoshikiChkFlag is off.
            /// </summary>
            データ範囲チェック,

            地番書式チェック,
            /// <summary>
            /// This and バージョンチェック form the group switched by m_bHedChkFlag.
            /// </summary>
            市町村コードチェック,

            バージョンチェック,                  // ヘッダ 2008.09.24

            地図番号書式チェック,
            図郭サイズチェック,

            筆界点名重複チェック,
            筆界点同一座標チェック,

            図根点名重複チェック,
            図根点同一座標チェック,

            筆長狭物図形地番重複チェック,
            ポリゴン構成チェック,

            筆属性重複地番チェック,
            筆属性地図番号チェック,

            共有者数チェック,
            持分チェック,

            筆未構成地番重複チェック,
            筆未構成地番数チェック,

            仮行政界線チェック,
            折れ点数チェック,

            筆界点＿地図番号情報チェック,

            筆界点＿図根点情報チェック,

            /// <summary>
            /// Shares m_bFigZokChkFlag with 筆属性＿筆長狭物図形情報チェック, so the two can only be switched off
            /// together.
            /// </summary>
            筆属性＿地図番号情報チェック,

            /// <summary>
            /// Shares m_bZokChkFlag with 筆未構成＿共有者情報チェック and 筆属性＿筆未構成情報チェック.
            /// </summary>
            筆属性＿共有者情報チェック,

            筆未構成＿共有者情報チェック,

            筆界点＿筆長狭物図形情報チェック,

            筆界点＿仮行政界線情報チェック,
            筆属性＿筆長狭物図形情報チェック,
            筆属性＿筆未構成情報チェック,

            地区別＿地図番号情報チェック,

            地区別_筆長狭物図形情報チェック
        }

        #region エラー・注意メッセージ定義
        /// <summary>
        /// RegLogInfo stores each member's MessageAttribute text, not the member itself. Members
        /// with the same text therefore read the same in the log and are told apart only by the
        /// check number logged with them. Every member needs a MessageAttribute, because RegLogInfo
        /// reads element 0 of the attribute array and an empty array would throw.
        /// </summary>
        public enum ErrMess
        {
            [MessageAttribute("")]
            エラー表示なし,
            [MessageAttribute("記録されている項目数が正しくありません。")]
            記録されている項目数が正しくありません,
            [MessageAttribute("記録されている値が指定のデータ型と異なります。")]
            記録されている値が指定のデータ型と異なります,
            [MessageAttribute("記録されている値が指定のデータ型と異なるため、該当レコードを無効とします。")]
            記録されている値が指定のデータ型と異なるため該当レコードを無効とします,
            [MessageAttribute("データが格納されていません。")]
            データが格納されていません,
            [MessageAttribute("ファイルが見つかりません。")]
            ファイルが見つかりません,
            [MessageAttribute("ファイル名が指定様式と異なります。")]
            ファイル名が指定様式と異なります,
            [MessageAttribute("記録されている値が指定範囲外です。")]
            記録されている値が指定範囲外です,
            [MessageAttribute("日付の形式が正しくありません。")]
            日付の形式が正しくありません,
            [MessageAttribute("地番の書式が正しくありません。")]
            地番の書式が正しくありません,

            [MessageAttribute("（注意）地番にアルファベットが使用されています。")]
            注意＿地番にアルファベットが使用されています,
            [MessageAttribute("（注意）設定基準以外の地番が仮地番として使用されています。")]
            注意＿設定基準以外の地番が仮地番として使用されています,
            [MessageAttribute("（注意）内容がブランクとなっています（明解でない場合は省略できます）。")]
            注意＿内容がブランクとなっています,

            [MessageAttribute("ファイル名と市区町村コードが一致していません。")]
            ファイル名と市区町村コードが一致していません,
            [MessageAttribute("バージョンが異なります。")]
            バージョンが異なります,
            [MessageAttribute("街区番号が設定されていません。")]
            街区番号が設定されていません,
            [MessageAttribute("街区番号が重複しています。")]
            街区番号が重複しています,
            [MessageAttribute("（注意）複数の座標系が記録されています。")]
            注意＿複数の座標系が記録されています,
            [MessageAttribute("地図番号の書式が正しくありません。")]
            地図番号の書式が正しくありません,
            [MessageAttribute("図郭のサイズが 30㎝×40㎝ で記録されていません。")]
            図郭のサイズが30＿40で記録されていません,
            [MessageAttribute("図郭のサイズが 30㎝×40㎝ もしくは、25㎝×35㎝ で記録されていません。")]
            図郭のサイズが30＿40もしくは25＿35で記録されていません,

            [MessageAttribute("筆界点名称が重複しています。")]
            筆界点名称が重複しています,
            /// <summary>
            /// Same text as 図根点座標値が重複しています. Which count the finding lands in is set by the check
            /// number passed with it, not by this member.
            /// </summary>
            [MessageAttribute("座標値が重複しています。")]
            筆界点座標値が重複しています,

            [MessageAttribute("図根点名称が重複しています。")]
            図根点名称が重複しています,
            [MessageAttribute("座標値が重複しています。")]
            図根点座標値が重複しています,

            [MessageAttribute("図根点種別が 1(基本三角点) の場合、等級又は次数は 0～3 です。")]
            図根点種別が1＿基本三角点＿の場合＿等級又は次数は0＿3です,
            [MessageAttribute("図根点種別が 4(地籍図根三角点) の場合、等級又は次数は 0～3 です。")]
            図根点種別が4＿地籍図根三角点＿の場合＿等級又は次数は0＿3です,
            [MessageAttribute("図根点種別が 5(地籍図根多角点) の場合、等級又は次数は 0～3 です。")]
            図根点種別が5＿地籍図根多角点＿の場合＿等級又は次数は0＿3です,
            [MessageAttribute("図根点種別が 6(細部図根点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が6＿細部図根点＿の場合＿等級又は次数は0＿2です,
            [MessageAttribute("図根点種別が 7(細部放射点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が7＿細部放射点＿の場合＿等級又は次数は0＿2です,
            [MessageAttribute("図根点種別が11(電子基準点) の場合、等級又は次数は 1 です。")]
            図根点種別が11＿電子基準点＿の場合＿等級又は次数は1です,
            [MessageAttribute("図根点種別が16(都市部官民境界基本三角点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が16＿都市部官民境界基本三角点＿の場合＿等級又は次数は0＿2です,
            [MessageAttribute("図根点種別が17(都市部官民境界基本多角点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が17＿都市部官民境界基本多角点＿の場合＿等級又は次数は0＿2です,
            [MessageAttribute("図根点種別が 18(都市部官民境界基本細部点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が18＿都市部官民境界基本細部点＿の場合＿等級又は次数は0＿2です,
            [MessageAttribute("図根点種別が 19(山村境界基本三角点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が19＿山村境界基本三角点＿の場合＿等級又は次数は0＿2です,
            [MessageAttribute("図根点種別が 20(山村境界基本多角点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が20＿山村境界基本多角点＿の場合＿等級又は次数は0＿2です,
            [MessageAttribute("図根点種別が 21(山村境界基本細部点) の場合、等級又は次数は 0～2 です。")]
            図根点種別が21＿山村境界基本細部点＿の場合＿等級又は次数は0＿2です,

            /// <summary>
            /// Same text as 地番が重複しています further down. Only the accompanying check number separates
            /// them in the counts.
            /// </summary>
            [MessageAttribute("地番が重複しています。")]
            筆＿長狭物図形地番が重複しています,

            [MessageAttribute("筆界点数と記録されている筆界点の数が一致しません。")]
            筆界点数と記録されている筆界点の数が一致しません,
            [MessageAttribute("筆図形の始点と終点の名称が異なります。")]
            筆図形の始点と終点の名称が異なります,
            [MessageAttribute("筆図形の終点の線分種別が 0（最終点）となっていません。")]
            筆図形の終点の線分種別が0最終点＿となっていません,
            [MessageAttribute("往復線分の線分種別が 5（区切線）となっていません。")]
            往復線分の線分種別が5＿区切線＿となっていません,

            [MessageAttribute("街区図形の始点と終点の名称が異なります。")]
            街区図形の始点と終点の名称が異なります,
            [MessageAttribute("街区図形の地番が重複しています。")]
            街区図形の地番が重複しています,
            [MessageAttribute("筆図形の場合、4以上の筆界点が必要です。")]
            筆図形の場合＿4以上の筆界点が必要です,
            [MessageAttribute("街区境界線の場合、1以上の筆界点が必要です。")]
            街区境界線の場合＿1以上の筆界点が必要です,

            [MessageAttribute("地番が重複しています。")]
            地番が重複しています,
            [MessageAttribute("地図番号数と記録されている地図番号の数が一致しません。")]
            地図番号数と記録されている地図番号の数が一致しません,
            [MessageAttribute("地図番号が記録されていません。")]
            地図番号が記録されていません,

            [MessageAttribute("地目は 0～24、81～92 です。")]
            地目は0＿24＿81＿92です,
            [MessageAttribute("筆状態が 1(筆) の場合、地目は 0～24 です。")]
            筆状態が1＿筆＿の場合＿地目は0＿24です,
            [MessageAttribute("筆状態が 4(表示登記) の場合、地目は 0～24 です。")]
            筆状態が4＿表示登記＿の場合＿地目は0＿24です,
            [MessageAttribute("筆状態が 3(筆界未定地) の場合、地目は 0 です。")]
            筆状態が3＿筆界未定地＿の場合＿地目は0です,
            [MessageAttribute("筆状態が 6(長狭物) の場合、地目は 81～92 です。")]
            筆状態が6＿長狭物＿の場合＿地目は81＿92です,
            [MessageAttribute("筆状態が 6(長狭物)および 3(筆界未定地)以外の場合、所有者コードが必要です。")]
            筆状態が6＿長狭物＿および3＿筆界未定地＿以外の場合＿所有者コードが必要です,
            [MessageAttribute("筆状態が 6(長狭物)および 3(筆界未定地)以外の場合、所有者氏名が必要です。")]
            筆状態が6＿長狭物＿および3＿筆界未定地＿以外の場合＿所有者氏名が必要です,
            [MessageAttribute("（注意）現地確認不能地が存在しません。")]
            注意＿現地確認不能地が存在しません,

            [MessageAttribute("（注意）街区番号が地区別情報と異なります。")]
            注意＿街区番号が地区別情報と異なります,

            [MessageAttribute("筆状態が 6(長狭物)、3(筆界未定地)、10(街区境界未定)以外の場合、所有者コードが必要です。")]
            筆状態が6＿長狭物＿および3＿筆界未定地＿および10＿街区境界未定＿以外の場合＿所有者コードが必要です,
            [MessageAttribute("筆状態が 6(長狭物)、3(筆界未定地)、10(街区境界未定)以外の場合、所有者氏名が必要です。")]
            筆状態が6＿長狭物＿および3＿筆界未定地＿および10＿街区境界未定＿以外の場合＿所有者氏名が必要です,

            [MessageAttribute("筆界未定仮地番が重複しています。")]
            筆界未定仮地番が重複しています,
            [MessageAttribute("筆界未定地番が重複しています。")]
            筆界未定地番が重複しています,
            [MessageAttribute("筆界未定地番数と記録されている筆界未定地番の数が一致しません。")]
            筆界未定地番数と記録されている筆界未定地番の数が一致しません,
            /// <summary>
            /// A separate member carrying the same text as 地目は0＿24＿81＿92です. The next member
            /// likewise repeats the text of 筆状態が1＿筆＿の場合＿地目は0＿24です.
            /// </summary>
            [MessageAttribute("地目は 0～24、81～92 です。")]
            筆未＿地目は0＿24＿81＿92です,
            [MessageAttribute("筆状態が 1(筆) の場合、地目は 0～24 です。")]
            筆未＿筆状態が1＿筆＿の場合＿地目は0＿24です,
            [MessageAttribute("筆状態が 3(長狭物) の場合、地目は 81～92 です。")]
            筆状態が3＿長狭物＿の場合＿地目は81＿92です,
            [MessageAttribute("筆状態が 3(長狭物)、4(除外地)および 5(他行政区)以外の場合、所有者コードが必要です。")]
            筆状態が3＿長狭物＿4＿除外地＿および5＿他行政区以外の場合＿所有者コードが必要です,
            [MessageAttribute("筆状態が 3(長狭物)、4(除外地)および 5(他行政区)以外の場合、所有者氏名が必要です。")]
            筆状態が3＿長狭物＿4＿除外地および5＿他行政区＿以外の場合＿所有者氏名が必要です,

            [MessageAttribute("所有者レコード数と記録されている所有者の数が一致しません。")]
            所有者レコード数と記録されている所有者の数が一致しません,
            [MessageAttribute("持分の合計が正しくありません。")]
            持分の合計が正しくありません,
            [MessageAttribute("持分の分子が大きすぎます。")]
            持分の分子が大きすぎます,

            [MessageAttribute("行政界線の名称が記録されていません。")]
            行政界線の名称が記録されていません,
            /// <summary>
            /// The logged text speaks of 仮行政界点数 while the member name says 折れ点数. Callers and log
            /// readers see only the attribute text.
            /// </summary>
            [MessageAttribute("仮行政界点数と記録されている点名称の数が一致しません。")]
            折れ点数と記録されている点名称の数が一致しません,

            [MessageAttribute("日本測地系の情報に世界測地系の区画番号で記録された地図番号が格納されています。")]
            日本測地系の情報に世界測地系の区画番号で記録された地図番号が格納されています,
            [MessageAttribute("図郭点が図郭線上にありません。")]
            図郭点が図郭線上にありません,
            [MessageAttribute("筆界点の座標が図郭外です。")]
            筆界点の座標が図郭外です,
            [MessageAttribute("筆界点が筆界点情報に記録されていません。")]
            筆界点が筆界点情報に記録されていません,
            [MessageAttribute("筆図形が左回りで構成されています。")]
            筆図形が左回りで構成されています,
            [MessageAttribute("図形の構成が正しくありません。")]
            図形の構成が正しくありません,
            [MessageAttribute("線分種別が筆界点情報と適合しません。")]
            線分種別が筆界点情報と適合しません,

            [MessageAttribute("兼用点が図根点情報に記録されていません。")]
            兼用点が図根点情報に記録されていません,

            [MessageAttribute("筆界点情報に記録されていません。")]
            折れ点が筆界点情報に記録されていません,

            [MessageAttribute("地区別情報の街区数と街区図形数が一致しません。")]
            街区数が不一致です,

            [MessageAttribute("地図番号が地図番号情報に記録されていません。")]
            地図番号が地図番号情報に記録されていません,
            [MessageAttribute("同一地番の情報が筆・長狭物図形情報に記録されていません。")]
            同一地番の情報が筆＿長狭物図形情報に記録されていません,
            [MessageAttribute("同一地番の情報が筆属性情報に記録されていません。")]
            同一地番の情報が筆属性情報に記録されていません,
            [MessageAttribute("現地確認不能・滅失・不存在の地番が筆・長狭物図形情報に記録されています。")]
            現地確認不能＿滅失＿不存在の地番が筆＿長狭物図形情報に記録されています,
            [MessageAttribute("筆状態が筆・長狭物図形情報と適合しません。")]
            筆状態が筆＿長狭物図形情報と適合しません,

            [MessageAttribute("（注意）同一の街区に異なる街区番号が入力されています。")]
            注意＿同一の街区に異なる街区番号が入力されています,
            [MessageAttribute("共有者情報が見つかりません。")]
            共有者情報が見つかりません,
            [MessageAttribute("共有者数と共有者レコード数が異なります。")]
            共有者数と共有者レコード数が異なります,
            [MessageAttribute("共有者情報の地番が、筆属性情報または筆界未定構成筆属性情報に記録されていません。")]
            共有者情報の地番が＿筆属性情報または筆界未定構成筆属性情報に記録されていません,
            [MessageAttribute("共有者情報が存在するのに、「共有者情報の有無」が 0（無）で記録されています。")]
            共有者情報が存在するのに＿共有者情報の有無＿が0＿無＿で記録されています,
            [MessageAttribute("同一仮地番の筆界未定構成筆属性情報が見つかりません。")]
            同一仮地番の筆界未定構成筆属性情報が見つかりません,
            [MessageAttribute("同一仮地番の情報が筆属性情報に記録されていません。")]
            同一仮地番の情報が筆属性情報に記録されていません,
            [MessageAttribute("同一地番の情報が筆属性情報に記録されています。")]
            同一地番の情報が筆属性情報に記録されています,

            [MessageAttribute("ファイルがオープンできません。")]
            ファイルオープン異常,                                    // 2016.09.27
            [MessageAttribute("ファイルのリードエラーが発生しました。")]
            ファイルリード異常,
        }
        #endregion

        // フィールド定義
        static CHECKFLAG m_objCheckFlag;            // チェックフラグ

        // ログ初期化
        public static void LogInit(PROCINFO objProcInfo)
        {
            // 外部にあるチェックフラグ情報をセット
            m_objCheckFlag = objProcInfo.m_objCheckFlag;

            // 必ず最初に１回呼び出し処理を行うこと
            // リストの初期化
            m_objLogTableList.Clear();
            // Both lists are static and outlive a run. Without this clear, a second check would
            // carry the previous run's entries and extensions into its counts and output.
            m_objFileExtList.Clear();

            // Get位置情報の初期化
            m_iGetIndex = 0;
        }

        // ログ情報登録
        public static void LogWrite(
            InspNo eInspNo,                 // チェック番号
            ErrorKind eKind,                // エラーのタイプ（エラー、注意）
            string strExt,                  // データファイルの拡張子
            int iLineNo,                    // 行番号
            string strItemName,             // 項目名
            ErrMess eErrMess,               // エラー文章
            string strKeyItem = ""          // エラーになった値を補足説明に表示する場合は、その値
            )
        {
            // ログの登録(追記)
            RegLogInfo(
                false,                      // false：通常モード
                eInspNo,
                eKind,
                strExt,
                iLineNo,
                strItemName,
                eErrMess,
                strKeyItem
                );
        }

        // ログ情報登録（行番号順に挿入）
        public static void LogWriteInsert(
            InspNo eInspNo,                 // チェック番号
            ErrorKind eKind,                // エラーのタイプ（エラー、注意）
            string strExt,                  // データファイルの拡張子
            int iLineNo,                    // 行番号
            string strItemName,             // 項目名
            ErrMess eErrMess,               // エラー文章
            string strKeyItem               // エラーになった値を補足説明に表示する場合は、その値
            )
        {
            // ログの登録(挿入)
            RegLogInfo(
                true,                       // true：挿入モード
                eInspNo,
                eKind,
                strExt,
                iLineNo,
                strItemName,
                eErrMess,
                strKeyItem
                );
        }

        // ログファイル出力
        public static void LogFileOut(PROCINFO objProcInfo)
        {
            // ログファイル出力
            string strPath = objProcInfo.m_strBasePath;             // テストデータフォルダ
            // The log takes the header file's base name with a .log extension and sits in the base
            // folder. For example, a header named sample.hed gives sample.log there.
            string strFileName = Path.GetFileNameWithoutExtension(objProcInfo.m_strHeadFileName) + ".log";
            bool bFileClear = objProcInfo.m_bLogFileClearFlag;      // ログファイルをクリア処理を行うのか？
            string strLogFileName = Path.Combine(strPath, strFileName);
            StreamWriter objSw = null;
            // Appending is the default. It turns into an overwrite only when the file already
            // exists and the clear flag is set.
            bool bAppendFlag = true;

            if (File.Exists(strLogFileName))
            {
                // ログファイル存在の場合
                if (bFileClear)
                {
                    // ログファイルをクリアする
                    bAppendFlag = false;            // クリア
                }
            }

            try
            {
                // エンコーディング
                // shift-jis
                Encoding objEncode = Encoding.GetEncoding("Shift-jis");
                // StreamWriter creates a missing file in either mode, so the append flag matters
                // only for an existing log.
                objSw = new StreamWriter(strLogFileName, bAppendFlag, objEncode);

                // 日時
                DateTime objDT = DateTime.Now;
                // Every line carries this one date, taken before the loop. It holds year, month
                // and day without zero padding and without a time of day.
                string strDT = string.Format("{0}年{1}月{2}日", objDT.Year, objDT.Month, objDT.Day);

                // Entries are written in list order, so the placement done in RegLogInfo decides
                // the order of lines in the file.
                for (int i = 0; i < m_objLogTableList.Count; i++)
                {
                    LOGTABLE objLogTable = m_objLogTableList[i];

                    // Each entry's extension must be a key of m_objExecInfoDic. A missing key
                    // throws KeyNotFoundException, which the catch below reports, and the lines
                    // already written stay in the writer.
                    string strFName = objProcInfo.m_objExecInfoDic[objLogTable.m_strExt].m_strFileName;
                    // One comma-separated line per entry, in this order: date, data file name,
                    // line number, item name and message text with its key item.
                    string strLogData = string.Format("{0},{1},{2},{3},{4}",
                        strDT,
                        strFName,
                        objLogTable.m_iLineNo,
                        objLogTable.m_strItemName,
                        objLogTable.m_strMessage
                        );

                    objSw.WriteLine(strLogData);
                }
            }
            catch (Exception ex)
            {
                // Any failure in opening, encoding or writing ends the loop and is shown in a
                // dialog rather than rethrown. The caller gets no signal from the method about
                // whether the log was written.
                MessageBox.Show("ログファイルの書込みが出来ませんでした。\n" + ex.Message, "チェック処理", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // objSw stays null when the constructor itself failed. Otherwise Close flushes and
            // releases the file on both the success and the failure path.
            if (objSw != null)
            {
                objSw.Close();
            }
        }

        // チェック結果情報取得
        public static void GetInspResultInfo(PROCINFO objProcInfo, out INSP_RESULT_INFO objInspResultInfo)
        {
            // A fresh result is built and initialised on every call, so nothing is carried over
            // from an earlier call.
            objInspResultInfo = new INSP_RESULT_INFO();
            objInspResultInfo.Init();

            // ファイルごとの件数
            foreach (string strKey in objProcInfo.m_objExecInfoDic.Keys)
            {
                // Only the nine extension keys tested below are copied into the result, and any
                // other key in the dictionary is skipped. Keys are compared with ==, so a key that
                // differs in case is not counted.
                EXECINFO objExecInfo = objProcInfo.m_objExecInfoDic[strKey];

                // ヘッダ
                if (strKey == "hed")
                {
                    objInspResultInfo.m_iHedCnt = objExecInfo.m_iDataCnt;
                }

                // 筆属性
                if (strKey == "atr")
                {
                    objInspResultInfo.m_iAtrCnt = objExecInfo.m_iDataCnt;
                }

                // ポリゴン
                if (strKey == "pol")
                {
                    objInspResultInfo.m_iPolCnt = objExecInfo.m_iDataCnt;
                }

                // 地図番号情報
                if (strKey == "map")
                {
                    objInspResultInfo.m_iMapCnt = objExecInfo.m_iDataCnt;
                }

                // 共有者情報
                if (strKey == "cos")
                {
                    objInspResultInfo.m_iCosCnt = objExecInfo.m_iDataCnt;
                }

                // 筆界点情報
                if (strKey == "pnt")
                {
                    objInspResultInfo.m_iPntCnt = objExecInfo.m_iDataCnt;
                }

                // 図根点情報
                if (strKey == "tcp")
                {
                    objInspResultInfo.m_iTcpCnt = objExecInfo.m_iDataCnt;
                }

                // 筆未構成地番情報
                if (strKey == "und")
                {
                    objInspResultInfo.m_iUndCnt = objExecInfo.m_iDataCnt;
                }

                // 行政界
                if (strKey == "lin")
                {
                    objInspResultInfo.m_iLinCnt = objExecInfo.m_iDataCnt;
                }
            }

            // エラーか注意ごとの件数

            for (int i = 0; i < m_objLogTableList.Count; i++)
            {
                LOGTABLE objLogTable = m_objLogTableList[i];
                // m_iKensaNo is the InspNo value and serves directly as the index into both count
                // lists. For example, an error logged under 持分チェック (value 20) adds one to
                // m_objErrorCntList[20].
                int iIndex = objLogTable.m_iKensaNo;

                // エラーと注意の判定
                if (objLogTable.m_iKubun == (int)ErrorKind.エラー)
                {
                    objInspResultInfo.m_objErrorCntList[iIndex]++;
                    // Only errors add to the overall total; warnings are tallied per check but get
                    // no running total here.
                    objInspResultInfo.m_iErrCnt++;
                }
                else
                {
                    objInspResultInfo.m_objWarningCntList[iIndex]++;
                }
            }
        }

        // ログ情報数取得
        public static int GetLogInfoCnt(out int iExtCnt)
        {
            // iExtCnt is the number of distinct extensions with at least one stored entry. Entries
            // dropped by the check flags never add their extension.
            iExtCnt = m_objFileExtList.Count;

            return m_objLogTableList.Count;
        }

        // ログ情報取得
        private static int m_iGetIndex = 0;

        /// <summary>
        /// Hands out one stored entry per call, in list order, starting where the previous call
        /// stopped. Once the list is exhausted it returns false with empty outputs. Only LogInit
        /// rewinds the cursor, and it also empties the list, so the entries can be read through
        /// once per run.
        /// </summary>
        public static bool GetLogData(PROCINFO objProcInfo, out string strFileName, out int iLineNo, out string strItemName, out string strErrMess)
        {
            bool bRet = true;           // true:正常終了、false:データ無し

            strFileName = "";
            iLineNo = 0;
            strItemName = "";
            strErrMess = "";

            if (m_iGetIndex < m_objLogTableList.Count)
            {
                LOGTABLE objLogTable = m_objLogTableList[m_iGetIndex];

                // The lookup happens before the cursor moves. If the key is missing, the exception
                // reaches the caller and the same entry is tried again on the next call.
                strFileName = objProcInfo.m_objExecInfoDic[objLogTable.m_strExt].m_strFileName;
                iLineNo = objLogTable.m_iLineNo;
                strItemName = objLogTable.m_strItemName;
                strErrMess = objLogTable.m_strMessage;
                m_iGetIndex++;
            }
            else
            {
                bRet = false;
            }

            return bRet;
        }

        // ログ情報リストと、ログのあるファイルの拡張子リスト
        private static List<LOGTABLE> m_objLogTableList = new List<LOGTABLE>();
        /// <summary>
        /// Extensions are kept in the order of their first stored entry, without duplicates.
        /// Outside RegLogInfo only their count is read.
        /// </summary>
        private static List<string> m_objFileExtList = new List<string>();

        // ログ情報登録処理
        private static void RegLogInfo(
            bool bInsertMode,
            InspNo eInspNo,                 // チェック番号
            ErrorKind eKind,                // エラーのタイプ（エラー、注意）
            string strExt,                  // データファイルの拡張子
            int iLineNo,                    // 行番号
            string strItemName,             // 項目名
            ErrMess eErrMess,               // エラー文章
            string strKeyItem               // エラーになった値を補足説明に表示する場合は、その値
            )
        {
            // 記録形式チェック
            if (!m_objCheckFlag.m_bKeishikiChkFlag)
            {
                // Each block below returns early when its group's flag is off, before any
                // reflection or list work, so a suppressed entry leaves no trace in either list.
                // The flags come from LogInit, and this first block covers the four record-format
                // checks.
                if (eInspNo == InspNo.ファイル形式チェック || eInspNo == InspNo.ファイル構成チェック || eInspNo == InspNo.項目書式チェック || eInspNo == InspNo.ファイル命名規則チェック)
                {
                    return;
                }
            }

            // 範囲・書式チェック
            if (!m_objCheckFlag.m_bSyoshikiChkFlag)
            {
                if (eInspNo == InspNo.データ範囲チェック || eInspNo == InspNo.地番書式チェック)
                {
                    return;
                }
            }

            // ヘッダファイルチェック
            if (!m_objCheckFlag.m_bHedChkFlag)
            {
                if (eInspNo == InspNo.市町村コードチェック || eInspNo == InspNo.バージョンチェック)
                {
                    return;
                }
            }

            // 地図番号情報チェック
            if (!m_objCheckFlag.m_bMapChkFlag)
            {
                if (eInspNo == InspNo.地図番号書式チェック || eInspNo == InspNo.図郭サイズチェック)
                {
                    return;
                }
            }

            // 筆界点チェック
            if (!m_objCheckFlag.m_bPntChkFlag)
            {
                if (eInspNo == InspNo.筆界点名重複チェック || eInspNo == InspNo.筆界点同一座標チェック)
                {
                    return;
                }
            }

            // 図根点チェック
            if (!m_objCheckFlag.m_bTcpChkFlag)
            {
                if (eInspNo == InspNo.図根点名重複チェック || eInspNo == InspNo.図根点同一座標チェック)
                {
                    return;
                }
            }

            // ポリゴンチェック
            if (!m_objCheckFlag.m_bPolChkFlag)
            {
                if (eInspNo == InspNo.筆長狭物図形地番重複チェック || eInspNo == InspNo.ポリゴン構成チェック)
                {
                    return;
                }
            }

            // 筆属性情報チェック
            if (!m_objCheckFlag.m_bAtrChkFlag)
            {
                if (eInspNo == InspNo.筆属性重複地番チェック || eInspNo == InspNo.筆属性地図番号チェック)
                {
                    return;
                }
            }

            // 共有者情報
            if (!m_objCheckFlag.m_bCosChkFlag)
            {
                if (eInspNo == InspNo.共有者数チェック || eInspNo == InspNo.持分チェック)
                {
                    return;
                }
            }

            // 筆未構成地番情報チェック
            if (!m_objCheckFlag.m_bUndChkFlag)
            {
                if (eInspNo == InspNo.筆未構成地番重複チェック || eInspNo == InspNo.筆未構成地番数チェック)
                {
                    return;
                }
            }

            // 仮行政界線情報チェック
            if (!m_objCheckFlag.m_bLinChkFlag)
            {
                if (eInspNo == InspNo.仮行政界線チェック || eInspNo == InspNo.折れ点数チェック)
                {
                    return;
                }
            }

            // 地区別 ＿ 地図番号情報チェック
            if (!m_objCheckFlag.m_bHedMapChkFlag)
            {
                if (eInspNo == InspNo.地区別＿地図番号情報チェック)
                {
                    return;
                }
            }

            // 筆界点 ＿ 地図番号情報チェック
            if (!m_objCheckFlag.m_bPntMapChkFlag)
            {
                if (eInspNo == InspNo.筆界点＿地図番号情報チェック)
                {
                    return;
                }
            }

            // 筆界点 ＿ 筆長狭物図形情報チェック
            if (!m_objCheckFlag.m_bPntPolChkFlag)
            {
                if (eInspNo == InspNo.筆界点＿筆長狭物図形情報チェック)
                {
                    return;
                }
            }

            // 筆界点 ＿ 図根点情報チェック 
            if (!m_objCheckFlag.m_bPntTcpChkFlag)
            {
                if (eInspNo == InspNo.筆界点＿図根点情報チェック)
                {
                    return;
                }
            }

            // 筆界点 ＿ 仮行政界線情報チェック 
            if (!m_objCheckFlag.m_bPntLinChkFlag)
            {
                if (eInspNo == InspNo.筆界点＿仮行政界線情報チェック)
                {
                    return;
                }
            }

            // 筆属性 ＿ 地図番号情報チェック
            // 筆属性 ＿ 筆長狭物図形情報チェック
            if (!m_objCheckFlag.m_bFigZokChkFlag)
            {
                // The two attribute cross-checks share one flag, so turning it off silences both.
                if (eInspNo == InspNo.筆属性＿地図番号情報チェック || eInspNo == InspNo.筆属性＿筆長狭物図形情報チェック)
                {
                    return;
                }
            }

            // 属性情報、筆未構成、共有者
            if (!m_objCheckFlag.m_bZokChkFlag)
            {
                // Three cross-checks hang on m_bZokChkFlag: attribute-to-co-owner,
                // 筆未構成-to-co-owner and attribute-to-筆未構成.
                if (eInspNo == InspNo.筆属性＿共有者情報チェック || eInspNo == InspNo.筆未構成＿共有者情報チェック || eInspNo == InspNo.筆属性＿筆未構成情報チェック)
                {
                    return;
                }
            }

            // 地区別 ＿ 筆長狭物図形情報
            if (!m_objCheckFlag.m_bHedPolChkFlag)
            {
                if (eInspNo == InspNo.地区別_筆長狭物図形情報チェック)
                {
                    return;
                }
            }

            // The ErrMess value is mapped to its member name, then to that field's
            // MessageAttribute. A value with no named member leaves name null, and GetField then
            // throws.
            Type enumType = eErrMess.GetType();
            string name = Enum.GetName(enumType, eErrMess);
            MessageAttribute[] messageAttribute = (MessageAttribute[])enumType.GetField(name).GetCustomAttributes(typeof(MessageAttribute), false);

            // テーブルに登録する
            LOGTABLE objRegLog = new LOGTABLE();

            objRegLog.Init();
            objRegLog.m_iKensaNo = (int)eInspNo;
            objRegLog.m_iKubun = (int)eKind;
            objRegLog.m_strExt = strExt;
            objRegLog.m_iLineNo = iLineNo;
            objRegLog.m_strItemName = strItemName;
            // The key item is appended straight after the message text with no separator, so any
            // spacing or brackets must come from the caller.
            objRegLog.m_strMessage = messageAttribute[0].Message + strKeyItem;

            // In normal mode an entry with a nonzero line number is always appended. A line-0
            // entry is pulled forward to join the earlier line-0 entries at the head of its file's
            // run, so whole-file findings come before line findings of that file.
            if (!bInsertMode)
            {
                // 通常モード
                if (iLineNo == 0)
                {
                    // With an empty list, or a last entry from another file, the line-0 entry
                    // simply starts a new run at the tail.
                    if (m_objLogTableList.Count > 0)
                    {
                        // 一番最後が同じ拡張子の場合
                        if (m_objLogTableList[m_objLogTableList.Count - 1].m_strExt == strExt)
                        {
                            // This walks backward through the same file's run of entries. It skips
                            // numbered entries and stops at the first earlier line-0 entry, at
                            // the previous file's last entry or at the head of the list. The new entry goes just after that
                            // point, so line-0 entries keep their arrival order at the head of the
                            // run.
                            for (int i = m_objLogTableList.Count - 1; i >= 0; i--)
                            {
                                // 拡張子が同じものを探す
                                if (m_objLogTableList[i].m_strExt == strExt)
                                {
                                    // 行番号付き（行番号 0 以外）の記録は飛ばす
                                    if (iLineNo > m_objLogTableList[i].m_iLineNo || m_objLogTableList[i].m_iLineNo != 0)
                                    {
                                        // 先頭まで同じファイルの行番号付きの記録なら、先頭に登録
                                        if (i == 0) m_objLogTableList.Insert(0, objRegLog);
                                        // After inserting at index 0 the loop counts down to -1
                                        // and ends, so the entry is inserted only once.
                                        continue;
                                    }

                                    // For example, take the run [pnt 0 A, pnt 5, pnt 9] and a new
                                    // pnt line-0 entry B. Entries 9 and 5 are skipped, A stops the
                                    // scan at index 0, and B goes to index 1, giving [A, B, 5, 9].
                                    m_objLogTableList.Insert(i + 1, objRegLog);
                                    break;
                                }
                                else
                                {
                                    // 同じ拡張子ではない（前のファイルの最後の記録）ので、その次に登録
                                    m_objLogTableList.Insert(i + 1, objRegLog);
                                    // For example, [hed 3, pnt 5] plus a pnt line-0 entry skips
                                    // pnt 5, stops at hed 3 (index 0) and inserts at index 1,
                                    // between the two files.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            m_objLogTableList.Add(objRegLog);
                        }
                    }
                    else
                    {
                        m_objLogTableList.Add(objRegLog);
                    }
                }
                else
                {
                    m_objLogTableList.Add(objRegLog);
                }
            }
            else
            {
                // In insert mode a forward scan places the entry before the first entry of the
                // same file with a larger line number, keeping that file's entries sorted. Failing
                // that, a pol entry goes before the first atr, und, cos or lin entry, and an atr
                // entry before the first und, cos or lin entry.
                bool bInsertFlag = false;
                int iLineZeroIndex = -1;

                for (int i = 0; i < m_objLogTableList.Count; i++)
                {
                    LOGTABLE objTbl = m_objLogTableList[i];

                    if (objTbl.m_strExt == strExt && objTbl.m_iLineNo == 0)
                    {
                        iLineZeroIndex = i;
                    }

                    // For example, [pol 3, pol 10, atr 2] plus pol 7 stops at pol 10 (index 1) and
                    // yields [pol 3, pol 7, pol 10, atr 2]. The test is strictly greater, so
                    // existing entries with an equal line number stay ahead of the new one.
                    if (objTbl.m_strExt == strExt && objTbl.m_iLineNo > iLineNo)
                    {
                        // 同じ拡張子で行番号 0 の直後に挿入する場合は 挿入位置を 0 の次にする
                        int iIndex = i;
                        if (iLineZeroIndex == i - 1)
                        {
                            iIndex = iLineZeroIndex + 1;
                        }

                        m_objLogTableList.Insert(iIndex, objRegLog);
                        bInsertFlag = true;
                        break;
                    }

                    // For example, [pol 3, pol 10, atr 2] plus pol 12 passes both pol entries and
                    // lands before atr 2 at index 2, keeping the pol group ahead of the atr group.
                    if (strExt == "pol")
                    {
                        // 属性 or 未構成 or 共有者 or 行政界線
                        if (objTbl.m_strExt == "atr" || objTbl.m_strExt == "und" || objTbl.m_strExt == "cos" || objTbl.m_strExt == "lin")
                        {
                            // 挿入位置の前に登録
                            m_objLogTableList.Insert(i, objRegLog);
                            bInsertFlag = true;
                            break;
                        }
                    }

                    // For example, [pol 3, atr 2, cos 4] plus atr 5 passes pol 3 and atr 2 and is
                    // inserted before cos 4, at index 2.
                    if (strExt == "atr")
                    {
                        // 未構成 or 共有者 or 行政界線
                        if (objTbl.m_strExt == "und" || objTbl.m_strExt == "cos" || objTbl.m_strExt == "lin")
                        {
                            // 挿入位置の前に登録
                            m_objLogTableList.Insert(i, objRegLog);
                            bInsertFlag = true;
                            break;
                        }
                    }
                }

                // 挿入できなかったら（ファイルタイプが無いとき）最終行に登録
                if (!bInsertFlag)
                {
                    // Reached when no entry triggers either rule, such as with an empty list or a
                    // hed entry with no later hed line. The entry is then appended.
                    m_objLogTableList.Add(objRegLog);
                }
            }

            // ファイルタイプの追加
            if (!m_objFileExtList.Contains(strExt))
            {
                // Only entries that passed the flag filters get here, so the extension list and
                // GetLogInfoCnt reflect stored entries alone.
                m_objFileExtList.Add(strExt);
            }
        }
    }
}
