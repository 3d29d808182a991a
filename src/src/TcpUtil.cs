/*
 * Sends one command, given as hex text, to a device on TCP port 8899 and reports whether the bytes
 * were written.
 */
using System;
using System.Net.Sockets;

namespace 金回中控服务系统.src
{
    /// <summary>
    /// 向中控发送TCP命令
    /// </summary>
    public class TcpUtil
    {
        /// <summary>
        /// 中控接收命令的端口
        /// </summary>
        public const int PORT = 8899;

        /// <summary>
        /// 连接中控并发送十六进制命令（可带空格），发送成功返回true，任何失败返回false
        /// </summary>
        public static bool SendCode(string ip, string code)
        {
            try
            {
                string hex = code.Replace(" ", "");
                // "FB 0D" becomes the bytes 0xFB and 0x0D. An odd trailing digit is dropped by the
                // integer division. A non-hex pair throws and is logged as a failure.
                byte[] data = new byte[hex.Length / 2];
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
                }
                using (TcpClient client = new TcpClient())
                {
                    // The connect waits at most 2000 ms; a timeout returns false without a log
                    // entry.
                    if (!client.ConnectAsync(ip, PORT).Wait(2000))
                    {
                        return false;
                    }
                    // true only means the bytes were written to the stream; no reply is read.
                    client.GetStream().Write(data, 0, data.Length);
                    return true;
                }
            }
            catch (Exception e)
            {
                Log.Write("中控服务err", ip + "发送命令异常：" + e.Message);
                return false;
            }
        }
    }
}
