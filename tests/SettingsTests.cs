/*
 * Holds tree helpers that the link and send tests also use, together with tests of the main
 * window's settings page. Child and Root walk a TreeView's nodes by text, and ClickNode calls a
 * dialog's private NodeMouseClick handler through reflection, as if the tree raised it.
 * OpenSettingsPage waits for the values fetched after sign-in, then moves to the settings tab. The
 * tests choose an upload folder, make a new folder in it, apply passcode and expiry, and check
 * that an ended session closes the folder dialog and signs out.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Settings = TelteTia.Properties.Settings;

namespace TelteTia.Tests
{
    public class SettingsTests
    {
        internal static TreeNode Child(TreeNode node, string text)
        {
            // A null node gives null, so chained Child calls yield null at the first missing level
            // without throwing.
            return node == null ? null : node.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == text);
        }

        /// <summary>
        /// Nodes[0] throws when the tree has no node yet.
        /// </summary>
        internal static TreeNode Root(Form dialog, string tree) { return Ui.Get<TreeView>(dialog, tree).Nodes[0]; }

        /// <summary>A left or right click on a tree node, as the tree raises it.</summary>
        internal static void ClickNode(Form dialog, string tree, string handler, TreeNode node, MouseButtons button)
        {
            // The handler must be a non-public instance method declared on the dialog's type.
            // GetMethod returns null for a wrong name, and Invoke would then throw. The event
            // carries one click at coordinates 0,0.
            dialog.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(dialog, new object[] { Ui.Get<TreeView>(dialog, tree), new TreeNodeMouseClickEventArgs(node, button, 1, 0, 0) });
        }

        private static Ui OpenSettingsPage(Ui ui)
        {
            // The level fetch that follows usage ends last: its answer sets publicLinkPolicy.
            return ui.Then(() => Settings.Default.quota == 1024 && Settings.Default.publicLinkPolicy == 0)
                     .On("SCSMain", m => Ui.Get<TabControl>(m, "tabControl1").SelectedIndex = 2);
        }

        [Fact]
        public void ChooseFolderMakesAFolderAndKeepsTheChoiceAndApplyKeepsPasscodeAndExpiry()
        {
            Ui.ResetAddIn();
            using (TestServer server = new TestServer())
            {
                string root = server.Server.Root("alice");
                Directory.CreateDirectory(Path.Combine(root, "docs"));
                // The "why?" folder must appear in the dialog, and readme.txt must not, since only
                // folders are listed.
                Directory.CreateDirectory(Path.Combine(root, "why?"));
                File.WriteAllText(Path.Combine(root, "readme.txt"), "not a folder");
                server.SignedIn(server.Session());
                Settings.Default.promptUploadDir = false;
                string chosen = null;
                SignInTests.WithObbeTorWindow(ui => OpenSettingsPage(ui)
                    .On("SCSMain", m => Ui.Click(m, "folderSelectBut"))
                    .Then(() => Ui.Find("UploadFolder") != null && Child(Root(Ui.Find("UploadFolder"), "folderTree"), "docs") != null)
                    .On("UploadFolder", d =>
                    {
                        Assert.Equal(new[] { "docs", "why?" }, Root(d, "folderTree").Nodes.Cast<TreeNode>().Select(n => n.Text));
                        Child(Root(d, "folderTree"), "docs").Expand();
                    })
                    .Then(() => Child(Child(Root(Ui.Find("UploadFolder"), "folderTree"), "docs"), SCSStrings.label_empty) != null)
                    .On("UploadFolder", d =>
                    {
                        // The right click on docs opens the menu whose menu_newFolder item starts
                        // the new-folder dialog.
                        ClickNode(d, "folderTree", "folderTree_NodeMouseClick", Child(Root(d, "folderTree"), "docs"), MouseButtons.Right);
                        Ui.Get<ToolStripMenuItem>(d, "menu_newFolder").PerformClick();
                    })
                    .On("newFolder", n => { Ui.Get<TextBox>(n, "folderNameText").Text = "reports"; Ui.Click(n, "doneBut"); })
                    .Box("new folder named: reports")
                    .Then(() => Child(Child(Root(Ui.Find("UploadFolder"), "folderTree"), "docs"), "reports") != null)
                    .On("UploadFolder", d =>
                    {
                        ClickNode(d, "folderTree", "folderTree_NodeMouseClick", Child(Child(Root(d, "folderTree"), "docs"), "reports"), MouseButtons.Left);
                        Ui.Click(d, "doneBut");
                    })
                    .On("SCSMain", m =>
                    {
                        // chosenFolderText shows the server path of the choice, "/docs/reports".
                        chosen = Ui.Get<TextBox>(m, "chosenFolderText").Text;
                        Ui.Get<CheckBox>(m, "codeCheck").Checked = true;
                        Ui.Get<TextBox>(m, "passcodeText").Text = "1234";
                        // Index 3 applies as 7 days.
                        Ui.Get<ComboBox>(m, "daysComb").SelectedIndex = 3;
                        Ui.Click(m, "applyBut");
                        Assert.True(Settings.Default.usePasscode);
                        Assert.Equal("1234", Settings.Default.passCode);
                        Assert.Equal(7, Settings.Default.expireDays);
                        // Typed text that is not one of the list's choices leaves expireDays at
                        // the 7 already applied.
                        Ui.Get<ComboBox>(m, "daysComb").Text = "a week";
                        Ui.Click(m, "applyBut");
                        Assert.Equal(7, Settings.Default.expireDays);
                        // Applying with the passcode box ticked and an empty passcode shows the
                        // passcode-empty box.
                        Ui.Get<TextBox>(m, "passcodeText").Text = "";
                        Ui.Click(m, "applyBut");
                    })
                    .Box(SCSStrings.setting_passcode_empty)
                    .On("SCSMain", m =>
                    {
                        // After that box, both the check box and the saved usePasscode setting are
                        // off.
                        Assert.False(Ui.Get<CheckBox>(m, "codeCheck").Checked);
                        Assert.False(Settings.Default.usePasscode);
                        Ui.Click(m, "folderSelectBut");
                    })
                    .Then(() => Ui.Find("UploadFolder") != null && Child(Root(Ui.Find("UploadFolder"), "folderTree"), "docs") != null)
                    .On("UploadFolder", d =>
                    {
                        // Selecting the root and then cancelling must leave the earlier choice, as
                        // the dirPath assertion below checks.
                        ClickNode(d, "folderTree", "folderTree_NodeMouseClick", Root(d, "folderTree"), MouseButtons.Left);
                        Ui.Click(d, "cancelBut");
                    })
                    .On("SCSMain", m => m.Close()));
                Assert.True(Directory.Exists(Path.Combine(root, "docs", "reports")));
                Assert.Equal("/docs/reports", chosen);
                Assert.Equal("/docs/reports", Settings.Default.dirPath);
                // dirID must match the id the server gave to alice's /docs/reports.
                Assert.Equal(server.Server.Stored.FileIds.Single(p => p.Value == "alice:/docs/reports").Key, Settings.Default.dirID.ToString());
            }
        }

        [Fact]
        public void AnEndedSessionClosesTheFolderDialogAndSignsOut()
        {
            Ui.ResetAddIn();
            using (TestServer server = new TestServer())
            {
                server.SignedIn(server.Session());
                Settings.Default.promptUploadDir = false;
                SignInTests.WithObbeTorWindow(ui => OpenSettingsPage(ui)
                    .On("SCSMain", m => { server.Server.Stored.Sessions.Clear(); Ui.Click(m, "folderSelectBut"); })
                    .Box(SCSStrings.retcode_session_expire)
                    .Then(() => Ui.Find("UploadFolder") == null)
                    .On("SCSMain", m => m.Close()));
                Assert.False(Settings.Default.isLogin);
            }
        }
    }
}
