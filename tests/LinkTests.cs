/*
 * Tests the link dialog that a compose window's ribbon button opens, run against a TestServer
 * whose file root for alice holds a docs folder with report.pdf and a Public folder with pub.txt.
 * WithCompose starts the host, opens a new mail, hands the Ui to a script, clicks the named ribbon
 * button and, once Finish returns, passes the mail to an optional check. Node walks the dialog's
 * tree by a slash-separated path, and Click raises the tree's own mouse handler on the node it
 * finds. The cases cover inserting a file link and a public link, refusal without permission, the
 * main window opening instead of the dialog, and a session that ends while the dialog is open.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using OutlookHost;
using Xunit;
using Settings = TelteTia.Properties.Settings;

namespace TelteTia.Tests
{
    public class LinkTests
    {
        /// <summary>Starts the host, opens a new mail, clicks a button of its ObbeTor ribbon group while the steps run.</summary>
        internal static void WithCompose(string ribbonButton, Action<Ui> script, Action<ComposeWindow> check = null)
        {
            using (Ui ui = new Ui())
            {
                HostApplication app = StartTests.StartHost(ui);
                ComposeWindow mail = app.HostInspectors.NewMail();
                // The script gets the Ui before the ribbon click, so whatever it sets up is
                // already in place when the click opens its dialogs.
                script(ui);
                ClickRibbon(mail, ribbonButton);
                ui.Finish(60000);
                // check is called only after Finish, so it reads the mail as the queued steps left
                // it.
                if (check != null) check(mail);
                mail.Close();
                app.FirstExplorer.Close();
            }
        }

        /// <summary>A click on a button of the compose window's ObbeTor ribbon group.</summary>
        internal static void ClickRibbon(ComposeWindow mail, string button)
        {
            // Buttons are searched across every ToolStrip of the window, and Single throws when no
            // item or more than one item carries that name.
            mail.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Name == button).PerformClick();
        }

        /// <summary>The node at that path in the link dialog's tree, or null.</summary>
        internal static TreeNode Node(string path)
        {
            // The walk starts at the tree's first root node, and the dialog's folders are children
            // of that node.
            TreeNode node = SettingsTests.Root(Ui.Find("LinkInsertion"), "filesTree");
            // Empty parts are skipped, so "" or "/" gives the root itself. For "docs/report.pdf"
            // the walk goes root, then docs, then report.pdf; Child passes null along, so a
            // missing docs gives null instead of an exception.
            foreach (string part in path.Split('/').Where(p => p != "")) node = SettingsTests.Child(node, part);
            return node;
        }

        private static void Click(Form dialog, string path, MouseButtons button)
        {
            // The handler is called through reflection with a click on the found node; a path that
            // does not resolve passes a null node.
            SettingsTests.ClickNode(dialog, "filesTree", "filesTree_NodeMouseClick", Node(path), button);
        }

        private static TestServer ServerWithFiles()
        {
            TestServer server = new TestServer();
            string root = server.Server.Root("alice");
            Directory.CreateDirectory(Path.Combine(root, "docs"));
            Directory.CreateDirectory(Path.Combine(root, "Public"));
            // The 2048 zero bytes are what the mail later shows as "(2 KB)".
            File.WriteAllBytes(Path.Combine(root, "docs", "report.pdf"), new byte[2048]);
            File.WriteAllText(Path.Combine(root, "Public", "pub.txt"), "public");
            server.SignedIn(server.Session());
            return server;
        }

        [Fact]
        public void InsertLinkLoadsTheTreeAndPutsFileAndPublicLinksIntoTheMail()
        {
            Ui.ResetAddIn();
            using (TestServer server = ServerWithFiles())
            {
                WithCompose("linkBut", ui => ui
                    .Then(() => Ui.Find("LinkInsertion") != null && Node("docs") != null)
                    .On("LinkInsertion", d =>
                    {
                        // The two top-level folders must be listed in this order, Public before
                        // docs.
                        Assert.Equal(new[] { "Public", "docs" }, SettingsTests.Root(d, "filesTree").Nodes.Cast<TreeNode>().Select(n => n.Text));
                        // Expanding docs is what makes its children appear, so the next step polls
                        // until report.pdf is there.
                        Node("docs").Expand();
                    })
                    .Then(() => Node("docs/report.pdf") != null)
                    .On("LinkInsertion", d => { Click(d, "docs/report.pdf", MouseButtons.Left); Ui.Click(d, "fileLinkBut"); Node("Public").Expand(); })
                    .Then(() => Node("Public/pub.txt") != null)
                    .On("LinkInsertion", d => { Click(d, "Public/pub.txt", MouseButtons.Left); Ui.Click(d, "publicBut"); Ui.Click(d, "closeBut"); }),
                    mail =>
                    {
                        // Only one link record is stored on the server, so the public link
                        // inserted for pub.txt creates none; the file link's reader is the
                        // signed-in account.
                        ScsServer.Server.Link link = server.Server.Stored.Links.Values.Single();
                        Assert.Equal("/docs/report.pdf", link.filePath);
                        Assert.Equal("alice", link.reader);
                        string html = mail.Mail.HTMLBody;
                        // The expected URL goes through HtmlEncode because the body stores its "&"
                        // encoded.
                        Assert.Contains(WebUtility.HtmlEncode("http://127.0.0.1/link.php/alice/page/" + link.id + "&SCSUpdate=true"), html);
                        Assert.Contains(">report.pdf</a>", html);
                        Assert.Contains("(2 KB)", html);
                        // The public link carries the server's port in its URL, while the file
                        // link URL checked above carries none.
                        Assert.Contains("http://127.0.0.1:" + server.Port + "/public/alice/Public/pub.txt", html);
                        // pub.txt was inserted after report.pdf yet must come first in the body.
                        Assert.True(html.IndexOf("pub.txt") < html.IndexOf("report.pdf"));
                    });
            }
        }

        [Fact]
        public void InsertLinkIsRefusedWithoutPermissionAndOpensSignInWhenSignedOut()
        {
            Ui.ResetAddIn();
            // With both link policies at 0, the click is expected to raise the no-permission box
            // instead of the dialog.
            Settings.Default.fileLinkPolicy = Settings.Default.publicLinkPolicy = 0;
            WithCompose("linkBut", ui => ui.Box(SCSStrings.error_no_permission_to_filelink));
            // The second run uses a fresh reset and no TestServer; it expects the main window to
            // open, and the flag proves this before the window is closed.
            Ui.ResetAddIn();
            bool opened = false;
            WithCompose("linkBut", ui => ui.On("SCSMain", m => { opened = true; m.Close(); }));
            Assert.True(opened);
        }

        [Fact]
        public void ARightClickWithoutMenuIsRefusedAndAnEndedSessionSignsOut()
        {
            Ui.ResetAddIn();
            using (TestServer server = ServerWithFiles())
            {
                // Only the file-link policy is cleared, so a right click on docs is refused with
                // the no-permission box.
                Settings.Default.fileLinkPolicy = 0;
                WithCompose("linkBut", ui => ui
                    .Then(() => Ui.Find("LinkInsertion") != null && Node("docs") != null)
                    .On("LinkInsertion", d => Click(d, "docs", MouseButtons.Right))
                    .Box(SCSStrings.error_no_permission_to_filelink)
                    .On("LinkInsertion", d => { server.Server.Stored.Sessions.Clear(); Node("docs").Expand(); })
                    .Box(SCSStrings.retcode_session_expire)
                    .Then(() => Ui.Find("LinkInsertion") == null));
                // After the ended session, the add-in is left signed out.
                Assert.False(Settings.Default.isLogin);
            }
        }
    }
}
