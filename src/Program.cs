/*
 * Opens the management window when the first argument is "中控管理" and the service window otherwise.
 * An INI flag for each mode stops a second copy of the same mode from starting.
 */
using System;
using System.Windows.Forms;
using 金回中控服务系统.src;

namespace 金回中控服务系统
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：参数"中控管理"打开中控管理，否则打开中控服务
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool zkgl = args.Length > 0 && args[0] == "中控管理";
            string key = zkgl ? "中控管理是否已经启动" : "中控服务是否已经启动";
            IniService iniService = new IniService();
            if (iniService.IniReadValue("金回中控服务系统", key) == "true")
            {
                MessageBox.Show((zkgl ? "中控管理" : "中控服务") + "已经启动", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The flag is written before the message loop starts, so a later launch of the same
            // mode finds "true" and exits.
            iniService.IniWriteValue("金回中控服务系统", key, "true");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The cast gives both branches of the conditional the same type, Form.
            Application.Run(zkgl ? (Form)ZkZtGlForm.getZkGlForm() : new MainForm());
            // 窗体启动的线程不是后台线程，窗口关闭后结束进程
            Environment.Exit(0);
        }
    }
}
