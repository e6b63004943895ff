/*
 * Runs one registered application plugin through its ApplicationAdapter. Action is the public
 * entry point and calls the private Execute. Execute checks the adapter, then optionally
 * authenticates, then reads the adapter's ExeInfo. It either invokes a method through
 * Commons.Action or starts a process, and turns every failure into an ApplicationException.
 * Authentication finds the authentication assembly through a config key built from the static
 * AuthPluginPrefix. It then asks every matching type in that assembly to approve, and all of them
 * must pass. Dispose releases the adapter and forces a garbage collection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;

using SyviZo.Engine;
using SyviZo.Interface;

namespace PluginImplUtil
{
    /// <summary>
    /// 应用程序类
    /// </summary>
    public class ApplicationClass : IApplication
    {
        /// <summary>
        /// These prefix and suffix values are static, so a setter changes them for every
        /// ApplicationClass instance in the process, not just one.
        /// </summary>
        private static string pluginSuffix_AppObject = "_AppObject";
        /// <summary>
        /// Authentication prepends this to the application's PluginKey to form a config key, e.g.
        /// "AuthPlugin_" + "Mail" reads the setting "AuthPlugin_Mail".
        /// </summary>
        private static string authPluginPrefix = "AuthPlugin_";
        private static string pluginPrefix = "ApplicationPlugin_";

        /// <summary>
        /// 应用程序对象后缀
        /// </summary>
        public static string PluginSuffix_AppObject
        {
            get { return pluginSuffix_AppObject; }
            set { pluginSuffix_AppObject = value; }
        }
        /// <summary>
        /// 应用程序认证插件前缀
        /// </summary>
        public static string AuthPluginPrefix
        {
            get { return authPluginPrefix; }
            set { authPluginPrefix = value; }
        }
        /// <summary>
        /// 插件key前缀
        /// </summary>
        public static string PluginPrefix
        {
            get { return pluginPrefix; }
            set { pluginPrefix = value; }
        }

        private string pluginName;
        private string typeFullName;
        /// <summary>
        /// Most behaviour hangs off this adapter: Image, Execute, Authentication and Dispose all go
        /// through it, and Execute and Authentication refuse to work when it is null.
        /// </summary>
        private ApplicationAdapter appAdapter;
        private string pluginKey;

        /// <summary>
        /// 插件名称
        /// </summary>
        public string PluginName
        {
            get { return pluginName; }
            set { pluginName = value; }
        }
        /// <summary>
        /// 插件类型全称
        /// </summary>
        public string TypeFullName
        {
            get { return typeFullName; }
            set { typeFullName = value; }
        }
        /// <summary>
        /// 获取或设置应用程序适配器（AppAdapterBase）
        /// </summary>
        public ApplicationAdapter AppAdapter
        {
            get { return appAdapter; }
            set { appAdapter = value; }
        }
        /// <summary>
        /// 插件键值
        /// </summary>
        public string PluginKey
        {
            get { return pluginKey; }
            set { pluginKey = value; }
        }
        /// <summary>
        /// 插件图标
        /// </summary>
        public Image Image
        {
            get
            {
                // The icon is not stored here but read from and written to the adapter, so
                // AppAdapter must be set before Image is used.
                return appAdapter.Image;
            }
            set
            {
                appAdapter.Image = value;
            }
        }
        #region IApplication 成员
        /// <summary>
        /// 行为
        /// </summary>
        public void Action()
        {
            // Callers through IApplication only reach Execute this way, so every exception Execute
            // throws comes back out of Action.
            Execute();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pluginKey">插件Key</param>
        /// <param name="pluginName">插件名称</param>
        /// <param name="typeFullName">插件类型。即插件类的FullName</param>
        /// <param name="appAdapter">应用程序适配器</param>
        public ApplicationClass(string pluginKey, string pluginName, string typeFullName, ApplicationAdapter appAdapter)
        {
            this.pluginKey = pluginKey;
            this.pluginName = pluginName;
            this.typeFullName = typeFullName;
            this.appAdapter = appAdapter;
        }
        #endregion
        /// <summary>
        /// 执行
        /// </summary>
        private void Execute()
        {
            // The checks nest in a fixed order: adapter present, then authentication, then ExeInfo
            // present, and each failed step throws its own ApplicationException.
            if (this.appAdapter != null)
            {
                // Short-circuit evaluation means Authentication is not called at all when the
                // adapter says it needs none.
                if (!appAdapter.NeedAuthentication || Authentication()) // 通过验证
                {
                    if (this.appAdapter.Application.ExeInfo != null) // 判断应用程序信息是否为空
                    {
                        try
                        {// 根据ActionInfo的IsOwner，决定调用SyviZo命名空间中的Commons.Action还是系统默认的Process.Start，用于不同程序的调度
                            // IsOwner picks in-process invocation by assembly, class and method
                            // name; otherwise the URI is handed to the operating system through
                            // Process.Start.
                            if (this.appAdapter.Application.ExeInfo.IsOwner)
                            {
                                Commons.Action(this.appAdapter.Application.ExeInfo.AssemblyName, this.appAdapter.Application.ExeInfo.ClassFullName, this.appAdapter.Application.ExeInfo.MethodName, this.appAdapter.Application.ExeInfo.ActionArguments);
                            }
                            else // 使用系统默认动态调度
                            {
                                // 增加URI是文件的判断
                                if (this.appAdapter.Application.ExeInfo is ActionInfo)
                                {
                                    ActionInfo ai = this.appAdapter.Application.ExeInfo as ActionInfo;
                                    // For file targets the existence check comes first, so a
                                    // missing file gives a clear message rather than a
                                    // Process.Start error.
                                    if (ai.IsFile)
                                    {
                                        if (File.Exists(ai.Uri))
                                        {
                                            System.Diagnostics.Process.Start(ai.Uri, ai.Arguments);
                                        }
                                        else
                                        {
                                            // This throw is inside the try, so the catch below
                                            // wraps it again and the final message is the plugin
                                            // name, the error text, then this not-found text.
                                            throw new ApplicationException("[" + ai.Uri + "]文件不存在！", GetType().FullName);
                                        }
                                    }
                                    else
                                    {
                                        System.Diagnostics.Process.Start(ai.Uri, ai.Arguments);
                                    }
                                }
                                else
                                {
                                    // An ExeInfo that is not an ActionInfo has no Arguments to
                                    // pass, so only its Uri is started.
                                    System.Diagnostics.Process.Start(this.appAdapter.Application.ExeInfo.Uri);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // All failures inside the try, including Process.Start errors, come
                            // out as one ApplicationException whose text carries the adapter
                            // application's PluginName and the original message.
                            throw new ApplicationException(appAdapter.Application.PluginName + "执行时出错：" + ex.Message, GetType().FullName);
                        }
                    }
                    else
                    {
                        throw new ApplicationException(appAdapter.Application.PluginName + "的ExeInfo为空！", GetType().FullName);
                    }
                }
                else
                {
                    // Reached when NeedAuthentication is true and Authentication returned false,
                    // including the case where an authentication plugin threw an exception that
                    // escaped.
                    throw new ApplicationException("应用" + appAdapter.Application.PluginName + "未通过验证！", GetType().FullName);
                }
            }
            else
            {
                throw new ApplicationException("应用程序适配器为空！", GetType().FullName);
            }
        }
        /// <summary>
        /// 认证函数
        /// </summary>
        /// <returns>认证结果</returns>
        public virtual bool Authentication()
        {
            // With no adapter the result is false, which makes Execute report a failed
            // authentication if it ever got this far.
            if (this.appAdapter != null)
            {
                // This starts true, so an application with no configured authentication assembly,
                // or with no matching types in it, passes.
                bool result = true; // 认证结果
                // 取得应用程序认证插件名
                string app = AppDomain.CurrentDomain.BaseDirectory + SyviZo.Engine.Common.GetConfigValue(AuthPluginPrefix + appAdapter.Application.PluginKey);
                // If the config lookup gives null or an empty string, the concatenation equals the
                // base directory alone, so no assembly is loaded and the result stays true.
                if (app != AppDomain.CurrentDomain.BaseDirectory)
                {
                    // Each authentication type is built with one string constructor argument: the
                    // ActionInfo's Arguments, or null when ExeInfo is another kind.
                    string authArgs = this.appAdapter.Application.ExeInfo is ActionInfo ? ((ActionInfo)this.appAdapter.Application.ExeInfo).Arguments : null;
                    // LoadFrom takes the path relative to the application's base directory as
                    // built above, and GetTypes lists every type in it so each can be checked.
                    Assembly asm = Assembly.LoadFrom(app);
                    Type[] Types = asm.GetTypes();
                    //找出所有的插件类
                    foreach (Type type in Types)
                    {// 遍历类列表
                        // Every matching type is asked, and one false result sets result to false,
                        // but the loop keeps going and still runs the remaining authenticators.
                        if (PluginFactory.IsTheChildOf(type, typeof(IAuthentication)))
                        { // 如果是验证插件
                            try
                            {
                                // The first attempt goes through the engine's instance cache keyed
                                // by the type's full name, so repeated authentications may reuse
                                // an instance.
                                IAuthentication auth = (IAuthentication)SyviZo.Engine.Common.GetInstanceByCache(type.FullName, type, null, new Type[] { typeof(string) }, new object[] { authArgs });
                                if (!auth.Authentication()) result = false;
                            }
                            catch
                            {
                                // If the cached path throws for any reason, a fresh instance is
                                // built directly with the same single argument, and an exception
                                // here is not caught.
                                IAuthentication auth = (IAuthentication)Activator.CreateInstance(type, authArgs);
                                if (!auth.Authentication()) result = false;
                            }
                        }
                    }
                }
                return result;
            }
            else return false;
        }
        /// <summary>
        /// 处置对象
        /// </summary>
        public void Dispose()
        {
            // The adapter is disposed only if present; GC.Collect runs either way.
            if (this.appAdapter != null)
                this.appAdapter.Dispose();
            GC.Collect();
        }
    }
}
