/*
 * Asks for a folder name and returns it through the public input field. The designer gives Done
 * DialogResult OK, so its Click handler fills input before the dialog closes with OK. Cancel
 * closes with Cancel and leaves input unchanged.
 */
using System;

namespace TelteTia
{
    public class newFolder : System.Windows.Forms.Form
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button cancelBut;
        private System.Windows.Forms.Button doneBut;
        private System.Windows.Forms.TextBox folderNameText;
        /// <summary>
        /// This stays empty unless Done is clicked. After Done it always holds text, because an
        /// empty box falls back to the default name.
        /// </summary>
        public string input = "";

        public newFolder()
        {
            InitializeComponent();
            this.Text = SCSStrings.winTitle_newFolderName;
            this.folderNameText.Text = SCSStrings.text_default_folder_name;
        }

        private void doneBut_Click(object sender, EventArgs e)
        {
            if (this.folderNameText.Text != "")
                input = this.folderNameText.Text;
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
            this.folderNameText = new System.Windows.Forms.TextBox();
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
            // folderNameText
            // 
            this.folderNameText.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.folderNameText.Location = new System.Drawing.Point(20, 20);
            this.folderNameText.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.folderNameText.Name = "folderNameText";
            this.folderNameText.Size = new System.Drawing.Size(334, 25);
            this.folderNameText.TabIndex = 2;
            // 
            // newFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 91);
            this.Controls.Add(this.folderNameText);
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
}
