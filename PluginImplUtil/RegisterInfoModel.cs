/*
 * Serializable registration records that describe what plugins add to the user interface and how
 * they run. UiEventRegInfo names an event hookup as plain strings. EventHelper pairs an event name
 * with a live delegate. The register-info classes carry a plugin key and path plus data for
 * authentication, a list control or a packaged application. Each class only stores what its
 * constructor is given.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SyviZo.Interface;

namespace PluginImplUtil
{
    /// <summary>
    /// UI事件注册信息
    /// </summary>
    [Serializable]
    public class UiEventRegInfo
    {
        private string eventMethod;

        /// <summary>
        /// Event reads and writes the eventMethod field, so the method name set in the
        /// constructor's eventMethod argument is what this returns.
        /// </summary>
        public string Event
        {
            get { return eventMethod; }
            set { eventMethod = value; }
        }
        private string eventName;

        public string EventName
        {
            get { return eventName; }
            set { eventName = value; }
        }
        private string eventClass;

        public string EventClass
        {
            get { return eventClass; }
            set { eventClass = value; }
        }
        private string eventDelegate;

        public string EventDelegate
        {
            get { return eventDelegate; }
            set { eventDelegate = value; }
        }
        private string eventArguments;

        public string EventArguments
        {
            get { return eventArguments; }
            set { eventArguments = value; }
        }
        /// <summary>
        /// The parameterless constructor leaves every field null.
        /// </summary>
        public UiEventRegInfo() { }
        /// <summary>
        /// The constructor's argument order (delegate, class, name, method, arguments) differs from
        /// the field declaration order, so positional callers must follow this signature.
        /// </summary>
        public UiEventRegInfo(string eventDelegate, string eventClass, string eventName, string eventMethod, string eventArguments)
        {
            this.eventDelegate = eventDelegate;
            this.eventClass = eventClass;
            this.eventName = eventName;
            this.eventMethod = eventMethod;
            this.eventArguments = eventArguments;
        }
        public override string ToString()
        {
            // Gives delegate, class and method, e.g. "EventHandler", "MainForm" and "OnClick"
            // produce "EventHandler:MainForm.OnClick"; a null part becomes an empty string in the
            // result.
            return EventDelegate + ":" + EventClass + "." + Event;
        }
    }
    /// <summary>
    /// 事件助手类
    /// </summary>
    public class EventHelper
    {
        private string eventName;

        public string EventName
        {
            get { return eventName; }
            set { eventName = value; }
        }
        /// <summary>
        /// This holds a live Delegate, and EventHelper, unlike the registration classes here, has
        /// no Serializable attribute.
        /// </summary>
        private Delegate handler;

        public Delegate Handler
        {
            get { return handler; }
            set { handler = value; }
        }
        /// <summary>
        /// Both values are stored as given; there are no null checks.
        /// </summary>
        public EventHelper(string eveName, Delegate handler)
        {
            this.eventName = eveName;
            this.handler = handler;
        }
    }
    /// <summary>
    /// 认证注册信息
    /// </summary>
    [Serializable]
    public class AuthRegisterInfo : IRegisterInfo
    {
        private string pluginKey;

        public string PluginKey
        {
            get { return pluginKey; }
            set { pluginKey = value; }
        }
        private string pluginPath;

        public string PluginPath
        {
            get { return pluginPath; }
            set { pluginPath = value; }
        }
        /// <summary>
        /// Carries whether the plugin requires authentication, together with the credential strings
        /// stored alongside it.
        /// </summary>
        private bool needAuth;

        public bool NeedAuth
        {
            get { return needAuth; }
            set { needAuth = value; }
        }
        private string username;

        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        private string password;

        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        /// <summary>
        /// Every field, including the credentials, is set only from these arguments; there is no
        /// parameterless constructor.
        /// </summary>
        public AuthRegisterInfo(string pluginKey, string pluginPath, bool needAuth, string username, string password)
        {
            this.pluginKey = pluginKey;
            this.pluginPath = pluginPath;
            this.needAuth = needAuth;
            this.username = username;
            this.password = password;
        }
    }
    /// <summary>
    /// UI列表注册信息
    /// </summary>
    [Serializable]
    public class UiListRegisterInfo : IRegisterInfo
    {
        private string pluginKey;

        public string PluginKey
        {
            get { return pluginKey; }
            set { pluginKey = value; }
        }
        private string pluginPath;

        public string PluginPath
        {
            get { return pluginPath; }
            set { pluginPath = value; }
        }

        /// <summary>
        /// Holds the control type as a string, e.g. "ComboBox" or "Panel", next to the control
        /// identifier in ListControl.
        /// </summary>
        private string listControlType;
        /// <summary>
        /// 列表图名称
        /// <para>例子：ComboBox,Panel</para>
        /// </summary>
        public string ListControlType
        {
            get { return listControlType; }
            set { listControlType = value; }
        }
        private string listControl;

        public string ListControl
        {
            get { return listControl; }
            set { listControl = value; }
        }
       
        /// <summary>
        /// UI数据
        /// </summary>
        private List<string> datas;

        /// <summary>
        /// The list is kept by reference, so later changes to the caller's list show up here.
        /// </summary>
        public List<string> Datas
        {
            get { return datas; }
            set { datas = value; }
        }
        /// <summary>
        /// UiEventRegInfo is itself Serializable, so this nested event description is serialized
        /// with the list registration.
        /// </summary>
        private UiEventRegInfo eventInfo;
        /// <summary>
        /// 事件信息
        /// </summary>
        public UiEventRegInfo EventInfo
        {
            get { return eventInfo; }
            set { eventInfo = value; }
        }
        /// <summary>
        /// All six values are required by the signature, though any of them may be passed as null.
        /// </summary>
        public UiListRegisterInfo(string pluginKey, string pluginPath, string listControlType, string listControl, List<string> datas, UiEventRegInfo eventInfo)
        {
            this.pluginKey = pluginKey;
            this.pluginPath = pluginPath;
            this.listControlType = listControlType;
            this.listControl = listControl;
            this.datas = datas;
            this.eventInfo = eventInfo;
        }
    }
    /// <summary>
    /// 打包应用程序注册类
    /// </summary>
    [Serializable]
    public class PackAppRegisterInfo : IRegisterInfo
    {
        private string pluginKey;

        public string PluginKey
        {
            get { return pluginKey; }
            set { pluginKey = value; }
        }
        private string pluginPath;

        public string PluginPath
        {
            get { return pluginPath; }
            set { pluginPath = value; }
        }
        /// <summary>
        /// Rar, Dir, ExeFile, Arguments and Name are stored exactly as passed, with no path checks
        /// or combining.
        /// </summary>
        private string rar;

        public string Rar
        {
            get { return rar; }
            set { rar = value; }
        }
        private string dir;

        public string Dir
        {
            get { return dir; }
            set { dir = value; }
        }
        private string exeFile;

        public string ExeFile
        {
            get { return exeFile; }
            set { exeFile = value; }
        }
        private string arguments;

        public string Arguments
        {
            get { return arguments; }
            set { arguments = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private Image image;

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }
        /// <summary>
        /// The image is optional and defaults to null, so callers without an icon can leave it out.
        /// </summary>
        public PackAppRegisterInfo(string pluginKey, string pluginPath, string rar, string dir, string exeFile, string arguments, string name, Image image = null)
        {
            this.pluginKey = pluginKey;
            this.pluginPath = pluginPath;
            this.rar = rar;
            this.dir = dir;
            this.exeFile = exeFile;
            this.arguments = arguments;
            this.name = name;
            this.image = image;
        }
    }
}
