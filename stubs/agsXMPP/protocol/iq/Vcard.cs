// Stands in for the agsXMPP library part protocol.iq.vcard (vcard-temp), written from this project's callers.
using System;
using System.Drawing;
using System.IO;
using agsXMPP.protocol.client;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.iq.vcard
{
    /// <summary>&lt;vCard xmlns="vcard-temp"&gt;; Signature is this product's own SIGNATURE field.</summary>
    public class Vcard : Element
    {
        public Vcard()
        {
            TagName = "vCard";
            Namespace = XmppUri.VCARD;
        }

        public string Signature
        {
            get { return GetTag("SIGNATURE"); }
            set { SetTag("SIGNATURE", value); }
        }

        public string JabberId
        {
            get { return GetTag("JABBERID"); }
            set { SetTag("JABBERID", value); }
        }

        public string Title
        {
            get { return GetTag("TITLE"); }
            set { SetTag("TITLE", value); }
        }

        public Photo Photo
        {
            get { return SelectSingleElement<Photo>(); }
            set { ReplaceChild(value); }
        }
    }

    /// <summary>&lt;PHOTO&gt; with the picture base64-encoded in BINVAL.</summary>
    public class Photo : Element
    {
        public Photo()
        {
            TagName = "PHOTO";
        }

        public Image Image
        {
            get
            {
                string data = GetTag("BINVAL");
                if (string.IsNullOrEmpty(data)) return null;
                try { return Image.FromStream(new MemoryStream(Convert.FromBase64String(data))); }
                catch (ArgumentException) { return null; }
                catch (FormatException) { return null; }
            }
            set
            {
                SetTag("TYPE", value == null ? null : "image/png");
                if (value == null)
                {
                    SetTag("BINVAL", null);
                    return;
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    value.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    SetTag("BINVAL", Convert.ToBase64String(ms.ToArray()));
                }
            }
        }
    }

    public class VcardIq : IQ
    {
        public VcardIq(IqType type) : base(type)
        {
            AddChild(new Vcard());
            GenerateId();
        }

        public VcardIq(IqType type, Jid to, Jid from) : this(type)
        {
            To = to;
            From = from;
        }
    }
}
