/*
 * Drives the upload button of a compose window against an in-process TestServer. The open-file
 * dialog, the folder choice and the message boxes are scripted as Ui steps. Afterwards the tests
 * check the files, links and sessions on the server and the login in the settings. Each test
 * resets the settings, signs alice in with a fresh session and hands its script to
 * LinkTests.WithCompose.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Settings = TelteTia.Properties.Settings;

namespace TelteTia.Tests
{
    public class UploadTests
    {
        private static string LocalFile(string name, int size)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            byte[] bytes = new byte[size];
            // Seeding with the size gives the same bytes for the same size. The fixed name in the
            // temp folder means a later call overwrites the file.
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>Types the file's path into the open-file dialog and presses Open.</summary>
        private static Ui ChooseFile(Ui ui, string path)
        {
            return ui.On("DialogForm", f =>
            {
                // The file dialog is reached through private fields of the dialog form and of
                // FileDialog, so this depends on the WinForms implementation the tests run on.
                object dialog = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                Func<string, object> field = n => typeof(FileDialog).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                ((ComboBox)field("fileNameComboBox")).Text = path;
                ((Button)field("openSaveButton")).PerformClick();
            });
        }

        /// <summary>True once the uploader has begun an upload on the server and is sending its chunks.</summary>
        private static bool Uploading(TestServer server)
        {
            Form uploader = Ui.Find("FileUploader");
            // The upload count only shows that an upload began. Callers that upload twice clear it
            // between the two runs.
            return uploader != null && Ui.Get<BackgroundWorker>(uploader, "backgroundWorker1").IsBusy && server.Server.Stored.Uploads.Count > 0;
        }

        [Fact]
        public void UploadAsksForTheFolderSendsTheFileInChunksAndPutsItsLinkIntoTheMail()
        {
            Ui.ResetAddIn();
            using (TestServer server = new TestServer("alice secret 1 1 1048576"))
            {
                Directory.CreateDirectory(Path.Combine(server.Server.Root("alice"), "docs"));
                server.SignedIn(server.Session());
                // 1536*1024+7 = 1,572,871 bytes, which is not a multiple of 1024*1024, unlike
                // exact.bin below.
                string local = LocalFile("big.bin", 1536 * 1024 + 7);
                // The folder step waits until the tree lists the docs folder created above before
                // clicking it. The last step waits for the stored link and the closed uploader.
                LinkTests.WithCompose("uploadBut", ui => ChooseFile(ui, local)
                    .Then(() => Ui.Find("UploadFolder") != null && SettingsTests.Child(SettingsTests.Root(Ui.Find("UploadFolder"), "folderTree"), "docs") != null)
                    .On("UploadFolder", d =>
                    {
                        SettingsTests.ClickNode(d, "folderTree", "folderTree_NodeMouseClick", SettingsTests.Child(SettingsTests.Root(d, "folderTree"), "docs"), MouseButtons.Left);
                        Ui.Click(d, "doneBut");
                    })
                    .Then(() => server.Server.Stored.Links.Count == 1 && Ui.Find("FileUploader") == null),
                    mail =>
                    {
                        Assert.Equal(File.ReadAllBytes(local), File.ReadAllBytes(Path.Combine(server.Server.Root("alice"), "docs", "big.bin")));
                        ScsServer.Server.Link link = server.Server.Stored.Links.Values.Single();
                        Assert.Equal("/docs/big.bin", link.filePath);
                        // The ampersand in the link appears as &amp; because it is matched inside
                        // the HTML body.
                        Assert.Contains("http://127.0.0.1/link.php/alice/page/" + link.id + "&amp;SCSUpdate=true", mail.Mail.HTMLBody);
                        Assert.Contains(">big.bin</a>", mail.Mail.HTMLBody);
                    });

                // Without the question the kept folder is used; a size that is a multiple of the
                // chunk size ends with an empty chunk.
                Settings.Default.promptUploadDir = false;
                Settings.Default.dirID = 0;
                string exact = LocalFile("exact.bin", 1024 * 1024);
                // Links.Count reaches 2 because the first upload's link is still stored.
                LinkTests.WithCompose("uploadBut", ui => ChooseFile(ui, exact)
                    .Then(() => server.Server.Stored.Links.Count == 2 && Ui.Find("FileUploader") == null));
                // With dirID 0 and no question asked, the file lands directly in alice's root.
                Assert.Equal(File.ReadAllBytes(exact), File.ReadAllBytes(Path.Combine(server.Server.Root("alice"), "exact.bin")));
            }
        }

        [Fact]
        public void CancelStopsTheUploadAndAnEndedSessionSignsOut()
        {
            Ui.ResetAddIn();
            using (TestServer server = new TestServer("alice secret 1 1 1048576"))
            {
                server.SignedIn(server.Session());
                Settings.Default.promptUploadDir = false;
                // A 24 MiB file keeps the upload running long enough for the script to act while
                // chunks are still being sent.
                string local = LocalFile("huge.bin", 24 * 1024 * 1024);
                LinkTests.WithCompose("uploadBut", ui => ChooseFile(ui, local)
                    .Then(() => Uploading(server))
                    .On("FileUploader", u => Ui.Click(u, "cancelBut"))
                    .Box("Upload is cancelled."));
                Assert.Empty(Directory.GetFileSystemEntries(server.Server.Root("alice")));
                // Without this, Uploading would see the cancelled upload and treat the next run as
                // begun too early.
                server.Server.Stored.Uploads.Clear();

                // Remove returns true only while the session exists, so this step ends the session
                // once, mid-upload. The box that follows must then carry the session-expired text.
                LinkTests.WithCompose("uploadBut", ui => ChooseFile(ui, local)
                    .Then(() => Uploading(server) && server.Server.Stored.Sessions.Remove(Settings.Default.sid))
                    .Box(SCSStrings.retcode_session_expire));
                Assert.False(Settings.Default.isLogin);
                Assert.Empty(Directory.GetFileSystemEntries(server.Server.Root("alice")));
            }
        }

        [Fact]
        public void AServerThatCannotBeReachedEndsTheUploadWithAMessage()
        {
            Ui.ResetAddIn();
            using (TestServer server = new TestServer("alice secret 1 1 1048576"))
            {
                server.SignedIn(server.Session());
                Settings.Default.promptUploadDir = false;
                string local = LocalFile("huge.bin", 24 * 1024 * 1024);
                // FreePort's listener is stopped before it returns, so nothing listens on that
                // port and requests to this URL fail.
                string down = "127.0.0.1:" + TestServer.FreePort() + "/web.php/1/alice";
                // Lost while the chunks go: the chunk's error, then the upload is cancelled.
                LinkTests.WithCompose("uploadBut", ui => ChooseFile(ui, local)
                    .Then(() => Uploading(server) && (Settings.Default.baseURL = down) != null)
                    .Box(DialogResult.OK)
                    .Box("Upload is cancelled."));
                // Lost before it begins: the begin call's plain message ends it.
                server.SignedIn(server.Session());
                // SignedIn above restored the live URL and made a new session. The URL is switched
                // back before the file is chosen, so the very first request fails.
                LinkTests.WithCompose("uploadBut", ui => { Settings.Default.baseURL = down; ChooseFile(ui, local)
                    .Box(DialogResult.OK)
                    .Box("An error occurred while uploading, msg: cannot create request"); });
            }
        }
    }
}
