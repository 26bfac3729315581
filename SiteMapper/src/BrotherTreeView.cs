using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataStructures;
using Utilities;

namespace BrotherTreeView
{
    /// <summary>
    /// Scrollable control that draws the left-child, right-brother tree
    /// held in BrotherTree.Root, one row for each shown node, and lets
    /// the mouse expand, collapse and follow those rows.
    /// </summary>
    public class BrotherTreeView : Panel
    {
        private Font font = null;
        private int line_spacing_px = 0;
        private int symbol_px = 0;
        private List<LayoutRectangles> rows = new List<LayoutRectangles>();

        #region Constructor
        /// <summary>
        /// The font is measured in pixels, so FontProperties gives pixels
        /// </summary>
        public BrotherTreeView()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            font = new Font(Constants.FONT_FAMILY, Constants.FONT_SIZE, FontStyle.Regular, GraphicsUnit.Pixel);
            FontProperties font_properties = new FontProperties(font.FontFamily, font);
            line_spacing_px = font_properties.LineSpacing;
            symbol_px = RoundValue.round(line_spacing_px * Constants.TWO_THIRDS);
        }
        #endregion
        #region Rows
        /// <summary>
        /// The rows drawn by the last paint, in unscrolled coordinates
        /// </summary>
        public List<LayoutRectangles> Rows
        {
            get { return rows; }
        }
        #endregion
        #region Paint
        /// <summary>
        /// Draws the whole tree from its root, then sizes the scrollable
        /// area to what was drawn
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            int y = Constants.BROTHER_TREE_UPPER_LEFT.Y;
            Size extent = Size.Empty;

