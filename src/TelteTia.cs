namespace TelteTia {
    using System.Windows.Forms;
    using System;
    using System.Collections.Generic;
    using Office = Microsoft.Office.Core;
    using Outlook = Microsoft.Office.Interop.Outlook;
    using System.IO;
    using System.Text;
    using System.Net;
    using System.Web.Script.Serialization;
    using System.Security.Permissions;
    using Microsoft.Office.Tools.Outlook;
    
    
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    [PermissionSet(SecurityAction.Demand, Name="FullTrust")]
    public sealed partial class TelteTia : Microsoft.Office.Tools.Outlook.OutlookAddInBase {
        
        private Office.CommandBarButton mainButton;
        private Office.CommandBar newToolBar;
        private bool abortSend = false;
        private HttpWebRequest updateHttpReq;
        
        private void ThisAddIn_Startup(object sender, System.EventArgs e) {
            Directory.CreateDirectory(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft_Corporation"), "SCSLog"));
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            this.newToolBar = this.Application.ActiveExplorer().CommandBars.Add("ObbeTor", Office.MsoBarPosition.msoBarTop, false, true);
            this.mainButton = (Office.CommandBarButton)this.newToolBar.Controls.Add(Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            this.mainButton.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;
            this.mainButton.Caption = "ObbeTor";
            this.mainButton.Picture = getImage();
            this.mainButton.Click += new Office._CommandBarButtonEvents_ClickEventHandler(mainButtonClick);
            this.newToolBar.Visible = true;
            this.Application.ItemSend += new Outlook.ApplicationEvents_11_ItemSendEventHandler(ItemSendWatcher_Send);
            this.Application.Explorers.NewExplorer += new Outlook.ExplorersEvents_NewExplorerEventHandler(newExplorer_Event);
            this.Application.Inspectors.NewInspector += new Outlook.InspectorsEvents_NewInspectorEventHandler(newInspector_Event);
            if (Properties.Settings.Default.isLogin) {
                // The button waits for the saved session's check, which enables it again.
                this.mainButton.Enabled = false;
                validateSID(Properties.Settings.Default.sid);
            }
        }
        
        private void newInspector_Event(Outlook.Inspector inspector) {
            Outlook.MailItem mailItem = inspector.CurrentItem as Outlook.MailItem;
            if (mailItem != null) {
                mailItem.Write += new Outlook.ItemEvents_10_WriteEventHandler(mailItem_Write);
            }
        }
        
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e) {
            this.Dispose();
        }
        
        private void validateSID(string sid){
            string url = "http://"+Properties.Settings.Default.baseURL+"/auth/session?sid="+sid;
            string methodType = "GET";
            HttpWebRequest httpWebRequest = SCSglobals.generateHttpReq(url, methodType, "", true);
            if (httpWebRequest == null) {
                return;
            }
            try{
                using (WebResponse response = httpWebRequest.GetResponse())
                {
                    StreamReader responseReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                    String responseString = responseReader.ReadToEnd();
                    JavaScriptSerializer deserializerJavaScriptSerializer = new JavaScriptSerializer();
                    Dictionary<string, object> deserializerDic = (Dictionary<string, object>)(deserializerJavaScriptSerializer.DeserializeObject(responseString));
                    if (deserializerDic["retCode"].ToString() == "0") {
                        Properties.Settings.Default.isLogin = true;
                        this.mainButton.Enabled = true;
                    }
                    else {
                        Properties.Settings.Default.isLogin = false;
                        this.mainButton.Enabled = true;
                    }
                    Properties.Settings.Default.Save();
                }
                httpWebRequest.GetResponse().Close();
            }
            catch (WebException webEx)
            {
                MessageBox.Show(webEx.Status.ToString());
                Properties.Settings.Default.isLogin = false;
                if (webEx.Response != null) {
                    webEx.Response.Close();
                }
            }
        }
        
        private void mailItem_Write(ref bool Cancel) {
            if (this.abortSend == true) {
                Cancel = true;
                this.abortSend = false;
                return;
            }
            Cancel = false;
        }
        
        private void ItemSendWatcher_Send(object item, ref bool Cancel) {
            if (Properties.Settings.Default.isLogin) {
                if ((item is Microsoft.Office.Interop.Outlook.MailItem)) {
                    Outlook.MailItem currentMail = item as Outlook.MailItem;
                    if ( currentMail.Body.Contains("&SCSUpdate=true") ){
                        using (finalPrompt finalPromptForm = new finalPrompt()) {
                            if(finalPromptForm.ShowDialog()!= DialogResult.OK){
                                this.abortSend = true;
                                Cancel = true;
                                return;
                            }
                        }
                        this.abortSend = false;
                        Cancel = false;
                        string recips = "";
                        foreach(Outlook.Recipient recip in currentMail.Recipients){
                            if(recip.DisplayType.ToString() == "olUser"){
                                if(recip.AddressEntry.GetExchangeUser() != null){
                                    recips += recip.AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                                    recips += ",";
                                }
                                else{
                                    recips += recip.Address;
                                    recips += ",";
                                }
                            }
                            else if(recip.DisplayType.ToString() == "olRemoteUser"){
                                recips += recip.AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                                recips += ",";
                            }
                            else if(recip.DisplayType.ToString() == "olDistList"){
                                Outlook.ExchangeDistributionList recipList = recip.AddressEntry.GetExchangeDistributionList();
                                Outlook.AddressEntries recipMembers = recipList.Members;
                                recips += groupExtraction(recipMembers);
                            }
                        }
                        string linkPrefix = Properties.Settings.Default.server + "/link.php/" + Properties.Settings.Default.username;
                        int startNumber = currentMail.Body.IndexOf(linkPrefix, 0);
                        string linkItem = "";
                        string fullLink = "";

                        while (startNumber > 0){
                            int linkStart = startNumber;
                            int htmlCloseSign = currentMail.Body.IndexOf(">", linkStart + 1);
                            int linkEnd = 0;
                            if (-1 == htmlCloseSign) {
                                htmlCloseSign = currentMail.Body.IndexOf("\"", linkStart + 1);
                            }
                            if (-1 == htmlCloseSign) {
                                htmlCloseSign = currentMail.Body.Length;
                            }
                            fullLink = currentMail.Body.Substring(linkStart, htmlCloseSign - linkStart);
                            if ( fullLink.Contains("&SCSUpdate=true") ){
                                linkItem = fullLink.Replace(linkPrefix + "/page/","").Replace("&SCSUpdate=true","");
                                getLinkInfo(linkItem,recips);
                                currentMail.HTMLBody = currentMail.HTMLBody.Replace( linkItem + "&amp;SCSUpdate=true" , linkItem );
                            }
                            linkEnd = currentMail.Body.IndexOf(">", linkStart + 1);
                            if (-1 == linkEnd) {
                                linkEnd = currentMail.Body.IndexOf("\"", linkStart + 1);
                            }
                            if (-1 == linkEnd) {
                                linkEnd = currentMail.Body.Length;
                            }
                            startNumber = currentMail.Body.IndexOf(linkPrefix, linkEnd);
                        }
                        currentMail.HTMLBody = currentMail.HTMLBody.Replace(SCSglobals.SCSLinkFooter, "");
                    }
                }
            }
            else{
                Microsoft.Office.Interop.Outlook.MailItem currentMail  = item as Outlook.MailItem;
                if (currentMail != null && currentMail.HTMLBody.Contains("SCSUpdate=true")) {
                    if (MessageBox.Show("You need to login ObbeTor for updating inserted links in this mail, or these links can not be accessed by recipients. Would you like to login?", "ObbeTor Warning", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                        this.abortSend = true;
                        using (SCSMain g = new SCSMain()) {
                            g.ShowDialog();
                        }
                    }
                }
            }
        }
        
        private void newExplorer_Event(Microsoft.Office.Interop.Outlook.Explorer new_Explorer) {
            new_Explorer.Activate();
            this.newToolBar = null;
        }
        
        private void getLinkInfo(string linkID, string recips)
        {
            SCSglobals.SCSLogger("(API)get link infor", (int)SCSglobals.LogLevel.INFO);
            string url = "http://" + Properties.Settings.Default.baseURL + "/link/" + linkID;
            string methodType = "GET";
            
            HttpWebRequest getHttpReq = SCSglobals.generateHttpReq(url, methodType, "", true);
            if (getHttpReq == null) {
                return;
            }
            try
            {
                using (WebResponse response = getHttpReq.GetResponse())
                {
                    StreamReader responseReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                    String responseString = responseReader.ReadToEnd();
                    JavaScriptSerializer deserializerJavaScriptSerializer = new JavaScriptSerializer();
                    Dictionary<string, object> deserializerDic = (Dictionary<string, object>)(deserializerJavaScriptSerializer.DeserializeObject(responseString));

                    SCSglobals.SCSLogger("(API)get link info return message - " + deserializerDic["retMsg"], (int)SCSglobals.LogLevel.DEBUG);

                    if (deserializerDic["retCode"].ToString() == "0")
                    {
                        SCSglobals.SCSLogger("(API)get link info success", (int)SCSglobals.LogLevel.INFO);
                        object returnObj;
                        bool found = deserializerDic.TryGetValue("link", out returnObj);
                        if (found)
                        {
                            SCSglobals.linkTemplate file = deserializerJavaScriptSerializer.ConvertToType<SCSglobals.linkTemplate>(returnObj);
                            string readerGroup = file.reader;
                            String[] recipList = recips.Split(',');
                            for (int i = 0; i<recipList.Length; i++ ){
                                if (recipList[i] != "" && !("," + readerGroup + ",").Contains("," + recipList[i] + ","))
                                {
                                    if (readerGroup != "")
                                    {
                                        readerGroup += ",";
                                    }
                                    readerGroup += recipList[i];
                                }
                            }
                            if (readerGroup.Contains(Properties.Settings.Default.username))
                            {
                                readerGroup = readerGroup.Replace(Properties.Settings.Default.username + ",", "");
                            }
                            updateLink(linkID, readerGroup);
                        }
                    }
                    else
                    {
                        MessageBox.Show(deserializerDic["retMsg"].ToString());
                    }
                }
                getHttpReq.GetResponse().Close();
            }
            catch (WebException webEx)
            {
                SCSglobals.SCSLogger("(API)get link infor catched error - " + webEx.Message, (int)SCSglobals.LogLevel.ERROR);
                MessageBox.Show(webEx.Status.ToString());
                if (webEx.Response != null) {
                    webEx.Response.Close();
                }
            }
        }
        
        private string groupExtraction(Outlook.AddressEntries members) {
            string mygroup = "";
            foreach (Outlook.AddressEntry user in members) {
                if (user.DisplayType.ToString() == "olUser") {
                    if (user.GetExchangeUser() != null) {
                        mygroup += user.GetExchangeUser().PrimarySmtpAddress;
                        mygroup += ",";
                    }
                    else {
                        mygroup += user.Address;
                        mygroup += ",";
                    }
                }
                else if (user.DisplayType.ToString() == "olRemoteUser") {
                    mygroup += user.GetExchangeUser().PrimarySmtpAddress;
                    mygroup += ",";
                }
                else if (user.DisplayType.ToString() == "olDistList") {
                    Outlook.ExchangeDistributionList userList = user.GetExchangeDistributionList();
                    Outlook.AddressEntries userMembers = userList.Members;
                    mygroup += groupExtraction(userMembers);
                }
            }
            return mygroup;
        }
        
        private void updateLink(string linkID, string readers){
            SCSglobals.SCSLogger("(API)update file links", (int)SCSglobals.LogLevel.INFO);
            string url = "http://" + Properties.Settings.Default.baseURL + "/link/" + linkID + "?";
            string methodType = "PUT";
            string postDataString = "";
            string effDateStr = Properties.Settings.Default.expireDays.ToString();
            if (effDateStr != "-1")
            {
                DateTime expireDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                expireDate = expireDate.AddDays(Properties.Settings.Default.expireDays);
                effDateStr = Math.Floor((expireDate.AddHours(-8) - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds).ToString();
            }
            if (Properties.Settings.Default.usePasscode)
            {
                postDataString = "reader=" + Uri.EscapeDataString(readers) + "&expireTime=" + effDateStr + "&token=" + Uri.EscapeDataString(Properties.Settings.Default.passCode) + "&status=1";
            }
            else
            {
                postDataString = "reader=" + Uri.EscapeDataString(readers) + "&expireTime=" + effDateStr + "&status=1&token=";
            }
            updateHttpReq = SCSglobals.generateHttpReq(url, methodType, postDataString, true);
            if (updateHttpReq == null)
            {
                return;
            }
            try
            {
                using (WebResponse response = updateHttpReq.GetResponse())
                {
                    StreamReader responseReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                    String responseString = responseReader.ReadToEnd();
                    JavaScriptSerializer deserializerJavaScriptSerializer = new JavaScriptSerializer();
                    Dictionary<string, object> deserializerDic = (Dictionary<string, object>)(deserializerJavaScriptSerializer.DeserializeObject(responseString));
                    SCSglobals.SCSLogger("(API)update file links return message - " + deserializerDic["retMsg"], (int)SCSglobals.LogLevel.DEBUG);
                    if (deserializerDic["retCode"].ToString() != "0")
                    {
                        SCSglobals.SCSLogger("(API)update file links success", (int)SCSglobals.LogLevel.INFO);
                        MessageBox.Show("update link fail: " + deserializerDic["retMsg"]);
                    }
                }
                updateHttpReq.GetResponse().Close();
                updateHttpReq = null;
            }
            catch (WebException webEx)
            {
                SCSglobals.SCSLogger("(API)update file links catched error - " + webEx.Message, (int)SCSglobals.LogLevel.ERROR);
                MessageBox.Show("update link fail: " + webEx.Status.ToString());
                if (webEx.Response != null) {
                    webEx.Response.Close();
                }
                updateHttpReq = null;
            }
        }
        
        private void mainButtonClick(Microsoft.Office.Core.CommandBarButton ctrl, ref bool cancel){
            using (SCSMain newSCSMain = new SCSMain()) {
                newSCSMain.ShowDialog();
            }
        }
        
        private stdole.IPictureDisp getImage(){
            stdole.IPictureDisp pictDisp = null;
            try
            {
                System.Drawing.Icon newIcon = System.Drawing.Icon.FromHandle(global::TelteTia.Properties.Resources.icon.GetHicon());
                ImageList imageList = new ImageList { Images = { newIcon} } ;
                pictDisp = ConvertImage.Convert(imageList.Images[0]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return pictDisp;
        }
        
        private static bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
        
        #region VSTO generated code
        
        private void InternalStartup() {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void Initialize() {
            base.Initialize();
            this.Application = this.GetHostItem<Microsoft.Office.Interop.Outlook.Application>(typeof(Microsoft.Office.Interop.Outlook.Application), "Application");
            Globals.TelteTia = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FinishInitialization() {
            this.InternalStartup();
            this.OnStartup();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        protected override void InitializeDataBindings() {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitializeCachedData() {
            if ((this.DataHost == null)) {
                return;
            }
            if (this.DataHost.IsCacheInitialized) {
                this.DataHost.FillCachedData(this);
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitializeData() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void BindToData() {
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StartCaching(string MemberName) {
            this.DataHost.StartCaching(this, MemberName);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StopCaching(string MemberName) {
            this.DataHost.StopCaching(this, MemberName);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool IsCached(string MemberName) {
            return this.DataHost.IsCached(this, MemberName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void BeginInitialization() {
            this.BeginInit();
            this.CustomTaskPanes.BeginInit();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private void EndInitialization() {
            this.CustomTaskPanes.EndInit();
            this.EndInit();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeControls() {
            this.CustomTaskPanes = Globals.Factory.CreateCustomTaskPaneCollection(null, null, "CustomTaskPanes", "CustomTaskPanes", this);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeComponents() {
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool NeedsFill(string MemberName) {
            return this.DataHost.NeedsFill(this, MemberName);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnShutdown() {
            ((System.IDisposable)(this.CustomTaskPanes)).Dispose();
            base.OnShutdown();
        }
        #endregion
    }
}
