using System;
using System.Threading;
using System.Windows.Forms;

namespace cyberel
{
    static class Program
    {
        private static Mutex mutex;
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
