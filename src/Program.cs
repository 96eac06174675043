/*
 * Starts the app with a single-instance check and then runs the sign-in form as the main window. A
 * named mutex keyed on the process name detects another copy, and under Mono a byte-range lock on
 * a temp file also has to succeed. A second copy shows a message and exits with code 1, while any
 * exception during the check is ignored and startup continues.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace cyberel
{
    static class Program
    {
        /// <summary>
        /// Static fields keep the mutex and the locked file referenced for the whole run.
        /// </summary>
        private static Mutex mutex;
        private static FileStream lockFile;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            //检测程序重复打开
            try
            {
                bool createNew;
                //用进程的名字命名互斥量
                mutex = new System.Threading.Mutex(true, System.Diagnostics.Process.GetCurrentProcess().ProcessName, out createNew);
                //Mono 的命名互斥量只在本进程内有效，另用文件锁检测
                if (createNew && Type.GetType("Mono.Runtime") != null)
                {
                    lockFile = new FileStream(Path.Combine(Path.GetTempPath(), System.Diagnostics.Process.GetCurrentProcess().ProcessName + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    try
                    {
                        lockFile.Lock(0, 1);
                    }
                    catch (IOException)
                    {
                        // An IOException here means another process already holds the lock, so
                        // this copy counts as a duplicate.
                        createNew = false;
                    }
                }
                if (!createNew)//互斥量已被占用
                {
                    MessageBox.Show("已有程序在运行，不能重复打开。");
                    System.Environment.Exit(1);//结束应用程序
                }
            }
            catch (Exception) { }

            Application.Run(new SignInForm());
        }
    }
}
