// Stands in for the agsXMPP library parts protocol.iq.time (jabber:iq:time) and Util.Time (XMPP date parsing), written from this project's callers.
using System;
using System.Globalization;
using agsXMPP.protocol.client;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.iq.time
{
    public class Time : Element
    {
        public Time()
        {
            TagName = "query";
            Namespace = XmppUri.TIME;
        }

        /// <summary>The &lt;utc&gt; text, e.g. 20020910T17:58:35.</summary>
        public string Utc { get { return GetTag("utc"); } }
    }

    public class TimeIq : IQ
    {
        public TimeIq(IqType type) : base(type)
        {
            Query = new Time();
            GenerateId();
        }
    }
}

namespace agsXMPP.Util
{
    public static class Time
    {
        private static readonly string[] formats = { "yyyyMMdd'T'HH:mm:ss", "yyyy-MM-dd'T'HH:mm:ss.FFFFFFFK", "yyyy-MM-dd'T'HH:mm:ssK" };

        /// <summary>Reads a UTC XMPP date (legacy yyyyMMddTHH:mm:ss or XEP-0082) as local time; MinValue if unreadable.</summary>
        public static DateTime Date(string date)
        {
            DateTime d;
            if (!DateTime.TryParseExact(date, formats, CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out d)) return DateTime.MinValue;
            return DateTime.SpecifyKind(d, DateTimeKind.Utc).ToLocalTime();
        }
    }
}
