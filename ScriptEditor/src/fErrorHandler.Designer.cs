namespace Script_Editor
{
    partial class fErrorHandler
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fErrorHandler));
            this.lErrorMessage = new System.Windows.Forms.Label();
            this.lReport = new System.Windows.Forms.Label();
            this.bSend = new System.Windows.Forms.Button();
            this.bDontSend = new System.Windows.Forms.Button();
            this.picSending = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.chkRestart = new System.Windows.Forms.CheckBox();
            this.bugReportContent = new System.Windows.Forms.TextBox();
            this.btnResizeWnd = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picSending)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lErrorMessage
            // 
            this.lErrorMessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lErrorMessage.Location = new System.Drawing.Point(119, 17);
            this.lErrorMessage.Name = "lErrorMessage";
            this.lErrorMessage.Size = new System.Drawing.Size(485, 32);
            this.lErrorMessage.TabIndex = 1;
            this.lErrorMessage.Text = "We regret to inform you that you have discovered a bug in the software, but none of your data has been lost.";
            // 
            // lReport
            // 
            this.lReport.Font = new System.Drawing.Font("Verdana", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lReport.Location = new System.Drawing.Point(122, 58);
            this.lReport.Name = "lReport";
            this.lReport.Size = new System.Drawing.Size(482, 40);
            this.lReport.TabIndex = 2;
            this.lReport.Text = "We will prod our programmers with a rusty stick, until then, please consider reporting the bug below.";
            // 
            // bSend
            // 
            this.bSend.Location = new System.Drawing.Point(505, 109);
            this.bSend.Name = "bSend";
            this.bSend.Size = new System.Drawing.Size(99, 32);
            this.bSend.TabIndex = 3;
            this.bSend.Text = "Send Report";
            this.bSend.UseVisualStyleBackColor = true;
            this.bSend.Click += new System.EventHandler(this.bSend_Click);
            // 
            // bDontSend
            // 
            this.bDontSend.Location = new System.Drawing.Point(400, 109);
            this.bDontSend.Name = "bDontSend";
            this.bDontSend.Size = new System.Drawing.Size(99, 32);
            this.bDontSend.TabIndex = 4;
            this.bDontSend.Text = "Don't Send";
            this.bDontSend.UseVisualStyleBackColor = true;
            this.bDontSend.Click += new System.EventHandler(this.bDontSend_Click);
            // 
            // picSending
            // 
            this.picSending.Image = global::Script_Editor.Properties.Resources.loading;
            this.picSending.Location = new System.Drawing.Point(374, 114);
            this.picSending.Name = "picSending";
            this.picSending.Size = new System.Drawing.Size(20, 23);
            this.picSending.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSending.TabIndex = 5;
            this.picSending.TabStop = false;
            this.picSending.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Script_Editor.Properties.Resources.bug;
            this.pictureBox1.Location = new System.Drawing.Point(-17, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(126, 133);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // chkRestart
            // 
            this.chkRestart.AutoSize = true;
            this.chkRestart.Checked = true;
            this.chkRestart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRestart.Location = new System.Drawing.Point(248, 118);
            this.chkRestart.Name = "chkRestart";
            this.chkRestart.Size = new System.Drawing.Size(120, 17);
            this.chkRestart.TabIndex = 6;
            this.chkRestart.Text = "Restart Script Editor";
            this.chkRestart.UseVisualStyleBackColor = true;
            // 
            // bugReportContent
            // 
            this.bugReportContent.Location = new System.Drawing.Point(12, 150);
            this.bugReportContent.Multiline = true;
            this.bugReportContent.Name = "bugReportContent";
            this.bugReportContent.Size = new System.Drawing.Size(586, 245);
            this.bugReportContent.TabIndex = 7;
            // 
            // btnResizeWnd
            // 
            this.btnResizeWnd.Location = new System.Drawing.Point(115, 118);
            this.btnResizeWnd.Name = "btnResizeWnd";
            this.btnResizeWnd.Size = new System.Drawing.Size(99, 23);
            this.btnResizeWnd.TabIndex = 4;
            this.btnResizeWnd.Text = "Show report >>";
            this.btnResizeWnd.UseVisualStyleBackColor = true;
            this.btnResizeWnd.Click += new System.EventHandler(this.btnResizeWnd_Click);
            // 
            // fErrorHandler
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(610, 148);
            this.ControlBox = false;
            this.Controls.Add(this.bugReportContent);
            this.Controls.Add(this.chkRestart);
            this.Controls.Add(this.picSending);
            this.Controls.Add(this.btnResizeWnd);
            this.Controls.Add(this.bDontSend);
            this.Controls.Add(this.bSend);
            this.Controls.Add(this.lReport);
            this.Controls.Add(this.lErrorMessage);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "fErrorHandler";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Oops!";
            this.Load += new System.EventHandler(this.fErrorHandler_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picSending)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lErrorMessage;
        private System.Windows.Forms.Label lReport;
        private System.Windows.Forms.Button bSend;
        private System.Windows.Forms.Button bDontSend;
        private System.Windows.Forms.PictureBox picSending;
        private System.Windows.Forms.CheckBox chkRestart;
        private System.Windows.Forms.TextBox bugReportContent;
        private System.Windows.Forms.Button btnResizeWnd;
    }
}
