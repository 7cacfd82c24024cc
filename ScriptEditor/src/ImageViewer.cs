/*
 * Draws a rounded, gradient-filled frame around a picture box that shows a shrunken thumbnail of
 * an image file, with a label under it giving the file's original pixel size. LoadImage reads the
 * file, fits a thumbnail inside the limits set by the static and instance constructors, and
 * resizes the control to wrap the thumbnail. Resizing refreshes the label. OnPaint stores the
 * paint Graphics in a field, and DrawRounderRectangle draws on that field, so DrawRounderRectangle
 * only works while a paint is in progress.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;

namespace Script_Editor
{
    public partial class ImageViewer : UserControl
    {
        /// <summary>
        /// Thumbnail size limits: the control's maximum size less the static minimums, which gives
        /// 170 and 147 with the static defaults.
        /// </summary>
        private int imageMaxWidth;
        private int imageMaxHeight;
        private static int maxwidth;
        private static int maxheight;
        private static int minwidth;
        private static int minheight;

        static ImageViewer()
        {
            maxwidth = 200;
            maxheight = 200;
            minwidth = 30;
            minheight = 53;
        }

        
        public ImageViewer()
        {
            // Starts hidden and stays invisible until something calls Show.
            Hide();
            InitializeComponent();
            // Any size set later by LoadImage is clamped to this range. A 5 x 5 image asks for 35
            // x 55 and gets a 40 x 63 control.
            MinimumSize = new Size( ImageViewer.minwidth + 10, ImageViewer.minheight + 10 );
            MaximumSize = new Size( ImageViewer.maxwidth, ImageViewer.maxheight );
            imageMaxWidth = ImageViewer.maxwidth - ImageViewer.minwidth;
            imageMaxHeight = ImageViewer.maxheight - ImageViewer.minheight;
        }
        private string text;
        /// <summary>
        /// Valid only during OnPaint.
        /// </summary>
        private Graphics g;
        private Size originalImageSize;
        private MemoryStream prevMS;

        protected override void OnPaint(PaintEventArgs e)
        {
            g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Size size;
            // One pixel less than the control, so border lines drawn at size.Width and size.Height
            // land on the last visible column and row.
            size = new Size( this.Size.Width-1, this.Size.Height-1 );

            DrawRounderRectangle( size, Brushes.LightGray, Brushes.Gray, 6 );
            base.OnPaint(e);
        }

        private void DrawRounderRectangle( Size size, Brush bgColor, Brush borderColor, int radius )
        {
            // radius / 2 is integer division, so radius 6 and radius 7 both give 3.
            int halfRadius = (int)Math.Floor((Double)(radius / 2));

            Pen pBorder = new Pen(borderColor);
            // Each corner is a radius-square in a corner of the draw area. With the default 146 x
            // 138 draw size, the top-right square sits at (140, 0).
            Rectangle rTopLeftCorner = new Rectangle(0, 0, radius, radius);
            Rectangle rTopRightCorner = new Rectangle(size.Width - radius, 0, radius, radius);
            Rectangle rBottomLeftCorner = new Rectangle(0, size.Height - radius, radius, radius);
            Rectangle rBottomRightCorner = new Rectangle(size.Width - radius, size.Height - radius, radius, radius);
            Rectangle rectBackgr = new Rectangle(halfRadius, halfRadius, size.Width-radius, size.Height-radius);
            LinearGradientBrush bg = new LinearGradientBrush(rectBackgr, Color.LightGray, Color.White, LinearGradientMode.ForwardDiagonal);
            
            // Start angles 180, 270, 90 and 0 pick the top-left, top-right, bottom-left and
            // bottom-right quarter of each square.
            g.FillPie( bgColor, rTopLeftCorner, 180, 90 );
            g.FillPie(bgColor, rTopRightCorner, 270, 90);
            g.FillPie(bgColor, rBottomLeftCorner, 90, 90);
            g.FillPie(bgColor, rBottomRightCorner, 0, 90);
            // +- 1 ensures that the corners don't overlap
            g.FillRectangle( bgColor, halfRadius - 1, 0, size.Width - radius + 2, halfRadius + 1 ); // Top
            g.FillRectangle(bgColor, 0, halfRadius - 1, halfRadius + 1, size.Height - radius + 2); // Left
            g.FillRectangle(bgColor, halfRadius - 1, size.Height - halfRadius - 2, size.Width - radius + 2, halfRadius + 1); // Bottom
            g.FillRectangle(bgColor, size.Width - halfRadius - 2, halfRadius - 1, halfRadius + 1, size.Height - radius + 2); // Right
            // The gradient is the last fill, so it covers the inner ends of the edge strips.
            g.FillRectangle( bg, rectBackgr );

            g.DrawLine(pBorder, halfRadius, 0, size.Width - halfRadius, 0); // Top
            g.DrawLine(pBorder, 0, halfRadius, 0, size.Height - halfRadius); // Left
            g.DrawLine(pBorder, halfRadius, size.Height, size.Width - halfRadius, size.Height); // Bottom
            g.DrawLine(pBorder, size.Width, halfRadius, size.Width, size.Height - halfRadius); // Right
            g.DrawArc(pBorder, rTopLeftCorner, 180, 90);
            g.DrawArc(pBorder, rTopRightCorner, 270, 90);
            g.DrawArc(pBorder, rBottomLeftCorner, 90, 90);
            g.DrawArc(pBorder, rBottomRightCorner, 0, 90);
            // Only the pen and gradient created here are released; the caller's brushes are left
            // alone.
            pBorder.Dispose();
            bg.Dispose();
        }

        /// <summary>
        /// The four arcs are added clockwise, and GraphicsPath joins each arc to the one before
        /// with a straight line. Only rect's Width and Height are used, so the path starts at (0,
        /// 0).
        /// </summary>
        private GraphicsPath GetRectanglePath(Rectangle rect, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            // Create the rounded corners by adding arcs to the graphics path
            Rectangle rTopLeftCorner = new Rectangle(0, 0, radius, radius);
            Rectangle rTopRightCorner = new Rectangle(rect.Width - radius, 0, radius, radius);
            Rectangle rBottomLeftCorner = new Rectangle(0, rect.Height - radius, radius, radius);
            Rectangle rBottomRightCorner = new Rectangle(rect.Width - radius, rect.Height - radius, radius, radius);

            path.AddArc(rTopLeftCorner, 180, 90);
            path.AddArc(rTopRightCorner, 270, 90);
            path.AddArc(rBottomRightCorner, 0, 90);
            path.AddArc(rBottomLeftCorner, 90, 90);

            return path;
        }

        [Description("Text displayed at the top of the tooltip"), Browsable(true)]
        public override string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                // Kept in a private field rather than in the base Text.
                this.text = value;
                this.Invalidate();
            }
        }
        [Browsable(false)]
        public string ImageDimensionsText
        {
            get
            {
                // ImageViewer_SizeChanged overwrites this label, so a value set here lasts only
                // until the next resize or LoadImage.
                return imageDimensionLbl.Text;
            }
            set
            {
                imageDimensionLbl.Text = value;
                this.Invalidate();
            }
        }

        public bool LoadImage(string path)
        {
            // A missing file returns false and leaves the current image as it is.
            if (File.Exists(path))
            {
                Image previousThumbnail = pictureBox1.Image;
                pictureBox1.Load(path);
                if (previousThumbnail != null) previousThumbnail.Dispose();

                float aspectRatio = (float)pictureBox1.Image.Size.Width / (float)pictureBox1.Image.Size.Height;
                int newWidth = pictureBox1.Image.Size.Width;
                int newHeight = pictureBox1.Image.Size.Height;
                originalImageSize = new Size(newWidth, newHeight);
                // Width is capped first and height follows from the aspect ratio. If that height
                // is too tall, it is capped and the width is recomputed: 400 x 300 gives 170 x
                // 127, 100 x 400 gives 36 x 147, and 50 x 40 stays as it is.
                if (newWidth > imageMaxWidth) newWidth = imageMaxWidth;
                newHeight = (int)Math.Floor((Decimal)(newWidth / aspectRatio));
                if (newHeight > imageMaxHeight)
                {
                    newHeight = imageMaxHeight;
                    newWidth = (int)Math.Floor((Decimal)(newHeight * aspectRatio));
                }
                Size newSize = new Size(newWidth, newHeight);
                // The extra room is for the frame and the label, so 170 x 127 becomes a 200 x 177
                // control.
                int xSize = newWidth + 30;
                int ySize = newHeight + 50;

                // A second copy, decoded from memory, is shrunk. The using block disposes the
                // full-size copy once the thumbnail exists.
                byte[] origImg = File.ReadAllBytes(path);
                MemoryStream memoryStream = new MemoryStream(origImg);
                Image thumbnailImage = Image.FromStream(memoryStream);
                using (Image fullImage = thumbnailImage)
                    thumbnailImage = fullImage.GetThumbnailImage(newWidth, newHeight, null, IntPtr.Zero);
                // Frees the full image that pictureBox1.Load put there.
                Image loadedImage = pictureBox1.Image;
                pictureBox1.Image = thumbnailImage;
                loadedImage.Dispose();

                Size = new Size(xSize, ySize);
                // SizeChanged does not come when the size stays the same.
                ImageViewer_SizeChanged(this, EventArgs.Empty);

                // The stream is kept until the next successful load closes it.
                if (prevMS != null) prevMS.Close();
                prevMS = memoryStream;
                return true;
            }
            return false;
        }

        private bool ThumbnailAbort()
        {
            return false;
        }

        private void ImageViewer_Load(object sender, EventArgs e)
        {
            this.DoubleBuffered = true;
        }

        private void ImageViewer_SizeChanged(object sender, EventArgs e)
        {
            // Shows "0 x 0" before any image is loaded and "400 x 300" for a 400 x 300 file.
            imageDimensionLbl.Text = originalImageSize.Width.ToString() + " x " + originalImageSize.Height.ToString();
        }


        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
        }
    }
}
