// Stands in for the agsXMPP library part delegates and connection states, written from this project's callers.
using System;
using agsXMPP.protocol.client;
using agsXMPP.Xml.Dom;

namespace agsXMPP
{
    public delegate void ObjectHandler(object sender);
    public delegate void ErrorHandler(object sender, Exception ex);
    public delegate void XmlHandler(object sender, string xml);
    public delegate void OnDisconnectHandler(object sender, Exception ex);
    public delegate void XmppElementHandler(object sender, Element e);
    public delegate void XmppConnectionStateHandler(object sender, XmppConnectionState state);
    public delegate void IqCB(object sender, IQ iq, object data);

    public enum XmppConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Authenticating,
        Authenticated,
        Binding,
        Binded,
        StartSession,
        SessionStarted
    }
}

namespace agsXMPP.Sasl
{
    public class SaslEventArgs : EventArgs
    {
        public SaslEventArgs(string mechanism) { Mechanism = mechanism; }

        public string Mechanism { get; private set; }
    }
}

// Namespaces the code imports without using a type from them.
namespace agsXMPP.Exceptions { }
namespace agsXMPP.protocol.stream.c2s { }
namespace agsXMPP.protocol.iq.version { }
namespace agsXMPP.protocol.iq.privacy { }
namespace agsXMPP.protocol.extensions.chatstates { }
