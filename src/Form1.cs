/*
 * Restarts a process by name without showing a window. On load the form minimizes and hides
 * itself, then a BackgroundWorker parses the command line into processName, kills every process
 * with that name and starts a file from the startup folder before exiting. processName is set by
 * the parsing step and read by Kill_CamView, so the parsing must run first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

namespace Restart
{
    public partial class Form1 : Form
    {
        private string processName = "";

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 指定名の実行中プロセスをすべて終了する
        /// </summary>
        private void Kill_CamView()
        {
            // Any exception is swallowed, so a kill that fails does not stop the relaunch.
            try
            {
                // 指定名のプロセスを取得
                Process[] ps = Process.GetProcessesByName(processName);
                bool flag = false;

                // プロセスを終了
                foreach (Process p in ps)
                {
                    flag = true;
                    p.Kill();
                }
                if (flag)
                {
                    // The 500 ms wait happens only if at least one process was killed, giving it
                    // time to exit before the relaunch.
                    Thread.Sleep(500);
                }
            }
            catch (Exception)
            { }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            //サイズ最小化
            WindowState = FormWindowState.Minimized;
            //画面を表示しない
            this.Hide();
            //タスクバーにプログラムを表示しない
            this.ShowInTaskbar = false;
            this.Visible = false;

            // バックグラウンドワーカーを使って実行する
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork -= new DoWorkEventHandler(worker_DoWork);
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.WorkerSupportsCancellation = true;
            worker.RunWorkerAsync();
        }
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // 引数を受け取る
            string args = "";
            // The arguments are joined with no separator, and the first one is the executable
            // path. For example, "C:\app\Restart.exe" plus "|Name|foo" gives
            // "C:\app\Restart.exe|Name|foo".
            foreach (string i in Environment.GetCommandLineArgs())
            {
                args += i;
            }

            if (args.IndexOf('|') == -1)
            {
                // This runs on the worker thread, so Close is marshalled to the UI thread.
                Invoke(new MethodInvoker(Close));
                return;
            }

            //|で分割し配列に挿入
            String[] array = args.Split('|');
            // Only odd indices are checked as keys. In the example, array[1] is "Name" and
            // array[2] is "foo".
            for (int i = 1; i < array.GetLength(0); i = i + 2)
            {
                if (array[i] == "Name" && i + 1 < array.GetLength(0))
                {
                    // If "Name" appears more than once, the last value wins; if it never appears,
                    // processName stays empty.
                    processName = array[i + 1];
                }
            }
            
            Restart_CamView();
        }

        public void Restart_CamView()
        {
            Thread.Sleep(2000);
            
            //プロセスを先に終了させる
            Kill_CamView();
            // プロセスの起動
            ProcessStartInfo pro = new ProcessStartInfo();
            pro.FileName = Application.StartupPath + "\\Easy Pro View";
            System.Diagnostics.Process.Start(pro);
            //終了
            Application.Exit();
        }
    }
}
