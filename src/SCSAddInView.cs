using Microsoft.Office.Tools;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Drawing;
using System.Web.Script.Serialization;
using System.Web;
using System.Resources;
using System.Runtime.InteropServices;

namespace TelteTia
{
    #region finalPrompt
    public class finalPrompt : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label expireLabel;
        private System.Windows.Forms.Label dayLabel;
        private System.Windows.Forms.CheckBox passcodeCheck;
        private System.Windows.Forms.TextBox passcodeText;
        private System.Windows.Forms.Button doneBot;
        private System.Windows.Forms.Button cancelBut;
        private ComboBox daysComb;

        public finalPrompt()
        {
            this.InitializeComponent();
            this.Text = SCSStrings.winTitle_finalPrompt;
            this.cancelBut.Text = SCSStrings.button_Cancel;
            this.doneBot.Text = SCSStrings.button_done;
            this.passcodeCheck.Text = SCSStrings.check_passcode;
            this.expireLabel.Text = SCSStrings.label_expirePrefix;
            this.dayLabel.Text = SCSStrings.label_expireSuffix;
            this.doneBot.FlatAppearance.BorderSize = 2;
            this.doneBot.FlatAppearance.BorderColor = Color.FromArgb(0, 146, 185);
            this.passcodeCheck.Checked = Properties.Settings.Default.usePasscode;
            // Setting Checked to false when it is already false raises no CheckedChanged, so the
            // handler never runs. Visibility is therefore set here directly, or the box would keep
            // its designer default of visible.
            if (passcodeCheck.Checked)
            {
                passcodeText.Visible = true;
                passcodeText.Text = Properties.Settings.Default.passCode; 
            }
            else
                passcodeText.Visible = false;
        }

        #region New UI Func

        private void usePasscode_CheckedChanged(object sender, EventArgs e)
        {
            if (passcodeCheck.Checked)
            {
                passcodeText.Visible = true;
            }
            else
            {
                passcodeText.Visible = false;
            }
            // passcodeText has no border of its own (BorderStyle.None), and its frame is drawn by
            // the form's Paint handler only while the box is visible. Refresh repaints the form so
            // the frame appears or disappears together with the box.
            this.Refresh();
        }

