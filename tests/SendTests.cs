/*
 * Tests sending a mail that carries File Links to a.txt and b.txt from alice's docs folder.
 * WithLinkedMail opens a new mail, inserts both links through the ribbon, optionally adds
 * recipients, and then clicks Send while sendScript's steps handle the prompt that follows. Sent
 * copies go to a Sent folder under the server's data directory, which Sent reads back. The cases
 * check the readers, expiry and passcode stored with each link, that the chosen expiry is saved,
 * and that cancelling, an empty passcode or being signed out leaves the mail unsent.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OutlookHost;
using Xunit;
using Settings = TelteTia.Properties.Settings;

namespace TelteTia.Tests
{
    public class SendTests
    {
        /// <summary>Inserts File Links to both files of the account's docs folder through the ribbon.</summary>
        private static Ui InsertTwoLinks(Ui ui)
        {
            // Only b.txt is polled for after expanding; both files are children of the same
            // expanded docs node.
            return ui.Then(() => Ui.Find("LinkInsertion") != null && LinkTests.Node("docs") != null)
                .On("LinkInsertion", d => LinkTests.Node("docs").Expand())
                .Then(() => LinkTests.Node("docs/b.txt") != null)
                .On("LinkInsertion", d =>
                {
                    foreach (string file in new[] { "docs/a.txt", "docs/b.txt" })
                    {
                        // Each file is selected with a left click before fileLinkBut inserts a
                        // link for it.
                        SettingsTests.ClickNode(d, "filesTree", "filesTree_NodeMouseClick", LinkTests.Node(file), MouseButtons.Left);
                        Ui.Click(d, "fileLinkBut");
                    }
                    Ui.Click(d, "closeBut");
                });
        }

        private static void WithLinkedMail(TestServer server, Action<Ui> sendScript, Action<ComposeWindow> addRecipients = null)
        {
            using (Ui ui = new Ui())
            {
                HostApplication app = StartTests.StartHost(ui);
                // SentFolder is set before the mail exists, so a sent copy lands where Sent looks.
                app.SentFolder = Path.Combine(server.Data, "Sent");
                ComposeWindow mail = app.HostInspectors.NewMail();
                InsertTwoLinks(ui);
                LinkTests.ClickRibbon(mail, "linkBut");
                // The first Finish waits for the insertion steps, so recipients and the send
                // prompt come only after both links are in the mail.
                ui.Finish();
                if (addRecipients != null) addRecipients(mail);
                sendScript(ui);
                mail.SendButton.PerformClick();
                ui.Finish();
                // A send that goes through can leave the window disposed, so Close is called only
                // when it is still open.
                if (!mail.IsDisposed) mail.Close();
                app.FirstExplorer.Close();
            }
        }

        private static TestServer ServerWithDocs()
        {
            TestServer server = new TestServer();
            Directory.CreateDirectory(Path.Combine(server.Server.Root("alice"), "docs"));
            File.WriteAllText(Path.Combine(server.Server.Root("alice"), "docs", "a.txt"), "a");
            File.WriteAllText(Path.Combine(server.Server.Root("alice"), "docs", "b.txt"), "b");
            server.SignedIn(server.Session());
            return server;
        }

        private static string[] Sent(TestServer server)
        {
            string folder = Path.Combine(server.Data, "Sent");
            // When the folder was never created, an empty array is returned so that Assert.Empty
            // holds when nothing was sent.
            return Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
        }

        [Fact]
        public void SendOpensTheLinksToEveryRecipientWithExpiryAndPasscode()
        {
            Ui.ResetAddIn();
            using (TestServer server = ServerWithDocs())
            {
                WithLinkedMail(server,
                    ui => ui.On("finalPrompt", p =>
                    {
                        // Index 3 of the days list is the 7-day choice, as expireDays and the
                        // stored expiry below confirm.
                        Ui.Get<ComboBox>(p, "daysComb").SelectedIndex = 3;
                        Ui.Get<CheckBox>(p, "passcodeCheck").Checked = true;
                        Ui.Get<TextBox>(p, "passcodeText").Text = "s3cret";
                        Ui.Click(p, "doneBut");
                    }),
                    mail =>
                    {
                        mail.To.Text = "carol@example.com";
                        mail.Mail.HostRecipients.Pick(HostAddressEntry.ExchangeUser("/o=corp/cn=dave", "dave@corp.example"));
                        // The distribution list holds an SMTP entry and a nested list with an
                        // Exchange user, so readers must be collected through both levels.
                        mail.Mail.HostRecipients.Pick(HostAddressEntry.DistributionList("team@corp.example",
                            HostAddressEntry.Smtp("erin@example.com"),
                            HostAddressEntry.DistributionList("inner@corp.example", HostAddressEntry.ExchangeUser("/o=corp/cn=frank", "frank@corp.example"))));
                    });
                Assert.Equal(2, server.Server.Stored.Links.Count);
                foreach (ScsServer.Server.Link link in server.Server.Stored.Links.Values)
                {
                    // Each link's reader is a comma-joined list of the four member SMTP addresses.
                    // It is sorted before comparing, and neither list's own address appears in it.
                    Assert.Equal(new[] { "carol@example.com", "dave@corp.example", "erin@example.com", "frank@corp.example" }, link.reader.Split(',').OrderBy(r => r));
                    Assert.Equal(Expiry(7), link.expireTime);
                    Assert.Equal("s3cret", link.token);
                }
                string sent = File.ReadAllText(Sent(server).Single());
                // The sent copy must not contain the SCSUpdate marker or the link footer, but each
                // link URL must still be there, closed by a quote.
                Assert.DoesNotContain("SCSUpdate=true", sent);
                Assert.DoesNotContain(SCSglobals.SCSLinkFooter, sent);
                foreach (ScsServer.Server.Link link in server.Server.Stored.Links.Values)
                    Assert.Contains("http://127.0.0.1/link.php/alice/page/" + link.id + "\"", sent);
                // Reload reads the saved settings again, so 7 shows that the choice was stored and
                // not only held in memory.
                Settings.Default.Reload();
                Assert.Equal(7, Settings.Default.expireDays);
            }
        }

        /// <summary>The server's expiry time for a link that ends that many days from today.</summary>
        private static int Expiry(int days)
        {
            // The expiry is the end of the day that many days ahead, at 23:59:59, moved back 8
            // hours. For 7 days, that is 15:59:59 on the seventh day from today, counted in
            // seconds from 1970-01-01.
            DateTime day = DateTime.Now.Date.AddDays(days).AddHours(23).AddMinutes(59).AddSeconds(59).AddHours(-8);
            return (int)(day - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        [Fact]
        public void AnExpiryThatIsNoItemOfTheListIsKept()
        {
            Ui.ResetAddIn();
            using (TestServer server = ServerWithDocs())
            {
                // 2 is not one of the days list's choices, and the prompt is closed without
                // touching it, so the stored links must still get a 2-day expiry.
                Settings.Default.expireDays = 2;
                WithLinkedMail(server, ui => ui.On("finalPrompt", p => Ui.Click(p, "doneBut")), mail => mail.To.Text = "carol@example.com");
                Assert.Single(Sent(server));
                Assert.All(server.Server.Stored.Links.Values, l => Assert.Equal(Expiry(2), l.expireTime));
            }
        }

        [Fact]
        public void CancelOrAnEmptyPasscodeKeepsTheMail()
        {
            Ui.ResetAddIn();
            using (TestServer server = ServerWithDocs())
            {
                // An empty passcode with the box ticked shows the passcode-empty box and leaves
                // the prompt open, so the next step can cancel it.
                WithLinkedMail(server, ui => ui
                    .On("finalPrompt", p => { Ui.Get<CheckBox>(p, "passcodeCheck").Checked = true; Ui.Get<TextBox>(p, "passcodeText").Text = ""; Ui.Click(p, "doneBut"); })
                    .Box(SCSStrings.setting_passcode_empty)
                    .On("finalPrompt", p => Ui.Click(p, "cancelBut")),
                    mail => mail.To.Text = "carol@example.com");
                Assert.Empty(Sent(server));
                // After cancelling, the links still have only alice as reader, so no reader update
                // reached the server.
                Assert.All(server.Server.Stored.Links.Values, l => Assert.Equal("alice", l.reader));
            }
        }

        [Fact]
        public void SignedOutTheWarningOffersSignInAndTheMailStays()
        {
            Ui.ResetAddIn();
            using (TestServer server = ServerWithDocs())
            {
                bool signIn = false;
                WithLinkedMail(server, ui =>
                {
                    // isLogin is cleared inside the script, after the links were inserted and
                    // before Send is clicked.
                    Settings.Default.isLogin = false;
                    // Answering the warning Yes must open the main window; the flag records this
                    // before the window is closed.
                    ui.Box(DialogResult.Yes, "login ObbeTor").On("SCSMain", m => { signIn = true; m.Close(); });
                });
                Assert.True(signIn);
                Assert.Empty(Sent(server));
            }
        }
    }
}
