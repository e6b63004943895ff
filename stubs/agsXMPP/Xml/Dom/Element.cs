// Stands in for the agsXMPP library part Xml.Dom.Element (the XML element with typed attribute access), written from this project's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Text;

namespace agsXMPP.Xml.Dom
{
    /// <summary>
    /// Keeps attributes in a dictionary and children in a NodeList, whose text nodes together form
    /// Value. Typed getters parse with the invariant culture and fall back to 0, null or the given
    /// default when an attribute is missing or cannot be parsed. Typed setters format through one
    /// helper, and a null value removes the attribute. Write emits an xmlns only where the
    /// namespace differs from the parent's, escapes text and attribute values, and writes a
    /// childless element as an empty tag.
    /// </summary>
    public class Element : Node
    {
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
        private NodeList childNodes;

        public Element() { }

        public Element(string tagName) { TagName = tagName; }

        public Element(string tagName, string text) : this(tagName)
        {
            if (text != null) Value = text;
        }

        public Element(string tagName, string text, string ns) : this(tagName, text)
        {
            Namespace = ns;
        }

        public string TagName { get; set; }

        /// <summary>Empty or null means the element takes its parent's namespace.</summary>
        public string Namespace { get; set; }

        public NodeList ChildNodes
        {
            get { return childNodes ?? (childNodes = new NodeList(this)); }
        }

        public Element FirstChild
        {
            get { foreach (Node n in ChildNodes) if (n is Element) return (Element)n; return null; }
        }

        /// <summary>The element's own text.</summary>
        public string Value
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (Node n in ChildNodes) if (n is Text) sb.Append(((Text)n).Value);
                return sb.ToString();
            }
            set
            {
                for (int i = ChildNodes.Count - 1; i >= 0; i--) if (ChildNodes[i] is Text) ChildNodes.RemoveAt(i);
                if (value != null) ChildNodes.Add(new Text(value));
            }
        }

        #region attributes
        public bool HasAttribute(string name) { return attributes.ContainsKey(name); }

        public void RemoveAttribute(string name) { attributes.Remove(name); }

        public string GetAttribute(string name)
        {
            string v;
            return attributes.TryGetValue(name, out v) ? v : null;
        }

        public int GetAttributeInt(string name)
        {
            int v;
            return int.TryParse(GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        public long GetAttributeLong(string name)
        {
            long v;
            return long.TryParse(GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        public bool? GetAttributeBool(string name)
        {
            return ParseBool(GetAttribute(name));
        }

        public DateTime? GetAttributeDateTime(string name)
        {
            DateTime v;
            string s = GetAttribute(name);
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out v) ? v : (DateTime?)null;
        }

        public Jid GetAttributeJid(string name)
        {
            string s = GetAttribute(name);
            return string.IsNullOrEmpty(s) ? null : new Jid(s);
        }

        public T GetAttributeEnum<T>(string name, T defaultValue) where T : struct
        {
            object v = ParseEnum(typeof(T), GetAttribute(name));
            return v == null ? defaultValue : (T)v;
        }

        /// <summary>A missing or unknown value gives the enum's zero value.</summary>
        public object GetAttributeEnum(string name, Type enumType)
        {
            return ParseEnum(enumType, GetAttribute(name)) ?? Enum.ToObject(enumType, 0);
        }

        public void SetAttribute(string name, string value)
        {
            if (value == null) attributes.Remove(name);
            else attributes[name] = value;
        }

        public void SetAttribute(string name, int value) { SetAttribute(name, Format(value)); }

        public void SetAttribute(string name, long value) { SetAttribute(name, Format(value)); }

        public void SetAttribute(string name, bool value) { SetAttribute(name, Format(value)); }

        public void SetAttribute(string name, Jid value) { SetAttribute(name, Format(value)); }

        public void SetAttribute(string name, DateTime? value) { SetAttribute(name, Format(value)); }

        public void SetAttribute<T>(string name, T value) { SetAttribute(name, Format(value)); }

        internal static string Format(object value)
        {
            if (value == null) return null;
            if (value is bool) return (bool)value ? "true" : "false";
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            IFormattable f = value as IFormattable;
            return f != null && !(value is Enum) ? f.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }

        internal static bool? ParseBool(string s)
        {
            if (s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase)) return true;
            if (s == "0" || string.Equals(s, "false", StringComparison.OrdinalIgnoreCase)) return false;
            return null;
        }

        /// <summary>Exact name first (some enums hold names differing only in case), then any case.</summary>
        internal static object ParseEnum(Type enumType, string s)
        {
            if (string.IsNullOrEmpty(s)) return null;
            try { return Enum.Parse(enumType, s, false); }
            catch (ArgumentException) { }
            try { return Enum.Parse(enumType, s, true); }
            catch (ArgumentException) { return null; }
        }
        #endregion

        #region children
        public void AddChild(Node child) { ChildNodes.Add(child); }

        public void RemoveAllChildNodes() { ChildNodes.Clear(); }

        /// <summary>Drops every attribute and child, so a parsed element holds only what arrived.</summary>
        internal void Reset()
        {
            attributes.Clear();
            ChildNodes.Clear();
        }

        public List<T> SelectElements<T>() where T : Element
        {
            List<T> list = new List<T>();
            foreach (Node n in ChildNodes) if (n is T) list.Add((T)n);
            return list;
        }

        public T SelectSingleElement<T>() where T : Element
        {
            foreach (Node n in ChildNodes) if (n is T) return (T)n;
            return null;
        }

        public Element SelectSingleElement(Type type)
        {
            foreach (Node n in ChildNodes) if (type.IsInstanceOfType(n)) return (Element)n;
            return null;
        }

        public Element SelectSingleElement(string tagName)
        {
            foreach (Node n in ChildNodes)
                if (n is Element && ((Element)n).TagName == tagName) return (Element)n;
            return null;
        }

        public bool HasTag(Type type) { return SelectSingleElement(type) != null; }

        public bool HasTag<T>() where T : Element { return SelectSingleElement<T>() != null; }

        public bool RemoveTag<T>() where T : Element
        {
            T e = SelectSingleElement<T>();
            return e != null && ChildNodes.Remove(e);
        }

        internal string GetTag(string tagName)
        {
            Element e = SelectSingleElement(tagName);
            return e == null ? null : e.Value;
        }

        /// <summary>Replaces the child of that name; null removes it.</summary>
        internal void SetTag(string tagName, string text)
        {
            Element e = SelectSingleElement(tagName);
            if (e != null) ChildNodes.Remove(e);
            if (text != null) AddChild(new Element(tagName, text));
        }

        /// <summary>Replaces the first child of type T with the given one (null only removes).</summary>
        internal void ReplaceChild<T>(T child) where T : Element
        {
            RemoveTag<T>();
            if (child != null) AddChild(child);
        }
        #endregion

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb, null);
            return sb.ToString();
        }

        internal override void Write(StringBuilder sb, string parentNs)
        {
            sb.Append('<').Append(TagName);
            string ns = string.IsNullOrEmpty(Namespace) ? parentNs : Namespace;
            if (ns != parentNs) sb.Append(" xmlns=\"").Append(SecurityElement.Escape(ns)).Append('"');
            foreach (KeyValuePair<string, string> a in attributes)
                sb.Append(' ').Append(a.Key).Append("=\"").Append(SecurityElement.Escape(a.Value)).Append('"');
            if (ChildNodes.Count == 0)
            {
                sb.Append("/>");
                return;
            }
            sb.Append('>');
            foreach (Node n in ChildNodes) n.Write(sb, ns);
            sb.Append("</").Append(TagName).Append('>');
        }
    }
}
