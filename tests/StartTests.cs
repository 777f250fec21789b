/*
 * Starts the host with the add-in as a fresh process would, then checks what the add-in adds to
 * the first explorer window through the scripted Ui. StartHost queues the answer to the start-up
 * box before starting the host, so the timer answers it while Pump runs. The tests then queue
 * their own steps and call Finish, which fails on a step left undone or a box nobody expected.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OutlookHost;
using Xunit;

namespace TelteTia.Tests
{
    public class StartTests
    {
        internal static HostApplication StartHost(Ui ui)
        {
            // Under Mono the AxHost picture conversion fails and the add-in says so in a box.
            ui.Box(DialogResult.OK);
            Ui.UnloadAddIn();
            HostApplication app = HostApplication.Start();
            // If the box has not come within 10 seconds, its step stays first in the queue and
            // every step queued later waits behind it.
            Ui.Pump(() => ui.Done, 10000);
            return app;
        }

        internal static ToolStripItem ObbeTorButton(HostApplication app)
        {
            // Single throws unless exactly one item named ObbeTor is found across all visible
            // bars.
            return app.FirstExplorer.Bars.Where(b => b.Strip.Visible).SelectMany(b => b.Strip.Items.Cast<ToolStripItem>()).Single(i => i.Text == "ObbeTor");
        }

        [Fact]
        public void StartAddsTheButtonThatOpensTheObbeTorWindow()
        {
            Ui.ResetAddIn();
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft_Corporation", "SCSLog");
            // The folder is removed first, so its existence at the end shows that this run created
            // it.
            if (Directory.Exists(log)) Directory.Delete(log, true);
            using (Ui ui = new Ui())
            {
                HostApplication app = StartHost(ui);
                ToolStripItem button = ObbeTorButton(app);
                Assert.True(button.Enabled);
                bool opened = false;
                ui.On("SCSMain", f => { opened = true; f.Close(); });
                button.PerformClick();
                ui.Finish();
                Assert.True(opened);
                Assert.True(Directory.Exists(log));
                app.FirstExplorer.Close();
            }
        }

        [Fact]
        public void NewWindowIsActivatedByTheAddIn()
        {
            Ui.ResetAddIn();
            using (Ui ui = new Ui())
            {
                HostApplication app = StartHost(ui);
                app.FirstExplorer.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text == "New Window").PerformClick();
                ui.Finish();
                ExplorerWindow second = Application.OpenForms.OfType<ExplorerWindow>().Last();
                Assert.NotSame(app.FirstExplorer, second);
                Assert.Same(second, app.Active);
                second.Close();
                app.FirstExplorer.Close();
            }
        }
    }
}
