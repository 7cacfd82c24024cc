namespace Script_Editor
{
    partial class fUpdater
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fUpdater));
            this.lblUpdateState = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.imgUpdater = new System.Windows.Forms.PictureBox();
            this.tmrLabelUpdate = new System.Windows.Forms.Timer(this.components);
            this.btnDlUpdate = new System.Windows.Forms.Button();
            this.pbDownloadBar = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.imgUpdater)).BeginInit();
            this.SuspendLayout();
            // 
            // lblUpdateState
            // 
            this.lblUpdateState.AutoSize = true;
            this.lblUpdateState.Location = new System.Drawing.Point(34, 13);
            this.lblUpdateState.Name = "lblUpdateState";
            this.lblUpdateState.Size = new System.Drawing.Size(117, 13);
            this.lblUpdateState.TabIndex = 0;
            this.lblUpdateState.Text = "Checking for updates...";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(209, 67);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // imgUpdater
            // 
            this.imgUpdater.Image = Script_Editor.Properties.Resources.loading;
            this.imgUpdater.Location = new System.Drawing.Point(12, 12);
            this.imgUpdater.Name = "imgUpdater";
            this.imgUpdater.Size = new System.Drawing.Size(16, 16);
            this.imgUpdater.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.imgUpdater.TabIndex = 2;
            this.imgUpdater.TabStop = false;
            // 
            // tmrLabelUpdate
            // 
            this.tmrLabelUpdate.Enabled = true;
            this.tmrLabelUpdate.Interval = 250;
            this.tmrLabelUpdate.Tick += new System.EventHandler(this.tmrLabelUpdate_Tick);
            // 
            // btnDlUpdate
            // 
            this.btnDlUpdate.Location = new System.Drawing.Point(12, 67);
            this.btnDlUpdate.Name = "btnDlUpdate";
            this.btnDlUpdate.Size = new System.Drawing.Size(104, 23);
            this.btnDlUpdate.TabIndex = 1;
            this.btnDlUpdate.Text = "Download updates";
            this.btnDlUpdate.UseVisualStyleBackColor = true;
            this.btnDlUpdate.Visible = false;
            this.btnDlUpdate.Click += new System.EventHandler(this.btnDlUpdate_Click);
            // 
            // pbDownloadBar
            // 
            this.pbDownloadBar.Location = new System.Drawing.Point(12, 51);
            this.pbDownloadBar.Name = "pbDownloadBar";
            this.pbDownloadBar.Size = new System.Drawing.Size(277, 10);
            this.pbDownloadBar.TabIndex = 3;
            this.pbDownloadBar.Visible = false;
            // 
            // fUpdater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 102);
            this.ControlBox = false;
            this.Controls.Add(this.pbDownloadBar);
            this.Controls.Add(this.imgUpdater);
            this.Controls.Add(this.btnDlUpdate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblUpdateState);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "fUpdater";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update";
            this.Load += new System.EventHandler(this.fUpdater_Load);
            ((System.ComponentModel.ISupportInitialize)(this.imgUpdater)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblUpdateState;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.PictureBox imgUpdater;
        private System.Windows.Forms.Timer tmrLabelUpdate;
        private System.Windows.Forms.Button btnDlUpdate;
        private System.Windows.Forms.ProgressBar pbDownloadBar;
    }
}
