namespace TelteTia
{
    partial class LinkInsertion
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("ObbeTor");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinkInsertion));
            this.filesTree = new System.Windows.Forms.TreeView();
            this.closeBut = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip_fileLink = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.getLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip_all = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.publicLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getLinkToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.linkBut = new System.Windows.Forms.Button();
            this.fileLinkBut = new System.Windows.Forms.Button();
            this.publicBut = new System.Windows.Forms.Button();
            this.contextMenuStrip_publicURL = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.publicURLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip_fileLink.SuspendLayout();
            this.contextMenuStrip_all.SuspendLayout();
            this.contextMenuStrip_publicURL.SuspendLayout();
            this.SuspendLayout();
            // 
            // filesTree
            // 
            this.filesTree.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.filesTree.ForeColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.filesTree.Location = new System.Drawing.Point(20, 18);
            this.filesTree.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.filesTree.Name = "filesTree";
            treeNode1.Name = "Node0";
            treeNode1.NodeFont = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            treeNode1.Text = "ObbeTor";
            this.filesTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.filesTree.Size = new System.Drawing.Size(314, 458);
            this.filesTree.TabIndex = 0;
            this.filesTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.filesTree_AfterCollapse);
            this.filesTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.filesTree_AfterExpand);
            this.filesTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.filesTree_NodeMouseClick);
            // 
            // closeBut
            // 
            this.closeBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.closeBut.FlatAppearance.BorderSize = 2;
            this.closeBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.closeBut.Location = new System.Drawing.Point(234, 486);
            this.closeBut.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.closeBut.Name = "closeBut";
            this.closeBut.Size = new System.Drawing.Size(100, 34);
            this.closeBut.TabIndex = 3;
            this.closeBut.Text = "Close";
            this.closeBut.UseVisualStyleBackColor = true;
            this.closeBut.Click += new System.EventHandler(this.close_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // contextMenuStrip_fileLink
            // 
            this.contextMenuStrip_fileLink.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.getLinkToolStripMenuItem});
            this.contextMenuStrip_fileLink.Name = "contextMenuStrip_fileLink";
            this.contextMenuStrip_fileLink.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuStrip_fileLink.Size = new System.Drawing.Size(119, 26);
            // 
            // getLinkToolStripMenuItem
            // 
            this.getLinkToolStripMenuItem.Name = "getLinkToolStripMenuItem";
            this.getLinkToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.getLinkToolStripMenuItem.Text = "Get link";
            this.getLinkToolStripMenuItem.Click += new System.EventHandler(this.getLinkToolStripMenuItem_Click);
            // 
            // contextMenuStrip_all
            // 
            this.contextMenuStrip_all.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.publicLinkToolStripMenuItem,
            this.getLinkToolStripMenuItem1});
            this.contextMenuStrip_all.Name = "contextMenuStrip_all";
            this.contextMenuStrip_all.Size = new System.Drawing.Size(153, 70);
            // 
            // publicLinkToolStripMenuItem
            // 
            this.publicLinkToolStripMenuItem.Name = "publicLinkToolStripMenuItem";
            this.publicLinkToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.publicLinkToolStripMenuItem.Text = "Public Link";
            this.publicLinkToolStripMenuItem.Click += new System.EventHandler(this.publicLinkToolStripMenuItem_Click);
            // 
            // getLinkToolStripMenuItem1
            // 
            this.getLinkToolStripMenuItem1.Name = "getLinkToolStripMenuItem1";
            this.getLinkToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.getLinkToolStripMenuItem1.Text = "Get Link";
            this.getLinkToolStripMenuItem1.Click += new System.EventHandler(this.getLinkToolStripMenuItem_Click);
            // 
            // linkBut
            // 
            this.linkBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.linkBut.FlatAppearance.BorderSize = 2;
            this.linkBut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.linkBut.Location = new System.Drawing.Point(27, 680);
            this.linkBut.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.linkBut.Name = "linkBut";
            this.linkBut.Size = new System.Drawing.Size(133, 43);
            this.linkBut.TabIndex = 4;
            this.linkBut.Text = "File Link";
            this.linkBut.UseVisualStyleBackColor = true;
            // 
            // fileLinkBut
            // 
            this.fileLinkBut.Enabled = false;
            this.fileLinkBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.fileLinkBut.FlatAppearance.BorderSize = 2;
            this.fileLinkBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.fileLinkBut.Location = new System.Drawing.Point(18, 486);
            this.fileLinkBut.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.fileLinkBut.Name = "fileLinkBut";
            this.fileLinkBut.Size = new System.Drawing.Size(100, 34);
            this.fileLinkBut.TabIndex = 5;
            this.fileLinkBut.Text = "File Link";
            this.fileLinkBut.UseVisualStyleBackColor = true;
            this.fileLinkBut.Click += new System.EventHandler(this.fileLinkBut_Click);
            // 
            // publicBut
            // 
            this.publicBut.Enabled = false;
            this.publicBut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 146, 185);
            this.publicBut.FlatAppearance.BorderSize = 2;
            this.publicBut.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.publicBut.Location = new System.Drawing.Point(126, 486);
            this.publicBut.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.publicBut.Name = "publicBut";
            this.publicBut.Size = new System.Drawing.Size(100, 34);
            this.publicBut.TabIndex = 6;
            this.publicBut.Text = "Public Link";
            this.publicBut.UseVisualStyleBackColor = true;
            this.publicBut.Click += new System.EventHandler(this.publicBut_Click);
            // 
            // contextMenuStrip_publicURL
            // 
            this.contextMenuStrip_publicURL.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.publicURLToolStripMenuItem});
            this.contextMenuStrip_publicURL.Name = "contextMenuStrip_publicURL";
            this.contextMenuStrip_publicURL.Size = new System.Drawing.Size(136, 26);
            // 
            // publicURLToolStripMenuItem
            // 
            this.publicURLToolStripMenuItem.Name = "publicURLToolStripMenuItem";
            this.publicURLToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.publicURLToolStripMenuItem.Text = "Public Link";
            this.publicURLToolStripMenuItem.Click += new System.EventHandler(this.publicLinkToolStripMenuItem_Click);
            // 
            // LinkInsertion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 528);
            this.Controls.Add(this.linkBut);
            this.Controls.Add(this.filesTree);
            this.Controls.Add(this.closeBut);
            this.Controls.Add(this.fileLinkBut);
            this.Controls.Add(this.publicBut);
            this.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LinkInsertion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Link Insertion";
            this.Load += new System.EventHandler(this.LinkInsertion_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LinkInsertion_KeyDown);
            this.contextMenuStrip_fileLink.ResumeLayout(false);
            this.contextMenuStrip_all.ResumeLayout(false);
            this.contextMenuStrip_publicURL.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TreeView filesTree;
        private System.Windows.Forms.Button closeBut;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_fileLink;
        private System.Windows.Forms.ToolStripMenuItem getLinkToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_all;
        private System.Windows.Forms.ToolStripMenuItem publicLinkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getLinkToolStripMenuItem1;
        private System.Windows.Forms.Button linkBut;
        private System.Windows.Forms.Button fileLinkBut;
        private System.Windows.Forms.Button publicBut;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_publicURL;
        private System.Windows.Forms.ToolStripMenuItem publicURLToolStripMenuItem;
    }
}
