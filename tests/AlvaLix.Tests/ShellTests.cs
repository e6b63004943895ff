using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using agsXMPP;
using agsXMPP.protocol.client;
using AlvaLix.Common.Nodes;
using AlvaLix.Common.Trees;
using AlvaLix.Entities;
using AlvaLix.Forms;
using AlvaLix.Login;
using AlvaLix.Main;
using AlvaLix.Services;
using Xunit;
using static AlvaLix.Tests.ServiceFixture;

namespace AlvaLix.Tests
{
    /// <summary>
    /// The main window after alice's log-in through Program.Login (the fixture); bob is a plain connection.
    /// </summary>
    [Collection("Session")]
    public class ShellTests
    {
        private readonly ServiceFixture fixture;

        public ShellTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TheMainWindowShowsTheOrganisationWithPresenceAndLogOffKeepsTheAccount()
        {
            Assert.NotEqual(DateTime.MinValue, ManagerFacade.SystemManager.GetLocalAccount("alice").LastLoginTime);
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            // A middle press on the closed main menu's button opens nothing and throws nothing.
            typeof(JMenuBar).GetMethod("mainMenuPictureBox_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Find<JMenuBar>(form, b => true), new object[] { null, new MouseEventArgs(MouseButtons.Middle, 1, 0, 0, 0) });
            DepartmentStructTreeView tree = Find<DepartmentStructTreeView>(form, t => true);
            DepartmentNode[] departments = tree.Nodes[0].Nodes.Cast<TreeNode>().OfType<DepartmentNode>()
                .SelectMany(d => new[] { d }.Concat(d.DepartmentNodes)).ToArray();
            DepartmentNode sales = departments.Single(d => d.Department.Name == "Sales");
            Assert.Contains(sales.ColleagueNodes, c => c.Colleague.UserName == "bob");
            Assert.Equal("Sales (0/2)", sales.Text);
            // A colleague coming online moves above the offline ones of the department.
            XmppClientConnection carol = fixture.Connect("carol", c => { });
            carol.Send(new Presence { To = new Jid("1000000@conference.localhost/carol"), Show = ShowType.chat });
            Assert.True(WaitFor(() => sales.Nodes.OfType<ColleagueNode>().First().Colleague.UserName == "carol"));
            carol.Close();
            Assert.True(WaitFor(() => sales.Text == "Sales (0/2)"));

            XmppClientConnection bob = fixture.Connect("bob", c => { });
            // A client announces itself to the company room, as StructureManager.PresentCompany does.
            bob.Send(new Presence { To = new Jid("1000000@conference.localhost/bob"), Show = ShowType.chat });
            WaitFor(() => sales.Text == "Sales (1/2)");
            Assert.Equal("Sales (1/2)", sales.Text);
            // Busy shows on bob's node; alice's own node counts her as online.
            ColleagueNode bobNode = sales.ColleagueNodes.Single(c => c.Colleague.UserName == "bob");
            int busy = tree.ImageList.Images.IndexOfKey("maleBusy");
            bob.Send(new Presence { To = new Jid("1000000@conference.localhost/bob"), Show = PresentStatus.ToShowType(OnlineStatus.Busy) });
            WaitFor(() => bobNode.ImageIndex == busy);
            Assert.True(busy >= 0 && bobNode.ImageIndex == busy);
            IColleague alice = departments.SelectMany(d => d.ColleagueNodes).Single(c => c.Colleague.UserName == "alice").Colleague;
            Assert.NotEqual(OnlineStatus.Offline, alice.Chatter.OnlineState);
            // Busy to offline and offline straight to busy change the count as online to offline does.
            bob.Close();
            WaitFor(() => sales.Text == "Sales (0/2)");
            Assert.Equal("Sales (0/2)", sales.Text);
            bob = fixture.Connect("bob", c => { });
            bob.Send(new Presence { To = new Jid("1000000@conference.localhost/bob"), Show = PresentStatus.ToShowType(OnlineStatus.Busy) });
            WaitFor(() => sales.Text == "Sales (1/2)");
            Assert.Equal("Sales (1/2)", sales.Text);
            bob.Close();

            form.ResetSystem(true);
            Assert.True(form.IsDisposed);
            Assert.Equal("alice", IsLogForm.LastLoginAccount.UserName);
        }
    }
}
