namespace Script_Editor
{
    partial class fMain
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fMain));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlResources = new System.Windows.Forms.Panel();
            this.lbFiles = new System.Windows.Forms.ListBox();
            this.imageViewer = new Script_Editor.ImageViewer();
            this.cbResources = new System.Windows.Forms.ComboBox();
            this.vsTabStrip = new FarsiLibrary.Win.FATabStrip();
            this.icoTray = new System.Windows.Forms.NotifyIcon(this.components);
            this.menuStrip.SuspendLayout();
            this.pnlResources.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Renderer = new Script_Editor.CustomToolStripRenderer();
            this.menuStrip.Size = new System.Drawing.Size(784, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "&Options...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // pnlResources
            // 
            this.pnlResources.Controls.Add(this.lbFiles);
            this.pnlResources.Controls.Add(this.imageViewer);
            this.pnlResources.Controls.Add(this.cbResources);
            this.pnlResources.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlResources.Location = new System.Drawing.Point(0, 24);
            this.pnlResources.Name = "pnlResources";
            this.pnlResources.Size = new System.Drawing.Size(200, 538);
            this.pnlResources.TabIndex = 1;
            // 
            // lbFiles
            // 
            this.lbFiles.DisplayMember = "MetaSource";
            this.lbFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbFiles.Name = "lbFiles";
            this.lbFiles.TabIndex = 1;
            this.lbFiles.SelectedIndexChanged += new System.EventHandler(this.lbFiles_SelectedIndexChanged);
            this.lbFiles.DoubleClick += new System.EventHandler(this.lbFiles_DoubleClick);
            // 
            // imageViewer
            // 
            this.imageViewer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.imageViewer.Name = "imageViewer";
            this.imageViewer.TabIndex = 2;
            this.imageViewer.Text = "";
            // 
            // cbResources
            // 
            this.cbResources.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbResources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbResources.Name = "cbResources";
            this.cbResources.TabIndex = 0;
            this.cbResources.SelectedIndexChanged += new System.EventHandler(this.cbResources_SelectedIndexChanged);
            // 
            // vsTabStrip
            // 
            this.vsTabStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vsTabStrip.Name = "vsTabStrip";
            this.vsTabStrip.TabIndex = 2;
            // 
            // fMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.vsTabStrip);
            this.Controls.Add(this.pnlResources);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Name = "fMain";
            this.Text = "Script Editor";
            this.Load += new System.EventHandler(this.fMain_Load);
            this.Shown += new System.EventHandler(this.fMain_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.fMain_FormClosed);
            // 
            // icoTray
            // 
            this.icoTray.Icon = this.Icon;
            this.icoTray.Text = "Script Editor";
            this.icoTray.Visible = true;
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.pnlResources.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.Panel pnlResources;
        private System.Windows.Forms.ListBox lbFiles;
        private Script_Editor.ImageViewer imageViewer;
        private System.Windows.Forms.ComboBox cbResources;
        public FarsiLibrary.Win.FATabStrip vsTabStrip;
        public System.Windows.Forms.NotifyIcon icoTray;
    }
}
