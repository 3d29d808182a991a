namespace 金回中控服务系统.ben
{
    /// <summary>
    /// 状态命令实体类
    /// </summary>
    public class MldmBean
    {

        /// <summary>
        /// 命令ID
        /// </summary>
        public string MLID { get; set; }

        /// <summary>
        /// 状态ID
        /// </summary>
        public string ZTID { get; set; }
        /// <summary>
        /// 状态名称
        /// </summary>
        public string ZTMC { get; set; }

        /// <summary>
        /// 状态命令ID
        /// </summary>
        public string ZTMLID { get; set; }
        /// <summary>
        /// 命令名称
        /// </summary>
        public string MLMC { get; set; }

        /// <summary>
        /// 代码
        /// </summary>
        public string DM { get; set; }
        /// <summary>
        /// 类型编号
        /// </summary>
        public string LXID { get; set; }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string LXMC { get; set; }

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
