// Stands in for the agsXMPP library part protocol.x.data (XEP-0004 data forms), written from this project's callers.
using System;
using System.Collections.Generic;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.x.data
{
    public enum XDataFormType
    {
        form,
        submit,
        cancel,
        result
    }

    /// <summary>Written with '-' for '_' (List_Single is list-single); Unknown is no type attribute.</summary>
    public enum FieldType
    {
        Unknown,
        Boolean,
        Fixed,
        Hidden,
        Jid_Multi,
        Jid_Single,
        List_Multi,
        List_Single,
        Text_Multi,
        Text_Private,
        Text_Single
    }

    public class Data : Element
    {
        public Data()
        {
            TagName = "x";
            Namespace = XmppUri.X_DATA;
        }

        public Data(XDataFormType type) : this()
        {
            Type = type;
        }

        public XDataFormType Type
        {
            get { return GetAttributeEnum("type", XDataFormType.form); }
            set { SetAttribute("type", value.ToString()); }
        }

        public Field AddField()
        {
            return AddField(new Field());
        }

        public Field AddField(Field field)
        {
            AddChild(field);
            return field;
        }

        public Field[] GetFields()
        {
            return SelectElements<Field>().ToArray();
        }

        public Field GetField(string var)
        {
            foreach (Field f in SelectElements<Field>()) if (f.Var == var) return f;
            return null;
        }

        public string GetFieldValue(string var)
        {
            Field f = GetField(var);
            return f == null ? null : f.GetValue();
        }

        /// <summary>Custom: the value converted to T (enums by name, booleans as 1/0/true/false); defaultValue if missing or unreadable.</summary>
        public T GetFieldValue<T>(string var, T defaultValue)
        {
            string s = GetFieldValue(var);
            if (string.IsNullOrEmpty(s)) return defaultValue;
            object v = typeof(T).IsEnum ? ParseEnum(typeof(T), s)
                : typeof(T) == typeof(bool) ? (object)ParseBool(s)
                : Convert.ChangeType(s, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
            return v == null ? defaultValue : (T)v;
        }

        /// <summary>Custom: sets the field's single value, adding the field if the form lacks it.</summary>
        public void SetFieldValue(string var, object value)
        {
            Field f = GetField(var) ?? AddField(new Field(var, null, FieldType.Unknown));
            f.SetValue(Format(value));
        }
    }

    public class Field : Element
    {
        public Field()
        {
            TagName = "field";
            Namespace = XmppUri.X_DATA;
        }

        public Field(FieldType type) : this()
        {
            if (type != FieldType.Unknown) SetAttribute("type", type.ToString().Replace('_', '-').ToLowerInvariant());
        }

        public Field(string var, string label, FieldType type) : this(type)
        {
            Var = var;
            Label = label;
        }

        public string Var
        {
            get { return GetAttribute("var"); }
            set { SetAttribute("var", value); }
        }

        public string Label
        {
            get { return GetAttribute("label"); }
            set { SetAttribute("label", value); }
        }

        public void AddValue(string value)
        {
            AddChild(new Element("value", value));
        }

        public void AddValue(Jid value)
        {
            AddValue(value == null ? null : value.ToString());
        }

        /// <summary>Replaces every value with this one.</summary>
        public void SetValue(string value)
        {
            Element v;
            while ((v = SelectSingleElement("value")) != null) ChildNodes.Remove(v);
            AddValue(value);
        }

        /// <summary>The first value, or null.</summary>
        public string GetValue()
        {
            return GetTag("value");
        }

        public Option AddOption()
        {
            Option o = new Option();
            AddChild(o);
            return o;
        }

        public Option[] GetOptions()
        {
            return SelectElements<Option>().ToArray();
        }
    }

    public class Option : Element
    {
        public Option()
        {
            TagName = "option";
            Namespace = XmppUri.X_DATA;
        }

        public void SetValue(string value)
        {
            SetTag("value", value);
        }

        public string GetValue()
        {
            return GetTag("value");
        }
    }
}
