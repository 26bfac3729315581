/*
 * Each test drives the real form through FormDriver: it crawls the test site or a generated one,
 * opens the Site Tree tab, presses a button and then calls Refresh. Refresh matters because
 * BrotherTreeView rebuilds Rows only inside OnPaint. The tests then compare Rows with the
 * depth-first order that FormDriver.Nodes gives. Clicks are delivered at the centres of row
 * rectangles, and MouseClick refreshes again, so Rows reflect the toggled state before the next
 * assertion.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DataStructures;
using Xunit;

namespace SiteMapper.Tests
{
    public class BrotherTreeViewTests
    {
        /// <summary>
        /// Crawls the test site, opens the Site Tree tab and presses one of its buttons.
        /// </summary>
        private static BrotherTreeView.BrotherTreeView show_tree(FormDriver driver, string button, Action options = null)
        {
            driver.Crawl(options);
            return open_tree(driver, button);
        }

        /// <summary>
        /// Opens the Site Tree tab of a crawled site and presses one of its buttons.
        /// </summary>
        private static BrotherTreeView.BrotherTreeView open_tree(FormDriver driver, string button)
        {
            // Selecting the tab by setting SelectedTab does not go through the mouse, unlike
            // FormDriver.Select.
            driver.Tabs.SelectedTab = driver.Find<TabPage>("site_tree_TP");
            driver.Click(button);
            BrotherTreeView.BrotherTreeView view = driver.Find<BrotherTreeView.BrotherTreeView>("brother_tree_view_BTV");
            view.Refresh();
            return view;
        }

        private static LayoutRectangles row_of(BrotherTreeView.BrotherTreeView view, string page)
        {
            // Content rows leave Label empty, so only node rows can match. Single fails when the
            // suffix matches no node row or several of them.
            return view.Rows.Single(row => !row.Label.IsEmpty && row.Node.NodeUri.AbsoluteUri.EndsWith(page));
        }

        private static Point centre(Rectangle rectangle)
        {
            // Integer division rounds down, so a rectangle at (10, 20) of size 15 by 9 gives (17,
            // 24). That point lies inside any nonempty rectangle, and hit_test's Contains calls
            // accept it.
            return new Point(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
        }

        [Fact]
        public void Expand_children_shows_every_node_and_a_plus_minus_collapses_its_node_alone()
        {
            using (FormDriver driver = new FormDriver())
            {
                BrotherTreeView.BrotherTreeView view = show_tree(driver, "expand_children_BUT");
                // With Expand Children and the default options, all six nodes of the test site
                // appear in depth-first order, one row each.
                Assert.Equal(FormDriver.Nodes(BrotherTree.Root), view.Rows.Select(row => row.Node));
                Assert.Equal(6, view.Rows.Count);

                // Collapsing sub/b.html hides its one child, sub/c.html, and leaves every other
                // row in place.
                FormDriver.MouseClick(view, centre(row_of(view, "/sub/b.html").PlusMinus));
                Assert.Equal(FormDriver.Nodes(BrotherTree.Root).Where(node => !node.NodeUri.AbsoluteUri.EndsWith("/sub/c.html")),
                    view.Rows.Select(row => row.Node));
            }
        }

        [Fact]
        public void Broken_links_unchecked_leaves_the_broken_node_out()
        {
            using (FormDriver driver = new FormDriver())
            {
                // The options callback runs before the topmost page is entered. paint_nodes then
                // skips Broken nodes while broken links are not reported, so six rows less the
                // missing.html one leaves five.
                BrotherTreeView.BrotherTreeView view = show_tree(driver, "expand_children_BUT",
                    () => driver.Find<CheckBox>("broken_links_CHKBX").Checked = false);
                Assert.Equal(FormDriver.Nodes(BrotherTree.Root).Where(node => !node.Broken), view.Rows.Select(row => row.Node));
                Assert.Equal(5, view.Rows.Count);
            }
        }

        [Fact]
        public void Expand_contents_lists_the_content_items_under_their_node()
        {
            using (FormDriver driver = new FormDriver())
            {
                // Check All fills the root's four content lists with one item each. Expand
                // Contents shows them without expanding children, so the rows are the root plus
                // four content rows.
                BrotherTreeView.BrotherTreeView view = show_tree(driver, "expand_contents_BUT",
                    () => driver.Click("tree_check_all_BUT"));
                Assert.False(view.Rows[0].ExpandCollapse.IsEmpty);
                Assert.Equal(5, view.Rows.Count);
                Assert.All(view.Rows.Skip(1), row =>
                {
                    Assert.Same(BrotherTree.Root, row.Node);
                    Assert.True(row.Label.IsEmpty);
                    // Content lines start INDENT to the right of the label column, label_x, so
                    // they sit right of the root's label.
                    Assert.True(row.Line.Left > view.Rows[0].Label.Left);
                });

                // Toggling DisplayContents off drops the four content rows and leaves the root
                // alone.
                FormDriver.MouseClick(view, centre(view.Rows[0].ExpandCollapse));
                Assert.Single(view.Rows);
            }
        }

        [Fact]
        public void A_click_on_a_label_follows_that_link()
        {
            using (FormDriver driver = new FormDriver())
            {
                BrotherTreeView.BrotherTreeView view = show_tree(driver, "expand_children_BUT");
                LayoutRectangles row = row_of(view, "/a.html");
                FormDriver.MouseClick(view, centre(row.Label));
                Assert.True(row.Node.FollowLink);
                // Only the clicked node follows, so the click toggled one flag and no node was
                // following before it.
                Assert.Single(FormDriver.Nodes(BrotherTree.Root), node => node.FollowLink);
            }
        }

        /// <summary>
        /// A tree taller than the control scrolls, and hit tests follow the scroll position.
        /// </summary>
        [Fact]
        public void A_long_tree_scrolls_and_clicks_follow_the_scroll()
        {
            // A folder with a fresh Guid name holds sixty empty pages and an index linking each,
            // so the tree is the index plus sixty children, 61 rows. The finally block deletes it
            // even when an assertion fails.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            StringBuilder index = new StringBuilder();
            for (int page = 0; page < 60; page++)
            {
                File.WriteAllText(Path.Combine(folder, "p" + page + ".html"), "<html></html>");
                index.AppendFormat("<a href=\"p{0}.html\">{0}</a>\n", page);
            }
            File.WriteAllText(Path.Combine(folder, "index.html"), index.ToString());
            try
            {
                using (FormDriver driver = new FormDriver())
                {
                    driver.Crawl(false, Path.Combine(folder, "index.html"));
                    BrotherTreeView.BrotherTreeView view = open_tree(driver, "expand_children_BUT");
                    Assert.Equal(61, view.Rows.Count);
                    // OnPaint sets the scroll size to the final y plus the top margin, which is
                    // taller than the control here, so it scrolls.
                    Assert.True(view.AutoScrollMinSize.Height > view.ClientSize.Height);
                    Assert.True(view.AutoScrollMinSize.Height >= view.Rows.Last().Line.Bottom);

                    // A positive position scrolls down; reading AutoScrollPosition back gives the
                    // negated offset. Rows stay in unscrolled coordinates after the repaint.
                    view.AutoScrollPosition = new Point(0, view.Rows[40].Line.Top);
                    view.Refresh();
                    Point label = centre(view.Rows[40].Label);
                    // Adding the negative scroll position turns the unscrolled centre into a
                    // client point. With a scroll of 800 and a centre y of 808, the click lands at
                    // y 8, and hit_test subtracts the scroll again to find row 40.
                    label.Offset(view.AutoScrollPosition);
                    FormDriver.MouseClick(view, label);
                    Assert.True(view.Rows[40].Node.FollowLink);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
