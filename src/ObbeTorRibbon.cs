/*
 * Adds a ribbon group with two buttons to an Office add-in: one inserts a link and one uploads a
 * file. Both click handlers read shared values in Properties.Settings.Default to decide what
 * happens. They check a permission policy, network availability and login state. A user who is not
 * logged in gets the SCSMain dialog instead of the action. An upload passes through a file picker
 * and an optional folder dialog, then a FileUploader dialog that gets the chosen file, a directory
 * id from settings and the clicked ribbon control.
 */
namespace TelteTia
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Microsoft.Office.Core;
    using Microsoft.Office.Tools.Ribbon;
    using System.Net.NetworkInformation;

    public partial class ObbeTorRibbon : RibbonBase 
    {
        private System.ComponentModel.IContainer components;
        public Microsoft.Office.Tools.Ribbon.RibbonGroup ObbeTor;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton uploadBut;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton linkBut;

        public ObbeTorRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
            // Labels are set after InitializeComponent because the buttons only exist once it has
            // run, and these strings replace any designer labels.
            this.linkBut.Label = SCSStrings.ribbon_insertLink;
            this.uploadBut.Label = SCSStrings.ribbon_uploadFile;
        }

        private void linkBut_Click(object sender, RibbonControlEventArgs e)
        {
            // Linking is refused only when both policies are zero, so a nonzero value in either
            // one allows it.
            if (Properties.Settings.Default.fileLinkPolicy == 0
                && Properties.Settings.Default.publicLinkPolicy == 0)
            {
                MessageBox.Show(SCSStrings.error_no_permission_to_filelink);
                return;
            }
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                if (Properties.Settings.Default.isLogin)
                {
                    // The dialog receives the ribbon control that raised the click.
                    using (LinkInsertion li = new LinkInsertion(e.Control))
                    {
                        li.ShowDialog();
                    }
                }
                else
                {
                    using (SCSMain scsm = new SCSMain())
                    {
                        scsm.ShowDialog();
                    }
                }
            }
            else
            {
                MessageBox.Show(SCSStrings.error_no_network);
            }
        }

        private void upload_Click(object sender, RibbonControlEventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // Here the network is checked before permission, so an offline user sees the
                // network error even without upload permission.
                if (Properties.Settings.Default.fileLinkPolicy == 0)
                {
                    MessageBox.Show(SCSStrings.error_no_permission_to_filelink);
                    return;
                }
                if (Properties.Settings.Default.isLogin)
                {
                    using (OpenFileDialog dlg = new OpenFileDialog())
                    {
                        dlg.InitialDirectory = "C:";
                        dlg.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
                        // FilterIndex is 1-based, so 2 preselects "All files (*.*)".
                        dlg.FilterIndex = 2;
                        // Restores the process's current directory after the dialog closes.
                        dlg.RestoreDirectory = true;


                        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            if (Properties.Settings.Default.promptUploadDir)
                            {
                                using (UploadFolder uf = new UploadFolder())
                                {
                                    if (uf.ShowDialog() == DialogResult.OK)
                                    {
                                        // A dirID of -1 after the folder dialog skips the upload
                                        // silently.
                                        if (Properties.Settings.Default.dirID != -1)
                                        {
                                            // SafeFileName is the bare file name and FileName is
                                            // the full path.
                                            using (FileUploader fu = new FileUploader(dlg.SafeFileName, dlg.FileName, Properties.Settings.Default.dirID, e.Control))
                                            {
                                                fu.ShowDialog();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With no folder prompt, the stored dirID is passed as it is,
                                // without the -1 check made on the prompted path.
                                using (FileUploader fu = new FileUploader(dlg.SafeFileName, dlg.FileName, Properties.Settings.Default.dirID, e.Control))
                                {
                                    fu.ShowDialog();
                                }
                            }
                        }
                    }
                }
                else
                {
                    using (SCSMain scsm = new SCSMain())
                    {
                        scsm.ShowDialog();
                    }
                }
            }
            else
            {
                MessageBox.Show(SCSStrings.error_no_network);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose and only when the designer
            // created it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