        private void doneBut_Click(object sender, EventArgs e)
        {
            // A checked box with an empty password is refused with a message before anything is
            // written to settings, and the dialog stays open.
            if (passcodeCheck.Checked && passcodeText.Text == "")
            {
                MessageBox.Show(SCSStrings.setting_passcode_empty);
                return;
            }
            else
            {
                Properties.Settings.Default.passCode = passcodeText.Text;
                Properties.Settings.Default.usePasscode = passcodeCheck.Checked;
            }
            // Index 0 is the "∞" item and is stored as -1, the value the day label describes as
            // unlimited. Any other item is parsed from its text as a base-10 number, so selecting
            // "15" stores 15; no item or text that is no number keeps the stored expiry.
            short days;
            if (daysComb.SelectedIndex == 0)
                Properties.Settings.Default.expireDays = -1;
            else if (Int16.TryParse(daysComb.Text, out days))
                Properties.Settings.Default.expireDays = days;
            Properties.Settings.Default.Save();

            // Done closes the dialog with OK only here, once the parameters are accepted.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Load runs after the constructor and before the form is first shown. It reloads the
        /// password settings, so passcodeText is filled even when protection is off and the box is
        /// hidden.
        /// </summary>
        private void finalPrompt_Load(object sender, EventArgs e)
        {
            passcodeCheck.Checked = Properties.Settings.Default.usePasscode;
            passcodeText.Text = Properties.Settings.Default.passCode;
            int expDay = Properties.Settings.Default.expireDays;

            // Maps the stored day count back to a list index. This must stay in step with the item
            // order set in InitializeComponent (∞, 1, 3, 7, 15, 30), for example 7 → index 3. If
            // an item is added or reordered, both this switch and the parsing in doneBut_Click
            // must change.
            switch (expDay) { 
                case -1:
                    daysComb.SelectedIndex = 0; //Inf
                    break;
                case 1:
                    daysComb.SelectedIndex = 1;
                    break;
                case 2:
                case 0:
                    break;
                case 3:
                    daysComb.SelectedIndex = 2;
                    break;
                case 7:
                    daysComb.SelectedIndex = 3;
                    break;
                case 15:
                    daysComb.SelectedIndex = 4;
                    break;
                case 30:
                    daysComb.SelectedIndex = 5;
                    break;
            }

        }

        /// <summary>
        /// Draws a frame on the form around the borderless passcode box, using the box's own
        /// location and size so it follows the control. It is skipped while the box is hidden so
        /// that no empty frame is left behind.
        /// </summary>
        private void finalPrompt_Paint(object sender, PaintEventArgs e)
        {
            if(passcodeText.Visible)
                SCSglobals.drawBorder(new Rectangle(passcodeText.Location, passcodeText.Size), e.Graphics);
        }

        #endregion New UI Func
        /// <summary>
        /// Closing here also covers the form being shown modelessly, where the button's
        /// DialogResult alone would not close it.
        /// </summary>
        private void cancelBut_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region for Windows Form Designer
        /// <summary>
        /// components is disposed only on an explicit Dispose, not from the finalizer, before the
        /// base form releases its own handles.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(finalPrompt));
            this.expireLabel = new System.Windows.Forms.Label();
            this.dayLabel = new System.Windows.Forms.Label();
            this.passcodeCheck = new System.Windows.Forms.CheckBox();
            this.passcodeText = new System.Windows.Forms.TextBox();
            this.doneBot = new System.Windows.Forms.Button();
            this.cancelBut = new System.Windows.Forms.Button();
            this.daysComb = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // expireLabel
            // 
            this.expireLabel.AutoSize = true;
            this.expireLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.expireLabel.Location = new System.Drawing.Point(20, 20);
            this.expireLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.expireLabel.Name = "expireLabel";
            this.expireLabel.Size = new System.Drawing.Size(78, 17);
            this.expireLabel.TabIndex = 0;
            this.expireLabel.Text = "Expire after";
            // 
            // dayLabel
            // 
            this.dayLabel.AutoSize = true;
            this.dayLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.dayLabel.Location = new System.Drawing.Point(90, 55);
            this.dayLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.dayLabel.Name = "dayLabel";
            this.dayLabel.Size = new System.Drawing.Size(132, 17);
            this.dayLabel.TabIndex = 0;
            this.dayLabel.Text = "day(s) (-1: unlimited)";
            // 
            // passcodeCheck
            // 
            this.passcodeCheck.AutoSize = true;
            this.passcodeCheck.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.passcodeCheck.Location = new System.Drawing.Point(20, 80);
            this.passcodeCheck.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.passcodeCheck.Name = "passcodeCheck";
            this.passcodeCheck.Size = new System.Drawing.Size(153, 21);
            this.passcodeCheck.TabIndex = 2;
            this.passcodeCheck.Text = "Password protetion: ";
            this.passcodeCheck.UseVisualStyleBackColor = true;
            this.passcodeCheck.CheckedChanged += new System.EventHandler(this.usePasscode_CheckedChanged);
            // 
            // passcodeText
            // 
            this.passcodeText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.passcodeText.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.passcodeText.ForeColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.passcodeText.Location = new System.Drawing.Point(40, 110);
            this.passcodeText.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.passcodeText.Name = "passcodeText";
            this.passcodeText.PasswordChar = '*';
            this.passcodeText.Size = new System.Drawing.Size(190, 18);
            this.passcodeText.TabIndex = 3;
            // 
            // doneBot
            // 
            this.doneBot.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.doneBot.FlatAppearance.BorderSize = 2;
            this.doneBot.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.doneBot.Location = new System.Drawing.Point(154, 138);
            this.doneBot.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.doneBot.Name = "doneBot";
            this.doneBot.Size = new System.Drawing.Size(100, 34);
            this.doneBot.TabIndex = 4;
            this.doneBot.Text = "Done";
            this.doneBot.UseVisualStyleBackColor = true;
            this.doneBot.Click += new System.EventHandler(this.doneBut_Click);
            // 
            // cancelBut
            // 
            this.cancelBut.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.cancelBut.FlatAppearance.BorderSize = 2;
            this.cancelBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cancelBut.Location = new System.Drawing.Point(262, 138);
            this.cancelBut.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cancelBut.Name = "cancelBut";
            this.cancelBut.Size = new System.Drawing.Size(100, 34);
            this.cancelBut.TabIndex = 4;
            this.cancelBut.Text = "Cancel";
            this.cancelBut.UseVisualStyleBackColor = true;
            this.cancelBut.Click += new System.EventHandler(this.cancelBut_Click);
            // 
            // daysComb
            // 
            this.daysComb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.daysComb.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.daysComb.FormattingEnabled = true;
            this.daysComb.Items.AddRange(new object[] {
            "∞",
            "1",
            "3",
            "7",
            "15",
            "30"});
            this.daysComb.Location = new System.Drawing.Point(40, 50);
            this.daysComb.Name = "daysComb";
            this.daysComb.Size = new System.Drawing.Size(50, 25);
            this.daysComb.TabIndex = 5;
            // 
            // finalPrompt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(375, 183);
            this.Controls.Add(this.daysComb);
            this.Controls.Add(this.cancelBut);
            this.Controls.Add(this.doneBot);
            this.Controls.Add(this.passcodeText);
            this.Controls.Add(this.passcodeCheck);
            this.Controls.Add(this.dayLabel);
            this.Controls.Add(this.expireLabel);
            this.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "finalPrompt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Link Parameters";
            this.Load += new System.EventHandler(this.finalPrompt_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.finalPrompt_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
    #endregion

    #region newFolder
    public class newFolder : System.Windows.Forms.Form
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button cancelBut;
        private System.Windows.Forms.Button doneBut;
        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Stays "" unless Done is clicked, so a caller can read an empty value as cancelled.
        /// </summary>
        public string input = "";

        public newFolder()
        {
            InitializeComponent();
            this.Text = SCSStrings.winTitle_newFolderName;
            // The box starts filled with the default name, so pressing Done without typing gives
            // the same result as clearing it.
            this.textBox1.Text = SCSStrings.text_default_folder_name;
        }

        /// <summary>
        /// No Close call is needed: doneBut has DialogResult.OK, so a modal dialog closes after
        /// this handler. An empty box falls back to the localized default name, so input is never
        /// empty after Done.
        /// </summary>
        private void doneBut_Click(object sender, EventArgs e)
        {
            if (this.textBox1.Text != "")
                input = this.textBox1.Text;
            else
                input = SCSStrings.text_default_folder_name;
        }

        private void cancelBut_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region for Windows Form Designer
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(newFolder));
            this.cancelBut = new System.Windows.Forms.Button();
            this.doneBut = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cancelBut
            // 
            this.cancelBut.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.cancelBut.FlatAppearance.BorderSize = 2;
            this.cancelBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelBut.Location = new System.Drawing.Point(150, 53);
            this.cancelBut.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cancelBut.Name = "cancelBut";
            this.cancelBut.Size = new System.Drawing.Size(100, 30);
            this.cancelBut.TabIndex = 0;
            this.cancelBut.Text = "Cancel";
            this.cancelBut.UseVisualStyleBackColor = true;
            this.cancelBut.Click += new System.EventHandler(this.cancelBut_Click);
            // 
            // doneBut
            // 
            this.doneBut.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.doneBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.doneBut.FlatAppearance.BorderSize = 2;
            this.doneBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.doneBut.Location = new System.Drawing.Point(254, 53);
            this.doneBut.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.doneBut.Name = "doneBut";
            this.doneBut.Size = new System.Drawing.Size(100, 30);
            this.doneBut.TabIndex = 1;
            this.doneBut.Text = "Done";
            this.doneBut.UseVisualStyleBackColor = true;
            this.doneBut.Click += new System.EventHandler(this.doneBut_Click);
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.textBox1.Location = new System.Drawing.Point(20, 20);
            this.textBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(334, 25);
            this.textBox1.TabIndex = 2;
            // 
            // newFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 91);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.doneBut);
            this.Controls.Add(this.cancelBut);
            this.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "newFolder";
            this.Text = "New folder name";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
    #endregion

    #region ConvertImage
    /// <summary>
    /// Derives from AxHost only to reach its protected static GetIPictureDispFromPicture. The
    /// private constructor means no instance is ever made, and null is passed because no ActiveX
    /// class is hosted.
    /// </summary>
    public sealed class ConvertImage : System.Windows.Forms.AxHost
    {
        // Methods

        private ConvertImage()
            : base(null)
        {
        }
        /// <summary>
        /// Wraps a .NET Image as an OLE IPictureDisp, the image form that Office COM callers
        /// expect.
        /// </summary>
        public static stdole.IPictureDisp Convert(System.Drawing.Image image)
        {
            return (stdole.IPictureDisp)System.Windows.Forms.AxHost.GetIPictureDispFromPicture(image);
        }
    }
    #endregion

    #region SCSStrings.Designer.cs
    /// <summary>
    /// Generated from the resource file by StronglyTypedResourceBuilder; each property key must
    /// match the resource name exactly. ResourceManager.GetString returns null for a missing key,
    /// so a renamed entry shows up as null text rather than an error.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    class SCSStrings
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SCSStrings()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created on first use with no lock. Two threads arriving together
                // may each build one, and the last assignment wins; both read the same embedded
                // resources.
                if ((resourceMan == null))
                {
                    // The base name must match the embedded .resources name built from the
                    // namespace and file. If it does not, every lookup below fails at runtime.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TelteTia.SCSStrings", typeof(SCSStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            // Null by default, and a null culture makes ResourceManager use the calling thread's
            // CurrentUICulture. Setting it applies one culture to every string below.
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string button_apply
        {
            get
            {
                return ResourceManager.GetString("button_apply", resourceCulture);
            }
        }

        internal static string button_Cancel
        {
            get
            {
                return ResourceManager.GetString("button_Cancel", resourceCulture);
            }
        }

        internal static string button_chooseFolder
        {
            get
            {
                return ResourceManager.GetString("button_chooseFolder", resourceCulture);
            }
        }

        internal static string button_close
        {
            get
            {
                return ResourceManager.GetString("button_close", resourceCulture);
            }
        }

        internal static string button_done
        {
            get
            {
                return ResourceManager.GetString("button_done", resourceCulture);
            }
        }

        internal static string button_fileLink
        {
            get
            {
                return ResourceManager.GetString("button_fileLink", resourceCulture);
            }
        }

        internal static string button_login
        {
            get
            {
                return ResourceManager.GetString("button_login", resourceCulture);
            }
        }

        internal static string button_logout
        {
            get
            {
                return ResourceManager.GetString("button_logout", resourceCulture);
            }
        }

        internal static string button_next
        {
            get
            {
                return ResourceManager.GetString("button_next", resourceCulture);
            }
        }

        internal static string button_prev
        {
            get
            {
                return ResourceManager.GetString("button_prev", resourceCulture);
            }
        }

        internal static string button_publicURL
        {
            get
            {
                return ResourceManager.GetString("button_publicURL", resourceCulture);
            }
        }

        internal static string button_save
        {
            get
            {
                return ResourceManager.GetString("button_save", resourceCulture);
            }
        }

        internal static string check_passcode
        {
            get
            {
                return ResourceManager.GetString("check_passcode", resourceCulture);
            }
        }

        internal static string check_promptDir
        {
            get
            {
                return ResourceManager.GetString("check_promptDir", resourceCulture);
            }
        }

        internal static string check_proxy
        {
            get
            {
                return ResourceManager.GetString("check_proxy", resourceCulture);
            }
        }

        internal static string check_proxyValidate
        {
            get
            {
                return ResourceManager.GetString("check_proxyValidate", resourceCulture);
            }
        }

        internal static string dialog_title_warning
        {
            get
            {
                return ResourceManager.GetString("dialog_title_warning", resourceCulture);
            }
        }

        internal static string error_no_network
        {
            get
            {
                return ResourceManager.GetString("error_no_network", resourceCulture);
            }
        }

        internal static string error_no_permission_to_filelink
        {
            get
            {
                return ResourceManager.GetString("error_no_permission_to_filelink", resourceCulture);
            }
        }

        internal static string label_defaultFolder
        {
            get
            {
                return ResourceManager.GetString("label_defaultFolder", resourceCulture);
            }
        }

        internal static string label_empty
        {
            get
            {
                return ResourceManager.GetString("label_empty", resourceCulture);
            }
        }

        internal static string label_expirePrefix
        {
            get
            {
                return ResourceManager.GetString("label_expirePrefix", resourceCulture);
            }
        }

        internal static string label_expireSuffix
        {
            get
            {
                return ResourceManager.GetString("label_expireSuffix", resourceCulture);
            }
        }

        internal static string label_loading
        {
            get
            {
                return ResourceManager.GetString("label_loading", resourceCulture);
            }
        }

        internal static string label_loginPage
        {
            get
            {
                return ResourceManager.GetString("label_loginPage", resourceCulture);
            }
        }

        internal static string label_loginPageTag
        {
            get
            {
                return ResourceManager.GetString("label_loginPageTag", resourceCulture);
            }
        }

        internal static string label_password
        {
            get
            {
                return ResourceManager.GetString("label_password", resourceCulture);
            }
        }

        internal static string label_port
        {
            get
            {
                return ResourceManager.GetString("label_port", resourceCulture);
            }
        }

        internal static string label_proxyServer
        {
            get
            {
                return ResourceManager.GetString("label_proxyServer", resourceCulture);
            }
        }

        internal static string label_server
        {
            get
            {
                return ResourceManager.GetString("label_server", resourceCulture);
            }
        }

        internal static string label_serverPageTag
        {
            get
            {
                return ResourceManager.GetString("label_serverPageTag", resourceCulture);
            }
        }

        internal static string label_settingPage
        {
            get
            {
                return ResourceManager.GetString("label_settingPage", resourceCulture);
            }
        }

        internal static string label_settingPageTag
        {
            get
            {
                return ResourceManager.GetString("label_settingPageTag", resourceCulture);
            }
        }

        internal static string label_username
        {
            get
            {
                return ResourceManager.GetString("label_username", resourceCulture);
            }
        }

        internal static string login_error_account_format
        {
            get
            {
                return ResourceManager.GetString("login_error_account_format", resourceCulture);
            }
        }

        internal static string login_error_not_fill_all
        {
            get
            {
                return ResourceManager.GetString("login_error_not_fill_all", resourceCulture);
            }
        }

        internal static string login_error_port_format
        {
            get
            {
                return ResourceManager.GetString("login_error_port_format", resourceCulture);
            }
        }

        internal static string login_error_proxy_port_format
        {
            get
            {
                return ResourceManager.GetString("login_error_proxy_port_format", resourceCulture);
            }
        }

        internal static string login_error_proxy_server_format
        {
            get
            {
                return ResourceManager.GetString("login_error_proxy_server_format", resourceCulture);
            }
        }

        internal static string login_error_server_format
        {
            get
            {
                return ResourceManager.GetString("login_error_server_format", resourceCulture);
            }
        }

        internal static string login_error_username_format
        {
            get
            {
                return ResourceManager.GetString("login_error_username_format", resourceCulture);
            }
        }

        internal static string message_cannot_reg_device
        {
            get
            {
                return ResourceManager.GetString("message_cannot_reg_device", resourceCulture);
            }
        }

        internal static string message_login_successed
        {
            get
            {
                return ResourceManager.GetString("message_login_successed", resourceCulture);
            }
        }

        internal static string message_login_successed_first
        {
            get
            {
                return ResourceManager.GetString("message_login_successed_first", resourceCulture);
            }
        }

        internal static string message_logout
        {
            get
            {
                return ResourceManager.GetString("message_logout", resourceCulture);
            }
        }

        internal static string msg_remove_previous_data
        {
            get
            {
                return ResourceManager.GetString("msg_remove_previous_data", resourceCulture);
            }
        }

        internal static string pie_usage_recycle
        {
            get
            {
                return ResourceManager.GetString("pie_usage_recycle", resourceCulture);
            }
        }

        internal static string pie_usage_total
        {
            get
            {
                return ResourceManager.GetString("pie_usage_total", resourceCulture);
            }
        }

        internal static string pie_usage_used
        {
            get
            {
                return ResourceManager.GetString("pie_usage_used", resourceCulture);
            }
        }

        internal static string retcode_device_not_allow
        {
            get
            {
                return ResourceManager.GetString("retcode_device_not_allow", resourceCulture);
            }
        }

        internal static string retcode_infected_and_no_passed
        {
            get
            {
                return ResourceManager.GetString("retcode_infected_and_no_passed", resourceCulture);
            }
        }

        internal static string retcode_mk_invalid
        {
            get
            {
                return ResourceManager.GetString("retcode_mk_invalid", resourceCulture);
            }
        }

        internal static string retcode_mk_required
        {
            get
            {
                return ResourceManager.GetString("retcode_mk_required", resourceCulture);
            }
        }

        internal static string retcode_mk_waiting
        {
            get
            {
                return ResourceManager.GetString("retcode_mk_waiting", resourceCulture);
            }
        }

        internal static string retcode_no_device
        {
            get
            {
                return ResourceManager.GetString("retcode_no_device", resourceCulture);
            }
        }

        internal static string retcode_session_expire
        {
            get
            {
                return ResourceManager.GetString("retcode_session_expire", resourceCulture);
            }
        }

        internal static string ribbon_insertLink
        {
            get
            {
                return ResourceManager.GetString("ribbon_insertLink", resourceCulture);
            }
        }

        internal static string ribbon_uploadFile
        {
            get
            {
                return ResourceManager.GetString("ribbon_uploadFile", resourceCulture);
            }
        }

        internal static string setting_passcode_empty
        {
            get
            {
                return ResourceManager.GetString("setting_passcode_empty", resourceCulture);
            }
        }

        internal static string text_default_folder_name
        {
            get
            {
                return ResourceManager.GetString("text_default_folder_name", resourceCulture);
            }
        }

        internal static string winTitle_fileUploader
        {
            get
            {
                return ResourceManager.GetString("winTitle_fileUploader", resourceCulture);
            }
        }

        internal static string winTitle_finalPrompt
        {
            get
            {
                return ResourceManager.GetString("winTitle_finalPrompt", resourceCulture);
            }
        }

        internal static string winTitle_linkInsertion
        {
            get
            {
                return ResourceManager.GetString("winTitle_linkInsertion", resourceCulture);
            }
        }

        internal static string winTitle_newFolderName
        {
            get
            {
                return ResourceManager.GetString("winTitle_newFolderName", resourceCulture);
            }
        }

        internal static string winTitle_UploadFolder
        {
            get
            {
                return ResourceManager.GetString("winTitle_UploadFolder", resourceCulture);
            }
        }
    }
    #endregion
}
namespace Microsoft.Office.Core
{
    #region _CommandBarButtonEvents_ClickEventHandler
    /// <summary>
    /// TypeIdentifier with the library GUID and full type name lets the runtime treat this local
    /// declaration as equivalent to the interop assembly's type. Both strings must match exactly.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler")]
    public delegate void _CommandBarButtonEvents_ClickEventHandler([In][MarshalAs(UnmanagedType.Interface)] CommandBarButton Ctrl, [In][Out] ref bool CancelDefault);
    #endregion

