/*
 * Sends UTF-8 text as one UDP datagram to port 8898 with broadcast enabled, logging failures
 * instead of throwing them.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace 金回中控服务系统.src
{
    /// <summary>
    /// 向中控发送UDP数据
    /// </summary>
    public class UdpUtil
    {
        /// <summary>
        /// 中控接收UDP数据的端口
        /// </summary>
        public const int PORT = 8898;

        /// <summary>
        /// 发送一个数据报；广播地址255.255.255.255可由配置[中控状态管理]广播地址替换
        /// </summary>
        public static void sendUdp(string ip, string text)
        {
            try
            {
                // config.ini is read on every call, so a changed broadcast address applies from
                // the next send.
                string address = new IniService().IniReadValue("中控状态管理", "广播地址");
                // Only the literal all-ones address is redirected; an empty setting leaves it
                // unchanged.
                if (ip == "255.255.255.255" && address != "")
                {
                    ip = address;
                }
                using (UdpClient client = new UdpClient())
                {
                    client.EnableBroadcast = true;
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    client.Send(data, data.Length, ip, PORT);
                }
            }
            catch (Exception e)
            {
                Log.Write("中控状态管理err", "发送UDP数据异常：" + e.Message);
            }
        }
    }
}
