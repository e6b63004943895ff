// Stands in for the agsXMPP library part protocol.client.Error (stanza errors), written from this project's callers.
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.client
{
    /// <summary>
    /// This stub names fewer conditions than agsXMPP, so a received condition not listed here reads
    /// back as UndefinedCondition.
    /// </summary>
    public enum ErrorCondition
    {
        UndefinedCondition,
        BadRequest,
        Conflict,
        FeatureNotImplemented,
        Forbidden,
        InternalServerError,
        ItemNotFound,
        NotAcceptable,
        NotAllowed,
        NotAuthorized,
        ServiceUnavailable
    }

    /// <summary>The legacy numeric code attribute.</summary>
    public enum ErrorCode
    {
        /// <summary>
        /// Only four legacy codes are named here; agsXMPP's ErrorCode also names others, such as
        /// 400 and 401, so those codes come back here as unnamed numeric values.
        /// </summary>
        Forbidden = 403,
        NotFound = 404,
        NotAcceptable = 406,
        Conflict = 409
    }

    public enum ErrorType
    {
        cancel,
        auth,
        modify,
        wait
    }

    public class Error : Element
    {
        public Error()
        {
            TagName = "error";
            Namespace = XmppUri.CLIENT;
        }

        public Error(ErrorCondition condition) : this()
        {
            Condition = condition;
        }

        public ErrorCondition Condition
        {
            get { return ConditionName.Read(this, XmppUri.STANZAS, ErrorCondition.UndefinedCondition); }
            set
            {
                for (int i = ChildNodes.Count - 1; i >= 0; i--)
                {
                    Element c = ChildNodes[i] as Element;
                    if (c != null && c.Namespace == XmppUri.STANZAS && c.TagName != "text") ChildNodes.RemoveAt(i);
                }
                AddChild(new Element(ConditionName.ToWire(value), null, XmppUri.STANZAS));
            }
        }

        public string ErrorText
        {
            get
            {
                Element t = SelectSingleElement("text");
                return t == null ? null : t.Value;
            }
        }

        public ErrorCode Code
        {
            get { return (ErrorCode)GetAttributeInt("code"); }
            set { SetAttribute("code", (int)value); }
        }

        public ErrorType Type
        {
            get { return GetAttributeEnum("type", ErrorType.cancel); }
            set { SetAttribute("type", value.ToString()); }
        }
    }
}
