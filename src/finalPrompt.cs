/*
 * Shows a dialog for the link expiry in days and an optional password. It loads both from
 * Properties.Settings.Default and writes them back only when Done accepts them. The constructor
 * and the Load handler each fill the controls, and the check box shows or hides the password box.
 * A repaint draws a border around that box while it is visible, because its own border style is
 * None.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelteTia
{
    public class finalPrompt : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label expireLabel;
        private System.Windows.Forms.Label dayLabel;
        private System.Windows.Forms.CheckBox passcodeCheck;
        private System.Windows.Forms.TextBox passcodeText;
        private System.Windows.Forms.Button doneBut;
        private System.Windows.Forms.Button cancelBut;
        /// <summary>
        /// Items ∞, 1, 3, 7, 15 and 30 sit at indices 0 to 5. The default drop-down style also lets
        /// the user type a number, which Done parses from Text.
        /// </summary>
        private ComboBox daysComb;

        public finalPrompt()
        {
            this.InitializeComponent();
            this.Text = SCSStrings.winTitle_finalPrompt;
            this.cancelBut.Text = SCSStrings.button_Cancel;
            this.doneBut.Text = SCSStrings.button_done;
            this.passcodeCheck.Text = SCSStrings.check_passcode;
            this.expireLabel.Text = SCSStrings.label_expirePrefix;
            this.dayLabel.Text = SCSStrings.label_expireSuffix;
            this.doneBut.FlatAppearance.BorderSize = 2;
            this.doneBut.FlatAppearance.BorderColor = Color.FromArgb(0, 146, 185);
            // InitializeComponent has already attached the CheckedChanged handler, so this
            // assignment runs it whenever the value changes.
            this.passcodeCheck.Checked = Properties.Settings.Default.usePasscode;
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
            // Refresh repaints the form, so finalPrompt_Paint adds or drops the border along with
            // the box.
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
                // The text is stored even when the box is unchecked, so a hidden password stays
                // saved next to usePasscode = false.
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
        /// Runs after the constructor. It fills the password text even when the box is unchecked,
        /// then selects the combo item matching the saved expiry.
        /// </summary>
        private void finalPrompt_Load(object sender, EventArgs e)
        {
            passcodeCheck.Checked = Properties.Settings.Default.usePasscode;
            passcodeText.Text = Properties.Settings.Default.passCode;
            int expDay = Properties.Settings.Default.expireDays;

            // A stored 15 selects index 4. The values 0 and 2, and any count without a case, leave
            // no item selected. In that case Done keeps the stored value unless the user picks or
            // types one.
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
        /// The box is framed by passing its location and size to SCSglobals.drawBorder on the
        /// form's Graphics.
        /// </summary>
        private void finalPrompt_Paint(object sender, PaintEventArgs e)
        {
            if(passcodeText.Visible)
                SCSglobals.drawBorder(new Rectangle(passcodeText.Location, passcodeText.Size), e.Graphics);
        }

        #endregion New UI Func
        /// <summary>
        /// The designer also gives this button DialogResult Cancel, so the dialog returns Cancel
        /// and no setting is written.
        /// </summary>
        private void cancelBut_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region for Windows Form Designer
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
            this.doneBut = new System.Windows.Forms.Button();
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
            // doneBut
            // 
            this.doneBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.doneBut.FlatAppearance.BorderSize = 2;
            this.doneBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.doneBut.Location = new System.Drawing.Point(154, 138);
            this.doneBut.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.doneBut.Name = "doneBut";
            this.doneBut.Size = new System.Drawing.Size(100, 34);
            this.doneBut.TabIndex = 4;
            this.doneBut.Text = "Done";
            this.doneBut.UseVisualStyleBackColor = true;
            this.doneBut.Click += new System.EventHandler(this.doneBut_Click);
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
            this.Controls.Add(this.doneBut);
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
}
