/*
 * Tests the data-access layer on its own. A database built from the schema script shipped beside
 * the test assembly is filled, paged, read from two threads and pruned through SmsLogDao. A
 * private-group DAO has server pushes fed straight into its iq handler, so that its static cache
 * can be checked. Both tests work under EntitiesTests.DataDir.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using agsXMPP;
using agsXMPP.protocol.client;
using AlvaLix.Daos;
using AlvaLix.Daos.Base;
using AlvaLix.Daos.Help;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Xmpp;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using Xunit;

namespace AlvaLix.Tests
{
    public class DaoTests
    {
        [Fact]
        public void DatabaseInstalledFromShippedScriptSupportsCreateFindPageDelete()
        {
            // A fresh folder for each run, so the script always installs into an empty database.
            string dir = Path.Combine(EntitiesTests.DataDir, "db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            DbHelper.Init(dir);
            string script = Path.Combine(Path.GetDirectoryName(typeof(DaoTests).Assembly.Location), "Resources", "Database", "prirevex_sqlite.sql");
            DbHelper.DB.ExecuteScript(File.ReadAllText(script));

            var dao = new SmsLogDao();
            // With P = PAGE_SIZE, this makes P + 2 sent logs m0 to m(P+1) plus one unsent log; the
            // pager asked for sent logs counts P + 2, not P + 3.
            for (int i = 0; i < Pager.PAGE_SIZE + 2; i++)
                dao.Create(new SmsLog { MessageContent = "m" + i, Receivers = "r", Sent = true, LogTime = DateTime.Now });
            dao.Create(new SmsLog { MessageContent = "unsent", Receivers = "r", Sent = false, LogTime = DateTime.Now });

            IPagerManager<SmsLog> pager = dao.GetPager(true, null, null, null, null);
            Assert.Equal(Pager.PAGE_SIZE + 2, pager.Pager.TotalCount);
            Assert.Equal(Pager.PAGE_SIZE, pager.GetList().Count);
            // The second page holds the 2 left over, and its last item is m0, the first created,
            // so the pages run from the last log created back to the first.
            pager.Pager.Next();
            SmsLog last = pager.GetList().Last();
            Assert.Equal(2, pager.GetList().Count);
            Assert.Equal("m0", dao.Find(last.Id).MessageContent);

            // Two threads reading through the one DAO at once, as the message thread and the windows do.
            Exception thrown = null;
            // Each thread reads 50 times and must count all P + 3 logs every time; failures are
            // caught into thrown, because an exception on the other thread would not be reported
            // as this test's failure.
            ThreadStart read = () => { try { for (int i = 0; i < 50; i++) Assert.Equal(Pager.PAGE_SIZE + 3, dao.FindAll().Count(l => l.Receivers == "r")); } catch (Exception e) { thrown = e; } };
            Thread other = new Thread(read);
            other.Start();
            read();
            other.Join();
            Assert.Null(thrown);

            // Deleting m0 leaves P + 1 sent logs.
            dao.Delete(last.Id);
            Assert.Null(dao.Find(last.Id));
            Assert.Equal(Pager.PAGE_SIZE + 1, dao.GetPager(true, null, null, null, null).Pager.TotalCount);
        }

        /// <summary>
        /// Feeds one item to the DAO as if the server had sent it: an iq set carrying the item is
        /// passed, with a null sender, to the private Connection_OnIq of the generic base class,
        /// found by reflection.
        /// </summary>
        private static void Push(PrivateContactGroupDao dao, PrivateContactGroupS item)
        {
            // An iq set as the stand-in server pushes a store change to the owner's other sessions.
            var query = new PrivateContactGroupQuery();
            query.AddItem(item);
            var iq = new IQ(IqType.set) { Query = query };
            typeof(XmppDaoBase<PrivateContactGroup, PrivateContactGroupQuery, PrivateContactGroupS>)
                .GetMethod("Connection_OnIq", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dao, new object[] { null, iq });
        }

        [Fact]
        public void ServerPushesCreateUpdateAndRemoveCachedEntities()
        {
            // The DAO listens on the program's one XmppSession, which the session manager creates
            // (it reads its settings at once, so the tests' settings folder is set first).
            AlvaLix.Setting.InitialSettings.Instance.AppDataDirectory = EntitiesTests.DataDir;
            // Touching SessionManager creates the session before the DAO is built.
            Assert.NotNull(AlvaLix.Services.ManagerFacade.SessionManager);
            var dao = new PrivateContactGroupDao();
            // The same Id 7 is created, renamed, and then removed by an item marked subscription
            // remove; the static All cache is checked after each push.
            Push(dao, new PrivateContactGroupS { Id = 7, Name = "Team" });
            Assert.Equal("Team", PrivateContactGroupDao.All[7].Name);
            Push(dao, new PrivateContactGroupS { Id = 7, Name = "Crew" });
            Assert.Equal("Crew", PrivateContactGroupDao.All[7].Name);
            var removed = new PrivateContactGroupS { Id = 7 };
            removed.SetAttribute("subscription", "remove");
            Push(dao, removed);
            Assert.False(PrivateContactGroupDao.All.ContainsKey(7));
        }
    }
}
