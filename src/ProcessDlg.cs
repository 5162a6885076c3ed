/*
 * Shows a progress dialog that runs a caller-supplied DoWork handler on a BackgroundWorker,
 * starting it once the form is first shown. The work reports progress through the worker, which
 * moves the bar and sets the label on the UI thread. When the work finishes, the dialog closes
 * itself, or rethrows the work's exception. The Cancel button only updates the display and raises
 * ExecCancelEvent, so the subscriber must stop the work itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FormatChecker
{
    /// <summary>
    /// 進捗表示ダイアログ
    /// </summary>
    public class ProcessDlg : Form
    {
        /// <summary>
        /// Passed to RunWorkerAsync in ProcessDlg_Shown and seen by the DoWork handler as
        /// DoWorkEventArgs.Argument.
        /// </summary>
        private object workerArgument;
        private System.ComponentModel.IContainer components;
        private Label InfoNameLB;
        private ProgressBar ExecPB;
        private Button ExecCancelBT;
        private BackgroundWorker backgroundWorker1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="doWork">実行する処理</param>
        public ProcessDlg(DoWorkEventHandler doWork)
        {

            // Must run first, because it creates backgroundWorker1, whose settings and events are
            // wired below.
            InitializeComponent();

            //バックグランドワーカーが進捗報告をすることを示す
            backgroundWorker1.WorkerReportsProgress = true;
            //バックグランドワーカーがキャンセルができることを示す
            backgroundWorker1.WorkerSupportsCancellation = true;
            //ダイアログが作成されたら、すぐ作業を開始する
            this.Shown += new EventHandler(ProcessDlg_Shown);
            //DoWorkイベントハンドラで、非同期に実行する作業を行う
            backgroundWorker1.DoWork += doWork;

            //ProgressChangedイベントハンドラで、ダイアログの表示を変更
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);

            //RunWorkerCompletedイベントハンドラで、
            //作業完了後の処理を記述する
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
        }
        /// <summary>
        /// バックグラウンドワーカー
        /// </summary>
        public BackgroundWorker BackgroundWorker
        { get { return backgroundWorker1; } }

        /// <summary>
        /// ダイアログに表示されたら、作業を開始する
        /// </summary>
        private void ProcessDlg_Shown(object sender, System.EventArgs e)
        {
            //作業を開始する
            backgroundWorker1.RunWorkerAsync(workerArgument);
        }

        /// <summary>
        /// 作業が進捗したときに、呼び出される
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender,
            ProgressChangedEventArgs e)
        {
            //ダイアログの表示を変更する

            // メッセージを表示せずに終了
            if (e.ProgressPercentage == 999)
            {
                // Progress value 999 hides the form without closing it, so nothing more is seen,
                // while the worker keeps running and RunWorkerCompleted still closes the form
                // later.
                this.Hide();
                return;
            }
            // ProgressBar.Value throws when set outside Minimum..Maximum, so out-of-range values
            // are clamped: with the default 0..100 range, 150 shows as 100 and -5 as 0.
            if (e.ProgressPercentage < ExecPB.Minimum)
            {
                ExecPB.Value = ExecPB.Minimum;
            }
            else if (ExecPB.Maximum < e.ProgressPercentage)
            {
                ExecPB.Value = ExecPB.Maximum;
            }
            else
            {
                ExecPB.Value = e.ProgressPercentage;
            }
            //引数経由で情報を受け取る場合は、e.UserStateから表示する文字列を取得
            if (e.UserState != null)
            {
                // UserState must be an object array with at least three elements, and its third
                // element is shown as the message; any other shape makes the cast or index throw
                // here.
                object[] info = (object[])e.UserState;
                InfoNameLB.Text = info[2].ToString();
            }

        }

        /// <summary>
        /// キャンセルイベント
        /// </summary>
        public delegate void ExecCancelHandler();


        /// <summary>
        /// キャンセルイベント
        /// </summary>
        public event ExecCancelHandler ExecCancelEvent;

        /// <summary>
        /// 作業が完了したときに、呼び出される
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender,
            RunWorkerCompletedEventArgs e)
        {
            // An exception thrown inside DoWork arrives here as e.Error and is rethrown on the UI
            // thread, wrapped, so the dialog is not closed in that case.
            if (e.Error != null)
            {
                throw new Exception(
                    "チェック処理で例外", e.Error);
            }

            // Also reached after cancellation, since a cancelled run ends through this handler as
            // well.
            this.Close();
        }

        /// <summary>
        /// ダイアログ読み込み時の初期表示設定
        /// </summary>
        private void ProcessDlg_Load(object sender, EventArgs e)
        {
            // Clears the designer's placeholder text "label1" before the form is displayed.
            InfoNameLB.Text = "";
            ExecPB.Style = ProgressBarStyle.Blocks;
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
        }

        /// <summary>
        /// 処理中にキャンセルボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExecCancelBT_Click(object sender, EventArgs e)
        {
            // 処理中断
            ExecCancelBT.Enabled = false;

            // メッセージ変更
            InfoNameLB.Text = "中断しました。";
            // 実行クラスにキャンセルする旨を伝える
            ExecCancelEvent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.InfoNameLB = new System.Windows.Forms.Label();
            this.ExecPB = new System.Windows.Forms.ProgressBar();
            this.ExecCancelBT = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // InfoNameLB
            // 
            this.InfoNameLB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.InfoNameLB.Location = new System.Drawing.Point(3, 14);
            this.InfoNameLB.Name = "InfoNameLB";
            this.InfoNameLB.Size = new System.Drawing.Size(337, 28);
            this.InfoNameLB.TabIndex = 0;
            this.InfoNameLB.Text = "label1";
            this.InfoNameLB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ExecPB
            // 
            this.ExecPB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ExecPB.Location = new System.Drawing.Point(3, 50);
            this.ExecPB.Name = "ExecPB";
            this.ExecPB.Size = new System.Drawing.Size(337, 26);
            this.ExecPB.Step = 1;
            this.ExecPB.TabIndex = 1;
            // 
            // ExecCancelBT
            // 
            this.ExecCancelBT.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ExecCancelBT.Location = new System.Drawing.Point(125, 85);
            this.ExecCancelBT.Name = "ExecCancelBT";
            this.ExecCancelBT.Size = new System.Drawing.Size(100, 24);
            this.ExecCancelBT.TabIndex = 2;
            this.ExecCancelBT.Text = "キャンセル";
            this.ExecCancelBT.UseVisualStyleBackColor = true;
            this.ExecCancelBT.Click += new System.EventHandler(this.ExecCancelBT_Click);
            // 
            // ProcessDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 116);
            this.ControlBox = false;
            this.Controls.Add(this.ExecCancelBT);
            this.Controls.Add(this.ExecPB);
            this.Controls.Add(this.InfoNameLB);
            this.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcessDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "処理中・・・";
            this.Load += new System.EventHandler(this.ProcessDlg_Load);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
