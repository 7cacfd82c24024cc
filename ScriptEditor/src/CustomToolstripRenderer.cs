using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Script_Editor
{
    public class CustomToolStripRenderer : ToolStripRenderer
    {
        /// <summary>
        /// The color is set before calling base so the base arrow painting picks it up.
        /// </summary>
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            e.ArrowColor = Color.DarkSlateGray;  //Change color of drop down arrow

            base.OnRenderArrow(e);
        }
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderButtonBackground(e);
        }
        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderDropDownButtonBackground(e);
        }
        protected override void OnRenderItemBackground(ToolStripItemRenderEventArgs e)
        {
            // This writes BackColor on the item itself, so the color stays on the item after
            // painting.
            //Change color of button background
            e.Item.BackColor = SystemColors.ControlDark;

            base.OnRenderItemBackground(e);
        }
        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            base.OnRenderItemCheck(e);
        }
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // Like the arrow color, this must be set before base runs to take effect.
            e.TextColor = SystemColors.MenuText;

            base.OnRenderItemText(e);
        }
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            //Create a rectangle with the bounds of the menu item
            Rectangle rc = new Rectangle(e.Item.Bounds.X, //X value
                                     e.Item.Bounds.Y, //Y value
                                     e.Item.Bounds.Width, //Width
                                     e.Item.Bounds.Height); //height

            // Paint the background of e selected menu item
            if (e.Item.Selected)
            {
                // Each corner arc fits in a 5x5 box. Corners sit 2 px in from the left and right
                // and 1 px down from the top. For a 100x22 item, the right arcs start at x=93 and
                // the bottom arcs at y=15.
                int radius = 5;     //5 Pixel des Radius

                //Define the border color of the menu items
                Pen pnBorder = new Pen(Color.FromArgb(175, 222, 244));
                //Define how to draw e menu item
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                //Define the gradient
                LinearGradientBrush linearGradientBrush =
                    new LinearGradientBrush(rc, 
                                            Color.FromArgb(80, 200, 240, 250), //the color at the beginning of the gradient
                                            Color.FromArgb(150, 200, 240, 250),  //the color at the end of the gradient
                                            LinearGradientMode.Vertical);

                // GraphicsPath joins consecutive arcs in one figure with straight lines, so four
                // quarter arcs make a rounded rectangle. FillPath closes the open figure. The
                // coordinates are item-local, so only the width and height of rc matter.
                GraphicsPath pth = new GraphicsPath();
                pth.AddArc(2, 1, radius, radius, 180, 90);              //top left of menu item
                pth.AddArc(rc.Width - radius - 2, 1, radius, radius, 270, 90);  //top right of menu item
                pth.AddArc(rc.Width - radius - 2, rc.Height - radius - 2, radius, radius, 0, 90);//lower right of menu item
                pth.AddArc(2, rc.Height - radius - 2, radius, radius, 90, 90);  //lower left of menu item

                // The fill comes before the border lines and arcs so the border is drawn on top of
                // it.
                g.FillPath(linearGradientBrush, pth);

                pth.Dispose();
                linearGradientBrush.Dispose();  //release LinearGradientBrush brush

                // With radius 5 this is ceil(2.5) = 3. The straight edges start 3 px in, where the
                // corner arcs meet them.
                int halfRadius = (int)Math.Ceiling((float)radius / 2);

                g.DrawLine(pnBorder, halfRadius, 1, rc.Width - 3, 1);               //linie top
                g.DrawLine(pnBorder, 2, halfRadius, 2, rc.Height - halfRadius - 2); //linie left
                g.DrawLine(pnBorder, halfRadius, rc.Height - 2, rc.Width - halfRadius, rc.Height - 2); //linie lower
                g.DrawLine(pnBorder, rc.Width - 2, halfRadius, rc.Width - 2, rc.Height - 2);          //linie right

                g.DrawArc(pnBorder, 2, 1, radius, radius, 180, 90);               //top left 
                g.DrawArc(pnBorder, rc.Width - radius - 2, 1, radius, radius, 270, 90);           //top right
                g.DrawArc(pnBorder, rc.Width - radius - 2, rc.Height - radius - 2, radius, radius, 0, 90);      //lower right
                g.DrawArc(pnBorder, 2, rc.Height - radius - 2, radius, radius, 90, 90);           //lower left

                pnBorder.Dispose();
            }
            // Base also runs for items that are not selected, which get no custom painting here.
            base.OnRenderMenuItemBackground(e);
        }
        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderOverflowButtonBackground(e);
        }
        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            //Create some light gray and white pens for the top and bottom line of the separator
            Pen pnSep = new Pen(Color.FromArgb(230, 230, 230));
            Pen pnSepWhite = new Pen(Color.FromArgb(250, 250, 250));

            //Draw the lines
            g.DrawLine(pnSep, 24, 2, e.Item.Width, 2);
            g.DrawLine(pnSepWhite, 24, 3, e.Item.Width, 3);

            //Relase the color ressources
            pnSep.Dispose();
            pnSepWhite.Dispose();

            base.OnRenderSeparator(e);
        }
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // BackColor is assigned during every paint of the strip.
            e.ToolStrip.BackColor = Color.FromArgb(245, 245, 245);

            Graphics g = e.Graphics;

            //define the size of the left icon bar of the menu
            Rectangle rc = new Rectangle(0, 0, 25, e.ToolStrip.Height);

            //filling the left bar
            SolidBrush sb = new SolidBrush(Color.FromArgb(241, 241, 241));
            e.Graphics.FillRectangle(sb, rc);

            //Create two pens for the lines at the right side of the left bar
            Pen pnLightGray = new Pen(Color.FromArgb(230, 230, 230));
            Pen pnWhite = new Pen(Color.FromArgb(250, 250, 250));

            //Draw the lines
            e.Graphics.DrawLine(pnWhite, 25, 2, 25, rc.Height - 3);
            e.Graphics.DrawLine(pnLightGray, 24, 2, 24, rc.Height - 3);

            //release the ressources
            pnWhite.Dispose();
            pnLightGray.Dispose();
            sb.Dispose();

            base.OnRenderToolStripBackground(e);
        }
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rc = e.AffectedBounds;
            // DrawRectangle with a 1 px pen covers width+1 by height+1 pixels. Shrinking by 1
            // keeps the right and bottom edges inside the bounds, so 200x30 bounds draw columns
            // 0..199.
            rc.Width -= 1;
            rc.Height -= 1;
            Pen p = new Pen(Color.FromArgb(150, 150, 150));

            //Zeichnen
            g.DrawRectangle(p, rc);

            //Resourcen freigeben
            p.Dispose();

            base.OnRenderToolStripBorder(e);
        }
    }
}
