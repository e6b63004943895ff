/*
 * Models one configuration entry as a key/value pair with nested child entries, which
 * XmlSerializer maps to key and value attributes and repeated add elements. Equality is split:
 * Equals and GetHashCode match keys case-insensitively, while == also requires an identical value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyviZo.Engine
{
    public class AppSetting
    {
        private string _key;
        private string _value;

        public AppSetting()
        {
            // Both constructors create the list because Children has no setter, and the serializer
            // adds deserialized add elements into it.
            children = new List<AppSetting>();
        }

        public AppSetting(string _key, string _value)
        {
            Key = _key;
            Value = _value;
            children = new List<AppSetting>();
        }

        [System.Xml.Serialization.XmlAttribute("key")]
        public String Key { get { return _key; } set { _key = value; } }
        [System.Xml.Serialization.XmlAttribute("value")]
        public String Value { get { return _value; } set { _value = value; } }

        private List<AppSetting> children;
        [System.Xml.Serialization.XmlElement("add")]
        public List<AppSetting> Children { get { return children; } }


        public static bool operator==(AppSetting a, AppSetting b)
        {
            if (Object.ReferenceEquals(a, null) && Object.ReferenceEquals(b, null)) return true;
            if (Object.ReferenceEquals(a, null) || Object.ReferenceEquals(b, null)) return false;
            // Example: Port:80 and port:80 are ==, but port:81 is only Equals-equal to Port:80.
            return a.Equals(b) && a.Value == b.Value;
        }

        public static bool operator!=(AppSetting a, AppSetting b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            AppSetting ap = obj as AppSetting;
            // This uses the overloaded ==, whose null check returns before Equals is reached, so
            // the call does not recurse.
            if (ap == null) return false;
            return Key.ToLower() == ap.Key.ToLower();
        }

        public override int GetHashCode()
        {
            return _key == null ? 0 : _key.ToLower().GetHashCode();
        }

        public override string ToString()
        {
            return ("" + _key + ":" + _value).ToString();
        }
    }
}
