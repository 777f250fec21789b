/*
 * Lets the user browse a remote file tree and insert a link to a chosen entry into the Outlook
 * mail being composed. The ribbon constructor saves two icon bitmaps to a local folder and binds
 * to the inspector's mail item. Load seeds the root node with a loading placeholder and expands
 * it, which makes filesTree_AfterExpand start a BackgroundWorker that calls loading for that
 * folder's path. The worker's completion handler parses the JSON reply on the UI thread, finds the
 * target node by path and replaces its children, tagging each with its fileTemplate and a context
 * menu chosen from the link policy settings. Buttons and menu items then route through
 * genLinkByFileID, insertLink or getPublicURL, which request a link and prepend an HTML snippet to
 * mMail.HTMLBody, with every reply handler sharing one retCode table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Web.Script.Serialization;

using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net.NetworkInformation;


namespace TelteTia
{
    public partial class LinkInsertion : Form
    {
        /// <summary>
        /// Mail item the links are written into; set from the inspector's current item by the
        /// ribbon constructor and left null by the parameterless one.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.MailItem mMail;
        /// <summary>
        /// Outlook inspector taken from the ribbon control's Context; used here only to reach its
        /// CurrentItem.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Inspector item;

        /// <summary>
        /// Local paths of the two saved icon bitmaps; the HTML link snippet uses one of them as its
        /// image source.
        /// </summary>
        private String attFileSrc = "";
        private String attFolderSrc = "";
        /// <summary>
        /// Image path used by the next insertLink call: attFileSrc for type 1 entries, attFolderSrc
        /// for any other type.
        /// </summary>
        String imgSrc = "";

        /// <summary>
        /// Native shell32 export that reads icons out of a file by index; setImageList asks it for
        /// one icon at a time and uses only the small-size handle.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ExtractIconEx")]
        private static extern uint ExtractIconEx(string lpszFile, int nIconIndex, IntPtr[] phiconLarge, IntPtr[] phiconSmall, uint nIcons);

        /// <summary>
        /// Builds the controls only; without the ribbon context the mail item and image paths stay
        /// unset, so link insertion needs the other constructor.
        /// </summary>
        public LinkInsertion()
        {

            InitializeComponent();
        }

        /// <summary>
        /// Main entry from the ribbon: prepares the icon files, localises every caption and binds
        /// the form to the mail open in the calling inspector.
        /// </summary>
        public LinkInsertion(Microsoft.Office.Core.IRibbonControl ctrl)
        {
            InitializeComponent();

            // The wait cursor stays on until the first folder listing is applied in
            // worker_getContentCompleted.
            UseWaitCursor = true;
            //copy src image to Temp folder
            String path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Microsoft_Corporation");
            // Takes the first directory under the local application data subfolder whose name
            // matches TelteTia.*; at least one must exist, since indexing dir[0] on an empty array
            // throws IndexOutOfRangeException.
            String[] dir = System.IO.Directory.GetDirectories(path, "TelteTia.*");

            Bitmap b = global::TelteTia.Properties.Resources.file;
            // Writes the embedded file bitmap into that directory so the link snippet can
            // reference it by a local path.
            b.Save(dir[0] + "\\attfile.bmp");
            attFileSrc = dir[0] + "\\attfile.bmp";

            // Same step for the folder bitmap, used by insertLink for entries whose type is not 1.
            b = global::TelteTia.Properties.Resources.folder;
            b.Save(dir[0] + "\\attfolder.bmp");
            attFolderSrc = dir[0] + "\\attfolder.bmp";

            // Starts on the file image; insertLink reassigns it before every snippet it writes.
            imgSrc = attFileSrc;

            // Captions from SCSStrings replace the designer texts, so the visible labels follow
            // the localised resources.
            fileLinkBut.Text = SCSStrings.button_fileLink;
            publicBut.Text = SCSStrings.button_publicURL;
            closeBut.Text = SCSStrings.button_close;

            this.Text = SCSStrings.winTitle_linkInsertion;
            // Both file-link menu items share one caption, and both public-link menu items share
            // another, matching the two buttons.
            getLinkToolStripMenuItem.Text = SCSStrings.button_fileLink;
            getLinkToolStripMenuItem1.Text = SCSStrings.button_fileLink;
            publicLinkToolStripMenuItem.Text = SCSStrings.button_publicURL;
            publicURLToolStripMenuItem.Text = SCSStrings.button_publicURL;

            // The as casts give null when the context is not an Inspector or its current item is
            // not a MailItem; a null inspector makes the next line throw NullReferenceException.
            item = ctrl.Context as Microsoft.Office.Interop.Outlook.Inspector;


            this.mMail = this.item.CurrentItem as Microsoft.Office.Interop.Outlook.MailItem;


        }
        //call API
        private String loading(String path)
        {
            // Runs on the BackgroundWorker thread. Returns either the raw JSON text or a message
            // starting with "err: ", which worker_getContent detects by that prefix; WebException
            // never reaches the caller.
            SCSglobals.SCSLogger("(API)get file meta", (int)SCSglobals.LogLevel.INFO);

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // Uri.EscapeDataString also escapes the slashes, so a folder path such as /A/B/
                // travels as one segment, %2FA%2FB%2F, and the root request sends an empty
                // segment. The query part is sent exactly as written.
                String url = ("http://" + Properties.Settings.Default.baseURL + "/file/metadata/" + Uri.EscapeDataString(path) + "?orderBy=name&rspMode=all&filter=or	status	=1");

                String method = "GET";
                String body = "";
                // A null request is reported with the same err: prefix, so the worker treats it
                // like any other failure.
                HttpWebRequest webReq = SCSglobals.generateHttpReq(url, method, body, true);
                if (webReq == null)
                {
                    return "err: cannot create request";
                }

                try
                {
                    using (WebResponse wr = webReq.GetResponse())
                    {
                        // The body is read as UTF-8 to the end and returned unparsed; JSON
                        // handling happens in the completion handler on the UI thread.
                        StreamReader sr = new StreamReader(wr.GetResponseStream(), Encoding.UTF8);
                        String strResult = sr.ReadToEnd();

                        webReq.GetResponse().Close();
                        return strResult;
                    }
                }
                catch (WebException e)
                {
                    // Only WebException is caught; its message is logged and returned behind the
                    // err: prefix for the worker to show.
                    SCSglobals.SCSLogger("(API)get file meta catched error - " + e.Message, (int)SCSglobals.LogLevel.ERROR);
                    return "err: " + e.Message;
                }

            }
            else
            {
                // No request is attempted offline; the worker turns this text into a message box
                // and a cancelled run.
                return "err: Network is not available";
            }

        }
        
        /// <summary>
        /// Runs once before the form first shows. Offline, the form reports the error and closes
        /// without building the tree.
        /// </summary>
        private void LinkInsertion_Load(object sender, EventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                fileLinkBut.Enabled = false;
                publicBut.Enabled = false;
                // Icons must be in place before any node is added, because nodes set ImageIndex 0
                // to 3 into this list.
                setImageList();

                // A null Tag marks the root; filesTree_AfterExpand recognises it by the null Tag
                // together with its text ObbeTor.
                filesTree.Nodes[0].Tag = null; //path
                // The placeholder child is what lets the root expand at all; Expand then raises
                // AfterExpand, which starts the first listing request.
                filesTree.Nodes[0].Nodes.Add(SCSStrings.label_loading);
                filesTree.Nodes[0].Expand();

            }
            else
            {
                MessageBox.Show(SCSStrings.error_no_network);

                this.Close();
            }
            

        }
        //context when expand node
        private void filesTree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            //change folder type icon
            e.Node.ImageIndex = 1;
            // Index 1 is the second icon added by setImageList and marks an expanded folder;
            // filesTree_AfterCollapse puts back index 0.
            e.Node.SelectedImageIndex = 1;
            // Only nodes built from a listing carry a fileTemplate Tag; placeholder nodes and the
            // root have none.
            if (e.Node.Tag != null)
            {
                SCSglobals.fileTemplate o = (SCSglobals.fileTemplate)e.Node.Tag;
                // Type 2 marks a folder. Every expansion of a folder node starts a new request and
                // rebuilds its children.
                if (o.type == 2)
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += new DoWorkEventHandler(worker_getContent);
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_getContentCompleted);
                    // The request path is the parent path plus this folder's name and a trailing
                    // slash, e.g. path /A/ and name B give /A/B/. It is wrapped in an array and
                    // echoed back in the result, so the completion handler knows which node to
                    // fill even when several folders are loading at once.
                    Object[] arg = new Object[] { o.path + e.Node.Text + "/" };

                    // loading runs on a pool thread so the form stays responsive; the tree itself
                    // is only changed in the completed handler.
                    worker.RunWorkerAsync(arg);
                }

            }
            else if (e.Node.Text == "ObbeTor")
            {
                
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(worker_getContent);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_getContentCompleted);

                // The root is requested with an empty path, which the completion handler maps back
                // to filesTree.Nodes[0].
                Object[] arg = new Object[] { "" };
                worker.RunWorkerAsync(arg);
  
            }
            
        }

        /// <summary>
        /// DoWork handler: performs the blocking request off the UI thread and hands on the JSON
        /// together with the requested path.
        /// </summary>
        private void worker_getContent(object sender, DoWorkEventArgs e)
        {
            Object[] arguments = e.Argument as Object[];
            String result = loading(arguments[0] as String);
            // A reply beginning with err: comes from loading's error paths; the prefix is stripped
            // for display.
            if (result.IndexOf("err: ")==0)
            {
                MessageBox.Show(result.Replace("err: ", ""));
                // Setting Cancel makes the completion handler see Cancelled and close the form;
                // Result stays unset, and reading Result on a cancelled run throws.
                e.Cancel = true;
                return;
            }
            // Element 0 is the JSON text and element 1 the original path, read back as result[0]
            // and result[1].
            e.Result = new Object[] { result, arguments[0] };
        }

        /// <summary>
        /// Runs on the UI thread when the worker was started from it, which is why it may rebuild
        /// filesTree. Every non-cancelled reply is parsed here and dispatched on its retCode.
        /// </summary>
        private void worker_getContentCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                Object[] result = e.Result as Object[];
                String ret = result[0] as String;
                TreeNode node;
                // An empty path means the root request.
                if(result[1] as String == "")   // root
                {
                    node = filesTree.Nodes[0];
                }
                else
                {
                    
                    // Any other path is resolved by walking node texts down from the root.
                    node = findNodeByPath(result[1] as String);


                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                // The reply must be a JSON object; retCode and retMsg are then read by key, so a
                // reply lacking them throws KeyNotFoundException.
                var jsonObj = (Dictionary<string, object>)js.DeserializeObject(ret);

                SCSglobals.SCSLogger("(API)get file meta return message - " + jsonObj["retMsg"], (int)SCSglobals.LogLevel.DEBUG);
                // retCode is compared as text, so a numeric 0 and a string "0" are treated alike.
                if (jsonObj["retCode"].ToString() == "0")
                {
                    SCSglobals.SCSLogger("(API)get file meta success", (int)SCSglobals.LogLevel.INFO);
                    object o;
                    // Without a fileList key a success reply leaves the node's current children,
                    // including its loading placeholder, in place.
                    if (jsonObj.TryGetValue("fileList", out o))
                    {
                        try
                        {
                            // The array arrives untyped; copying it into an ArrayList lets
                            // ConvertToType map each element onto a fileTemplate by property name.
                            // A mapping failure lands in the catch below and is shown as a
                            // message.
                            List<SCSglobals.fileTemplate> files = js.ConvertToType<List<SCSglobals.fileTemplate>>(new System.Collections.ArrayList((System.Collections.ICollection)o));
                            // An empty folder gets one label child with image 3 and no Tag, so
                            // clicking it disables both buttons. UseWaitCursor is cleared here
                            // because this early return skips the reset at the end.
                            if (files.Count == 0)
                            {
                                node.Nodes.Clear();
                                node.Nodes.Add(new TreeNode( SCSStrings.label_empty));
                                node.Nodes[0].ImageIndex = 3;
                                node.Nodes[0].SelectedImageIndex = 3;
                                UseWaitCursor = false;
                                return;
                            }
                            // Clearing first makes child index i line up with files[i], which the
                            // Nodes[i] accesses below rely on.
                            node.Nodes.Clear();
                            for (int i = 0; i < files.Count; i++)
                            {
                                if (files[i].type == 2)  //folder
                                {
                                    // Each folder gets a loading placeholder child so it shows an
                                    // expand box; expanding it later replaces the placeholder
                                    // through another request.
                                    TreeNode[] s = { new TreeNode(SCSStrings.label_loading) };
                                    node.Nodes.Add(new TreeNode(files[i].name, s));
                                    // Collapsed folders use image 0 and files image 2, matching
                                    // the order in which setImageList adds icons.
                                    node.Nodes[i].ImageIndex = 0;
                                    node.Nodes[i].SelectedImageIndex = 0;

                                    files[i].isLoaded = false;
                                    // The fileTemplate travels in Tag and is read back by the
                                    // click handlers for id, path, name, size, type and flag.
                                    node.Nodes[i].Tag = files[i];

                                }
                                else
                                {
                                    node.Nodes.Add(files[i].name);
                                    node.Nodes[i].ImageIndex = 2;
                                    node.Nodes[i].SelectedImageIndex = 2;
                                    files[i].isLoaded = true;
                                    node.Nodes[i].Tag = files[i];
                                }

                                // Public files (type 1 with /Public/ in the path, case-sensitive)
                                // get a menu chosen by both policies: file link only, public link
                                // only, or both when each policy is 1. Any other combination,
                                // including both 0, leaves no menu, and a right click then shows
                                // the no-permission message.
                                if (files[i].path.Contains(@"/Public/") && files[i].type == 1)   //file in public
                                {
                                    if (Properties.Settings.Default.publicLinkPolicy == 0 && Properties.Settings.Default.fileLinkPolicy == 1)
                                    {
                                        node.Nodes[i].ContextMenuStrip = this.contextMenuStrip_fileLink;
                                    }
                                    else if (Properties.Settings.Default.fileLinkPolicy == 0 && Properties.Settings.Default.publicLinkPolicy == 1)
                                    {
                                        node.Nodes[i].ContextMenuStrip = this.contextMenuStrip_publicURL;
                                    }
                                    else if (Properties.Settings.Default.publicLinkPolicy == 1 && Properties.Settings.Default.fileLinkPolicy == 1)
                                    {
                                        node.Nodes[i].ContextMenuStrip = this.contextMenuStrip_all;
                                    }


                                }
                                else
                                {


                                    // Everything else, including folders inside /Public/, offers
                                    // only the file-link menu, and only when fileLinkPolicy is
                                    // non-zero.
                                    if (Properties.Settings.Default.fileLinkPolicy != 0)
                                    {
                                        node.Nodes[i].ContextMenuStrip = this.contextMenuStrip_fileLink;
                                    }


                                }


                            }
                        }
                        catch (Exception ex)
                        {
                            // Conversion or tree errors are shown as a message; an error inside
                            // the loop leaves the children added so far.
                            MessageBox.Show(ex.Message);
                        }

                    }  
                    
                }
                else if (jsonObj["retCode"].ToString() == "22") // need mk
                {
                    // Reply 22: on Yes the stored sid and isLogin are reset and saved before
                    // closing; on No the form closes with the login state kept.
                    DialogResult dr = MessageBox.Show(SCSStrings.retcode_mk_waiting, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        Properties.Settings.Default.sid = "";
                        Properties.Settings.Default.isLogin = false;
                        Properties.Settings.Default.Save();

                        this.Close();
                    }
                    else if (dr == DialogResult.No)
                    {
                        this.Close();
                    }
                }
                else if (jsonObj["retCode"].ToString() == "-53") // invalid mk
                {
                    // -53 follows the same Yes/No handling as 22 with its own message.
                    DialogResult dr = MessageBox.Show(SCSStrings.retcode_mk_invalid, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        Properties.Settings.Default.sid = "";
                        Properties.Settings.Default.isLogin = false;
                        Properties.Settings.Default.Save();

                        this.Close();
                    }
                    else if (dr == DialogResult.No)
                    {
                        this.Close();
                    }
                }
                else if (jsonObj["retCode"].ToString() == "-54") // mk required
                {
                    // -54 and the -24 branch below always reset and save the login state, then
                    // close.
                    MessageBox.Show(SCSStrings.retcode_mk_required);
                    Properties.Settings.Default.sid = "";
                    Properties.Settings.Default.isLogin = false;
                    Properties.Settings.Default.Save();

                    this.Close();
                }
                else if (jsonObj["retCode"].ToString() == "-24") // session expire
                {
                    MessageBox.Show(SCSStrings.retcode_session_expire);
                    Properties.Settings.Default.sid = "";
                    Properties.Settings.Default.isLogin = false;
                    Properties.Settings.Default.Save();

                    this.Close();
                }
                else if (jsonObj["retCode"].ToString() == "20" || jsonObj["retCode"].ToString() == "-40") //No such device ID
                {
                    // 20 and -40 also remove this user's stored device entry; sid and isLogin are
                    // saved together with DID below.
                    MessageBox.Show(SCSStrings.retcode_no_device);
                    Properties.Settings.Default.sid = "";
                    Properties.Settings.Default.isLogin = false;

                    // DID holds a serialized list of strings whose part before the first | is a
                    // username; with no stored value an empty list is written back.
                    List<String> SCSDID = new List<String>();
                    if (Properties.Settings.Default.DID != null)
                    {
                        SCSDID = SCSglobals.Deserialize<List<String>>(Properties.Settings.Default.DID);
                    }

                    foreach (String item in SCSDID)
                    {
                        String[] useracc = item.Split('|');
                        if (useracc[0] == Properties.Settings.Default.username)
                        {
                            // Only the first matching entry is removed, and the break leaves the
                            // foreach right after Remove, before the enumerator sees the changed
                            // list and throws. E.g. entries a|1 and b|2 with username b leave just
                            // a|1.
                            SCSDID.Remove(item);
                            break;
                        }
                    }
                    Properties.Settings.Default.DID = SCSglobals.Serialize(SCSDID);
                    Properties.Settings.Default.Save();

                    this.Close();
                }
                else if (jsonObj["retCode"].ToString() == "18" || jsonObj["retCode"].ToString() == "19") // Unknown device ID OR Device ID not allowed
                {
                    // 18 and 19 get the same Yes/No handling as 22.
                    DialogResult dr = MessageBox.Show(SCSStrings.retcode_device_not_allow, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        Properties.Settings.Default.sid = "";
                        Properties.Settings.Default.isLogin = false;
                        Properties.Settings.Default.Save();

                        this.Close();
                    }
                    else if (dr == DialogResult.No)
                    {
                        this.Close();
                    }
                }
                else
                {
                    // Any other code shows retMsg and collapses the node; its loading placeholder
                    // stays, so the next expand retries the request.
                    MessageBox.Show(jsonObj["retMsg"].ToString());

                    node.Collapse();
                }
                // Reached after every handled retCode except the empty-folder return.
                UseWaitCursor = false;
            }
            else
            {
                // A cancelled run means loading reported an error that was already shown, so the
                // dialog closes.
                Close();
            }
        }


        /// <summary>
        /// Walks the tree from the root, matching one path segment per level against node Text.
        /// E.g. /A/B/ splits into "", A, B, "": index 0 is skipped, A and B are matched in turn,
        /// and the trailing empty segment matches nothing, so node B is returned.
        /// </summary>
        private TreeNode findNodeByPath(String path)
        {
            String[] nodes = path.Split('/');
            TreeNode node = filesTree.Nodes[0];
            for(int i =1 ,len = nodes.Length; i< len; i++)
            {
                // When a segment has no matching child the walk stays on the current node, so an
                // unmatched path returns its deepest matched ancestor rather than null.
                for (int c = 0; c < node.Nodes.Count; c++)
                {
                    if (node.Nodes[c].Text == nodes[i])
                    {
                        node = node.Nodes[c];
                        break;
                    }
                }
            }
            return node;
        }
        /// <summary>
        /// Fills imageList1 with four icons whose list positions the tree code relies on: 0
        /// collapsed folder, 1 expanded folder, 2 file, 3 empty-folder label.
        /// </summary>
        private void setImageList()
        {
            filesTree.ImageList = this.imageList1;
            // The form icon is the fallback: if an extraction step throws, ic keeps its previous
            // value and that icon is added instead, so the list still gets exactly four entries
            // and the indices stay aligned.
            Icon ic = this.Icon;

            // Each icon is given as file,index and split at the comma; int.Parse reads the index,
            // and ExtractIconEx copies one icon into the one-element arrays.
            String iconPath = System.Environment.SystemDirectory + @"\shell32.dll,126";
            String[] bits = iconPath.Split(',');

            try
            {
                IntPtr[] large = new IntPtr[1];
                IntPtr[] small = new IntPtr[1];
                ExtractIconEx(bits[0], int.Parse(bits[1]), large, small, 1);
                // Only the small handle is used; Icon.FromHandle wraps it so the image list can
                // take it.
                ic = Icon.FromHandle(small[0]);

            }
            catch
            {
            }

            filesTree.ImageList.Images.Add(ic);

            // Second icon, list index 1, extracted the same way.
            iconPath = System.Environment.SystemDirectory + @"\shell32.dll,4";
            bits = iconPath.Split(',');

            try
            {
                IntPtr[] large = new IntPtr[1];
                IntPtr[] small = new IntPtr[1];
                ExtractIconEx(bits[0], int.Parse(bits[1]), large, small, 1);
                ic = Icon.FromHandle(small[0]);

            }
            catch
            {
            }
            filesTree.ImageList.Images.Add(ic);


            // Third icon, list index 2, extracted the same way.
            iconPath = System.Environment.SystemDirectory + @"\shell32.dll,70";
            bits = iconPath.Split(',');

            try
            {
                IntPtr[] large = new IntPtr[1];
                IntPtr[] small = new IntPtr[1];
                ExtractIconEx(bits[0], int.Parse(bits[1]), large, small, 1);
                ic = Icon.FromHandle(small[0]);

            }
            catch
            {
            }
            filesTree.ImageList.Images.Add(ic);

            // Fourth icon, list index 3, extracted the same way.
            iconPath = System.Environment.SystemDirectory + @"\shell32.dll,77";
            bits = iconPath.Split(',');

            try
            {
                IntPtr[] large = new IntPtr[1];
                IntPtr[] small = new IntPtr[1];
                ExtractIconEx(bits[0], int.Parse(bits[1]), large, small, 1);
                ic = Icon.FromHandle(small[0]);

            }
            catch
            {
            }
            filesTree.ImageList.Images.Add(ic);
        }


        /// <summary>
        /// KeyPreview is set on the form, so Escape closes it even when the tree or a button has
        /// focus.
        /// </summary>
        private void LinkInsertion_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }

        }

        /// <summary>
        /// Shared by the Get link items of the file-link menu and the combined menu. An even flag
        /// creates a link first through genLinkByFileID; an odd flag fetches the existing link
        /// directly with the entry's id. E.g. flag 4 goes to genLinkByFileID, flag 3 to insertLink.
        /// </summary>
        private void getLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
            if (filesTree.SelectedNode.Tag != null)
            {
                SCSglobals.fileTemplate o = (SCSglobals.fileTemplate)filesTree.SelectedNode.Tag;

                if (o.flag % 2 == 0) //even, owner file
                {
                    SCSglobals.SCSLogger("gen file link to insert", (int)SCSglobals.LogLevel.INFO);
                    // The path is parent path plus name, e.g. /A/ and x.pdf give /A/x.pdf; size
                    // and type are passed on for the inserted snippet.
                    genLinkByFileID(o.id, o.path + o.name, o.size, o.type);
                }
                else
                {
                    SCSglobals.SCSLogger("get file link to insert", (int)SCSglobals.LogLevel.INFO);
                    insertLink(o.id.ToString(), o.size, o.name, o.type);
                }
            }

        }

        /// <summary>
        /// Any click selects the node first, so the buttons and menu handlers read the clicked
        /// entry through SelectedNode.
        /// </summary>
        private void filesTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            //select node
            this.filesTree.SelectedNode = e.Node;

            // fileTemplate is a reference type, so a null Tag casts to null; the null check comes
            // before any member is read.
            SCSglobals.fileTemplate o = (SCSglobals.fileTemplate)e.Node.Tag;
            if (e.Node.Tag == null)
            {
                this.fileLinkBut.Enabled = false;
                this.publicBut.Enabled = false;
            }
            else if (o.path.ToLower().IndexOf("/public/") == 0)
            {
                // Paths starting with /public/, in any letter case, can enable both buttons, each
                // governed by its own policy, where 0 disables it.
                if (Properties.Settings.Default.fileLinkPolicy == 0)
                {
                    this.fileLinkBut.Enabled = false;
                }
                else
                {
                    this.fileLinkBut.Enabled = true;
                }
                if (Properties.Settings.Default.publicLinkPolicy == 0)
                {
                    this.publicBut.Enabled = false;
                }
                else
                {
                    this.publicBut.Enabled = true;
                }
            }
            else
            {
                // Other entries can only ever enable the file link button.
                if (Properties.Settings.Default.fileLinkPolicy == 0)
                {
                    this.fileLinkBut.Enabled = false;
                }
                else
                {
                    this.fileLinkBut.Enabled = true;
                }
                this.publicBut.Enabled = false;
            }

            

            //if rt click
            if (e.Button == MouseButtons.Right && e.Node.Text != "ObbeTor" && o!=null )
            {
                //rt click menu
                //only owner and file and public has menu
                if (e.Node.ContextMenuStrip != null)
                {
                    // The menu was picked when the node was built; a node without one means the
                    // policies allow no link for this entry.
                    e.Node.ContextMenuStrip.Show();
                }
                else
                {
                    MessageBox.Show(SCSStrings.error_no_permission_to_filelink);
                }
            }


        }

        /// <summary>
        /// Puts back index 0 so a collapsed folder shows the icon it was built with.
        /// </summary>
        private void filesTree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            //change folder type icon
            e.Node.ImageIndex = 0;
            e.Node.SelectedImageIndex = 0;
        }


        /// <summary>
        /// Creates a new link for an entry the user owns, then fetches it with insertLink. Runs on
        /// the UI thread and blocks it during both requests.
        /// </summary>
        private void genLinkByFileID(int id, String path, UInt64 fsize, Int32 type)
        {
            SCSglobals.SCSLogger("(API)gen link by file id", (int)SCSglobals.LogLevel.INFO);

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // POST to /link/ with a form-style body: the escaped full path, the current
                // username as reader, and fixed expireTime -1 and status 1 sent as written.
                String url = ("http://" + Properties.Settings.Default.baseURL + "/link/?");

                String method = "POST";
                String body = "path=" + Uri.EscapeDataString(path) + "&reader=" + Uri.EscapeDataString(Properties.Settings.Default.username) + "&expireTime=-1&status=1";

                HttpWebRequest webReq = SCSglobals.generateHttpReq(url, method, body, true);
                // A null request ends the method without a message.
                if (webReq == null)
                {
                    return;
                }

                try
                {
                    using (WebResponse wr = webReq.GetResponse())
                    {
                        StreamReader sr = new StreamReader(wr.GetResponseStream(), Encoding.UTF8);
                        String strResult = sr.ReadToEnd();

                        JavaScriptSerializer js = new JavaScriptSerializer();
                        var jsonObj = (Dictionary<string, object>)js.DeserializeObject(strResult);

                        SCSglobals.SCSLogger("(API)gen file link by file id return message - " + jsonObj["retMsg"], (int)SCSglobals.LogLevel.DEBUG);
                        if (jsonObj["retCode"].ToString() == "0")
                        {
                            SCSglobals.SCSLogger("(API)gen file link by file id success", (int)SCSglobals.LogLevel.INFO);
                            object o;
                            // On success the reply's link object supplies fileId, which is passed
                            // to insertLink in place of the tree entry's id.
                            if (jsonObj.TryGetValue("link", out o))
                            {
                                SCSglobals.linkTemplate link = js.ConvertToType<SCSglobals.linkTemplate>(o);
                                // The file name is the last path segment, e.g. /A/x.pdf gives
                                // x.pdf.
                                String[] paths = path.Split('/');
                                String fname = paths[paths.Length - 1];
                                insertLink(link.fileId.ToString(), fsize, fname, type);
                            }

                        }
                        else if (jsonObj["retCode"].ToString() == "22") // need mk
                        {
                            // The retCode handling here matches the tree listing: 22, -53, 18 and
                            // 19 ask Yes/No, -54 and -24 reset the login state, 20 and -40 also
                            // drop the stored device entry, and any other code only shows retMsg
                            // without closing.
                            DialogResult dr = MessageBox.Show(SCSStrings.retcode_mk_waiting, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (dr == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();

                                this.Close();
                            }
                            else if (dr == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else if (jsonObj["retCode"].ToString() == "-53") // invalid mk
                        {
                            DialogResult dr = MessageBox.Show(SCSStrings.retcode_mk_invalid, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (dr == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();

                                this.Close();
                            }
                            else if (dr == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else if (jsonObj["retCode"].ToString() == "-54") // mk required
                        {
                            MessageBox.Show(SCSStrings.retcode_mk_required);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();

                            this.Close();
                        }
                        else if (jsonObj["retCode"].ToString() == "-24")
                        {
                            webReq.GetResponse().Close();
                            MessageBox.Show(SCSStrings.retcode_session_expire);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();

                            this.Close();
                        }
                        else if (jsonObj["retCode"].ToString() == "20" || jsonObj["retCode"].ToString() == "-40") //No such device ID
                        {
                            MessageBox.Show(SCSStrings.retcode_no_device);

                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;

                            List<String> SCSDID = new List<String>();
                            if (Properties.Settings.Default.DID != null)
                            {
                                SCSDID = SCSglobals.Deserialize<List<String>>(Properties.Settings.Default.DID);
                            }

                            foreach (String item in SCSDID)
                            {
                                String[] useracc = item.Split('|');
                                if (useracc[0] == Properties.Settings.Default.username)
                                {
                                    SCSDID.Remove(item);
                                    break;
                                }
                            }
                            Properties.Settings.Default.DID = SCSglobals.Serialize(SCSDID);
                            Properties.Settings.Default.Save();

                            this.Close();
                        }
                        else if (jsonObj["retCode"].ToString() == "18" || jsonObj["retCode"].ToString() == "19") // Unknown device ID OR Device ID not allowed
                        {
                            DialogResult dr = MessageBox.Show(SCSStrings.retcode_device_not_allow, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (dr == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();

                                this.Close();
                            }
                            else if (dr == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else
                        {
                            MessageBox.Show(jsonObj["retMsg"].ToString());
                        }

                    }
                    webReq.GetResponse().Close();
                }
                catch (WebException e)
                {
                    // Network and HTTP errors are logged and shown, and the form stays open for
                    // another try.
                    SCSglobals.SCSLogger("(API)get file meta catched error - " + e.Message, (int)SCSglobals.LogLevel.ERROR);
                    MessageBox.Show(e.Message + ", please try later");
                }
                

            }
            else
            {
                MessageBox.Show(SCSStrings.error_no_network);
            }
        }

        /// <summary>
        /// Fetches the link for an id and prepends an HTML snippet to the mail body. type selects
        /// the image: 1 gives the file bitmap, any other value the folder bitmap.
        /// </summary>
        private void insertLink(String id, UInt64 fsize, String fname, Int32 type)
        {
            SCSglobals.SCSLogger("(API)insert link", (int)SCSglobals.LogLevel.INFO);
            if (NetworkInterface.GetIsNetworkAvailable())
            {

                // The id goes into the path unescaped; both callers pass an integer converted with
                // ToString.
                String url = ("http://" + Properties.Settings.Default.baseURL + "/file/link/" + id);

                String method = "GET";
                String body = "";
                HttpWebRequest webReq = SCSglobals.generateHttpReq(url, method, body, true);
                if (webReq == null)
                {
                    return;
                }

                try
                {
                    using (WebResponse wr = webReq.GetResponse())
                    {
                        StreamReader sr = new StreamReader(wr.GetResponseStream(), Encoding.UTF8);
                        String strResult = sr.ReadToEnd();

                        JavaScriptSerializer js = new JavaScriptSerializer();
                        var jsonObj = (Dictionary<string, object>)js.DeserializeObject(strResult);

                        SCSglobals.SCSLogger("(API)insert link return message - " + jsonObj["retMsg"], (int)SCSglobals.LogLevel.DEBUG);
                        if (jsonObj["retCode"].ToString() == "0")
                        {
                            SCSglobals.SCSLogger("(API)insert link success", (int)SCSglobals.LogLevel.INFO);
                            object o;
                            if (jsonObj.TryGetValue("link", out o))
                            {
                                SCSglobals.linkInfo link = js.ConvertToType<SCSglobals.linkInfo>(o);
                                String linkUrl = link.url;
                                if (type == 1)
                                {
                                    imgSrc = attFileSrc;
                                }
                                else
                                {
                                    imgSrc = attFolderSrc;
                                }

                                linkUrl = linkUrl.Replace("web.php/1", "link.php");

                                // SCSglobals.linkTmp is filled with the HTML-encoded URL plus
                                // &SCSUpdate=true, the encoded image path, the encoded name and
                                // the formatted size, then SCSLinkFooter and the existing body
                                // follow. Each insertion goes on top, so the newest link appears
                                // first.
                                this.mMail.HTMLBody = String.Format(SCSglobals.linkTmp, WebUtility.HtmlEncode(linkUrl + "&SCSUpdate=true"), WebUtility.HtmlEncode(imgSrc), WebUtility.HtmlEncode(fname), SCSglobals.convertFileSize(fsize)) + SCSglobals.SCSLinkFooter + this.mMail.HTMLBody;
                            }

                        }
                        else if (jsonObj["retCode"].ToString() == "22") // need mk
                        {
                            // Error codes are handled exactly as in genLinkByFileID.
                            DialogResult dr = MessageBox.Show(SCSStrings.retcode_mk_waiting, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (dr == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();

                                this.Close();
                            }
                            else if (dr == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else if (jsonObj["retCode"].ToString() == "-53") // invalid mk
                        {
                            DialogResult dr = MessageBox.Show(SCSStrings.retcode_mk_invalid, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (dr == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();

                                this.Close();
                            }
                            else if (dr == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else if (jsonObj["retCode"].ToString() == "-54") // mk required
                        {
                            MessageBox.Show(SCSStrings.retcode_mk_required);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();

                            this.Close();
                        }
                        else if (jsonObj["retCode"].ToString() == "-24")
                        {
                            webReq.GetResponse().Close();
                            MessageBox.Show(SCSStrings.retcode_session_expire);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();

                            this.Close();
                        }
                        else if (jsonObj["retCode"].ToString() == "20" || jsonObj["retCode"].ToString() == "-40") //No such device ID
                        {
                            MessageBox.Show(SCSStrings.retcode_no_device);

                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;

                            List<String> SCSDID = new List<String>();
                            if (Properties.Settings.Default.DID != null)
                            {
                                SCSDID = SCSglobals.Deserialize<List<String>>(Properties.Settings.Default.DID);
                            }

                            foreach (String item in SCSDID)
                            {
                                String[] useracc = item.Split('|');
                                if (useracc[0] == Properties.Settings.Default.username)
                                {
                                    SCSDID.Remove(item);
                                    break;
                                }
                            }
                            Properties.Settings.Default.DID = SCSglobals.Serialize(SCSDID);
                            Properties.Settings.Default.Save();

                            this.Close();
                        }
                        else if (jsonObj["retCode"].ToString() == "18" || jsonObj["retCode"].ToString() == "19") // Unknown device ID OR Device ID not allowed
                        {
                            DialogResult dr = MessageBox.Show(SCSStrings.retcode_device_not_allow, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (dr == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();

                                this.Close();
                            }
                            else if (dr == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else
                        {
                            MessageBox.Show(jsonObj["retMsg"].ToString());
                        }



                    }
                    webReq.GetResponse().Close();
                }
                catch (WebException e)
                {
                    SCSglobals.SCSLogger("(API)insert link catched error - " + e.Message, (int)SCSglobals.LogLevel.ERROR);
                    // This handler shows the WebExceptionStatus name rather than the exception
                    // message.
                    MessageBox.Show(e.Status.ToString() + ", please try later");
                }
                
            }
            else
            {
                MessageBox.Show(SCSStrings.error_no_network);
            }
        }

        private void close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        

        /// <summary>
        /// Same routing as getLinkToolStripMenuItem_Click, for the File Link button, which
        /// filesTree_NodeMouseClick enables only when the selected entry and fileLinkPolicy allow
        /// it.
        /// </summary>
        private void fileLinkBut_Click(object sender, EventArgs e)
        {
            if (filesTree.SelectedNode.Tag != null)
            {
                SCSglobals.fileTemplate o = (SCSglobals.fileTemplate)filesTree.SelectedNode.Tag;

                if (o.flag % 2 == 0) //even, owner file
                {
                    SCSglobals.SCSLogger("gen file link to insert", (int)SCSglobals.LogLevel.INFO);
                    genLinkByFileID(o.id, o.path + o.name, o.size, o.type);
                }
                else
                {
                    SCSglobals.SCSLogger("get file link to insert", (int)SCSglobals.LogLevel.INFO);
                    insertLink(o.id.ToString(), o.size, o.name, o.type);
                }
            }

        }

        /// <summary>
        /// Asks for a public URL for the id and prepends the same kind of snippet as insertLink,
        /// always with the file bitmap. Adds retCode 26 to the shared table, which shows its
        /// message and closes the form.
        /// </summary>
        private void getPublicURL(String ID, String fileName, UInt64 fsize)
        {
            SCSglobals.SCSLogger("(API)get public link", (int)SCSglobals.LogLevel.INFO);
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // On success the URL is read from the top-level url key rather than from a link
                // object.
                String url = ("http://" + Properties.Settings.Default.baseURL + "/file/url/" + ID);
                
                String method = "GET";
                String body = "";
                HttpWebRequest webReq = SCSglobals.generateHttpReq(url, method, body, true);
                if (webReq == null)
                {
                    return;
                }

                try
                {
                    using (WebResponse wr = webReq.GetResponse())
                    {
                        StreamReader sr = new StreamReader(wr.GetResponseStream(), Encoding.UTF8);
                        String strResult = sr.ReadToEnd();

                        JavaScriptSerializer js = new JavaScriptSerializer();
                        var jsonObj = (Dictionary<string, object>)js.DeserializeObject(strResult);

                        SCSglobals.SCSLogger("(API)get public link return message - " + jsonObj["retMsg"], (int)SCSglobals.LogLevel.DEBUG);
                        if (jsonObj["retCode"].ToString() == "0")
                        {
                            SCSglobals.SCSLogger("(API)get public link success", (int)SCSglobals.LogLevel.INFO);
                            // The URL is embedded as returned, without the link.php rewrite or the
                            // &SCSUpdate=true suffix that insertLink adds.
                            this.mMail.HTMLBody = String.Format(SCSglobals.linkTmp, WebUtility.HtmlEncode(jsonObj["url"].ToString()), WebUtility.HtmlEncode(attFileSrc), WebUtility.HtmlEncode(fileName), SCSglobals.convertFileSize(fsize)) + SCSglobals.SCSLinkFooter + this.mMail.HTMLBody;
                        }
                        else if (jsonObj["retCode"].ToString() == "22") // need mk
                        {
                            DialogResult dr = MessageBox.Show(SCSStrings.retcode_mk_waiting, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (dr == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();

                                this.Close();
                            }
                            else if (dr == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else if (jsonObj["retCode"].ToString() == "-53") // invalid mk
                        {
                            DialogResult dr = MessageBox.Show(SCSStrings.retcode_mk_invalid, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (dr == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();

                                this.Close();
                            }
                            else if (dr == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else if (jsonObj["retCode"].ToString() == "-54") // mk required
                        {
                            MessageBox.Show(SCSStrings.retcode_mk_required);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();

                            this.Close();
                        }
                        else if (jsonObj["retCode"].ToString() == "-24")
                        {
                            webReq.GetResponse().Close();
                            MessageBox.Show(SCSStrings.retcode_session_expire);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();

                            this.Close();
                        }
                        else if (jsonObj["retCode"].ToString() == "20" || jsonObj["retCode"].ToString() == "-40") //No such device ID
                        {
                            MessageBox.Show(SCSStrings.retcode_no_device);

                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;

                            List<String> SCSDID = new List<String>();
                            if (Properties.Settings.Default.DID != null)
                            {
                                SCSDID = SCSglobals.Deserialize<List<String>>(Properties.Settings.Default.DID);
                            }

                            foreach (String item in SCSDID)
                            {
                                String[] useracc = item.Split('|');
                                if (useracc[0] == Properties.Settings.Default.username)
                                {
                                    SCSDID.Remove(item);
                                    break;
                                }
                            }
                            Properties.Settings.Default.DID = SCSglobals.Serialize(SCSDID);
                            Properties.Settings.Default.Save();

                            this.Close();
                        }
                        else if (jsonObj["retCode"].ToString() == "18" || jsonObj["retCode"].ToString() == "19") // Unknown device ID OR Device ID not allowed
                        {
                            DialogResult dr = MessageBox.Show(SCSStrings.retcode_device_not_allow, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (dr == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();

                                this.Close();
                            }
                            else if (dr == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else if (jsonObj["retCode"].ToString() == "26") // mal
                        {
                            webReq.GetResponse().Close();
                            MessageBox.Show(SCSStrings.retcode_infected_and_no_passed);
                            this.Close();
                        }
                        else
                        {
                            MessageBox.Show(jsonObj["retMsg"].ToString());
                        }

                    }
                    webReq.GetResponse().Close();
                }
                catch (WebException e)
                {
                    SCSglobals.SCSLogger("(API)get public link catched error - " + e.Message, (int)SCSglobals.LogLevel.ERROR);
                    MessageBox.Show(e.Message + ", please try later");
                }
                

            }
            else
            {
                MessageBox.Show("Network is not available");
            }
        }

        /// <summary>
        /// Public Link button, enabled by filesTree_NodeMouseClick only for entries under /public/
        /// when publicLinkPolicy is non-zero.
        /// </summary>
        private void publicBut_Click(object sender, EventArgs e)
        {
            SCSglobals.SCSLogger("get public link to insert", (int)SCSglobals.LogLevel.INFO);
            if (filesTree.SelectedNode.Tag != null)
            {
                SCSglobals.fileTemplate o = (SCSglobals.fileTemplate)filesTree.SelectedNode.Tag;
                getPublicURL(o.id.ToString(), o.name, o.size);
            }
        }

        /// <summary>
        /// Shared by the Public Link items of the combined menu and the public-URL-only menu; both
        /// read the entry from SelectedNode.
        /// </summary>
        private void publicLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (filesTree.SelectedNode.Tag != null)
            {
                SCSglobals.fileTemplate o = (SCSglobals.fileTemplate)filesTree.SelectedNode.Tag;
                getPublicURL(o.id.ToString(), o.name, o.size);
            }
        }

        
    }


}
