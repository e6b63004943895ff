/*
 * Drives alice's settings controls inside throwaway host forms and checks the effects outside
 * them. Values saved by the system settings page are read back through UserBaseSetting, a
 * signature and photo edited on her controls are fetched by bob as her vCard, and the status panel
 * moves her to Left when auto-away is on. Private members are reached by reflection, so renaming
 * them breaks these tests at run time, not at compile time.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.vcard;
using AlvaLix.Common.Setup.Self;
using AlvaLix.Common.Setup.Sys;
using AlvaLix.Entities;
using AlvaLix.Main;
using AlvaLix.Main.Header;
using AlvaLix.Services;
using AlvaLix.Setting;
using Xunit;
using static AlvaLix.Tests.ServiceFixture;

namespace AlvaLix.Tests
{
    /// <summary>
    /// The settings pages, the signature, the head photo and auto-away, as alice (the fixture) uses them.
    /// </summary>
    [Collection("Session")]
    public class SettingsTests
    {
        /// <summary>
        /// Shared session from the Session collection; its Connect opens extra accounts such as
        /// bob.
        /// </summary>
        private readonly ServiceFixture fixture;

        public SettingsTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field throws
        /// NullReferenceException at GetValue; a wrong T throws InvalidCastException.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void SystemSettingsSavedOnThePageAreReadBackByANewSettingsObject()
        {
            using (Form host = new Form())
            {
                SysSettingControl page = new SysSettingControl("基本设置");
                host.Controls.Add(page);
                host.Show();
                // These two values are what the asserts below expect back: sound off and a status
                // time of 7.
                Field<RadioButton>(page, "rbClose").Checked = true;
                Field<NumericUpDown>(page, "nudStatusTime").Value = 7;
                string error = null;
                Assert.True(page.Excute(ref error));
            }
            // Read after the host form is disposed, so the values come from the saved settings and
            // not from the page's controls.
            UserBaseSetting read = UserBaseSetting.GetInstance("alice");
            Assert.False(read.SoundOpen);
            Assert.Equal(7, read.StatusTime);
            // Puts sound back on in memory only; nothing here saves it.
            read.SoundOpen = true;
        }

        [Fact]
        public void SignatureAndHeadPhotoReachBob()
        {
            ManualResetEvent signed = new ManualResetEvent(false);
            // The handler fires only for alice's occupant carrying the new status text, so her
            // earlier presences don't end the wait.
            XmppClientConnection bob = fixture.Connect("bob", c => c.OnPresence += (sender, p) => { if (p.From.Resource == "alice" && p.Status == "on the road") signed.Set(); });
            // Joining the company room is what lets bob receive alice's room presence.
            bob.Send(new Presence { To = new Jid("1000000@conference.localhost/bob") });
            using (Form host = new Form())
            {
                SignatureControl1 signature = new SignatureControl1();
                MyselfPhotoControl photo = new MyselfPhotoControl("头像");
                host.Controls.AddRange(new Control[] { signature, photo });
                host.Show();
                TextBox text = Field<TextBox>(signature, "txtSignature");
                text.Visible = true;
                text.Text = "on the road";
                // EndEdit is private; calling it commits the text, which must reach bob as alice's
                // presence status.
                typeof(SignatureControl1).GetMethod("EndEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(signature, null);
                Assert.True(WaitFor(() => signed.WaitOne(0)));
                typeof(MyselfPhotoControl).GetMethod("SetPhoto", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(photo, new object[] { new Bitmap(20, 20) });
                string error = null;
                Assert.True(photo.Excute(ref error));
            }
            // Asked after the controls are gone, so both the signature and the photo must have
            // been stored in alice's vCard.
            IQ reply = bob.IqGrabber.SendIq(new VcardIq(IqType.get, new Jid("alice@localhost"), null));
            Assert.Equal("on the road", reply.Vcard.Signature);
            Assert.NotNull(reply.Vcard.Photo.Image);
            bob.Close();
        }

        [Fact]
        public void AnIdleUserTurnsAwayWhenAutoAwayIsOn()
        {
            UserBaseSetting setting = ManagerFacade.SessionManager.Myself.UserBaseSetting;
            setting.StatusSwitch = true;
            // Zero minutes: no input since the start is long enough.
            setting.StatusTime = 0;
            try
            {
                using (Form host = new Form())
                {
                    host.Controls.Add(new StatusPanel1());
                    host.Show();
                    Assert.True(WaitFor(() => ManagerFacade.SessionManager.Myself.OnlineState == OnlineStatus.Left));
                }
            }
            finally
            {
                // Runs even if the wait fails, so later tests in the collection find auto-away off
                // and alice online.
                setting.StatusSwitch = false;
                ManagerFacade.SessionManager.HandleNewState(OnlineStatus.Online);
            }
        }
    }
}
