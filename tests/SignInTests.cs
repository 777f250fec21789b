/*
 * Tests signing in and out through the main window against a TestServer. A first run checks input
 * errors before a successful sign-in, then checks the registered device and the usage and level
 * fetched afterwards. Later runs sign in and out with loginBut, a logout made while the level
 * fetch waits must still end the session, start-up checks the saved session, and an unknown saved
 * device is dropped. WithObbeTorWindow queues the script on the Ui before clicking the host's
 * button. OnLookup hooks into the server's session dictionary so that a step can act at the moment
 * the server looks up a session.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using OutlookHost;
using Xunit;
using Settings = TelteTia.Properties.Settings;

namespace TelteTia.Tests
{
    public class SignInTests
    {
        private static void Fill(Form main, string field, string text) { Ui.Get<TextBox>(main, field).Text = text; }

        private static void Page(Form main, int index) { Ui.Get<TabControl>(main, "tabControl1").SelectedIndex = index; }

        /// <summary>Opens the ObbeTor window from the host's button, runs the steps, and closes host and window.</summary>
        internal static void WithObbeTorWindow(Action<Ui> script)
        {
            using (Ui ui = new Ui())
            {
                HostApplication app = StartTests.StartHost(ui);
                script(ui);
                StartTests.ObbeTorButton(app).PerformClick();
                ui.Finish(60000);
                app.FirstExplorer.Close();
            }
        }

        [Fact]
        public void FirstRunRefusesBadInputThenSignsInRegistersTheDeviceAndFetchesUsageAndLevel()
        {
            Ui.ResetAddIn();
            using (TestServer server = new TestServer())
            {
                // 512 × 1024 zero bytes give a usage of 512 against the quota of 1024, which is
                // the 50 percent checked in the pie and the 512 checked in fileUsage.
                File.WriteAllBytes(Path.Combine(server.Server.Root("alice"), "half.bin"), new byte[512 * 1024]);
                // The steps hit each error in turn: an empty port gives not-fill-all, "80a" gives
                // the port-format box, and a wrong password gives the server's message. The port
                // is fixed on page 0, where serverText and portText are.
                WithObbeTorWindow(ui => ui.On("SCSMain", m => { Fill(m, "serverText", "127.0.0.1"); Fill(m, "portText", ""); Ui.Click(m, "applyBut"); })
                  .On("SCSMain", m => { Fill(m, "userText", "alice"); Fill(m, "pwdText", "secret"); Ui.Click(m, "applyBut"); })
                  .Box(SCSStrings.login_error_not_fill_all)
                  .On("SCSMain", m => { Page(m, 0); Fill(m, "portText", "80a"); Ui.Click(m, "applyBut"); })
                  .On("SCSMain", m => { Fill(m, "userText", "alice"); Fill(m, "pwdText", "secret"); Ui.Click(m, "applyBut"); })
                  .Box(SCSStrings.login_error_port_format)
                  .On("SCSMain", m => { Page(m, 0); Fill(m, "portText", server.Port.ToString()); Ui.Click(m, "applyBut"); })
                  .On("SCSMain", m => { Fill(m, "userText", "alice"); Fill(m, "pwdText", "wrong"); Ui.Click(m, "applyBut"); })
                  .Box("Wrong user name or password")
                  .On("SCSMain", m => { Fill(m, "userText", "alice"); Fill(m, "pwdText", "secret"); Ui.Click(m, "applyBut"); })
                  .Box(SCSStrings.message_login_successed_first)
                  .Then(() => Settings.Default.publicLinkPolicy == 0 && Settings.Default.quota == 1024)
                  .On("SCSMain", m =>
                  {
                      // A successful first sign-in leaves the window on tab 2.
                      Assert.Equal(2, Ui.Get<TabControl>(m, "tabControl1").SelectedIndex);
                      // thePieInfo is read as an array whose element 1 holds the used share in a
                      // percentage field, which is read by reflection.
                      Array pie = Ui.Get<Array>(m, "thePieInfo");
                      object used = pie.GetValue(1);
                      Assert.Equal(50f, (float)used.GetType().GetField("percentage").GetValue(used));
                      m.Close();
                  }));
                Assert.True(Settings.Default.isLogin);
                Assert.False(Settings.Default.isFirstTime);
                string device = server.Server.Stored.Devices["alice"].Single();
                // DID stores the device id the server registered, as a serialized list with one
                // "alice|id" entry.
                Assert.Equal(new List<string> { "alice|" + device }, SCSglobals.Deserialize<List<string>>(Settings.Default.DID));
                Assert.Equal(512f, Settings.Default.fileUsage);
                Assert.Equal(1, Settings.Default.fileLinkPolicy);
            }
        }

        [Fact]
        public void LaterRunsSignInWithLoginAndOutWithLogout()
        {
            Ui.ResetAddIn();
            using (TestServer server = new TestServer())
            {
                // A saved account without a session, so loginBut has to sign in; the second click
                // on the same button signs out.
                server.SignedIn(null);
                WithObbeTorWindow(ui => ui.On("SCSMain", m => { Fill(m, "pwdText", "secret"); Ui.Click(m, "loginBut"); })
                  .Box(SCSStrings.message_login_successed)
                  .Then(() => server.Server.Stored.Sessions.Count == 1 && Settings.Default.quota == 1024 && Settings.Default.publicLinkPolicy == 0)
                  .On("SCSMain", m => { Assert.True(Settings.Default.isLogin); Ui.Click(m, "loginBut"); })
                  .Box(SCSStrings.message_logout)
                  .On("SCSMain", m => m.Close()));
                Assert.Empty(server.Server.Stored.Sessions);
                Assert.False(Settings.Default.isLogin);
                // Signing out clears the saved session id to an empty string.
                Assert.Equal("", Settings.Default.sid);
            }
        }

        /// <summary>Compares session ids as the server's own lookup does, and acts once on the next lookup.</summary>
        private sealed class OnLookup : IEqualityComparer<string>
        {
            public Action Once;
            public bool Equals(string a, string b) { return a == b; }
            /// <summary>
            /// The dictionary calls GetHashCode on every lookup. Once is taken and cleared before
            /// it runs, so the action fires only at the first lookup after it is set.
            /// </summary>
            public int GetHashCode(string s) { Action act = Once; Once = null; if (act != null) act(); return s.GetHashCode(); }
        }

        [Fact]
        public void LogoutWhileTheLevelIsFetchedEndsTheSession()
        {
            Ui.ResetAddIn();
            using (TestServer server = new TestServer())
            {
                server.SignedIn(server.Session());
                string live = Settings.Default.baseURL;
                Settings.Default.TTL = 3000;
                // Port 0 lets the system pick a free port. The listener is started but never
                // accepts a connection, so a request sent to it gets no answer.
                TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
                silent.Start();
                WithObbeTorWindow(ui =>
                {
                    // Once the usage call has reached the server, the server goes silent: the level fetch waits.
                    OnLookup hook = new OnLookup();
                    // The sessions are copied into a dictionary that uses the hook while Once is
                    // still null, since the copy hashes each key and would otherwise fire the
                    // action too early.
                    server.Server.Stored.Sessions = new Dictionary<string, string>(server.Server.Stored.Sessions, hook);
                    // The next request after this lookup goes to the silent listener instead of
                    // the server.
                    hook.Once = () => Settings.Default.baseURL = "127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/web.php/1/alice";
                    ui.Then(() => Ui.Find("SCSMain") != null && Ui.Get<BackgroundWorker>(Ui.Find("SCSMain"), "getLevelWorker").IsBusy)
                      .On("SCSMain", m => { Settings.Default.baseURL = live; Ui.Click(m, "loginBut"); })
                      .Box(SCSStrings.message_logout)
                      .Then(() => !Ui.Get<BackgroundWorker>(Ui.Find("SCSMain"), "getLevelWorker").IsBusy)
                      .On("SCSMain", m => m.Close());
                });
                silent.Stop();
                Assert.Empty(server.Server.Stored.Sessions);
                Assert.False(Settings.Default.isLogin);
            }
        }

        [Fact]
        public void StartChecksTheSavedSession()
        {
            using (TestServer server = new TestServer())
            {
                foreach (bool live in new[] { true, false })
                {
                    Ui.ResetAddIn();
                    // A live session must leave the add-in signed in, and the unknown id
                    // "forgotten" must leave it signed out; the button is enabled in both cases.
                    server.SignedIn(live ? server.Session() : "forgotten");
                    using (Ui ui = new Ui())
                    {
                        HostApplication app = StartTests.StartHost(ui);
                        Assert.Equal(live, Settings.Default.isLogin);
                        Assert.True(StartTests.ObbeTorButton(app).Enabled);
                        app.FirstExplorer.Close();
                    }
                }
            }
        }

        [Fact]
        public void AnUnknownDeviceIsDroppedAndSignsOut()
        {
            Ui.ResetAddIn();
            using (TestServer server = new TestServer())
            {
                server.SignedIn(server.Session());
                // Two saved devices, bob's 3 and alice's 999, where 999 is not registered on the
                // server, and needDID makes the add-in check the device.
                Settings.Default.DID = SCSglobals.Serialize(new List<string> { "bob|3", "alice|999" });
                Settings.Default.needDID = true;
                WithObbeTorWindow(ui => ui.Box(SCSStrings.retcode_no_device).On("SCSMain", m => m.Close()));
                Assert.False(Settings.Default.isLogin);
                // Only alice's entry is removed; bob's entry stays as it was.
                Assert.Equal(new List<string> { "bob|3" }, SCSglobals.Deserialize<List<string>>(Settings.Default.DID));
            }
        }
    }
}
