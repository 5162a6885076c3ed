/*
 * Supplies shared test fixtures: valid data sets as in-memory line lists, and writers that put
 * them in a temporary folder as Shift_JIS files under one base name. It also provides a PROCINFO
 * builder that resets the checker's static state, and a driver that runs the real entry point
 * while a WinForms timer clicks through its screens. Run wraps CheckMain.Exec in Drive. Drive
 * polls the open forms, fills and submits the selection form once, and records progress labels and
 * message box texts. It also closes message boxes on the thread that owns them. Logged drains
 * LogInfo in the order it hands entries back, which is what the ordering tests compare.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

// チェック処理は静的な状態を共有するので、試験は１本ずつ走らせる
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FormatChecker.Tests
{
    /// <summary>
    /// 試験用データフォルダの作成と、チェック項目選択画面・メッセージボックスの操作
    /// </summary>
    internal static class TestUtil
    {
        /// <summary>
        /// Every file written and the log read back use this one encoding, so the data stays
        /// consistent on both sides.
        /// </summary>
        public static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        /// <summary>
        /// All files share this base name, so a folder holds a single data set and the header, log
        /// and data paths differ only by extension.
        /// </summary>
        public const string BaseName = "01234_001_01";

        // 一般地籍調査データの正しい一式（../shared/sample/general と同じ内容）
        public static Dictionary<string, string[]> General()
        {
            // A valid general-survey set: parcels 123 and 124 share the edge between P3 and P4,
            // walked in opposite directions. Point P1 refers to control point T1, and the
            // attribute, co-owner, sub-parcel and line files refer to the same parcels and map
            // number.
            return new Dictionary<string, string[]>
            {
                { "hed", new[] { "01234,某市,某地区,２０１９０４,3.0,1,9" } },
                { "map", new[] { "Ａ０１１１－１,500,0.000,0.000,150.000,0.000,150.000,200.000,0.000,200.000,某市,1,1,２０１９０４,２０１９０５" } },
                { "pnt", new[] { "Ｐ１,10.000,10.000,,1,1,1,２０１９０４,1,1,Ｔ１", "Ｐ２,50.000,10.000,,1,1,1,２０１９０４,1,1,",
                                 "Ｐ３,50.000,50.000,,1,1,1,２０１９０４,1,1,", "Ｐ４,10.000,50.000,,1,1,1,２０１９０４,1,1,",
                                 "Ｐ５,50.000,90.000,,1,1,1,２０１９０４,1,1,", "Ｐ６,10.000,90.000,,1,1,1,２０１９０４,1,1," } },
                { "tcp", new[] { "Ｔ１,10.000,10.000,,1,0,２０１９０４", "Ｔ２,100.000,100.000,12.500,4,2," } },
                { "pol", new[] { "001,000,大字,小字,１２３,5", "Ｐ１,1", "Ｐ２,1", "Ｐ３,1", "Ｐ４,1", "Ｐ１,0",
                                 "001,000,大字,小字,１２４,5", "Ｐ４,1", "Ｐ３,1", "Ｐ５,1", "Ｐ６,1", "Ｐ４,0" } },
                { "atr", new[] { "001,000,大字,小字,１２３,1,1,001,山田太郎,1,1,Ａ０１１１－１", "001,000,大字,小字,１２４,3,0,,,0,1,Ａ０１１１－１" } },
                { "cos", new[] { "001,000,大字,小字,１２３,2,2", "001,山田太郎,1,2", "002,山田花子,1,2" } },
                { "und", new[] { "001,000,大字,小字,１２４,2", "001,000,大字,小字,１２４－１,1,1,003,佐藤一郎,0", "001,000,大字,小字,１２４－２,1,1,004,佐藤二郎,0" } },
                { "lin", new[] { "境界一,2", "Ｐ５", "Ｐ６" } },
            };
        }

        // 街区境界調査データの正しい一式（../shared/sample/gaiku と同じ内容）
        public static Dictionary<string, string[]> Gaiku()
        {
            // Compared with the general set, this one has an extra header field, an extra final
            // field on each point row, one more field in the attribute row and a single parcel. No
            // cos, und or lin files are written.
            return new Dictionary<string, string[]>
            {
                { "hed", new[] { "01234,某市,某地区,２０１９０４,3.0,1,9,１" } },
                { "map", new[] { "Ａ０１１１－１,500,0.000,0.000,150.000,0.000,150.000,200.000,0.000,200.000,某市,1,1,２０１９０４,２０１９０５" } },
                { "pnt", new[] { "Ｐ１,10.000,10.000,,1,1,1,２０１９０４,1,1,Ｔ１,0", "Ｐ２,50.000,10.000,,1,1,1,２０１９０４,1,1,,0",
                                 "Ｐ３,50.000,50.000,,1,1,1,２０１９０４,1,1,,0", "Ｐ４,10.000,50.000,,1,1,1,２０１９０４,1,1,,0" } },
                { "tcp", new[] { "Ｔ１,10.000,10.000,,1,0,２０１９０４", "Ｔ２,100.000,100.000,12.500,4,2," } },
                { "pol", new[] { "001,000,大字,小字,１２３,5", "Ｐ１,1", "Ｐ２,1", "Ｐ３,1", "Ｐ４,1", "Ｐ１,0" } },
                { "atr", new[] { "001,000,大字,小字,１２３,1,1,001,山田太郎,0,１,1,Ａ０１１１－１" } },
            };
        }

        /// <summary>
        /// 一時フォルダにデータ一式を書き出す（files に無い拡張子は作らない）
        /// </summary>
        public static string MakeFolder(Dictionary<string, string[]> files)
        {
            // A fresh GUID-named folder per call keeps one test's files from being seen by
            // another.
            string strDir = Path.Combine(Path.GetTempPath(), "fc_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            foreach (var kv in files)
            {
                Write(strDir, kv.Key, kv.Value);
            }
            return strDir;
        }

        public static void Write(string strDir, string strExt, params string[] lines)
        {
            // WriteAllLines ends every line, including the last, with a newline.
            File.WriteAllLines(Path.Combine(strDir, BaseName + "." + strExt), lines, Sjis);
        }

        public static string HedPath(string strDir)
        {
            return Path.Combine(strDir, BaseName + ".hed");
        }

        /// <summary>
        /// ログファイルの行（無ければ空）
        /// </summary>
        public static string[] ReadLog(string strDir)
        {
            string strPath = Path.Combine(strDir, BaseName + ".log");
            // A missing log gives an empty array, so a test can assert that nothing was written
            // without checking whether the file exists.
            return File.Exists(strPath) ? File.ReadAllLines(strPath, Sjis) : new string[0];
        }

        /// <summary>
        /// フォルダに１つだけできたワークブックのシート
        /// </summary>
        public static ClosedXML.Excel.IXLWorksheet OpenSheet(string strDir, string strPattern, string strSheet)
        {
            // Assert.Single fails the test unless exactly one file matches, so a second workbook
            // in the folder is caught rather than one being picked silently.
            string[] files = Directory.GetFiles(strDir, strPattern);
            Assert.Single(files);
            return new ClosedXML.Excel.XLWorkbook(files[0]).Worksheet(strSheet);
        }

        /// <summary>
        /// 試験の為の処理情報（チェッカーを直接呼ぶ規則試験用）
        /// </summary>
        public static PROCINFO NewProcInfo(string strDir, CheckDefine.DataType eType, params string[] exts)
        {
            PROCINFO objProcInfo = new PROCINFO();
            objProcInfo.Init();
            objProcInfo.m_strBasePath = strDir;
            objProcInfo.m_strHeadFileName = BaseName + ".hed";
            objProcInfo.m_objCheckFlag.m_eDataType = eType;
            // The header entry is always added first, and Distinct drops a repeated hed. The
            // dictionary order is therefore hed followed by exts as given.
            foreach (string strExt in new[] { "hed" }.Concat(exts).Distinct())
            {
                EXECINFO objExecInfo = new EXECINFO();
                objExecInfo.Init();
                objExecInfo.m_strFileName = BaseName + "." + strExt;
                objProcInfo.m_objExecInfoDic.Add(strExt, objExecInfo);
            }
            // The log and the CheckDefine statics are reset here, so a checker called directly
            // sees this PROCINFO, no pending cancel and a worker that accepts progress reports.
            LogInfo.LogInit(objProcInfo);
            CheckDefine.m_bExecCancelFlag = false;
            CheckDefine.m_objBgw = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true };
            CheckDefine.m_objProcInfo = objProcInfo;
            return objProcInfo;
        }

        /// <summary>
        /// 登録されたログの内容（"拡張子,行,項目名,メッセージ" の形）
        /// </summary>
        public static List<string> Logged(PROCINFO objProcInfo)
        {
            List<string> list = new List<string>();
            string strFileName, strItemName, strErrMess;
            int iLineNo;
            // GetLogData is called until it returns false, each call yielding the next entry. The
            // extension is cut from the stored file name, so entries read like "pnt,3,Ｘ座標,...".
            while (LogInfo.GetLogData(objProcInfo, out strFileName, out iLineNo, out strItemName, out strErrMess))
            {
                list.Add(string.Format("{0},{1},{2},{3}", Path.GetExtension(strFileName).TrimStart('.'), iLineNo, strItemName, strErrMess));
            }
            return list;
        }

        /// <summary>
        /// Status and IsGaiku come from CheckMain.Exec, while Messages and Progress are filled by
        /// Drive's timer as the run goes on.
        /// </summary>
        public class RunResult
        {
            public CheckStatus Status;
            public bool IsGaiku;
            public List<string> Messages = new List<string>();          // 表示されたメッセージボックスの本文
            public List<string> Progress = new List<string>();          // 進捗画面に表示された処理名
        }

        /// <summary>
        /// プログラムと同じく CheckMain.Exec を呼び、画面を人の代わりに操作する。
        /// untick：外すチェックボックスの名前
        /// </summary>
        public static RunResult Run(string strDir, bool bGaiku = false, bool bReport = false, bool bStart = true,
                                    bool bClearLog = false, bool bCancel = false, params string[] untick)
        {
            RunResult r = new RunResult();
            Drive(r, () =>
            {
                bool isGaiku;
                // Exec runs on the test thread with no owner window. Drive's timer ticks only
                // while this thread processes window messages, which the forms Exec shows provide.
                r.Status = CheckMain.Exec(null, HedPath(strDir), out isGaiku);
                r.IsGaiku = isGaiku;
            }, bGaiku, bReport, bStart, bClearLog, bCancel, untick);
            return r;
        }

        /// <summary>
        /// act の間、開いた画面を操作し、メッセージボックスは本文を控えて閉じる
        /// </summary>
        public static RunResult Drive(RunResult r, Action act, bool bGaiku = false, bool bReport = false, bool bStart = true,
                                      bool bClearLog = false, bool bCancel = false, params string[] untick)
        {
            // CodeBase gives the location the assembly was loaded from, so the path points at the
            // program's build output.
            string strExePath = Path.GetDirectoryName(new Uri(typeof(CheckMain).Assembly.CodeBase).LocalPath);
            // Forms already handled are kept here because the timer sees the same form on many
            // ticks. Without this, the selection form would be filled and clicked again and each
            // message box recorded more than once.
            HashSet<Form> done = new HashSet<Form>();
            // The deadline is fixed once when Drive starts, so it bounds the whole act rather than
            // each form.
            DateTime dtLimit = DateTime.Now.AddSeconds(120);
            // Makes the cancel button get pressed only once, on the first progress dialog that
            // shows a non-empty label.
            bool bCancelled = false;

            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += (s, e) =>
                {
                    Form[] forms;
                    try
                    {
                        // ToArray takes a snapshot, so forms closing during the loop do not change
                        // what is iterated.
                        forms = Application.OpenForms.Cast<Form>().ToArray();
                    }
                    catch (InvalidOperationException)
                    {
                        return;     // チェック処理のスレッドが画面を開閉している最中。次の刻みで見る
                    }
                    foreach (Form f in forms)
                    {
                        if (DateTime.Now > dtLimit)
                        {
                            // 試験が止まらないよう、時間切れなら全て閉じる
                            Close(f);
                        }
                        else if (f is CheckMainForm && done.Add(f))
                        {
                            if (bGaiku) ((RadioButton)Find(f, "GaikuRB")).Checked = true;
                            ((CheckBox)Find(f, "KensaSeisekiOut_CB")).Checked = bReport;
                            ((CheckBox)Find(f, "LogClear_CB")).Checked = bClearLog;
                            // Each name in untick must exist on the form, because Find takes the
                            // first match and fails when there is none.
                            foreach (string strName in untick)
                            {
                                ((CheckBox)Find(f, strName)).Checked = false;
                            }
                            // 試験ホストの実行ファイルの場所ではなく、プログラムの出力先の原本を使う
                            CheckDefine.m_objProcInfo.m_strExecutePath = strExePath;
                            ((Button)Find(f, bStart ? "StartBT" : "CancelBT")).PerformClick();
                        }
                        else if (f is ProcessDlg)
                        {
                            string strLabel = Find(f, "InfoNameLB").Text;
                            // Each distinct non-empty label is recorded once, in the order first
                            // seen, even if it is shown again later.
                            if (strLabel != "" && !r.Progress.Contains(strLabel)) r.Progress.Add(strLabel);
                            if (bCancel && !bCancelled && strLabel != "")
                            {
                                bCancelled = true;
                                ((Button)Find(f, "ExecCancelBT")).PerformClick();
                            }
                        }
                        else if (f.GetType().FullName.Contains("MessageBox") && done.Add(f))
                        {
                            // The text comes from the private msgbox_text field when the box type
                            // has one; otherwise the form caption is used.
                            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                            r.Messages.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
                            // A box owned by the test thread is closed and the loop moves on. A
                            // box owned by the check thread goes through the waiting path below
                            // instead.
                            if (!f.InvokeRequired)
                            {
                                Close(f);
                                continue;
                            }
                            // チェック処理のスレッドに出たメッセージボックス（Mono では文書を開けない旨の警告）。Mono の X11 ドライバは
                            // ２つのスレッドが同時に X のイベントを読むと表示や消去の途中で止まることがあるので、
                            // そのスレッドが表示し終えて閉じ終えるまで、このスレッドを止めておく
                            System.Threading.Thread.Sleep(300);
                            System.Threading.ManualResetEvent closed = new System.Threading.ManualResetEvent(false);
                            f.BeginInvoke(new MethodInvoker(() => { f.Close(); closed.Set(); }));
                            // The wait is capped at 5 s, so a box that never closes cannot block
                            // the timer indefinitely.
                            closed.WaitOne(5000);
                        }
                    }
                };
                // The timer runs only while act executes. If act throws, Stop is skipped, but the
                // using block still disposes the timer.
                timer.Start();
                act();
                timer.Stop();
            }
            return r;
        }

        /// <summary>
        /// Searches child controls recursively and returns the first match; an unknown name throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static Control Find(Form f, string strName)
        {
            return f.Controls.Find(strName, true)[0];
        }

        /// <summary>
        /// BeginInvoke queues the close and returns without waiting, so the caller carries on
        /// before the form is actually gone.
        /// </summary>
        private static void Close(Form f)
        {
            // メッセージボックスはチェック処理のスレッドで表示されることがあるので、そのスレッドで閉じる
            f.BeginInvoke(new MethodInvoker(f.Close));
        }
    }
}
