/*
 * Shows a modal screen where the user picks the kind of survey data to check and which checks to
 * run, then hands those choices to the caller. Load disables Start and selects the general survey
 * radio button. That button's change handler enables Start again. The two radio handlers also
 * decide whether the district-to-parcel-figure relation box can be used. Start and Cancel set
 * DialogResult and close the form, and GetCheckFlag then copies the data type and each check box
 * into a new CHECKFLAG and the log and print options into the caller's PROCINFO.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FormatChecker
{
    //-----------------------------------------------------------------------
    // クラス宣言
    //-----------------------------------------------------------------------
    /// <summary>
    /// チェック項目選択画面のクラス
    /// </summary>
    public class CheckMainForm : Form
    {
        //-------------------------------------------------------------------
        // フィールド定義
        //-------------------------------------------------------------------
        /// <summary>
        /// 部品コンテナ変数
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 共通項目グループボックス
        /// </summary>
        private GroupBox groupBox1;

        /// <summary>
        /// 範囲書式チェックチェックボックス
        /// </summary>
        private CheckBox HaniShoshikiCB;

        /// <summary>
        /// 記録形式チェックチェックボックス
        /// </summary>
        private CheckBox KirokuKeishikiCB;

        /// <summary>
        /// セクション毎の固有チェックグループボックス
        /// </summary>
        private GroupBox groupBox2;

        /// <summary>
        /// 仮行政界線情報チェックボックス
        /// </summary>
        private CheckBox Check_lin_CB;

        /// <summary>
        /// 筆界未定構成筆属性情報チェックボックス
        /// </summary>
        private CheckBox Check_und_CB;

        /// <summary>
        /// 共有者情報チェックボックス
        /// </summary>
        private CheckBox Check_cos_CB;

        /// <summary>
        /// 筆属性情報チェックボックス
        /// </summary>
        private CheckBox Check_atr_CB;

        /// <summary>
        /// 筆・長狭物図形情報チェックボックス
        /// </summary>
        private CheckBox Check_pol_CB;

        /// <summary>
        /// 図根点等情報チェックボックス
        /// </summary>
        private CheckBox Check_tcp_CB;

        /// <summary>
        /// 筆界点情報チェックボックス
        /// </summary>
        private CheckBox Check_pnt_CB;

        /// <summary>
        /// 地図番号情報チェックボックス
        /// </summary>
        private CheckBox Check_map_CB;

        /// <summary>
        /// 地区別情報チェックボックス
        /// </summary>
        private CheckBox Check_hed_CB;

        /// <summary>
        /// セクション間の関連性チェックグループボックス
        /// </summary>
        private GroupBox groupBox3;

        /// <summary>
        /// 属性関係チェックボックス
        /// </summary>
        private CheckBox Check_zok_CB;

        /// <summary>
        /// 図形属性関係チェックボックス
        /// </summary>
        private CheckBox Check_fig_zok_CB;

        /// <summary>
        /// 筆界点情報－仮行政界線情報チェックボックス
        /// </summary>
        private CheckBox Check_pnt_lin_CB;

        /// <summary>
        /// 筆界点情報－図根点等情報チェックボックス
        /// </summary>
        private CheckBox Check_pnt_tcp_CB;

        /// <summary>
        /// 筆界点情報－筆・長狭物図形情報チェックボックス
        /// </summary>
        private CheckBox Check_pnt_pol_CB;

        /// <summary>
        /// 筆界点情報－地図番号情報チェックボックス
        /// </summary>
        private CheckBox Check_pnt_map_CB;

        /// <summary>
        /// 地区別情報－地図番号情報チェックボックス
        /// </summary>
        private CheckBox Check_hed_map_CB;

        /// <summary>
        /// ログファイルグループボックス
        /// </summary>
        private GroupBox groupBox4;

        /// <summary>
        /// ログファイル初期化チェックボックス
        /// </summary>
        private CheckBox LogClear_CB;

        /// <summary>
        /// 検査成績出力グループボックス
        /// </summary>
        private GroupBox groupBox5;

        /// <summary>
        /// 検査結果成績書印刷チェックボックス
        /// </summary>
        private CheckBox KensaSeisekiOut_CB;

        /// <summary>
        /// 開始ボタン
        /// </summary>
        private Button StartBT;

        /// <summary>
        /// キャンセルボタン
        /// </summary>
        private Button CancelBT;

        /// <summary>
        /// チェックデータ選択グループボックス
        /// </summary>
        private GroupBox groupBox6;

        /// <summary>
        /// 街区境界調査データ選択ラジオボタン
        /// </summary>
        private RadioButton GaikuRB;

        /// <summary>
        /// 一般地籍調査データ選択ラジオボタン
        /// </summary>
        private RadioButton CF2000RB;

        /// <summary>
        /// 地区別情報－筆・長狭物図形情報チェックボックス
        /// </summary>
        private CheckBox Check_hed_pol_CB;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CheckMainForm()
        {
            // Creates every control and attaches the Click, CheckedChanged and Load handlers. It
            // also sets every check box except the log-clear and print options to checked. Every
            // control field is null until this returns.
            InitializeComponent();
        }

        /// <summary>
        /// 初期表示処理
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void CheckMainForm_Load(object sender, EventArgs e)
        {
            // デフォルトデータ設定
            StartBT.Enabled = false;
            // Starts disabled because the default selection is general survey data; only
            // GaikuRB_CheckedChanged enables it again.
            Check_hed_pol_CB.Enabled = false;
            // Checked is not set in InitializeComponent, so this change raises
            // CF2000RB_CheckedChanged, which enables StartBT again as the form appears.
            CF2000RB.Checked = true;
        }

        /// <summary>
        /// 開始ボタン選択処理
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void StartBT_Click(object sender, EventArgs e)
        {
            // When the form is shown with ShowDialog, this is the value ShowDialog returns; Close
            // then ends the modal loop.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// キャンセルボタン選択処理
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void CancelBT_Click(object sender, EventArgs e)
        {
            // Reports Cancel the same way and leaves every check box as the user left it.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 公59対応－一般地籍調査データ選択ラジオボタンクリック処理
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void CF2000RB_CheckedChanged(object sender, EventArgs e)
        {
            // The handler does not test Checked, so it also runs when this button is cleared
            // because GaikuRB was selected.
            StartBT.Enabled = true;
            Check_hed_pol_CB.Enabled = false;
        }

        /// <summary>
        /// 公59対応－街区境界調査データ選択ラジオボタンクリック処理
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void GaikuRB_CheckedChanged(object sender, EventArgs e)
        {
            // Selecting block boundary data makes the district-to-parcel-figure relation box
            // usable. Its checked state is whatever it held while disabled, which is checked by
            // default.
            StartBT.Enabled = true;
            Check_hed_pol_CB.Enabled = true;
        }

        /// <summary>
        /// チェック処理フラグ取得処理
        /// </summary>
        /// <param name="objProcInfo">チェック処理情報</param>
        /// <param name="objCheckFlag">チェック処理フラグ</param>
        public void GetCheckFlag(ref PROCINFO objProcInfo, out CHECKFLAG objCheckFlag)
        {
            // チェック処理フラグをインスタンスする
            objCheckFlag = new CHECKFLAG();

            // Init runs before every assignment below, so each flag set here overrides what Init
            // gave it.
            objCheckFlag.Init();

            // ----- データ種別 -----
            objCheckFlag.m_eDataType = CheckDefine.DataType.一般地籍調査データ;
            // The data type defaults to general survey and switches only when GaikuRB is selected;
            // once Load has run, one of the two radio buttons is checked.
            if (GaikuRB.Checked)
            {
                objCheckFlag.m_eDataType = CheckDefine.DataType.街区境界調査データ;
            }

            // ----- セクション独自項目－共通項目チェック用 -----
            objCheckFlag.m_bKeishikiChkFlag = KirokuKeishikiCB.Checked; // 記録形式
            // Both common checks come straight from their boxes, which start checked.
            objCheckFlag.m_bSyoshikiChkFlag = HaniShoshikiCB.Checked; // 範囲書式

            // ----- セクション毎の固有チェック用 -----
            objCheckFlag.m_bHedChkFlag = Check_hed_CB.Checked;       // 地区別情報
            // Per-section flags are copied exactly as displayed, with no link to each other or to
            // the chosen data type.
            objCheckFlag.m_bMapChkFlag = Check_map_CB.Checked;       // 地図番号情報
            objCheckFlag.m_bPntChkFlag = Check_pnt_CB.Checked;       // 筆界点情報
            objCheckFlag.m_bTcpChkFlag = Check_tcp_CB.Checked;       // 図根点等情報
            objCheckFlag.m_bPolChkFlag = Check_pol_CB.Checked;       // 筆・長狭物図形情報
            objCheckFlag.m_bAtrChkFlag = Check_atr_CB.Checked;       // 筆属性情報
            objCheckFlag.m_bCosChkFlag = Check_cos_CB.Checked;       // 共有者情報
            objCheckFlag.m_bUndChkFlag = Check_und_CB.Checked;       // 筆界未定構成筆属性情報
            objCheckFlag.m_bLinChkFlag = Check_lin_CB.Checked;       // 仮行政界線情報

            // ----- セクション間の関連性チェック用 -----
            objCheckFlag.m_bHedMapChkFlag = Check_hed_map_CB.Checked; // 地区別情報－地図番号情報
            // Relation flags are copied one to one and are not tied to whether the matching
            // single-section boxes are checked.
            objCheckFlag.m_bPntMapChkFlag = Check_pnt_map_CB.Checked; // 筆界点情報－地図番号情報
            objCheckFlag.m_bPntTcpChkFlag = Check_pnt_tcp_CB.Checked; // 筆界点情報－図根点等情報
            objCheckFlag.m_bPntPolChkFlag = Check_pnt_pol_CB.Checked; // 筆界点情報－筆・長狭物図形情報
            objCheckFlag.m_bPntLinChkFlag = Check_pnt_lin_CB.Checked; // 筆界点情報－仮行政界線情報
            objCheckFlag.m_bFigZokChkFlag = Check_fig_zok_CB.Checked; // 図形と属性との関連
            objCheckFlag.m_bZokChkFlag = Check_zok_CB.Checked;      // 属性関係
            // Checked is read even while the box is disabled, so for general survey data this flag
            // stays true unless the user cleared it while block boundary data was selected.
            objCheckFlag.m_bHedPolChkFlag = Check_hed_pol_CB.Checked;  // 地区別情報－筆・長狭物図形情報
            // ----- LOGファイル -----
            objProcInfo.m_bLogFileClearFlag = LogClear_CB.Checked;
            // ----- 検査結果成績書 -----
            objProcInfo.m_bKensaKekkaOutFlag = KensaSeisekiOut_CB.Checked;
        }

        /// <summary>
        /// クリーンアップ処理
        /// </summary>
        /// <param name="disposing">true:マネージリソースを破棄する時</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose call, not during finalization;
            // base.Dispose then frees the form and the controls added to it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 画面部品初期化処理
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.HaniShoshikiCB = new System.Windows.Forms.CheckBox();
            this.KirokuKeishikiCB = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.Check_lin_CB = new System.Windows.Forms.CheckBox();
            this.Check_und_CB = new System.Windows.Forms.CheckBox();
            this.Check_cos_CB = new System.Windows.Forms.CheckBox();
            this.Check_atr_CB = new System.Windows.Forms.CheckBox();
            this.Check_pol_CB = new System.Windows.Forms.CheckBox();
            this.Check_tcp_CB = new System.Windows.Forms.CheckBox();
            this.Check_pnt_CB = new System.Windows.Forms.CheckBox();
            this.Check_map_CB = new System.Windows.Forms.CheckBox();
            this.Check_hed_CB = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.Check_hed_pol_CB = new System.Windows.Forms.CheckBox();
            this.Check_zok_CB = new System.Windows.Forms.CheckBox();
            this.Check_fig_zok_CB = new System.Windows.Forms.CheckBox();
            this.Check_pnt_lin_CB = new System.Windows.Forms.CheckBox();
            this.Check_pnt_tcp_CB = new System.Windows.Forms.CheckBox();
            this.Check_pnt_pol_CB = new System.Windows.Forms.CheckBox();
            this.Check_pnt_map_CB = new System.Windows.Forms.CheckBox();
            this.Check_hed_map_CB = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.LogClear_CB = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.KensaSeisekiOut_CB = new System.Windows.Forms.CheckBox();
            this.StartBT = new System.Windows.Forms.Button();
            this.CancelBT = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.GaikuRB = new System.Windows.Forms.RadioButton();
            this.CF2000RB = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.HaniShoshikiCB);
            this.groupBox1.Controls.Add(this.KirokuKeishikiCB);
            this.groupBox1.Location = new System.Drawing.Point(12, 62);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(294, 73);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "共通項目";
            // 
            // HaniShoshikiCB
            // 
            this.HaniShoshikiCB.AutoSize = true;
            this.HaniShoshikiCB.Checked = true;
            this.HaniShoshikiCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.HaniShoshikiCB.Location = new System.Drawing.Point(17, 46);
            this.HaniShoshikiCB.Name = "HaniShoshikiCB";
            this.HaniShoshikiCB.Size = new System.Drawing.Size(134, 19);
            this.HaniShoshikiCB.TabIndex = 1;
            this.HaniShoshikiCB.Text = "範囲・書式チェック";
            this.HaniShoshikiCB.UseVisualStyleBackColor = true;
            // 
            // KirokuKeishikiCB
            // 
            this.KirokuKeishikiCB.AutoSize = true;
            this.KirokuKeishikiCB.Checked = true;
            this.KirokuKeishikiCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.KirokuKeishikiCB.Location = new System.Drawing.Point(17, 21);
            this.KirokuKeishikiCB.Name = "KirokuKeishikiCB";
            this.KirokuKeishikiCB.Size = new System.Drawing.Size(126, 19);
            this.KirokuKeishikiCB.TabIndex = 0;
            this.KirokuKeishikiCB.Text = "記録形式チェック";
            this.KirokuKeishikiCB.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.Check_lin_CB);
            this.groupBox2.Controls.Add(this.Check_und_CB);
            this.groupBox2.Controls.Add(this.Check_cos_CB);
            this.groupBox2.Controls.Add(this.Check_atr_CB);
            this.groupBox2.Controls.Add(this.Check_pol_CB);
            this.groupBox2.Controls.Add(this.Check_tcp_CB);
            this.groupBox2.Controls.Add(this.Check_pnt_CB);
            this.groupBox2.Controls.Add(this.Check_map_CB);
            this.groupBox2.Controls.Add(this.Check_hed_CB);
            this.groupBox2.Location = new System.Drawing.Point(12, 157);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(294, 250);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "セクション毎の固有チェック";
            // 
            // Check_lin_CB
            // 
            this.Check_lin_CB.AutoSize = true;
            this.Check_lin_CB.Checked = true;
            this.Check_lin_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_lin_CB.Location = new System.Drawing.Point(17, 221);
            this.Check_lin_CB.Name = "Check_lin_CB";
            this.Check_lin_CB.Size = new System.Drawing.Size(131, 19);
            this.Check_lin_CB.TabIndex = 8;
            this.Check_lin_CB.Text = "仮行政界線情報";
            this.Check_lin_CB.UseVisualStyleBackColor = true;
            // 
            // Check_und_CB
            // 
            this.Check_und_CB.AutoSize = true;
            this.Check_und_CB.Checked = true;
            this.Check_und_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_und_CB.Location = new System.Drawing.Point(17, 196);
            this.Check_und_CB.Name = "Check_und_CB";
            this.Check_und_CB.Size = new System.Drawing.Size(191, 19);
            this.Check_und_CB.TabIndex = 7;
            this.Check_und_CB.Text = "筆界未定構成筆属性情報";
            this.Check_und_CB.UseVisualStyleBackColor = true;
            // 
            // Check_cos_CB
            // 
            this.Check_cos_CB.AutoSize = true;
            this.Check_cos_CB.Checked = true;
            this.Check_cos_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_cos_CB.Location = new System.Drawing.Point(17, 171);
            this.Check_cos_CB.Name = "Check_cos_CB";
            this.Check_cos_CB.Size = new System.Drawing.Size(101, 19);
            this.Check_cos_CB.TabIndex = 6;
            this.Check_cos_CB.Text = "共有者情報";
            this.Check_cos_CB.UseVisualStyleBackColor = true;
            // 
            // Check_atr_CB
            // 
            this.Check_atr_CB.AutoSize = true;
            this.Check_atr_CB.Checked = true;
            this.Check_atr_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_atr_CB.Location = new System.Drawing.Point(17, 146);
            this.Check_atr_CB.Name = "Check_atr_CB";
            this.Check_atr_CB.Size = new System.Drawing.Size(101, 19);
            this.Check_atr_CB.TabIndex = 5;
            this.Check_atr_CB.Text = "筆属性情報";
            this.Check_atr_CB.UseVisualStyleBackColor = true;
            // 
            // Check_pol_CB
            // 
            this.Check_pol_CB.AutoSize = true;
            this.Check_pol_CB.Checked = true;
            this.Check_pol_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_pol_CB.Location = new System.Drawing.Point(17, 121);
            this.Check_pol_CB.Name = "Check_pol_CB";
            this.Check_pol_CB.Size = new System.Drawing.Size(154, 19);
            this.Check_pol_CB.TabIndex = 4;
            this.Check_pol_CB.Text = "筆・長狭物図形情報";
            this.Check_pol_CB.UseVisualStyleBackColor = true;
            // 
            // Check_tcp_CB
            // 
            this.Check_tcp_CB.AutoSize = true;
            this.Check_tcp_CB.Checked = true;
            this.Check_tcp_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_tcp_CB.Location = new System.Drawing.Point(17, 96);
            this.Check_tcp_CB.Name = "Check_tcp_CB";
            this.Check_tcp_CB.Size = new System.Drawing.Size(116, 19);
            this.Check_tcp_CB.TabIndex = 3;
            this.Check_tcp_CB.Text = "図根点等情報";
            this.Check_tcp_CB.UseVisualStyleBackColor = true;
            // 
            // Check_pnt_CB
            // 
            this.Check_pnt_CB.AutoSize = true;
            this.Check_pnt_CB.Checked = true;
            this.Check_pnt_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_pnt_CB.Location = new System.Drawing.Point(17, 71);
            this.Check_pnt_CB.Name = "Check_pnt_CB";
            this.Check_pnt_CB.Size = new System.Drawing.Size(101, 19);
            this.Check_pnt_CB.TabIndex = 2;
            this.Check_pnt_CB.Text = "筆界点情報";
            this.Check_pnt_CB.UseVisualStyleBackColor = true;
            // 
            // Check_map_CB
            // 
            this.Check_map_CB.AutoSize = true;
            this.Check_map_CB.Checked = true;
            this.Check_map_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_map_CB.Location = new System.Drawing.Point(17, 46);
            this.Check_map_CB.Name = "Check_map_CB";
            this.Check_map_CB.Size = new System.Drawing.Size(116, 19);
            this.Check_map_CB.TabIndex = 1;
            this.Check_map_CB.Text = "地図番号情報";
            this.Check_map_CB.UseVisualStyleBackColor = true;
            // 
            // Check_hed_CB
            // 
            this.Check_hed_CB.AutoSize = true;
            this.Check_hed_CB.Checked = true;
            this.Check_hed_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_hed_CB.Location = new System.Drawing.Point(17, 21);
            this.Check_hed_CB.Name = "Check_hed_CB";
            this.Check_hed_CB.Size = new System.Drawing.Size(101, 19);
            this.Check_hed_CB.TabIndex = 0;
            this.Check_hed_CB.Text = "地区別情報";
            this.Check_hed_CB.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.Check_hed_pol_CB);
            this.groupBox3.Controls.Add(this.Check_zok_CB);
            this.groupBox3.Controls.Add(this.Check_fig_zok_CB);
            this.groupBox3.Controls.Add(this.Check_pnt_lin_CB);
            this.groupBox3.Controls.Add(this.Check_pnt_tcp_CB);
            this.groupBox3.Controls.Add(this.Check_pnt_pol_CB);
            this.groupBox3.Controls.Add(this.Check_pnt_map_CB);
            this.groupBox3.Controls.Add(this.Check_hed_map_CB);
            this.groupBox3.Location = new System.Drawing.Point(312, 62);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(318, 226);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "セクション間の関連性チェック";
            // 
            // Check_hed_pol_CB
            // 
            this.Check_hed_pol_CB.AutoSize = true;
            this.Check_hed_pol_CB.Checked = true;
            this.Check_hed_pol_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_hed_pol_CB.Location = new System.Drawing.Point(17, 196);
            this.Check_hed_pol_CB.Name = "Check_hed_pol_CB";
            this.Check_hed_pol_CB.Size = new System.Drawing.Size(244, 19);
            this.Check_hed_pol_CB.TabIndex = 7;
            this.Check_hed_pol_CB.Text = "地区別情報－筆・長狭物図形情報";
            this.Check_hed_pol_CB.UseVisualStyleBackColor = true;
            // 
            // Check_zok_CB
            // 
            this.Check_zok_CB.AutoSize = true;
            this.Check_zok_CB.Checked = true;
            this.Check_zok_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_zok_CB.Location = new System.Drawing.Point(17, 171);
            this.Check_zok_CB.Name = "Check_zok_CB";
            this.Check_zok_CB.Size = new System.Drawing.Size(86, 19);
            this.Check_zok_CB.TabIndex = 6;
            this.Check_zok_CB.Text = "属性関係";
            this.Check_zok_CB.UseVisualStyleBackColor = true;
            // 
            // Check_fig_zok_CB
            // 
            this.Check_fig_zok_CB.AutoSize = true;
            this.Check_fig_zok_CB.Checked = true;
            this.Check_fig_zok_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_fig_zok_CB.Location = new System.Drawing.Point(17, 146);
            this.Check_fig_zok_CB.Name = "Check_fig_zok_CB";
            this.Check_fig_zok_CB.Size = new System.Drawing.Size(146, 19);
            this.Check_fig_zok_CB.TabIndex = 5;
            this.Check_fig_zok_CB.Text = "図形と属性との関連";
            this.Check_fig_zok_CB.UseVisualStyleBackColor = true;
            // 
            // Check_pnt_lin_CB
            // 
            this.Check_pnt_lin_CB.AutoSize = true;
            this.Check_pnt_lin_CB.Checked = true;
            this.Check_pnt_lin_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_pnt_lin_CB.Location = new System.Drawing.Point(17, 121);
            this.Check_pnt_lin_CB.Name = "Check_pnt_lin_CB";
            this.Check_pnt_lin_CB.Size = new System.Drawing.Size(221, 19);
            this.Check_pnt_lin_CB.TabIndex = 4;
            this.Check_pnt_lin_CB.Text = "筆界点情報－仮行政界線情報";
            this.Check_pnt_lin_CB.UseVisualStyleBackColor = true;
            // 
            // Check_pnt_tcp_CB
            // 
            this.Check_pnt_tcp_CB.AutoSize = true;
            this.Check_pnt_tcp_CB.Checked = true;
            this.Check_pnt_tcp_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_pnt_tcp_CB.Location = new System.Drawing.Point(17, 96);
            this.Check_pnt_tcp_CB.Name = "Check_pnt_tcp_CB";
            this.Check_pnt_tcp_CB.Size = new System.Drawing.Size(206, 19);
            this.Check_pnt_tcp_CB.TabIndex = 3;
            this.Check_pnt_tcp_CB.Text = "筆界点情報－図根点等情報";
            this.Check_pnt_tcp_CB.UseVisualStyleBackColor = true;
            // 
            // Check_pnt_pol_CB
            // 
            this.Check_pnt_pol_CB.AutoSize = true;
            this.Check_pnt_pol_CB.Checked = true;
            this.Check_pnt_pol_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_pnt_pol_CB.Location = new System.Drawing.Point(17, 71);
            this.Check_pnt_pol_CB.Name = "Check_pnt_pol_CB";
            this.Check_pnt_pol_CB.Size = new System.Drawing.Size(244, 19);
            this.Check_pnt_pol_CB.TabIndex = 2;
            this.Check_pnt_pol_CB.Text = "筆界点情報－筆・長狭物図形情報";
            this.Check_pnt_pol_CB.UseVisualStyleBackColor = true;
            // 
            // Check_pnt_map_CB
            // 
            this.Check_pnt_map_CB.AutoSize = true;
            this.Check_pnt_map_CB.Checked = true;
            this.Check_pnt_map_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_pnt_map_CB.Location = new System.Drawing.Point(17, 46);
            this.Check_pnt_map_CB.Name = "Check_pnt_map_CB";
            this.Check_pnt_map_CB.Size = new System.Drawing.Size(206, 19);
            this.Check_pnt_map_CB.TabIndex = 1;
            this.Check_pnt_map_CB.Text = "筆界点情報－地図番号情報";
            this.Check_pnt_map_CB.UseVisualStyleBackColor = true;
            // 
            // Check_hed_map_CB
            // 
            this.Check_hed_map_CB.AutoSize = true;
            this.Check_hed_map_CB.Checked = true;
            this.Check_hed_map_CB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_hed_map_CB.Location = new System.Drawing.Point(17, 21);
            this.Check_hed_map_CB.Name = "Check_hed_map_CB";
            this.Check_hed_map_CB.Size = new System.Drawing.Size(206, 19);
            this.Check_hed_map_CB.TabIndex = 0;
            this.Check_hed_map_CB.Text = "地区別情報－地図番号情報";
            this.Check_hed_map_CB.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.LogClear_CB);
            this.groupBox4.Location = new System.Drawing.Point(312, 298);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(318, 44);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "ログファイル";
            // 
            // LogClear_CB
            // 
            this.LogClear_CB.AutoSize = true;
            this.LogClear_CB.Location = new System.Drawing.Point(17, 21);
            this.LogClear_CB.Name = "LogClear_CB";
            this.LogClear_CB.Size = new System.Drawing.Size(171, 19);
            this.LogClear_CB.TabIndex = 0;
            this.LogClear_CB.Text = "ログファイルを初期化する";
            this.LogClear_CB.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.KensaSeisekiOut_CB);
            this.groupBox5.Location = new System.Drawing.Point(312, 363);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(318, 44);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "検査結果成績書";
            // 
            // KensaSeisekiOut_CB
            // 
            this.KensaSeisekiOut_CB.AutoSize = true;
            this.KensaSeisekiOut_CB.Location = new System.Drawing.Point(17, 21);
            this.KensaSeisekiOut_CB.Name = "KensaSeisekiOut_CB";
            this.KensaSeisekiOut_CB.Size = new System.Drawing.Size(289, 19);
            this.KensaSeisekiOut_CB.TabIndex = 0;
            this.KensaSeisekiOut_CB.Text = "地籍フォーマット検査結果成績書を印刷する";
            this.KensaSeisekiOut_CB.UseVisualStyleBackColor = true;
            // 
            // StartBT
            // 
            this.StartBT.Location = new System.Drawing.Point(412, 415);
            this.StartBT.Name = "StartBT";
            this.StartBT.Size = new System.Drawing.Size(100, 29);
            this.StartBT.TabIndex = 5;
            this.StartBT.Text = "開始";
            this.StartBT.UseVisualStyleBackColor = true;
            this.StartBT.Click += new System.EventHandler(this.StartBT_Click);
            // 
            // CancelBT
            // 
            this.CancelBT.Location = new System.Drawing.Point(530, 415);
            this.CancelBT.Name = "CancelBT";
            this.CancelBT.Size = new System.Drawing.Size(100, 29);
            this.CancelBT.TabIndex = 6;
            this.CancelBT.Text = "キャンセル";
            this.CancelBT.UseVisualStyleBackColor = true;
            this.CancelBT.Click += new System.EventHandler(this.CancelBT_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.GaikuRB);
            this.groupBox6.Controls.Add(this.CF2000RB);
            this.groupBox6.Location = new System.Drawing.Point(12, 9);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(617, 47);
            this.groupBox6.TabIndex = 7;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "チェックデータ";
            // 
            // GaikuRB
            // 
            this.GaikuRB.AutoSize = true;
            this.GaikuRB.Location = new System.Drawing.Point(312, 21);
            this.GaikuRB.Name = "GaikuRB";
            this.GaikuRB.Size = new System.Drawing.Size(149, 19);
            this.GaikuRB.TabIndex = 1;
            this.GaikuRB.TabStop = true;
            this.GaikuRB.Text = "街区境界調査データ";
            this.GaikuRB.UseVisualStyleBackColor = true;
            this.GaikuRB.CheckedChanged += new System.EventHandler(this.GaikuRB_CheckedChanged);
            // 
            // CF2000RB
            // 
            this.CF2000RB.AutoSize = true;
            this.CF2000RB.Location = new System.Drawing.Point(17, 21);
            this.CF2000RB.Name = "CF2000RB";
            this.CF2000RB.Size = new System.Drawing.Size(149, 19);
            this.CF2000RB.TabIndex = 0;
            this.CF2000RB.TabStop = true;
            this.CF2000RB.Text = "一般地籍調査データ";
            this.CF2000RB.UseVisualStyleBackColor = true;
            this.CF2000RB.CheckedChanged += new System.EventHandler(this.CF2000RB_CheckedChanged);
            // 
            // CheckMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 449);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.CancelBT);
            this.Controls.Add(this.StartBT);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckMainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "チェック項目選択";
            this.Load += new System.EventHandler(this.CheckMainForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
