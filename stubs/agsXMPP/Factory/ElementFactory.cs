// Stands in for the agsXMPP library part Factory.ElementFactory (tag + namespace -> element class), written from this project's callers.
using System;
using System.Collections.Generic;
using agsXMPP.Xml.Dom;

namespace agsXMPP.Factory
{
    public class ElementFactory
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        static ElementFactory()
        {
            XmppUri.RegisterLibraryTypes();
        }

        public static void AddElementType(string tag, string ns, Type type)
        {
            lock (types) types[ns + " " + tag] = type;
        }

        /// <summary>A new, empty element of the class registered for the pair, else a plain Element.</summary>
        public static Element GetElement(string tag, string ns)
        {
            Type type;
            lock (types) types.TryGetValue(ns + " " + tag, out type);
            Element e = type == null ? new Element() : (Element)Activator.CreateInstance(type);
            e.Reset();
            e.TagName = tag;
            e.Namespace = ns;
            return e;
        }
    }
}
