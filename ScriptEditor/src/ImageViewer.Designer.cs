namespace Script_Editor
{
    partial class ImageViewer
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
            this.imageDimensionLbl = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // imageDimensionLbl
            // 
            this.imageDimensionLbl.AutoEllipsis = true;
            this.imageDimensionLbl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.imageDimensionLbl.Location = new System.Drawing.Point(0, 116);
            this.imageDimensionLbl.Name = "imageDimensionLbl";
            this.imageDimensionLbl.Size = new System.Drawing.Size(147, 23);
            this.imageDimensionLbl.TabIndex = 1;
            this.imageDimensionLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(147, 116);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // ImageViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.imageDimensionLbl);
            this.Name = "ImageViewer";
            this.Size = new System.Drawing.Size(147, 139);
            this.Load += new System.EventHandler(this.ImageViewer_Load);
            this.SizeChanged += new System.EventHandler(this.ImageViewer_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label imageDimensionLbl;
    }
}
