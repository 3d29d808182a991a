namespace 金回中控服务系统.ben
{
    /// <summary>
    /// 包厢信息实体类
    /// </summary>
    public class BxxxBean
    {
        /// <summary>
        /// 自增ID
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 包厢编号
        /// </summary>
        public string BXBH { get; set; }
        /// <summary>
        /// 包厢名称
        /// </summary>
        public string BXMC { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public string OrderNumber { get; set; }
        /// <summary>
        /// 使用状态 启用 停用
        /// </summary>
        public string BXZT { get; set; }
        /// <summary>
        /// 包厢类型
        /// </summary>
        public string BXLX { get; set; }
        /// <summary>
        /// 包厢位置 A面右 B面左
        /// </summary>
        public string BXWZ { get; set; }
        /// <summary>
        /// 点歌IP
        /// </summary>
        public string DGIP { get; set; }
        /// <summary>
        /// 中控IP
        /// </summary>
        public string ZKIP { get; set; }
        /// <summary>
        /// 素材IP
        /// </summary>
        public string SCIP { get; set; }
        /// <summary>
        /// 状态编号
        /// </summary>
        public string ZTBH { get; set; }
        /// <summary>
        /// 状态名称
        /// </summary>
        public string ZTMC { get; set; }
        /// <summary>
        /// 前级
        /// </summary>
        public string QJ { get; set; }
    }
}
