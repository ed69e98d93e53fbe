/*
 * Drives the first-start registration panel with an unregistered Ui and checks the AuthCheck value
 * the form stores. Cancel and confirm both lead to the intro, but only a valid confirm sends
 * SetUserInfo and stores 1. Each invalid entry yields one message and keeps the panel open. Fill
 * writes the form's fields directly, and the typed value goes into the free-entry email box.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace SeldeVel.Tests
{
    [Collection("service")]
    public class RegistrationTests
    {
        readonly Service service;

        public RegistrationTests(Service service)
        {
            this.service = service;
        }

        [Fact]
        public void FirstStartAsksToRegisterAndLaterGoesOnThroughTheIntroToTheMainMenu()
        {
            using (Ui ui = new Ui(registered: false))
            {
                Assert.True(ui.Control("pnlAuth").Visible);
                ui.Tap("btnAuthCancel1");
                Assert.True(ui.Control("pnlIntro").Visible);
                // The intro moves on by itself within 8 s. The main panel then holds eight
                // children besides one more.
                ui.Until(() => ui.Control("pnlMain").Visible, 8000);
                Assert.Equal(8, ui.Control("pnlMain").Controls.Count - 1);
                Assert.Equal(0, Registry.GetValue(Ui.Key, "AuthCheck", 0));
            }
        }

        [Fact]
        public void ConfirmSendsTheUserAndStoresTheRegistration()
        {
            using (Ui ui = new Ui(registered: false))
            {
                Fill(ui, "홍길동", "1234", "5678", "gildong", "nate.com");
                ui.Tap("btnAuthConfirm1");
                Assert.True(ui.Control("pnlIntro").Visible);
                // The phone number joins the 010 prefix with both typed parts, and the email joins
                // id and domain with @.
                Assert.Contains("SetUserInfo name=홍길동 | email=gildong@nate.com | phoneNumber=010-1234-5678", service.RecordsText);
                Assert.Equal(1, Registry.GetValue(Ui.Key, "AuthCheck", 0));
            }
        }

        [Theory]
        [InlineData("", "1234", "5678", "id", "nate.com", "", "이름을 입력하세요")]
        [InlineData("이름", "1234", "5678", "", "nate.com", "", "이메일을 선택하세요")]
        [InlineData("이름", "", "5678", "id", "nate.com", "", "전화번호를 입력하세요")]
        [InlineData("이름", "1234", "", "id", "nate.com", "", "전화번호를 입력하세요")]
        [InlineData("이름", "1234", "5678", "id", "메일선택", "", "이메일을 선택하세요")]
        [InlineData("이름", "1234", "5678", "id", "직접입력", "", "이메일을 입력하세요")]
        [InlineData("이름", "1234", "5678", "id", "직접입력", "example", "이메일을 입력하세요")]
        [InlineData("이름", "12a4", "5678", "id", "nate.com", "", "숫자만 입력 가능합니다")]
        [InlineData("이름", "1234", "56-8", "id", "nate.com", "", "숫자만 입력 가능합니다")]
        public void EachWrongFieldGivesItsMessageAndStaysOnTheForm(string name, string phone1, string phone2, string id, string domain, string typed, string message)
        {
            using (Ui ui = new Ui(registered: false))
            {
                Fill(ui, name, phone1, phone2, id, domain);
                ui.Control("txtAuthEmail2").Text = typed;
                ui.Tap("btnAuthConfirm1");
                // Exactly one message appears, so the first failed check ends the confirm. An
                // empty id counts as an unselected email, and direct entry rejects "example" as
                // well as empty text.
                Assert.Equal(new[] { message }, ui.Messages);
                Assert.True(ui.Control("pnlAuth").Visible);
                Assert.Equal(0, Registry.GetValue(Ui.Key, "AuthCheck", 0));
            }
        }

        [Fact]
        public void FocusOnATextBoxSwitchesTheLayoutForTheSoftKeyboard()
        {
            using (Ui ui = new Ui(registered: false))
            {
                Control name = ui.Control("txtAuthName");
                int closed = name.Top;
                ui.Raise(name, "OnGotFocus", System.EventArgs.Empty);
                // Focus lifts the field to top 0x33 for the soft keyboard, and losing focus
                // restores its original top.
                Assert.Equal(0x33, name.Top);
                ui.Raise(name, "OnLostFocus", System.EventArgs.Empty);
                Assert.Equal(closed, name.Top);
            }
        }

        static void Fill(Ui ui, string name, string phone1, string phone2, string id, string domain)
        {
            ui.Control("txtAuthName").Text = name;
            ui.Control("txtAuthPhoneNumber1").Text = phone1;
            ui.Control("txtAuthPhoneNumber2").Text = phone2;
            ui.Control("txtAuthEmail1").Text = id;
            ComboBox domains = ui.Find<ComboBox>("cbAuthEmail2");
            // IndexOf gives -1 for a domain that is not listed, and setting SelectedIndex to -1
            // leaves nothing selected.
            domains.SelectedIndex = domains.Items.IndexOf(domain);
        }
    }
}
