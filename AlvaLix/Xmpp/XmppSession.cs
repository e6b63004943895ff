/*
 * Holds the process-wide XMPP connection and sends IQs synchronously, turning each reply into a
 * result or an exception. Instance lazily creates a session with a fresh connection.
 * CreateInstance lets startup supply the connection, but only while no session exists yet;
 * otherwise its argument is ignored.
 */
namespace AlvaLix.Xmpp
{
	using System;
	using agsXMPP;
	using agsXMPP.protocol.client;
	using AlvaLix.Xmpp.Exceptions;
	public class XmppSession
	{
		private XmppClientConnection xmppConnection;
		private XmppSession(XmppClientConnection xmppConnection)
		{
			ElementFactoryEx.Init();
			this.xmppConnection = xmppConnection;
		}

		public XmppClientConnection XmppConnection
		{
			get { return xmppConnection; }
		}

		private static XmppSession instance = null;
		public static XmppSession Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new XmppSession(new XmppClientConnection());
				}
				return instance;
			}
		}

		public static XmppSession CreateInstance(XmppClientConnection xmppConnection)
		{
			if (instance == null)
			{
				instance = new XmppSession(xmppConnection);
			}
			return Instance;
		}

		public IQ SendIq(IQ iq)
		{
			// Wait time in milliseconds (60 seconds), also passed to the timeout exception for its
			// message.
			int time = 60000;
			IQ returnIq = xmppConnection.IqGrabber.SendIq(iq, time);
			// A null reply is treated as a timeout. An error reply becomes IqError, and any type
			// other than result or error becomes UnknownIqException.
			if (returnIq == null)
			{
				throw new IqTimeoutException(iq, time);
			}
			else if (returnIq.Type == IqType.result)
			{
				return returnIq;
			}
			else if (returnIq.Type == IqType.error)
			{
				throw new IqError(iq, returnIq.Error);
			}
			else
			{
				throw new UnknownIqException(iq, returnIq);
			}
		}

	}
}
