/*
 * Describes how a plugin's application is registered for launch, in one of two shapes chosen by
 * the constructor. The first shape points at a file or directory to run with a command-line
 * argument string. The second names an assembly, a fully qualified class and a parameterless entry
 * method for the host to run itself, plus an action type and its arguments. IsOwner tells the two
 * shapes apart: it is read-only, and only the second constructor sets it to true. The class is
 * serializable, so every field, the Image included, travels with it.
 */
using System;
using SyviZo.Interface;
using System.Drawing;

namespace PluginImplUtil
{
    /// <summary>
    /// 应用程序注册信息
    /// </summary>
    [Serializable]
    public class AppRegisterInfo : IRegisterInfo
    {
        private string pluginKey;//插件标识
        private string pluginPath;//插件路径
        private string uri;//应用程序启动路径
        /// <summary>
        /// True when Uri names a file and false when it names a directory; this applies only to the
        /// first launch shape.
        /// </summary>
        private bool isFile;
        private string arguments;//传递参数
        /// <summary>
        /// Has no setter, so it stays false unless the assembly-based constructor ran; callers can
        /// test it to pick the launch path.
        /// </summary>
        private bool isOwner;
        private string assName;
        private string classFullName;
        private string methodName;
        private string actionType;
        private string actionArguments;
        private string name;
        private Image image;

        public string PluginKey
        {
            get { return pluginKey; }
            set { pluginKey = value; }
        }

        public string PluginPath
        {
            get { return pluginPath; }
            set { pluginPath = value; }
        }

        public string Uri
        {
            get { return uri; }
            set { uri = value; }
        }

        public bool IsFile
        {
            get { return isFile; }
            set { isFile = value; }
        }

        public string Arguments
        {
            get { return arguments; }
            set { arguments = value; }
        }

        public bool IsOwner
        {
            get { return isOwner; }
        }

        public string AssName
        {
            get { return assName; }
            set { assName = value; }
        }

        public string ClassFullName
        {
            get { return classFullName; }
            set { classFullName = value; }
        }

        public string MethodName
        {
            get { return methodName; }
            set { methodName = value; }
        }

        public string ActionType
        {
            get { return actionType; }
            set { actionType = value; }
        }

        public string ActionArguments
        {
            get { return actionArguments; }
            set { actionArguments = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Icon shown for the plugin; it stays null when the constructor received no image.
        /// </summary>
        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        /// <summary>
        /// 构造函数(需执行插件目录下对应的程序的类方法)
        /// </summary>
        /// <param name="pluginKey">插件标识</param>
        /// <param name="pluginPath">插件路径</param>
        /// <param name="uri">运行文件路径</param>
        /// <param name="isFile">要运行的应用程序是文件，还是目录</param>
        /// <param name="arguments">传递给应用程序的参数</param>
        /// <param name="image">插件图标</param>
        public AppRegisterInfo(string pluginKey, string pluginPath, string uri, bool isFile, string arguments, string name, Image image = null)
        {
            // Leaves assName, classFullName, methodName, actionType and actionArguments null and
            // isOwner false.
            this.pluginKey = pluginKey;
            this.pluginPath = pluginPath;
            this.uri = uri;
            this.isFile = isFile;
            this.arguments = arguments;
            this.name = name;
            this.image = image;
        }

        /// <summary>
        /// 构造函数(使用宿主进程打开应用程序－需向插件开发者获取打开方式）
        /// </summary>
        /// <param name="pluginKey">插件标识</param>
        /// <param name="pluginPath">插件路径</param>
        /// <param name="assName">所使用的程序集</param>
        /// <param name="classFullName">包含的命名空间和类名</param>
        /// <param name="methodName">程序入口（无参）</param>
        /// <param name="actionType">操作指令类型</param>
        /// <param name="actionArguments">操作指令参数</param>
        /// <param name="image">插件图标</param>
        public AppRegisterInfo(string pluginKey, string pluginPath,
            string assName, string classFullName, string methodName,
            string actionType, string actionArguments, string name, Image image = null)
        {
            this.pluginKey = pluginKey;
            this.pluginPath = pluginPath;
            // Marks this instance as one the host process runs itself; uri, isFile and arguments
            // keep their defaults of null and false.
            this.isOwner = true;
            this.assName = assName;
            this.classFullName = classFullName;
            this.methodName = methodName;
            this.actionType = actionType;
            this.actionArguments = actionArguments;
            this.name = name;
            this.image = image;
        }
    }
}
