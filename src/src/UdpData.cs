namespace 金回中控服务系统.src
{
    /// <summary>
    /// 中控发来的UDP数据
    /// </summary>
    public class UdpData
    {
        /// <summary>
        /// 发送方IP
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// 数据，大写十六进制不带空格
        /// </summary>
        public string DATA { get; set; }

        /// <summary>
        /// 解析中控状态：[0]时序器 [1]空调 [2]面板 [3]灯光 [4]排风 [5]原数据；不是中控状态数据时返回null
        /// </summary>
        public string[] getAnalysisData()
        {
            if (DATA == null || DATA.Length < 80)
            {
                return null;
            }
            return new string[] { DATA.Substring(16, 16), DATA.Substring(44, 2), DATA.Substring(60, 2), DATA.Substring(66, 6), DATA.Substring(78, 2), DATA };
        }
    }
}
