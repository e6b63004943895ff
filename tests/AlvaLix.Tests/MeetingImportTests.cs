/*
 * Tests the meeting manager against the fixture's server, and the column readers used for import.
 * The first test creates, modifies and deletes a meeting through alice's session. It then has bob
 * send a remove request as a raw MeetingIq on his own connection and waits for the server's push
 * to reach alice's NewMeetingsOccurred handler. The second test feeds single cells through each
 * ColumnInfo subclass by way of a one-row DataTable. It checks the value read from good and empty
 * cells and the error text set for bad ones.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.roster;
using AlvaLix.Entities.Import;
using AlvaLix.Entities.Tools.Video.Impl;
using AlvaLix.Enums;
using AlvaLix.Services;
using AlvaLix.Services.Communication;
using AlvaLix.Services.Tools.Video;
using AlvaLix.Xmpp.Protocol.Iq.Video;
using Xunit;

namespace AlvaLix.Tests
{
    /// <summary>
    /// Joins the Session collection to share the one logged-in ServiceFixture.
    /// </summary>
    [Collection("Session")]
    public class MeetingImportTests
    {
        private readonly ServiceFixture fixture;

        public MeetingImportTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void MeetingsAreKeptByTheServerAndAnotherSessionsRemovalIsPushed()
        {
            IMeetingManager meetings = ContactToolsFacade.MeetingManager;
            Meeting weekly = meetings.CreateMeeting(new Meeting { Name = "weekly", Title = "plans", StartDate = DateTime.Today, EndDate = DateTime.Today.AddHours(1) });
            // Created is filled in from the session's user, because the meeting passed in has
            // none.
            Assert.Equal("alice", weekly.Created);
            weekly.Title = "budget";
            Assert.True(meetings.ModifyMeeting(weekly));
            Assert.Equal("budget", meetings.GetMeetings().Single(m => m.Serial == weekly.Serial).Title);
            Assert.True(meetings.DeleteMeeting(weekly));
            // A second delete of the same meeting must return false.
            Assert.False(meetings.DeleteMeeting(weekly));
            Assert.DoesNotContain(meetings.GetMeetings(), m => m.Serial == weekly.Serial);

            // bob removes a meeting from his own session: the server pushes the removal to alice.
            Meeting review = meetings.CreateMeeting(new Meeting { Name = "review", StartDate = DateTime.Today, EndDate = DateTime.Today });
            MeetingEventArgs pushed = null;
            ManualResetEvent arrived = new ManualResetEvent(false);
            // The handler is attached before bob acts, so the push cannot arrive unobserved.
            meetings.NewMeetingsOccurred += (s, e) => { pushed = e; arrived.Set(); };
            // The empty hook means bob needs no handlers, only a logged-in connection to send the
            // iq from.
            XmppClientConnection bob = fixture.Connect("bob", c => { });
            MeetingIq iq = new MeetingIq { Type = IqType.set, To = new Jid("localhost") };
            // SubscriptionType.remove marks the item as a removal. CopyTo fills it from alice's
            // meeting, so it carries that meeting's fields, including its serial.
            MeetingS item = new MeetingS(SubscriptionType.remove);
            review.CopyTo(item);
            iq.Query.AddItem(item);
            // SendIq returns the server's reply, and a result type means the removal was accepted.
            Assert.Equal(IqType.result, bob.IqGrabber.SendIq(iq).Type);
            Assert.True(arrived.WaitOne(10000));
            bob.Close();
            Assert.Equal(SubscriptionType.remove, pushed.Subscription);
            // The push carries a single meeting, the one bob removed.
            Assert.Equal(review.Serial, pushed.Meetings.Single().Serial);
        }

        /// <summary>
        /// Wraps the cell in a one-row table whose only column is named c, matching the name every
        /// test passes to the ColumnInfo. It points the reader at that row and returns what
        /// GetValue reads, and any error comes back through the ref argument.
        /// </summary>
        private static T Cast<T>(ColumnInfo<T> column, object cell, ref string error)
        {
            DataTable table = new DataTable();
            table.Columns.Add("c");
            table.Rows.Add(cell);
            column.CurrentRow = table.Rows[0];
            return column.GetValue(ref error);
        }

        [Fact]
        public void ImportColumnsCastGoodCellsAndNameTheColumnOfABadOne()
        {
            string error = null;
            // With the second argument false, an empty cell yields a default instead of an error:
            // today's date, Male, false or the empty string. A valid date string parses to its
            // date, and error stays null across all seven reads.
            Assert.Equal(new DateTime(2001, 2, 3), Cast(new DateTimeColumnInfo("c", false), "2001-02-03", ref error));
            Assert.Equal(DateTime.Today, Cast(new DateTimeColumnInfo("c", false), "", ref error));
            Assert.Equal(Sex.Female, Cast(new SexColumnInfo("c", true), "Female", ref error));
            Assert.Equal(Sex.Male, Cast(new SexColumnInfo("c", false), "", ref error));
            Assert.True(Cast(new BoolColumnInfo("c", true), "True", ref error));
            Assert.False(Cast(new BoolColumnInfo("c", false), "", ref error));
            Assert.Equal("", Cast(new StringColumnInfo("c", false), "", ref error));
            Assert.Null(error);

            // Each bad read gets its own slot, so every reader must set the error itself. The bad
            // cases are an empty cell when the second argument is true, or text that fails to
            // parse, as "unknown" does with the argument false.
            string[] errors = new string[4];
            Cast(new StringColumnInfo("c", true), "", ref errors[0]);
            Cast(new DateTimeColumnInfo("c", true), "", ref errors[1]);
            Cast(new SexColumnInfo("c", false), "unknown", ref errors[2]);
            Cast(new BoolColumnInfo("c", true), "yes", ref errors[3]);
            // The message names column c, so all four readers are expected to give the same text.
            Assert.All(errors, e => Assert.Equal("读取列“c”时出错！", e));
        }
    }
}
