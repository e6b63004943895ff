/*
 * Checks settings and entity logic without a server. NetSetting and a LocalAccount make a round
 * trip through ini files in a folder under the temp directory named for this process. Small
 * in-memory sets of public groups, contacts and companies, linked through shared InstanceDic
 * dictionaries, test permissions, group membership after repeated copies, and the default group.
 */
using System;
using System.IO;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Entities.Security;
using AlvaLix.Services;
using AlvaLix.Setting;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using Xunit;

namespace AlvaLix.Tests
{
    public class EntitiesTests
    {
        /// <summary>
        /// Named by the process Id, so concurrent test runs don't share files; DaoTests also builds
        /// its paths from it.
        /// </summary>
        internal static readonly string DataDir = Path.Combine(Path.GetTempPath(), "alvalix-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);

        /// <summary>
        /// Runs before any member of this class is used, so the settings read by the tests below
        /// already point at DataDir.
        /// </summary>
        static EntitiesTests()
        {
            InitialSettings.Instance.AppDataDirectory = DataDir;
        }

        [Fact]
        public void NetSettingIsWrittenToNetIniAndReadBack()
        {
            // Each property set is expected to be written at once; the file must hold the proxy
            // type as proxy_type=Http.
            NetSetting net = NetSetting.Instance;
            net.Server = "im.example.test";
            net.Port = 5333;
            net.ProxyType = ProxyType.Http;
            Assert.Equal("im.example.test", net.Server);
            Assert.Equal(5333, net.Port);
            Assert.Equal(ProxyType.Http, net.ProxyType);
            Assert.Contains("proxy_type=Http", File.ReadAllText(Path.Combine(DataDir, "net.ini")));
        }

        [Fact]
        public void LocalAccountSavedAndLoadedBySystemManager()
        {
            // Saved through SystemManager and read back: the password must not appear in user.ini
            // yet must be restored, and an unknown account name gives null.
            var saved = new LocalAccount("alice") { Password = "s3cret", IsRememberPassword = true, IsAutoLogin = true,
                OnlineStatus = OnlineStatus.Busy, LastLoginTime = new DateTime(2020, 5, 6, 7, 8, 9), Server = "srv" };
            ManagerFacade.SystemManager.SaveLoginInfo(saved);

            LocalAccount read = ManagerFacade.SystemManager.GetLocalAccount("alice");
            Assert.DoesNotContain("s3cret", File.ReadAllText(Path.Combine(DataDir, "alice", "user.ini")));
            Assert.Equal("s3cret", read.Password);
            Assert.True(read.IsAutoLogin);
            Assert.Equal(OnlineStatus.Busy, read.OnlineStatus);
            Assert.Equal(saved.LastLoginTime, read.LastLoginTime);
            Assert.Null(ManagerFacade.SystemManager.GetLocalAccount("nobody"));
        }

        /// <summary>
        /// Builds a group over the shared contacts dictionary, copies Id and weight from a server
        /// item, and registers the group in groups so contacts can find it by Id.
        /// </summary>
        private static PublicContactGroup Group(InstanceDic<long, PublicContactGroup> groups, InstanceDic<long, PublicContact> contacts, long id, int weight)
        {
            var group = new PublicContactGroup(contacts);
            group.CopyFrom(new PublicContactGroupS { Id = id, Weight = weight });
            groups.Add(id, group);
            return group;
        }

        [Fact]
        public void PublicContactHasAFunctionWhenOneOfItsGroupsGrantsIt()
        {
            var groups = new InstanceDic<long, PublicContactGroup>();
            var contacts = new InstanceDic<long, PublicContact>();
            // Group 1's weight is built from View and ViewItem, group 2's from ModifyItem and
            // AddItem; a contact gains ModifyItem only once it is in group 2, gets RemoveItem from
            // neither, and a contact in no group has nothing.
            Group(groups, contacts, 1, (int)FunctionWeight.View * (int)FunctionWeight.ViewItem);
            Group(groups, contacts, 2, (int)FunctionWeight.ModifyItem * (int)FunctionWeight.AddItem);
            var contact = new PublicContact(groups, new InstanceDic<long, Company>());
            contact.GroupsProxy.Add(1);
            Assert.False(contact.CheckPermission(FunctionWeight.ModifyItem));
            contact.GroupsProxy.Add(2);
            Assert.True(contact.CheckPermission(FunctionWeight.ModifyItem));
            Assert.False(contact.CheckPermission(FunctionWeight.RemoveItem));
            Assert.False(new PublicContact(groups, new InstanceDic<long, Company>()).CheckPermission(FunctionWeight.View));
        }

        [Fact]
        public void APublicContactOrCompanyCopiedAgainStandsOnlyInTheGroupsTheServerNames()
        {
            var contact = new PublicContact(new InstanceDic<long, PublicContactGroup>(), new InstanceDic<long, Company>());
            var company = new Company(new InstanceDic<long, CompanyGroup>(), new InstanceDic<long, PublicContact>());
            // The contact and the company are copied first with group 1 and then with group 2;
            // afterwards each must list only group 2.
            foreach (long group in new long[] { 1, 2 })
            {
                var contactS = new PublicContactS { Id = 10 };
                contactS.AddChild(new PublicContactGroupS { Id = group });
                contact.CopyFrom(contactS);
                var companyS = new CompanyS { Id = 20 };
                companyS.AddChild(new CompanyGroupS { Id = group });
                company.CopyFrom(companyS);
            }
            Assert.False(contact.GroupsProxy.Contains(1));
            Assert.False(company.GroupsProxy.Contains(1));
            Assert.Equal(1, contact.GroupsProxy.Count);
            Assert.Equal(1, company.GroupsProxy.Count);
        }

        [Fact]
        public void GroupsHoldTheirContactsAndTheDefaultGroupTheUngrouped()
        {
            var groups = new InstanceDic<long, PublicContactGroup>();
            var contacts = new InstanceDic<long, PublicContact>();
            PublicContactGroup group = Group(groups, contacts, 1, 1);
            // The default group reads the same contacts dictionary; contact 10 is in group 1 and
            // contact 11 in none, so each group lists exactly one.
            var defaultGroup = new PublicContactDefaultGroup(contacts);
            var member = new PublicContact(groups, new InstanceDic<long, Company>()) { Id = 10 };
            member.GroupsProxy.Add(1);
            var loose = new PublicContact(groups, new InstanceDic<long, Company>()) { Id = 11 };
            contacts.Add(10, member);
            contacts.Add(11, loose);
            Assert.Equal(new[] { member }, group.ItemsProxy.GetValues());
            Assert.Equal(new[] { loose }, defaultGroup.ItemsProxy.GetValues());
            Assert.Equal(1, defaultGroup.ItemsProxy.Count);
        }
    }
}
