using System;
using System.Collections.Generic;
using System.Drawing;     // For class Point.
using System.Web;

namespace DataStructures
{
  public class ApplicationState
  {
    public enum FileOrWeb { unselected, file_system, web_page };

                                              // Files / links with these
                                              // extensions excluded from
                                              // displayed tree.
    public static List<String> excluded_extension = Constants.EXCLUDED_EXTENSION;
    /// <summary>
    /// While this stays unselected, BrotherNode.web_page_to_uri returns null for any name
    /// lacking "://", so it must be set before the tree is built.
    /// </summary>
    public static FileOrWeb file_or_web = FileOrWeb.unselected;
    public static Size form_size;
    /// <summary>
    /// Same value as Constants.DEFAULT_MAXIMUM_NUMBER_NODES, kept as an int.
    /// </summary>
    public static int maximum_pages = (int)Constants.DEFAULT_MAXIMUM_NUMBER_NODES;
    public static String site_changefreq = "monthly";
    /// <summary>
    /// Taken once when the class is first used, not refreshed when a sitemap is later produced.
    /// </summary>
    public static DateTime site_lastmod = DateTime.Now;
    public static float site_priority = 0.5f;
    public static BrotherTree site_tree = null;
    public static Uri topmost_uri = null;
    public static String web_page_url = String.Empty;
    public static String xml_site_map = String.Empty;
    public static bool display_duplicate_pages = false;
    public static bool report_broken_links = true;
    public static bool report_css = true;
    public static bool report_external_links = true;
    public static bool report_icons = true;
    public static bool report_images = true;
    public static bool report_javascript = true;
    public static bool wants_site_changefreq = false;
    public static bool wants_site_lastmod = false;
    public static bool wants_site_priority = false;
  }
}