            base.OnPaint(e);
            rows.Clear();
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            paint_nodes(e.Graphics, BrotherTree.Root, ref y);
            foreach (LayoutRectangles row in rows)
            {
                extent.Width = Math.Max(extent.Width, row.Line.Right + Constants.BROTHER_TREE_UPPER_LEFT.X);
            }
            extent.Height = y + Constants.BROTHER_TREE_UPPER_LEFT.Y;
            if (AutoScrollMinSize != extent)
            {
                AutoScrollMinSize = extent;
            }
        }
        #endregion
        #region Paint Nodes
        /// <summary>
        /// Draws a node and its younger brothers, each followed by its
        /// contents and its children when they are displayed.  A row holds
        /// LINE_COMPONENTS components: plus/minus, expand/collapse, label.
        /// </summary>
        private void paint_nodes(Graphics graphics, BrotherNode node, ref int y)
        {
            int step = symbol_px + Constants.INTER_SYMBOL_SPACING_PX;

            for (; node != null; node = node.RightBrother)
            {
                if ((node.Broken && !ApplicationState.report_broken_links) ||
                    (node.External && !ApplicationState.report_external_links))
                {
                    continue;
                }
                LayoutRectangles row = new LayoutRectangles();
                int left = Constants.BROTHER_TREE_UPPER_LEFT.X + node.Depth * (symbol_px + Constants.INDENT);
                int label_x = left + (Constants.LINE_COMPONENTS - 1) * step;
                Rectangle symbol = new Rectangle(left, y + (line_spacing_px - symbol_px) / 2, symbol_px, symbol_px);
                row.Node = node;
                if (node.Child != null)
                {
                    row.PlusMinus = symbol;
                    draw_plus_minus(graphics, symbol, node.DisplayChildren);
                }
                symbol.Offset(step, 0);
                if ((node.CSS.head != null) || (node.Icon.head != null) ||
                    (node.Image.head != null) || (node.JavaScript.head != null))
                {
                    row.ExpandCollapse = symbol;
                    draw_expand_collapse(graphics, symbol, node.DisplayContents);
                }
                string label = node.NodeUri + (string.IsNullOrEmpty(node.LinkText) ? string.Empty : "  (" + node.LinkText + ")");
                row.Label = draw_line(graphics, row, label, node_color(node), left, label_x, ref y);
                if (node.DisplayContents)
                {
                    foreach (ListHead list in new ListHead[] { node.CSS, node.Icon, node.Image, node.JavaScript })
                    {
                        for (ListNode item = list.head; item != null; item = item.next)
                        {
                            LayoutRectangles content = new LayoutRectangles();
                            content.Node = node;
                            draw_line(graphics, content, list.ListType + "  " + item.item, ForeColor,
                                label_x + Constants.INDENT, label_x + Constants.INDENT, ref y);
                        }
                    }
                }
                if (node.DisplayChildren)
                {
                    paint_nodes(graphics, node.Child, ref y);
                }
            }
        }
        #endregion
        #region Draw Line
        /// <summary>
        /// Draws one line of text at x, keeps its row and moves y down a
        /// line; returns the rectangle of the text
        /// </summary>
        private Rectangle draw_line(Graphics graphics, LayoutRectangles row, string text, Color color, int left, int x, ref int y)
        {
            Size size = Size.Ceiling(graphics.MeasureString(text, font));
            Rectangle text_rectangle = new Rectangle(x, y, size.Width, line_spacing_px);

            using (SolidBrush brush = new SolidBrush(color))
            {
                graphics.DrawString(text, font, brush, x, y);
            }
            row.Line = Rectangle.FromLTRB(left, y, text_rectangle.Right, y + line_spacing_px);
            rows.Add(row);
            y += line_spacing_px;
            return text_rectangle;
        }
        #endregion
        #region Draw Plus Minus
        /// <summary>
        /// A boxed minus while the children are displayed, else a boxed plus
        /// </summary>
        private void draw_plus_minus(Graphics graphics, Rectangle box, bool expanded)
        {
            int middle_x = box.X + box.Width / 2;
            int middle_y = box.Y + box.Height / 2;

            using (Pen pen = new Pen(ForeColor))
            {
                graphics.DrawRectangle(pen, box.X, box.Y, box.Width - 1, box.Height - 1);
                graphics.DrawLine(pen, box.Left + 2, middle_y, box.Right - 3, middle_y);
                if (!expanded)
                {
                    graphics.DrawLine(pen, middle_x, box.Top + 2, middle_x, box.Bottom - 3);
                }
            }
        }
        #endregion
        #region Draw Expand Collapse
        /// <summary>
        /// An arrow head pointing down while the contents are displayed,
        /// else pointing right; each side meets the arrow's axis at the
        /// interior angle
        /// </summary>
        private void draw_expand_collapse(Graphics graphics, Rectangle box, bool expanded)
        {
            int along = RoundValue.round(box.Width * Math.Cos(Constants.INTERIOR_ANGLE_RAD));
            int across = RoundValue.round(box.Width * Math.Sin(Constants.INTERIOR_ANGLE_RAD));
            int middle_x = box.X + box.Width / 2;
            int middle_y = box.Y + box.Height / 2;
            Point[] head = null;

            if (expanded)
            {
                head = new Point[] { new Point(middle_x, box.Bottom),
                                     new Point(middle_x - across, box.Bottom - along),
                                     new Point(middle_x + across, box.Bottom - along) };
            }
            else
            {
                head = new Point[] { new Point(box.Right, middle_y),
                                     new Point(box.Right - along, middle_y - across),
                                     new Point(box.Right - along, middle_y + across) };
            }
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                graphics.FillPolygon(brush, head);
            }
        }
        #endregion
        #region Node Color
        /// <summary>
        /// The colors of the Link Colors legend on the Site Tree Tab Page
        /// </summary>
        private Color node_color(BrotherNode node)
        {
            if (node.Broken)
            {
                return Color.Red;
            }
            if (node.External)
            {
                return Color.Green;
            }
            if (node.Duplicate)
            {
                return Color.DodgerBlue;
            }
            if (node.FollowLink)
            {
                return Color.DarkViolet;
            }
            return ForeColor;
        }
        #endregion
        #region Hit Test
        /// <summary>
        /// Which part of which row lies under a point of the control;
        /// BTVHT_NOWHERE and no node when no row does
        /// </summary>
        public int hit_test(Point point, out BrotherNode node)
        {
            point.Offset(-AutoScrollPosition.X, -AutoScrollPosition.Y);
            node = null;
            foreach (LayoutRectangles row in rows)
            {
                if ((point.Y < row.Line.Top) || (point.Y >= row.Line.Bottom))
                {
                    continue;
                }
                node = row.Node;
                if (row.PlusMinus.Contains(point))
                {
                    return Constants.BTVHT_ON_PLUS_MINUS;
                }
                if (row.ExpandCollapse.Contains(point))
                {
                    return Constants.BTVHT_ON_EXPAND_COLLAPSE;
                }
                if (row.Label.Contains(point))
                {
                    return Constants.BTVHT_ON_LABEL;
                }
                if (point.X < row.Line.Left)
                {
                    return Constants.BTVHT_TO_LEFT;
                }
                if (point.X >= row.Line.Right)
                {
                    return Constants.BTVHT_TO_RIGHT;
                }
                return Constants.BTVHT_NOWHERE;
            }
            return Constants.BTVHT_NOWHERE;
        }
        #endregion
        #region Mouse Click
        /// <summary>
        /// Toggles the children, the contents or the followed state of the
        /// node whose plus/minus, expand/collapse or label was clicked
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            BrotherNode node = null;

            base.OnMouseClick(e);
            switch (hit_test(e.Location, out node))
            {
                case Constants.BTVHT_ON_PLUS_MINUS:
                    node.DisplayChildren = !node.DisplayChildren;
                    break;
                case Constants.BTVHT_ON_EXPAND_COLLAPSE:
                    node.DisplayContents = !node.DisplayContents;
                    break;
                case Constants.BTVHT_ON_LABEL:
                    node.FollowLink = !node.FollowLink;
                    break;
                default:
                    return;
            }
            Invalidate();
        }
        #endregion
        #region Mouse Move
        /// <summary>
        /// A hand cursor while the pointer is over a label
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            BrotherNode node = null;
            bool in_label = hit_test(e.Location, out node) == Constants.BTVHT_ON_LABEL;

            base.OnMouseMove(e);
            foreach (LayoutRectangles row in rows)
            {
                row.MouseInLabel = in_label && (row.Node == node) && !row.Label.IsEmpty;
            }
            Cursor = in_label ? Cursors.Hand : Cursors.Default;
        }
        #endregion
    }
}
