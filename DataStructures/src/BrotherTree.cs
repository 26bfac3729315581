using System;
using System.Drawing;
using System.Web;

namespace DataStructures
{
  /// <summary>
  /// A page in a left-child, right-brother tree: Child points only at the first child, and the rest
  /// of the children are chained through RightBrother and LeftBrother.
  /// </summary>
  public class BrotherNode {
    private Uri node_uri = null;
    private String link_text = String.Empty;
    private BrotherNode parent = null;
    private BrotherNode right_brother = null;
    private BrotherNode left_brother = null;
    private BrotherNode child = null;
    private ListHead css = null;
    private ListHead icon = null;
    private ListHead image = null;
    private ListHead javascript = null;
    private bool broken = false;
    private bool duplicate = false;
    private bool external = false;
    private int depth = 0;
    private bool follow_link = false;
    private bool display_children = false;
    private bool display_contents = false;

    private void initialize_all_members() {
      NodeUri = null;
      LinkText = String.Empty;
      Parent = null;
      RightBrother = null;
      LeftBrother = null;
      Child = null;
      // Every node starts with four empty resource lists, so these lists are never null after
      // construction.
      CSS = new ListHead("CSS");
      Icon = new ListHead("ICON");
      Image = new ListHead("IMAGE");
      JavaScript = new ListHead("JAVASCRIPT");
      Broken = false;
      Duplicate = false;
      External = false;
      Depth = 0;
      FollowLink = false;
      DisplayChildren = false;
      DisplayContents = false;
    }

    // Do NOT assume the parameter web_page to be a bare web page name.  It
    // can be a partial file name or a partial net web page name, either of
    // which is only enough to allow decisions on what to do with the
    // hyperlink.  But it could include an "href=..." clause, or possibly
    // even a target clause, along with the web page name.
    //
    // Called with [1] web_page to confirm its validity and get a handle on a
    // Uri for processing with other C# objects -- we often need to get to
    // the host name, for example.
    public static Uri web_page_to_uri(string web_page) {
      String start_all = String.Empty;
      Uri created_uri = null;

      try {
        // Entities are decoded first, so an encoded link such as one containing "&amp;" is parsed
        // as its literal characters.
        start_all = HttpUtility.HtmlDecode(web_page);

        // We need to ensure that all web page names passed to Uri.TryCreate
        // have a scheme (http, https, file, etc.), since that function will
        // permit a Uri without that part.
        if (start_all.IndexOf("://") < 0) {
          switch (ApplicationState.file_or_web) {
            case ApplicationState.FileOrWeb.file_system:
              start_all = @"file://" + start_all;
              break;
            case ApplicationState.FileOrWeb.web_page:
              start_all = @"http://" + start_all;
              break;
            default:
              return null;
          }
        }

        if (!Uri.TryCreate(start_all, UriKind.RelativeOrAbsolute, out created_uri)) {
          return null;
        }
        if (!Uri.CheckSchemeName(created_uri.Scheme)) {
          return null;
        }
        // Rejects strings that parse but yield no recognisable host.
        if (created_uri.HostNameType == UriHostNameType.Unknown) {
          return null;
        }
      }
      catch (Exception) {
        return null;
      }

      return created_uri;
    }

    public BrotherNode(string web_page, string link_text, BrotherNode parent) {
      initialize_all_members();

      // NodeUri is null when the name cannot be turned into a Uri; the node is still created.
      NodeUri = web_page_to_uri(web_page);
      LinkText = link_text;
      Parent = parent;
      if (Parent == null) {
        Depth = 0;
      }
      else {
        // Depth counts edges from the root: root 0, its children 1, their children 2.
        Depth = Parent.Depth + 1;
      }
    }

    public bool Broken {
      get { return broken; }
      set { broken = value; }
    }

    public BrotherNode Child {
      get { return child; }
      set { child = value; }
    }

    public ListHead CSS {
      get { return css; }
      set { css = value; }
    }

    public int Depth {
      get { return depth; }
      set { depth = value; }
    }

