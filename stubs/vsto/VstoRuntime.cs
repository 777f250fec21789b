// Stand-in for the VSTO runtime (Microsoft.Office.Tools.*), which does not exist here. It is
// compiled into the add-in's own assembly, since Mono has no type equivalence for the Office
// interfaces that it hands on. It holds only what the add-in calls, and AddInRuntime, the calls
// that a host makes to load, start, ribbon and shut down an add-in as the real runtime does.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    /// <summary>Marks the add-in's entry class; the number orders several of them.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int order) { Order = order; }
        public int Order { get; private set; }
    }

    /// <summary>The cached-data store of a document add-in; an Outlook add-in has none.</summary>
    public interface IDataHost
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }
}

namespace Microsoft.Office.Tools
{
    public sealed class CustomTaskPaneCollection : IDisposable
    {
        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    using Microsoft.VisualStudio.Tools.Applications.Runtime;

    public interface IFormRegion { }

    public class FormRegionCollectionBase : System.Collections.ObjectModel.ReadOnlyCollection<IFormRegion>
    {
        public FormRegionCollectionBase(IList<IFormRegion> list) : base(list) { }
    }

    public class Factory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory() { return ribbonFactory; }

        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, object hostItemProvider, string primaryCookie, string identifier, object containerComponent)
        {
            return new CustomTaskPaneCollection();
        }
    }

    public abstract class OutlookAddInBase : Component
    {
        private readonly IServiceProvider serviceProvider;
        private readonly List<IFormRegion> formRegions = new List<IFormRegion>();

        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.Factory = factory;
            this.serviceProvider = serviceProvider;
        }

        public Factory Factory { get; private set; }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected IDataHost DataHost { get { return null; } }

        protected virtual void Initialize() { }
        protected virtual void FinishInitialization() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void OnStartup() { if (Startup != null) Startup(this, EventArgs.Empty); }
        protected virtual void OnShutdown() { if (Shutdown != null) Shutdown(this, EventArgs.Empty); }
        protected void BeginInit() { }
        protected void EndInit() { }

        /// <summary>The host item (for Outlook, its Application) as the host hands it in.</summary>
        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            return (T)serviceProvider.GetService(type);
        }

        public IList<IFormRegion> GetFormRegions() { return formRegions; }

        /// <summary>As VSTO does by default: one instance of every ribbon class in the add-in's assembly.</summary>
        protected virtual IRibbonExtension[] CreateRibbonObjects()
        {
            return GetType().Assembly.GetTypes()
                .Where(t => typeof(RibbonBase).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (IRibbonExtension)Activator.CreateInstance(t)).ToArray();
        }

        internal void RunInitialize() { Initialize(); InitializeDataBindings(); }
        internal void RunFinishInitialization() { FinishInitialization(); }
        internal IList<RibbonBase> RunCreateRibbons()
        {
            List<RibbonBase> ribbons = CreateRibbonObjects().OfType<RibbonBase>().ToList();
            Factory.GetRibbonFactory().Ribbons.AddRange(ribbons);
            return ribbons;
        }
        internal void RunShutdown() { OnShutdown(); }
    }

    /// <summary>What the real runtime does for a host: load, start, ribbon and shut down an add-in.</summary>
    public sealed class AddInRuntime
    {
        private AddInRuntime(OutlookAddInBase addIn) { AddIn = addIn; }

        public OutlookAddInBase AddIn { get; private set; }

        /// <summary>Makes the add-in's settings folder, constructs its startup class and initializes it.</summary>
        public static AddInRuntime Load(Assembly addInAssembly, IServiceProvider hostItems)
        {
            string name = addInAssembly.GetName().Name;
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft_Corporation", name + ".vsto_vstolocal"));
            Type entry = addInAssembly.GetTypes().First(t => t.IsDefined(typeof(StartupObjectAttribute), false));
            OutlookAddInBase addIn = (OutlookAddInBase)Activator.CreateInstance(entry, new Factory(), hostItems);
            addIn.RunInitialize();
            return new AddInRuntime(addIn);
        }

        /// <summary>Raises Startup.</summary>
        public void Start() { AddIn.RunFinishInitialization(); }

        public IList<RibbonBase> CreateRibbons() { return AddIn.RunCreateRibbons(); }

        /// <summary>Raises Shutdown.</summary>
        public void Shutdown() { AddIn.RunShutdown(); }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    using Microsoft.Office.Core;

    public interface IRibbonExtension { }

    public interface RibbonReadOnlyCollection
    {
        IRibbonExtension GetRibbon(Type ribbonType);
        IList<IRibbonExtension> GetRibbonContextCollection(object context, Type ribbonType);
    }

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(IRibbonControl control) { Control = control; }
        public IRibbonControl Control { get; private set; }
    }

    public sealed class RibbonFactory
    {
        internal readonly List<RibbonBase> Ribbons = new List<RibbonBase>();
        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
    }

    public abstract class RibbonComponent : Component
    {
        public string Name { get; set; }
        public string Label { get; set; }
    }

    public sealed class RibbonTab : RibbonComponent
    {
        public RibbonTab() { Groups = new List<RibbonGroup>(); }
        public IList<RibbonGroup> Groups { get; private set; }
    }

    public sealed class RibbonGroup : RibbonComponent
    {
        public RibbonGroup() { Items = new List<RibbonButton>(); }
        public IList<RibbonButton> Items { get; private set; }
    }

    public sealed class RibbonButton : RibbonComponent
    {
        public System.Drawing.Image Image { get; set; }
        public bool ShowImage { get; set; }
        public event RibbonControlEventHandler Click;

        /// <summary>What the host does when the user clicks the button in the window that control stands for.</summary>
        public void PerformClick(IRibbonControl control)
        {
            if (Click != null) Click(this, new RibbonControlEventArgs(control));
        }
    }

    public abstract class RibbonBase : Component, IRibbonExtension
    {
        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            Tabs = new List<RibbonTab>();
        }

        public RibbonFactory Factory { get; private set; }
        /// <summary>The windows that show this ribbon, such as "Microsoft.Outlook.Mail.Compose".</summary>
        public string RibbonType { get; set; }
        public IList<RibbonTab> Tabs { get; private set; }
        public string Name { get; set; }
    }

    public abstract class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory) { this.factory = factory; }

        protected T GetRibbon<T>() where T : RibbonBase { return (T)GetRibbon(typeof(T)); }

        protected IRibbonExtension GetRibbon(Type ribbonType)
        {
            return factory.Ribbons.FirstOrDefault(r => r.GetType() == ribbonType);
        }

        /// <summary>One ribbon instance serves every window, so a window's collection is this one.</summary>
        protected T GetRibbonContextCollection<T>(object context) where T : RibbonCollectionBase { return (T)this; }

        protected IList<IRibbonExtension> GetRibbonContextCollection(object context, Type ribbonType)
        {
            return factory.Ribbons.Where(r => r.GetType() == ribbonType).Cast<IRibbonExtension>().ToList();
        }
    }
}
