namespace 金回中控服务系统.ben
{
    /// <summary>
    /// 待发送命令实体类
    /// </summary>
    public class TypeCodeBean
    {

        /// <summary>
        /// 命令名称
        /// </summary>
        public string MLMC { get; set; }

        /// <summary>
        /// 代码
        /// </summary>
        public string DM { get; set; }



        /// <summary>
        /// 顺序
        /// </summary>
        public string SX { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        public string SJ { get; set; }



    }
}
