/*
 * A modal folder picker that browses a server's directory tree and writes the chosen folder into
 * application settings. A level is loaded when a node is expanded: a BackgroundWorker calls
 * loading() for an HTTP GET of that folder's metadata, and the completed handler parses the JSON
 * on the UI thread and rebuilds that node's children, tagging each with its
 * SCSglobals.fileTemplate. Left clicks update the static dirID and dirPath, which Done_Click
 * saves. The context menu creates a folder with a POST and then reloads the affected level. The
 * listing and the create paths handle the same server return codes, some of which clear the login
 * state and close the form.
 */
namespace TelteTia
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Web.Script.Serialization;
    using System.Windows.Forms;

    /// <summary>
    /// Nodes carry their server record in Tag; the root and placeholder nodes have a null Tag, and
    /// the root is told apart from placeholders by its display text.
    /// </summary>
    public class UploadFolder : Form
    {
        private IContainer components;
        /// <summary>
        /// Static, so the selection is shared by every instance and survives closing the form; the
        /// constructor does not reset it. A reopened dialog therefore starts with the last clicked
        /// folder, and 0 with "/" stands for the root.
        /// </summary>
        private static int dirID = 0;
        private static string dirPath = "/";
        private Button doneBut;
        private Button cancelBut;
        private TreeView folderTree;
        private ImageList imageList1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menu_newFolder;

        /// <summary>
        /// Win32 import used only by setImageList to pull small folder and document icons out of
        /// the system shell32.dll.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ExtractIconEx")]
        private static extern uint ExtractIconEx(string lpszFile, int nIconIndex, IntPtr[] phiconLarge, IntPtr[] phiconSmall, uint nIcons);

        /// <summary>
        /// Designer texts are replaced with the localized SCSStrings values after
        /// InitializeComponent has created the controls.
        /// </summary>
        public UploadFolder()
        {
            this.InitializeComponent();

            this.cancelBut.Text = SCSStrings.button_Cancel;
            this.doneBut.Text = SCSStrings.button_done;
            this.Text = SCSStrings.winTitle_UploadFolder;
        }

        private void UploadFolder_Load(object sender, EventArgs e)
        {
            // Without a network the form closes from inside Load, before any image list or request
            // is set up.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                MessageBox.Show(SCSStrings.error_no_network);
                this.Close();
                return;
            }
            else
            {
                setImageList();
                // A null Tag marks the root as having no server record, which menu_newFolder_Click
                // turns into parent dir "0".
                this.folderTree.Nodes[0].Tag = null;
                // The placeholder child makes the root expandable; it is cleared when the first
                // listing arrives.
                this.folderTree.Nodes[0].Nodes.Add(new TreeNode("Loading..."));
                this.loading("");
                // Expanding raises folderTree_AfterExpand, which starts the worker with an empty
                // path and fills the root.
                this.folderTree.Nodes[0].Expand();
            }
        }

        /// <summary>
        /// Images must be added in exactly this order, because node ImageIndex values elsewhere
        /// depend on it. If an extraction fails, flagicon still holds the previous icon (the form's
        /// own icon for the first), so a slot is still added and the later indices stay aligned.
        /// </summary>
        private void setImageList()
        {
            // imageList1 has no images from the designer, so the four Add calls below produce
            // indices 0 to 3 in order.
            this.folderTree.ImageList = imageList1;

            // imageIndex=0: closeFolder
            string shell32Path = Environment.SystemDirectory + ("\\shell32.dll,126");
            // The "file,index" string is split into the DLL path and the icon index, for example
            // "...\shell32.dll,126" becomes the path and "126".
            String[] shell32Path_parts = shell32Path.Split(',');
            Icon flagicon = this.Icon;
            try
            {
                IntPtr[] phiconLarge = new IntPtr[1];
                IntPtr[] phiconSmall = new IntPtr[1];
                // One icon is requested; only the small handle is used, matching the 16x16
                // ImageSize set in the designer.
                ExtractIconEx(shell32Path_parts[0], Int32.Parse(shell32Path_parts[1]), phiconLarge, phiconSmall, 1);
                flagicon = Icon.FromHandle(phiconSmall[0]);
            }
            catch
            { }

            this.folderTree.ImageList.Images.Add(flagicon);


            // imageIndex=1: openFolder
            shell32Path = Environment.SystemDirectory + ("\\shell32.dll,4");
            shell32Path_parts = shell32Path.Split(',');
            try
            {
                IntPtr[] phiconLarge = new IntPtr[1];
                IntPtr[] phiconSmall = new IntPtr[1];
                ExtractIconEx(shell32Path_parts[0], Int32.Parse(shell32Path_parts[1]), phiconLarge, phiconSmall, 1);
                flagicon = Icon.FromHandle(phiconSmall[0]);
            }
            catch
            { }

            this.folderTree.ImageList.Images.Add(flagicon);


            // imageIndex=2: empty document
            shell32Path = Environment.SystemDirectory + ("\\shell32.dll,70");
            shell32Path_parts = shell32Path.Split(',');
            try
            {
                IntPtr[] phiconLarge = new IntPtr[1];
                IntPtr[] phiconSmall = new IntPtr[1];
                ExtractIconEx(shell32Path_parts[0], Int32.Parse(shell32Path_parts[1]), phiconLarge, phiconSmall, 1);
                flagicon = Icon.FromHandle(phiconSmall[0]);
            }
            catch
            { }

            this.folderTree.ImageList.Images.Add(flagicon);

            // imageIndex=3: text document
            shell32Path = Environment.SystemDirectory + ("\\shell32.dll,77");
            shell32Path_parts = shell32Path.Split(',');
            try
            {
                IntPtr[] phiconLarge = new IntPtr[1];
                IntPtr[] phiconSmall = new IntPtr[1];
                ExtractIconEx(shell32Path_parts[0], Int32.Parse(shell32Path_parts[1]), phiconLarge, phiconSmall, 1);
                flagicon = Icon.FromHandle(phiconSmall[0]);
            }
            catch
            { }

            this.folderTree.ImageList.Images.Add(flagicon);
        }

        /// <summary>
        /// Returns the raw JSON body on success, or a string beginning "err: " on failure, which
        /// worker_getContent detects by position 0. It runs on the worker thread. An empty path
        /// asks for the root.
        /// </summary>
        private string loading(string path)
        {
            SCSglobals.SCSLogger("(API)get file meta", (int)SCSglobals.LogLevel.INFO);

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // Uri.EscapeDataString also escapes "/", so the whole folder path goes as one
                // segment, e.g. "/a/" becomes "%2Fa%2F".
                string url = "http://" + Properties.Settings.Default.baseURL + "/file/metadata/" + Uri.EscapeDataString(path) + "?type=dir&orderBy=name&rspMode=all&filter=and\tstatus\t=1";
                string method = "GET";
                HttpWebRequest httpWebRequest = SCSglobals.generateHttpReq(url, method, "", true);
                if (httpWebRequest == null)
                {
                    // generateHttpReq can return null, and that case is turned into the same "err:
                    // " convention as network failures.
                    return "err: cannot create request";
                }

                try
                {
                    // The using block disposes the response after the body has been read fully
                    // into memory.
                    using (WebResponse response = httpWebRequest.GetResponse())
                    {
                        StreamReader responseReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                        string api_return = responseReader.ReadToEnd();
                        httpWebRequest.GetResponse().Close();
                        return api_return;
                    }
                }
                catch (WebException e)
                {
                    SCSglobals.SCSLogger("(API)get file meta catched error - " + e.Message, (int)SCSglobals.LogLevel.ERROR);
                    return "err: " + e.Message;
                }

            }
            else
            {
                return "err: Network is not available";
            }
        }

        /// <summary>
        /// The clicked node is selected first so that the context menu's Add New Folder acts on the
        /// node the user right-clicked.
        /// </summary>
        private void folderTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.folderTree.SelectedNode = e.Node;
            if (e.Button == MouseButtons.Left)
            {
                // The root is recognised by its display text, which must stay equal to the
                // designer text "ObbeTor".
                if (e.Node.Text == "ObbeTor")
                {
                    // The root resets the selection to the defaults that stand for the top level.
                    dirID = 0;
                    dirPath = "/";
                }
                else if (e.Node.Tag == null)
                {
                    // Placeholder nodes ("Loading..." or the empty label) have no Tag; the
                    // selection moves to their parent and dirID and dirPath stay unchanged.
                    this.folderTree.SelectedNode = e.Node.Parent;
                }
                else
                {
                    dirID = ((SCSglobals.fileTemplate)(e.Node.Tag)).id;
                    // The chosen path is the parent path joined with the name, without a trailing
                    // slash, e.g. path "/docs/" and name "2020" give "/docs/2020".
                    dirPath = ((SCSglobals.fileTemplate)(e.Node.Tag)).path + ((SCSglobals.fileTemplate)(e.Node.Tag)).name;
                }
            }

            if (e.Button == MouseButtons.Right)
            {
                if (e.Node.Text == "ObbeTor")
                {
                    // Child nodes get the same menu through their ContextMenuStrip property set in
                    // the completed handler.
                    e.Node.ContextMenuStrip.Show();
                }
            }
        }

        private void folderTree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Index 0 is the closed-folder icon and index 1 the open one, as set up in
            // setImageList.
            e.Node.ImageIndex = 0;
            e.Node.SelectedImageIndex = 0;
        }

        private void folderTree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            e.Node.ImageIndex = 1;
            e.Node.SelectedImageIndex = 1;
            // Expanding loads the node afresh each time, replacing whatever children it had.
            if (e.Node.Tag != null)
            {
                SCSglobals.fileTemplate node = (SCSglobals.fileTemplate)(e.Node.Tag);
                // type 2 is treated as a folder throughout this form; only those nodes are given
                // children to expand.
                if (node.type == 2)
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += new DoWorkEventHandler(worker_getContent);
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_getContentCompleted);
                    // The trailing slash matters: findNodeByPath splits on '/', and the final
                    // empty segment matches no child, so the search ends on this node.
                    object[] param = new object[] { node.path + e.Node.Text + "/" };

                    worker.RunWorkerAsync(param);
                }
            }
            else if (e.Node.Text == "ObbeTor")
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(worker_getContent);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_getContentCompleted);
                object[] param = new object[] { "" };
                worker.RunWorkerAsync(param);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it only fetches data; the tree is changed in
        /// worker_getContentCompleted, which BackgroundWorker raises back on the UI thread.
        /// </summary>
        private void worker_getContent(object sender, DoWorkEventArgs e)
        {
            object[] param = e.Argument as object[];

            string dataString = this.loading(param[0] as string);

            if (dataString.IndexOf("err: ") == 0)
            {
                MessageBox.Show(dataString.Replace("err: ", ""));
                // Setting Cancel makes RunWorkerCompletedEventArgs.Cancelled true, which leads the
                // completed handler to close the form.
                e.Cancel = true;
                return;
            }
            // The listing and the requested path travel back as a pair, { body, path }. An empty
            // path means the root.
            e.Result = new object[] { dataString, param[0] };
        }

        /// <summary>
        /// Walks from the root matching one path segment per level by node text. For "/a/b/" the
        /// split gives "", "a", "b", "": the loop starts at index 1 to skip the leading empty part,
        /// and the trailing empty part matches nothing. If a segment matches no child, the walk
        /// stays on the current node and goes on to the next segment.
        /// </summary>
        private TreeNode findNodeByPath(string path)
        {
            string[] lv = path.Split('/');
            TreeNode node = this.folderTree.Nodes[0];
            int i, j = lv.Length;
            // An empty path splits into one element, so the loop does not run and the root is
            // returned.
            for (i = 1; i < j; i++)
            {
                int k;
                for (k = 0; k < node.Nodes.Count; k++)
                {
                    if (node.Nodes[k].Text == lv[i])
                    {
                        node = node.Nodes[k];
                        break;
                    }
                }
            }
            return node;
        }

        private void worker_getContentCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //When the thread return successfully, this event will be invoked.
            if (!e.Cancelled)
            {
                string dataString = (string)(e.Result as object[])[0];
                TreeNode selectedNode;
                // The empty path stands for the root, as set up by folderTree_AfterExpand.
                if ((string)(e.Result as object[])[1] == "")
                {
                    selectedNode = this.folderTree.Nodes[0];
                }
                else
                {
                    selectedNode = this.findNodeByPath((string)(e.Result as object[])[1]);
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                Dictionary<string, object> jsonObj = (Dictionary<string, object>)js.DeserializeObject(dataString);
                SCSglobals.SCSLogger("(API)get file meta return message - " + jsonObj["retMsg"], (int)SCSglobals.LogLevel.DEBUG);

                // retCode "0" is success; every other code below ends in a dialog, a settings
                // change, or both.
                if (jsonObj["retCode"].ToString() == "0")
                {
                    SCSglobals.SCSLogger("(API)get file meta success", (int)SCSglobals.LogLevel.INFO);

                    object subList;
                    if (jsonObj.TryGetValue("fileList", out subList))
                    {
                        // The JSON array is deserialized into dictionaries first and then
                        // converted into fileTemplate objects.
                        List<SCSglobals.fileTemplate> fileList = js.ConvertToType<List<SCSglobals.fileTemplate>>(new System.Collections.ArrayList((System.Collections.ICollection)subList));
                        if (fileList.Count == 0)
                        {
                            // An empty folder still gets one untagged child, so it stays
                            // expandable and shows the empty label with icon 3.
                            selectedNode.Nodes.Clear();
                            selectedNode.Nodes.Add(new TreeNode(SCSStrings.label_empty));
                            selectedNode.Nodes[0].ImageIndex = 3;
                            selectedNode.Nodes[0].SelectedImageIndex = 3;
                            // This return skips resetting UseWaitCursor at the end of the method.
                            return;
                        }
                        else
                        {
                            // Clearing first keeps Nodes[i] aligned with fileList[i], because each
                            // pass adds exactly one node to the emptied collection.
                            selectedNode.Nodes.Clear();
                            int count = fileList.Count;
                            for (int i = 0; i < count; i++)
                            {
                                if (fileList[i].type == 2)
                                {
                                    TreeNode[] child = new TreeNode[1];
                                    // Each subfolder gets a placeholder child so it shows an
                                    // expander; expanding it triggers folderTree_AfterExpand,
                                    // which replaces the placeholder.
                                    child[0] = new TreeNode("Loading.....");
                                    selectedNode.Nodes.Add(new TreeNode(fileList[i].name, child));
                                    selectedNode.Nodes[i].ImageIndex = 0;
                                    selectedNode.Nodes[i].SelectedImageIndex = 0;
                                    fileList[i].isLoaded = false;
                                    selectedNode.Nodes[i].Tag = fileList[i];
                                }
                                else
                                {
                                    selectedNode.Nodes.Add(fileList[i].name);
                                    selectedNode.Nodes[i].ImageIndex = 2;
                                    selectedNode.Nodes[i].SelectedImageIndex = 2;
                                    // Non-folder entries are marked loaded and get the
                                    // empty-document icon, index 2.
                                    fileList[i].isLoaded = true;
                                    selectedNode.Nodes[i].Tag = fileList[i];
                                }
                                selectedNode.Nodes[i].ContextMenuStrip = contextMenuStrip1;
                            }
                        }
                    }
                }
                else if (jsonObj["retCode"].ToString() == "22") //mk is waiting for admin to approve
                {
                    DialogResult reply = MessageBox.Show(SCSStrings.retcode_mk_waiting, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                    if (reply == DialogResult.Yes)
                    {
                        // Clearing sid and isLogin in settings logs the user out; the form then
                        // closes.
                        Properties.Settings.Default.sid = "";
                        Properties.Settings.Default.isLogin = false;
                        Properties.Settings.Default.Save();
                        this.Close();
                    }
                    else if (reply == DialogResult.No)
                    {
                        this.Close();
                    }
                }
                else if (jsonObj["retCode"].ToString() == "-53") //mk is not matched with server
                {
                    DialogResult reply = MessageBox.Show(SCSStrings.retcode_mk_invalid, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                    if (reply == DialogResult.Yes)
                    {
                        Properties.Settings.Default.sid = "";
                        Properties.Settings.Default.isLogin = false;
                        Properties.Settings.Default.Save();
                        this.Close();
                    }
                    else if (reply == DialogResult.No)
                    {
                        this.Close();
                    }
                }
                else if (jsonObj["retCode"].ToString() == "-54") //server request login again
                {
                    MessageBox.Show(SCSStrings.retcode_mk_required);
                    Properties.Settings.Default.sid = "";
                    Properties.Settings.Default.isLogin = false;
                    Properties.Settings.Default.Save();
                    this.Close();
                }
                else if (jsonObj["retCode"].ToString() == "-24") // session expired
                {
                    MessageBox.Show(SCSStrings.retcode_session_expire);
                    Properties.Settings.Default.sid = "";
                    Properties.Settings.Default.isLogin = false;
                    Properties.Settings.Default.Save();
                    this.Close();
                }
                else if (jsonObj["retCode"].ToString() == "20" || jsonObj["retCode"].ToString() == "-40") // no device id or device id mismatch
                {
                    MessageBox.Show(SCSStrings.retcode_no_device);

                    Properties.Settings.Default.sid = "";
                    Properties.Settings.Default.isLogin = false;

                    List<string> did = new List<string>();
                    if (Properties.Settings.Default.DID != null)
                    {
                        // A null DID setting leaves the list empty, and an empty list is
                        // serialized back.
                        did = SCSglobals.Deserialize<List<string>>(Properties.Settings.Default.DID);
                    }
                    // Entries are "username|..." strings; the first entry whose part before '|'
                    // equals the current user is removed. The break is required, because
                    // continuing a foreach after Remove would throw.
                    foreach (string item in did)
                    {
                        string[] parts = item.Split('|');
                        if (parts[0] == Properties.Settings.Default.username)
                        {
                            did.Remove(item);
                            break;
                        }
                    }
                    Properties.Settings.Default.DID = SCSglobals.Serialize(did);
                    Properties.Settings.Default.closeMain = true;

                    Properties.Settings.Default.Save();
                    this.Close();
                }
                else if (jsonObj["retCode"].ToString() == "18" || jsonObj["retCode"].ToString() == "19") // device reach limit or require admin's approval
                {
                    DialogResult reply = MessageBox.Show(SCSStrings.retcode_device_not_allow, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                    if (reply == DialogResult.Yes)
                    {
                        Properties.Settings.Default.sid = "";
                        Properties.Settings.Default.isLogin = false;
                        Properties.Settings.Default.closeMain = true;
                        Properties.Settings.Default.Save();
                        this.Close();
                    }
                    else if (reply == DialogResult.No)
                    {
                        Properties.Settings.Default.closeMain = true;
                        Properties.Settings.Default.Save();
                        this.Close();
                    }
                }
                else
                {
                    // Any other code shows the server's message and collapses the node; that
                    // collapse raises AfterCollapse, which sets the closed icon.
                    MessageBox.Show(jsonObj["retMsg"].ToString());
                    selectedNode.Collapse();
                }
                this.UseWaitCursor = false;
                return;
            }
            else
            {
                //If the thread fails, the worker has already told the user.
                this.Close();
            }
        }

        private void UploadFolder_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 27 is Escape; KeyPreview is set in the designer so the form sees keys
            // before the focused control.
            if (e.KeyChar == 27)
                this.Close();
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Done_Click(object sender, EventArgs e)
        {
            // The static selection is copied into settings only here; Cancel and Escape leave the
            // settings unchanged. doneBut also has DialogResult.OK from the designer.
            Properties.Settings.Default.dirID = dirID;
            Properties.Settings.Default.dirPath = dirPath;
            Properties.Settings.Default.Save();
            this.Close();
        }

        private void menu_newFolder_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog after its input has been read.
            using (newFolder addFolder = new newFolder())
            {
                addFolder.ShowDialog();
                if (addFolder.DialogResult == DialogResult.OK)
                {
                    MessageBox.Show("new folder named: " + addFolder.input);
                    // A null Tag on the selected node means the root, which the server is sent as
                    // dir "0".
                    if (this.folderTree.SelectedNode.Tag == null)
                    {
                        this.addFolder(addFolder.input, "0");
                    }
                    else
                    {
                        this.addFolder(addFolder.input, ((SCSglobals.fileTemplate)(this.folderTree.SelectedNode.Tag)).id.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Runs synchronously on the UI thread, so the form blocks until the POST returns. The name
        /// is escaped in the form body; dirID is sent as given.
        /// </summary>
        private void addFolder(string name, string dirID)
        {
            SCSglobals.SCSLogger("(API)add folder", (int)SCSglobals.LogLevel.INFO);

            string param = ("type=dir&name=" + Uri.EscapeDataString(name) + "&dir=" + dirID);
            string url = "http://" + Properties.Settings.Default.baseURL + "/file/pool";
            string method = "POST";
            HttpWebRequest httpWebRequest = SCSglobals.generateHttpReq(url, method, param, true);
            if (httpWebRequest == null)
            {
                return;
            }

            try
            {
                using (WebResponse response = httpWebRequest.GetResponse())
                {
                    StreamReader responseReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                    string api_return = responseReader.ReadToEnd();

                    JavaScriptSerializer js = new JavaScriptSerializer();
                    Dictionary<string, object> jsonObj = (Dictionary<string, object>)js.DeserializeObject(api_return);
                    SCSglobals.SCSLogger("(API)add folder return message - " + jsonObj["retMsg"], (int)SCSglobals.LogLevel.DEBUG);

                    if (jsonObj["retCode"].ToString() == "0") // success
                    {
                        SCSglobals.SCSLogger("(API)add folder success", (int)SCSglobals.LogLevel.INFO);

                        object subList;
                        // The response's "file" object describes the new folder, and its path is
                        // used to find which tree level to reload.
                        if (jsonObj.TryGetValue("file", out subList))
                        {
                            SCSglobals.fileTemplate file = js.ConvertToType<SCSglobals.fileTemplate>(subList);
                            // Expand does not raise AfterExpand on a node that is already
                            // expanded, so that case starts the reload directly; otherwise
                            // expanding triggers the load.
                            if (this.folderTree.SelectedNode.IsExpanded)
                            {
                                BackgroundWorker worker = new BackgroundWorker();
                                worker.DoWork += new DoWorkEventHandler(worker_getContent);
                                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_getContentCompleted);
                                // The worker reloads the server-reported path, and the completed
                                // handler maps it back to a tree node with findNodeByPath.
                                object[] workerParam = new object[] { file.path };
                                worker.RunWorkerAsync(workerParam);
                            }
                            else
                            {
                                this.folderTree.SelectedNode.Expand();
                            }
                        }
                    }
                    else if (jsonObj["retCode"].ToString() == "22") //mk is waiting for admin to approve
                    {
                        DialogResult reply = MessageBox.Show(SCSStrings.retcode_mk_waiting, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                        if (reply == DialogResult.Yes)
                        {
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (reply == DialogResult.No)
                        {
                            this.Close();
                        }
                    }
                    else if (jsonObj["retCode"].ToString() == "-53") //mk is not matched with server
                    {
                        DialogResult reply = MessageBox.Show(SCSStrings.retcode_mk_invalid, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                        if (reply == DialogResult.Yes)
                        {
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (reply == DialogResult.No)
                        {
                            this.Close();
                        }
                    }
                    else if (jsonObj["retCode"].ToString() == "-54") //server request login again
                    {
                        MessageBox.Show(SCSStrings.retcode_mk_required);
                        Properties.Settings.Default.sid = "";
                        Properties.Settings.Default.isLogin = false;
                        Properties.Settings.Default.Save();
                        this.Close();
                    }
                    else if (jsonObj["retCode"].ToString() == "-24") // session expired
                    {
                        MessageBox.Show(SCSStrings.retcode_session_expire);
                        Properties.Settings.Default.sid = "";
                        Properties.Settings.Default.isLogin = false;
                        Properties.Settings.Default.Save();
                        this.Close();
                    }
                    else if (jsonObj["retCode"].ToString() == "20" || jsonObj["retCode"].ToString() == "-40") // no device id or device id mismatch
                    {
                        MessageBox.Show(SCSStrings.retcode_no_device);

                        Properties.Settings.Default.sid = "";
                        Properties.Settings.Default.isLogin = false;

                        List<string> did = new List<string>();
                        if (Properties.Settings.Default.DID != null)
                        {
                            did = SCSglobals.Deserialize<List<string>>(Properties.Settings.Default.DID);
                        }
                        foreach (string item in did)
                        {
                            string[] parts = item.Split('|');
                            if (parts[0] == Properties.Settings.Default.username)
                            {
                                did.Remove(item);
                                break;
                            }
                        }
                        Properties.Settings.Default.DID = SCSglobals.Serialize(did);
                        Properties.Settings.Default.closeMain = true;

                        Properties.Settings.Default.Save();
                        this.Close();
                    }
                    else if (jsonObj["retCode"].ToString() == "18" || jsonObj["retCode"].ToString() == "19") // device reach limit or require admin's approval
                    {
                        DialogResult reply = MessageBox.Show(SCSStrings.retcode_device_not_allow, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                        if (reply == DialogResult.Yes)
                        {
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.closeMain = true;
                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (reply == DialogResult.No)
                        {
                            Properties.Settings.Default.closeMain = true;
                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                    }
                    else
                    {
                        // Unknown codes only show the server message here; the form stays open.
                        MessageBox.Show("Cannot begin upload, " + jsonObj["retMsg"].ToString());
                    }
                }
            }
            catch (WebException e)
            {
                SCSglobals.SCSLogger("(API)add folder catched error - " + e.Message, (int)SCSglobals.LogLevel.ERROR);
                // Only WebException is caught; the form stays open after the message.
                MessageBox.Show(e.Message + ", please try later");
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns imageList1 and contextMenuStrip1, since both were created with
            // this.components in the designer, so disposing it releases them.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("ObbeTor");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UploadFolder));
            this.doneBut = new System.Windows.Forms.Button();
            this.cancelBut = new System.Windows.Forms.Button();
            this.folderTree = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menu_newFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doneBut
            // 
            this.doneBut.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.doneBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(146)))), ((int)(((byte)(185)))));
            this.doneBut.FlatAppearance.BorderSize = 2;
            this.doneBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.doneBut.Location = new System.Drawing.Point(128, 485);
            this.doneBut.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.doneBut.Name = "doneBut";
            this.doneBut.Size = new System.Drawing.Size(100, 34);
            this.doneBut.TabIndex = 0;
            this.doneBut.Text = "Done";
            this.doneBut.UseVisualStyleBackColor = true;
            this.doneBut.Click += new System.EventHandler(this.Done_Click);
            // 
            // cancelBut
            // 
            this.cancelBut.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(146)))), ((int)(((byte)(185)))));
            this.cancelBut.FlatAppearance.BorderSize = 2;
            this.cancelBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cancelBut.Location = new System.Drawing.Point(234, 485);
            this.cancelBut.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cancelBut.Name = "cancelBut";
            this.cancelBut.Size = new System.Drawing.Size(100, 34);
            this.cancelBut.TabIndex = 1;
            this.cancelBut.Text = "Cancel";
            this.cancelBut.UseVisualStyleBackColor = true;
            this.cancelBut.Click += new System.EventHandler(this.cancel_Click);
            // 
            // folderTree
            // 
            this.folderTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.folderTree.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.folderTree.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(146)))), ((int)(((byte)(185)))));
            this.folderTree.ImageIndex = 0;
            this.folderTree.ImageList = this.imageList1;
            this.folderTree.ItemHeight = 20;
            this.folderTree.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(146)))), ((int)(((byte)(185)))));
            this.folderTree.Location = new System.Drawing.Point(20, 20);
            this.folderTree.Margin = new System.Windows.Forms.Padding(0);
            this.folderTree.Name = "folderTree";
            treeNode1.ContextMenuStrip = this.contextMenuStrip1;
            treeNode1.Name = "Node0";
            treeNode1.NodeFont = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            treeNode1.Text = "ObbeTor";
            this.folderTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.folderTree.SelectedImageIndex = 0;
            this.folderTree.Size = new System.Drawing.Size(314, 458);
            this.folderTree.TabIndex = 2;
            this.folderTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.folderTree_AfterCollapse);
            this.folderTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.folderTree_AfterExpand);
            this.folderTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.folderTree_NodeMouseClick);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_newFolder});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(169, 26);
            // 
            // menu_newFolder
            // 
            this.menu_newFolder.Name = "menu_newFolder";
            this.menu_newFolder.Size = new System.Drawing.Size(168, 22);
            this.menu_newFolder.Text = "Add New Folder";
            this.menu_newFolder.Click += new System.EventHandler(this.menu_newFolder_Click);
            // 
            // UploadFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 532);
            this.Controls.Add(this.folderTree);
            this.Controls.Add(this.cancelBut);
            this.Controls.Add(this.doneBut);
            this.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UploadFolder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Upload Folder";
            this.Load += new System.EventHandler(this.UploadFolder_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UploadFolder_KeyPress);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
