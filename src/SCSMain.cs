/*
 * Shows a three-tab settings window for a file-server client: connection and proxy on tab 0,
 * account login and a storage-usage pie chart on tab 1, and upload-link preferences on tab 2. A
 * login first checks the entered fields and then runs loginWorker, which posts the credentials.
 * Its completion handler either registers a device or starts getUsageWorker, and a good usage
 * reply starts getLevelWorker in turn. All state lives in Settings.Default. loginStates and
 * logoutStates switch the controls between the two modes and reload them from there. On first run,
 * applyBut acts as "Next" and walks the tabs in step with Settings.Default.tutorialStep.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Web;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Web.Script.Serialization;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Net.Security;
using System.Collections.Generic;
using TelteTia;
using TelteTia.Properties;

namespace TelteTia
{
    /// <summary>
    /// A Form whose designer region builds the controls. The handlers below keep control state and
    /// Settings.Default in step, and they use the texts of applyBut and loginBut as mode flags.
    /// </summary>
    public class SCSMain : Form
    {
        #region designer

        /// <summary>
        /// Holds designer components; it is disposed with the form in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabPage settingPage;
        private System.Windows.Forms.Button closeBut;
        private System.Windows.Forms.TextBox chosenFolderText;
        private System.Windows.Forms.Button folderSelectBut;
        /// <summary>
        /// Checked means the user picks a folder at each upload, and while it is checked
        /// folderSelectBut stays disabled.
        /// </summary>
        private System.Windows.Forms.CheckBox promptDirCheck;
        private System.Windows.Forms.CheckBox codeCheck;
        private System.Windows.Forms.Label dayLabel;
        /// <summary>
        /// Hidden until codeCheck is ticked; codeCheck_CheckedChanged shows it and fills it from
        /// the stored passcode.
        /// </summary>
        private System.Windows.Forms.TextBox passcodeText;
        private System.Windows.Forms.TabPage loginPage;
        private System.Windows.Forms.Button loginBut;
        private System.Windows.Forms.Label pwdLabel;
        private System.Windows.Forms.Label usernameLabel;
        private System.Windows.Forms.TextBox pwdText;
        private System.Windows.Forms.TextBox userText;
        private System.Windows.Forms.TabPage serverPage;
        private System.Windows.Forms.CheckBox proxyCheck;
        /// <summary>
        /// Group box holding all proxy inputs; it is enabled only while proxyCheck is ticked.
        /// </summary>
        private System.Windows.Forms.GroupBox proxySection;
        private System.Windows.Forms.Label proxyPwdLabel;
        private System.Windows.Forms.TextBox proxyPwdText;
        private System.Windows.Forms.Label proxyUserLabel;
        private System.Windows.Forms.TextBox proxyUserText;
        private System.Windows.Forms.Label proxySrvLabel;
        private System.Windows.Forms.TextBox proxyServerText;
        private System.Windows.Forms.CheckBox SSLCheck;
        private System.Windows.Forms.Label serverLabel;
        private System.Windows.Forms.TextBox serverText;
        /// <summary>
        /// Pages are added in the order server, account, settings, so SelectedIndex 0, 1 and 2 mean
        /// those pages throughout the handlers.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button saveBut;
        private System.Windows.Forms.Label expireLabel;
        private System.Windows.Forms.Label uploadLabel;
        private System.Windows.Forms.CheckBox proxyValidateCheck;
        private System.Windows.Forms.Button applyBut;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.TextBox portText;
        private System.Windows.Forms.Label proxyPortLabel;
        private System.Windows.Forms.TextBox proxyPortText;
        /// <summary>
        /// Items are "∞", 1, 3, 7, 15 and 30 in that order, and saveSettings and loginStates map
        /// between these indexes and stored day counts.
        /// </summary>
        private System.Windows.Forms.ComboBox daysComb;
        private System.Windows.Forms.Label linkSettingsLabel;

        /// <summary>
        /// Disposes designer components only on an explicit dispose, then lets the base Form
        /// release its handle and child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control. The text boxes have no border (the Paint handlers draw one), the
        /// tab strip is owner-drawn through tabControl1_DrawItem, and KeyPreview is on for the
        /// Escape handler. The proxy section and the folder button start disabled and the passcode
        /// box starts hidden. The constructor replaces most designer texts with localized strings
        /// afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCSMain));
            this.settingPage = new System.Windows.Forms.TabPage();
            this.linkSettingsLabel = new System.Windows.Forms.Label();
            this.daysComb = new System.Windows.Forms.ComboBox();
            this.uploadLabel = new System.Windows.Forms.Label();
            this.expireLabel = new System.Windows.Forms.Label();
            this.chosenFolderText = new System.Windows.Forms.TextBox();
            this.codeCheck = new System.Windows.Forms.CheckBox();
            this.folderSelectBut = new System.Windows.Forms.Button();
            this.dayLabel = new System.Windows.Forms.Label();
            this.passcodeText = new System.Windows.Forms.TextBox();
            this.promptDirCheck = new System.Windows.Forms.CheckBox();
            this.closeBut = new System.Windows.Forms.Button();
            this.loginPage = new System.Windows.Forms.TabPage();
            this.loginBut = new System.Windows.Forms.Button();
            this.pwdLabel = new System.Windows.Forms.Label();
            this.usernameLabel = new System.Windows.Forms.Label();
            this.pwdText = new System.Windows.Forms.TextBox();
            this.userText = new System.Windows.Forms.TextBox();
            this.serverPage = new System.Windows.Forms.TabPage();
            this.proxyCheck = new System.Windows.Forms.CheckBox();
            this.proxySection = new System.Windows.Forms.GroupBox();
            this.proxyPortLabel = new System.Windows.Forms.Label();
            this.proxyPortText = new System.Windows.Forms.TextBox();
            this.proxyValidateCheck = new System.Windows.Forms.CheckBox();
            this.proxyPwdLabel = new System.Windows.Forms.Label();
            this.proxyPwdText = new System.Windows.Forms.TextBox();
            this.proxyUserLabel = new System.Windows.Forms.Label();
            this.proxyUserText = new System.Windows.Forms.TextBox();
            this.proxySrvLabel = new System.Windows.Forms.Label();
            this.proxyServerText = new System.Windows.Forms.TextBox();
            this.SSLCheck = new System.Windows.Forms.CheckBox();
            this.portLabel = new System.Windows.Forms.Label();
            this.serverLabel = new System.Windows.Forms.Label();
            this.portText = new System.Windows.Forms.TextBox();
            this.serverText = new System.Windows.Forms.TextBox();
            this.applyBut = new System.Windows.Forms.Button();
            this.saveBut = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.settingPage.SuspendLayout();
            this.loginPage.SuspendLayout();
            this.serverPage.SuspendLayout();
            this.proxySection.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingPage
            // 
            this.settingPage.Controls.Add(this.linkSettingsLabel);
            this.settingPage.Controls.Add(this.daysComb);
            this.settingPage.Controls.Add(this.uploadLabel);
            this.settingPage.Controls.Add(this.expireLabel);
            this.settingPage.Controls.Add(this.chosenFolderText);
            this.settingPage.Controls.Add(this.codeCheck);
            this.settingPage.Controls.Add(this.folderSelectBut);
            this.settingPage.Controls.Add(this.dayLabel);
            this.settingPage.Controls.Add(this.passcodeText);
            this.settingPage.Controls.Add(this.promptDirCheck);
            this.settingPage.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.settingPage.Location = new System.Drawing.Point(4, 54);
            this.settingPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.settingPage.Name = "settingPage";
            this.settingPage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.settingPage.Size = new System.Drawing.Size(592, 305);
            this.settingPage.TabIndex = 0;
            this.settingPage.Tag = "Preference";
            this.settingPage.Text = "Settings";
            this.settingPage.UseVisualStyleBackColor = true;
            this.settingPage.Paint += new System.Windows.Forms.PaintEventHandler(this.settingPage_Paint);
            // 
            // linkSettingsLabel
            // 
            this.linkSettingsLabel.AutoSize = true;
            this.linkSettingsLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.linkSettingsLabel.ForeColor = System.Drawing.Color.Gray;
            this.linkSettingsLabel.Location = new System.Drawing.Point(20, 120);
            this.linkSettingsLabel.Name = "linkSettingsLabel";
            this.linkSettingsLabel.Size = new System.Drawing.Size(88, 17);
            this.linkSettingsLabel.TabIndex = 21;
            this.linkSettingsLabel.Text = "Link Settings";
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
            this.daysComb.Location = new System.Drawing.Point(131, 187);
            this.daysComb.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.daysComb.Name = "daysComb";
            this.daysComb.Size = new System.Drawing.Size(51, 25);
            this.daysComb.TabIndex = 20;
            // 
            // uploadLabel
            // 
            this.uploadLabel.AutoSize = true;
            this.uploadLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.uploadLabel.ForeColor = System.Drawing.Color.Gray;
            this.uploadLabel.Location = new System.Drawing.Point(20, 20);
            this.uploadLabel.Name = "uploadLabel";
            this.uploadLabel.Size = new System.Drawing.Size(160, 17);
            this.uploadLabel.TabIndex = 10;
            this.uploadLabel.Text = "Default uploading folder";
            // 
            // expireLabel
            // 
            this.expireLabel.AutoSize = true;
            this.expireLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.expireLabel.ForeColor = System.Drawing.Color.Black;
            this.expireLabel.Location = new System.Drawing.Point(40, 190);
            this.expireLabel.Name = "expireLabel";
            this.expireLabel.Size = new System.Drawing.Size(83, 17);
            this.expireLabel.TabIndex = 7;
            this.expireLabel.Text = "Expired after";
            // 
            // chosenFolderText
            // 
            this.chosenFolderText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.chosenFolderText.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chosenFolderText.ForeColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.chosenFolderText.Location = new System.Drawing.Point(40, 50);
            this.chosenFolderText.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.chosenFolderText.Name = "chosenFolderText";
            this.chosenFolderText.ReadOnly = true;
            this.chosenFolderText.Size = new System.Drawing.Size(390, 18);
            this.chosenFolderText.TabIndex = 9;
            // 
            // codeCheck
            // 
            this.codeCheck.AutoSize = true;
            this.codeCheck.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.codeCheck.Location = new System.Drawing.Point(40, 150);
            this.codeCheck.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.codeCheck.Name = "codeCheck";
            this.codeCheck.Size = new System.Drawing.Size(85, 21);
            this.codeCheck.TabIndex = 6;
            this.codeCheck.Text = "Password";
            this.codeCheck.UseVisualStyleBackColor = true;
            this.codeCheck.CheckedChanged += new System.EventHandler(this.codeCheck_CheckedChanged);
            // 
            // folderSelectBut
            // 
            this.folderSelectBut.Enabled = false;
            this.folderSelectBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.folderSelectBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.folderSelectBut.Location = new System.Drawing.Point(445, 42);
            this.folderSelectBut.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.folderSelectBut.Name = "folderSelectBut";
            this.folderSelectBut.Size = new System.Drawing.Size(110, 30);
            this.folderSelectBut.TabIndex = 8;
            this.folderSelectBut.Text = "Choose folder";
            this.folderSelectBut.UseVisualStyleBackColor = true;
            this.folderSelectBut.Click += new System.EventHandler(this.folderSelectBut_Click);
            // 
            // dayLabel
            // 
            this.dayLabel.AutoSize = true;
            this.dayLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.dayLabel.Location = new System.Drawing.Point(189, 190);
            this.dayLabel.Name = "dayLabel";
            this.dayLabel.Size = new System.Drawing.Size(132, 17);
            this.dayLabel.TabIndex = 4;
            this.dayLabel.Text = "day(s) (-1: unlimited)";
            // 
            // passcodeText
            // 
            this.passcodeText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.passcodeText.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.passcodeText.ForeColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.passcodeText.Location = new System.Drawing.Point(131, 151);
            this.passcodeText.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.passcodeText.Name = "passcodeText";
            this.passcodeText.PasswordChar = '*';
            this.passcodeText.Size = new System.Drawing.Size(190, 18);
            this.passcodeText.TabIndex = 0;
            this.passcodeText.Visible = false;
            // 
            // promptDirCheck
            // 
            this.promptDirCheck.AutoSize = true;
            this.promptDirCheck.Checked = true;
            this.promptDirCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.promptDirCheck.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.promptDirCheck.Location = new System.Drawing.Point(40, 75);
            this.promptDirCheck.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.promptDirCheck.Name = "promptDirCheck";
            this.promptDirCheck.Size = new System.Drawing.Size(150, 21);
            this.promptDirCheck.TabIndex = 7;
            this.promptDirCheck.Text = "ask me when upload";
            this.promptDirCheck.UseVisualStyleBackColor = true;
            this.promptDirCheck.CheckedChanged += new System.EventHandler(this.promptDirCheck_CheckedChanged);
            // 
            // closeBut
            // 
            this.closeBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.closeBut.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.closeBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.closeBut.Location = new System.Drawing.Point(401, 378);
            this.closeBut.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.closeBut.Name = "closeBut";
            this.closeBut.Size = new System.Drawing.Size(100, 34);
            this.closeBut.TabIndex = 2;
            this.closeBut.Text = "Close";
            this.closeBut.UseVisualStyleBackColor = true;
            this.closeBut.Click += new System.EventHandler(this.closeBut_Click);
            // 
            // loginPage
            // 
            this.loginPage.Controls.Add(this.loginBut);
            this.loginPage.Controls.Add(this.pwdLabel);
            this.loginPage.Controls.Add(this.usernameLabel);
            this.loginPage.Controls.Add(this.pwdText);
            this.loginPage.Controls.Add(this.userText);
            this.loginPage.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.loginPage.Location = new System.Drawing.Point(4, 54);
            this.loginPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.loginPage.Name = "loginPage";
            this.loginPage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.loginPage.Size = new System.Drawing.Size(592, 305);
            this.loginPage.TabIndex = 1;
            this.loginPage.Tag = "Username & Password";
            this.loginPage.Text = "Account";
            this.loginPage.UseVisualStyleBackColor = true;
            this.loginPage.Paint += new System.Windows.Forms.PaintEventHandler(this.loginPage_Paint);
            // 
            // loginBut
            // 
            this.loginBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.loginBut.FlatAppearance.BorderSize = 2;
            this.loginBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.loginBut.Location = new System.Drawing.Point(487, 103);
            this.loginBut.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.loginBut.Name = "loginBut";
            this.loginBut.Size = new System.Drawing.Size(99, 30);
            this.loginBut.TabIndex = 20;
            this.loginBut.Text = "Login";
            this.loginBut.UseVisualStyleBackColor = true;
            this.loginBut.Click += new System.EventHandler(this.loginButton_Click);
            // 
            // pwdLabel
            // 
            this.pwdLabel.AutoSize = true;
            this.pwdLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.pwdLabel.ForeColor = System.Drawing.Color.Gray;
            this.pwdLabel.Location = new System.Drawing.Point(20, 80);
            this.pwdLabel.Name = "pwdLabel";
            this.pwdLabel.Size = new System.Drawing.Size(66, 17);
            this.pwdLabel.TabIndex = 19;
            this.pwdLabel.Text = "Password";
            // 
            // usernameLabel
            // 
            this.usernameLabel.AutoSize = true;
            this.usernameLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.usernameLabel.ForeColor = System.Drawing.Color.Gray;
            this.usernameLabel.Location = new System.Drawing.Point(20, 20);
            this.usernameLabel.Name = "usernameLabel";
            this.usernameLabel.Size = new System.Drawing.Size(70, 17);
            this.usernameLabel.TabIndex = 18;
            this.usernameLabel.Text = "Username";
            // 
            // pwdText
            // 
            this.pwdText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pwdText.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.pwdText.ForeColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.pwdText.Location = new System.Drawing.Point(40, 110);
            this.pwdText.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.pwdText.Name = "pwdText";
            this.pwdText.PasswordChar = '*';
            this.pwdText.Size = new System.Drawing.Size(340, 18);
            this.pwdText.TabIndex = 17;
            this.pwdText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pwdText_KeyDown);
            // 
            // userText
            // 
            this.userText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.userText.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.userText.ForeColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.userText.Location = new System.Drawing.Point(40, 50);
            this.userText.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.userText.Name = "userText";
            this.userText.Size = new System.Drawing.Size(340, 18);
            this.userText.TabIndex = 16;
            // 
            // serverPage
            // 
            this.serverPage.Controls.Add(this.proxyCheck);
            this.serverPage.Controls.Add(this.proxySection);
            this.serverPage.Controls.Add(this.SSLCheck);
            this.serverPage.Controls.Add(this.portLabel);
            this.serverPage.Controls.Add(this.serverLabel);
            this.serverPage.Controls.Add(this.portText);
            this.serverPage.Controls.Add(this.serverText);
            this.serverPage.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.serverPage.Location = new System.Drawing.Point(4, 54);
            this.serverPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.serverPage.Name = "serverPage";
            this.serverPage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.serverPage.Size = new System.Drawing.Size(592, 305);
            this.serverPage.TabIndex = 3;
            this.serverPage.Tag = "Domain & Proxy";
            this.serverPage.Text = "Server";
            this.serverPage.UseVisualStyleBackColor = true;
            this.serverPage.Paint += new System.Windows.Forms.PaintEventHandler(this.serverPage_Paint);
            // 
            // proxyCheck
            // 
            this.proxyCheck.AutoSize = true;
            this.proxyCheck.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.proxyCheck.Location = new System.Drawing.Point(20, 80);
            this.proxyCheck.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.proxyCheck.Name = "proxyCheck";
            this.proxyCheck.Size = new System.Drawing.Size(128, 21);
            this.proxyCheck.TabIndex = 18;
            this.proxyCheck.Text = "Use proxy server";
            this.proxyCheck.UseVisualStyleBackColor = true;
            this.proxyCheck.CheckedChanged += new System.EventHandler(this.proxyCheck_CheckedChanged);
            // 
            // proxySection
            // 
            this.proxySection.Controls.Add(this.proxyPortLabel);
            this.proxySection.Controls.Add(this.proxyPortText);
            this.proxySection.Controls.Add(this.proxyValidateCheck);
            this.proxySection.Controls.Add(this.proxyPwdLabel);
            this.proxySection.Controls.Add(this.proxyPwdText);
            this.proxySection.Controls.Add(this.proxyUserLabel);
            this.proxySection.Controls.Add(this.proxyUserText);
            this.proxySection.Controls.Add(this.proxySrvLabel);
            this.proxySection.Controls.Add(this.proxyServerText);
            this.proxySection.Enabled = false;
            this.proxySection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.proxySection.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.proxySection.Location = new System.Drawing.Point(19, 113);
            this.proxySection.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.proxySection.Name = "proxySection";
            this.proxySection.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.proxySection.Size = new System.Drawing.Size(563, 184);
            this.proxySection.TabIndex = 17;
            this.proxySection.TabStop = false;
            this.proxySection.Paint += new System.Windows.Forms.PaintEventHandler(this.proxySection_Paint);
            // 
            // proxyPortLabel
            // 
            this.proxyPortLabel.AutoSize = true;
            this.proxyPortLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.proxyPortLabel.ForeColor = System.Drawing.Color.Black;
            this.proxyPortLabel.Location = new System.Drawing.Point(440, 20);
            this.proxyPortLabel.Name = "proxyPortLabel";
            this.proxyPortLabel.Size = new System.Drawing.Size(34, 17);
            this.proxyPortLabel.TabIndex = 23;
            this.proxyPortLabel.Text = "Port";
            // 
            // proxyPortText
            // 
            this.proxyPortText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.proxyPortText.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.proxyPortText.ForeColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.proxyPortText.Location = new System.Drawing.Point(460, 50);
            this.proxyPortText.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.proxyPortText.Name = "proxyPortText";
            this.proxyPortText.ShortcutsEnabled = false;
            this.proxyPortText.Size = new System.Drawing.Size(45, 18);
            this.proxyPortText.TabIndex = 22;
            this.proxyPortText.Text = "80";
            // 
            // proxyValidateCheck
            // 
            this.proxyValidateCheck.AutoSize = true;
            this.proxyValidateCheck.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.proxyValidateCheck.Location = new System.Drawing.Point(10, 80);
            this.proxyValidateCheck.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.proxyValidateCheck.Name = "proxyValidateCheck";
            this.proxyValidateCheck.Size = new System.Drawing.Size(79, 21);
            this.proxyValidateCheck.TabIndex = 21;
            this.proxyValidateCheck.Text = "Validate ";
            this.proxyValidateCheck.UseVisualStyleBackColor = true;
            this.proxyValidateCheck.CheckedChanged += new System.EventHandler(this.proxyValidateCheck_CheckedChanged);
            // 
            // proxyPwdLabel
            // 
            this.proxyPwdLabel.AutoSize = true;
            this.proxyPwdLabel.BackColor = System.Drawing.SystemColors.Control;
            this.proxyPwdLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.proxyPwdLabel.ForeColor = System.Drawing.Color.Gray;
            this.proxyPwdLabel.Location = new System.Drawing.Point(30, 140);
            this.proxyPwdLabel.Name = "proxyPwdLabel";
            this.proxyPwdLabel.Size = new System.Drawing.Size(66, 17);
            this.proxyPwdLabel.TabIndex = 20;
            this.proxyPwdLabel.Text = "Password";
            // 
            // proxyPwdText
            // 
            this.proxyPwdText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.proxyPwdText.Enabled = false;
            this.proxyPwdText.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.proxyPwdText.ForeColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.proxyPwdText.Location = new System.Drawing.Point(120, 140);
            this.proxyPwdText.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.proxyPwdText.Name = "proxyPwdText";
            this.proxyPwdText.PasswordChar = '*';
            this.proxyPwdText.ShortcutsEnabled = false;
            this.proxyPwdText.Size = new System.Drawing.Size(130, 18);
            this.proxyPwdText.TabIndex = 19;
            // 
            // proxyUserLabel
            // 
            this.proxyUserLabel.AutoSize = true;
            this.proxyUserLabel.BackColor = System.Drawing.SystemColors.Control;
            this.proxyUserLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.proxyUserLabel.ForeColor = System.Drawing.Color.Gray;
            this.proxyUserLabel.Location = new System.Drawing.Point(30, 110);
            this.proxyUserLabel.Name = "proxyUserLabel";
            this.proxyUserLabel.Size = new System.Drawing.Size(70, 17);
            this.proxyUserLabel.TabIndex = 18;
            this.proxyUserLabel.Text = "Username";
            // 
            // proxyUserText
            // 
            this.proxyUserText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.proxyUserText.Enabled = false;
            this.proxyUserText.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.proxyUserText.ForeColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.proxyUserText.Location = new System.Drawing.Point(120, 110);
            this.proxyUserText.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.proxyUserText.Name = "proxyUserText";
            this.proxyUserText.ShortcutsEnabled = false;
            this.proxyUserText.Size = new System.Drawing.Size(130, 18);
            this.proxyUserText.TabIndex = 17;
            // 
            // proxySrvLabel
            // 
            this.proxySrvLabel.AutoSize = true;
            this.proxySrvLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.proxySrvLabel.ForeColor = System.Drawing.Color.Black;
            this.proxySrvLabel.Location = new System.Drawing.Point(10, 20);
            this.proxySrvLabel.Name = "proxySrvLabel";
            this.proxySrvLabel.Size = new System.Drawing.Size(83, 17);
            this.proxySrvLabel.TabIndex = 14;
            this.proxySrvLabel.Text = "Proxy Server";
            // 
            // proxyServerText
            // 
            this.proxyServerText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.proxyServerText.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.proxyServerText.ForeColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.proxyServerText.Location = new System.Drawing.Point(30, 50);
            this.proxyServerText.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.proxyServerText.Name = "proxyServerText";
            this.proxyServerText.ShortcutsEnabled = false;
            this.proxyServerText.Size = new System.Drawing.Size(400, 18);
            this.proxyServerText.TabIndex = 13;
            // 
            // SSLCheck
            // 
            this.SSLCheck.AutoSize = true;
            this.SSLCheck.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.SSLCheck.Location = new System.Drawing.Point(536, 49);
            this.SSLCheck.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.SSLCheck.Name = "SSLCheck";
            this.SSLCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SSLCheck.Size = new System.Drawing.Size(50, 21);
            this.SSLCheck.TabIndex = 16;
            this.SSLCheck.Text = "SSL";
            this.SSLCheck.UseVisualStyleBackColor = true;
            this.SSLCheck.CheckedChanged += new System.EventHandler(this.SSLCheck_CheckedChanged);
            // 
            // portLabel
            // 
            this.portLabel.AutoSize = true;
            this.portLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.portLabel.ForeColor = System.Drawing.Color.Black;
            this.portLabel.Location = new System.Drawing.Point(450, 20);
            this.portLabel.Name = "portLabel";
            this.portLabel.Size = new System.Drawing.Size(34, 17);
            this.portLabel.TabIndex = 13;
            this.portLabel.Text = "Port";
            // 
            // serverLabel
            // 
            this.serverLabel.AutoSize = true;
            this.serverLabel.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.serverLabel.ForeColor = System.Drawing.Color.Black;
            this.serverLabel.Location = new System.Drawing.Point(20, 20);
            this.serverLabel.Name = "serverLabel";
            this.serverLabel.Size = new System.Drawing.Size(46, 17);
            this.serverLabel.TabIndex = 12;
            this.serverLabel.Text = "Server";
            // 
            // portText
            // 
            this.portText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.portText.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.portText.ForeColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.portText.Location = new System.Drawing.Point(470, 50);
            this.portText.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.portText.Name = "portText";
            this.portText.ShortcutsEnabled = false;
            this.portText.Size = new System.Drawing.Size(45, 18);
            this.portText.TabIndex = 11;
            this.portText.Text = "80";
            // 
            // serverText
            // 
            this.serverText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.serverText.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.serverText.ForeColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.serverText.Location = new System.Drawing.Point(40, 50);
            this.serverText.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.serverText.Name = "serverText";
            this.serverText.ShortcutsEnabled = false;
            this.serverText.Size = new System.Drawing.Size(400, 18);
            this.serverText.TabIndex = 10;
            // 
            // applyBut
            // 
            this.applyBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.applyBut.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.applyBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.applyBut.Location = new System.Drawing.Point(506, 378);
            this.applyBut.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.applyBut.Name = "applyBut";
            this.applyBut.Size = new System.Drawing.Size(100, 34);
            this.applyBut.TabIndex = 19;
            this.applyBut.Text = "Apply";
            this.applyBut.UseVisualStyleBackColor = true;
            this.applyBut.Click += new System.EventHandler(this.applyBut_Click);
            // 
            // saveBut
            // 
            this.saveBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.saveBut.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.saveBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.saveBut.Location = new System.Drawing.Point(296, 378);
            this.saveBut.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.saveBut.Name = "saveBut";
            this.saveBut.Size = new System.Drawing.Size(100, 34);
            this.saveBut.TabIndex = 19;
            this.saveBut.Text = "Save";
            this.saveBut.UseVisualStyleBackColor = true;
            this.saveBut.Click += new System.EventHandler(this.saveBut_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl1.Controls.Add(this.serverPage);
            this.tabControl1.Controls.Add(this.loginPage);
            this.tabControl1.Controls.Add(this.settingPage);
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tabControl1.HotTrack = true;
            this.tabControl1.ItemSize = new System.Drawing.Size(192, 50);
            this.tabControl1.Location = new System.Drawing.Point(10, 8);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.RightToLeftLayout = true;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(600, 363);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl1.TabIndex = 1;
            this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem);
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // SCSMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 424);
            this.Controls.Add(this.applyBut);
            this.Controls.Add(this.saveBut);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.closeBut);
            this.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SCSMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ObbeTor";
            this.Activated += new System.EventHandler(this.SCSMain_Activated);
            this.Load += new System.EventHandler(this.SCSMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SCSMain_KeyDown);
            this.settingPage.ResumeLayout(false);
            this.settingPage.PerformLayout();
            this.loginPage.ResumeLayout(false);
            this.loginPage.PerformLayout();
            this.serverPage.ResumeLayout(false);
            this.serverPage.PerformLayout();
            this.proxySection.ResumeLayout(false);
            this.proxySection.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region private member

        /// <summary>
        /// One slice of the usage pie: its legend label, its size as a percent of quota (0 to 100),
        /// and its fill color.
        /// </summary>
        struct PieInfo
        {
            public string desc;
            public float percentage;
            public Color color;
            public PieInfo(string d, float p, Color c)
            {
                desc = d;
                percentage = p;
                color = c;
            }
        }

        /// <summary>
        /// Index 0 is the whole circle for total quota, 1 is used space and 2 is recycle-bin space;
        /// loginPage_Paint depends on this order. All percentages start at 0 until usage is loaded.
        /// </summary>
        private PieInfo[] thePieInfo = new PieInfo[] {
            new PieInfo(SCSStrings.pie_usage_total, 0.0F, Color.LightGray),
            new PieInfo(SCSStrings.pie_usage_used, 0.0F, Color.FromArgb(0, 146, 185)),
            new PieInfo(SCSStrings.pie_usage_recycle, 0.0F, Color.DarkGray)
        };

        /// <summary>
        /// The three workers form a chain. loginWorker runs first, its completion starts
        /// getUsageWorker, and a successful usage reply starts getLevelWorker. Only the last two
        /// accept CancelAsync.
        /// </summary>
        private BackgroundWorker getUsageWorker = new BackgroundWorker(),
                                 loginWorker = new BackgroundWorker(),
                                 getLevelWorker = new BackgroundWorker();

        #endregion

        
        #region constructor

        /// <summary>
        /// Wires the workers to their handlers, puts the version into the window title, and swaps
        /// designer texts for localized strings. The chosen texts for applyBut and loginBut decide
        /// later which branch their click handlers take.
        /// </summary>
        public SCSMain()
        {
            InitializeComponent();
            this.Text = "ObbeTor - " + SCSglobals.version;
            getUsageWorker.DoWork += new DoWorkEventHandler(worker_getUsage);
            getUsageWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_getUsageCompleted);
            getUsageWorker.WorkerSupportsCancellation = true;
            loginWorker.DoWork += new DoWorkEventHandler(worker_login);
            loginWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_loginCompleted);
            getLevelWorker.DoWork += new DoWorkEventHandler(worker_getLevel);
            getLevelWorker.WorkerSupportsCancellation = true;
            // Selects "∞" so the combo never starts blank.
            daysComb.SelectedIndex = 0;
            saveBut.Text = SCSStrings.button_save;
            closeBut.Text = SCSStrings.button_close;
            // On first run applyBut reads "Next", and applyBut_Click treats that text as the
            // tutorial mode.
            if (Settings.Default.isFirstTime)
            {
                applyBut.Text = SCSStrings.button_next;
            }
            else
            {
                applyBut.Text = SCSStrings.button_apply;
            }
            serverLabel.Text = SCSStrings.label_server;
            portLabel.Text = SCSStrings.label_port;
            proxyCheck.Text = SCSStrings.check_proxy;
            proxySrvLabel.Text = SCSStrings.label_proxyServer;
            proxyPortLabel.Text = SCSStrings.label_port;
            proxyUserLabel.Text = SCSStrings.label_username;
            proxyPwdLabel.Text = SCSStrings.label_password;
            proxyValidateCheck.Text = SCSStrings.check_proxyValidate;
            serverPage.Text = SCSStrings.label_server;
            serverPage.Tag = SCSStrings.label_serverPageTag;
            usernameLabel.Text = SCSStrings.label_username;
            pwdLabel.Text = SCSStrings.label_password;
            // loginButton_Click compares this text with button_login to choose between logging in
            // and logging out.
            if (Settings.Default.isLogin)
            {
                loginBut.Text = SCSStrings.button_logout;
            }
            else
            {
                loginBut.Text = SCSStrings.button_login;
            }
            loginPage.Text = SCSStrings.label_loginPage;
            loginPage.Tag = SCSStrings.label_loginPageTag;
            uploadLabel.Text = SCSStrings.label_defaultFolder;
            folderSelectBut.Text = SCSStrings.button_chooseFolder;
            promptDirCheck.Text = SCSStrings.check_promptDir;
            codeCheck.Text = SCSStrings.check_passcode;
            expireLabel.Text = SCSStrings.label_expirePrefix;
            dayLabel.Text = SCSStrings.label_expireSuffix;
            settingPage.Text = SCSStrings.label_settingPage;
            settingPage.Tag = SCSStrings.label_settingPageTag;
            // Clears closeMain so a flag still set from an earlier run cannot make
            // SCSMain_Activated close the window at once.
            Settings.Default.closeMain = false;
            Settings.Default.Save();
        }

        #endregion
        #region event handler

        /// <summary>
        /// Showing the box reloads the saved passcode. Hiding it blanks the text, so saveSettings
        /// never sees a stale value while the box is off.
        /// </summary>
        private void codeCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (codeCheck.Checked)
            {
                passcodeText.Visible = true;
                passcodeText.Text = Settings.Default.passCode;
            }
            else
            {
                passcodeText.Visible = false;
                passcodeText.Text = "";
            }
            // Forces settingPage_Paint, which draws the passcode border only while the box is
            // visible, so the border appears or vanishes with it.
            settingPage.Refresh();
        }

        private void closeBut_Click(object sender, EventArgs e)
        {
            //changes in setting page have been already saved, so do nothing and close only
            this.Close();
        }

        /// <summary>
        /// The button text picks the branch. For login, it locks the inputs and checks network and
        /// field formats before starting loginWorker. Each failed check calls logoutStates, which
        /// unlocks the controls again and also resets the preferences. For logout, it cancels
        /// pending workers and ends the session on the server if online, or only locally if
        /// offline.
        /// </summary>
        private void loginButton_Click(object sender, EventArgs e)
        {
            SCSglobals.SCSLogger("login start", (int)SCSglobals.LogLevel.INFO);
            if (loginBut.Text == SCSStrings.button_login)
            {
                //check settings
                this.UseWaitCursor = true;
                userText.Enabled = false;
                pwdText.Enabled = false;
                serverText.Enabled = false;
                portText.Enabled = false;
                SSLCheck.Enabled = false;
                proxyCheck.Enabled = false;
                proxySection.Enabled = false;
                loginBut.Enabled = false;
                // The DID setting is serialized text, so this is a substring test on the whole
                // text rather than a match per entry.
                if (Settings.Default.DID != null && Settings.Default.DID.Contains(userText.Text))
                {
                    Settings.Default.needDID = true;
                }
                Settings.Default.Save();
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    // All four connection fields are required; the proxy host and port are checked
                    // only when proxyCheck is ticked.
                    if ((userText.Text=="") || (pwdText.Text=="") || (serverText.Text=="") || (portText.Text==""))
                    {
                        MessageBox.Show(SCSStrings.login_error_not_fill_all);
                        logoutStates();
                        return;
                    }
                    // The server must match either the address pattern or the IP pattern from
                    // SCSglobals; failing both rejects it.
                    if (!SCSglobals.addrReg.IsMatch(serverText.Text) && !SCSglobals.IPReg.IsMatch(serverText.Text))
                    {
                        MessageBox.Show(SCSStrings.login_error_server_format);
                        logoutStates();
                        return;
                    }
                    if (proxyCheck.Checked && !SCSglobals.addrReg.IsMatch(proxyServerText.Text) && !SCSglobals.IPReg.IsMatch(proxyServerText.Text))
                    {
                        MessageBox.Show(SCSStrings.login_error_proxy_server_format);
                        logoutStates();
                        return;
                    }
                    if (!SCSglobals.portReg.IsMatch(portText.Text))
                    {
                        MessageBox.Show(SCSStrings.login_error_port_format);
                        logoutStates();
                        return;
                    }
                    if (proxyCheck.Checked && !SCSglobals.portReg.IsMatch(proxyPortText.Text))
                    {
                        MessageBox.Show(SCSStrings.login_error_proxy_port_format);
                        logoutStates();
                        return;
                    }
                    if (!SCSglobals.accountReg.IsMatch(userText.Text))
                    {
                        MessageBox.Show(SCSStrings.login_error_account_format);
                        logoutStates();
                        return;
                    }
                    // The disabled button and boxes keep a second start away while the worker
                    // runs, and RunWorkerAsync throws if the worker is already busy.
                    loginWorker.RunWorkerAsync();
                }
                else
                {
                    MessageBox.Show(SCSStrings.error_no_network);
                    logoutStates();
                }
            }
            else
            {
                // cancel the work if the user is logout
                if (getUsageWorker.IsBusy)
                {
                    // CancelAsync only sets CancellationPending; a request already in flight still
                    // runs to its end.
                    getUsageWorker.CancelAsync();
                }
                if (getLevelWorker.IsBusy)
                {
                    getLevelWorker.CancelAsync();
                }
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    submitLogout();
                    this.Refresh();
                }
                else
                {
                    // Offline logout only forgets the session locally, and logoutStates saves and
                    // resets the rest.
                    Settings.Default.isLogin = false;
                    Settings.Default.sid = "";
                    Settings.Default.Save();
                    logoutStates();
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Sends the logout request carrying the session and resets the GUI before reading the
        /// reply. The server's retCode picks between a success notice and the server's own message.
        /// The stored sid is cleared whether the request succeeds or throws a WebException.
        /// </summary>
        private void submitLogout()
        {
            SCSglobals.SCSLogger("logout start", (int)SCSglobals.LogLevel.INFO);
            if (NetworkInterface.GetIsNetworkAvailable() == true)
            {
                string getAPI = apiScheme() + Settings.Default.baseURL + "/auth/logout";
                string method = "GET";
                string thePostData = "";
                HttpWebRequest mReq = SCSglobals.generateHttpReq(getAPI, method, thePostData, true);
                // logout gui states, once the request carries the session it ends
                logoutStates();
                // A null request means SCSglobals could not build one. logoutStates has already
                // cleared sid and isLogin, so returning here still leaves the client logged out.
                if (mReq == null)
                {
                    return;
                }
                try
                {
                    using (WebResponse response = mReq.GetResponse())
                    {
                        Settings.Default.sid = "";
                        Settings.Default.Save();
                        var theResponseStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                        var jsonReturn = theResponseStream.ReadToEnd();
                        var js = new JavaScriptSerializer();
                        // The reply must be a JSON object carrying retCode and retMsg. The cast
                        // and the key lookups throw if it is not, and only WebException is caught
                        // below.
                        var data = (Dictionary<string, object>)js.DeserializeObject(jsonReturn);
                        // retCode is compared as text, so a number 0 and a string "0" both count
                        // as success.
                        if (data["retCode"].ToString() == "0")
                        {
                            MessageBox.Show(SCSStrings.message_logout);
                        }
                        else
                        {
                            MessageBox.Show(data["retMsg"].ToString());
                        }
                    }
                    // A second GetResponse sends nothing: it returns the same response, closed again here.
                    mReq.GetResponse().Close();
                }
                catch (WebException e)
                {
                    Settings.Default.sid = "";
                    Settings.Default.Save();
                    logoutStates();
                    // Shows only the WebException status name, such as a timeout or connection
                    // failure, without details.
                    MessageBox.Show(e.Status.ToString());
                }
            }
            else
            {
                logoutStates();
                Settings.Default.sid = "";
                Settings.Default.Save();
                MessageBox.Show(SCSStrings.message_logout);
            }
        }

        /// <summary>
        /// Runs on a worker thread and leaves a string-like result for worker_getUsageCompleted.
        /// That result is "initialErr" when no request could be built, the retCode for success and
        /// for the listed special codes, the server's retMsg for other codes, or the exception
        /// message on a WebException.
        /// </summary>
        private void worker_getUsage(object sender, DoWorkEventArgs e)
        {
            SCSglobals.SCSLogger("(API)get usage", (int)SCSglobals.LogLevel.INFO);
            string getAPI = apiScheme() + Settings.Default.baseURL + "/stat/usage";
            string method = "GET";
            string thePostData = "";
            HttpWebRequest mReq = SCSglobals.generateHttpReq(getAPI, method, thePostData, true);
            if (mReq == null)
            {
                e.Result = "initialErr"; //Error while initializing http request
                return;
            }

            try
            {
                using (WebResponse response = mReq.GetResponse())
                {
                    var theResponseStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                    var jsonReturn = theResponseStream.ReadToEnd();
                    var js = new JavaScriptSerializer();
                    var data = (Dictionary<string, Object>)js.DeserializeObject(jsonReturn);
                    SCSglobals.SCSLogger("(API)get usage return message - " + data["retMsg"], (int)SCSglobals.LogLevel.DEBUG);

                    if (data["retCode"].ToString() == "0")
                    {
                        SCSglobals.SCSLogger("(API)get usage success", (int)SCSglobals.LogLevel.INFO);
                        // The level fetch is started from inside this worker, so it runs only
                        // after a successful usage reply.
                        getLevelWorker.RunWorkerAsync();
                        object usage;
                        // usageStat is optional: without it the pie keeps its old values, but the
                        // result is still "0".
                        if (data.TryGetValue("usageStat", out usage)) {
                            SCSglobals.usage stat = js.ConvertToType<SCSglobals.usage>(usage);
                            // With quota 1000, fileUsage 250 and recycleBinUsage 50, the slices
                            // become 100, 25 and 5 percent.
                            thePieInfo[0].percentage = 100;
                            // Both slices are stored as percents of quota. A zero quota gives a
                            // float division result of infinity or NaN rather than an exception.
                            thePieInfo[1].percentage = stat.fileUsage / stat.quota * 100;
                            thePieInfo[2].percentage = stat.recycleBinUsage / stat.quota * 100;
                            // Raw figures are saved too, because loginPage_Paint formats its
                            // legend from Settings and not from thePieInfo.
                            Settings.Default.quota = stat.quota;
                            Settings.Default.fileUsage = stat.fileUsage;
                            Settings.Default.recycleBinUsage = stat.recycleBinUsage;
                            Settings.Default.Save();
                        }
                        // The raw retCode object is passed on, and the completion handler compares
                        // it through ToString.
                        e.Result = data["retCode"];
                    }
                    else if (data["retCode"].ToString() == "-24" || data["retCode"].ToString() == "20" || data["retCode"].ToString() == "-40" || data["retCode"].ToString() == "18" || data["retCode"].ToString() == "19" || data["retCode"].ToString() == "22" || data["retCode"].ToString() == "-53" || data["retCode"].ToString() == "-54")
                    {
                        //"20", "No Device to register, please try again", "-40", "User ID or Device ID are not allowed (register a tablet when my devType is phone)", "18, 19": [LoginLock:device is locked], "-24", ===session expired
                        e.Result = data["retCode"];    
                    }
                    else
                    {
                        // Other failure codes pass on the server's message text, which the
                        // completion handler shows as is.
                        e.Result = data["retMsg"];
                    }
                }
            }
            catch (WebException err)
            {
                SCSglobals.SCSLogger("(API)get usage catch error message - " + err.Message, (int)SCSglobals.LogLevel.ERROR);
                e.Result = err.Message;

            }
            // Checked only after the request has finished. Setting e.Cancel makes the completion
            // handler take its cancelled branch and skip reading e.Result.
            if (getUsageWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Runs on the window's thread. It ends the wait cursor and reacts to each result code: "0"
        /// repaints the pie, codes for session or key problems log out locally, and some codes let
        /// the user choose between logging out (Yes) and closing the window (No).
        /// </summary>
        private void worker_getUsageCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.UseWaitCursor = false;
            if (!e.Cancelled)
            {
				// e.Result may hold a number or a string, so every branch compares its text form.
				if (e.Result.ToString()=="0")
                {
                    loginPage.Refresh();
                }
                else if (e.Result.ToString()=="22")
                {
                    DialogResult ask = MessageBox.Show(SCSStrings.retcode_mk_waiting, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                    if (ask == DialogResult.Yes)
                    {
                        Settings.Default.sid = "";
                        Settings.Default.isLogin = false;
                        Settings.Default.Save();
                        logoutStates();
                    }
                    else if (ask == DialogResult.No)
                    {
                        this.Close();
                    }
                }
                else if (e.Result.ToString()=="-53")
                {
                    DialogResult ask = MessageBox.Show(SCSStrings.retcode_mk_invalid, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                    if (ask == DialogResult.Yes)
                    {
                        Settings.Default.sid = "";
                        Settings.Default.isLogin = false;
                        Settings.Default.Save();
                        logoutStates();
                    }
                    else if (ask == DialogResult.No)
                    {
                        this.Close();
                    }
                }
                else if (e.Result.ToString()=="-54")
                {
                    MessageBox.Show(SCSStrings.retcode_mk_required);
                    Settings.Default.sid = "";
                    Settings.Default.isLogin = false;
                    Settings.Default.Save();
                    logoutStates();
                }
                else if (e.Result.ToString()=="-24")
                {
                    MessageBox.Show(SCSStrings.retcode_session_expire);
                    Settings.Default.sid = "";
                    Settings.Default.isLogin = false;
                    Settings.Default.Save();
                    logoutStates();
                }
                else if (e.Result.ToString()=="18" || e.Result.ToString()=="19")
                {
                    //"18, 19": [LoginLock:device is locked], 
                    DialogResult ask = MessageBox.Show(SCSStrings.retcode_device_not_allow, SCSStrings.dialog_title_warning, MessageBoxButtons.YesNo);
                    if (ask == DialogResult.Yes)
                    {
                        Settings.Default.sid = "";
                        Settings.Default.isLogin = false;
                        Settings.Default.Save();
                        logoutStates();
                    }
                    else if (ask == DialogResult.No)
                    {
                        this.Close();
                    }
                }
                else if (e.Result.ToString()=="-40" || e.Result.ToString() =="20")
                {
                    //"20", "No Device to register, please try again", "-40", "User ID or Device ID are not allowed (register a tablet when my devType is phone)",
                    MessageBox.Show(SCSStrings.retcode_no_device);
                    Settings.Default.sid = "";
                    Settings.Default.isLogin = false;
                    // DID holds a serialized list of "username|..." entries. Only the first entry
                    // whose part before '|' equals the stored username is removed. The break is
                    // needed because removing inside a foreach would make the next step of the
                    // loop throw.
                    List<string> reged = new List<string>();
                    if (Settings.Default.DID != null)
                    {
                        reged = SCSglobals.Deserialize<List<string>>(Settings.Default.DID);
                    }
                    foreach (string item in reged)
                    {
                        string[] entry = item.Split('|');
                        if (entry[0] == Settings.Default.username)
                        {
                            reged.Remove(item);
                            break;
                        }
                    }
                    // The list is written back even when empty, so the next login finds no entry
                    // for this user and registers a device again.
                    Settings.Default.DID = SCSglobals.Serialize(reged);
                    Settings.Default.Save();
                    logoutStates();
                }
                else if (e.Result.ToString() == "initialErr")
                {
                    MessageBox.Show("Error on initializing http request");
                }
                else
                {
                    // Any other result is a server message or an exception text, shown as it is.
                    MessageBox.Show(e.Result as string);
                }
            }
            else
            {
                getUsageWorker.CancelAsync();   // Cancellation must happens after Complete
            }
        }

        /// <summary>
        /// Picks one of three start modes. A stored login restores the logged-in controls, opens
        /// the account tab and fetches usage if a network is present. A first run enters the
        /// tutorial. Otherwise the controls are reset to logged-out and the account tab is shown.
        /// </summary>
        private void SCSMain_Load(object sender, EventArgs e)
        {
            if (Settings.Default.isLogin)
            {
                loginStates();
                tabControl1.SelectedIndex = 1;
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    getUsageWorker.RunWorkerAsync();
                }
            }
            else
            {
                if (Settings.Default.isFirstTime)
                {
                    applyBut.Text = SCSStrings.button_next;
                    // During the tutorial applyBut alone moves the user on, so the other buttons
                    // stay hidden until worker_loginCompleted shows them again.
                    loginBut.Visible = false;
                    saveBut.Visible = false;
                    closeBut.Visible = false;

                    // Opens the tab the tutorial reached. Step 0 locks both later pages. Step 1
                    // restores the saved connection values and locks only the settings page. Other
                    // step values match no case and leave every page enabled.
                    tabControl1.SelectedIndex = Settings.Default.tutorialStep;
                    switch (Settings.Default.tutorialStep)
                    {
                        case 0:
                            loginPage.Enabled = false;
                            settingPage.Enabled = false;
                            break;
                        case 1:
                            serverText.Text = Settings.Default.server;
                            portText.Text = Settings.Default.port;
                            SSLCheck.Checked = Settings.Default.useSSL;
                            proxyCheck.Checked = Settings.Default.useProxy;
                            userText.Text = Settings.Default.userDisplayName;
                            if (proxyCheck.Checked)
                            {
                                proxyServerText.Text = Settings.Default.proxyServer;
                                proxyPortText.Text = Settings.Default.proxyPort;
                                proxyValidateCheck.Checked = Settings.Default.useProxyValidate;
                                if (proxyValidateCheck.Checked)
                                {
                                    proxyUserText.Text = Settings.Default.proxyUser;
                                    proxyPwdText.Text = Settings.Default.proxyPwd;
                                }
                            }
                            settingPage.Enabled = false;
                            break;
                    }
                }
                else
                {
                    logoutStates();
                    tabControl1.SelectedIndex = 1;
                }
            }
        }

        /// <summary>
        /// Toggling SSL overwrites the port with 443 or 80, which drops any custom port typed
        /// earlier.
        /// </summary>
        private void SSLCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (SSLCheck.Checked)
            {
                portText.Text = "443";
            }
            else
            {
                portText.Text = "80";
            }
        }
        /// <summary>
        /// Unticking the proxy also unticks proxy validation, and that handler then disables the
        /// proxy username and password boxes.
        /// </summary>
        private void proxyCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (proxyCheck.Checked)
            {
                proxySection.Enabled = true;
            }
            else
            {
                proxySection.Enabled = false;
                proxyValidateCheck.Checked = false;
            }
        }

        /// <summary>
        /// Draws the usage pie and its legend only while logged in, then draws the text-box borders
        /// and the page frame. The circle has center (110, 220) and radius 70, so its box is 140 by
        /// 140 at (40, 150). Legend rows sit at y = 210, 240 and 270.
        /// </summary>
        private void loginPage_Paint(object sender, PaintEventArgs e)
        {
            if (Settings.Default.isLogin)
            {
                float perc1, perc2;
                perc1 = 0;
                perc2 = 0;
                float diameter = 70;
                int mX = 110;
                int mY = 220;
                float theX = mX - diameter;
                float theY = mY - diameter;
                float width = diameter * 2;
                float height = diameter * 2;

                Graphics g = e.Graphics;

                for (int i = 0; i < thePieInfo.Length; i++)
                {
                    System.Drawing.Font f;
                    // A new brush per slice in that slice's color. Cases 0 and 2 replace it with
                    // black or dim gray for their text, while case 1 writes its text in the slice
                    // color.
                    Brush mbrush = new SolidBrush(thePieInfo[i].color);
                    f = new System.Drawing.Font("微軟正黑體", 10F);
                    switch (i)
                    {
                        case 0:
                            Rectangle rect0 = new Rectangle((int)(width + 80), (int)(theY + 30 * i + 60), 20, 20);
                            g.FillRectangle(mbrush, rect0);
                            // The total slice is a full 360° circle painted first, so the later
                            // slices sit on top of it.
                            g.FillPie(mbrush, theX, theY, width, height, 0, 360);
                            mbrush = new SolidBrush(Color.Black);
                            Rectangle txtRect0 = new Rectangle((int)(width + 110), (int)(theY + 30 * i + 60), 300, 20);
                            // The stored quota is multiplied by 1024 before humanize_filesize
                            // formats it; the other two legend lines do the same.
                            g.DrawString(SCSStrings.pie_usage_total + ": " + SCSglobals.humanize_filesize((ulong)(1024*Settings.Default.quota)), f, mbrush, txtRect0);
                            break;
                        case 1:
                            Rectangle rect1 = new Rectangle((int)(width + 100), (int)(theY + 30 * i + 60), 20, 20);
                            g.FillRectangle(mbrush, rect1);
                            perc1 = thePieInfo[1].percentage;
                            // Used space starts at 0° and sweeps percent × 3.6 degrees, so 25
                            // percent covers 0° to 90°, measured clockwise as GDI+ draws it.
                            g.FillPie(mbrush, theX, theY, width, height, 0, perc1 / 100 * 360);
                            Rectangle txtRect1 = new Rectangle((int)(width + 130), (int)(theY + 30 * i + 60), 300, 20);
                            // The percent is recomputed from Settings with two decimals: 250 /
                            // 1000 × 100 gives "25.00".
                            g.DrawString(SCSStrings.pie_usage_used + ": " + SCSglobals.humanize_filesize((ulong)(1024*Settings.Default.fileUsage)) + " (" + (Settings.Default.fileUsage / Settings.Default.quota * 100).ToString("0.00") + "% )", f, mbrush, txtRect1);
                            break;
                        case 2:
                            Rectangle rect2 = new Rectangle((int)(width + 100), (int)(theY + 30 * i + 60), 20, 20);
                            g.FillRectangle(mbrush, rect2);
                            perc1 = thePieInfo[1].percentage;
                            perc2 = thePieInfo[2].percentage;
                            // The recycle slice starts where the used slice ends: with 25 and 5
                            // percent it covers 90° to 108°.
                            g.FillPie(mbrush, theX, theY, width, height, perc1 / 100 * 360, perc2 / 100 * 360);
                            mbrush = new SolidBrush(Color.DimGray);
                            Rectangle txtRect2 = new Rectangle((int)(width + 130), (int)(theY + 30 * i + 60), 300, 20);
                            g.DrawString(SCSStrings.pie_usage_recycle + ": " + SCSglobals.humanize_filesize((ulong)(1024*Settings.Default.recycleBinUsage)) + " (" + (Settings.Default.recycleBinUsage / Settings.Default.quota * 100).ToString("0.00") + "% )", f, mbrush, txtRect2);
                            break;
                    }
                }
            }
            //Draw border
            SCSglobals.drawBorder(new Rectangle(userText.Location, userText.Size), e.Graphics);
            // The text boxes have BorderStyle None, so each page's Paint handler draws their
            // outlines itself.
            SCSglobals.drawBorder(new Rectangle(pwdText.Location, pwdText.Size), e.Graphics);
            // Draw the border of Tab page
            SCSglobals.drawBorder(new Rectangle(new Point(3, 3), new Size(loginPage.Size.Width - 6, loginPage.Size.Height - 6)), e.Graphics, Color.FromArgb(0, 146, 185));
        }

        private void uFolder_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Settings.Default.closeMain)
            {
                Settings.Default.closeMain = false;
                Settings.Default.Save();
                this.Close();
            }
        }

        /// <summary>
        /// Opens the folder chooser only when a network is present. The dialog may change dirID and
        /// dirPath in Settings, so the previous pair is kept and put back on any result other than
        /// OK. On OK the text box shows the new path.
        /// </summary>
        private void folderSelectBut_Click(object sender, EventArgs e)
        {
            SCSglobals.SCSLogger("choose folder for uploader", (int)SCSglobals.LogLevel.INFO);
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                using (UploadFolder dirForm = new UploadFolder())
                {
                    int prevDirID = Settings.Default.dirID;
                    string prevDirPath = Settings.Default.dirPath;
                    if (dirForm.ShowDialog() == DialogResult.OK)
                    {
                        chosenFolderText.Text = Settings.Default.dirPath;
                    }
                    else
                    {
                        Settings.Default.dirID = prevDirID;
                        Settings.Default.dirPath = prevDirPath;
                    }
                }
            }
            else
            {
                MessageBox.Show(SCSStrings.error_no_network);
            }
        }

        /// <summary>
        /// Blocks a switch to any disabled page; this is how the tutorial keeps later steps out of
        /// reach.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            e.Cancel = !(e.TabPage.Enabled);
        }

        /// <summary>
        /// Saves through the same rules as Apply, then closes the window.
        /// </summary>
        private void saveBut_Click(object sender, EventArgs e)
        {
            this.saveSettings();
            this.Close();
        }

        private void SCSMain_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see Escape even when a child control has focus.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Paints each tab of the owner-drawn strip. The selected tab gets a blue gradient and
        /// white text. Tabs past tutorialStep get a white background and light gray text, and the
        /// rest a gray gradient. Each tab shows three strings: its step number, the page Text as a
        /// title, and the page Tag as a subtitle.
        /// </summary>
        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            System.Drawing.Font mFont;
            string tabTitle;
            Brush mBrush;
            Rectangle tabBackground = e.Bounds;
            StringFormat sf = new StringFormat();
            if (tabControl1.SelectedIndex == e.Index)
            {   
                mBrush = new SolidBrush(Color.White);
                SCSglobals.vDrawLineGradient(e.Graphics, 0.001, Color.FromArgb(0,146,185), 255, 150, 255, tabBackground);
            }
            else
            {
                // After the first login tutorialStep is 3, so all indexes 0 to 2 count as
                // available and no tab is greyed.
                if (e.Index > Settings.Default.tutorialStep)
                {
                    //not avaliable
                    mBrush = new SolidBrush(Color.LightGray);
                    e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
                }
                else
                {
                    // avaliable
                    mBrush = new SolidBrush(Color.Gray);
                    SCSglobals.vDrawLineGradient(e.Graphics, 0.001, Color.LightGray, 255, 0, 200, tabBackground);
                }
            }
            // The step number is the index plus one: the account tab, index 1, shows "2".
            tabTitle = (e.Index+1).ToString();
            mFont = new System.Drawing.Font(e.Font.FontFamily, 20, FontStyle.Bold);
            tabBackground = e.Bounds;
            Rectangle numBackground = new Rectangle(tabBackground.X + 10, e.Bounds.Y + 5, 20, 40);
            sf.Alignment = StringAlignment.Center;
            e.Graphics.DrawString(tabTitle, mFont, mBrush, numBackground, sf);

            tabTitle = tabControl1.TabPages[e.Index].Text;
            mFont = new System.Drawing.Font(e.Font.FontFamily, 12, FontStyle.Bold);
            tabBackground = e.Bounds;
            Rectangle txtBackground = new Rectangle(tabBackground.X + 32, e.Bounds.Y + 5, 130, 20);
            sf.Alignment = StringAlignment.Near;
            e.Graphics.DrawString(tabTitle, mFont, mBrush, txtBackground, sf);
            
            // The subtitle comes from Tag, which the constructor sets to a localized string for
            // each page.
            tabTitle = tabControl1.TabPages[e.Index].Tag as string;
            mFont = new System.Drawing.Font(e.Font.FontFamily, 10, FontStyle.Regular);
            tabBackground = e.Bounds;
            Rectangle subBackground = new Rectangle(tabBackground.X + 35, e.Bounds.Y + 25, 130, 18);
            sf.Alignment = StringAlignment.Near;
            e.Graphics.DrawString(tabTitle, mFont, mBrush, subBackground, sf);
            
            sf.Dispose();
            mBrush.Dispose();
            if (e.Index == tabControl1.SelectedIndex)
            {
                mFont.Dispose();
            }
        }

        /// <summary>
        /// Outlines the server and port boxes and draws a frame 3 pixels inside the page edge.
        /// </summary>
        private void serverPage_Paint(object sender, PaintEventArgs e)
        {
            SCSglobals.drawBorder(new Rectangle(serverText.Location, serverText.Size), e.Graphics);
            SCSglobals.drawBorder(new Rectangle(portText.Location, portText.Size), e.Graphics);
            SCSglobals.drawBorder(new Rectangle(portText.Location, portText.Size), e.Graphics);
            // Draw the border of Tab page
            SCSglobals.drawBorder(new Rectangle(new Point(3, 3), new Size(this.serverPage.Size.Width - 6, this.serverPage.Size.Height - 6)), e.Graphics, Color.FromArgb(0, 146, 185));
        }

        /// <summary>
        /// The passcode outline is drawn only while the box is visible, matching the refresh in
        /// codeCheck_CheckedChanged.
        /// </summary>
        private void settingPage_Paint(object sender, PaintEventArgs e)
        {
            SCSglobals.drawBorder(new Rectangle(chosenFolderText.Location, chosenFolderText.Size), e.Graphics);
            if (passcodeText.Visible == true)
            {
                SCSglobals.drawBorder(new Rectangle(passcodeText.Location, passcodeText.Size), e.Graphics);
            }
            // Draw the border of Tab page
            SCSglobals.drawBorder(new Rectangle(new Point(3, 3), new Size(this.settingPage.Size.Width - 6, this.settingPage.Size.Height - 6)), e.Graphics, Color.FromArgb(0, 146, 185));
        }

        /// <summary>
        /// These boxes are children of proxySection, so their locations, and thus these outlines,
        /// are in the group box's coordinates.
        /// </summary>
        private void proxySection_Paint(object sender, PaintEventArgs e)
        {
            SCSglobals.drawBorder(new Rectangle(proxyServerText.Location, proxyServerText.Size), e.Graphics);
            SCSglobals.drawBorder(new Rectangle(proxyPortText.Location, proxyPortText.Size), e.Graphics);
            SCSglobals.drawBorder(new Rectangle(proxyUserText.Location, proxyUserText.Size), e.Graphics);
            SCSglobals.drawBorder(new Rectangle(proxyPwdText.Location, proxyPwdText.Size), e.Graphics);
        }

        /// <summary>
        /// The proxy username and password are editable only while validation is ticked.
        /// </summary>
        private void proxyValidateCheck_CheckedChanged(object sender, EventArgs e)
        {
            if(proxyValidateCheck.Checked)
            {
                proxyUserText.Enabled = true;
                proxyPwdText.Enabled = true;
            }
            else
            {
                proxyUserText.Enabled = false;
                proxyPwdText.Enabled = false;
            }
        }
        #endregion

        #region private member function
        /// <summary>
        /// Reads the saved useSSL flag, not the checkbox, so worker_login saves useSSL before
        /// building its URL.
        /// </summary>
        private static string apiScheme()
        {
            return Settings.Default.useSSL ? "https://" : "http://";
        }

        /// <summary>
        /// Saves whichever group of fields is editable in the current mode. Logged out, the
        /// connection, proxy and username fields are saved, since those are the ones the user can
        /// change. Logged in, only the upload preferences are saved. The password box is never
        /// stored here.
        /// </summary>
        private void saveSettings()
        {
            if (!Settings.Default.isLogin)
            {
                Settings.Default.server = serverText.Text;
                Settings.Default.port = portText.Text;
                Settings.Default.useSSL = SSLCheck.Checked;
                Settings.Default.useProxy = proxyCheck.Checked;
                Settings.Default.proxyServer = proxyServerText.Text;
                Settings.Default.proxyPort = proxyPortText.Text;
                Settings.Default.useProxyValidate = proxyValidateCheck.Checked;
                Settings.Default.proxyUser = proxyUserText.Text;
                Settings.Default.proxyPwd = proxyPwdText.Text;
                Settings.Default.username = userText.Text;
            }
            else
            {
                Settings.Default.promptUploadDir = promptDirCheck.Checked;
                Settings.Default.usePasscode = codeCheck.Checked;
                if (codeCheck.Checked)
                {
                    // An empty passcode is refused. Both the stored flag and the checkbox are
                    // turned off, and unticking the checkbox fires its handler, which hides and
                    // clears the box.
                    if (passcodeText.Text == "")
                    {
                        MessageBox.Show(SCSStrings.setting_passcode_empty);
                        Settings.Default.usePasscode = false;
                        codeCheck.Checked = false;
                    }
                    else
                    {
                        Settings.Default.passCode = passcodeText.Text;
                    }
                }
                // Item 0 is "∞" and is stored as -1. The other items are their own day counts,
                // parsed as base-10 integers; text that is no number keeps the stored expiry.
                short days;
                if (daysComb.SelectedIndex == 0)
                {
                    Settings.Default.expireDays = -1;
                }
                else if (Int16.TryParse(daysComb.Text, out days))
                {
                    Settings.Default.expireDays = days;
                }
            }
            // One Save serves both branches.
            Settings.Default.Save();
        }
        #endregion

        /// <summary>
        /// When the button reads "Next" it drives the tutorial. On the server page it saves the
        /// connection fields, unlocks the account page and records step 1. On the account page it
        /// runs the same checks and login as loginButton_Click. When the button reads "Apply" it
        /// only saves, without closing.
        /// </summary>
        private void applyBut_Click(object sender, EventArgs e)
        {
            if(applyBut.Text==SCSStrings.button_next)
            {
                if (tabControl1.SelectedIndex == 0)
                { 
                    //save into setting
                    this.saveSettings();
                    //enable next tab
                    loginPage.Enabled = true;
                    // loginPage is enabled on the line above first because tabControl1_Selecting
                    // cancels any move to a disabled page.
                    Settings.Default.tutorialStep = tabControl1.SelectedIndex = 1;
                    Settings.Default.tutorialStep = 1;
                    Settings.Default.Save();
                }
                else if (tabControl1.SelectedIndex == 1)
                {
                    //login
                    //check settings
                    this.UseWaitCursor = true;
                    userText.Enabled = false;
                    pwdText.Enabled = false;
                    serverText.Enabled = false;
                    portText.Enabled = false;
                    SSLCheck.Enabled = false;
                    proxyCheck.Enabled = false;
                    proxySection.Enabled = false;
                    // applyBut, not loginBut, is locked here. logoutStates unlocks applyBut again
                    // while isFirstTime is set, so a failed check gives it back.
                    applyBut.Enabled = false;
                    if (Settings.Default.DID != null && Settings.Default.DID.Contains(userText.Text))
                    {
                        Settings.Default.needDID = true;
                    }
                    Settings.Default.Save();
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        if ((userText.Text == "") || (pwdText.Text == "") || (serverText.Text == "") || (portText.Text == ""))
                        {
                            MessageBox.Show(SCSStrings.login_error_not_fill_all);
                            logoutStates();
                            return;
                        }
                        if (!SCSglobals.addrReg.IsMatch(serverText.Text) && !SCSglobals.IPReg.IsMatch(serverText.Text))
                        {
                            MessageBox.Show(SCSStrings.login_error_server_format);
                            logoutStates();
                            return;
                        }
                        if (proxyCheck.Checked && !SCSglobals.addrReg.IsMatch(proxyServerText.Text) && !SCSglobals.IPReg.IsMatch(proxyServerText.Text))
                        {
                            MessageBox.Show(SCSStrings.login_error_proxy_server_format);
                            logoutStates();
                            return;
                        }
                        if (!SCSglobals.portReg.IsMatch(portText.Text))
                        {
                            MessageBox.Show(SCSStrings.login_error_port_format);
                            logoutStates();
                            return;
                        }
                        if (proxyCheck.Checked && !SCSglobals.portReg.IsMatch(proxyPortText.Text))
                        {
                            MessageBox.Show(SCSStrings.login_error_proxy_port_format);
                            logoutStates();
                            return;
                        }
                        if (!SCSglobals.accountReg.IsMatch(userText.Text))
                        {
                            MessageBox.Show(SCSStrings.login_error_account_format);
                            logoutStates();
                            return;
                        }
                        // The button stays disabled while the worker runs, so a second click
                        // cannot restart it.
                        loginWorker.RunWorkerAsync();
                    }
                    else
                    {
                        MessageBox.Show(SCSStrings.error_no_network);
                        logoutStates();
                    }
                }
            }
            else
            {
                this.saveSettings();
            }
        }

        /// <summary>
        /// A fixed upload folder can be chosen only when the user is not asked at each upload.
        /// </summary>
        private void promptDirCheck_CheckedChanged(object sender, EventArgs e)
        {
            if(promptDirCheck.Checked)
            {
                folderSelectBut.Enabled = false;
            }
            else
            {
                folderSelectBut.Enabled = true;
            }
        }

        /// <summary>
        /// Puts the window in logged-in mode: connection and account fields are locked and the
        /// preference controls unlocked. It also recomputes the pie from the stored usage and
        /// refills every control from Settings. It is called after Load finds a stored session and
        /// after a successful login.
        /// </summary>
        private void loginStates()
        {
            serverLabel.Enabled = false;
            portLabel.Enabled = false;
            proxySrvLabel.Enabled = false;
            proxyPortLabel.Enabled = false;
            loginBut.Enabled = true;
            serverText.Enabled = false;
            portText.Enabled = false;
            SSLCheck.Enabled = false;
            proxyCheck.Enabled = false;
            proxySection.Enabled = false;
            userText.Enabled = false;
            pwdText.Enabled = false;
            promptDirCheck.Enabled = true;
            codeCheck.Enabled = true;
            if (codeCheck.Checked)
            {
                passcodeText.Enabled = true;
            }
            daysComb.Enabled = true;
            // Percentages come from the stored raw usage, so the pie can be drawn before the usage
            // fetch returns.
            thePieInfo[2].percentage = Settings.Default.recycleBinUsage / Settings.Default.quota * 100;
            thePieInfo[1].percentage = Settings.Default.fileUsage / Settings.Default.quota * 100;
            thePieInfo[0].percentage = 100;
            this.Refresh();


            serverText.Text = Settings.Default.server;
            portText.Text = Settings.Default.port;
            SSLCheck.Checked = Settings.Default.useSSL;
            proxyCheck.Checked = Settings.Default.useProxy;
            proxyServerText.Text = Settings.Default.proxyServer;
            proxyPortText.Text = Settings.Default.proxyPort;
            proxyValidateCheck.Checked = Settings.Default.useProxyValidate;
            proxyUserText.Text = Settings.Default.proxyUser;
            proxyPwdText.Text = Settings.Default.proxyPwd;
            userText.Text = Settings.Default.userDisplayName;
            loginBut.Text = SCSStrings.button_logout;
            promptDirCheck.Checked = Settings.Default.promptUploadDir;
            // The folder button is first disabled and then enabled only when prompting is off,
            // matching promptDirCheck_CheckedChanged.
            folderSelectBut.Enabled = false;
            if(promptDirCheck.Checked==false)
            {
                folderSelectBut.Enabled = true;
            }
            chosenFolderText.Text = Settings.Default.dirPath;
            // Ticking codeCheck fires its handler, which shows the box and loads the passcode; the
            // assignment below sets the same text again.
            codeCheck.Checked = Settings.Default.usePasscode;
            if (codeCheck.Checked)
            {
                passcodeText.Text = Settings.Default.passCode;
            }
            int index = Settings.Default.expireDays;
            // Maps a stored day count to its combo index, for example 7 to index 3 and -1 to index
            // 0 ("∞"). Any other count matches no case and keeps the current selection.
            switch(index)
            {
                case -1:
                    daysComb.SelectedIndex = 0;
                    break;
                case 1:
                    daysComb.SelectedIndex = 1;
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
        /// Puts the window in logged-out mode and resets the session. Connection fields are
        /// unlocked, preferences are locked and reset to defaults, and stored usage is zeroed. The
        /// session flags are cleared and saved. Every failed login check also ends here, so a
        /// rejected attempt clears the preferences too. Finally it re-enables whichever button
        /// started the action, chosen by isFirstTime.
        /// </summary>
        private void logoutStates()
        {

            serverLabel.Enabled = true;
            portLabel.Enabled = true;
            proxySrvLabel.Enabled = true;
            proxyPortLabel.Enabled = true;
            serverText.Enabled = true;
            portText.Enabled = true;
            SSLCheck.Enabled = true;
            proxyCheck.Enabled = true;
            userText.Enabled = true;
            pwdText.Enabled = true;
            promptDirCheck.Enabled = false;
            folderSelectBut.Enabled = false;
            codeCheck.Enabled = false;
            if (codeCheck.Checked)
            {
                passcodeText.Enabled = false;
            }
            daysComb.Enabled = false;
            thePieInfo[1].percentage = 0;
            thePieInfo[0].percentage = 0;
            Settings.Default.fileUsage = 0;
            Settings.Default.quota = 0;

            serverText.Text = Settings.Default.server;
            portText.Text = Settings.Default.port;
            SSLCheck.Checked = Settings.Default.useSSL;
            proxyCheck.Checked = Settings.Default.useProxy;
            // The proxy section and credential boxes are enabled from the checkbox states at this
            // point, before the proxy values below are reloaded.
            if (proxyCheck.Checked)
            {
                proxySection.Enabled = true;
            }
            if(proxyValidateCheck.Checked)
            {
                proxyUserText.Enabled = true;
                proxyPwdText.Enabled = true;
            }
            proxyServerText.Text = Settings.Default.proxyServer;
            proxyPortText.Text = Settings.Default.proxyPort;
            proxyValidateCheck.Checked = Settings.Default.useProxyValidate;
            proxyUserText.Text = Settings.Default.proxyUser;
            proxyPwdText.Text = Settings.Default.proxyPwd;
            userText.Text = Settings.Default.userDisplayName;
            loginBut.Text = SCSStrings.button_login;
            // Chained assignments set the stored value and the control together. Ticking
            // promptDirCheck fires its handler, which disables the folder button.
            promptDirCheck.Checked = Settings.Default.promptUploadDir = true;
            chosenFolderText.Text = Settings.Default.dirPath = "/";
            Settings.Default.dirID = 0;
            // Unticking codeCheck fires its handler, which hides and blanks the passcode box.
            codeCheck.Checked = Settings.Default.usePasscode = false;
            passcodeText.Text = Settings.Default.passCode = "";
            Settings.Default.expireDays = -1;
            daysComb.SelectedIndex = 0;

            Settings.Default.isLogin = false;
            Settings.Default.sid = "";
            Settings.Default.needDID = false;
            Settings.Default.Save();

            // The wait cursor set by the login paths ends here on every failure route.
            this.UseWaitCursor = false;
            if (Settings.Default.isFirstTime)
            {
                applyBut.Enabled = true;
            }
            else
            {
                loginBut.Enabled = true;
            }
            this.Refresh();
        }

        /// <summary>
        /// Runs on a worker thread. It saves the connection fields so that apiScheme and baseURL
        /// reflect what was typed, then posts the password. On success it saves the session id and
        /// owner and sets e.Result to "login". Any failure shows a message and cancels, so
        /// worker_loginCompleted calls logoutStates.
        /// </summary>
        private void worker_login(object sender, DoWorkEventArgs e)
        {
            SCSglobals.SCSLogger("(API)post login", (int)SCSglobals.LogLevel.INFO);
            // The worker runs off the window's thread, so the fields are read, and its boxes
            // shown, on that thread through Invoke.
            string server = "", port = "", user = "", pwd = "";
            bool ssl = false;
            this.Invoke(new MethodInvoker(() => { server = serverText.Text; port = portText.Text; user = userText.Text; pwd = pwdText.Text; ssl = SSLCheck.Checked; }));
            // With server "host", port "443" and user "user1", baseURL becomes
            // "host:443/web.php/1/user1".
            Settings.Default.baseURL = server + ":" + port + "/web.php/1/" + user;
            Settings.Default.username = user;
            Settings.Default.port = port;
            Settings.Default.useSSL = ssl;
            Settings.Default.server = server;
            Settings.Default.Save();

            if (ssl)
            {
                // The callback is process-wide on ServicePointManager, so it affects every later
                // HttpWebRequest in the process. It accepts a server certificate only when the SSL
                // policy check reports no error.
                ServicePointManager.ServerCertificateValidationCallback = (se, cert, chain, sslerror) =>
                {
                    return sslerror == SslPolicyErrors.None;
                };
            }
            else
            {
                // Without SSL the callback is removed, so any later HTTPS request falls back to
                // default validation.
                ServicePointManager.ServerCertificateValidationCallback = null;
            }
            string getAPI = apiScheme() + Settings.Default.baseURL + "/auth/login";
            string method = "POST";
            // EscapeDataString percent-encodes the password, so "a&b" is sent as "a%26b" and
            // cannot split the form fields.
            string thePostData = "userPwd=" + Uri.EscapeDataString(pwd) + "&deviceType=outlook";
            HttpWebRequest mReq = SCSglobals.generateHttpReq(getAPI, method, thePostData, false);
            if (mReq == null)
            {
                // Cancelling sends worker_loginCompleted to logoutStates, which unlocks the inputs
                // again.
                e.Cancel = true;
                return;
            }

            try
            {
                HttpWebResponse response = (HttpWebResponse)mReq.GetResponse();
                var theResponseStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                var jsonReturn = theResponseStream.ReadToEnd();
                var js = new JavaScriptSerializer();
                var data = (Dictionary<string, object>)js.DeserializeObject(jsonReturn);
                SCSglobals.SCSLogger("(API)post login return message - " + data["retMsg"], (int)SCSglobals.LogLevel.DEBUG);

                if (data["retCode"].ToString() == "0")
                {
                    // When the server names an owner, that name replaces the typed one in username
                    // and baseURL, while the typed name is kept for display. The DID match after
                    // login uses the owner name.
                    if (data.ContainsKey("owner"))
                    {
                        Settings.Default.username = data["owner"].ToString();
                        Settings.Default.userDisplayName = user;
                        Settings.Default.baseURL = server + ":" + port + "/web.php/1/" + data["owner"].ToString();
                    }
                    else
                    {
                        Settings.Default.username = user;
                        Settings.Default.userDisplayName = user;
                    }
                    SCSglobals.SCSLogger("(API)post login success", (int)SCSglobals.LogLevel.INFO);
                    // sid is the session token that the later requests carry; generateHttpReq is
                    // called with true for those requests.
                    Settings.Default.sid = data["sid"].ToString();
                    Settings.Default.isLogin = true;
                    Settings.Default.Save();
                    e.Result = "login";
                }
                else
                {
                    // MessageBox is shown on the window's thread through Invoke, because this code
                    // runs on the worker thread.
                    this.Invoke(new MethodInvoker(() => MessageBox.Show(data["retMsg"].ToString())));
                    e.Cancel = true;
                }
                mReq.GetResponse().Close();
            }
            catch (WebException err)
            {
                this.Invoke(new MethodInvoker(() => MessageBox.Show("Message: " + err.Message)));
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs on the window's thread. After a successful login it finishes the tutorial on first
        /// run, then switches to logged-in mode. Next it either fetches usage at once or first
        /// registers this device, depending on whether DID already holds an entry for the user. A
        /// cancelled run resets everything through logoutStates.
        /// </summary>
        private void worker_loginCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.UseWaitCursor = false;
            if (!e.Cancelled)
            {
                if ("login" == (e.Result as string))
                {
                    if (Settings.Default.isFirstTime)
                    {
                        MessageBox.Show(SCSStrings.message_login_successed_first);
                        // Step 3 is past every tab index, so tabControl1_DrawItem shows all tabs
                        // as available from now on.
                        Settings.Default.tutorialStep = 3;
                        settingPage.Enabled = true;
                        tabControl1.SelectedIndex = 2;
                        Settings.Default.isFirstTime = false;
                        loginBut.Visible = true;
                        closeBut.Visible = true;
                        saveBut.Visible = true;
                        // In the tutorial flow applyBut still reads "Next" and was locked by
                        // applyBut_Click, so it is unlocked before it is renamed to Apply.
                        if (applyBut.Text == SCSStrings.button_next)
                        {
                            applyBut.Enabled = true;
                        }
                        else
                        {
                            loginBut.Enabled = true;
                        }
                        applyBut.Text = SCSStrings.button_apply;

                    }
                    else
                    {
                        MessageBox.Show(SCSStrings.message_login_successed);
                    }
                    // The password is never kept in the box after a successful login.
                    pwdText.Text = "";
                    loginStates();
                    // A device is registered only when the DID list holds no entry for the
                    // username. Otherwise usage is fetched at once.
                    if (!string.IsNullOrEmpty(Settings.Default.DID) && SCSglobals.Deserialize<List<string>>(Settings.Default.DID).Exists(d => d.Split('|')[0] == Settings.Default.username))
                    {
                        getUsageWorker.RunWorkerAsync();
                    }
                    else
                    {
                        // regDID signals failure with an "err: " prefix in its return text. A
                        // reply containing "uri", in any case, clears needDID. Usage is fetched
                        // after any reply that is not a failure.
                        string regRet = SCSglobals.regDID();
                        if (regRet.Contains("err: "))
                        {
                            MessageBox.Show(regRet.Replace("err: ", "") + ", " + SCSStrings.message_cannot_reg_device);
                            logoutStates();
                        }
                        else
                        {
                            if (regRet.ToLower().Contains("uri"))
                            {
                                Settings.Default.needDID = false;
                                getUsageWorker.RunWorkerAsync();
                            }
                            else
                            {
                                getUsageWorker.RunWorkerAsync(); // get user's usage anyway
                            }
                        }
                    }
                }
            }
            else
            {
                logoutStates();
            }
        }

        /// <summary>
        /// Closes the window when it is reactivated while closeMain is set, clearing and saving the
        /// flag first so it acts once.
        /// </summary>
        private void SCSMain_Activated(object sender, EventArgs e)
        {
            if (Settings.Default.closeMain)
            {
                Settings.Default.closeMain = false;
                Settings.Default.Save();
                this.Close();
            }
        }

        private void pwdText_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the password box acts like clicking Login.
            if (e.KeyCode == Keys.Enter)
            {
                // This goes through loginButton_Click even in the tutorial, where loginBut is
                // hidden; its text still reads Login there, so the login branch runs.
                loginButton_Click(null, null);
            }
        }

        /// <summary>
        /// Runs on a worker thread started by worker_getUsage. It fetches the user level and stores
        /// the file-link and public-link policies in Settings. A non-zero retCode is shown through
        /// Invoke, and a WebException is only logged.
        /// </summary>
        private void worker_getLevel(object sender, DoWorkEventArgs e)
        {
            SCSglobals.SCSLogger("(API)get user level", (int)SCSglobals.LogLevel.INFO);
            string getAPI = apiScheme() + Settings.Default.baseURL + "/info/level";
            string method = "GET";
            string thePostData = "";
            HttpWebRequest mReq = SCSglobals.generateHttpReq(getAPI, method, thePostData, true);
            if (mReq == null)
            {
                // Nothing observes this worker's completion, so a cancel here only ends the work
                // quietly.
                e.Cancel = true;
                return;
            }

            try
            {
                HttpWebResponse response = (HttpWebResponse)mReq.GetResponse();
                var theResponseStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                var jsonReturn = theResponseStream.ReadToEnd();
                var js = new JavaScriptSerializer();
                var data = (Dictionary<string, object>)js.DeserializeObject(jsonReturn);
                SCSglobals.SCSLogger("(API)get user level return message - " + data["retMsg"], (int)SCSglobals.LogLevel.DEBUG);

                if (data["retCode"].ToString() == "0")
                {
                    SCSglobals.SCSLogger("(API)get user level success", (int)SCSglobals.LogLevel.INFO);
                    object level;
                    if (data.TryGetValue("level", out level))
                    {
                        SCSglobals.userLevel lv = js.ConvertToType<SCSglobals.userLevel>(level);
                        Settings.Default.fileLinkPolicy = lv.fileLinkGenerationPolicy;
                        Settings.Default.publicLinkPolicy = lv.publicLinkGenerationPolicy;
                        Settings.Default.Save();
                    }
                }
                else
                {
                    this.Invoke(new MethodInvoker(() => MessageBox.Show("get user level - return message: " + data["retMsg"])));
                }
                mReq.GetResponse().Close();
            }
            catch (WebException err)
            {
                // Network errors are logged and not shown, so the user sees no message when the
                // level fetch fails.
                SCSglobals.SCSLogger("(API)get user level catched error - " + err.Message, (int)SCSglobals.LogLevel.ERROR);
            }
        }
    }
}
