namespace TelteTia {
    using Microsoft.Office.Tools.Ribbon;
    
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
    internal sealed class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase, RibbonReadOnlyCollection {
        
        internal ThisRibbonCollection(global::Microsoft.Office.Tools.Ribbon.RibbonFactory factory) : 
                base(factory) {
        }
        
        internal ObbeTorRibbon ObbeTorRibbon {
            get {
                return this.GetRibbon<ObbeTorRibbon>();
            }
        }
        
        internal ThisRibbonCollection this[Microsoft.Office.Interop.Outlook.Inspector inspector] {
            get {
                return this.GetRibbonContextCollection<ThisRibbonCollection>(inspector);
            }
        }
        
        internal ThisRibbonCollection this[Microsoft.Office.Interop.Outlook.Explorer explorer] {
            get {
                return this.GetRibbonContextCollection<ThisRibbonCollection>(explorer);
            }
        }
        
        Microsoft.Office.Tools.Ribbon.IRibbonExtension Microsoft.Office.Tools.Ribbon.RibbonReadOnlyCollection.GetRibbon(System.Type c) {
            return base.GetRibbon(c);
        }
        
        System.Collections.Generic.IList<Microsoft.Office.Tools.Ribbon.IRibbonExtension> Microsoft.Office.Tools.Ribbon.RibbonReadOnlyCollection.GetRibbonContextCollection(object c, System.Type d) {
            return base.GetRibbonContextCollection(c, d);
        }
    }
}
