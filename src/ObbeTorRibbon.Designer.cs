namespace TelteTia
{
    partial class ObbeTorRibbon
    {
        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tab1 = this.Factory.CreateRibbonTab();
            this.ObbeTor = this.Factory.CreateRibbonGroup();
            this.uploadBut = this.Factory.CreateRibbonButton();
            this.linkBut = this.Factory.CreateRibbonButton();
            // 
            // tab1
            // 
            this.tab1.Groups.Add(this.ObbeTor);
            this.tab1.Label = "TabNewMailMessage";
            this.tab1.Name = "tab1";
            // 
            // ObbeTor
            // 
            this.ObbeTor.Items.Add(this.uploadBut);
            this.ObbeTor.Items.Add(this.linkBut);
            this.ObbeTor.Label = "ObbeTor";
            this.ObbeTor.Name = "ObbeTor";
            // 
            // uploadBut
            // 
            this.uploadBut.Image = global::TelteTia.Properties.Resources.icon_upload;
            this.uploadBut.Name = "uploadBut";
            this.uploadBut.ShowImage = true;
            this.uploadBut.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.upload_Click);
            // 
            // linkBut
            // 
            this.linkBut.Image = global::TelteTia.Properties.Resources.icon_link;
            this.linkBut.Name = "linkBut";
            this.linkBut.ShowImage = true;
            this.linkBut.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.linkBut_Click);
            // 
            // ObbeTorRibbon
            // 
            this.Name = "ObbeTorRibbon";
            this.RibbonType = "Microsoft.Outlook.Mail.Compose";
            this.Tabs.Add(this.tab1);
        }

        #endregion
    }
}
