/*
 * Uploads a local file to the server in 512 KiB chunks, then puts an HTML link to it at the top of
 * the body of the Outlook mail open in the ribbon control's inspector. Showing the form starts a
 * BackgroundWorker. Its DoWork opens an upload session with beginChunkUpload and posts each chunk
 * through UploadChunk, reporting percentages to the progress bar. RunWorkerCompleted maps the
 * worker's string result to a message. On "success" it calls endChunkUpload, which goes on to
 * genLinkByFileID and insertLink, or to getLinkID, to write the link. The token, chunk list and
 * checksum are fields shared along that chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Net;
using System.Net.Cache;
using System.Net.NetworkInformation;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using System.Drawing;

namespace TelteTia
{
    public partial class FileUploader : Form
    {
        #region [template]
        private class linkTemplate
        {
            public string id { set; get; }
            public string fileName { set; get; }
            public string filePath { set; get; }
            public int fileType { set; get; }
        }
        #endregion

        /// <summary>
        /// Bytes per chunk: 512 * 1024 = 524,288. DoWork divides the file length by it to get the
        /// number of full chunks, and the last chunk carries the remainder.
        /// </summary>
        private int chunkSize = 512 * 1024;
        /// <summary>
        /// Holds the MD5 hex of the whole file after beginChunkUpload. UploadChunk then overwrites
        /// it with the MD5 of each chunk in turn, so after the loop it holds the last chunk's hash.
        /// </summary>
        private string checkSum = "";
        private string filename = "";
        private string fullFilePath = "";
        /// <summary>
        /// Upload session token taken from the retCode 0 reply of the begin call in DoWork; every
        /// chunk post and the end call send it back.
        /// </summary>
        private string token = "";
        /// <summary>
        /// Tab-separated list of chunk indexes, sent as chunkList when the upload ends. DoWork
        /// resets it to "0" and UploadChunk appends each later index, so a three-chunk upload ends
        /// with "0\t1\t2".
        /// </summary>
        private string chunkID = "";
        private string prefix = "";
        /// <summary>
        /// Target directory id, sent as the dir field of the begin call.
        /// </summary>
        private int dirID;
        AutoResetEvent _resetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Paths of the file and folder bitmaps that the main constructor writes to disk;
        /// insertLink picks one of them as the image shown next to the link.
        /// </summary>
        string attFileSrc = "";
        string attFolderSrc = "";
        /// <summary>
        /// Image path placed into the link HTML. It starts as the file bitmap and only insertLink
        /// switches it.
        /// </summary>
        string imgSrc = "";
        /// <summary>
        /// Mail whose HTMLBody receives the link. Only the main constructor sets it, so after the
        /// parameterless constructor it stays null.
        /// </summary>
        Microsoft.Office.Interop.Outlook.MailItem mMail;

        /// <summary>
        /// Builds only the controls; none of the upload fields are set, so the file path and mail
        /// stay empty.
        /// </summary>
        public FileUploader()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prepares the form for one upload. It writes the two link icons to disk, sets the
        /// localized texts and stores the file and directory to upload. It also takes the mail item
        /// from the ribbon control's context, cast to an Outlook Inspector.
        /// </summary>
        public FileUploader(string filename, string fullFilePath, int dirID, Microsoft.Office.Core.IRibbonControl ctrl)
        {
            InitializeComponent();

            // Looks for subfolders matching TelteTia.* under a fixed folder in the local
            // application data folder. The first entry GetDirectories returns is used as the place
            // for the icon files.
            string settingsParent = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft_Corporation");
            string[] settingsDirs = System.IO.Directory.GetDirectories(settingsParent, "TelteTia.*");

            Bitmap bmp = global::TelteTia.Properties.Resources.file;
            // Saving the embedded resource to a file gives the link HTML a local path to point at;
            // each new form overwrites the same file name.
            bmp.Save(settingsDirs[0] + "\\attfile.bmp");
            attFileSrc = settingsDirs[0] + "\\attfile.bmp";
            
            bmp = global::TelteTia.Properties.Resources.folder;
            bmp.Save(settingsDirs[0] + "\\attfolder.bmp");
            attFolderSrc = settingsDirs[0] + "\\attfolder.bmp";
            
            // Defaults to the file icon. getLinkID uses this value as it stands, while insertLink
            // sets it from its type argument.
            imgSrc = this.attFileSrc;

            cancelBut.Text = SCSStrings.button_Cancel;
            this.Text = SCSStrings.winTitle_fileUploader;
            this.filename = filename;
            this.fullFilePath = fullFilePath;
            this.dirID = dirID;
            // The as-cast on the current item gives null when that item is not a MailItem, and
            // mMail then holds null.
            Microsoft.Office.Interop.Outlook.Inspector insp = ctrl.Context as Microsoft.Office.Interop.Outlook.Inspector;
            this.mMail = insp.CurrentItem as Microsoft.Office.Interop.Outlook.MailItem;
        }

        /// <summary>
        /// CancelAsync only raises CancellationPending. DoWork checks it after each chunk the
        /// server accepted, so a chunk already being posted completes before the loop stops. Clicks
        /// while the worker is idle do nothing.
        /// </summary>
        private void cancelBut_Click(object sender, EventArgs e) {
            if (backgroundWorker1.IsBusy) {
                SCSglobals.SCSLogger("canceling upload", (int)SCSglobals.LogLevel.INFO);
                backgroundWorker1.CancelAsync();
            }
        }

        /// <summary>
        /// Starts the upload only once the form is visible, so the progress bar is on screen while
        /// the worker runs. Without a network it shows the error and closes instead of starting the
        /// worker.
        /// </summary>
        private void FileUploader_Shown(object sender, EventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                SCSglobals.SCSLogger("begin uploading", (int)SCSglobals.LogLevel.INFO);
                // The range 0 to 100 matches the percentages DoWork reports, which ProgressChanged
                // writes straight into Value.
                this.progressBar1.Maximum = 100;
                this.progressBar1.Minimum = 0;
                this.progressBar1.Value = 0;
                this.backgroundWorker1.RunWorkerAsync();
            }
            else
            {
                MessageBox.Show(SCSStrings.error_no_network);
                this.Close();
            }
        }

        #region [upload utils]
        /// <summary>
        /// Returns the MD5 of the buffer as 32 lower-case hex characters, two per digest byte; for
        /// example a byte 0x0A becomes "0a" and 0xFF becomes "ff". beginChunkUpload uses it for the
        /// whole file and UploadChunk for each chunk.
        /// </summary>
        private string GetMD5Hash(byte[] buffer)
        {
            MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();
            x.ComputeHash(buffer);
            byte[] bytes = x.Hash;
            StringBuilder strbldr = new StringBuilder();
            foreach (byte b in bytes)
            {
                strbldr.Append(string.Format("{0:x2}", b));//"x2" Converts the number into a hexadecimal string.
            }
            return strbldr.ToString();
        }

        /// <summary>
        /// Closes the upload session on the server using the token and the chunk list;
        /// RunWorkerCompleted calls it only after the last chunk was accepted. On retCode 0 with a
        /// file object in the reply, it hands the file to one of the two link methods. Other codes
        /// show a message, some also clear the login, and the form closes.
        /// </summary>
        private void endChunkUpload()
        {
            //end chunk upload
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                SCSglobals.SCSLogger("(API)end chunk upload", (int)SCSglobals.LogLevel.INFO);
                string endChunkURL = "http://" + Properties.Settings.Default.baseURL + "/file/pool/?";
                string endChunkMethod = "POST";
                // chunkList carries the tab-separated index list built by UploadChunk, for example
                // "0\t1\t2", appended without URL escaping.
                string endChunkParams = "cmd=end&token=" + this.token + "&chunkList=" + this.chunkID;
                HttpWebRequest endChunkRequest = SCSglobals.generateHttpReq(endChunkURL, endChunkMethod, endChunkParams, true);
                // When generateHttpReq yields no request, the method returns without a message and
                // the closing is left to RunWorkerCompleted.
                if(endChunkRequest == null){
                    return;
                }
                try
                {
                    using (WebResponse endChunkResponse = endChunkRequest.GetResponse())
                    {
                        StreamReader sr = new StreamReader(endChunkResponse.GetResponseStream(), Encoding.UTF8);
                        String endChunkResult = sr.ReadToEnd();
                        //System.Web.Script.Serialization.JavaScriptSerializer
                        JavaScriptSerializer objSerial = new JavaScriptSerializer();
                        // DeserializeObject turns a JSON object into a Dictionary<string, object>.
                        // retCode and retMsg are read by key, and retCode is compared as text
                        // after ToString.
                        var result = (Dictionary<string, object>)(objSerial.DeserializeObject(endChunkResult));
                        SCSglobals.SCSLogger("(API)end chunk upload return message - "+result["retMsg"], (int)SCSglobals.LogLevel.DEBUG);
                        if (result["retCode"].ToString() == "0")
                        {
                            SCSglobals.SCSLogger("(API)end chunk upload success", (int)SCSglobals.LogLevel.INFO);
                            object estFile;
                            // A retCode 0 reply without a file object ends the chain here, and
                            // nothing is written to the mail.
                            if (result.TryGetValue("file", out estFile))
                            {
                                var estFileT = objSerial.ConvertToType<SCSglobals.fileTemplate>(estFile);

                                // Routes on the parity of the file's flag. An even flag goes to
                                // genLinkByFileID with the path joined to the name; an odd flag
                                // goes to getLinkID with the file id. For example, flag 4 takes
                                // the first route and flag 3 the second.
                                if (estFileT.flag % 2 == 0)
                                { // file encrypt
                                  //generate link
                                    genLinkByFileID(estFileT.id, estFileT.path + estFileT.name, estFileT.size);

                                }
                                else
                                { // no file encrypt
                                    getLinkID(estFileT.id.ToString(), estFileT.name, estFileT.size);
                                }
                            }
                        }
                        else if (result["retCode"].ToString() == "22")
                        {
                            // retCode 22: Yes clears the stored sid and login flag and saves the
                            // settings before closing; No only closes. The -53 and 18/19 branches
                            // below follow the same pattern with their own texts.
                            DialogResult resetMKDialogResult = MessageBox.Show(SCSStrings.retcode_mk_waiting, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (resetMKDialogResult == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                this.Close();
                            }
                            else if (resetMKDialogResult == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else if (result["retCode"].ToString() == "-53")
                        {
                            DialogResult resetMKDialogResult = MessageBox.Show(SCSStrings.retcode_mk_invalid, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (resetMKDialogResult == DialogResult.Yes) {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                this.Close();
                            } else if (resetMKDialogResult == DialogResult.No) {
                                this.Close();
                            }
                        }
                        else if (result["retCode"].ToString() == "-54")
                        {
                            // retCode -54 and -24 give no choice: the message is shown, the
                            // session is cleared and saved, and the form closes.
                            MessageBox.Show(SCSStrings.retcode_mk_required);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (result["retCode"].ToString() == "-24")
                        {
                            MessageBox.Show(SCSStrings.retcode_session_expire);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (result["retCode"].ToString() == "20" || result["retCode"].ToString() == "-40") {
                            MessageBox.Show(SCSStrings.retcode_no_device);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;

                            //remove device id from setting
                            List<string> LDID = new List<string>();
                            // When DID is null the list stays empty, and an empty list is
                            // serialized back.
                            if (Properties.Settings.Default.DID != null) {
                                LDID = SCSglobals.Deserialize<List<string>>(Properties.Settings.Default.DID);
                            }
                            // Only the first entry whose name part matches is removed. The break
                            // is needed because removing from a List<T> while a foreach enumerates
                            // it throws InvalidOperationException on the next step.
                            foreach (string item in LDID) {
                                string[] DIDu = item.Split(new char[] { '|' });
                                if (DIDu[0] == Properties.Settings.Default.username) {
                                    LDID.Remove(item);
                                    break;
                                }
                            }
                            Properties.Settings.Default.DID = SCSglobals.Serialize(LDID);

                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (result["retCode"].ToString() == "18" || result["retCode"].ToString() == "19") {
                            DialogResult blockDialResult = MessageBox.Show(SCSStrings.retcode_device_not_allow, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (blockDialResult == DialogResult.Yes) {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                this.Close();
                            } else if (blockDialResult == DialogResult.No) {
                                this.Close();
                            }
                        }
                        else {
                            // Any other code shows the server's retMsg after a fixed prefix and
                            // closes.
                            MessageBox.Show("Cannot complete upload, " + result["retMsg"].ToString());
                            this.Close();
                        }
                    }
                    endChunkRequest.GetResponse().Close();
                }
                catch (WebException we) {
                    // Network or HTTP errors are logged and shown. The error response is closed so
                    // its connection is released, and the form closes.
                    SCSglobals.SCSLogger("(API)end chunk upload catched error - " + we.Message, (int)SCSglobals.LogLevel.ERROR);
                    MessageBox.Show(we.Message + ", please try later");
                    if (we.Response != null) {
                        we.Response.Close();
                    }
                    this.Close();
                }
            } else {
                MessageBox.Show(SCSStrings.error_no_network);
            }
        }

        /// <summary>
        ///  init session , generate a token
        /// </summary>

        private string beginChunkUpload() {
            // Opens the upload session: hashes the whole file, posts its name, target directory,
            // size and checksum, and returns the raw reply text. Three failure paths return plain
            // text instead: no network, no request built, or a WebException.
            SCSglobals.SCSLogger("(API)begin chunk upload", (int)SCSglobals.LogLevel.INFO);
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                string beginChunkURL = "http://" + Properties.Settings.Default.baseURL + "/file/pool/?";
                string beginChunkMethod = "POST";
                // The whole file is read into one array to hash it, so memory use equals the file
                // size. The stream is closed before the request is built, and DoWork opens the
                // file again for the chunks.
                FileStream sStream = new FileStream(this.fullFilePath, FileMode.Open, FileAccess.Read);
                string fileSize = sStream.Length.ToString();
                byte[] byteData = new byte[sStream.Length];

                sStream.Read(byteData, 0, (int)sStream.Length);

                this.checkSum = GetMD5Hash(byteData);
                sStream.Close();
                sStream.Dispose();

                // fileName is URL-escaped so spaces or '&' in it cannot break the form body; dir,
                // size and the hex checksum go in as they are. force=rename and action=add are
                // sent unchanged on every upload.
                String beginChunkPostData = "cmd=bgn" +
                                            "&force=rename" +
                                            "&action=add" +
                                            "&fileName=" + Uri.EscapeDataString(this.filename) +
                                            "&dir=" + this.dirID + 
                                            "&size=" + fileSize +
                                            "&checkSum=" + this.checkSum;

                HttpWebRequest req = SCSglobals.generateHttpReq(beginChunkURL, beginChunkMethod, beginChunkPostData, true);
                if(req == null) {
                    return "cannot create request";
                }

                // NoCacheNoStore makes the request bypass any cache and leave none behind, so each
                // call reaches the server and gets a fresh token.
                req.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);

                try {
                    // The reply body is read as UTF-8 and returned unparsed; DoWork does the
                    // deserializing.
                    using (WebResponse beginChunkResponse = req.GetResponse()) {
                        StreamReader sr = new StreamReader(beginChunkResponse.GetResponseStream(), Encoding.UTF8);
                        string beginChunkResult = sr.ReadToEnd();
                        req.GetResponse().Close();
                        req = null;
                        return beginChunkResult;
                    }
                }
                catch (WebException we)
                {
                    // The message returned here is not JSON, so DoWork stores it in e.Result.
                    // RunWorkerCompleted then shows it after "An error occurred while uploading".
                    SCSglobals.SCSLogger("(API)end chunk upload catched error - " + we.Message, (int)SCSglobals.LogLevel.ERROR);
                    return we.Message + ", please try later";
                }
            }
            else {
                // Also plain text, which DoWork handles the same way.
                return SCSStrings.error_no_network;
            }
        }
 

        /// <summary>
        /// Asks the link service to create a link for the file at path, with the current user as
        /// reader, expireTime -1 and status 1. It then passes the new link's fileId, the size and
        /// the last path segment, as the name, to insertLink with type 1.
        /// </summary>
        private void genLinkByFileID(int id, string path,ulong fsize)
        {
            SCSglobals.SCSLogger("(API)generate link", (int)SCSglobals.LogLevel.INFO);
            if (NetworkInterface.GetIsNetworkAvailable()) {
                string genLinkByFileIDURL = "http://" + Properties.Settings.Default.baseURL + "/link/?";
                string genLinkByFileIDMethod = "POST";
                // path and reader are URL-escaped; the other two values are fixed.
                string genLinkByFileIDParams = "path=" + System.Uri.EscapeDataString(path)
                    + "&reader=" + Uri.EscapeDataString(Properties.Settings.Default.username)
                    + "&expireTime=-1"
                    + "&status=1";
                HttpWebRequest genLinkByFileIDRequest = SCSglobals.generateHttpReq(genLinkByFileIDURL, genLinkByFileIDMethod, genLinkByFileIDParams, true);
                if (genLinkByFileIDRequest == null) {
                    return;
                }
                try {
                    using (WebResponse genLinkByFileIDResponse = genLinkByFileIDRequest.GetResponse()) {
                        StreamReader sr = new StreamReader(genLinkByFileIDResponse.GetResponseStream(), Encoding.UTF8);
                        string genLinkByFileIDResult = sr.ReadToEnd();
                        //System.Web.Script.Serialization.JavaScriptSerializer
                        JavaScriptSerializer objSerial = new JavaScriptSerializer();
                        var result = (Dictionary<string, object>)(objSerial.DeserializeObject(genLinkByFileIDResult));
                        SCSglobals.SCSLogger("(API)generate file link for uploaded file return message - " + result["retMsg"], (int)SCSglobals.LogLevel.DEBUG);
                        if (result["retCode"].ToString() == "0") {
                            SCSglobals.SCSLogger("(API)gen file link by file id success", (int)SCSglobals.LogLevel.INFO);
                            object estLink;
                            // Only a reply that contains a link object leads to insertLink; a
                            // retCode 0 without one leaves the mail untouched.
                            if (result.TryGetValue("link", out estLink)) {
                                var linkT = objSerial.ConvertToType<SCSglobals.linkTemplate>(estLink);

                                // The name shown in the mail is the part after the last '/'. For
                                // "/docs/report.pdf" the split gives "", "docs" and "report.pdf",
                                // and the last element is taken.
                                var tmp = path.Split(new char[] { '/' });
                                String fnametmp = tmp[tmp.Length - 1];
                                //insert link which just created
                                this.insertLink(linkT.fileId.ToString(), fsize, fnametmp, 1);
                            }
                        }
                        else if (result["retCode"].ToString() == "22") {
                            DialogResult resetMKDialogResult = MessageBox.Show(SCSStrings.retcode_mk_waiting, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (resetMKDialogResult == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                this.Close();
                            }
                            else if (resetMKDialogResult == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else if (result["retCode"].ToString() == "-53") {
                            DialogResult resetMKDialogResult = MessageBox.Show(SCSStrings.retcode_mk_invalid, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (resetMKDialogResult == DialogResult.Yes) {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                this.Close();
                            } else if (resetMKDialogResult == DialogResult.No) {
                                this.Close();
                            }
                        }
                        else if (result["retCode"].ToString() == "-54") {
                            MessageBox.Show(SCSStrings.retcode_mk_required);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (result["retCode"].ToString() == "-24") {
                            MessageBox.Show(SCSStrings.retcode_session_expire);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (result["retCode"].ToString() == "20" || result["retCode"].ToString() == "-40") {
                            MessageBox.Show(SCSStrings.retcode_no_device);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;

                            //remove device id from setting
                            List<string> LDID = new List<string>();
                            if (Properties.Settings.Default.DID != null) {
                                LDID = SCSglobals.Deserialize<List<string>>(Properties.Settings.Default.DID);
                            }
                            foreach (string item in LDID) {
                                string[] DIDu = item.Split(new char[] { '|' });
                                if (DIDu[0] == Properties.Settings.Default.username) {
                                    LDID.Remove(item);
                                    break;
                                }
                            }
                            Properties.Settings.Default.DID = SCSglobals.Serialize(LDID);

                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (result["retCode"].ToString() == "18" || result["retCode"].ToString() == "19") {
                            DialogResult blockDialResult = MessageBox.Show(SCSStrings.retcode_device_not_allow, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (blockDialResult == DialogResult.Yes) {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                this.Close();
                            } else if (blockDialResult == DialogResult.No) {
                                this.Close();
                            }
                        }
                        else {
                            // Unknown codes show retMsg with a "getLinkByID: " prefix and close.
                            MessageBox.Show("getLinkByID: " + result["retMsg"].ToString());
                            this.Close();
                        }
                    }
                    genLinkByFileIDRequest.GetResponse().Close();
                }
                catch (WebException we) {
                    SCSglobals.SCSLogger("(API)generate link catched error - " + we.Message, (int)SCSglobals.LogLevel.ERROR);
                    // Only the WebExceptionStatus name is shown here, for example "Timeout" or
                    // "ProtocolError", not the exception message.
                    MessageBox.Show(we.Status.ToString());
                    this.Close();
                }
            } else {
                MessageBox.Show(SCSStrings.error_no_network);
                this.Close();
            }
        }

        /// <summary>
        /// Fetches the link record for id and, on retCode 0, prepends its HTML to the mail body.
        /// type 1 selects the file icon and any other value the folder icon; genLinkByFileID passes
        /// 1. On success the form is left open here and RunWorkerCompleted closes it afterwards.
        /// </summary>
        private void insertLink(string id, ulong fsize, string fname, int type) {
            SCSglobals.SCSLogger("(API)insert link", (int)SCSglobals.LogLevel.INFO);
            if (NetworkInterface.GetIsNetworkAvailable()) {
                // GET on /file/link/ followed by the id exactly as passed in.
                string insertLinkURL = "http://" + Properties.Settings.Default.baseURL + "/file/link/" + id;
                string insertLinkMethod = "GET";
                HttpWebRequest insertLinkRequest = SCSglobals.generateHttpReq(insertLinkURL, insertLinkMethod,"",true);
                if (insertLinkRequest == null) {
                    return;
                }
                try {
                    using (WebResponse insertLinkResponse = insertLinkRequest.GetResponse()) {
                        StreamReader sr = new StreamReader(insertLinkResponse.GetResponseStream(), Encoding.UTF8);
                        string insertLinkResult = sr.ReadToEnd();
                        //System.Web.Script.Serialization.JavaScriptSerializer
                        JavaScriptSerializer objSerial = new JavaScriptSerializer();
                        var result = (Dictionary<string, object>)(objSerial.DeserializeObject(insertLinkResult));
                        SCSglobals.SCSLogger("(API)insert link return message - " + result["retMsg"], (int)SCSglobals.LogLevel.DEBUG);
                        if (result["retCode"].ToString() == "0") {
                            SCSglobals.SCSLogger("(API)insert link success", (int)SCSglobals.LogLevel.INFO);
                            object estLink;
                            if (result.TryGetValue("link", out estLink)) {
                                SCSglobals.linkInfo LinkObj = objSerial.ConvertToType<SCSglobals.linkInfo>(estLink);
                                string link = LinkObj.url;
                                // Only the image depends on type; the link URL is handled the same
                                // way for both.
                                if (type == 1) {
                                    this.imgSrc = this.attFileSrc;
                                }
                                else {
                                    this.imgSrc = this.attFolderSrc;
                                }
                                // Rewrites the URL so the inserted link points at link.php. A URL
                                // without "web.php/1" passes through unchanged.
                                link = link.Replace("web.php/1", "link.php");
                                
                                // SCSglobals.linkTmp is a format string with four slots: the
                                // HTML-encoded link with "&SCSUpdate=true" appended, the icon
                                // path, the file name and the size text from convertFileSize. The
                                // footer and then the old body follow, so each upload puts its
                                // link above the earlier content.
                                this.mMail.HTMLBody = string.Format(global::TelteTia.SCSglobals.linkTmp, WebUtility.HtmlEncode(link + "&SCSUpdate=true"), WebUtility.HtmlEncode(this.imgSrc), WebUtility.HtmlEncode(fname), WebUtility.HtmlEncode(global::TelteTia.SCSglobals.convertFileSize(fsize)))
                                    + global::TelteTia.SCSglobals.SCSLinkFooter + this.mMail.HTMLBody;
                            }
                        }
                        else if (result["retCode"].ToString() == "22") {
                            DialogResult resetMKDialogResult = MessageBox.Show(SCSStrings.retcode_mk_waiting, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (resetMKDialogResult == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                this.Close();
                            }
                            else if (resetMKDialogResult == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else if (result["retCode"].ToString() == "-53")
                        {
                            DialogResult resetMKDialogResult = MessageBox.Show(SCSStrings.retcode_mk_invalid, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (resetMKDialogResult == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                this.Close();
                            }
                            else if (resetMKDialogResult == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else if (result["retCode"].ToString() == "-54")
                        {
                            MessageBox.Show(SCSStrings.retcode_mk_required);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (result["retCode"].ToString() == "-24")
                        {
                            insertLinkRequest.GetResponse().Close();
                            MessageBox.Show(SCSStrings.retcode_session_expire);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (result["retCode"].ToString() == "20" || result["retCode"].ToString() == "-40") {
                            MessageBox.Show(SCSStrings.retcode_no_device);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;

                            //remove device id from setting
                            List<string> LDID = new List<string>();
                            if (Properties.Settings.Default.DID != null) {
                                LDID = SCSglobals.Deserialize<List<string>>(Properties.Settings.Default.DID);
                            }
                            foreach (string item in LDID) {
                                string[] DIDu = item.Split(new char[] { '|' });
                                if (DIDu[0] == Properties.Settings.Default.username) {
                                    LDID.Remove(item);
                                    break;
                                }
                            }
                            Properties.Settings.Default.DID = SCSglobals.Serialize(LDID);

                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (result["retCode"].ToString() == "18" || result["retCode"].ToString() == "19") {
                            DialogResult blockDialResult = MessageBox.Show(SCSStrings.retcode_device_not_allow, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (blockDialResult == DialogResult.Yes) {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                this.Close();
                            } else if (blockDialResult == DialogResult.No) {
                                this.Close();
                            }
                        }
                        else {
                            // An unknown code here only shows retMsg; the closing is left to
                            // RunWorkerCompleted.
                            MessageBox.Show(result["retMsg"].ToString());
                        }
                    }
                    insertLinkRequest.GetResponse().Close();
                }
                catch (WebException we) {
                    // The error response is closed, but the form is not; RunWorkerCompleted closes
                    // it once endChunkUpload returns.
                    SCSglobals.SCSLogger("(API)insert link catched error - " + we.Message, (int)SCSglobals.LogLevel.ERROR);
                    MessageBox.Show(we.Status.ToString() + ", please try later");
                    if (we.Response != null) {
                        we.Response.Close();
                    }
                    
                }
            } else {
                MessageBox.Show(SCSStrings.error_no_network);
            }
        }

        /// <summary>
        /// Used for files with an odd flag. It fetches the existing link for id and prepends the
        /// same HTML as insertLink, but without the web.php rewrite. imgSrc is used as it stands,
        /// which is the file icon set in the constructor.
        /// </summary>
        private void getLinkID(string id, string fname, ulong fsize) {
            SCSglobals.SCSLogger("(API)get link ID", (int)SCSglobals.LogLevel.INFO);
            if (NetworkInterface.GetIsNetworkAvailable()) {
                string getLinkIDURL = "http://" + Properties.Settings.Default.baseURL + "/file/link/" + id;
                string getLinkIDMethod = "GET";
                HttpWebRequest getLinkIDRequest = SCSglobals.generateHttpReq(getLinkIDURL, getLinkIDMethod,"",true);
                if (getLinkIDRequest == null) {
                    return;
                }
                try {
                    using (WebResponse getLinkIDResponse = getLinkIDRequest.GetResponse()) {
                        StreamReader sr = new StreamReader(getLinkIDResponse.GetResponseStream(), Encoding.UTF8);
                        string getLinkIDResult = sr.ReadToEnd();
                        //System.Web.Script.Serialization.JavaScriptSerializer
                        JavaScriptSerializer objSerial = new JavaScriptSerializer();
                        var result = (Dictionary<string, object>)(objSerial.DeserializeObject(getLinkIDResult));
                        SCSglobals.SCSLogger("(API)get file link id return message - " + result["retMsg"], (int)SCSglobals.LogLevel.DEBUG);
                        if (result["retCode"].ToString() == "0") {
                            SCSglobals.SCSLogger("(API)get file link id success", (int)SCSglobals.LogLevel.INFO);
                            object estLink;
                            if (result.TryGetValue("link", out estLink)) {
                                SCSglobals.linkInfo linkObj = objSerial.ConvertToType<SCSglobals.linkInfo>(estLink);
                                this.mMail.HTMLBody = string.Format(global::TelteTia.SCSglobals.linkTmp, WebUtility.HtmlEncode(linkObj.url + "&SCSUpdate=true"), WebUtility.HtmlEncode(this.imgSrc), WebUtility.HtmlEncode(fname), WebUtility.HtmlEncode(global::TelteTia.SCSglobals.convertFileSize(fsize)))
                                    + global::TelteTia.SCSglobals.SCSLinkFooter + this.mMail.HTMLBody;
                                // Closes the form as soon as the link has been written.
                                this.Close();
                            }
                        }
                        else if (result["retCode"].ToString() == "22") {
                            DialogResult resetMKDialogResult = MessageBox.Show(SCSStrings.retcode_mk_waiting, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (resetMKDialogResult == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                this.Close();
                            }
                            else if (resetMKDialogResult == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else if (result["retCode"].ToString() == "-53")
                        {
                            DialogResult resetMKDialogResult = MessageBox.Show(SCSStrings.retcode_mk_invalid, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (resetMKDialogResult == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                this.Close();
                            }
                            else if (resetMKDialogResult == DialogResult.No)
                            {
                                this.Close();
                            }
                        }
                        else if (result["retCode"].ToString() == "-54")
                        {
                            MessageBox.Show(SCSStrings.retcode_mk_required);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (result["retCode"].ToString() == "-24")
                        {
                            MessageBox.Show(SCSStrings.retcode_session_expire);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (result["retCode"].ToString() == "20" || result["retCode"].ToString() == "-40") {
                            MessageBox.Show(SCSStrings.retcode_no_device);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;

                            //remove device id from setting
                            List<string> LDID = new List<string>();
                            if (Properties.Settings.Default.DID != null) {
                                LDID = SCSglobals.Deserialize<List<string>>(Properties.Settings.Default.DID);
                            }
                            foreach (string item in LDID) {
                                string[] DIDu = item.Split(new char[] { '|' });
                                if (DIDu[0] == Properties.Settings.Default.username) {
                                    LDID.Remove(item);
                                    break;
                                }
                            }
                            Properties.Settings.Default.DID = SCSglobals.Serialize(LDID);

                            Properties.Settings.Default.Save();
                            this.Close();
                        }
                        else if (result["retCode"].ToString() == "18" || result["retCode"].ToString() == "19") {
                            DialogResult blockDialResult = MessageBox.Show(SCSStrings.retcode_device_not_allow, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (blockDialResult == DialogResult.Yes) {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                this.Close();
                            } else if (blockDialResult == DialogResult.No) {
                                this.Close();
                            }
                        }
                        else {
                            MessageBox.Show(result["retMsg"].ToString());
                            this.Close();
                        }
                    }
                    getLinkIDRequest.GetResponse().Close();
                }
                catch (WebException we) {
                    SCSglobals.SCSLogger("(API)get link ID catched error - " + we.Message, (int)SCSglobals.LogLevel.ERROR);
                    MessageBox.Show(we.Status.ToString());
                    if (we.Response != null) {
                        we.Response.Close();
                    }
                    this.Close();
                }
            } else {
                // Without a network no request is made and the form closes.
                MessageBox.Show("Network is not available");
                this.Close();
            }
        }

        #endregion

        /// <summary>
        /// Runs on a worker thread and reports its outcome only through e.Result. That is one of
        /// the keywords "success", "waiting", "invalid", "require", "expired", "blocked",
        /// "deleted", "cancelled" or "noNetwork", or else the raw text from beginChunkUpload, an
        /// exception message or the server's retMsg object. RunWorkerCompleted matches on these.
        /// e.Cancel is set when cancellation is pending or when the device was removed during the
        /// chunk loop.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e) {
            SCSglobals.SCSLogger("(API)begin chunk upload", (int)SCSglobals.LogLevel.INFO);

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // The begin call also runs on the worker thread, so hashing a large file does not
                // block the form.
                string beginChunkResult = beginChunkUpload();

                JavaScriptSerializer objSerial = new JavaScriptSerializer();
                Dictionary<string, object> result;
                try {
                    result = (Dictionary<string, object>)(objSerial.DeserializeObject(beginChunkResult));
                } catch (ArgumentException) {
                    // beginChunkUpload answers a failed call with a plain message, not JSON
                    e.Result = beginChunkResult;
                    return;
                }
                SCSglobals.SCSLogger("(API)begin chunk upload success return message - "+result["retMsg"], (int)SCSglobals.LogLevel.DEBUG);
            
                // Only retCode 0 starts the chunk loop; every other code ends the work with a
                // keyword or message, and no chunk is sent.
                if (result["retCode"].ToString() == "0")
                {
                    SCSglobals.SCSLogger("(API)begin chunk upload success", (int)SCSglobals.LogLevel.INFO);

                    // Stored before the loop because UploadChunk reads the token from this field
                    // for every chunk.
                    this.token = result["token"].ToString();

                    this.prefix = result["chunkPrefix"].ToString();

                    //Open a Stream and decode a string from it
                    FileStream rFileStream = new FileStream(this.fullFilePath, FileMode.Open, FileAccess.Read);

                    // Number of full chunks. For a 1,300,000-byte file, 1,300,000 / 524,288 = 2,
                    // so the loop below runs i = 0, 1, 2 and the third pass sends the 251,424-byte
                    // remainder.
                    int nloop = (int)rFileStream.Length / this.chunkSize;
                    int nTotalRead;


                    nTotalRead = 0;

                    // One multipart boundary, built from the current time's ticks in hex, is
                    // reused for every chunk of this upload.
                    String strBoundary = "----------" + DateTime.Now.Ticks.ToString("x");
                    // Index 0 is always part of the list; UploadChunk adds the later indexes.
                    chunkID = "0";

                    string stateResult;

                    // The bound is inclusive, so the remainder pass always runs. When the length
                    // is an exact multiple of chunkSize, for example 1,048,576 bytes, that pass
                    // reads and sends a zero-length buffer as chunk 2.
                    for (int i = 0; i <= nloop; i++) {
                        // chunkID is logged before UploadChunk appends the current index, so it
                        // shows the list as it stands before this pass.
                        SCSglobals.SCSLogger("(API)chunk upload for chunk - " + chunkID, (int)SCSglobals.LogLevel.INFO);

                        int bufferSize;
                        // Full passes use chunkSize; the last pass uses the remainder of the
                        // length.
                        if (i == nloop) {
                            bufferSize = (int)rFileStream.Length % this.chunkSize;
                        }
                        else {
                            bufferSize = this.chunkSize;
                        }
                        byte[] buffer = new byte[bufferSize];
                        try {
                            // A read failure stores the exception message as the result and leaves
                            // the loop; the stream is still closed below.
                            rFileStream.Read(buffer, 0, bufferSize);
                        } catch (Exception ex) {
                            e.Result = ex.Message;
                            break;
                        }
                        // Returns the server's JSON text, or "cancel" after a WebException. In
                        // that case UploadChunk has already shown the error and requested
                        // cancellation.
                        stateResult = UploadChunk(i,nloop, (ulong)rFileStream.Length, strBoundary, buffer);
                        // CancelAsync has already been called, so CancellationPending is true. The
                        // check after the loop sets e.Cancel, and the completed handler reports a
                        // cancelled upload.
                        if (stateResult == "cancel") {
                            e.Result = "cancelled";
                            break;
                        }
                        result = (Dictionary<string, object>)(objSerial.DeserializeObject(stateResult));
                        SCSglobals.SCSLogger("(API)chunk upload for chunk - " + chunkID + " return message - " + result["retMsg"], (int)SCSglobals.LogLevel.DEBUG);
                        if (result["retCode"].ToString() == "0")
                        {
                            SCSglobals.SCSLogger("(API)chunk upload for chunk - " + chunkID + " success", (int)SCSglobals.LogLevel.INFO);

                            // Bytes sent so far and the rounded-up percentage. For the
                            // 1,300,000-byte file, chunk 0 gives 524,288 / 1,300,000 * 100 =
                            // 40.33, shown as 41. Chunk 1 gives 1,048,576, that is 80.66, shown as
                            // 81. After chunk 2 the total equals the length and gives 100.
                            nTotalRead = i * this.chunkSize + bufferSize;
                            (sender as BackgroundWorker).ReportProgress((int)Math.Ceiling((float)nTotalRead / rFileStream.Length * 100));

                            // Success is recorded only when the last pass is accepted; an earlier
                            // break leaves one of the other results.
                            if (i == nloop) {
                                e.Result = "success";
                            }
                        }
                        else if (result["retCode"].ToString() == "22")
                        {
                            // Inside the loop each known error code sets a keyword and breaks.
                            // Some codes also show a dialog here on the worker thread before the
                            // completed handler shows its own message.
                            DialogResult resetMKDialogResult = MessageBox.Show(SCSStrings.retcode_mk_waiting, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (resetMKDialogResult == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                e.Result = "waiting";
                            }
                            else if (resetMKDialogResult == DialogResult.No)
                            {
                                e.Result = "waiting";
                            }
                            break;
                        }
                        else if (result["retCode"].ToString() == "-53")
                        {
                            DialogResult resetMKDialogResult = MessageBox.Show(SCSStrings.retcode_mk_invalid, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                            if (resetMKDialogResult == DialogResult.Yes)
                            {
                                Properties.Settings.Default.sid = "";
                                Properties.Settings.Default.isLogin = false;
                                Properties.Settings.Default.Save();
                                e.Result = "invalid";
                            }
                            else if (resetMKDialogResult == DialogResult.No)
                            {
                                e.Result = "invalid";
                            }
                            break;
                        }
                        else if (result["retCode"].ToString() == "-54")
                        {
                            MessageBox.Show(SCSStrings.retcode_mk_required);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();
                            e.Result = "require";
                            break;
                        }
                        else if (result["retCode"].ToString() == "-24")
                        {
                            // retCode -24 shows nothing here; the session-expired message comes
                            // from RunWorkerCompleted on "expired".
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;
                            Properties.Settings.Default.Save();
                            e.Result = "expired";
                            break;
                        }
                        else if (result["retCode"].ToString() == "19" || result["retCode"].ToString() == "18") {
                            // Blocked device: no dialog here; RunWorkerCompleted asks whether to
                            // clear the login.
                            e.Result = "blocked";
                            break;
                        }
                        else if (result["retCode"].ToString() == "-40" || result["retCode"].ToString() == "20") {
                            MessageBox.Show(SCSStrings.retcode_no_device);
                            Properties.Settings.Default.sid = "";
                            Properties.Settings.Default.isLogin = false;

                            //remove device id from setting
                            List<string> LDID = new List<string>();
                            if (Properties.Settings.Default.DID != null) {
                                LDID = SCSglobals.Deserialize<List<string>>(Properties.Settings.Default.DID);
                            }
                            foreach (string item in LDID) {
                                string[] DIDu = item.Split(new char[] { '|' });
                                if (DIDu[0] == Properties.Settings.Default.username) {
                                    LDID.Remove(item);
                                    break;
                                }
                            }
                            Properties.Settings.Default.DID = SCSglobals.Serialize(LDID);

                            Properties.Settings.Default.Save();
                            // Setting e.Cancel makes RunWorkerCompleted see Cancelled, so it shows
                            // "Upload is cancelled." instead of the device message for "deleted".
                            e.Result = "deleted";
                            e.Cancel = true;
                            break;
                        }
                        else {
                            // retMsg is stored as the object taken from the JSON, which the
                            // completed handler prints through string concatenation.
                            e.Result = result["retMsg"];
                            break;
                        }
                        // Checked only after an accepted chunk, so a cancel click stops the loop
                        // before the next chunk is read.
                        if (backgroundWorker1.CancellationPending) {
                            e.Result = "cancelled";
                            break;
                        }
                    }

                    rFileStream.Close();
                    // Turns any pending cancellation, whether from the button or from a failed
                    // chunk post, into e.Cancel so the completed handler takes its cancelled
                    // branch.
                    if (backgroundWorker1.CancellationPending) {
                        e.Cancel = true;
                    }
                }
                else if (result["retCode"].ToString() == "22")
                {
                    // Begin-call codes get the same dialogs and keywords as inside the loop, with
                    // two differences. -24 has no branch here and falls to the retMsg case.
                    // "deleted" is returned without e.Cancel, so its message is shown.
                    DialogResult resetMKDialogResult = MessageBox.Show(SCSStrings.retcode_mk_waiting, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                    if (resetMKDialogResult == DialogResult.Yes)
                    {
                        Properties.Settings.Default.sid = "";
                        Properties.Settings.Default.isLogin = false;
                        Properties.Settings.Default.Save();
                        e.Result = "waiting";
                    }
                    else if (resetMKDialogResult == DialogResult.No)
                    {
                        e.Result = "waiting";
                    }
                }
                else if (result["retCode"].ToString() == "-53")
                {
                    DialogResult resetMKDialogResult = MessageBox.Show(SCSStrings.retcode_mk_invalid, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                    if (resetMKDialogResult == DialogResult.Yes)
                    {
                        Properties.Settings.Default.sid = "";
                        Properties.Settings.Default.isLogin = false;
                        Properties.Settings.Default.Save();
                        e.Result = "invalid";
                    }
                    else if (resetMKDialogResult == DialogResult.No)
                    {
                        e.Result = "invalid";
                    }
                }
                else if (result["retCode"].ToString() == "-54")
                {
                    MessageBox.Show(SCSStrings.retcode_mk_required);
                    Properties.Settings.Default.sid = "";
                    Properties.Settings.Default.isLogin = false;
                    Properties.Settings.Default.Save();
                    e.Result = "require";
                }
                else if (result["retCode"].ToString() == "-40" || result["retCode"].ToString() == "20") {
                    MessageBox.Show(SCSStrings.retcode_no_device);
                    Properties.Settings.Default.sid = "";
                    Properties.Settings.Default.isLogin = false;

                    //remove device id from setting
                    List<string> LDID = new List<string>();
                    if (Properties.Settings.Default.DID != null) {
                        LDID = SCSglobals.Deserialize<List<string>>(Properties.Settings.Default.DID);
                    }
                    foreach (string item in LDID) {
                        string[] DIDu = item.Split(new char[] { '|' });
                        if (DIDu[0] == Properties.Settings.Default.username) {
                            LDID.Remove(item);
                            break;
                        }
                    }
                    Properties.Settings.Default.DID = SCSglobals.Serialize(LDID);

                    Properties.Settings.Default.Save();
                    e.Result = "deleted";
                }
                else if (result["retCode"].ToString() == "18" || result["retCode"].ToString() == "19") {
                    e.Result = "blocked";
                }
                else
                {
                    // Any other begin code passes the server's retMsg on as the result.
                    e.Result = result["retMsg"];
                }
            } 
            else {
                // No network at the start of the work; the completed handler shows this keyword
                // inside its generic error text.
                e.Result = "noNetwork";
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns. e.Cancelled is tested first because reading
        /// e.Result of a cancelled run throws InvalidOperationException. Only "success" continues
        /// the upload with endChunkUpload; every other result is shown, and the form is closed at
        /// the end in every case.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (!e.Cancelled)
            {
                if (e.Result.ToString() == "success")
                {
                    endChunkUpload();
                }
                else if ("waiting" == e.Result.ToString())
                {
                    MessageBox.Show(SCSStrings.retcode_mk_waiting);
                }
                else if ("invalid" == e.Result.ToString())
                {
                    MessageBox.Show(SCSStrings.retcode_mk_invalid);
                }
                else if ("require" == e.Result.ToString())
                {
                    MessageBox.Show(SCSStrings.retcode_mk_required);
                }
                else if ("deleted" == e.Result.ToString())
                {
                    MessageBox.Show(SCSStrings.retcode_no_device);
                }
                else if ("expired" == e.Result.ToString())
                {
                    MessageBox.Show(SCSStrings.retcode_session_expire);
                }
                else if ("blocked" == e.Result.ToString()) {
                    // Only here does a blocked device get its Yes/No dialog; Yes clears the stored
                    // session, and No leaves it.
                    DialogResult blockDialResult = MessageBox.Show(SCSStrings.retcode_device_not_allow, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                    if (blockDialResult == DialogResult.Yes) {
                        Properties.Settings.Default.sid = "";
                        Properties.Settings.Default.isLogin = false;
                        Properties.Settings.Default.Save();
                    }
                }
                else
                {
                    // Reached for raw begin replies, read errors, "noNetwork" and server retMsg
                    // values.
                    MessageBox.Show("An error occurred while uploading, msg: " + e.Result);
                }
            }
            else
            {
                // Reached for button cancels, failed chunk posts and a device removal inside the
                // loop.
                MessageBox.Show("Upload is cancelled.");
            }
            // Runs after endChunkUpload and any link calls it made have returned, so a written
            // link is already in the mail body by then.
            this.Close();
        }

        //upload a chunk
        private string UploadChunk(int index, int nParts, ulong fileSize, String strBoundary, byte[] buffer) {
            // The chunk list is extended before the post, so an index is in the list even if its
            // post fails; index 0 is already there from DoWork. For index 2 the list goes from
            // "0\t1" to "0\t1\t2".
            if (index > 0) {
                this.chunkID = this.chunkID + "\t" + index.ToString();
            }
            //the boundary between each parameter in your post request
            byte[] strBoundaryF = Encoding.ASCII.GetBytes("\r\n--" + strBoundary + "--\r\n");

            //the parameters in your request
            StringBuilder dataSb = new StringBuilder();
            // Each text field is a part opened by "--" plus the boundary, with a blank line
            // between its Content-Disposition header and its value. Parts after the first start
            // with CRLF so each boundary sits on its own line.
            dataSb.Append("--" + strBoundary
                          + "\r\nContent-Disposition: form-data; name=\"cmd\"\r\n\r\nexec");
            dataSb.Append("\r\n--" + strBoundary
                          + "\r\nContent-Disposition: form-data; name=\"chunkId\"\r\n\r\n" + index.ToString());
            dataSb.Append("\r\n--" + strBoundary
                          + "\r\nContent-Disposition: form-data; name=\"compressedSize\"\r\n\r\n" + buffer.Length.ToString());
            dataSb.Append("\r\n--" + strBoundary
                          + "\r\nContent-Disposition: form-data; name=\"compression\"\r\n\r\nplain");

            // The per-chunk MD5 goes into the checkSum part and replaces the whole-file value held
            // in the field.
            this.checkSum = this.GetMD5Hash(buffer);
            dataSb.Append("\r\n--" + strBoundary
                          + "\r\nContent-Disposition: form-data; name=\"checkSum\"\r\n\r\n" + this.checkSum);
            dataSb.Append("\r\n--" + strBoundary
                          + "\r\nContent-Disposition: form-data; name=\"token\"\r\n\r\n" + this.token);
            // The file part's headers end with the blank line; the raw chunk bytes are written
            // after them, followed by the closing boundary.
            dataSb.Append("\r\n--" + strBoundary
                          + "\r\nContent-Disposition: form-data; name=\"chunkFile\"; filename=\"" + this.filename + "\"\r\n");
            dataSb.Append("Content-Type: application/octet-stream\r\n\r\n");


            //the actual bytes to be written to the stream
            byte[] dataBytes = Encoding.UTF8.GetBytes(dataSb.ToString());


            //create new request object
            string PostURL="http://"+Properties.Settings.Default.baseURL+"/file/pool/?";
            // This request is not built through SCSglobals.generateHttpReq; it sets its URL, proxy
            // and headers here, switching to https when useSSL is set.
            if (Properties.Settings.Default.useSSL) {
                PostURL = "https://" + Properties.Settings.Default.baseURL + "/file/pool/?";
            }
            HttpWebRequest fileReq = (HttpWebRequest)WebRequest.Create(PostURL);
            // With useProxy set, the request goes through a proxy at proxyServer:proxyPort with
            // the stored user name and password as credentials.
            if (Properties.Settings.Default.useProxy) {
                if (Properties.Settings.Default.useProxyValidate) {
                    //create proxy
                    WebProxy proxy = new WebProxy();
                    string proxyAddress = "http://" + Properties.Settings.Default.proxyServer + ":" + Properties.Settings.Default.proxyPort;
                    proxy.Address = new Uri(proxyAddress);
                    proxy.Credentials = new NetworkCredential(Properties.Settings.Default.proxyUser, Properties.Settings.Default.proxyPwd);
                    fileReq.Proxy = proxy;
                } else {
                    WebProxy proxy = new WebProxy();
                    string proxyAddress = "http://" + Properties.Settings.Default.proxyServer + ":" + Properties.Settings.Default.proxyPort;
                    proxy.Address = new Uri(proxyAddress);
                    proxy.Credentials = new NetworkCredential(Properties.Settings.Default.proxyUser, Properties.Settings.Default.proxyPwd);
                    fileReq.Proxy = proxy;
                }
            }
            fileReq.Method = "POST";
            // Without write buffering the body is streamed directly, which requires ContentLength
            // to be set before GetRequestStream. The sum set below must match the bytes written
            // exactly.
            fileReq.AllowWriteStreamBuffering = false;
            // HttpWebRequest.Timeout is in milliseconds and applies to both GetRequestStream and
            // GetResponse.
            fileReq.Timeout = Properties.Settings.Default.TTL;
            // The session id goes in the SCSSESSID cookie header. After an error branch has
            // cleared sid, later posts carry an empty value.
            fileReq.Headers.Add("Cookie", "SCSSESSID=" + Properties.Settings.Default.sid + "; path=/");
            fileReq.Headers.Add("X-SCS-DTYPE", "outlook");
            // When needDID is set, the current user's device id is taken from the stored
            // "username|deviceId" list and sent as X-SCS-DID.
            if (Properties.Settings.Default.needDID == true) {
                List<string> LDID = SCSglobals.Deserialize<List<string>>(Properties.Settings.Default.DID);
                string DID="";
                foreach (string item in LDID) {
                    string[] DIDu = item.Split(new char[] { '|' });
                    if (DIDu[0] == Properties.Settings.Default.username) {
                        // There is no break, so if several entries match, the last one wins.
                        DID = DIDu[1];
                    }
                } 
                //no DID matches username
                if (DID.Equals("")) {
                    // A missing entry is only logged; the header is still added with an empty
                    // value.
                    SCSglobals.SCSLogger("(uploading chunks)device id for " + Properties.Settings.Default.username + " does not exist.", (int)SCSglobals.LogLevel.WARN);
                }
                fileReq.Headers.Add("X-SCS-DID", DID);
            }
            // The boundary in the header must be the one used in the body, without the two leading
            // dashes each body delimiter adds.
            fileReq.ContentType = "multipart/form-data; boundary=" + strBoundary;
            //calculate the total size of the POST
            fileReq.ContentLength = buffer.Length + dataBytes.Length + strBoundaryF.Length;

            // The body is written as fields, chunk bytes, then the closing boundary, matching the
            // three lengths summed into ContentLength.
            try {
                //assign the POST body of the request
                Stream stream = fileReq.GetRequestStream();

                stream.Write(dataBytes, 0, dataBytes.Length);

                stream.Write(buffer, 0, buffer.Length);

                stream.Write(strBoundaryF, 0, strBoundaryF.Length);
                stream.Close();

                //Get the response
                using (WebResponse wr = fileReq.GetResponse()) {
                    Stream istream = wr.GetResponseStream();
                    StreamReader sr = new StreamReader(istream);
                    // The reply text is returned unparsed; DoWork deserializes it and reads
                    // retCode.
                    String chunkResult = sr.ReadToEnd();
                    istream.Close();
                    sr.Close();
                    fileReq.GetResponse().Close();
                    fileReq = null;

                    return chunkResult;
                }
            }
            catch (WebException we) {
                // A post failure is shown from the worker thread. Cancellation is then requested,
                // so DoWork's loop and the completed handler treat it as a cancelled upload.
                MessageBox.Show(we.Message);
                if (backgroundWorker1.IsBusy) {
                    backgroundWorker1.CancelAsync();
                }
                return "cancel";
            }
        }

        /// <summary>
        /// BackgroundWorker raises ProgressChanged on the UI thread that started it, so Value can
        /// be set here without Invoke.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            progressBar1.Value = e.ProgressPercentage;
        }
    }
}