    public bool Duplicate {
      get { return duplicate; }
      set { duplicate = value; }
    }

    public bool External {
      get { return external; }
      set { external = value; }
    }

    public bool FollowLink {
      get { return follow_link; }
      set { follow_link = value; }
    }

    public ListHead Icon {
      get { return icon; }
      set { icon = value; }
    }

    public ListHead Image {
      get { return image; }
      set { image = value; }
    }

    public ListHead JavaScript {
      get { return javascript; }
      set { javascript = value; }
    }

    public BrotherNode LeftBrother {
      get { return left_brother; }
      set { left_brother = value; }
    }

    public string LinkText {
      get { return link_text; }
      set { link_text = value; }
    }

    public Uri NodeUri {
      get { return node_uri; }
      set { node_uri = value; }
    }

    public BrotherNode Parent {
      get { return parent; }
      set { parent = value; }
    }

    public BrotherNode RightBrother {
      get { return right_brother; }
      set { right_brother = value; }
    }

    public bool DisplayChildren {
      get { return display_children; }
      set { display_children = value; }
    }

    public bool DisplayContents {
      get { return display_contents; }
      set { display_contents = value; }
    }
  }

  /// <summary>
  /// The count and root are static, so every BrotherTree instance shares one tree. Constructing a
  /// new instance resets the tree for all of them.
  /// </summary>
  public class BrotherTree {
    private static int node_count = 0;
    private static BrotherNode root = null;

    public BrotherTree() {
      node_count = 0;
      root = null;
    }

    public static int NodeCount {
      get { return node_count; }
    }

    public static BrotherNode Root {
      get { return root; }
      set { root = value; }
    }

    // Method add_node "knows" how to add a node to a Brother Tree, no matter
    // how large or small the parent is, and capable of adding a root node.
    public void add_node(BrotherNode parent, BrotherNode new_node) {
      // A failed caller may pass null, so refuse it before touching the counts or links.
      if (new_node == null) {   // Check case where constructor fails ...
        throw new ArgumentException("may not be null", "new_node");
      }

      // The first node added becomes the root whatever parent is passed. Every later node needs a
      // non-null parent.
      if (Root == null) { // Processing the root node for the first time?
        Root = new_node;
      }
      else {
        if (parent == null) {
          throw new ArgumentException("may not be null", "parent");
        }

        new_node.Parent = parent;

        // The first child gets no LeftBrother; only later siblings are linked back.
        if (parent.Child == null) { // Parent NOT expanded, first child is ...
          parent.Child = new_node;        // a newly created child.
        }
        else {      // Parent expanded with children already.
          // Walks to the youngest sibling, so each add costs time in proportion to the number of
          // existing children, and siblings keep the order in which they were added.
          BrotherNode p = parent.Child;
          BrotherNode p_next = p.RightBrother;

          while (p_next != null) {
            p = p_next;
            p_next = p_next.RightBrother;
          }

          // Tie the new node onto the last of its elder brothers.
          p.RightBrother = new_node;
          new_node.LeftBrother = p;

          new_node.Child = null;
        }
      }

      // Counts every successful add, the root included.
      node_count++;
    }

    /// <summary>
    /// Resource lists are emptied first, then the whole subtree and all younger brothers are
    /// visited recursively. Passing a child therefore also clears that child's later siblings.
    /// </summary>
    public static void delete_tree_nodes(BrotherNode root) {
      if (root != null) {
        ListHead.delete_ListHead(root.CSS);
        ListHead.delete_ListHead(root.Icon);
        ListHead.delete_ListHead(root.Image);
        ListHead.delete_ListHead(root.JavaScript);

        delete_tree_nodes(root.Child);
        delete_tree_nodes(root.RightBrother);
        root = null;
      }
    }

    public static void delete_tree_nodes() {
      delete_tree_nodes(root);
    }
  }

  public class ThreadInput {
    public BrotherNode Root { get; set; }
  }

  public class ThreadOutput {
    public String Activity { get; set; }
    public String WebPage { get; set; }
  }
}
