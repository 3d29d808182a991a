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
        /// 包房状态 0 空 1 有电 2 无牌子
        /// </summary>
        public string BXZT { get; set; }
        /// <summary>
        /// # 面板类型 1=插座 2=灯控 3=CO2(插座+灯光) 包房状态以后需要添加从设备
        /// </summary>
        public string BXLX { get; set; }
        /// <summary>
        /// 包厢位置 A面右 B面左
        /// </summary>
        public string BXWZ { get; set; }
        /// <summary>
        /// 迪高IP
        /// </summary>
        public string DGIP { get; set; }
        /// <summary>
        /// 中控IP
        /// </summary>
        public string ZKIP { get; set; }
        /// <summary>
        /// 溯传IP
        /// </summary>
        public string SCIP { get; set; }
        /// <summary>
        /// 站台编号
        /// </summary>
        public string ZTBH { get; set; }
        /// <summary>
        /// 站台名称
        /// </summary>
        public string ZTMC { get; set; }
        /// <summary>
        /// 区间
        /// </summary>
        public string QJ { get; set; }
    }
}
