// Stands in for Spring.NET's Spring.Context application context: the objects named in the
// application's config file as <object id="name" type="Type, Assembly"/>, one instance each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Spring.Context
{
    public interface IApplicationContext
    {
        object GetObject(string name);
        IDictionary GetObjectsOfType(Type type);
    }
}

namespace Spring.Context.Support
{
    public static class ContextRegistry
    {
        private static IApplicationContext context;

        public static IApplicationContext GetContext()
        {
            lock (typeof(ContextRegistry))
            {
                if (context == null) context = new ConfigContext(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                return context;
            }
        }

        private class ConfigContext : IApplicationContext
        {
            private readonly Dictionary<string, object> objects = new Dictionary<string, object>();

            public ConfigContext(string file)
            {
                XmlDocument doc = new XmlDocument();
                // A missing config file gives an empty context here, where Spring.NET's GetContext
                // throws when no context is configured.
                if (System.IO.File.Exists(file)) doc.Load(file);
                foreach (XmlElement e in doc.GetElementsByTagName("object"))
                    objects[e.GetAttribute("id")] = Activator.CreateInstance(Type.GetType(e.GetAttribute("type"), true));
            }

            public object GetObject(string name)
            {
                object o;
                // Spring.NET throws NoSuchObjectDefinitionException here rather than
                // ArgumentException.
                if (!objects.TryGetValue(name, out o)) throw new ArgumentException("No object named '" + name + "'");
                return o;
            }

            public IDictionary GetObjectsOfType(Type type)
            {
                Hashtable found = new Hashtable();
                foreach (KeyValuePair<string, object> kv in objects)
                    if (type.IsInstanceOfType(kv.Value)) found[kv.Key] = kv.Value;
                return found;
            }
        }
    }
}
