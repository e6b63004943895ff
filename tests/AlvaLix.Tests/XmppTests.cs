/*
 * Tests the client's custom IQ classes against an in-process XMPP server on loopback. MiniServer
 * accepts one client on a background thread, performs SASL PLAIN and resource binding, then
 * records every other stanza in Received and answers IQs whose payload namespace has an entry in
 * Answers. LogIn registers the custom element classes and blocks until agsXMPP reports login.
 * Tests fill Answers before logging in, then check that pushed and reply IQs arrive as the typed
 * query classes and that a sent query keeps its item.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.chatter;
using agsXMPP.Xml;
using agsXMPP.Xml.Dom;
using AlvaLix.Xmpp;
using Uri = AlvaLix.Xmpp.Uri;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Xmpp.Protocol.Iq.Electronalert;
using AlvaLix.Xmpp.Protocol.Iq.Structure;
using Xunit;

namespace AlvaLix.Tests
{
    public class XmppTests
    {
        /// <summary>A one-client XMPP server on 127.0.0.1: SASL PLAIN for alice/secret, bind, session, then canned IQ results by query namespace.</summary>
        private sealed class MiniServer : IDisposable
        {
            /// <summary>
            /// Sent before SASL and again after success, because XMPP restarts the stream once
            /// authentication succeeds.
            /// </summary>
            private const string Header = "<?xml version='1.0'?><stream:stream xmlns='jabber:client' xmlns:stream='http://etherx.jabber.org/streams' from='localhost' id='s1' version='1.0'>";
            /// <summary>
            /// Port 0 takes any free port; Port reads the real one after Start.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Set by the server thread when the client connects; Write before that has no stream
            /// to use.
            /// </summary>
            private Stream stream;
            /// <summary>
            /// Keyed by the namespace of an IQ's first child; the value becomes the body of the
            /// result IQ.
            /// </summary>
            public readonly Dictionary<string, string> Answers = new Dictionary<string, string>();
            /// <summary>
            /// Stanzas in arrival order after login, except bind and session; Take blocks until one
            /// is there.
            /// </summary>
            public readonly BlockingCollection<Element> Received = new BlockingCollection<Element>();

            public MiniServer()
            {
                listener.Start();
                new Thread(Run) { IsBackground = true }.Start();
            }

            public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

            public void Write(string xml)
            {
                byte[] b = Encoding.UTF8.GetBytes(xml);
                // The server thread and test code both write, so the lock keeps two stanzas' bytes
                // from interleaving.
                lock (this) stream.Write(b, 0, b.Length);
            }

            private void Run()
            {
                stream = listener.AcceptTcpClient().GetStream();
                StreamParser parser = new StreamParser(stream);
                Write(Header + "<stream:features><mechanisms xmlns='urn:ietf:params:xml:ns:xmpp-sasl'><mechanism>PLAIN</mechanism></mechanisms></stream:features>");
                Element auth = parser.Next();
                // A PLAIN payload is authzid, NUL, user, NUL, password in base64; with an empty
                // authzid only alice/secret passes.
                if (Encoding.UTF8.GetString(Convert.FromBase64String(auth.Value)) != "\0alice\0secret")
                {
                    Write("<failure xmlns='urn:ietf:params:xml:ns:xmpp-sasl'><not-authorized/></failure>");
                    // The thread ends here, so the client's login wait in LogIn times out.
                    return;
                }
                Write("<success xmlns='urn:ietf:params:xml:ns:xmpp-sasl'/>");
                // A fresh parser because the client opens a new stream header after success.
                parser = new StreamParser(stream);
                Write(Header + "<stream:features><bind xmlns='urn:ietf:params:xml:ns:xmpp-bind'/><session xmlns='urn:ietf:params:xml:ns:xmpp-session'/></stream:features>");
                Element e;
                // Next returns null when the stream ends, which ends the thread.
                while ((e = parser.Next()) != null)
                {
                    Element payload = e.FirstChild;
                    string id = e.GetAttribute("id"), ns = payload == null ? null : payload.Namespace, answer;
                    // The requested resource is echoed, so with "AlvaLix 1.0" the client's JID
                    // becomes alice@localhost/AlvaLix 1.0.
                    if (ns == "urn:ietf:params:xml:ns:xmpp-bind")
                        Write("<iq type='result' id='" + id + "'><bind xmlns='" + ns + "'><jid>alice@localhost/" + payload.FirstChild.Value + "</jid></bind></iq>");
                    else if (ns == "urn:ietf:params:xml:ns:xmpp-session")
                        Write("<iq type='result' id='" + id + "'/>");
                    else
                    {
                        Received.Add(e);
                        // Each answer is preceded by a result with id 'other', so a reply is found
                        // only if the client matches it by id.
                        if (ns != null && Answers.TryGetValue(ns, out answer))
                            Write("<iq type='result' id='other'/><iq type='result' id='" + id + "' from='localhost'>" + answer + "</iq>");
                    }
                }
            }

            public void Dispose()
            {
                listener.Stop();
            }
        }

        private static XmppClientConnection LogIn(MiniServer server)
        {
            // Registers the custom query classes so incoming query elements are built as the types
            // the tests cast to.
            ElementFactoryEx.Init();
            ManualResetEvent done = new ManualResetEvent(false);
            XmppClientConnection conn = new XmppClientConnection();
            conn.Server = "localhost";
            conn.Port = server.Port;
            conn.Username = "alice";
            conn.Password = "secret";
            conn.Resource = "AlvaLix 1.0";
            // Keeps the client from sending presence after login.
            conn.AutoPresence = false;
            conn.OnLogin += sender => done.Set();
            conn.Open();
            // Fails after 5 seconds if authentication or binding doesn't finish.
            Assert.True(done.WaitOne(5000));
            return conn;
        }

        [Fact]
        public void AnIncomingPushIsBuiltAsTheClassElementFactoryExRegistered()
        {
            using (MiniServer server = new MiniServer())
            {
                IQ pushed = null;
                ManualResetEvent arrived = new ManualResetEvent(false);
                XmppClientConnection conn = LogIn(server);
                conn.OnIq += (sender, iq) => { pushed = iq; arrived.Set(); };
                // A set IQ started by the server, not a reply to a request, so it reaches the OnIq
                // handler attached above.
                server.Write("<iq type='set' id='p1' from='localhost'><query xmlns='jabber:x:iq:electronalert'><item id='5' title='Notice'/></query></iq>");
                Assert.True(arrived.WaitOne(5000));
                ElectronalertQuery query = Assert.IsType<ElectronalertQuery>(pushed.Query);
                Assert.Equal(5, query.GetElectronalerts()[0].Id);
                Assert.Equal("Notice", query.GetElectronalerts()[0].Title);
                conn.Close();
            }
        }

        [Fact]
        public void StructureChatterAndContactRepliesArriveAsTypedClassesAndTheQuerySentArrivesIntact()
        {
            using (MiniServer server = new MiniServer())
            {
                // Filled before LogIn because the server thread reads Answers while it serves
                // stanzas.
                server.Answers["jabber:x:iq:structure"] = "<query xmlns='jabber:x:iq:structure'><department id='2' name='Sales' parentId='1'/>" +
                    "<position id='7' name='Clerk' level='3' allowAccess='true'/><employee jid='bob@localhost' id='9' name='Bob' departmentId='2'><post id='7'/></employee>" +
                    "<searchcompany name='Acme' shortName='AC'/></query>";
                server.Answers[Uri.X_IQ_CHATTER] = "<query xmlns='" + Uri.X_IQ_CHATTER + "'><item jid='bob@localhost' nickname='Bobby' sipServerId='3'/></query>";
                server.Answers[Uri.X_IQ_PRIVATE_CONTACT] = "<query xmlns='" + Uri.X_IQ_PRIVATE_CONTACT + "'><item id='4' name='Carol' sex='Female'><group id='8'/></item></query>";
                XmppClientConnection conn = LogIn(server);

                // SendIq waits up to 5 seconds for the result with the matching id.
                Structure structure = (Structure)conn.IqGrabber.SendIq(new StructureIq(IqType.get), 5000).Query;
                Assert.Equal("Sales", structure.GetDepartments()[0].Name);
                Assert.Equal(7, structure.GetPositions()[0].Id);
                ColleagueS bob = structure.GetColleagues()[0];
                Assert.Equal("bob@localhost", bob.Jid.Bare);
                Assert.Equal(7, bob.GetPositionIds()[0].Id);
                Assert.Equal("AC", structure.GetSearchCompanys()[0].shortName);

                ChartterIq chatterIq = new ChartterIq { Type = IqType.get };
                chatterIq.Query.AddItem(new ChatterS(new Jid("bob@localhost")));
                ChatterS chatter = ((ChatterQuery)conn.IqGrabber.SendIq(chatterIq, 5000).Query).GetItem();
                Assert.Equal("Bobby", chatter.Nickname);
                Assert.Equal(3, chatter.SipServerId);
                // Takes the stanza recorded before the chatter query, the structure request above.
                server.Received.Take();
                // The query element; its first item must still carry bob's JID as added.
                Element sent = server.Received.Take().FirstChild;
                Assert.Equal(Uri.X_IQ_CHATTER, sent.Namespace);
                Assert.Equal("bob@localhost", sent.FirstChild.GetAttribute("jid"));

                IQ contacts = new IQ(IqType.get);
                contacts.Query = new PrivateContactQuery();
                PrivateContactS carol = ((PrivateContactQuery)conn.IqGrabber.SendIq(contacts, 5000).Query).GetItem();
                // The sex attribute 'Female' must arrive parsed into the enum value.
                Assert.Equal(AlvaLix.Enums.Sex.Female, carol.Sex);
                Assert.Equal(8, carol.GroupList[0].Id);
                conn.Close();
            }
        }
    }
}
