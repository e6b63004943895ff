/*
 * Creates the login form and the contact-card form and checks that their icon, skin images, system
 * buttons and layout values load from resources. The password box must hold its hint in
 * DefaultString while its Text stays empty.
 */
using System.Drawing;
using System.Reflection;
using AlvaLix.ControlLib.Contact.Public;
using AlvaLix.Forms.Login;
using AlvaLix.Skin;
using Xunit;

namespace AlvaLix.Tests
{
    public class UiTests
    {
        static UiTests()
        {
            // The forms read the settings singletons: bind them to the tests' settings folder first.
            AlvaLix.Setting.InitialSettings.Instance.AppDataDirectory = EntitiesTests.DataDir;
        }

        [Fact]
        public void LoginFormLoadsItsSkinAndResourcesAndNeverReadsTheHintAsPassword()
        {
            using (LoginForm form = new LoginForm())
            {
                Assert.NotNull(form.Icon);
                Assert.NotNull(form.BacklightImg);
                Assert.Equal(FormSystemBtn.btnMiniAndbtnClose, form.FormSystemBtnSet);
                AlvaLix.Skin.TextBoxBase password = (AlvaLix.Skin.TextBoxBase)typeof(LoginForm)
                    .GetField("passwordTextBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal("请输入密码", password.DefaultString);
                // An empty Text with the hint only in DefaultString means the hint can't be read
                // back as a password.
                Assert.Equal("", password.Text);
            }
        }

        [Fact]
        public void ContactCardFormLoadsItsSkinAndResources()
        {
            ConatctCardForm card = ConatctCardForm.Instance;
            Assert.NotNull(card.Icon);
            Assert.Equal(new Point(12, 8), card.IconLocation);
            Assert.Equal(new Rectangle(10, 50, 10, 50), card.BacklightLTRB);
            // The card comes from Instance, so the test disposes it itself instead of relying on a
            // using block.
            card.Dispose();
        }
    }
}
