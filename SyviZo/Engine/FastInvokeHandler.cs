using System;

namespace SyviZo.Engine
{
    /// <summary>
    /// 反射快速方法代理
    /// </summary>
    public delegate Object FastInvokeHandler(Object target, Object[] paramters);
}
