// Stands in for the agsXMPP library part protocol.Error (stream errors) and the stanza error conditions, written from this project's callers.
using System;
using System.Text;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol
{
    public enum StreamErrorCondition
    {
        UndefinedCondition,
        Conflict,
        HostUnknown,
        NotAuthorized,
        SystemShutdown
    }

    /// <summary>&lt;stream:error&gt;; its condition is the child in the xmpp-streams namespace.</summary>
    public class Error : Element
    {
        public Error()
        {
            TagName = "error";
            Namespace = XmppUri.STREAM;
        }

        public StreamErrorCondition Condition
        {
            get { return ConditionName.Read(this, XmppUri.STREAMS, StreamErrorCondition.UndefinedCondition); }
        }
    }

    /// <summary>Maps enum names (ItemNotFound) to XMPP condition elements (item-not-found).</summary>
    internal static class ConditionName
    {
        public static string ToWire(Enum value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value.ToString())
            {
                if (char.IsUpper(c) && sb.Length > 0) sb.Append('-');
                sb.Append(char.ToLowerInvariant(c));
            }
            return sb.ToString();
        }

        public static T Read<T>(Element e, string ns, T fallback) where T : struct
        {
            foreach (Node n in e.ChildNodes)
            {
                Element c = n as Element;
                if (c == null || c.Namespace != ns || c.TagName == "text") continue;
                object v = Element.ParseEnum(typeof(T), c.TagName.Replace("-", ""));
                if (v != null) return (T)v;
            }
            return fallback;
        }
    }
}