    /// <summary>
    /// Only the members used are declared. The GUID and DispId must equal those in the Office type
    /// library.
    /// </summary>
    [TypeIdentifier]
    [Guid("000C0395-0000-0000-C000-000000000046")]
    [ComImport]
    public interface IRibbonControl
    {
       /// <summary>
       /// Returned as IDispatch, so callers get a plain object and must cast it to the window type
       /// they expect.
       /// </summary>
       object Context { [DispId(2)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }    

    #region MsoControlType, MsoBarPosition, MsoButtonStyle
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoControlType")]
    public enum MsoControlType
    {
        msoControlButton = 1
    }

    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoBarPosition")]
    public enum MsoBarPosition
    {
        msoBarTop = 1
    }

    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoButtonStyle")]
    public enum MsoButtonStyle
    {
        msoButtonIconAndCaption = 3
    }
    #endregion

    #region CommandBars
    [TypeIdentifier]
    [Guid("000C0302-0000-0000-C000-000000000046")]
    [ComImport]
    public interface CommandBars
    {
        [DispId(1610809346)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBar Add([Optional][In][MarshalAs(UnmanagedType.Struct)] object Name, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Position, [Optional][In][MarshalAs(UnmanagedType.Struct)] object MenuBar, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Temporary);
    }
    #endregion

