/*
 * Tests the contact features end to end: service-facade calls, real WinForms controls, and the
 * trees and search lists that update from the contact cache. The tests share one fixture session
 * through the "Session" collection. Each test tags its names with a fresh eight-character piece of
 * a Guid, so leftover data from earlier runs cannot match its lookups. Controls are found with
 * Find and a predicate, and private handlers are reached through reflection. Results that arrive
 * later are checked with WaitFor rather than read at once. Some named colleagues, contacts and the
 * "Partners" group must already exist in the fixture's data.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlvaLix.Common.Select;
using AlvaLix.ControlLib.Common.Trees;
using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.ControlLib.Contact.Company;
using AlvaLix.ControlLib.Contact.Public;
using AlvaLix.ControlLib.Contact.Select;
using AlvaLix.Entities.Impl;
using AlvaLix.Forms;
using AlvaLix.Main.Search;
using AlvaLix.Services.Contact;
using AlvaLix.Xmpp.Exceptions;
using Xunit;
using static AlvaLix.Tests.ServiceFixture;

namespace AlvaLix.Tests
{
    /// <summary>
    /// Public contacts under a company, the search box and the select-contact dialog as alice (the fixture) uses them.
    /// </summary>
    [Collection("Session")]
    public class ContactsTests
    {
        /// <summary>
        /// The steps run in a fixed order: create the company, add a contact, refuse the duplicate,
        /// edit the contact, then delete it. Each later assertion depends on the state the earlier
        /// steps left behind.
        /// </summary>
        [Fact]
        public void APublicContactAddedUnderACompanyBelongsToItAndToItsGroupKeepsTheCompanyWhenEditedAndADuplicateNameIsRefusedAndItsDeletionFreesTheCompany()
        {
            // A Guid formatted with "N" is 32 hex digits without hyphens, so this keeps the first
            // eight, e.g. "3f2a9c1b". Every name built from it is unique to this run, which lets
            // the Single lookups below match exactly one item.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Single throws if the create did not produce exactly one company with this name.
            ContactManagerFacade.CompanyManager.Create("Acme " + tag, null, null, null, null, null, null, null, null, ContactManagerFacade.CompanyGroupManager.GetAll());
            Company acme = ContactManagerFacade.CompanyManager.GetAll().Single(c => c.Name == "Acme " + tag);
            // The company picker, typed into before its loader has the companies, lists the
            // matches once they come; closed at once, its loader stops before it reaches the form.
            using (CompanySearchForm search = new CompanySearchForm())
            {
                // The text is set before Show, so the search is already waiting when the companies
                // arrive. The predicate is always true because the form has one such box.
                Find<AlSkin.AlControl.AlTextBox>(search, t => true).Text = tag;
                search.Show();
                // With a unique tag, exactly one company can match the typed text.
                Assert.True(WaitFor(() => Find<ListBox>(search, l => true).Items.Count == 1));
            }
            using (CompanySearchForm closed = new CompanySearchForm())
            {
                // The form is shown and closed at once. The test passes only if nothing throws
                // afterwards when the loader would have reached the closed form.
                closed.Show();
                closed.Close();
            }
            // Single fails if the seeded "Partners" group is missing or duplicated.
            PublicContactGroup partners = ContactManagerFacade.PublicContactGroupManager.GetAll().Single(g => g.Name == "Partners");
            string name = "Ivy " + tag;
            // The creation is kept as an Action so the same call can run twice: the first call
            // succeeds and the second must be refused.
            Action create = () => ContactManagerFacade.PublicContactManager.Create(new BaseInfo(name, "iv", Enums.Sex.Female, null, null, null),
                new ContactInfo(null, null, null, null, "13933334444"), new PositionInfo(null, null, null, null, null, null), new[] { partners }, acme);
            create();
            Assert.Equal(1, acme.ContactsProxy.Count);
            Assert.Contains(partners.ItemsProxy.GetValues(), c => c.Name == name);
            // Assert.Throws hands back the IqError, so its Type can be checked for Conflict on the
            // repeated name.
            Assert.Equal(IqErrorType.Conflict, Assert.Throws<IqError>(create).Type);
            // Edited in its form with one field changed, it stays with the company.
            using (PublicConatctForm form = new PublicConatctForm(ContactManagerFacade.PublicContactManager.GetAll().Single(c => c.Name == name)))
            {
                form.Show();
                // Buttons are matched by their exact captions, including the mnemonic markers.
                // Edit is pressed before the mobile box is changed, and Save is pressed after.
                Find<Button>(form, b => b.Text == "编辑(&E)").PerformClick();
                // The mobile box is found by its current value, since this form has no other
                // handle to it here.
                Find<TextBox>(form, t => t.Text == "13933334444").Text = "13933335555";
                Find<Button>(form, b => b.Text == "保存(&S)").PerformClick();
            }
            // The contact is looked up again through GetAll on every check, so each check reads
            // the saved state rather than the object loaded before the edit.
            Assert.True(WaitFor(() => ContactManagerFacade.PublicContactManager.GetAll().Single(c => c.Name == name).Mobile == "13933335555"));
            Assert.Equal(acme.Id, ContactManagerFacade.PublicContactManager.GetAll().Single(c => c.Name == name).CompanyProxy.Id);
            Assert.Equal(1, acme.ContactsProxy.Count);
            // Its last contact deleted, the company has none left, so 删除公司 may delete it.
            ContactManagerFacade.PublicContactManager.Remove(ContactManagerFacade.PublicContactManager.GetAll().Single(c => c.Name == name).Id);
            Assert.Equal(0, acme.ContactsProxy.Count);
        }

        /// <summary>
        /// Passing an empty group array saves the contact in no group. Because the lookup uses
        /// Single, callers must pass a unique name.
        /// </summary>
        private static PrivateContact CreatePrivateContactWithoutGroup(string name)
        {
            ContactManagerFacade.PrivateContactManager.Create(new BaseInfo(name, null, Enums.Sex.Female, null, null, null),
                new ContactInfo(null, null, null, null, "13955556666"), new PositionInfo(null, null, null, null, null, null), new PrivateContactGroup[0]);
            return ContactManagerFacade.PrivateContactManager.GetAll().Single(c => c.Name == name);
        }

        [Fact]
        public void APrivateContactSavedWithoutAGroupShowsAtOnceUnderTheDefaultGroup()
        {
            // The host stays undisposed: the tree keeps listening to the contact cache.
            Form host = new Form();
            PrivateContactTreeView tree = new PrivateContactTreeView();
            host.Controls.Add(tree);
            host.Show();
            // The tree is built only after the host is shown. The default group's count is taken
            // next, so the test holds however many contacts that group already had.
            tree.BuildTree();
            PrivateContactDefaultGroupNode node = tree.Nodes.OfType<PrivateContactDefaultGroupNode>().Single();
            int before = node.Nodes.Count;
            PrivateContact ivy = CreatePrivateContactWithoutGroup("Ivy Qin " + Guid.NewGuid().ToString("N").Substring(0, 8));
            Assert.True(WaitFor(() => node.Nodes.Count == before + 1));
            Assert.Contains(node.Nodes.Cast<TreeNode>(), n => n.Text.Contains(ivy.Name));
            // The group text carries its child count in parentheses: with 3 children before, it
            // must read "默认分组 (4)".
            Assert.Equal("默认分组 (" + (before + 1) + ")", node.Text);
            host.Hide();
        }

        [Fact]
        public void APrivateContactMovedToAnotherGroupOrOutOfEveryGroupLeavesItsOldGroupAtOnce()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            ContactManagerFacade.PrivateContactGroupManager.Create("From " + tag);
            ContactManagerFacade.PrivateContactGroupManager.Create("To " + tag);
            PrivateContactGroup from = ContactManagerFacade.PrivateContactGroupManager.GetAll().Single(g => g.Name == "From " + tag);
            PrivateContactGroup to = ContactManagerFacade.PrivateContactGroupManager.GetAll().Single(g => g.Name == "To " + tag);
            Form host = new Form();
            PrivateContactTreeView tree = new PrivateContactTreeView();
            host.Controls.Add(tree);
            host.Show();
            tree.BuildTree();
            string name = "Kit " + tag;
            var baseInfo = new BaseInfo(name, null, Enums.Sex.Male, null, null, null);
            var contactInfo = new ContactInfo(null, null, null, null, "13977778888");
            var position = new PositionInfo(null, null, null, null, null, null);
            ContactManagerFacade.PrivateContactManager.Create(baseInfo, contactInfo, position, new[] { from });
            PrivateContact kit = ContactManagerFacade.PrivateContactManager.GetAll().Single(c => c.Name == name);
            // The names of the group nodes that show the contact.
            Func<string[]> shownUnder = () => tree.Nodes.Cast<TreeNode>().Where(g => g.Nodes.Cast<TreeNode>().Any(n => n.Text.Contains(name)))
                .Select(g => g.Text.Substring(0, g.Text.LastIndexOf(" ("))).ToArray();
            Assert.True(WaitFor(() => shownUnder().SequenceEqual(new[] { from.Name })));

            // Only the group list changes between these saves; the base, contact and position
            // infos are reused unchanged.
            ContactManagerFacade.PrivateContactManager.Save(kit.Id, baseInfo, contactInfo, position, new[] { to });
            Assert.True(WaitFor(() => shownUnder().SequenceEqual(new[] { to.Name })));
            Assert.Equal(new[] { to }, kit.GroupsProxy.GetValues());
            // An empty group list moves the contact to the default group, whose text carries no
            // tag.
            ContactManagerFacade.PrivateContactManager.Save(kit.Id, baseInfo, contactInfo, position, new PrivateContactGroup[0]);
            Assert.True(WaitFor(() => shownUnder().SequenceEqual(new[] { "默认分组" })));
            Assert.Empty(kit.GroupsProxy.GetValues());
            // Two saved off the window's thread, as a push arrives, into the emptied group: the
            // first one's node goes in while the second, which sorts before it, has none yet.
            Thread saver = new Thread(() =>
            {
                // "Lee" is created before "Kay", the reverse of their sort order, so the tree must
                // place the second node ahead of the first.
                ContactManagerFacade.PrivateContactManager.Create(new BaseInfo("Lee " + tag, null, Enums.Sex.Male, null, null, null), contactInfo, position, new[] { from });
                ContactManagerFacade.PrivateContactManager.Create(new BaseInfo("Kay " + tag, null, Enums.Sex.Male, null, null, null), contactInfo, position, new[] { from });
            });
            saver.Start();
            // Join waits until both creations have returned, so only the tree's own updates remain
            // pending.
            saver.Join();
            // This group was emptied when Kit moved out, so a count of 2 means exactly the two new
            // contacts.
            TreeNode fromNode = tree.Nodes.Cast<TreeNode>().Single(g => g.Text.StartsWith(from.Name + " ("));
            Assert.True(WaitFor(() => fromNode.Nodes.Count == 2));
            // Each node's text is cut just after the tag, e.g. "Kay 3f2a9c1b…" keeps "Kay
            // 3f2a9c1b", which drops anything shown after the name. The expected order is
            // alphabetical.
            Assert.Equal(new[] { "Kay " + tag, "Lee " + tag }, fromNode.Nodes.Cast<TreeNode>().Select(n => n.Text.Substring(0, n.Text.IndexOf(tag) + tag.Length)));
            host.Hide();
        }

        [Fact]
        public void TheMainWindowsSearchBoxFindsColleaguesAndPrivateAndPublicContactsAndAClickOpensTheCard()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            CreatePrivateContactWithoutGroup("Jade " + tag);
            MainForm form = new MainForm();
            form.Show();
            AutoCompleteComboBox search = Find<AutoCompleteComboBox>(form, b => true);
            // Enter before any search has filled the list, and after a search was cleared, does nothing.
            Action enter = () => typeof(AutoCompleteComboBox).GetMethod("textBox1_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(search, new object[] { null, new KeyEventArgs(Keys.Enter) });
            // Pressing Enter with an empty result list must not throw.
            enter();
            Find<TextBox>(search, t => true).Text = "bl";
            Assert.True(WaitFor(() => search.DataSource.Any(r => r.Contact.Name == "Bob Li")));
            Assert.True(WaitFor(() => Find<ContactItem>(search, i => true) != null));
            // The search is cleared and Enter is pressed again, covering a list that was filled
            // once and then emptied.
            Find<TextBox>(search, t => true).Text = "";
            enter();
            Find<TextBox>(search, t => true).Text = "bl";
            Assert.True(WaitFor(() => search.DataSource.Any(r => r.Contact.Name == "Bob Li")));
            Find<TextBox>(search, t => true).Text = "jade " + tag;
            Assert.True(WaitFor(() => search.DataSource.Any(r => r.Contact is PrivateContact && r.Contact.Name == "Jade " + tag)));
            Find<TextBox>(search, t => true).Text = "erin";
            Assert.True(WaitFor(() => search.DataSource.Any(r => r.Contact is PublicContact && r.Contact.Name == "Erin Zhou")));
            ContactItem row = null;
            // DataSouce is the control's own member name. Rows are matched by the contact they
            // hold.
            Assert.True(WaitFor(() => (row = Find<ContactItem>(search, i => i.DataSouce != null && i.DataSouce.Contact.Name == "Erin Zhou")) != null));
            // OnMouseClick is protected, so it is invoked by reflection to run the row's click
            // handling without a real mouse.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(row, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            Assert.True(ConatctCardForm.Instance.Visible);
            Assert.Equal("Erin Zhou", ConatctCardForm.Instance.Contact.Name);
            ConatctCardForm.Instance.Hide();
            form.Close();
        }

        [Fact]
        public void APressInTheSearchBoxKeepsItsListOpenAndAPressElsewhereClosesItWithoutPumpingInput()
        {
            MainForm form = new MainForm();
            form.Show();
            AutoCompleteComboBox search = Find<AutoCompleteComboBox>(form, b => true);
            TextBox box = Find<TextBox>(search, t => true);
            // The control's height with the list closed is the baseline; an open list makes the
            // control taller.
            int closed = search.Height;
            box.Text = "bl";
            Assert.True(WaitFor(() => search.Height > closed));
            int open = search.Height;
            // The program's mouse hook hands each press over in screen coordinates.
            MethodInfo hook = typeof(AutoCompleteComboBox).GetMethod("HookManager_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            // The hook handler is called directly with a null sender, the same way each press is
            // handed over.
            Action<Point> press = p => hook.Invoke(search, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
            // (5, 5) inside the text box counts as a press in the search box, so the height must
            // not change.
            press(box.PointToScreen(new Point(5, 5)));
            Assert.Equal(open, search.Height);
            // A message waiting in the queue (as the press's own button-up would) is not handled while the list closes.
            bool pressing = true, pumped = false;
            // The queued action sets pumped only if it runs while pressing is still true. It can
            // do that only if closing the list processes pending messages.
            form.BeginInvoke(new Action(() => pumped = pressing));
            // This point is near the bottom-left of the form's client area, outside the search
            // box, so the list must close.
            press(form.PointToScreen(new Point(5, form.ClientSize.Height - 5)));
            // Clearing the flag before returning to the loop means the queued action sets pumped
            // to false when it runs later, as it should.
            pressing = false;
            Assert.True(search.Height < open);
            Assert.False(pumped);
            form.Close();
        }

        [Fact]
        public void TheSelectContactDialogReturnsThePickedColleague()
        {
            // The filter makes the dialog offer only contacts that have a mobile number.
            using (SelectContactForm form = new SelectContactForm { Conditions = new FilterConditions { HasMobile = true } })
            {
                form.Show();
                ListBox list = null;
                Assert.True(WaitFor(() => (list = Find<ListBox>(form, l => l.Items.Cast<object>().Any(i => i.ToString() == "Bob Li"))) != null));
                list.SelectedItem = list.Items.Cast<object>().Single(i => i.ToString() == "Bob Li");
                ((Button)typeof(SelectContactForm).GetField("btnAdd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                string error = null;
                // The cast and Single require exactly one result. The error string is passed by
                // ref for GetResults to fill.
                Assert.Equal("Bob Li", form.GetResults(ref error).Cast<Entities.IContact>().Single().Name);
            }
        }
    }
}
