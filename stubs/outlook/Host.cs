// Stand-in for Outlook, which does not exist here: the application, its explorer and compose
// windows and their command bars, implementing the Outlook and Office interfaces that the add-in
// declares, with the members that it calls. It loads the real add-in through the VSTO runtime
// stand-in (stubs/vsto). Like that one it is compiled into the add-in's assembly: the interfaces
// are embedded interop types, which no other assembly can see or implement, and Mono has no type
// equivalence. Program.cs, the exe OutlookHost, is the add-in's start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public sealed class HostApplication : Outlook.Application, IServiceProvider
    {
        private readonly HostExplorers explorers;
        private readonly HostInspectors inspectors;

        private HostApplication()
        {
            explorers = new HostExplorers(this);
            inspectors = new HostInspectors(this);
            SentFolder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OutlookHost"), "Sent");
        }

        /// <summary>Opens the first explorer, loads the add-in into it and starts it, as Outlook does.</summary>
        public static HostApplication Start()
        {
            // Mono keeps a connection until its response is closed, where .NET frees it once the
            // response is read; the add-in nests calls inside open responses (end of an upload,
            // then its link), so the process allows more than .NET's two connections a server.
            System.Net.ServicePointManager.DefaultConnectionLimit = 8;
            HostApplication app = new HostApplication();
            app.FirstExplorer = app.explorers.Open();
            app.Runtime = AddInRuntime.Load(typeof(TelteTia.TelteTia).Assembly, app);
            app.Ribbons = app.Runtime.CreateRibbons();
            app.Runtime.Start();
            app.FirstExplorer.FormClosed += (s, e) => app.Runtime.Shutdown();
            app.FirstExplorer.Show();
            return app;
        }

        public AddInRuntime Runtime { get; private set; }
        public IList<RibbonBase> Ribbons { get; private set; }
        public ExplorerWindow FirstExplorer { get; private set; }
        internal ExplorerWindow Active { get; set; }
        /// <summary>Where a sent mail is written, as an .html file.</summary>
        public string SentFolder { get; set; }

        public Outlook.Explorer ActiveExplorer() { return Active; }
        public Outlook.Explorers Explorers { get { return explorers; } }
        public Outlook.Inspectors Inspectors { get { return inspectors; } }
        public HostExplorers HostExplorers { get { return explorers; } }
        public HostInspectors HostInspectors { get { return inspectors; } }

        public event Outlook.ApplicationEvents_11_ItemSendEventHandler ItemSend;

        internal bool RaiseItemSend(object item)
        {
            bool cancel = false;
            if (ItemSend != null) ItemSend(item, ref cancel);
            return cancel;
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(Outlook.Application) ? this : null;
        }
    }

    public sealed class HostExplorers : Outlook.Explorers
    {
        private readonly HostApplication app;
        internal HostExplorers(HostApplication app) { this.app = app; }

        public event Outlook.ExplorersEvents_NewExplorerEventHandler NewExplorer;

        internal ExplorerWindow Open()
        {
            ExplorerWindow window = new ExplorerWindow(app);
            app.Active = window;
            return window;
        }

        /// <summary>New Window: another explorer, shown and announced.</summary>
        public ExplorerWindow Add()
        {
            ExplorerWindow window = new ExplorerWindow(app);
            window.Show();
            if (NewExplorer != null) NewExplorer(window);
            return window;
        }
    }

    public sealed class HostInspectors : Outlook.Inspectors
    {
        private readonly HostApplication app;
        internal HostInspectors(HostApplication app) { this.app = app; }

        public event Outlook.InspectorsEvents_NewInspectorEventHandler NewInspector;

        /// <summary>New Mail: a compose window, announced before it shows.</summary>
        public ComposeWindow NewMail()
        {
            ComposeWindow window = new ComposeWindow(app, new HostMailItem());
            if (NewInspector != null) NewInspector(window);
            window.Show();
            return window;
        }
    }

    public sealed class ExplorerWindow : Form, Outlook.Explorer
    {
        private readonly HostApplication app;
        private readonly HostCommandBars commandBars;

        internal ExplorerWindow(HostApplication app)
        {
            this.app = app;
            Text = "Outlook";
            Size = new System.Drawing.Size(640, 400);
            ToolStrip mainStrip = new ToolStrip();
            mainStrip.Items.Add("New Mail", null, (s, e) => app.HostInspectors.NewMail());
            mainStrip.Items.Add("New Window", null, (s, e) => app.HostExplorers.Add());
            commandBars = new HostCommandBars(this);
            Controls.Add(mainStrip);
            Activated += (s, e) => app.Active = this;
        }

        public Office.CommandBars CommandBars { get { return commandBars; } }
        public IEnumerable<HostCommandBar> Bars { get { return commandBars.Bars; } }

        void Outlook.Explorer.Activate()
        {
            app.Active = this;
            Activate();
            BringToFront();
        }
    }

    public sealed class HostCommandBars : Office.CommandBars
    {
        private readonly Form window;
        internal readonly List<HostCommandBar> Bars = new List<HostCommandBar>();
        internal HostCommandBars(Form window) { this.window = window; }

        public Office.CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            // This stub ignores Position, MenuBar and Temporary, so every bar goes into the
            // window's controls and is brought to the front. Office, by contrast, docks the bar
            // where Position says and removes a temporary bar when the application closes.
            HostCommandBar bar = new HostCommandBar(Convert.ToString(Name));
            window.Controls.Add(bar.Strip);
            bar.Strip.BringToFront();
            Bars.Add(bar);
            return bar;
        }
    }

    public sealed class HostCommandBar : Office.CommandBar
    {
        internal HostCommandBar(string name)
        {
            Strip = new ToolStrip { Name = name, Visible = false };
            Buttons = new HostCommandBarControls(this);
        }

        public ToolStrip Strip { get; private set; }
        internal HostCommandBarControls Buttons { get; private set; }
        public Office.CommandBarControls Controls { get { return Buttons; } }
        public bool Visible { get { return Strip.Visible; } set { Strip.Visible = value; } }
    }

    public sealed class HostCommandBarControls : Office.CommandBarControls
    {
        private readonly HostCommandBar bar;
        internal HostCommandBarControls(HostCommandBar bar) { this.bar = bar; }

        /// <summary>
        /// This stub makes every added control a ToolStripButton, whatever Type, Id, Before or
        /// Temporary say. Office, by contrast, creates a control of the requested MsoControlType
        /// and honours Before as the insertion position.
        /// </summary>
        public object Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            HostCommandBarButton button = new HostCommandBarButton();
            bar.Strip.Items.Add(button.Item);
            return button;
        }
    }

    public sealed class HostCommandBarButton : Office.CommandBarButton
    {
        internal HostCommandBarButton()
        {
            Item = new ToolStripButton();
            Item.Click += (s, e) =>
            {
                bool cancel = false;
                if (Click != null) Click(this, ref cancel);
            };
        }

        public ToolStripButton Item { get; private set; }
        public string Caption { get { return Item.Text; } set { Item.Text = value; } }
        public bool Enabled { get { return Item.Enabled; } set { Item.Enabled = value; } }
        /// <summary>
        /// Style is only stored here and never changes how the ToolStripButton looks, unlike
        /// Office, where the button style decides whether the icon, the caption or both are shown.
        /// </summary>
        public Office.MsoButtonStyle Style { get; set; }
        /// <summary>Kept as given: an OLE picture can't be drawn here without COM.</summary>
        public stdole.IPictureDisp Picture { get; set; }
        public event Office._CommandBarButtonEvents_ClickEventHandler Click;
    }

    public sealed class ComposeWindow : Form, Outlook.Inspector, Office.IRibbonControl
    {
        private readonly HostApplication app;
        private readonly TextBox toBox = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox bodyBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both };
        private readonly Button sendButton = new Button { Text = "Send", Dock = DockStyle.Top };

        internal ComposeWindow(HostApplication app, HostMailItem mail)
        {
            this.app = app;
            Mail = mail;
            Text = "Untitled - Message";
            Size = new System.Drawing.Size(640, 480);
            bodyBox.Text = mail.HTMLBody;
            bodyBox.TextChanged += (s, e) => { if (mail.HTMLBody != bodyBox.Text) mail.HTMLBody = bodyBox.Text; };
            mail.HTMLBodyChanged += () => { if (bodyBox.Text != mail.HTMLBody) bodyBox.Text = mail.HTMLBody; };
            toBox.TextChanged += (s, e) => mail.HostRecipients.To = toBox.Text;
            sendButton.Click += (s, e) => Send();
            Controls.Add(bodyBox);
            Controls.Add(toBox);
            Controls.Add(new Label { Text = "To (addresses separated by ';'):", Dock = DockStyle.Top });
            Controls.Add(sendButton);
            foreach (RibbonBase ribbon in app.Ribbons.Where(r => r.RibbonType == "Microsoft.Outlook.Mail.Compose"))
            {
                ToolStrip strip = new ToolStrip();
                foreach (RibbonButton button in ribbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items))
                {
                    RibbonButton target = button;
                    strip.Items.Add(new ToolStripButton(button.Label, button.Image, (s, e) => target.PerformClick(this)) { Name = button.Name });
                }
                Controls.Add(strip);
            }
        }

        public HostMailItem Mail { get; private set; }
        public object CurrentItem { get { return Mail; } }
        object Office.IRibbonControl.Context { get { return this; } }
        public TextBox To { get { return toBox; } }
        public Button SendButton { get { return sendButton; } }

        /// <summary>ItemSend, then the save on the way out (Write); either can stop the send.</summary>
        private void Send()
        {
            if (app.RaiseItemSend(Mail) || Mail.RaiseWrite()) return;
            Directory.CreateDirectory(app.SentFolder);
            // Sending in this stub only writes HTMLBody to an .html file in SentFolder, named by
            // the local time, and then closes the window. No mail is transmitted, unlike Outlook,
            // which hands the item to its transport.
            File.WriteAllText(Path.Combine(app.SentFolder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".html"), Mail.HTMLBody);
            Close();
        }
    }
}
