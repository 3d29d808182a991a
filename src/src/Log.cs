/*
 * Appends timestamped lines to a text file in a Log folder under the program directory, one file
 * per name per day.
 */
using System;
using System.IO;

namespace 金回中控服务系统.src
{
    /// <summary>
    /// 日志：程序目录下Log文件夹，每个名称每天一个文件
    /// </summary>
    public class Log
    {
        private static object _lockObject = new object();

        public static void Write(string name, string text)
        {
            // The shared lock keeps concurrent callers from interleaving lines or clashing on the
            // file.
            lock (_lockObject)
            {
                try
                {
                    string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                    Directory.CreateDirectory(dir);
                    string file = Path.Combine(dir, name + "_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
                    File.AppendAllText(file, "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "] " + text + Environment.NewLine);
                }
                catch (Exception e)
                {
                    // Failures are only printed to the console, so a logging error doesn't reach
                    // the caller.
                    Console.WriteLine(e.Message);
                }
            }
        }
    }
}
