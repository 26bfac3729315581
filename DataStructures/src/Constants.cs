/*
 * Defines shared constants for node-count limits, on-screen positions and sizes, font, arrow-head
 * angles and hit-test flags. It also defines LayoutRectangles, which bundles a set of rectangles
 * with the BrotherNode they belong to and a mouse-in-label flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;     // For class Point.
using System.Web;

namespace DataStructures
{
  public class Constants
  {
    /// <summary>
    /// These limits are decimals. ApplicationState.maximum_pages starts from the default cast to
    /// int, which gives 400.
    /// </summary>
    public const Decimal DEFAULT_MAXIMUM_NUMBER_NODES = 400.0M;
    public const Decimal MAXIMUM_NUMBER_NODES = 1000.0M;
    public const Decimal MINIMUM_NUMBER_NODES = 1.0M;

    public const int TOPMOST_FILE_WEB_GROUPBOX_X = 12;
    public const int TOPMOST_FILE_WEB_GROUPBOX_Y = 100;

    public const int TREEVIEW_DX = 569;
    public const int TREEVIEW_DY = 537;
    public const int TREEVIEW_X = 3;
    public const int TREEVIEW_Y = 5;

    public const int BROTHER_TREE_VIEW_X = 5;
    public const int BROTHER_TREE_VIEW_Y = 5;

    public const String FONT_FAMILY = "Microsoft Sans Serif";
    public const int FONT_SIZE = 14;
    public const int LINE_COMPONENTS = 3;
    public const int INDENT = 10;
    public const int INTER_SYMBOL_SPACING_PX = 5;
    public const double INTERIOR_ANGLE_DEG  = 30.0;  // Acute angle of arrow head.
    /// <summary>
    /// This is the same 30 degrees as INTERIOR_ANGLE_DEG, but neither value is derived from the
    /// other, so changing one means changing both by hand.
    /// </summary>
    public const double INTERIOR_ANGLE_RAD  = (Math.PI / 6); // 30 degree acute angle of arrow head.
    public const double TWO_THIRDS = 2.0 / 3.0;

    // If there is no "hit" (mouse position matches a value)
    // do not change the selected node.

    public const int BTVHT_NOWHERE         = 0x0000;
    /// <summary>
    /// Each flag occupies its own bit, so flags can be combined with OR and tested with AND against
    /// BTVHT_NOWHERE (0).
    /// </summary>
    public const int BTVHT_TO_LEFT         = 0x0001;
    public const int BTVHT_ON_PLUS_MINUS   = 0x0002;
    public const int BTVHT_ON_LABEL        = 0x0004;
    public const int BTVHT_ON_EXPAND_COLLAPSE = 0x0008;
    public const int BTVHT_TO_RIGHT        = 0x0010;
    /// <summary>
    /// Evaluates to 0x0002 | 0x0004 | 0x0008 = 0x000E; the leading 0 only starts the expression.
    /// TO_LEFT and TO_RIGHT are not part of an item hit.
    /// </summary>
    public const int BTVHT_ON_ITEM         = 0 |
                                             BTVHT_ON_PLUS_MINUS |
                                             BTVHT_ON_LABEL      |
                                             BTVHT_ON_EXPAND_COLLAPSE;

    /// <summary>
    /// This list is static but not readonly. ApplicationState.excluded_extension refers to this
    /// same list object, so an edit through either name is seen by both.
    /// </summary>
    public static List<String> EXCLUDED_EXTENSION = new List<String> {
      ".pdf", ".gif", ".jpg", ".png", ".tif", ".zip"
    };

    /// <summary>
    /// Built from the X/Y constants above when the class is first initialized.
    /// </summary>
    public static Point TOPMOST_FILE_WEB_GROUPBOX_LOCATION = new Point(TOPMOST_FILE_WEB_GROUPBOX_X, TOPMOST_FILE_WEB_GROUPBOX_Y);
    public static Point BROTHER_TREE_UPPER_LEFT = new Point(BROTHER_TREE_VIEW_X, BROTHER_TREE_VIEW_Y);
  }

  /// <summary>
  /// Every rectangle starts as Rectangle.Empty and Node starts as null until a caller assigns them.
  /// </summary>
  public class LayoutRectangles {
    private Rectangle expand_collapse = Rectangle.Empty;
    private Rectangle label = Rectangle.Empty;
    private Rectangle line  = Rectangle.Empty;
    private bool      mouse_in_label = false;
    private BrotherNode node = null;       // Who does BNLR belong to?
    private Rectangle plus_minus = Rectangle.Empty;

    public LayoutRectangles() {
      ExpandCollapse = Rectangle.Empty;
      Label = Rectangle.Empty;
      Line = Rectangle.Empty;
      MouseInLabel = false;
      Node = null;
      PlusMinus = Rectangle.Empty;
    }

    public Rectangle ExpandCollapse {
      get { return expand_collapse; }
      set { expand_collapse = value; }
    }
    public Rectangle Label {
      get { return label; }
      set { label = value; }
    }
    public Rectangle Line {
      get { return line; }
      set { line = value; }
    }
    public bool MouseInLabel {
      get { return mouse_in_label; }
      set { mouse_in_label = value; }
    }
    public BrotherNode Node {
      get { return node; }
      set { node = value; }
    }
    public Rectangle PlusMinus {
      get { return plus_minus; }
      set { plus_minus = value; }
    }
  } // End of class LayoutRectangles.
}
