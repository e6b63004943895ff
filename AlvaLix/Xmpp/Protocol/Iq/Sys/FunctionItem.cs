/*
 * Permission element in the permission namespace. FunctionList matches its functionCode against
 * fixed codes.
 */
using System;
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Sys
{
    public class FunctionItem : Element
    {
        public FunctionItem():base()
        {
            this.TagName = "permission";
            this.Namespace = Uri.X_IQ_PERMISSION;
        }

        public String FunctionCode
        {
            get
            {
                // Read-only: this class never writes functionCode.
                return GetAttribute("functionCode");
            }
        }
    }
}
