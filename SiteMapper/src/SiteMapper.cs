/*
 * A Windows Forms window crawls a site from one topmost page, given as a file or a web address,
 * and shows the result both as an XML sitemap and as a drawn tree. The Setup tab stores the user's
 * choices in the static ApplicationState. Prepare Site Map, or Enter in an address box, validates
 * the entry and starts a BackgroundWorker. On the worker thread, DoWork pops pages from a stack,
 * downloads each with WebRequest, parses it with HtmlAgilityPack, and pushes in-site links back,
 * recording every absolute address in a visited dictionary. Progress reports update the status
 * group on the GUI thread. On success the completion handler builds the XML map and adds the Site
 * Map and Site Tree tabs, which initialize_GUI removes again when the user starts over.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataStructures;
using System.Drawing;
using BrotherTreeView;
using Utilities;
using System.IO;
using System.ComponentModel;
using System.Net;
using System.Reflection;
using System.Security.Permissions;
using HtmlAgilityPack;
using System.Text.RegularExpressions;
using System.Collections;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;

namespace SiteMapper
{
	/// <summary>
	/// Under .NET Framework code access security, this declarative Demand on the class requires
	/// callers into its members to hold the full trust permission set.
	/// </summary>
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]

	public class SiteMapper : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created anew by prepare_site_map for each run. It is disposed and set back to null by
        /// the completion handler, or at application exit if it is still set.
        /// </summary>
        private BackgroundWorker traversal_worker = null;
        /// <summary>
        /// Pages still waiting to be retrieved. DoWork creates it and extract_hyperlinks pushes
        /// onto it, both on the worker thread. Because it is last-in first-out, the crawl goes
        /// depth first, and clearing it ends the traversal once the page limit is reached.
        /// </summary>
        private Stack<BrotherNode> stack = null;
        /// <summary>
        /// Maps each absolute address already seen to the node that stands as its primary,
        /// non-duplicate entry. It is rebuilt at the start of each run, and the duplicate logic can
        /// swap the entry for a shallower node.
        /// </summary>
        private Dictionary<string, BrotherNode> visited = null;
        /// <summary>
        /// Counts progress reports, one per page retrieval started, including pages that later turn
        /// out broken. Only initialize_setup_TP resets it to zero.
        /// </summary>
        private int number_web_pages = 0;
        /// <summary>
        /// Starting folder for the Open dialog. After each confirmed choice it is replaced by that
        /// file's folder, with a trailing backslash added.
        /// </summary>
        private string open_last_directory = string.Empty;
        /// <summary>
        /// Starting folder for the Save dialog, updated the same way after each confirmed save.
        /// </summary>
        private string save_last_directory = string.Empty;
        /// <summary>
        /// Read by set_expand_collapse for every node. Set only by the Expand and Collapse buttons
        /// in the Contents group.
        /// </summary>
        private bool expand_contents = false;
        /// <summary>
        /// Read by set_expand_collapse for every node. Set only by the Expand and Collapse buttons
        /// in the Children group.
        /// </summary>
        private bool expand_children = false;
        /// <summary>
        /// Set when the Site Map or Site Tree tab is entered. The next entry to Setup clears it and
        /// asks whether to reset the parameters.
        /// </summary>
        private bool moved_from_setup = false;

        /// <summary>
        /// Holds the three tab pages. site_map_TP and site_tree_TP are removed by initialize_GUI
        /// and added back only after a successful traversal.
        /// </summary>
        private System.Windows.Forms.TabControl tab_pages_TC;
        private System.Windows.Forms.TabPage site_map_TP;
        private System.Windows.Forms.Button exit_BUT;
        private System.Windows.Forms.TabPage setup_TP;
        private System.Windows.Forms.GroupBox type_of_topmost_file_GB;
        private System.Windows.Forms.RadioButton web_page_RB;
        private System.Windows.Forms.RichTextBox type_of_file_instructions_1_RTB;
        private System.Windows.Forms.RadioButton file_system_RB;
        private System.Windows.Forms.RichTextBox type_of_file_instructions_2_RTB;
        private System.Windows.Forms.Label type_of_topmost_file_message_LAB;
        private System.Windows.Forms.CheckBox broken_links_CHKBX;
        /// <summary>
        /// Shows the XML text from ApplicationState.xml_site_map after a successful run.
        /// </summary>
        private System.Windows.Forms.RichTextBox site_map_RTB;
        private System.Windows.Forms.GroupBox web_page_GB;
        private System.Windows.Forms.Label topmost_web_page_message_LAB;
        private System.Windows.Forms.TextBox topmost_web_page_TB;
        private System.Windows.Forms.Label setup_webpage_instructions_LAB;
        private System.Windows.Forms.GroupBox file_name_GB;
        private System.Windows.Forms.Label filename_instructions_LAB;
        /// <summary>
        /// Holds the path chosen through Browse or typed in. setup_entries_valid trims it and
        /// converts it to the topmost URI.
        /// </summary>
        private System.Windows.Forms.TextBox topmost_filename_TB;
        private System.Windows.Forms.Button topmost_filename_browse_BUT;
        private System.Windows.Forms.Label topmost_file_name_message_LAB;
        private System.Windows.Forms.Button prepare_site_map_BUT;
        private System.Windows.Forms.Label first_line_LAB;
        private System.Windows.Forms.Label second_line_LAB;
        /// <summary>
        /// Two message lines plus a page counter, all written by revise_status.
        /// </summary>
        private System.Windows.Forms.GroupBox status_GB;
        private System.Windows.Forms.CheckBox external_links_CHKBX;
        private System.Windows.Forms.RichTextBox tree_RTB;
        private System.Windows.Forms.Button save_site_map_BUT;
        private System.Windows.Forms.GroupBox site_map_options_GB;
        private System.Windows.Forms.ComboBox page_change_frequency_CB;
        private System.Windows.Forms.NumericUpDown page_priority_NUD;
        private System.Windows.Forms.DateTimePicker page_last_modified_DTP;
        private System.Windows.Forms.CheckBox page_change_frequency_CHKBX;
        private System.Windows.Forms.CheckBox page_last_modified_CKBX;
        private System.Windows.Forms.CheckBox page_priority_CHKBX;
        private System.Windows.Forms.Label site_map_contents_instructions_LAB;
        private System.Windows.Forms.GroupBox tree_reporting_options_GB;
        private System.Windows.Forms.CheckBox javascript_CHKBX;
        private System.Windows.Forms.CheckBox images_CHKBX;
        private System.Windows.Forms.CheckBox icons_CHKBX;
        private System.Windows.Forms.CheckBox css_CHKBX;
        private System.Windows.Forms.TreeView tree_view_TV;
        private System.Windows.Forms.TabPage site_tree_TP;
        private System.Windows.Forms.Button tree_clear_all_BUT;
        private System.Windows.Forms.Button tree_check_all_BUT;
        private System.Windows.Forms.Button site_clear_all_BUT;
        private System.Windows.Forms.Button site_check_all_BUT;
        private System.Windows.Forms.GroupBox traversal_limits_GB;
        private System.Windows.Forms.Label maximum_number_web_pages_LAB;
        /// <summary>
        /// Limits the number of tree nodes, counted by BrotherTree.NodeCount, not only the pages
        /// retrieved. Its own range is 1 to 1000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown maximum_number_nodes_NUD;
        /// <summary>
        /// Draws the tree whose root is BrotherTree.Root. The expand and collapse buttons set flags
        /// on the nodes and then invalidate this control so it repaints.
        /// </summary>
        private BrotherTreeView.BrotherTreeView brother_tree_view_BTV;
        private System.Windows.Forms.TextBox number_web_pages_TB;
        private System.Windows.Forms.Label number_web_pages_LAB;
        private System.Windows.Forms.Button expand_contents_BUT;
        private System.Windows.Forms.Button expand_children_BUT;
        private System.Windows.Forms.GroupBox children_GB;
        private System.Windows.Forms.GroupBox contents_GB;
        private System.Windows.Forms.Button collapse_children_BUT;
        private System.Windows.Forms.Button collapse_contents_BUT;
        private System.Windows.Forms.CheckBox display_duplicate_web_pages_CHKBX;
        private System.Windows.Forms.Label broken_LAB;
        private System.Windows.Forms.Label duplicate_LAB;
        private System.Windows.Forms.Label external_LAB;
        /// <summary>
        /// A color legend for the tree: its labels are colored red, green, blue and violet.
        /// </summary>
        private System.Windows.Forms.GroupBox links_GB;
        private System.Windows.Forms.Label normal_LAB;
        private System.Windows.Forms.Label follow_LAB;

        #region Constructor
        /// <summary>
        /// 
        /// </summary>
        public SiteMapper()
        {
            // Must run first, because every later step reads or sets controls that it creates.
            InitializeComponent();

            // Lets Application_Exit dispose a worker that is still held when the application shuts
            // down.
            Application.ApplicationExit += new EventHandler(Application_Exit);
            // The filter calls into user32.dll, so it is installed only when the platform reports
            // Win32NT.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) Application.AddMessageFilter(new MouseWheelMessageFilter());

            string version = this.ProductVersion;
            String[] version_numeral = version.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            this.Text = string.Format("{0} V{1}.{2}",
                this.ProductName, version_numeral[0], version_numeral[1]);
            // Records the size the designer gave the form, before any later change.
            ApplicationState.form_size = this.Size;
            // Set the executable icon in the form header to the icon associated with the executable
            this.Icon = GetExecutableIcon.get_executable_icon();
            // initialize_setup_TP sets this again. Both radio buttons then come up unchecked,
            // because neither type matches unselected.
            ApplicationState.file_or_web = ApplicationState.FileOrWeb.unselected;
            // Resets all tabs: the result tabs are removed and Setup is selected.
            initialize_GUI();
            // The first Open and Save dialogs start from the directory of the executable's local
            // path.
            open_last_directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Both dialogs start in the folder that holds the running executable.
            save_last_directory =  open_last_directory;
        }
        #endregion
        #region Dispose
        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization, when disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Initialize Component
        /// <summary>
        /// Creates and lays out the controls of the form
        /// </summary>
        private void InitializeComponent()
        {
            this.tab_pages_TC = new System.Windows.Forms.TabControl();
            this.setup_TP = new System.Windows.Forms.TabPage();
            this.traversal_limits_GB = new System.Windows.Forms.GroupBox();
            this.maximum_number_web_pages_LAB = new System.Windows.Forms.Label();
            this.maximum_number_nodes_NUD = new System.Windows.Forms.NumericUpDown();
            this.tree_reporting_options_GB = new System.Windows.Forms.GroupBox();
            this.display_duplicate_web_pages_CHKBX = new System.Windows.Forms.CheckBox();
            this.tree_clear_all_BUT = new System.Windows.Forms.Button();
            this.tree_check_all_BUT = new System.Windows.Forms.Button();
            this.javascript_CHKBX = new System.Windows.Forms.CheckBox();
            this.images_CHKBX = new System.Windows.Forms.CheckBox();
            this.icons_CHKBX = new System.Windows.Forms.CheckBox();
            this.css_CHKBX = new System.Windows.Forms.CheckBox();
            this.external_links_CHKBX = new System.Windows.Forms.CheckBox();
            this.broken_links_CHKBX = new System.Windows.Forms.CheckBox();
            this.site_map_options_GB = new System.Windows.Forms.GroupBox();
            this.site_clear_all_BUT = new System.Windows.Forms.Button();
            this.site_check_all_BUT = new System.Windows.Forms.Button();
            this.site_map_contents_instructions_LAB = new System.Windows.Forms.Label();
            this.page_priority_CHKBX = new System.Windows.Forms.CheckBox();
            this.page_last_modified_CKBX = new System.Windows.Forms.CheckBox();
            this.page_change_frequency_CHKBX = new System.Windows.Forms.CheckBox();
            this.page_last_modified_DTP = new System.Windows.Forms.DateTimePicker();
            this.page_priority_NUD = new System.Windows.Forms.NumericUpDown();
            this.page_change_frequency_CB = new System.Windows.Forms.ComboBox();
            this.status_GB = new System.Windows.Forms.GroupBox();
            this.number_web_pages_TB = new System.Windows.Forms.TextBox();
            this.number_web_pages_LAB = new System.Windows.Forms.Label();
            this.second_line_LAB = new System.Windows.Forms.Label();
            this.first_line_LAB = new System.Windows.Forms.Label();
            this.prepare_site_map_BUT = new System.Windows.Forms.Button();
            this.web_page_GB = new System.Windows.Forms.GroupBox();
            this.topmost_web_page_message_LAB = new System.Windows.Forms.Label();
            this.topmost_web_page_TB = new System.Windows.Forms.TextBox();
            this.setup_webpage_instructions_LAB = new System.Windows.Forms.Label();
            this.file_name_GB = new System.Windows.Forms.GroupBox();
            this.filename_instructions_LAB = new System.Windows.Forms.Label();
            this.topmost_filename_TB = new System.Windows.Forms.TextBox();
            this.topmost_filename_browse_BUT = new System.Windows.Forms.Button();
            this.topmost_file_name_message_LAB = new System.Windows.Forms.Label();
            this.type_of_topmost_file_GB = new System.Windows.Forms.GroupBox();
            this.type_of_topmost_file_message_LAB = new System.Windows.Forms.Label();
            this.type_of_file_instructions_2_RTB = new System.Windows.Forms.RichTextBox();
            this.type_of_file_instructions_1_RTB = new System.Windows.Forms.RichTextBox();
            this.file_system_RB = new System.Windows.Forms.RadioButton();
            this.web_page_RB = new System.Windows.Forms.RadioButton();
            this.site_map_TP = new System.Windows.Forms.TabPage();
            this.save_site_map_BUT = new System.Windows.Forms.Button();
            this.site_map_RTB = new System.Windows.Forms.RichTextBox();
            this.site_tree_TP = new System.Windows.Forms.TabPage();
            this.contents_GB = new System.Windows.Forms.GroupBox();
            this.collapse_contents_BUT = new System.Windows.Forms.Button();
            this.expand_contents_BUT = new System.Windows.Forms.Button();
            this.children_GB = new System.Windows.Forms.GroupBox();
            this.collapse_children_BUT = new System.Windows.Forms.Button();
            this.expand_children_BUT = new System.Windows.Forms.Button();
            this.brother_tree_view_BTV = new BrotherTreeView.BrotherTreeView();
            this.tree_RTB = new System.Windows.Forms.RichTextBox();
            this.tree_view_TV = new System.Windows.Forms.TreeView();
            this.exit_BUT = new System.Windows.Forms.Button();
            this.broken_LAB = new System.Windows.Forms.Label();
            this.external_LAB = new System.Windows.Forms.Label();
            this.duplicate_LAB = new System.Windows.Forms.Label();
            this.normal_LAB = new System.Windows.Forms.Label();
            this.links_GB = new System.Windows.Forms.GroupBox();
            this.follow_LAB = new System.Windows.Forms.Label();
            this.tab_pages_TC.SuspendLayout();
            this.setup_TP.SuspendLayout();
            this.traversal_limits_GB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maximum_number_nodes_NUD)).BeginInit();
            this.tree_reporting_options_GB.SuspendLayout();
            this.site_map_options_GB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.page_priority_NUD)).BeginInit();
            this.status_GB.SuspendLayout();
            this.web_page_GB.SuspendLayout();
            this.file_name_GB.SuspendLayout();
            this.type_of_topmost_file_GB.SuspendLayout();
            this.site_map_TP.SuspendLayout();
            this.site_tree_TP.SuspendLayout();
            this.contents_GB.SuspendLayout();
            this.children_GB.SuspendLayout();
            this.links_GB.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab_pages_TC
            // 
            this.tab_pages_TC.Controls.Add(this.setup_TP);
            this.tab_pages_TC.Controls.Add(this.site_map_TP);
            this.tab_pages_TC.Controls.Add(this.site_tree_TP);
            this.tab_pages_TC.Location = new System.Drawing.Point(10, 10);
            this.tab_pages_TC.Name = "tab_pages_TC";
            this.tab_pages_TC.SelectedIndex = 0;
            this.tab_pages_TC.Size = new System.Drawing.Size(620, 631);
            this.tab_pages_TC.TabIndex = 4;
            // 
            // setup_TP
            // 
            this.setup_TP.Controls.Add(this.traversal_limits_GB);
            this.setup_TP.Controls.Add(this.tree_reporting_options_GB);
            this.setup_TP.Controls.Add(this.site_map_options_GB);
            this.setup_TP.Controls.Add(this.status_GB);
            this.setup_TP.Controls.Add(this.prepare_site_map_BUT);
            this.setup_TP.Controls.Add(this.web_page_GB);
            this.setup_TP.Controls.Add(this.file_name_GB);
            this.setup_TP.Controls.Add(this.type_of_topmost_file_GB);
            this.setup_TP.Location = new System.Drawing.Point(4, 25);
            this.setup_TP.Name = "setup_TP";
            this.setup_TP.Size = new System.Drawing.Size(612, 602);
            this.setup_TP.TabIndex = 2;
            this.setup_TP.Tag = "setup";
            this.setup_TP.Text = "Setup";
            this.setup_TP.UseVisualStyleBackColor = true;
            this.setup_TP.Enter += new System.EventHandler(this.setup_TP_Enter);
            // 
            // traversal_limits_GB
            // 
            this.traversal_limits_GB.Controls.Add(this.maximum_number_web_pages_LAB);
            this.traversal_limits_GB.Controls.Add(this.maximum_number_nodes_NUD);
            this.traversal_limits_GB.Location = new System.Drawing.Point(12, 440);
            this.traversal_limits_GB.Name = "traversal_limits_GB";
            this.traversal_limits_GB.Size = new System.Drawing.Size(588, 55);
            this.traversal_limits_GB.TabIndex = 15;
            this.traversal_limits_GB.TabStop = false;
            this.traversal_limits_GB.Text = "Traversal Limits";
            // 
            // maximum_number_web_pages_LAB
            // 
            this.maximum_number_web_pages_LAB.AutoSize = true;
            this.maximum_number_web_pages_LAB.Location = new System.Drawing.Point(17, 25);
            this.maximum_number_web_pages_LAB.Name = "maximum_number_web_pages_LAB";
            this.maximum_number_web_pages_LAB.Size = new System.Drawing.Size(213, 17);
            this.maximum_number_web_pages_LAB.TabIndex = 1;
            this.maximum_number_web_pages_LAB.Text = "Maximum Number of Web Pages";
            this.maximum_number_web_pages_LAB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // maximum_number_nodes_NUD
            // 
            this.maximum_number_nodes_NUD.Location = new System.Drawing.Point(235, 22);
            this.maximum_number_nodes_NUD.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.maximum_number_nodes_NUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.maximum_number_nodes_NUD.Name = "maximum_number_nodes_NUD";
            this.maximum_number_nodes_NUD.Size = new System.Drawing.Size(55, 22);
            this.maximum_number_nodes_NUD.TabIndex = 0;
            this.maximum_number_nodes_NUD.Tag = "maximum_pages";
            this.maximum_number_nodes_NUD.Value = new decimal(new int[] { 400, 0, 0, 0 });
            this.maximum_number_nodes_NUD.ValueChanged += new System.EventHandler(this.maximum_number_nodes_NUD_ValueChanged);
            // 
            // tree_reporting_options_GB
            // 
            this.tree_reporting_options_GB.Controls.Add(this.display_duplicate_web_pages_CHKBX);
            this.tree_reporting_options_GB.Controls.Add(this.tree_clear_all_BUT);
            this.tree_reporting_options_GB.Controls.Add(this.tree_check_all_BUT);
            this.tree_reporting_options_GB.Controls.Add(this.javascript_CHKBX);
            this.tree_reporting_options_GB.Controls.Add(this.images_CHKBX);
            this.tree_reporting_options_GB.Controls.Add(this.icons_CHKBX);
            this.tree_reporting_options_GB.Controls.Add(this.css_CHKBX);
            this.tree_reporting_options_GB.Controls.Add(this.external_links_CHKBX);
            this.tree_reporting_options_GB.Controls.Add(this.broken_links_CHKBX);
            this.tree_reporting_options_GB.Location = new System.Drawing.Point(12, 335);
            this.tree_reporting_options_GB.Name = "tree_reporting_options_GB";
            this.tree_reporting_options_GB.Size = new System.Drawing.Size(588, 100);
            this.tree_reporting_options_GB.TabIndex = 14;
            this.tree_reporting_options_GB.TabStop = false;
            this.tree_reporting_options_GB.Text = "Tree Reporting Options";
            // 
            // display_duplicate_web_pages_CHKBX
            // 
            this.display_duplicate_web_pages_CHKBX.AutoSize = true;
            this.display_duplicate_web_pages_CHKBX.Location = new System.Drawing.Point(36, 68);
            this.display_duplicate_web_pages_CHKBX.Name = "display_duplicate_web_pages_CHKBX";
            this.display_duplicate_web_pages_CHKBX.Size = new System.Drawing.Size(213, 21);
            this.display_duplicate_web_pages_CHKBX.TabIndex = 2;
            this.display_duplicate_web_pages_CHKBX.Tag = "display_duplicate_pages";
            this.display_duplicate_web_pages_CHKBX.Text = "Display Duplicate Web Pages";
            this.display_duplicate_web_pages_CHKBX.UseVisualStyleBackColor = true;
            this.display_duplicate_web_pages_CHKBX.CheckedChanged += new System.EventHandler(this.CHKBX_CheckedChanged);
            // 
            // tree_clear_all_BUT
            // 
            this.tree_clear_all_BUT.Location = new System.Drawing.Point(469, 53);
            this.tree_clear_all_BUT.Name = "tree_clear_all_BUT";
            this.tree_clear_all_BUT.Size = new System.Drawing.Size(75, 25);
            this.tree_clear_all_BUT.TabIndex = 18;
            this.tree_clear_all_BUT.Tag = "tree_clear_all";
            this.tree_clear_all_BUT.Text = "Clear All";
            this.tree_clear_all_BUT.UseVisualStyleBackColor = true;
            this.tree_clear_all_BUT.Click += new System.EventHandler(this.BUT_Click);
            // 
            // tree_check_all_BUT
            // 
            this.tree_check_all_BUT.Location = new System.Drawing.Point(469, 22);
            this.tree_check_all_BUT.Name = "tree_check_all_BUT";
            this.tree_check_all_BUT.Size = new System.Drawing.Size(75, 25);
            this.tree_check_all_BUT.TabIndex = 17;
            this.tree_check_all_BUT.Tag = "tree_check_all";
            this.tree_check_all_BUT.Text = "Check All";
            this.tree_check_all_BUT.UseVisualStyleBackColor = true;
            this.tree_check_all_BUT.Click += new System.EventHandler(this.BUT_Click);
            // 
            // javascript_CHKBX
            // 
            this.javascript_CHKBX.AutoSize = true;
            this.javascript_CHKBX.Location = new System.Drawing.Point(365, 42);
            this.javascript_CHKBX.Name = "javascript_CHKBX";
            this.javascript_CHKBX.Size = new System.Drawing.Size(93, 21);
            this.javascript_CHKBX.TabIndex = 16;
            this.javascript_CHKBX.Tag = "javascript";
            this.javascript_CHKBX.Text = "JavaScript";
            this.javascript_CHKBX.UseVisualStyleBackColor = true;
            this.javascript_CHKBX.CheckedChanged += new System.EventHandler(this.CHKBX_CheckedChanged);
            // 
            // images_CHKBX
            // 
            this.images_CHKBX.AutoSize = true;
            this.images_CHKBX.Location = new System.Drawing.Point(365, 22);
            this.images_CHKBX.Name = "images_CHKBX";
            this.images_CHKBX.Size = new System.Drawing.Size(72, 21);
            this.images_CHKBX.TabIndex = 15;
            this.images_CHKBX.Tag = "images";
            this.images_CHKBX.Text = "Images";
            this.images_CHKBX.UseVisualStyleBackColor = true;
            this.images_CHKBX.CheckedChanged += new System.EventHandler(this.CHKBX_CheckedChanged);
            // 
            // icons_CHKBX
            // 
            this.icons_CHKBX.AutoSize = true;
            this.icons_CHKBX.Location = new System.Drawing.Point(229, 42);
            this.icons_CHKBX.Name = "icons_CHKBX";
            this.icons_CHKBX.Size = new System.Drawing.Size(60, 21);
            this.icons_CHKBX.TabIndex = 14;
            this.icons_CHKBX.Tag = "icons";
            this.icons_CHKBX.Text = "Icons";
            this.icons_CHKBX.UseVisualStyleBackColor = true;
            this.icons_CHKBX.CheckedChanged += new System.EventHandler(this.CHKBX_CheckedChanged);
            // 
            // css_CHKBX
            // 
            this.css_CHKBX.AutoSize = true;
            this.css_CHKBX.Location = new System.Drawing.Point(228, 22);
            this.css_CHKBX.Name = "css_CHKBX";
            this.css_CHKBX.Size = new System.Drawing.Size(54, 21);
            this.css_CHKBX.TabIndex = 13;
            this.css_CHKBX.Tag = "css";
            this.css_CHKBX.Text = "CSS";
            this.css_CHKBX.UseVisualStyleBackColor = true;
            this.css_CHKBX.CheckedChanged += new System.EventHandler(this.CHKBX_CheckedChanged);
            // 
            // external_links_CHKBX
            // 
            this.external_links_CHKBX.AutoSize = true;
            this.external_links_CHKBX.Location = new System.Drawing.Point(36, 42);
            this.external_links_CHKBX.Name = "external_links_CHKBX";
            this.external_links_CHKBX.Size = new System.Drawing.Size(115, 21);
            this.external_links_CHKBX.TabIndex = 12;
            this.external_links_CHKBX.Tag = "external_links";
            this.external_links_CHKBX.Text = "External Links";
            this.external_links_CHKBX.UseVisualStyleBackColor = true;
            this.external_links_CHKBX.CheckedChanged += new System.EventHandler(this.CHKBX_CheckedChanged);
            // 
            // broken_links_CHKBX
            // 
            this.broken_links_CHKBX.AutoSize = true;
            this.broken_links_CHKBX.Location = new System.Drawing.Point(36, 22);
            this.broken_links_CHKBX.Name = "broken_links_CHKBX";
            this.broken_links_CHKBX.Size = new System.Drawing.Size(109, 21);
            this.broken_links_CHKBX.TabIndex = 4;
            this.broken_links_CHKBX.Tag = "broken_links";
            this.broken_links_CHKBX.Text = "Broken Links";
            this.broken_links_CHKBX.UseVisualStyleBackColor = true;
            this.broken_links_CHKBX.CheckedChanged += new System.EventHandler(this.CHKBX_CheckedChanged);
            // 
            // site_map_options_GB
            // 
            this.site_map_options_GB.Controls.Add(this.site_clear_all_BUT);
            this.site_map_options_GB.Controls.Add(this.site_check_all_BUT);
            this.site_map_options_GB.Controls.Add(this.site_map_contents_instructions_LAB);
            this.site_map_options_GB.Controls.Add(this.page_priority_CHKBX);
            this.site_map_options_GB.Controls.Add(this.page_last_modified_CKBX);
            this.site_map_options_GB.Controls.Add(this.page_change_frequency_CHKBX);
            this.site_map_options_GB.Controls.Add(this.page_last_modified_DTP);
            this.site_map_options_GB.Controls.Add(this.page_priority_NUD);
            this.site_map_options_GB.Controls.Add(this.page_change_frequency_CB);
            this.site_map_options_GB.Location = new System.Drawing.Point(12, 231);
            this.site_map_options_GB.Name = "site_map_options_GB";
            this.site_map_options_GB.Size = new System.Drawing.Size(588, 99);
            this.site_map_options_GB.TabIndex = 13;
            this.site_map_options_GB.TabStop = false;
            this.site_map_options_GB.Tag = "site_map_options";
            this.site_map_options_GB.Text = "Site Map Options";
            // 
            // site_clear_all_BUT
            // 
            this.site_clear_all_BUT.Location = new System.Drawing.Point(469, 56);
            this.site_clear_all_BUT.Name = "site_clear_all_BUT";
            this.site_clear_all_BUT.Size = new System.Drawing.Size(75, 25);
            this.site_clear_all_BUT.TabIndex = 12;
            this.site_clear_all_BUT.Tag = "site_clear_all";
            this.site_clear_all_BUT.Text = "Clear All";
            this.site_clear_all_BUT.UseVisualStyleBackColor = true;
            this.site_clear_all_BUT.Click += new System.EventHandler(this.BUT_Click);
            // 
            // site_check_all_BUT
            // 
            this.site_check_all_BUT.Location = new System.Drawing.Point(469, 25);
            this.site_check_all_BUT.Name = "site_check_all_BUT";
            this.site_check_all_BUT.Size = new System.Drawing.Size(75, 25);
            this.site_check_all_BUT.TabIndex = 11;
            this.site_check_all_BUT.Tag = "site_check_all";
            this.site_check_all_BUT.Text = "Check All";
            this.site_check_all_BUT.UseVisualStyleBackColor = true;
            this.site_check_all_BUT.Click += new System.EventHandler(this.BUT_Click);
            // 
            // site_map_contents_instructions_LAB
            // 
            this.site_map_contents_instructions_LAB.AutoSize = true;
            this.site_map_contents_instructions_LAB.Location = new System.Drawing.Point(6, 18);
            this.site_map_contents_instructions_LAB.Name = "site_map_contents_instructions_LAB";
            this.site_map_contents_instructions_LAB.Size = new System.Drawing.Size(377, 17);
            this.site_map_contents_instructions_LAB.TabIndex = 10;
            this.site_map_contents_instructions_LAB.Text = "Check items that are desired to be included in the site map";
            // 
            // page_priority_CHKBX
            // 
            this.page_priority_CHKBX.AutoSize = true;
            this.page_priority_CHKBX.Location = new System.Drawing.Point(360, 39);
            this.page_priority_CHKBX.Name = "page_priority_CHKBX";
            this.page_priority_CHKBX.Size = new System.Drawing.Size(71, 21);
            this.page_priority_CHKBX.TabIndex = 9;
            this.page_priority_CHKBX.Tag = "page_priority";
            this.page_priority_CHKBX.Text = "Priority";
            this.page_priority_CHKBX.UseVisualStyleBackColor = true;
            this.page_priority_CHKBX.CheckedChanged += new System.EventHandler(this.CHKBX_CheckedChanged);
            // 
            // page_last_modified_CKBX
            // 
            this.page_last_modified_CKBX.AutoSize = true;
            this.page_last_modified_CKBX.Location = new System.Drawing.Point(212, 39);
            this.page_last_modified_CKBX.Name = "page_last_modified_CKBX";
            this.page_last_modified_CKBX.Size = new System.Drawing.Size(111, 21);
            this.page_last_modified_CKBX.TabIndex = 8;
            this.page_last_modified_CKBX.Tag = "page_last_modified";
            this.page_last_modified_CKBX.Text = "Last Modified";
            this.page_last_modified_CKBX.UseVisualStyleBackColor = true;
            this.page_last_modified_CKBX.CheckedChanged += new System.EventHandler(this.CHKBX_CheckedChanged);
            // 
            // page_change_frequency_CHKBX
            // 
            this.page_change_frequency_CHKBX.AutoSize = true;
            this.page_change_frequency_CHKBX.Location = new System.Drawing.Point(8, 39);
            this.page_change_frequency_CHKBX.Name = "page_change_frequency_CHKBX";
            this.page_change_frequency_CHKBX.Size = new System.Drawing.Size(184, 21);
            this.page_change_frequency_CHKBX.TabIndex = 7;
            this.page_change_frequency_CHKBX.Tag = "page_change_frequency";
            this.page_change_frequency_CHKBX.Text = "Page Change Frequency";
            this.page_change_frequency_CHKBX.UseVisualStyleBackColor = true;
            this.page_change_frequency_CHKBX.CheckedChanged += new System.EventHandler(this.CHKBX_CheckedChanged);
            // 
            // page_last_modified_DTP
            // 
            this.page_last_modified_DTP.CustomFormat = "MM/dd/yyyy";
            this.page_last_modified_DTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.page_last_modified_DTP.Location = new System.Drawing.Point(210, 64);
            this.page_last_modified_DTP.Name = "page_last_modified_DTP";
            this.page_last_modified_DTP.Size = new System.Drawing.Size(101, 22);
            this.page_last_modified_DTP.TabIndex = 6;
            this.page_last_modified_DTP.Value = new System.DateTime(2014, 2, 21, 11, 28, 54, 0);
            this.page_last_modified_DTP.ValueChanged += new System.EventHandler(this.page_last_modified_DTP_ValueChanged);
            // 
            // page_priority_NUD
            // 
            this.page_priority_NUD.DecimalPlaces = 1;
            this.page_priority_NUD.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.page_priority_NUD.Location = new System.Drawing.Point(359, 64);
            this.page_priority_NUD.Maximum = new decimal(new int[] { 10, 0, 0, 65536 });
            this.page_priority_NUD.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.page_priority_NUD.Name = "page_priority_NUD";
            this.page_priority_NUD.Size = new System.Drawing.Size(55, 22);
            this.page_priority_NUD.TabIndex = 4;
            this.page_priority_NUD.Value = new decimal(new int[] { 5, 0, 0, 65536 });
            this.page_priority_NUD.ValueChanged += new System.EventHandler(this.page_priority_NUD_ValueChanged);
            // 
            // page_change_frequency_CB
            // 
            this.page_change_frequency_CB.FormattingEnabled = true;
            this.page_change_frequency_CB.Items.AddRange(new object[] {
            "always",
            "hourly",
            "daily",
            "weekly",
            "monthly",
            "yearly",
            "never"});
            this.page_change_frequency_CB.Location = new System.Drawing.Point(8, 64);
            this.page_change_frequency_CB.Name = "page_change_frequency_CB";
            this.page_change_frequency_CB.Size = new System.Drawing.Size(136, 24);
            this.page_change_frequency_CB.TabIndex = 1;
            this.page_change_frequency_CB.Text = "monthly";
            this.page_change_frequency_CB.SelectedIndexChanged += new System.EventHandler(this.page_change_frequency_CB_SelectedIndexChanged);
            // 
            // status_GB
            // 
            this.status_GB.Controls.Add(this.number_web_pages_TB);
            this.status_GB.Controls.Add(this.number_web_pages_LAB);
            this.status_GB.Controls.Add(this.second_line_LAB);
            this.status_GB.Controls.Add(this.first_line_LAB);
            this.status_GB.Location = new System.Drawing.Point(12, 530);
            this.status_GB.Name = "status_GB";
            this.status_GB.Size = new System.Drawing.Size(588, 63);
            this.status_GB.TabIndex = 11;
            this.status_GB.TabStop = false;
            this.status_GB.Text = "Status";
            // 
            // number_web_pages_TB
            // 
            this.number_web_pages_TB.Location = new System.Drawing.Point(534, 18);
            this.number_web_pages_TB.Name = "number_web_pages_TB";
            this.number_web_pages_TB.ReadOnly = true;
            this.number_web_pages_TB.Size = new System.Drawing.Size(44, 22);
            this.number_web_pages_TB.TabIndex = 12;
            this.number_web_pages_TB.Text = "123";
            this.number_web_pages_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // number_web_pages_LAB
            // 
            this.number_web_pages_LAB.AutoSize = true;
            this.number_web_pages_LAB.Location = new System.Drawing.Point(400, 19);
            this.number_web_pages_LAB.Name = "number_web_pages_LAB";
            this.number_web_pages_LAB.Size = new System.Drawing.Size(135, 17);
            this.number_web_pages_LAB.TabIndex = 11;
            this.number_web_pages_LAB.Text = "Number Web Pages";
            // 
            // second_line_LAB
            // 
            this.second_line_LAB.AutoSize = true;
            this.second_line_LAB.Location = new System.Drawing.Point(8, 40);
            this.second_line_LAB.Name = "second_line_LAB";
            this.second_line_LAB.Size = new System.Drawing.Size(118, 17);
            this.second_line_LAB.TabIndex = 10;
            this.second_line_LAB.Text = "second_line_LAB";
            // 
            // first_line_LAB
            // 
            this.first_line_LAB.AutoSize = true;
            this.first_line_LAB.Location = new System.Drawing.Point(8, 19);
            this.first_line_LAB.Name = "first_line_LAB";
            this.first_line_LAB.Size = new System.Drawing.Size(95, 17);
            this.first_line_LAB.TabIndex = 9;
            this.first_line_LAB.Text = "first_line_LAB";
            // 
            // prepare_site_map_BUT
            // 
            this.prepare_site_map_BUT.Location = new System.Drawing.Point(470, 502);
            this.prepare_site_map_BUT.Name = "prepare_site_map_BUT";
            this.prepare_site_map_BUT.Size = new System.Drawing.Size(130, 25);
            this.prepare_site_map_BUT.TabIndex = 8;
            this.prepare_site_map_BUT.Tag = "prepare_site_map";
            this.prepare_site_map_BUT.Text = "Prepare Site Map";
            this.prepare_site_map_BUT.UseVisualStyleBackColor = true;
            this.prepare_site_map_BUT.Click += new System.EventHandler(this.BUT_Click);
            // 
            // web_page_GB
            // 
            this.web_page_GB.Controls.Add(this.topmost_web_page_message_LAB);
            this.web_page_GB.Controls.Add(this.topmost_web_page_TB);
            this.web_page_GB.Controls.Add(this.setup_webpage_instructions_LAB);
            this.web_page_GB.Location = new System.Drawing.Point(12, 100);
            this.web_page_GB.Name = "web_page_GB";
            this.web_page_GB.Size = new System.Drawing.Size(588, 126);
            this.web_page_GB.TabIndex = 7;
            this.web_page_GB.TabStop = false;
            this.web_page_GB.Text = "Web Page";
            this.web_page_GB.Visible = false;
            // 
            // topmost_web_page_message_LAB
            // 
            this.topmost_web_page_message_LAB.AutoSize = true;
            this.topmost_web_page_message_LAB.ForeColor = System.Drawing.Color.Red;
            this.topmost_web_page_message_LAB.Location = new System.Drawing.Point(9, 76);
            this.topmost_web_page_message_LAB.Name = "topmost_web_page_message_LAB";
            this.topmost_web_page_message_LAB.Size = new System.Drawing.Size(230, 17);
            this.topmost_web_page_message_LAB.TabIndex = 2;
            this.topmost_web_page_message_LAB.Text = "topmost_web_page_message_LAB";
            // 
            // topmost_web_page_TB
            // 
            this.topmost_web_page_TB.Location = new System.Drawing.Point(15, 45);
            this.topmost_web_page_TB.Name = "topmost_web_page_TB";
            this.topmost_web_page_TB.Size = new System.Drawing.Size(526, 22);
            this.topmost_web_page_TB.TabIndex = 1;
            this.topmost_web_page_TB.Tag = "topmost_web_page";
            this.topmost_web_page_TB.KeyUp += new System.Windows.Forms.KeyEventHandler(this.topmost_TB_KeyUp);
            // 
            // setup_webpage_instructions_LAB
            // 
            this.setup_webpage_instructions_LAB.AutoSize = true;
            this.setup_webpage_instructions_LAB.Location = new System.Drawing.Point(9, 23);
            this.setup_webpage_instructions_LAB.Name = "setup_webpage_instructions_LAB";
            this.setup_webpage_instructions_LAB.Size = new System.Drawing.Size(216, 17);
            this.setup_webpage_instructions_LAB.TabIndex = 0;
            this.setup_webpage_instructions_LAB.Text = "Enter topmost web page address";
            // 
            // file_name_GB
            // 
            this.file_name_GB.Controls.Add(this.filename_instructions_LAB);
            this.file_name_GB.Controls.Add(this.topmost_filename_TB);
            this.file_name_GB.Controls.Add(this.topmost_filename_browse_BUT);
            this.file_name_GB.Controls.Add(this.topmost_file_name_message_LAB);
            this.file_name_GB.Location = new System.Drawing.Point(12, 100);
            this.file_name_GB.Name = "file_name_GB";
            this.file_name_GB.Size = new System.Drawing.Size(588, 126);
            this.file_name_GB.TabIndex = 6;
            this.file_name_GB.TabStop = false;
            this.file_name_GB.Text = "File Name";
            this.file_name_GB.Visible = false;
            // 
            // filename_instructions_LAB
            // 
            this.filename_instructions_LAB.AutoSize = true;
            this.filename_instructions_LAB.Location = new System.Drawing.Point(12, 24);
            this.filename_instructions_LAB.Name = "filename_instructions_LAB";
            this.filename_instructions_LAB.Size = new System.Drawing.Size(433, 17);
            this.filename_instructions_LAB.TabIndex = 0;
            this.filename_instructions_LAB.Text = "Enter fully qualified filename or use Browse button to specify the file";
            // 
            // topmost_filename_TB
            // 
            this.topmost_filename_TB.Location = new System.Drawing.Point(15, 44);
            this.topmost_filename_TB.MaxLength = 260;
            this.topmost_filename_TB.Name = "topmost_filename_TB";
            this.topmost_filename_TB.Size = new System.Drawing.Size(563, 22);
            this.topmost_filename_TB.TabIndex = 0;
            this.topmost_filename_TB.Tag = "topmost_filename";
            this.topmost_filename_TB.KeyUp += new System.Windows.Forms.KeyEventHandler(this.topmost_TB_KeyUp);
            // 
            // topmost_filename_browse_BUT
            // 
            this.topmost_filename_browse_BUT.Location = new System.Drawing.Point(257, 92);
            this.topmost_filename_browse_BUT.Name = "topmost_filename_browse_BUT";
            this.topmost_filename_browse_BUT.Size = new System.Drawing.Size(75, 25);
            this.topmost_filename_browse_BUT.TabIndex = 2;
            this.topmost_filename_browse_BUT.Tag = "topmost_filename_browse";
            this.topmost_filename_browse_BUT.Text = "Browse";
            this.topmost_filename_browse_BUT.UseVisualStyleBackColor = true;
            this.topmost_filename_browse_BUT.Click += new System.EventHandler(this.BUT_Click);
            // 
            // topmost_file_name_message_LAB
            // 
            this.topmost_file_name_message_LAB.AutoSize = true;
            this.topmost_file_name_message_LAB.ForeColor = System.Drawing.Color.Red;
            this.topmost_file_name_message_LAB.Location = new System.Drawing.Point(17, 69);
            this.topmost_file_name_message_LAB.Name = "topmost_file_name_message_LAB";
            this.topmost_file_name_message_LAB.Size = new System.Drawing.Size(226, 17);
            this.topmost_file_name_message_LAB.TabIndex = 3;
            this.topmost_file_name_message_LAB.Text = "topmost_file_name_message_LAB";
            // 
            // type_of_topmost_file_GB
            // 
            this.type_of_topmost_file_GB.Controls.Add(this.type_of_topmost_file_message_LAB);
            this.type_of_topmost_file_GB.Controls.Add(this.type_of_file_instructions_2_RTB);
            this.type_of_topmost_file_GB.Controls.Add(this.type_of_file_instructions_1_RTB);
            this.type_of_topmost_file_GB.Controls.Add(this.file_system_RB);
            this.type_of_topmost_file_GB.Controls.Add(this.web_page_RB);
            this.type_of_topmost_file_GB.Location = new System.Drawing.Point(12, 4);
            this.type_of_topmost_file_GB.Name = "type_of_topmost_file_GB";
            this.type_of_topmost_file_GB.Size = new System.Drawing.Size(588, 91);
            this.type_of_topmost_file_GB.TabIndex = 0;
            this.type_of_topmost_file_GB.TabStop = false;
            this.type_of_topmost_file_GB.Text = "Type of Topmost File";
            // 
            // type_of_topmost_file_message_LAB
            // 
            this.type_of_topmost_file_message_LAB.AutoSize = true;
            this.type_of_topmost_file_message_LAB.ForeColor = System.Drawing.Color.Red;
            this.type_of_topmost_file_message_LAB.Location = new System.Drawing.Point(12, 67);
            this.type_of_topmost_file_message_LAB.Name = "type_of_topmost_file_message_LAB";
            this.type_of_topmost_file_message_LAB.Size = new System.Drawing.Size(238, 17);
            this.type_of_topmost_file_message_LAB.TabIndex = 4;
            this.type_of_topmost_file_message_LAB.Text = "type_of_topmost_file_message_LAB";
            // 
            // type_of_file_instructions_2_RTB
            // 
            this.type_of_file_instructions_2_RTB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.type_of_file_instructions_2_RTB.Location = new System.Drawing.Point(320, 45);
            this.type_of_file_instructions_2_RTB.Name = "type_of_file_instructions_2_RTB";
            this.type_of_file_instructions_2_RTB.ReadOnly = true;
            this.type_of_file_instructions_2_RTB.Size = new System.Drawing.Size(255, 21);
            this.type_of_file_instructions_2_RTB.TabIndex = 3;
            this.type_of_file_instructions_2_RTB.Text = "Usually starts with C: or the file;// Scheme";
            // 
            // type_of_file_instructions_1_RTB
            // 
            this.type_of_file_instructions_1_RTB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.type_of_file_instructions_1_RTB.Location = new System.Drawing.Point(10, 45);
            this.type_of_file_instructions_1_RTB.Name = "type_of_file_instructions_1_RTB";
            this.type_of_file_instructions_1_RTB.ReadOnly = true;
            this.type_of_file_instructions_1_RTB.Size = new System.Drawing.Size(275, 21);
            this.type_of_file_instructions_1_RTB.TabIndex = 2;
            this.type_of_file_instructions_1_RTB.Text = "Usually starts with the http:// or https:// Scheme";
            // 
            // file_system_RB
            // 
            this.file_system_RB.AutoSize = true;
            this.file_system_RB.Location = new System.Drawing.Point(317, 21);
            this.file_system_RB.Name = "file_system_RB";
            this.file_system_RB.Size = new System.Drawing.Size(98, 21);
            this.file_system_RB.TabIndex = 1;
            this.file_system_RB.TabStop = true;
            this.file_system_RB.Tag = "file_system_type";
            this.file_system_RB.Text = "File System";
            this.file_system_RB.UseVisualStyleBackColor = true;
            this.file_system_RB.CheckedChanged += new System.EventHandler(this.RB_CheckedChanged);
            // 
            // web_page_RB
            // 
            this.web_page_RB.AutoSize = true;
            this.web_page_RB.Location = new System.Drawing.Point(6, 21);
            this.web_page_RB.Name = "web_page_RB";
            this.web_page_RB.Size = new System.Drawing.Size(92, 21);
            this.web_page_RB.TabIndex = 0;
            this.web_page_RB.TabStop = true;
            this.web_page_RB.Tag = "web_page_type";
            this.web_page_RB.Text = "Web Page";
            this.web_page_RB.UseVisualStyleBackColor = true;
            this.web_page_RB.CheckedChanged += new System.EventHandler(this.RB_CheckedChanged);
            // 
            // site_map_TP
            // 
            this.site_map_TP.Controls.Add(this.save_site_map_BUT);
            this.site_map_TP.Controls.Add(this.site_map_RTB);
            this.site_map_TP.Location = new System.Drawing.Point(4, 25);
            this.site_map_TP.Name = "site_map_TP";
            this.site_map_TP.Padding = new System.Windows.Forms.Padding(3);
            this.site_map_TP.Size = new System.Drawing.Size(612, 602);
            this.site_map_TP.TabIndex = 1;
            this.site_map_TP.Tag = "site_map";
            this.site_map_TP.Text = "Site Map";
            this.site_map_TP.UseVisualStyleBackColor = true;
            this.site_map_TP.Enter += new System.EventHandler(this.site_map_TP_Enter);
            // 
            // save_site_map_BUT
            // 
            this.save_site_map_BUT.Location = new System.Drawing.Point(493, 555);
            this.save_site_map_BUT.Name = "save_site_map_BUT";
            this.save_site_map_BUT.Size = new System.Drawing.Size(113, 25);
            this.save_site_map_BUT.TabIndex = 1;
            this.save_site_map_BUT.Tag = "save_site_map";
            this.save_site_map_BUT.Text = "Save Site Map";
            this.save_site_map_BUT.UseVisualStyleBackColor = true;
            this.save_site_map_BUT.Click += new System.EventHandler(this.BUT_Click);
            // 
            // site_map_RTB
            // 
            this.site_map_RTB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.site_map_RTB.Location = new System.Drawing.Point(4, 5);
            this.site_map_RTB.MaxLength = 300;
            this.site_map_RTB.Name = "site_map_RTB";
            this.site_map_RTB.Size = new System.Drawing.Size(602, 539);
            this.site_map_RTB.TabIndex = 0;
            this.site_map_RTB.Text = "";
            // 
            // site_tree_TP
            // 
            this.site_tree_TP.Controls.Add(this.links_GB);
            this.site_tree_TP.Controls.Add(this.contents_GB);
            this.site_tree_TP.Controls.Add(this.children_GB);
            this.site_tree_TP.Controls.Add(this.brother_tree_view_BTV);
            this.site_tree_TP.Location = new System.Drawing.Point(4, 25);
            this.site_tree_TP.Name = "site_tree_TP";
            this.site_tree_TP.Size = new System.Drawing.Size(612, 602);
            this.site_tree_TP.TabIndex = 5;
            this.site_tree_TP.Text = "Site Tree";
            this.site_tree_TP.UseVisualStyleBackColor = true;
            this.site_tree_TP.Enter += new System.EventHandler(this.site_tree_TP_Enter);
            // 
            // contents_GB
            // 
            this.contents_GB.Controls.Add(this.collapse_contents_BUT);
            this.contents_GB.Controls.Add(this.expand_contents_BUT);
            this.contents_GB.Location = new System.Drawing.Point(201, 535);
            this.contents_GB.Name = "contents_GB";
            this.contents_GB.Size = new System.Drawing.Size(177, 57);
            this.contents_GB.TabIndex = 4;
            this.contents_GB.TabStop = false;
            this.contents_GB.Text = "Contents";
            // 
            // collapse_contents_BUT
            // 
            this.collapse_contents_BUT.Location = new System.Drawing.Point(91, 21);
            this.collapse_contents_BUT.Name = "collapse_contents_BUT";
            this.collapse_contents_BUT.Size = new System.Drawing.Size(75, 25);
            this.collapse_contents_BUT.TabIndex = 3;
            this.collapse_contents_BUT.Tag = "collapse_contents";
            this.collapse_contents_BUT.Text = "Collapse";
            this.collapse_contents_BUT.UseVisualStyleBackColor = true;
            this.collapse_contents_BUT.Click += new System.EventHandler(this.BUT_Click);
            // 
            // expand_contents_BUT
            // 
            this.expand_contents_BUT.Location = new System.Drawing.Point(7, 21);
            this.expand_contents_BUT.Name = "expand_contents_BUT";
            this.expand_contents_BUT.Size = new System.Drawing.Size(75, 25);
            this.expand_contents_BUT.TabIndex = 2;
            this.expand_contents_BUT.Tag = "expand_contents";
            this.expand_contents_BUT.Text = "Expand";
            this.expand_contents_BUT.UseVisualStyleBackColor = true;
            this.expand_contents_BUT.Click += new System.EventHandler(this.BUT_Click);
            // 
            // children_GB
            // 
            this.children_GB.Controls.Add(this.collapse_children_BUT);
            this.children_GB.Controls.Add(this.expand_children_BUT);
            this.children_GB.Location = new System.Drawing.Point(13, 535);
            this.children_GB.Name = "children_GB";
            this.children_GB.Size = new System.Drawing.Size(177, 57);
            this.children_GB.TabIndex = 3;
            this.children_GB.TabStop = false;
            this.children_GB.Text = "Children";
            // 
            // collapse_children_BUT
            // 
            this.collapse_children_BUT.Location = new System.Drawing.Point(93, 21);
            this.collapse_children_BUT.Name = "collapse_children_BUT";
            this.collapse_children_BUT.Size = new System.Drawing.Size(75, 25);
            this.collapse_children_BUT.TabIndex = 2;
            this.collapse_children_BUT.Tag = "collapse_children";
            this.collapse_children_BUT.Text = "Collapse";
            this.collapse_children_BUT.UseVisualStyleBackColor = true;
            this.collapse_children_BUT.Click += new System.EventHandler(this.BUT_Click);
            // 
            // expand_children_BUT
            // 
            this.expand_children_BUT.Location = new System.Drawing.Point(8, 21);
            this.expand_children_BUT.Name = "expand_children_BUT";
            this.expand_children_BUT.Size = new System.Drawing.Size(75, 25);
            this.expand_children_BUT.TabIndex = 1;
            this.expand_children_BUT.Tag = "expand_children";
            this.expand_children_BUT.Text = "Expand";
            this.expand_children_BUT.UseVisualStyleBackColor = true;
            this.expand_children_BUT.Click += new System.EventHandler(this.BUT_Click);
            // 
            // brother_tree_view_BTV
            // 
            this.brother_tree_view_BTV.AutoScroll = true;
            this.brother_tree_view_BTV.Location = new System.Drawing.Point(3, 3);
            this.brother_tree_view_BTV.Name = "brother_tree_view_BTV";
            this.brother_tree_view_BTV.Size = new System.Drawing.Size(606, 519);
            this.brother_tree_view_BTV.TabIndex = 0;
            this.brother_tree_view_BTV.Text = "brother_tree_view_BTV";
            // 
            // tree_RTB
            // 
            this.tree_RTB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tree_RTB.Location = new System.Drawing.Point(4, 8);
            this.tree_RTB.MaxLength = 300;
            this.tree_RTB.Name = "tree_RTB";
            this.tree_RTB.Size = new System.Drawing.Size(566, 531);
            this.tree_RTB.TabIndex = 1;
            this.tree_RTB.Text = "";
            // 
            // tree_view_TV
            // 
            this.tree_view_TV.LineColor = System.Drawing.Color.Empty;
            this.tree_view_TV.Location = new System.Drawing.Point(3, 5);
            this.tree_view_TV.Name = "tree_view_TV";
            this.tree_view_TV.Size = new System.Drawing.Size(569, 537);
            this.tree_view_TV.TabIndex = 0;
            // 
            // exit_BUT
            // 
            this.exit_BUT.Location = new System.Drawing.Point(555, 647);
            this.exit_BUT.Name = "exit_BUT";
            this.exit_BUT.Size = new System.Drawing.Size(75, 25);
            this.exit_BUT.TabIndex = 5;
            this.exit_BUT.Tag = "exit";
            this.exit_BUT.Text = "Exit";
            this.exit_BUT.UseVisualStyleBackColor = true;
            this.exit_BUT.Click += new System.EventHandler(this.BUT_Click);
            // 
            // broken_LAB
            // 
            this.broken_LAB.AutoSize = true;
            this.broken_LAB.ForeColor = System.Drawing.Color.Red;
            this.broken_LAB.Location = new System.Drawing.Point(83, 18);
            this.broken_LAB.Name = "broken_LAB";
            this.broken_LAB.Size = new System.Drawing.Size(53, 17);
            this.broken_LAB.TabIndex = 5;
            this.broken_LAB.Text = "Broken";
            // 
            // external_LAB
            // 
            this.external_LAB.AutoSize = true;
            this.external_LAB.ForeColor = System.Drawing.Color.Green;
            this.external_LAB.Location = new System.Drawing.Point(83, 35);
            this.external_LAB.Name = "external_LAB";
            this.external_LAB.Size = new System.Drawing.Size(59, 17);
            this.external_LAB.TabIndex = 6;
            this.external_LAB.Text = "External";
            // 
            // duplicate_LAB
            // 
            this.duplicate_LAB.AutoSize = true;
            this.duplicate_LAB.ForeColor = System.Drawing.Color.DodgerBlue;
            this.duplicate_LAB.Location = new System.Drawing.Point(6, 35);
            this.duplicate_LAB.Name = "duplicate_LAB";
            this.duplicate_LAB.Size = new System.Drawing.Size(67, 17);
            this.duplicate_LAB.TabIndex = 7;
            this.duplicate_LAB.Text = "Duplicate";
            // 
            // normal_LAB
            // 
            this.normal_LAB.AutoSize = true;
            this.normal_LAB.Location = new System.Drawing.Point(6, 18);
            this.normal_LAB.Name = "normal_LAB";
            this.normal_LAB.Size = new System.Drawing.Size(53, 17);
            this.normal_LAB.TabIndex = 8;
            this.normal_LAB.Text = "Normal";
            // 
            // links_GB
            // 
            this.links_GB.Controls.Add(this.follow_LAB);
            this.links_GB.Controls.Add(this.external_LAB);
            this.links_GB.Controls.Add(this.duplicate_LAB);
            this.links_GB.Controls.Add(this.broken_LAB);
            this.links_GB.Controls.Add(this.normal_LAB);
            this.links_GB.Location = new System.Drawing.Point(389, 535);
            this.links_GB.Name = "links_GB";
            this.links_GB.Size = new System.Drawing.Size(210, 57);
            this.links_GB.TabIndex = 9;
            this.links_GB.TabStop = false;
            this.links_GB.Text = "Link Colors";
            // 
            // follow_LAB
            // 
            this.follow_LAB.AutoSize = true;
            this.follow_LAB.ForeColor = System.Drawing.Color.DarkViolet;
            this.follow_LAB.Location = new System.Drawing.Point(150, 18);
            this.follow_LAB.Name = "follow_LAB";
            this.follow_LAB.Size = new System.Drawing.Size(47, 17);
            this.follow_LAB.TabIndex = 9;
            this.follow_LAB.Text = "Follow";
            // 
            // SiteMapper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(642, 676);
            this.Controls.Add(this.exit_BUT);
            this.Controls.Add(this.tab_pages_TC);
            this.Name = "SiteMapper";
            this.Text = "SiteMapper";
            this.tab_pages_TC.ResumeLayout(false);
            this.setup_TP.ResumeLayout(false);
            this.traversal_limits_GB.ResumeLayout(false);
            this.traversal_limits_GB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maximum_number_nodes_NUD)).EndInit();
            this.tree_reporting_options_GB.ResumeLayout(false);
            this.tree_reporting_options_GB.PerformLayout();
            this.site_map_options_GB.ResumeLayout(false);
            this.site_map_options_GB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.page_priority_NUD)).EndInit();
            this.status_GB.ResumeLayout(false);
            this.status_GB.PerformLayout();
            this.web_page_GB.ResumeLayout(false);
            this.web_page_GB.PerformLayout();
            this.file_name_GB.ResumeLayout(false);
            this.file_name_GB.PerformLayout();
            this.type_of_topmost_file_GB.ResumeLayout(false);
            this.type_of_topmost_file_GB.PerformLayout();
            this.site_map_TP.ResumeLayout(false);
            this.site_tree_TP.ResumeLayout(false);
            this.contents_GB.ResumeLayout(false);
            this.children_GB.ResumeLayout(false);
            this.links_GB.ResumeLayout(false);
            this.links_GB.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        #region Mouse Wheel Message Filter
        // Redirects mouse wheel messages to the control under the mouse pointer,
        // so that panels and other scrollable controls scroll without having the focus.
        // The filter is installed in the constructor, on Windows alone (user32.dll), by the following:
        // Application.AddMessageFilter(new MouseWheelMessageFilter());

        internal class MouseWheelMessageFilter : IMessageFilter
        {
            /// <summary>
            /// Windows message number for a vertical wheel turn.
            /// </summary>
            private const
           int WM_MOUSEWHEEL = 0x20A;

            /// <summary>
            /// Returns the handle of the window at a screen point, or zero when there is none.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("user32.dll")]
            static extern 
            IntPtr WindowFromPoint(Point p);

            /// <summary>
            /// Delivers the message to the target window and waits for it to be handled, unlike a
            /// posted message.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("user32.dll")]
            static extern
            IntPtr SendMessage (IntPtr hWnd, Int32 msg, IntPtr wParam, IntPtr lParam);

            /// <summary>
            /// Runs on the GUI thread before each message is dispatched. Returning true stops the
            /// message from reaching its original target.
            /// </summary>
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == WM_MOUSEWHEEL)
                { // WM_MOUSEWHEEL, find the control at screen position m.LParam
                    // WM_MOUSEWHEEL carries the screen position in LParam: x in the low 16 bits
                    // and y in the high 16 bits, both signed. For example, LParam 0x01F40064 gives
                    // x = 0x0064 = 100 and y = 0x01F4 = 500, and a low word 0xFF9C gives x = -100.
                    System.Drawing.Point pos = new System.Drawing.Point((short)((int)m.LParam &
                               0xFFFF), (int)m.LParam >> 16);
                    // The window under the pointer, which may belong to another process.
                    IntPtr hWnd = WindowFromPoint(pos);
                    // A message is redirected only when a window exists, it is not already the
                    // target, and Control.FromHandle finds a control of this application for it.
                    // Wheel turns over other programs' windows, or over the focused control
                    // itself, fall through to normal dispatch.
                    if (hWnd != IntPtr.Zero && hWnd != m.HWnd && Control.FromHandle(hWnd) != null)
                    {
                        // Sent with the original wheel delta in WParam and the original position
                        // in LParam, so the receiving control scrolls exactly as if it had the
                        // focus.
                        SendMessage(hWnd, m.Msg, m.WParam, m.LParam);
                        // The message has been handled, so the focused control does not scroll as
                        // well.
                        return true;
                    }
                }
                // Every other message, and wheel turns that are not redirected, go on to normal
                // dispatch.
                return false;
            }
        }
        #endregion
        #region Application Exit
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Application_Exit(Object sender, EventArgs e)
        {
            // Release the background worker
            if (traversal_worker != null)
            {
                // Releases a worker that was still held at exit. It is set to null so the same
                // instance is never disposed twice.
                traversal_worker.Dispose();
                traversal_worker = null;
            }
        }
        #endregion
        #region Revise Status
        /// <summary>
        /// Revise status
        /// </summary>
        private void revise_status(string first_line, string second_line)
        {
            // Called only from the worker's ProgressChanged and RunWorkerCompleted handlers, which
            // BackgroundWorker raises on the GUI thread, so the labels can be set directly.
            first_line_LAB.Text = first_line;
            second_line_LAB.Text = second_line;
            // Shows the running count that the progress handler has just incremented.
            number_web_pages_TB.Text = number_web_pages.ToString();
            status_GB.Visible = true;
            // Refresh repaints the group at once instead of waiting for the message queue, which
            // may be busy with a stream of progress reports.
            status_GB.Refresh();
        }
        #endregion
        #region Initialize Setup Tab Page
        /// <summary>
        /// Initialize the Setup Tab Page
        /// </summary>
        private void initialize_setup_TP()
        {
            bool option_visible = false;

            // Resetting the type before setting the radio buttons leaves both of them unchecked.
            // Each unchecking raises RB_CheckedChanged, which ignores unchecked buttons.
            ApplicationState.file_or_web = ApplicationState.FileOrWeb.unselected;
            //
            // Architect - Selection
            //
            file_system_RB.Checked =
                ApplicationState.file_or_web == ApplicationState.FileOrWeb.file_system;
            file_system_RB.Visible = true;
            web_page_RB.Checked =
                ApplicationState.file_or_web == ApplicationState.FileOrWeb.web_page;
            web_page_RB.Visible = true;
            // Type of Topmost File GroupBox
            type_of_topmost_file_message_LAB.Visible = false;
            // File Name GroupBox
            file_name_GB.Visible = false;
            // The filename box and its message are cleared, so a change of type always starts from
            // an empty entry.
            topmost_filename_TB.Text = string.Empty;
            topmost_file_name_message_LAB.Text = string.Empty;
            topmost_file_name_message_LAB.Visible = false;
            // Web Page GroupBox
            web_page_GB.Visible = false;
            topmost_web_page_TB.Text = string.Empty;
            topmost_web_page_message_LAB.Text = string.Empty;
            topmost_web_page_message_LAB.Visible = false;
            // Tree reporting check boxes reflect the current state
            broken_links_CHKBX.Checked = ApplicationState.report_broken_links;
            // Each assignment raises CHKBX_CheckedChanged only when the value changes, and that
            // handler writes the same value back to ApplicationState.
            css_CHKBX.Checked = ApplicationState.report_css;
            external_links_CHKBX.Checked = ApplicationState.report_external_links;
            icons_CHKBX.Checked = ApplicationState.report_icons;
            images_CHKBX.Checked = ApplicationState.report_images;
            javascript_CHKBX.Checked = ApplicationState.report_javascript;
            //
            // Architect - Traversal Limits
            //
            traversal_limits_GB.Visible = false;
            // Setting the control's Value also raises maximum_number_nodes_NUD_ValueChanged. The
            // default must lie within the control's range of 1 to 1000, or the assignment throws
            // ArgumentOutOfRangeException.
            ApplicationState.maximum_pages = (int)Constants.DEFAULT_MAXIMUM_NUMBER_NODES;
            maximum_number_nodes_NUD.Value = ApplicationState.maximum_pages;
            //
            // Architect - Site Map Options
            //
            site_map_options_GB.Visible = false;
            // Change Frequency
            ApplicationState.wants_site_changefreq = false;
            // With the flag just forced to false, the combo box starts hidden and unchecked. The
            // branch below applies only when the flag is true: it supplies monthly when no
            // frequency is stored yet.
            option_visible = ApplicationState.wants_site_changefreq;
            page_change_frequency_CB.Visible = option_visible;
            page_change_frequency_CHKBX.Checked = option_visible;
            if (option_visible)
            {
                if (string.IsNullOrEmpty(ApplicationState.site_changefreq))
                {
                    // The text must match one of the combo's items, so that setting SelectedItem
                    // finds it.
                    ApplicationState.site_changefreq = "monthly";
                }
                page_change_frequency_CB.SelectedItem = ApplicationState.site_changefreq;
            }
            // Last Modified
            ApplicationState.wants_site_lastmod = false;
            // The quoted slashes are literal, so a culture whose date separator is a dot still
            // shows slashes between month, day and year.
            page_last_modified_DTP.CustomFormat = " MM'/'dd'/'yyyy";
            // Today becomes both the stored last-modified value and the picker's MaxDate, so no
            // later date can be chosen.
            ApplicationState.site_lastmod = System.DateTime.Now;
            page_last_modified_DTP.MaxDate = ApplicationState.site_lastmod;
            option_visible = ApplicationState.wants_site_lastmod;
            page_last_modified_DTP.Visible = option_visible;
            page_last_modified_CKBX.Checked = option_visible;
            if (option_visible)
            {
                page_last_modified_DTP.Value = ApplicationState.site_lastmod;
            }
            // Page Priority
            ApplicationState.wants_site_priority = false;
            option_visible = ApplicationState.wants_site_priority;
            page_priority_NUD.Visible = option_visible;
            page_priority_CHKBX.Checked = option_visible;
            if (option_visible)
            {
                // The float is converted to decimal. A stored priority outside the control's range
                // of 0.1 to 1.0 makes this assignment throw.
                page_priority_NUD.Value = (decimal)ApplicationState.site_priority;
            }
            //
            // Architect - Tree Reporting Options
            //
            tree_reporting_options_GB.Visible = false;
            // Defaults for a new setup: broken and external links are reported, while CSS, icons,
            // images, JavaScript and duplicate pages are not.
            ApplicationState.report_broken_links = true;
            broken_links_CHKBX.Checked = ApplicationState.report_broken_links;
            ApplicationState.report_external_links = true;
            external_links_CHKBX.Checked = ApplicationState.report_external_links;
            ApplicationState.report_css = false;
            css_CHKBX.Checked = ApplicationState.report_css;
            ApplicationState.report_icons = false;
            icons_CHKBX.Checked = ApplicationState.report_icons;
            ApplicationState.report_images = false;
            images_CHKBX.Checked = ApplicationState.report_images;
            ApplicationState.report_javascript = false;
            javascript_CHKBX.Checked = ApplicationState.report_javascript;
            // With this false, a link to a page already seen adds nothing to the tree.
            ApplicationState.display_duplicate_pages = false;
            display_duplicate_web_pages_CHKBX.Checked = ApplicationState.display_duplicate_pages;
            //
            // Architect - Status
            //
            status_GB.Visible = false;
            first_line_LAB.Text = string.Empty;
            second_line_LAB.Text = string.Empty;
            // The counter starts again from zero for the next run.
            number_web_pages = 0;
            number_web_pages_TB.Text = string.Empty;
            //
            // Architect - Prepare Site Map
            //
            prepare_site_map_BUT.Visible = false;
        }
        #endregion
        #region Initialize Site Map Tab Page
        /// <summary>
        /// Initialize the Site Map Tab Page
        /// </summary>
        private void initialize_site_map_TP()
        {
            // Clears the map text from any earlier run.
            site_map_RTB.Clear();
            // Turning off URL detection keeps the many addresses in the XML from being formatted
            // as clickable links.
            site_map_RTB.DetectUrls = false;
            save_site_map_BUT.Visible = false;
            // The tab stays hidden until a successful run, when the completion handler adds it
            // back.
            tab_pages_TC.TabPages.Remove(site_map_TP);
        }
        #endregion
        #region Initialize Site Tree Tab Page
        /// <summary>
        /// Initialize the Site Tree Tab Page
        /// </summary>
        private void initialize_site_tree_TP()
        {
            // This tab is shown again only by the completion handler of a successful run.
            tab_pages_TC.TabPages.Remove(site_tree_TP);
        }
        #endregion
        #region Initialize the GUI
        /// <summary>
        /// Initializes the GUI
        /// </summary>
        private void initialize_GUI()
        {
            //
            // Clean out the old tree and start out again
            //
            if (BrotherTree.Root != null)
            {
                // Deletes the nodes of any earlier traversal before a new one can start.
                BrotherTree.delete_tree_nodes(BrotherTree.Root);
            }
            initialize_setup_TP();
            initialize_site_map_TP();
            initialize_site_tree_TP();
            // Selecting Setup may raise setup_TP_Enter. When this method runs from that handler,
            // moved_from_setup is already false, so no second prompt appears.
            tab_pages_TC.SelectTab(setup_TP);
            exit_BUT.Visible = true;
            exit_BUT.Enabled = true;
        }
        #endregion
        #region Get Topmost Filename
        /// <summary>
        /// Get the fully qualified filename of the topmost
        /// file within the site.  Set-Up Tab.
        /// </summary>
        private void get_topmost_filename()
        {
            // The using block disposes the dialog whether or not a file is chosen.
            using (OpenFileDialog file_open = new OpenFileDialog())
            {
                // The dialog accepts only a file that exists in an existing folder.
                file_open.CheckFileExists = true;
                file_open.CheckPathExists = true;
                file_open.FileName = string.Empty;
                // The filter has two entries, and FilterIndex is one-based, so HTML files are
                // offered first.
                file_open.Filter = "HTML (*.html)|*.html|HTM (*.htm)|*.htm";
                file_open.FilterIndex = 1;
                file_open.InitialDirectory = open_last_directory;
                file_open.Title = "Select Topmost Filename";
                if (file_open.ShowDialog() == DialogResult.OK)
                {
                    string file_name = string.Empty;
                    // Backslashes become forward slashes, for example C:\site\index.html becomes
                    // C:/site/index.html.
                    file_name = file_open.FileName.Replace("\\", "/");
                    // A backslash is appended when the folder does not already end with one, so
                    // the next Open dialog starts in this folder.
                    open_last_directory = Path.GetDirectoryName(file_name);
                    if (!open_last_directory.EndsWith("\\"))
                    {
                        open_last_directory += "\\";
                    }
                    // This only fills the box. Traversal starts later, through Prepare Site Map or
                    // Enter.
                    topmost_filename_TB.Text = file_name;
                }
            }
        }
        #endregion
        #region Setup Entries Valid
        /// <summary>
        /// Verify that the user has a selected a file or web site
        /// and that the selected entry is a valid uri
        /// </summary>
        private bool setup_entries_valid()
        {
            string uri_string = string.Empty;
            bool entry_valid = false;

            // Old messages are hidden first, so only the problems found by this call are shown.
            type_of_topmost_file_message_LAB.Visible = false;
            topmost_web_page_message_LAB.Visible = false;
            switch (ApplicationState.file_or_web)
            {
                case ApplicationState.FileOrWeb.file_system:
                    // Surrounding spaces are removed. A box holding only spaces counts as empty.
                    uri_string = topmost_filename_TB.Text.Trim();
                    if (string.IsNullOrEmpty(uri_string))
                    {
                        topmost_file_name_message_LAB.Text = "A filename must be provided";
                        topmost_file_name_message_LAB.Visible = true;
                        break;
                    }
                    topmost_file_name_message_LAB.Text = string.Empty;
                    // topmost_uri is overwritten even when conversion fails. prepare_site_map
                    // reads it, so it must only be called after this method returns true.
                    ApplicationState.topmost_uri = BrotherNode.web_page_to_uri(uri_string);
                    // web_page_to_uri signals an address it cannot convert by returning null.
                    entry_valid = ApplicationState.topmost_uri != null;
                    if (!entry_valid)
                    {
                        topmost_file_name_message_LAB.Text = "A valid filename must be provided";
                        topmost_file_name_message_LAB.Visible = true;
                    }
                    break;
                case ApplicationState.FileOrWeb.web_page:
                    uri_string = topmost_web_page_TB.Text.Trim();
                    if (string.IsNullOrEmpty(uri_string))
                    {
                        topmost_web_page_message_LAB.Text = "A web page must be provided";
                        topmost_web_page_message_LAB.Visible = true;
                        break;
                    }
                    topmost_web_page_message_LAB.Text = string.Empty;
                    // The same conversion as the file case. Here the scheme, http, https or file,
                    // comes from the typed text.
                    ApplicationState.topmost_uri = BrotherNode.web_page_to_uri(uri_string);
                    entry_valid = ApplicationState.topmost_uri != null;
                    if (!entry_valid)
                    {
                        topmost_web_page_message_LAB.Text = "A valid web page must be provided";
                        topmost_web_page_message_LAB.Visible = true;
                    }
                    break;
                default:
                    // No type is selected yet, so the entry is rejected without any message.
                    entry_valid = false;
                    break;
            }
            return entry_valid;
        }
        #endregion
        #region Traverse Web Site Background Work Progress Changed Event Handler
        /// <summary>
        /// Called by the Background Work thread that traverses the web site
        /// performing browser prescribed activities to discover linkages
        /// among resources within a web site.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TraverseWebSite_BW_ProgressChanged(Object sender, ProgressChangedEventArgs e)
        {
            // UserState is the ThreadOutput created in DoWork for this page. The percentage
            // argument is always zero and is not used.
            ThreadOutput progress = (ThreadOutput)e.UserState;
            // Each progress report is one page retrieved.
            number_web_pages++;
            // The status shows the activity and the page address.
            revise_status(progress.Activity, progress.WebPage);
        }
        #endregion
        #region Traverse Web Site Background Worker Completed Event Handler
        /// <summary>
        /// Called when the Background Worker completes its task of traversing
        /// the web site.  Exposes the Site Map and Site Tree Tab Pages and
        /// prepares the content of the site map.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TraverseWebSite_BW_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            //
            // The web site traversal is completed, close out the status ...
            //
            revise_status((e.Error != null) ? "Site Map Failed" : e.Cancelled ? "Site Map Cancelled" : "Site Map Prepared",
                (e.Error != null) ? e.Error.Message : string.Empty);
            //
            // ... dispose of the background worker ...
            //
            traversal_worker.Dispose();
            // Setting the field to null lets Application_Exit see that there is nothing left to
            // release.
            traversal_worker = null;
            // A failed or cancelled traversal leaves a partial tree, so no site map is built from
            // it and Prepare Site Map is offered again.
            if ((e.Error != null) || e.Cancelled)
            {
                // The button is shown again so the user can retry with the same entries.
                prepare_site_map_BUT.Visible = true;
                prepare_site_map_BUT.Enabled = true;
                // Restores the wait cursor set by prepare_site_map.
                Cursor.Current = Cursors.Default;
                return;
            }
            // ... build the sitemap ...
            
            XMLSiteMap.create_XML_site_map();
            //
            // ... expose the site map tab page with the sitemap ...
            //
            site_map_RTB.Text = ApplicationState.xml_site_map;
            // Saving becomes possible only once a map exists.
            save_site_map_BUT.Visible = true;
            // Add appends the tab after Setup. Site Map is added before Site Tree, giving the same
            // order as in the designer.
            tab_pages_TC.TabPages.Add(site_map_TP);
            //
            // ... expose the site tree tab page to hold the displayed node tree
            //
            tab_pages_TC.TabPages.Add(site_tree_TP);
            // Finished, restore the mouse cursor
            Cursor.Current = Cursors.Default;
        }
        #endregion
        #region Create Hyperlink URI
        /// <summary>
        /// Transform web page to uri while ensuring that invalid destinations
        /// not get added to the tree and that valid destinations don't generate
        /// errors.
        /// 
        /// Script references, references holding a fragment and references
        /// with an excluded extension yield no uri.  A relative destination
        /// is resolved against the page that holds it.
        /// </summary>
        /// <param name="root_uri"></param>
        /// <param name="destination"></param>
        /// <param name="parent"></param>
        private Uri new_uri(Uri root_uri, string destination, BrotherNode parent)
        {
            // Returns the absolute address to record, or null when the link is skipped.
            Uri new_uri = null;

            try
            {
                // Pseudo-links such as JavaScript:void(0) are skipped, in any letter case.
                if (destination.StartsWith("javascript", StringComparison.InvariantCultureIgnoreCase))
                {
                    return null;
                }
                // References holding a fragment are not followed
                if (destination.IndexOf("#") >= 0)
                {
                    // For example, both page.html#top and #top are skipped.
                    return null;
                }
                // The extension is lowercased and trimmed before the lookup, so a link to
                // report.PDF is tested as .pdf against ApplicationState.excluded_extension.
                if (ApplicationState.excluded_extension.Contains(Path.GetExtension(destination).ToLower().Trim()))
                {
                    return null;
                }
                // The link is resolved against the page that holds it. For example, intro.html
                // found in .../docs/guide.html becomes .../docs/intro.html, /intro.html resolves
                // from the host root, and an absolute destination is kept as it is.
                new_uri = new Uri(parent.NodeUri, destination);
                if (new_uri == null)
                {
                    return null;
                }
                if (!new_uri.IsAbsoluteUri)
                {
                    new_uri = new Uri(parent.NodeUri, new_uri.AbsoluteUri);
                }
                return new_uri;
            }
            catch (UriFormatException)
            {
                // Malformed destinations, such as one with a bad port, are skipped instead of
                // stopping the traversal.
                return null;
            }
            // Path.GetExtension rejects characters that are illegal in a path, such as a pipe or a
            // quote in the query.
            catch (ArgumentException)
            {
                return null;
            }
        }


        #endregion
        #region Extract Hyperlinks
        /// <summary>
        /// Extract from a web page and create hyperlinks 
        /// for each instance of an anchor, <a href="...">,
        /// within the web page or upper level directories, 
        /// if it has not yet been previously located
        /// </summary>
        /// <param name="web_page"></param>
        /// <param name="root"></param>
        /// <param name="parent"></param>
        private void extract_hyperlinks(HtmlDocument web_page, BrotherNode root, BrotherNode parent)
        {
            // SelectNodes returns null rather than an empty collection when nothing matches, which
            // is why both checks below are needed.
            HtmlNodeCollection anchors = web_page.DocumentNode.SelectNodes("//a[@href]");
            if (anchors == null)
            {
                return;
            }
            if (anchors.Count == 0)
            {
                return;
            }
            foreach (HtmlNode node in anchors)
            {
                string link_text = string.Empty;
                string hyperlink = string.Empty;
                BrotherNode new_node = null;
                Uri hyperlink_uri = null;

                HtmlAttribute att = node.Attributes["href"];
                if (att == null)
                {
                    continue;
                }
                // An empty href gives no destination to follow.
                if (string.IsNullOrEmpty(att.Value))
                {
                    continue;
                }
                hyperlink = att.Value;
                // This returns null for script links, fragments, excluded extensions and malformed
                // addresses.
                hyperlink_uri = new_uri(root.NodeUri, hyperlink, parent);
                if( hyperlink_uri == null)
                {
                    continue;
                }
                if( !string.IsNullOrEmpty(node.InnerText))
                {
                    // Line breaks inside the anchor text become spaces, for example Contact,
                    // newline, Us becomes Contact Us. Other spacing inside the text is kept; only
                    // the ends are trimmed.
                    link_text = string.Join(" ", Regex.Split(node.InnerText, @"(?:\r\n|\n|\r)"));
                    link_text = link_text.Trim();
                }
                // Addresses are compared in absolute form, so two relative links that resolve to
                // the same page count as repeats.
                if (visited.ContainsKey(hyperlink_uri.AbsoluteUri))
                {
                    // When duplicates are not displayed, a repeated link adds nothing at all.
                    if( ApplicationState.display_duplicate_pages )
                    {
                        BrotherNode existing_brother_node = null;
                        string absoluteUri = hyperlink_uri.AbsoluteUri;
                        visited.TryGetValue(absoluteUri, out existing_brother_node);
                        if (existing_brother_node != null)
                        {
                            string new_parent_hyperlink = string.Empty;
                            string old_parent_hyperlink = string.Empty;
                            // Only the root has no parent. Links back to the topmost page are
                            // never drawn a second time.
                            if (existing_brother_node.Parent == null)
                            {
                                continue;
                            }
                            new_parent_hyperlink = parent.NodeUri.AbsoluteUri;
                            old_parent_hyperlink = existing_brother_node.Parent.NodeUri.AbsoluteUri;
                            // A page linking twice to the address already filed under it adds only
                            // one node.
                            if( old_parent_hyperlink.Equals(new_parent_hyperlink))
                            {
                                continue;
                            }
                            // The duplicate node is added to the tree but never pushed onto the
                            // stack, so each address is retrieved at most once.
                            new_node = new BrotherNode(absoluteUri, link_text, parent);
                            // The shallower node becomes the primary. For example, with the
                            // existing node at depth 3 and the new one at depth 2, the existing
                            // node is marked as the duplicate and the new node replaces it in
                            // visited. On a tie, the earlier node stays primary.
                            if (new_node.Depth >= existing_brother_node.Depth)
                            {
                                existing_brother_node.Duplicate = false;
                                new_node.Duplicate = true;
                                ApplicationState.site_tree.add_node(parent, new_node);
                            }
                            else
                            {
                                existing_brother_node.Duplicate = true;
                                new_node.Duplicate = false;
                                ApplicationState.site_tree.add_node(parent, new_node);
                                // Removing and then adding replaces the dictionary entry, so later
                                // repeats are compared with the shallower node.
                                visited.Remove(absoluteUri);
                                visited.Add(absoluteUri, new_node);
                            }
                        }
                    }
                }
                else
                {
                    new_node = new BrotherNode(hyperlink_uri.AbsoluteUri, link_text, parent);
                    // A node counts as external unless the root is a base of its address.
                    new_node.External = true;
                    // IsBaseOf ignores the base's last segment. With a root of
                    // .../site/index.html, the address .../site/docs/a.html is inside the site,
                    // while .../other/b.html is not.
                    if (root.NodeUri.IsBaseOf(hyperlink_uri))
                    {
                        new_node.External = false;
                        // Only in-site pages are queued for retrieval. External ones are recorded
                        // in the tree but never fetched.
                        stack.Push(new_node);
                    }
                    // The address is recorded before its page is retrieved, so later links to it
                    // are treated as repeats.
                    visited.Add(hyperlink_uri.AbsoluteUri, new_node);
                    ApplicationState.site_tree.add_node(parent, new_node);
                }
                // Checked after each anchor, whether or not a node was added. Clearing the stack
                // stops all further retrievals, and break skips the page's remaining anchors. For
                // example, with a limit of 400, adding the 400th node ends the crawl.
                if (BrotherTree.NodeCount >= ApplicationState.maximum_pages)
                {
                    stack.Clear();
                    break;
                }
            }
        }
        #endregion
        #region Extract Cascade References
        /// <summary>
        /// Extract from a web page and create references 
        /// for each instance of an anchor, <link ... rel="stylesheet" href="...">,
        /// within the web page
        /// </summary>
        /// <param name="web_page"></param>
        /// <param name="node"></param>
        private void extract_css(HtmlDocument web_page, BrotherNode node)
        {
            // This scan looks at the same link elements as extract_icons, but keeps only
            // stylesheets.
            HtmlNodeCollection links = web_page.DocumentNode.SelectNodes("//link[@href]");
            if (links == null)
            {
                return;
            }
            if (links.Count == 0)
            {
                return;
            }
            foreach (HtmlNode link in links)
            {
                HtmlAttribute att = link.Attributes["rel"];
                if (att == null)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(att.Value))
                {
                    continue;
                }
                string stylesheet_test = att.Value.ToLower();
                // rel must equal stylesheet exactly after lowercasing. Stylesheet matches, but
                // alternate stylesheet does not.
                if (!stylesheet_test.Equals("stylesheet"))
                {
                    continue;
                }
                att = link.Attributes["href"];
                if (att == null)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(att.Value))
                {
                    continue;
                }
                // The href is stored as written, without being resolved against the page's
                // address.
                ListNode.add_node(node.CSS, att.Value);
            }
        }
        #endregion
        #region Extract Icon References
        /// <summary>
        /// Extract from a web page and create references 
        /// for each instance of an anchor, <link ... rel="icon" href="...">,
        /// within the web page
        /// </summary>
        /// <param name="web_page"></param>
        /// <param name="node"></param>
        private void extract_icons(HtmlDocument web_page, BrotherNode node)
        {
            HtmlNodeCollection links = web_page.DocumentNode.SelectNodes("//link[@href]");
            if (links == null)
            {
                return;
            }
            if (links.Count == 0)
            {
                return;
            }
            foreach (HtmlNode link in links)
            {
                HtmlAttribute att = link.Attributes["rel"];
                if (att == null)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(att.Value))
                {
                    continue;
                }
                string icon_test = att.Value.ToLower();
                // A substring test, so icon, shortcut icon and apple-touch-icon all match.
                if (!icon_test.Contains("icon"))
                {
                    continue;
                }
                att = link.Attributes["href"];
                if (att == null)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(att.Value))
                {
                    continue;
                }
                // Stored as written, unresolved, in the node's icon list.
                ListNode.add_node(node.Icon, att.Value);
            }
        }
        #endregion
        #region Extract Image References
        /// <summary>
        /// Extract from a web page and create references 
        /// for each instance of an anchor, <img ... src="">,
        /// within the web page
        /// </summary>
        /// <param name="web_page"></param>
        /// <param name="node"></param>
        private void extract_images(HtmlDocument web_page, BrotherNode node)
        {
            // SelectNodes returns null when the page has no images with a src attribute.
            HtmlNodeCollection images = web_page.DocumentNode.SelectNodes("//img[@src]");
            if (images == null)
            {
                return;
            }
            if (images.Count == 0)
            {
                return;
            }
            foreach (HtmlNode image in images)
            {
                HtmlAttribute att = image.Attributes["src"];
                if (att == null)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(att.Value))
                {
                    continue;
                }
                // Each src is stored as written in the node's image list. Repeats on the same page
                // are each passed to ListNode.add_node.
                ListNode.add_node(node.Image, att.Value);
            }
        }
        #endregion
        #region Extract JavaScript References
        /// <summary>
        /// Extract from a web page and create references 
        /// for each instance of an anchor, <script ... src="...">,
        /// within the web page
        /// </summary>
        /// <param name="web_page"></param>
        /// <param name="node"></param>
        private void extract_javascript(HtmlDocument web_page, BrotherNode node)
        {
            HtmlNodeCollection scripts = web_page.DocumentNode.SelectNodes("//script[@src]");
            if (scripts == null)
            {
                return;
            }
            if (scripts.Count == 0)
            {
                return;
            }
            foreach (HtmlNode script in scripts)
            {
                // Only a missing src attribute is skipped. Unlike the other extractors, an empty
                // value is stored.
                HtmlAttribute att = script.Attributes["src"];
                if (att == null)
                {
                    continue;
                }
                ListNode.add_node(node.JavaScript, att.Value);
            }
        }
        #endregion
        #region Traverse Web Site Background Work DoWork Event Handler
        /// <summary>
        /// Called by the Background Work thread to traverse the web site,
        /// retrieving each page below the topmost page and discovering the
        /// hyperlinks among resources within the web site.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TraverseWebSite_BW_DoWork(object sender, DoWorkEventArgs e)
        {
            BrotherNode root = null;
            ThreadInput input = null;
            ThreadOutput progress = null;
            BackgroundWorker worker = null;
            //
            // Setup for processing
            //
            worker = (BackgroundWorker)sender;
            // This is the ThreadInput passed to RunWorkerAsync. Its Root is the node built from
            // the topmost address.
            input = (ThreadInput)e.Argument;
            // root stays the topmost page throughout the loop. Each page popped from the stack
            // is parent.
            root = input.Root;
            // Each run builds a new tree on the worker thread. The GUI reads it only after the
            // completion handler has run.
            ApplicationState.site_tree = new BrotherTree();
            ApplicationState.site_tree.add_node(null, root);
            // The stack and the visited dictionary are used only on this thread, during the run.
            stack = new Stack<BrotherNode>();
            stack.Push(root);
            visited = new Dictionary<string, BrotherNode>();
            // Recording the root first makes links back to the topmost page count as repeats.
            visited.Add(root.NodeUri.AbsoluteUri, root);
            // A last-in first-out loop. If a page links to A, B and C in that order, C is
            // retrieved next and A last.
            while (stack.Count > 0)
            {
                string extension = string.Empty;
                BrotherNode parent = stack.Pop();
                Uri parent_uri = parent.NodeUri;
                // Each popped page is checked again against the root. Only in-site pages are
                // retrieved.
                if (root.NodeUri.IsBaseOf(parent.NodeUri))
                {
                    parent.External = false;
                }
                else
                {
                    parent.External = true;
                    continue;
                }
                // Pages referenced with a fragment, plain or encoded, are not retrieved
                if (!string.IsNullOrEmpty(parent_uri.Fragment) ||
                    parent_uri.AbsoluteUri.IndexOf("#") > 0 || parent_uri.AbsoluteUri.IndexOf("%23") > 0)
                {
                    // For example, an address holding %23, which is an encoded hash, is not
                    // retrieved.
                    continue;
                }
                // The extension is taken from the whole address, lowercased and trimmed, then
                // looked up in the excluded set.
                extension = Path.GetExtension(parent_uri.AbsoluteUri).ToLower().Trim();
                if (ApplicationState.excluded_extension.Contains(extension))
                {
                    continue;
                }
                // Cancellation is checked once per page, just before its retrieval.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                // Clearing the stack makes the while test fail, so the loop ends.
                if (BrotherTree.NodeCount >= ApplicationState.maximum_pages)
                {
                    stack.Clear();
                    continue;
                }
                // Each report gets its own ThreadOutput, read on the GUI thread in the progress
                // handler, so the next page cannot overwrite one that is not yet shown.
                progress = new ThreadOutput();
                progress.Activity = "Retrieving";
                progress.WebPage = parent.NodeUri.AbsoluteUri;
                // ReportProgress hands the object to the GUI thread without waiting, which is why
                // each page gets its own ThreadOutput.
                worker.ReportProgress(0, progress);
                HtmlDocument web_page = new HtmlDocument();
                try
                {
                    // WebRequest.Create chooses the handler by scheme: an HttpWebRequest for http
                    // and https, and a FileWebRequest for file. This is how a local file tree is
                    // crawled with the same code.
                    System.Net.WebRequest req = System.Net.WebRequest.Create(parent_uri.AbsoluteUri);
                    // For HTTP, error statuses such as 404 raise WebException here.
                    System.Net.WebResponse resp = req.GetResponse();
                    using (Stream stream = resp.GetResponseStream())
                    {
                        web_page.Load(stream);
                    }
                }
                catch (System.Net.WebException)
                {
                    //Status node as being a Broken Link
                    parent.Broken = true;
                    // A broken page is marked and its links are not read. Exceptions other than
                    // WebException leave DoWork and end the whole run, arriving in e.Error.
                    continue;
                }
                // Hyperlinks are always followed. The other reference kinds are collected only
                // when their options are on.
                extract_hyperlinks(web_page, root, parent);
                if (ApplicationState.report_css)
                {
                    extract_css(web_page, parent);
                }
                if (ApplicationState.report_icons)
                {
                    extract_icons(web_page, parent);
                }
                if (ApplicationState.report_images)
                {
                    extract_images(web_page, parent);
                }
                if (ApplicationState.report_javascript)
                {
                    extract_javascript(web_page, parent);
                }
            }
        }
        #endregion
        #region Prepare the Site Map
        /// <summary>
        /// Prepare the site map by launching a background thread to
        /// accomplish the task.  By using a background thread, it is
        /// possible to display progress, avoiding the feeling that
        /// something within a program isn't working correctly.
        /// 
        /// First, using a Wait Cursor, 
        /// 
        /// Second, create an instance of ThreadInput and load its
        ///         Root property with a newly instantiated instance
        ///         of BrotherNode.  Such that the Background Work
        ///         thread can accomplish its task of traversing the
        ///         web pages while simulanteously maintaining its
        ///         connection to the GUI thread
        /// 
        /// Third, instantiate the Background Work thread (traversal_worker)
        ///        and load it with event handlers and flags the indicate
        ///        it can report and accept cancellations.
        /// 
        /// Lastly, run the background worker asynchrously, releasing the
        ///         GUI thread to display status until the Background Work
        ///         thread completes its task.
        /// </summary>
        private void prepare_site_map()
        {
            ThreadInput input = new ThreadInput();
            //
            // Set-up for the building of the actual web site
            //
            Cursor.Current = Cursors.WaitCursor;
            // Each run uses a new worker, so RunWorkerAsync never meets one that is already busy.
            traversal_worker = new BackgroundWorker();
            // Without these flags, ReportProgress and CancelAsync would throw
            // InvalidOperationException.
            traversal_worker.WorkerReportsProgress = true;
            traversal_worker.WorkerSupportsCancellation = true;
            traversal_worker.DoWork += new DoWorkEventHandler(TraverseWebSite_BW_DoWork);
            // Because RunWorkerAsync is called from the GUI thread, the progress and completion
            // handlers run on that thread.
            traversal_worker.ProgressChanged += new ProgressChangedEventHandler(TraverseWebSite_BW_ProgressChanged);
            traversal_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(TraverseWebSite_BW_RunWorkerCompleted);
            // The root has empty link text and no parent. topmost_uri must be non-null, which
            // setup_entries_valid guarantees before this is called.
            input.Root = new BrotherNode(ApplicationState.topmost_uri.ToString(), string.Empty, null);
            traversal_worker.RunWorkerAsync(input);
        }
        #endregion
        #region Saved XML Site Map Filename
        /// <summary>
        /// Ask for the filename under which the XML sitemap is saved;
        /// an empty string when the dialog is cancelled
        /// </summary>
        private string saved_XML_sitemap_filename()
        {
            // Stays empty when the dialog is cancelled. The caller treats empty as nothing to
            // save.
            string save_filename = string.Empty;
            using (SaveFileDialog file_save = new SaveFileDialog())
            {
                file_save.FileName = string.Empty;
                // Two filter entries; the one-based FilterIndex selects XML first.
                file_save.Filter = "XML (*.xml)|*.xml|All (*.*)|*.*";
                file_save.FilterIndex = 1;
                file_save.Title = "Save Site Map As";
                file_save.InitialDirectory = save_last_directory;
                if (file_save.ShowDialog() == DialogResult.OK)
                {
                    string file_name = string.Empty;
                    // Forward slashes replace backslashes. File.WriteAllText accepts either
                    // separator on Windows.
                    file_name = file_save.FileName.Replace("\\", "/");
                    save_last_directory = Path.GetDirectoryName(file_name);
                    // Adds the trailing backslash so the next Save dialog opens in this folder.
                    if (!save_last_directory.EndsWith("\\"))
                    {
                        save_last_directory += "\\";
                    }
                    save_filename = file_name;
                }
            }
            return save_filename;
        }
        #endregion
        #region Set Expand and Collapse
        /// <summary>
        /// Walks the tree setting each node to either expand or collapse
        /// </summary>
        /// <param name="root"></param>
        private void set_expand_collapse(BrotherNode root)
        {
            // The recursion goes first down to a node's first child, then along its right brother.
            // A page with 300 links therefore recurses about 300 frames deep along the brother
            // chain.
            if (root != null)
            {
                // A node without a child is never marked to display children, whatever the flag
                // says.
                root.DisplayChildren = (root.Child != null) && expand_children;
                // Contents are shown only when at least one of the CSS, icon, image or JavaScript
                // lists has entries and the contents flag is on.
                root.DisplayContents =
                    ((root.CSS.head != null) || (root.Icon.head != null) ||
                    (root.Image.head != null) || (root.JavaScript.head != null)) &&
                    expand_contents;
                if (root.Child != null)
                {
                    set_expand_collapse(root.Child);
                }
                set_expand_collapse(root.RightBrother);
            }
        }
        #endregion
        #region Button - Within Site Map or Setup
        /// <summary>
        /// This is a generic Button event handler that uses a Switch statement,
        /// triggered by an immutable string within the Tag property to decide
        /// the action for which that Button was clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BUT_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            // The Tag, lowercased and trimmed, selects the action. Every button wired to this
            // handler needs a matching case.
            switch (button.Tag.ToString().ToLower().Trim())
            {
                case "collapse_contents":
                    expand_contents = false;
                    // Only this flag changes, so collapsing contents keeps the current children
                    // setting. All nodes are then recomputed and the tree repainted.
                    set_expand_collapse(BrotherTree.Root);
                    brother_tree_view_BTV.Invalidate();
                    break;
                case "collapse_children":
                    expand_children = false;
                    set_expand_collapse(BrotherTree.Root);
                    brother_tree_view_BTV.Invalidate();
                    break;
                case "expand_contents":
                    expand_contents = true;
                    set_expand_collapse(BrotherTree.Root);
                    brother_tree_view_BTV.Invalidate();
                    break;
                case "expand_children":
                    expand_children = true;
                    set_expand_collapse(BrotherTree.Root);
                    brother_tree_view_BTV.Invalidate();
                    break;
                case "topmost_filename_browse":
                    get_topmost_filename();
                    break;
                case "prepare_site_map":
                    //
                    // Disable the button once it as been pressed
                    //
                    button.Visible = false;
                    // The button is hidden and disabled so that a second click cannot start
                    // another worker. It comes back here for invalid entries, or in the completion
                    // handler after a failed or cancelled run.
                    button.Enabled = false;
                    type_of_topmost_file_message_LAB.Visible = false;
                    topmost_web_page_message_LAB.Visible = false;
                    if ( setup_entries_valid() )
                    {
                        prepare_site_map();
                    }
                    else
                    {
                        button.Visible = true;
                        button.Enabled = true;
                    }
                    break;
                case "save_site_map":
                    string filename = saved_XML_sitemap_filename();
                    if (!string.IsNullOrEmpty(filename))
                    {
                        // Any existing file is overwritten with the map text.
                        File.WriteAllText(filename, ApplicationState.xml_site_map);
                    }
                    break;
                case "exit":
                    // This raises Application.ApplicationExit, so Application_Exit releases any
                    // worker still held.
                    Application.Exit();
                    break;
                case "site_check_all":
                    // Each assignment raises CHKBX_CheckedChanged, which stores the flag and shows
                    // the matching input control.
                    page_change_frequency_CHKBX.Checked = true;
                    page_last_modified_CKBX.Checked = true;
                    page_priority_CHKBX.Checked = true;
                    break;
                case "site_clear_all":
                    page_change_frequency_CHKBX.Checked = false;
                    page_last_modified_CKBX.Checked = false;
                    page_priority_CHKBX.Checked = false;
                    break;
                case "tree_check_all":
                    // Check All for the tree also turns on the display of duplicate pages.
                    broken_links_CHKBX.Checked = true;
                    css_CHKBX.Checked = true;
                    external_links_CHKBX.Checked = true;
                    icons_CHKBX.Checked = true;
                    images_CHKBX.Checked = true;
                    javascript_CHKBX.Checked = true;
                    display_duplicate_web_pages_CHKBX.Checked = true;
                    break;
                case "tree_clear_all":
                    broken_links_CHKBX.Checked = false;
                    css_CHKBX.Checked = false;
                    external_links_CHKBX.Checked = false;
                    icons_CHKBX.Checked = false;
                    images_CHKBX.Checked = false;
                    javascript_CHKBX.Checked = false;
                    display_duplicate_web_pages_CHKBX.Checked = false;
                    break;
                default:
                    // An unknown Tag stops with an exception instead of being ignored.
                    throw new InvalidDataException("Invalid case value provided");
            }
        }
        #endregion
        #region Prepare Setup Topmost GroupBox
        /// <summary>
        /// Reset some of the old UI and expose the UI that supports the
        /// newly selected case within the Architect's RadioButton for
        /// the BrotherNode.NodeUri.  This method is only called when a
        /// new case has been selected.
        /// </summary>
        private void prepare_setup_topmost_GB()
        {
            // Both entry boxes are hidden first, so only the one for the chosen type is shown.
            file_name_GB.Visible = false;
            web_page_GB.Visible = false;
            switch (ApplicationState.file_or_web)
            {
                case ApplicationState.FileOrWeb.file_system:
                    topmost_filename_TB.Text = string.Empty;
                    topmost_file_name_message_LAB.Visible = false;
                    // Both boxes are placed at the same spot, so either one occupies the same
                    // area.
                    file_name_GB.Location = Constants.TOPMOST_FILE_WEB_GROUPBOX_LOCATION;
                    file_name_GB.Visible = true;
                    break;
                case ApplicationState.FileOrWeb.web_page:
                    topmost_web_page_TB.Text = string.Empty;
                    topmost_web_page_message_LAB.Text = string.Empty;
                    web_page_GB.Location = Constants.TOPMOST_FILE_WEB_GROUPBOX_LOCATION;
                    web_page_GB.Visible = true;
                    break;
                default:
                    // Reached only if the type were still unselected. RB_CheckedChanged sets the
                    // type before calling this method.
                    throw new InvalidDataException("Invalid case value provided");
            }
            // The remaining setup groups and the Prepare button appear once a type is chosen.
            site_map_options_GB.Visible = true;
            tree_reporting_options_GB.Visible = true;
            traversal_limits_GB.Visible = true;
            prepare_site_map_BUT.Visible = true;
            prepare_site_map_BUT.Enabled = true;
        }
        #endregion
        #region Radio Button Checked Changed
        /// <summary>
        /// Radio  Button changed to either selected / not selected by 
        /// the Architect
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RB_CheckedChanged(object sender, EventArgs e)
        {
            bool radio_button_checked = false;
            RadioButton radio_button_changed = (RadioButton)sender;
            string case_tag = radio_button_changed.Tag.ToString().ToLower().Trim();
            radio_button_checked = radio_button_changed.Checked;
            // Unchecking a radio button raises this event too, and an unchecked button changes
            // nothing.
            if (radio_button_checked)
            {
                switch (case_tag)
                {
                    case "web_page_type":
                        // Switching type resets the whole GUI and deletes the tree, but choosing
                        // the same type again does not.
                        if (ApplicationState.file_or_web != ApplicationState.FileOrWeb.web_page)
                        {
                            initialize_GUI();
                        }
                        ApplicationState.file_or_web = ApplicationState.FileOrWeb.web_page;
                        prepare_setup_topmost_GB();
                        break;
                    case "file_system_type":
                        if (ApplicationState.file_or_web != ApplicationState.FileOrWeb.file_system)
                        {
                            initialize_GUI();
                        }
                        ApplicationState.file_or_web = ApplicationState.FileOrWeb.file_system;
                        prepare_setup_topmost_GB();
                        break;
                    default:
                        // A checked button with an unknown Tag leaves no type selected.
                        ApplicationState.file_or_web = ApplicationState.FileOrWeb.unselected;
                        break;
                }
            }
            // initialize_GUI unchecks both radio buttons, so this puts the clicked one back.
            // Setting it to true raises this handler again. In that nested call the type already
            // matches, so only prepare_setup_topmost_GB runs once more.
            radio_button_changed.Checked = radio_button_checked;
        }
        #endregion
        #region Check Box Changed
        /// <summary>
        /// A check box was checked, check this the case indicated within the check box
        /// and set the application state value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CHKBX_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check_box = (CheckBox)sender;
            // The Tag, lowercased and trimmed, names the ApplicationState flag to set.
            string case_value = check_box.Tag.ToString().ToLower().Trim();
            bool check_box_checked = check_box.Checked;
            switch (case_value)
            {
                case "broken_links":
                    ApplicationState.report_broken_links = check_box_checked;
                    break;
                case "css":
                    ApplicationState.report_css = check_box_checked;
                    break;
                case "display_duplicate_pages":
                    ApplicationState.display_duplicate_pages = check_box_checked;
                    break;
                case "external_links":
                    ApplicationState.report_external_links = check_box_checked;
                    break;
                case "icons":
                    ApplicationState.report_icons = check_box_checked;
                    break;
                case "images":
                    ApplicationState.report_images = check_box_checked;
                    break;
                case "javascript":
                    ApplicationState.report_javascript = check_box_checked;
                    break;
                case "page_change_frequency":
                    ApplicationState.wants_site_changefreq = check_box_checked;
                    if (check_box_checked)
                    {
                        page_change_frequency_CB.Visible = true;
                        // Shows the stored frequency when the option is switched on.
                        page_change_frequency_CB.SelectedItem = ApplicationState.site_changefreq;
                    }
                    else
                    {
                        page_change_frequency_CB.Visible = false;
                    }
                    break;
                case "page_last_modified":
                    ApplicationState.wants_site_lastmod = check_box_checked;
                    if (check_box_checked)
                    {
                        page_last_modified_DTP.Visible = true;
                        // The picker throws ArgumentOutOfRangeException for a value outside its
                        // MinDate and MaxDate range. MaxDate was set to the stored date in
                        // initialize_setup_TP.
                        page_last_modified_DTP.Value = ApplicationState.site_lastmod;
                    }
                    else
                    {
                        page_last_modified_DTP.Visible = false;
                    }
                    break;
                case "page_priority":
                    ApplicationState.wants_site_priority = check_box_checked;
                    if (check_box_checked)
                    {
                        page_priority_NUD.Visible = true;
                        // The stored priority must lie within the control's range of 0.1 to 1.0,
                        // or this assignment throws.
                        page_priority_NUD.Value =(decimal)ApplicationState.site_priority;
                    }
                    else
                    {
                        page_priority_NUD.Visible = false;
                    }
                    break;
                default:
                    // An unknown Tag stops with an exception.
                    throw new InvalidDataException("Invalid case value provided");
            }
        }
        #endregion
        #region Combo Box Selected Index Changed
        /// <summary>
        /// A combo box changed, change it. check the case indicated within the combo box
        /// and set the application state value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void page_change_frequency_CB_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox combo_box = (ComboBox)sender;
            // Only a selection from the list raises this event, so text typed into the combo's
            // edit box is not stored.
            string selected_value = combo_box.SelectedItem.ToString().ToLower().Trim();
            ApplicationState.site_changefreq = selected_value;
        }
        #endregion
        #region Page Last Modified within Date Time Picker
        /// <summary>
        /// A new value for last modified has been provided
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void page_last_modified_DTP_ValueChanged(object sender, EventArgs e)
        {
            DateTimePicker date_time_picker = (DateTimePicker)sender;
            DateTime last_modified = date_time_picker.Value;
            // The stored date changes with every edit in the picker.
            ApplicationState.site_lastmod = last_modified;
        }
        #endregion
        #region Numeric Up Down
        /// <summary>
        /// A new value for priority has been provided
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void page_priority_NUD_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown numeric_up_down = (NumericUpDown)sender;
            decimal value = numeric_up_down.Value;
            // The decimal is converted to float, so 0.3 is stored as the nearest float value.
            ApplicationState.site_priority = (float)value;
        }
        #endregion
        #region Numeric Up Down
        /// <summary>
        /// A new value for maximum number of web pages to visit has been provided
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void maximum_number_nodes_NUD_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown numeric_up_down = (NumericUpDown)sender;
            decimal value = numeric_up_down.Value;
            // A value outside the Constants bounds leaves the stored maximum unchanged.
            if (value <= Constants.MAXIMUM_NUMBER_NODES && value >= Constants.MINIMUM_NUMBER_NODES)
            {
                ApplicationState.maximum_pages = (int)value;
            }
        }
        #endregion
        #region Setup Tab Page Entered
        /// <summary>
        /// Entering the Setup Tab Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void setup_TP_Enter(object sender, EventArgs e)
        {
            if (moved_from_setup)
            {
                // The flag is cleared first, so the Setup selection made by initialize_GUI does
                // not prompt again.
                moved_from_setup = false;
                // After No or Cancel the button stays hidden, but Enter in the address box still
                // starts a new run.
                prepare_site_map_BUT.Visible = false;
                if (MessageBox.Show("You have returned to the Setup Tab Page" +
                    Environment.NewLine + "Do you want to change SiteMapper parameters?",
                    "Reset SiteMapper Parameters", MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // The reset runs once the tab switch that entered this page is over.
                    BeginInvoke(new MethodInvoker(initialize_GUI));
                }
            }
        }
        #endregion
        #region Site Map Tab Page Entered
        /// <summary>
        /// Entering the site map tab page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void site_map_TP_Enter(object sender, EventArgs e)
        {
            // Marks that the user has left Setup, so the next return to Setup asks about a reset.
            moved_from_setup = true;
        }
        #endregion
        #region Site Tree Tab Page Entered
        /// <summary>
        /// Entering the site tree tab page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void site_tree_TP_Enter(object sender, EventArgs e)
        {
            // Same marker as for the Site Map tab.
            moved_from_setup = true;
        }
        #endregion
        #region Topmost TB Key up
        /// <summary>
        /// Called for a web page or a file_name in the setup group box
        /// </summary>
        private void topmost_TB_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter runs the same steps as the Prepare Site Map button, hiding the button while
            // the entries are checked.
            if (e.KeyCode == Keys.Enter)
            {
                prepare_site_map_BUT.Visible = false;
                prepare_site_map_BUT.Enabled = false;
                type_of_topmost_file_message_LAB.Visible = false;
                topmost_web_page_message_LAB.Visible = false;
                if (setup_entries_valid())
                {
                    prepare_site_map();
                }
                else
                {
                    prepare_site_map_BUT.Visible = true;
                    prepare_site_map_BUT.Enabled = true;
                }
            }
        }
        #endregion
    }
}
