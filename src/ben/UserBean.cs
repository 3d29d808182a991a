namespace 金回中控服务系统.ben
{
    /// <summary>
    /// 用户
    /// </summary>
    public class UserBean
    {
        /// <summary>
        /// 账号 微信账号 手机号码
        /// </summary>
        public string ZH { get; set; }


        /// <summary>
        /// 密码
        /// </summary>
        public string MM { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string XM { get; set; }

        /// <summary>
        /// 权限 员工 管理员
        /// </summary>
        public string QX { get; set; }
        /// <summary>
        /// 微信Openid
        /// </summary>
        public string OPENID { get; set; }

        /// <summary>
        /// 微信头像资源地址
        /// </summary>
        public string IMG { get; set; }
        /// <summary>
        /// 启用标识
        /// </summary>
        public string ZT { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string EMAIL { get; set; }
        /// <summary>
        /// 账号创建时间
        /// </summary>
        public string TIME { get; set; }


    }
}
