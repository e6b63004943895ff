/*
 * Loads plugin assemblies named in the application's appSettings and creates instances of the
 * types in them that implement one of six SyviZo interfaces. Each public Create method turns a
 * settings key into a file path through GetAssembly, loads that file with Assembly.LoadFrom, and
 * filters its types with IsTheChildOf against the requested interface. Overloads without a type
 * name return all non-abstract matches as a list, while overloads with a type name return the
 * first type whose full name matches, ignoring case. Each instance is built first through
 * Common.GetInstanceByCache and, if that throws, through Activator.CreateInstance, and an empty
 * PluginName is filled in before the object is returned. The class holds no fields, so its methods
 * can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.IO;
using SyviZo.Interface;
namespace SyviZo.Engine
{
    /// <summary>
    /// 加载插件
    /// </summary>
    public class PluginFactory
    {
        #region 插件加载方式：Plugin、message、class、application

        /// <summary>
        /// 加载插件
        /// </summary>
        /// <param name="assemblyName">配置文件中说明的插件的键</param>
        /// <param name="ts">实例化构造函数的参数类型  传入为空时传入null即可</param>
        /// <param name="args">实例化构造函数的参数值 传入为空时传入null即可</param>
        /// <returns></returns>
        public List<IPlugin> CreatePlugin(string assemblyName, Type[] ts, object[] args)
        {
            // Starts empty, so a key with no configured path, or an assembly with no matching
            // types, gives back an empty list rather than null.
            List<IPlugin> reList = new List<IPlugin>();
            // GetAssembly returns an empty string, not null, when the key is absent from
            // appSettings, and that case skips straight to returning the empty list.
            string assembly = GetAssembly(assemblyName);
            if (!string.IsNullOrEmpty(assembly))
            {
                // A configured path that names no existing file returns null instead of an empty
                // list, so callers have to handle both results. File.Exists resolves a relative
                // path against the current working directory.
                if (!File.Exists(assembly)) return null;
                // LoadFrom and GetTypes sit outside the try block, so a file that is not a valid
                // assembly, or a ReflectionTypeLoadException from types that fail to load,
                // propagates to the caller.
                Assembly assm = Assembly.LoadFrom(assembly);
                Type[] types = assm.GetTypes();
                foreach (Type type in types)
                {
                    // The IsAbstract test also drops interfaces, because the runtime marks them
                    // abstract; IsTheChildOf alone would accept an interface that extends IPlugin.
                    if (!type.IsAbstract && IsTheChildOf(type, typeof(IPlugin)))
                    {
                        try
                        {
                            // Receives the full type name, the type, the constructor signature ts
                            // and the values args. A null result does not trigger the fallback
                            // below; the type is simply skipped.
                            IPlugin temp = (IPlugin)Common.GetInstanceByCache(type.FullName, type, null, ts, args);
                            if (temp != null)
                            {
                                // A plugin that leaves PluginName empty takes its short class
                                // name, for example SyviZo.Plugins.DemoPlugin becomes
                                // "DemoPlugin". The other factories in this class copy PluginKey
                                // instead.
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = type.Name;
                                reList.Add(temp);
                            }
                        }
                        catch
                        {
                            // Runs only when the first attempt threw. It ignores ts and lets the
                            // runtime choose a constructor from the runtime types of args, with
                            // null args selecting the parameterless one. An exception here is not
                            // caught, so it ends the whole load and discards the instances already
                            // collected.
                            IPlugin temp = (IPlugin)System.Activator.CreateInstance(type, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = type.Name;
                                reList.Add(temp);
                            }
                        }
                    }
                }
            }
            return reList;
        }

        /// <summary>
        /// 加载插件
        /// </summary>
        /// <param name="assemblyName">配置文件中说明的插件的键</param>
        /// <param name="typeFullName">插件所属类的名称空间加类名</param>
        /// <param name="ts">实例化构造函数的参数类型  传入为空时传入null即可</param>
        /// <param name="args">实例化构造函数的参数值 传入为空时传入null即可</param>
        /// <returns></returns>
        public IPlugin CreatePlugin(string assemblyName, string typeFullName, Type[] ts, object[] args)
        {
            // Resolves the key as the list overload does; an absent key returns null without
            // touching the file system.
            string assembly = GetAssembly(assemblyName);
            if (!string.IsNullOrEmpty(assembly))
            {
                if (!File.Exists(assembly)) return null;
                Assembly assm = Assembly.LoadFrom(assembly);
                Type[] types = assm.GetTypes();
                // Types are checked in the order GetTypes reports them, and the first one that
                // yields an instance is returned, so of two types whose names differ only in
                // letter case the earlier one wins. There is no IsAbstract test here, so an
                // abstract class or interface with a matching name reaches the creation step.
                foreach (Type type in types)
                {
                    // The name match ignores case, for example "syvizo.plugins.demo" matches
                    // SyviZo.Plugins.Demo. A null typeFullName throws here once a type passes
                    // the interface test, because the comparison is evaluated second.
                    if (IsTheChildOf(type, typeof(IPlugin)) && type.FullName.ToLower() == typeFullName.ToLower())
                    {
                        try
                        {
                            // If this returns null, the loop moves on to the next type instead of
                            // trying the Activator fallback.
                            IPlugin temp = (IPlugin)Common.GetInstanceByCache(type.FullName, type, null, ts, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = type.Name;
                                return temp;
                            }
                        }
                        catch
                        {
                            // If the matched type cannot be built this way either, the exception
                            // leaves the method instead of the search moving on to later types.
                            IPlugin temp = (IPlugin)System.Activator.CreateInstance(type, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = type.Name;
                                return temp;
                            }
                        }
                    }
                }
            }
            // Reached when the key is absent, no type matches, or every match produced null.
            return null;
        }


       /// <summary>
        /// 加载插件
        /// </summary>
        /// <param name="assemblyName">配置文件中说明的插件的键</param>
        /// <param name="ts">实例化构造函数的参数类型  传入为空时传入null即可</param>
        /// <param name="args">实例化构造函数的参数值 传入为空时传入null即可</param>
        /// <returns></returns>
        public List<IMessage> CreateMessage(string assemblyName, Type[] ts, object[] args)
        {
            // Collects IMessage instances with the same empty-list and null rules as the IPlugin
            // list overload.
            List<IMessage> reList = new List<IMessage>();
            string assembly = GetAssembly(assemblyName);
            if (!string.IsNullOrEmpty(assembly))
            {
                // A missing file gives null here while an absent key gives an empty list.
                if (!File.Exists(assembly)) return null;
                Assembly assm = Assembly.LoadFrom(assembly);
                Type[] types = assm.GetTypes();
                foreach (Type type in types)
                {
                    // Interfaces and abstract classes are excluded, so only concrete message types
                    // are instantiated.
                    if (!type.IsAbstract && IsTheChildOf(type, typeof(IMessage)))
                    {
                        try
                        {
                            // A null result skips the type without using the fallback.
                            IMessage temp = (IMessage)Common.GetInstanceByCache(type.FullName, type, null, ts, args);
                            if (temp != null)
                            {
                                // Messages default an empty PluginName by copying their own
                                // PluginKey, not the type name.
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                reList.Add(temp);
                            }
                                
                        }
                        catch
                        {
                            // Fallback without ts; an exception thrown here escapes the loop and
                            // the list built so far is lost.
                            IMessage temp = (IMessage)System.Activator.CreateInstance(type, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                reList.Add(temp);
                            }
                        }
                    }
                }
            }
            return reList;
        }

        /// <summary>
        /// 加载插件
        /// </summary>
        /// <param name="assemblyName">配置文件中说明的插件的键</param>
        /// <param name="typeFullName">插件所属类的名称空间加类名</param>
        /// <param name="ts">实例化构造函数的参数类型  传入为空时传入null即可</param>
        /// <param name="args">实例化构造函数的参数值 传入为空时传入null即可</param>
        /// <returns></returns>
        public IMessage CreateMessage(string assemblyName, string typeFullName, Type[] ts, object[] args)
        {
            // An absent key makes the method return null immediately.
            string assembly = GetAssembly(assemblyName);
            if (!string.IsNullOrEmpty(assembly))
            {
                if (!File.Exists(assembly)) return null;
                Assembly assm = Assembly.LoadFrom(assembly);
                Type[] types = assm.GetTypes();
                foreach (Type type in types)
                {
                    // Same case-insensitive full-name match as CreatePlugin; typeFullName has to
                    // be non-null once any IMessage type is encountered.
                    if (IsTheChildOf(type, typeof(IMessage)) && type.FullName.ToLower() == typeFullName.ToLower())
                    {
                        try
                        {
                            // A null instance lets the search continue with later types.
                            IMessage temp = (IMessage)Common.GetInstanceByCache(type.FullName, type, null, ts, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                return temp;
                            }
                        }
                        catch
                        {
                            // An exception here is not caught and leaves the method.
                            IMessage temp = (IMessage)System.Activator.CreateInstance(type, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                return temp;
                            }
                        }
                    }
                }
            }
            // Null means no key, no matching type, or only null instances.
            return null; 
        }


       /// <summary>
        /// 加载插件
        /// </summary>
        /// <param name="assemblyName">配置文件中说明的插件的键</param>
        /// <param name="ts">实例化构造函数的参数类型  传入为空时传入null即可</param>
        /// <param name="args">实例化构造函数的参数值 传入为空时传入null即可</param>
        /// <returns></returns>
        public List<IClass> CreateClass(string assemblyName, Type[] ts, object[] args)
        {
            // Builds the IClass list with the same flow as the message list: first attempt,
            // fallback on exception, and PluginKey as the default name.
            List<IClass> reList = new List<IClass>();
            string assembly = GetAssembly(assemblyName);
            if (!string.IsNullOrEmpty(assembly))
            {
                // Null for a missing file, in contrast with the empty list for an absent key.
                if (!File.Exists(assembly)) return null;
                Assembly assm = Assembly.LoadFrom(assembly);
                Type[] types = assm.GetTypes();
                foreach (Type type in types)
                {
                    // Excludes abstract types and interfaces before any instance is created.
                    if (!type.IsAbstract && IsTheChildOf(type, typeof(IClass)))
                    {
                        try
                        {
                            // Null results are dropped silently.
                            IClass temp = (IClass)Common.GetInstanceByCache(type.FullName, type, null, ts, args);
                            if (temp != null)
                            {
                                // An empty PluginName receives the value of PluginKey.
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                reList.Add(temp);
                            }
                                
                        }
                        catch
                        {
                            // Used only after the first attempt threw; constructor selection
                            // depends on args alone.
                            IClass  temp = (IClass)System.Activator.CreateInstance(type, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                reList.Add(temp);
                            }
                        }
                    }
                }
            }
            // May be empty when the assembly holds no concrete IClass types.
            return reList;
        }

        /// <summary>
        /// 加载插件
        /// </summary>
        /// <param name="assemblyName">配置文件中说明的插件的键</param>
        /// <param name="typeFullName">插件所属类的名称空间加类名</param>
        /// <param name="ts">实例化构造函数的参数类型  传入为空时传入null即可</param>
        /// <param name="args">实例化构造函数的参数值 传入为空时传入null即可</param>
        /// <returns></returns>
        public IClass CreateClass(string assemblyName, string typeFullName, Type[] ts, object[] args)
        {
            // Returns null at once when the key has no configured path.
            string assembly = GetAssembly(assemblyName);
            if (!string.IsNullOrEmpty(assembly))
            {
                if (!File.Exists(assembly)) return null;
                Assembly assm = Assembly.LoadFrom(assembly);
                 Type[] types = assm.GetTypes();
                foreach (Type type in types)
                {
                    // Matching ignores case and does not check IsAbstract, so the first IClass
                    // type whose name matches is the one tried.
                    if (IsTheChildOf(type, typeof(IClass)) && type.FullName.ToLower() == typeFullName.ToLower())
                    {
                        try
                        {
                            // A null instance moves the loop on to later types.
                            IClass temp = (IClass)Common.GetInstanceByCache(type.FullName, type, null, ts, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                return temp;
                            }
                        }
                        catch
                        {
                            // An exception from the fallback propagates to the caller.
                            IClass temp = (IClass)System.Activator.CreateInstance(type, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                return temp;
                            }
                        }
                    }
                }
            }
            // No match, no key, or only null instances all end here.
            return null;
        }



        /// <summary>
        /// 加载插件
        /// </summary>
        /// <param name="assemblyName">配置文件中说明的插件的键</param>
        /// <param name="ts">实例化构造函数的参数类型  传入为空时传入null即可</param>
        /// <param name="args">实例化构造函数的参数值 传入为空时传入null即可</param>
        /// <returns></returns>
        public List<IApplication> CreateApplication(string assemblyName, Type[] ts, object[] args)
        {
            // Gathers concrete IApplication types; each is named from PluginKey when PluginName is
            // empty.
            List<IApplication> reList = new List<IApplication>();
            string assembly = GetAssembly(assemblyName);
            if (!string.IsNullOrEmpty(assembly))
            {
                // A path that names no file gives null, while an absent key gives an empty list.
                if (!File.Exists(assembly)) return null;
                Assembly assm = Assembly.LoadFrom(assembly);
                Type[] types = assm.GetTypes();
                foreach (Type type in types)
                {
                    if (!type.IsAbstract && IsTheChildOf(type, typeof(IApplication)))
                    {
                        try
                        {
                            // A null result is skipped without trying the fallback.
                            IApplication temp = (IApplication)Common.GetInstanceByCache(type.FullName, type, null, ts, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                reList.Add(temp);
                            }
                                
                        }
                        catch
                        {
                            // Constructor chosen from args only; an exception here ends the load.
                            IApplication temp = (IApplication)System.Activator.CreateInstance(type, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                reList.Add(temp);
                            }
                        }
                    }
                }
            }
            return reList;
        }

        /// <summary>
        /// 加载插件
        /// </summary>
        /// <param name="assemblyName">配置文件中说明的插件的键</param>
        /// <param name="typeFullName">插件所属类的名称空间加类名</param>
        /// <param name="ts">实例化构造函数的参数类型  传入为空时传入null即可</param>
        /// <param name="args">实例化构造函数的参数值 传入为空时传入null即可</param>
        /// <returns></returns>
        public IApplication CreateApplication(string assemblyName, string typeFullName, Type[] ts, object[] args)
        {
            // An absent key ends the method with null before any file access.
            string assembly = GetAssembly(assemblyName);
            if (!string.IsNullOrEmpty(assembly))
            {
                if (!File.Exists(assembly)) return null;
               Assembly assm = Assembly.LoadFrom(assembly);
                Type[] types = assm.GetTypes();
                foreach (Type type in types)
                {
                    // The first IApplication type whose full name matches in any letter case is
                    // the only one instantiated successfully.
                    if (IsTheChildOf(type, typeof(IApplication)) && type.FullName.ToLower() == typeFullName.ToLower())
                    {
                        try
                        {
                            // A null instance lets the search continue.
                            IApplication temp = (IApplication)Common.GetInstanceByCache(type.FullName, type, null, ts, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                return temp;
                            }
                        }
                        catch
                        {
                            // Not guarded: failure here propagates instead of moving to the next
                            // type.
                            IApplication temp = (IApplication)System.Activator.CreateInstance(type, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                return temp;
                            }
                        }
                    }
                }

            }
            // Null covers no key, no match, or only null instances.
            return null;
        }


        /// <summary>
        /// 加载插件
        /// </summary>
        /// <param name="assemblyName">配置文件中说明的插件的键</param>
        /// <param name="ts">实例化构造函数的参数类型  传入为空时传入null即可</param>
        /// <param name="args">实例化构造函数的参数值 传入为空时传入null即可</param>
        /// <returns></returns>
        public List<IAuthentication> CreateAuthentication(string assemblyName, Type[] ts, object[] args)
        {
            // Same loading flow as the other list overloads, filtered to IAuthentication.
            List<IAuthentication> reList = new List<IAuthentication>();
            string assembly = GetAssembly(assemblyName);
            if (!string.IsNullOrEmpty(assembly))
            {
                // Callers see null for a missing file and an empty list for an absent key.
                if (!File.Exists(assembly)) return null;
              Assembly assm = Assembly.LoadFrom(assembly);
                Type[] types = assm.GetTypes();
                foreach (Type type in types)
                {
                    if (!type.IsAbstract && IsTheChildOf(type, typeof(IAuthentication)))
                    {
                        try
                        {
                            // A null instance is skipped silently.
                            IAuthentication temp = (IAuthentication)Common.GetInstanceByCache(type.FullName, type, null, ts, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                reList.Add(temp);
                            }
                                
                        }
                        catch
                        {
                            // An exception here escapes, discarding the authentication instances
                            // already collected.
                            IAuthentication temp = (IAuthentication)System.Activator.CreateInstance(type, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                reList.Add(temp);
                            }
                        }
                    }
                }
            }
            return reList;
        }

        /// <summary>
        /// 加载插件
        /// </summary>
        /// <param name="assemblyName">配置文件中说明的插件的键</param>
        /// <param name="typeFullName">插件所属类的名称空间加类名</param>
        /// <param name="ts">实例化构造函数的参数类型  传入为空时传入null即可</param>
        /// <param name="args">实例化构造函数的参数值 传入为空时传入null即可</param>
        /// <returns></returns>
        public IAuthentication CreateAuthentication(string assemblyName, string typeFullName, Type[] ts, object[] args)
        {
            // An absent key gives null immediately.
            string assembly = GetAssembly(assemblyName);
            if (!string.IsNullOrEmpty(assembly))
            {
                if (!File.Exists(assembly)) return null;
                Assembly assm = Assembly.LoadFrom(assembly);
                Type[] types = assm.GetTypes();
                foreach (Type type in types)
                {
                    // Abstract types are not filtered here, so a matching abstract type reaches
                    // the creation step.
                    if (IsTheChildOf(type, typeof(IAuthentication)) && type.FullName.ToLower() == typeFullName.ToLower())
                    {
                        try
                        {
                            IAuthentication temp = (IAuthentication)Common.GetInstanceByCache(type.FullName, type, null, ts, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                return temp;
                            }
                        }
                        catch
                        {
                            // An exception from this call is not caught.
                            IAuthentication temp = (IAuthentication)System.Activator.CreateInstance(type, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                return temp;
                            }
                        }
                    }
                }

            }
            // Null when nothing matching could be created.
            return null;
        }


        /// <summary>
        /// 加载插件
        /// </summary>
        /// <param name="assemblyName">配置文件中说明的插件的键</param>
        /// <param name="ts">实例化构造函数的参数类型  传入为空时传入null即可</param>
        /// <param name="args">实例化构造函数的参数值 传入为空时传入null即可</param>
        /// <returns></returns>
        public List<IUserinterface> CreateUserinterface(string assemblyName, Type[] ts, object[] args)
        {
            // Collects concrete IUserinterface types, naming each from PluginKey when PluginName
            // is empty.
            List<IUserinterface> reList = new List<IUserinterface>();
            string assembly = GetAssembly(assemblyName);
            if (!string.IsNullOrEmpty(assembly))
            {
                // Null for a missing file, empty list for an absent key.
                if (!File.Exists(assembly)) return null;
               Assembly assm = Assembly.LoadFrom(assembly);
                Type[] types = assm.GetTypes();
                foreach (Type type in types)
                {
                    if (!type.IsAbstract && IsTheChildOf(type, typeof(IUserinterface)))
                    {
                        try
                        {
                            // A null result skips the type.
                            IUserinterface temp = (IUserinterface)Common.GetInstanceByCache(type.FullName, type, null, ts, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                reList.Add(temp);
                            }
                        }
                        catch
                        {
                            // Fallback that ignores ts; its exceptions propagate.
                            IUserinterface temp = (IUserinterface)System.Activator.CreateInstance(type, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                reList.Add(temp);
                            }
                        }
                    }
                }
            }
            return reList;
        }

        /// <summary>
        /// 加载插件
        /// </summary>
        /// <param name="assemblyName">配置文件中说明的插件的键</param>
        /// <param name="typeFullName">插件所属类的名称空间加类名</param>
        /// <param name="ts">实例化构造函数的参数类型  传入为空时传入null即可</param>
        /// <param name="args">实例化构造函数的参数值 传入为空时传入null即可</param>
        /// <returns></returns>
        public IUserinterface CreateUserinterface(string assemblyName, string typeFullName, Type[] ts, object[] args)
        {
            // An absent key gives null with no file access.
            string assembly = GetAssembly(assemblyName);
            if (!string.IsNullOrEmpty(assembly))
            {
                if (!File.Exists(assembly)) return null;
                Assembly assm = Assembly.LoadFrom(assembly);
                Type[] types = assm.GetTypes();
                foreach (Type type in types)
                {
                    // Case-insensitive full-name match; a null typeFullName throws once an
                    // IUserinterface type is seen.
                    if (IsTheChildOf(type, typeof(IUserinterface)) && type.FullName.ToLower() == typeFullName.ToLower())
                    {
                        try
                        {
                            // A null instance moves the search on to later types.
                            IUserinterface temp = (IUserinterface)Common.GetInstanceByCache(type.FullName, type, null, ts, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                return temp;
                            }
                        }
                        catch
                        {
                            // An exception here leaves the method.
                            IUserinterface temp = (IUserinterface)System.Activator.CreateInstance(type, args);
                            if (temp != null)
                            {
                                if (string.IsNullOrEmpty(temp.PluginName))
                                    temp.PluginName = temp.PluginKey;
                                return temp;
                            }
                        }
                    }
                }

            }
            // Null when the key is absent or nothing matching could be created.
            return null;
        }

        #endregion

        #region 获取插件的dll的全名称（带路径）
        /// <summary>
        /// 获取插件的dll的全名称（带路径）
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected virtual string GetAssembly(string name)
        {
            // Whatever UseCustomerConfig holds, each branch below returns the appSettings value
            // stored under name, or an empty string when that key is absent; the Create methods
            // treat this value as a file path. Because the method is virtual, a subclass can
            // supply paths from another source.
            string key = System.Configuration.ConfigurationManager.AppSettings["UseCustomerConfig"];
            if (!string.IsNullOrEmpty(key))
            {
                // ConfigurationManager and System.Configuration.ConfigurationManager name the same
                // class here, because of the using directive at the top.
                if (key == "1")
                    return ConfigurationManager.AppSettings[name] ?? "";
                else
                    return System.Configuration.ConfigurationManager.AppSettings[name] ?? "";
            }
            else
                return System.Configuration.ConfigurationManager.AppSettings[name] ?? "";
        }
        #endregion

        #region 判断类型是否是某个类型的基类（即父类）
        /// <summary>
        /// 判断类型是否是某个类型的基类（即父类）
        /// </summary>
        /// <param name="current">被判断的类型</param>
        /// <param name="parent">判断依据</param>
        public static bool IsTheChildOf(Type current, Type parent)
        {
            // A null parent answers false without inspecting current; a null current is not
            // guarded and throws on the next line.
            if (parent == null) return false;
            // GetInterface searches only the interfaces current implements, matching full names
            // with case ignored, so a base class passed as parent is never found and the result is
            // false. If more than one implemented interface matches the name, it throws
            // AmbiguousMatchException.
            Type bType = current.GetInterface(parent.FullName, true);

            // A name match is not enough; the found type must equal parent itself. For example, a
            // class implementing SyviZo.Interface.IPlugin gets typeof(IPlugin) back, so the result
            // is true. A same-named but different interface, such as one loaded from another copy
            // of the interface assembly, starts a new search over that interface's own inherited
            // interfaces.
            if (bType != null && bType.Equals(parent))
                return true;
            else if (bType != null)
                return IsTheChildOf(bType, parent);
            else
                return false;
        }
        #endregion
    }
}