    #region CommandBar
    [TypeIdentifier]
    [Guid("000C0304-0000-0000-C000-000000000046")]
    [ComImport]
    public interface CommandBar
    {
        CommandBarControls Controls { [DispId(1610874883)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        bool Visible { [DispId(1610874910)] get; [DispId(1610874910)] [param: In] set; }
    }
    #endregion

    #region CommandBarControls
    [TypeIdentifier]
    [Guid("000C0306-0000-0000-C000-000000000046")]
    [ComImport]
    public interface CommandBarControls
    {
        /// <summary>
        /// Returns the new control as the general CommandBarControl in Office; a button is cast to
        /// CommandBarButton by the caller.
        /// </summary>
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([Optional][In][MarshalAs(UnmanagedType.Struct)] object Type, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Id, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Parameter, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Before, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Temporary);
    }
    #endregion

    #region CommandBarButton
    [TypeIdentifier]
    [Guid("000C030E-0000-0000-C000-000000000046")]
    [ComImport]
    public interface CommandBarButton
    {
        string Caption { [DispId(1610874883)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1610874883)] [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        bool Enabled { [DispId(1610874890)] get; [DispId(1610874890)] [param: In] set; }

        MsoButtonStyle Style { [DispId(1610940426)] get; [DispId(1610940426)] [param: In] set; }

        stdole.IPictureDisp Picture { [DispId(1610940430)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(1610940430)] [param: In][param: MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(1)]
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }
    #endregion
} 

namespace Microsoft.Office.Interop.Outlook
{
    #region ExplorersEvents_NewExplorerEventHandler
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ExplorersEvents_NewExplorerEventHandler")]
    public delegate void ExplorersEvents_NewExplorerEventHandler([In][MarshalAs(UnmanagedType.Interface)] Explorer Explorer);
    #endregion

    #region InspectorsEvents_NewInspectorEventHandler
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.InspectorsEvents_NewInspectorEventHandler")]
    public delegate void InspectorsEvents_NewInspectorEventHandler([In][MarshalAs(UnmanagedType.Interface)] Inspector Inspector);
    #endregion

    #region ApplicationEvents_11_ItemSendEventHandler
    /// <summary>
    /// Setting Cancel to true in a handler stops the item from being sent.
    /// </summary>
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ApplicationEvents_11_ItemSendEventHandler")]
    public delegate void ApplicationEvents_11_ItemSendEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Item, [In][Out] ref bool Cancel);
    #endregion

    #region ItemEvents_10_WriteEventHandler
    /// <summary>
    /// Setting Cancel to true stops the item from being saved.
    /// </summary>
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ItemEvents_10_WriteEventHandler")]
    public delegate void ItemEvents_10_WriteEventHandler([In][Out] ref bool Cancel);
    #endregion

    #region Application
    /// <summary>
    /// Carries the _Application IID; ItemSend comes from ApplicationEvents_11 (0006302C, DispId
    /// 61442).
    /// </summary>
    [TypeIdentifier]
    [Guid("00063001-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Application
    {
        [DispId(273)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Explorer ActiveExplorer();

        Explorers Explorers { [DispId(281)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        Inspectors Inspectors { [DispId(282)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(61442)]
        event ApplicationEvents_11_ItemSendEventHandler ItemSend;
    }
    #endregion

    #region Explorers
    [TypeIdentifier]
    [Guid("0006300A-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Explorers
    {
        [DispId(61441)]
        event ExplorersEvents_NewExplorerEventHandler NewExplorer;
    }
    #endregion

    #region Explorer
    [TypeIdentifier]
    [Guid("00063003-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Explorer
    {
        Microsoft.Office.Core.CommandBars CommandBars { [DispId(8448)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(8467)]
        void Activate();
    }
    #endregion

    #region Inspectors
    [TypeIdentifier]
    [Guid("00063008-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Inspectors
    {
        [DispId(61441)]
        event InspectorsEvents_NewInspectorEventHandler NewInspector;
    }
    #endregion

    #region Inspector
    [TypeIdentifier]
    [Guid("00063005-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Inspector
    {
        /// <summary>
        /// The item shown in the window, as IDispatch; a mail is cast to MailItem by the caller.
        /// </summary>
        object CurrentItem { [DispId(8450)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
    #endregion

    #region MailItem
    /// <summary>
    /// Carries the _MailItem IID; Write comes from ItemEvents_10 (0006302B, DispId 61442).
    /// </summary>
    [TypeIdentifier]
    [Guid("00063034-0000-0000-C000-000000000046")]
    [ComImport]
    public interface MailItem
    {
        string Body { [DispId(37120)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string HTMLBody { [DispId(62468)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(62468)] [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        Recipients Recipients { [DispId(63508)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(61442)]
        event ItemEvents_10_WriteEventHandler Write;
    }
    #endregion

    #region Recipients
    [TypeIdentifier]
    [Guid("0006303B-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Recipients : System.Collections.IEnumerable
    {
        int Count { [DispId(80)] get; }
    }
    #endregion

    #region AddressEntries
    [TypeIdentifier]
    [Guid("0006304A-0000-0000-C000-000000000046")]
    [ComImport]
    public interface AddressEntries : System.Collections.IEnumerable
    {
        int Count { [DispId(80)] get; }
    }
    #endregion

    #region ExchangeUser
    [TypeIdentifier]
    [Guid("000630C9-0000-0000-C000-000000000046")]
    [ComImport]
    public interface ExchangeUser
    {
        string PrimarySmtpAddress { [DispId(64245)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
    #endregion

    #region ExchangeDistributionList
    [TypeIdentifier]
    [Guid("000630CA-0000-0000-C000-000000000046")]
    [ComImport]
    public interface ExchangeDistributionList
    {
        AddressEntries Members { [DispId(772)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
    #endregion

    #region AddressEntry
    /// <summary>
    /// The DispId values are fixed by the Outlook type library; the getter and setter of a property
    /// share one id.
    /// </summary>
    [Guid("0006304B-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface AddressEntry
    {
        string Address { [DispId(12291)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(12291)] [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        OlDisplayType DisplayType { [DispId(14592)] get; }

        [DispId(64241)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ExchangeUser GetExchangeUser();

        [DispId(64239)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ExchangeDistributionList GetExchangeDistributionList();
    }    
    #endregion

    #region OlDisplayType
    /// <summary>
    /// The numbers mirror Outlook's enumeration and are compared against values Outlook returns, so
    /// they must not be renumbered.
    /// </summary>
    [TypeIdentifier("00062FFF-0000-0000-C000-000000000046", "Microsoft.Office.Interop.Outlook.OlDisplayType")]
    public enum OlDisplayType
    {
        olUser = 0,
        olDistList = 1,
        olForum = 2,
        olAgent = 3,
        olOrganization = 4,
        olPrivateDistList = 5,
        olRemoteUser = 6
    }
    #endregion

    #region Recipient
    [Guid("00063045-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Recipient
    {
        /// <summary>
        /// Read-only here, unlike AddressEntry.Address, which has the same DispId but also declares
        /// a setter.
        /// </summary>
        string Address { [DispId(12291)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        AddressEntry AddressEntry { [DispId(121)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(121)] [param: In][param: MarshalAs(UnmanagedType.Interface)] set; }

        OlDisplayType DisplayType { [DispId(14592)] get; }
    }
    #endregion

}
