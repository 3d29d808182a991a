/*
 * Carries an object and a refresh callback between forms.
 */
using System;

namespace 金回中控服务系统.Tag
{
    /// <summary>
    /// 窗体之间传递的对象和刷新回调
    /// </summary>
    public class ObjTag
    {
        public object _Obj { get; set; }

        public Action _ReLoad { get; set; }
    }
}
