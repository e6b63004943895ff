// Stands in for the agsXMPP library parts protocol.extensions.si, .filetransfer (File, Range) and .featureneg (XEP-0095/0096/0020), written from this project's callers.
using System;
using agsXMPP.protocol.client;
using agsXMPP.protocol.extensions.featureneg;
using agsXMPP.protocol.extensions.filetransfer;
using agsXMPP.protocol.x.data;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.extensions.si
{
    public class SI : Element
    {
        public SI()
        {
            TagName = "si";
            Namespace = XmppUri.SI;
        }

        public string Id
        {
            get { return GetAttribute("id"); }
            set { SetAttribute("id", value); }
        }

        public string Profile
        {
            get { return GetAttribute("profile"); }
            set { SetAttribute("profile", value); }
        }

        public File File
        {
            get { return SelectSingleElement<File>(); }
            set { ReplaceChild(value); }
        }

        public FeatureNeg FeatureNeg
        {
            get { return SelectSingleElement<FeatureNeg>(); }
            set { ReplaceChild(value); }
        }
    }

    public class SIIq : IQ
    {
        public SIIq()
        {
            AddChild(new SI());
            GenerateId();
        }

        public SI SI { get { return SelectSingleElement<SI>(); } }
    }
}

namespace agsXMPP.protocol.extensions.filetransfer
{
    public class File : Element
    {
        public File()
        {
            TagName = "file";
            Namespace = XmppUri.SI_FILE;
        }

        public File(string name, long size) : this()
        {
            Name = name;
            Size = size;
        }

        public string Name
        {
            get { return GetAttribute("name"); }
            set { SetAttribute("name", value); }
        }

        public long Size
        {
            get { return GetAttributeLong("size"); }
            set { SetAttribute("size", value); }
        }

        public DateTime Date
        {
            get { return GetAttributeDateTime("date") ?? DateTime.MinValue; }
            set { SetAttribute("date", value); }
        }

        public Range Range
        {
            get { return SelectSingleElement<Range>(); }
            set { ReplaceChild(value); }
        }
    }

    /// <summary>
    /// This stub's Range has no Offset or Length, unlike agsXMPP's Range, which exposes both.
    /// </summary>
    public class Range : Element
    {
        public Range()
        {
            TagName = "range";
            Namespace = XmppUri.SI_FILE;
        }
    }
}

namespace agsXMPP.protocol.extensions.featureneg
{
    public class FeatureNeg : Element
    {
        public FeatureNeg()
        {
            TagName = "feature";
            Namespace = XmppUri.FEATURE_NEG;
        }

        public Data Data
        {
            get { return SelectSingleElement<Data>(); }
            set { ReplaceChild(value); }
        }
    }
}

namespace agsXMPP.protocol.extensions.ibb
{
    public class Open : Element
    {
        public Open(string sid, long blockSize)
        {
            TagName = "open";
            Namespace = XmppUri.IBB;
            SetAttribute("sid", sid);
            SetAttribute("block-size", blockSize);
        }
    }
}

namespace agsXMPP.protocol.extensions.shim
{
    public class Headers : Element
    {
        public Headers()
        {
            TagName = "headers";
            Namespace = XmppUri.SHIM;
        }

        public void AddHeader(string name, string value)
        {
            Header h = new Header();
            h.SetAttribute("name", name);
            h.Value = value;
            AddChild(h);
        }

        /// <summary>The first header of that name, or null.</summary>
        public Header GetHeader(string name)
        {
            foreach (Header h in SelectElements<Header>()) if (h.GetAttribute("name") == name) return h;
            return null;
        }
    }

    public class Header : Element
    {
        public Header()
        {
            TagName = "header";
            Namespace = XmppUri.SHIM;
        }
    }
}
