using System;
using SyviZo.Interface;

namespace PluginImplUtil
{
    /// <summary>
    /// 应用的执行信息：Uri 为程序或网址，IsFile 时须是存在的文件
    /// </summary>
    [Serializable]
    public class ActionInfo : IActionInfo
    {
        public ActionInfo(string uri, bool isFile, string arguments)
        {
            Uri = uri;
            IsFile = isFile;
            Arguments = arguments;
        }

        public string Uri { get; set; }
        public bool IsFile { get; set; }
        public string Arguments { get; set; }
        public bool IsOwner { get { return false; } }
        public string AssemblyName { get; set; }
        public string ClassFullName { get; set; }
        public string MethodName { get; set; }
        public string ActionType { get; set; }
        public object[] ActionArguments { get; set; }
    }
}
