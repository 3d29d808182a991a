/*
 * Reads and writes key=value settings grouped under [section] headers in config.ini beside the
 * executable. Both methods scan the file line by line and track the most recent header. Section
 * and key names are trimmed and then compared exactly, case included. A static lock shared by
 * every instance makes reads and writes within this process take turns, so a rewrite never
 * overlaps another access.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace 金回中控服务系统.src
{
    /// <summary>
    /// 配置文件读写：程序目录下的config.ini（UTF-8），[节] 下每行一个 键=值
    /// </summary>
    public class IniService
    {
        private static object _lockObject = new object();
        private string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini");

        /// <summary>
        /// 读取节中的键值，没有时返回空字符串
        /// </summary>
        public string IniReadValue(string section, string key)
        {
            lock (_lockObject)
            {
                // A missing file reads as an empty value, the same as a missing key.
                if (!File.Exists(path))
                {
                    return "";
                }
                string current = null;
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    string text = line.Trim();
                    int index = text.IndexOf('=');
                    if (text.StartsWith("[") && text.EndsWith("]"))
                    {
                        current = text.Substring(1, text.Length - 2).Trim();
                    }
                    else if (current == section && index > 0 && text.Substring(0, index).Trim() == key)
                    {
                        // The value is everything after the first '=', trimmed, so "a=b=c" gives
                        // "b=c"; the first matching key in the section wins.
                        return text.Substring(index + 1).Trim();
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// 写入节中的键值：已有则替换，没有则添加到该节末尾，其余内容不变
        /// </summary>
        public void IniWriteValue(string section, string key, string value)
        {
            lock (_lockObject)
            {
                List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
                string current = null;
                // -1 means the section was never seen and -2 means the key was replaced in place.
                // Any other value is the index where the new line goes.
                int insertAt = -1;
                for (int i = 0; i < lines.Count; i++)
                {
                    string text = lines[i].Trim();
                    int index = text.IndexOf('=');
                    if (text.StartsWith("[") && text.EndsWith("]"))
                    {
                        current = text.Substring(1, text.Length - 2).Trim();
                        if (current == section)
                        {
                            insertAt = i + 1;
                        }
                    }
                    else if (current == section && index > 0 && text.Substring(0, index).Trim() == key)
                    {
                        insertAt = -2;
                        lines[i] = key + "=" + value;
                        break;
                    }
                    else if (current == section && text != "")
                    {
                        // Blank lines don't move the insert point, so a new key lands after the
                        // section's last entry and before any blank lines that follow it.
                        insertAt = i + 1;
                    }
                }
                // When the section is absent, its header and the key are appended at the end of
                // the file.
                if (insertAt == -1)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + value);
                }
                else if (insertAt >= 0)
                {
                    lines.Insert(insertAt, key + "=" + value);
                }
                // The whole file is rewritten as UTF-8 without a byte order mark.
                File.WriteAllLines(path, lines, new UTF8Encoding(false));
            }
        }
    }
}
