using System;

namespace FormatChecker
{

    /// 定義関連
    // Mifes用ポイント構造体
    public struct POINT
    {
        public int m_iNo;             // ポイント番号
        public double m_dX;           // X座標
        public double m_dY;           // Y座標
        public int m_iTenJyoutai;      // 点の状態　0：通常　1：取消　2：幾何学的補正点
    }

    /// <summary>
    /// Mifesのﾃﾞｰﾀｾｯﾄから情報取得する用の構造体
    /// </summary>
    public struct POLY
    {
        //ﾎﾟﾘｺﾞﾝID
        public int lPolyID;

        //ﾎﾟﾘｺﾞﾝDS
        public int lPolyDS;

        //ﾎﾟﾘｺﾞﾝ属性
        public IntPtr pattr;        //時間かかる

        //一時ID
        public int lTempID;

        //折線数
        public int iTenCnt;

        //筆界点配列
        public int[] plSTenID;
        public int[] plSTenDS;
        public IntPtr[] pSattr;       //時間かかる
        public int[] plSTTmpID;

        //境界線配列
        public int[] plLineID;
        public int[] plLineDS;
        public IntPtr[] pLattr;       //時間かかる
        public int[] plLTmpID;

        //点情報配列
        public double[] pdSX;
        public double[] pdSY;

        //POLYの種類
        //type    ﾎﾟﾘﾗｲﾝ＝１ 筆界点＝２ 点情報＝３
        public int itype;
    }

    /// <summary>
    /// 筆データ
    /// </summary>
    public struct FUDEINFO
    {
        //地図情報連携ｺｰﾄﾞ
        public string m_strLvilCode;

        //下位行政区ｺｰﾄﾞ
        public string m_strSvilCode;

        //地番
        public string m_strChiban;

        //筆点番号
        public int m_iFudeTenNo;

    }

    /// <summary>
    /// 筆構成筆構成筆データ
    /// </summary>
    public struct FUDEMIINFO
    {
        //地図情報連携ｺｰﾄﾞ
        public string m_strLvilCode;

        //下位行政区ｺｰﾄﾞ
        public string m_strSvilCode;

        //地番
        public string m_strChiban;

        //筆構成筆番号
        public int m_iKouseiFudeNo;
    }

    /// <summary>
    /// 属性データ
    /// </summary>
    public struct ZOKUSEIINFO
    {
        //地図情報連携ｺｰﾄﾞ
        public string m_strLvilCode;

        //下位行政区ｺｰﾄﾞ
        public string m_strSvilCode;

        //地番
        public string m_strChiban;

        //筆状態区分
        public int m_iFudeJyoutai;

        //図面番号
        public int m_iMapNo;

        //共有ポリゴン有無
        public int m_iKyouyuuUmu;

        //街区符号
        public string m_strGaikuBangou;
    }


    /// <summary>
    /// 共有筆データ
    /// </summary>
    public struct KYOUYUUINFO
    {
        //地図情報連携ｺｰﾄﾞ
        public string m_strLvilCode;

        //下位行政区ｺｰﾄﾞ
        public string m_strSvilCode;

        //地番
        public string m_strChiban;

        //先行地番
        public int m_iKyouyuuNo;
    }

    /// <summary>
    /// 検査結果のステータス
    /// </summary>
    public enum CheckStatus
    {
        /// <summary>
        /// チェック状態　未チェック
        /// </summary>
        未チェック = 0,

        /// <summary>
        /// チェック状態　未チェック 検査結果あり 成績表なし
        /// </summary>
        未チェック_エラーあり_成績表なし = 1,

        /// <summary>
        /// チェック状態　未チェック 検査結果あり 成績表あり
        /// </summary>
        未チェック_エラーあり_成績表あり = 2,

        /// <summary>
        /// チェック状態　チェック完了 検査結果なし(正常終了フラグあり) 成績表なし
        /// </summary>
        チェック済_エラーなし_成績表なし = 3,

        /// <summary>
        /// チェック状態　チェック完了  検査結果あり 成績表なし
        /// </summary>
        チェック済_エラーあり_成績表なし = 4,

        /// <summary>
        /// チェック状態　チェック完了  検査結果なし(正常終了フラグあり) 成績表あり
        /// </summary>
        チェック済_エラーなし_成績表あり = 5,

        /// <summary>
        /// チェック状態　チェック完了  検査結果あり（有効エラーはない場合も含む)  成績表あり
        /// </summary>
        チェック済_エラーあり_成績表あり = 6
    }
}

