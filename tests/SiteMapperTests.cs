/*
 * These tests drive the real SiteMapper form through FormDriver, one at a time, with a fresh form
 * for each run. A crawl picks a file-system or HTTP-served copy of the test site and applies
 * options through a callback before the topmost page is entered. The tests then check the sitemap
 * text on the Site Map tab, the crawled tree read through BrotherTree.Root, and the tabs, messages
 * and buttons of the form. Validation, site map options, tree reporting options, the reset prompt
 * and the node cap are each covered.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DataStructures;
using Xunit;

namespace SiteMapper.Tests
{
    public class SiteMapperTests
    {
        [Fact]
        public void Start_opens_on_the_setup_tab_alone()
        {
            using (FormDriver driver = new FormDriver())
            {
                // Before any crawl, the setup page is the only tab page.
                Assert.Equal(new[] { "setup_TP" }, driver.Tabs.TabPages.Cast<TabPage>().Select(page => page.Name));
                Assert.False(driver.Find<Button>("prepare_site_map_BUT").Visible);
            }
        }

        /// <summary>
        /// The sitemap lists the internal pages alone, sub/c.html found through the relative link
        /// in sub/b.html; only missing.html is Broken, only the outside address External, and the
        /// count of pages is the five retrieved.
        /// </summary>
        private static void assert_site(FormDriver driver, string site)
        {
            // Substring strips the site prefix, so a location of site plus sub/b.html compares as
            // sub/b.html. The comparison is ordered.
            Assert.Equal(new[] { "index.html", "a.html", "sub/b.html", "sub/c.html" },
                driver.Locations().Select(location => location.Substring(site.Length)));
            Assert.Equal(new[] { site + "missing.html" },
                FormDriver.Nodes(BrotherTree.Root).Where(node => node.Broken).Select(node => node.NodeUri.AbsoluteUri));
            Assert.Equal(new[] { "http://example.invalid/" },
                FormDriver.Nodes(BrotherTree.Root).Where(node => node.External).Select(node => node.NodeUri.AbsoluteUri));
            Assert.Equal("5", driver.Find<TextBox>("number_web_pages_TB").Text);
        }

        [Fact]
        public void File_system_crawl_maps_the_internal_pages()
        {
            using (FormDriver driver = new FormDriver())
            {
                driver.Crawl();
                // The trailing slash makes the prefix end where the relative paths begin, and
                // AbsoluteUri gives it in the same form as the node addresses.
                assert_site(driver, new Uri(FormDriver.Site + "/").AbsoluteUri);
            }
        }

        [Fact]
        public void Web_page_crawl_maps_the_internal_pages_over_http()
        {
            string prefix;
            // Serve picks a free loopback port by binding to port 0 and releasing it. The stacked
            // usings dispose the form before the listener stops.
            using (HttpListener listener = FormDriver.Serve(FormDriver.Site, out prefix))
            using (FormDriver driver = new FormDriver())
            {
                // The prefix already ends with a slash, so it strips cleanly in assert_site.
                driver.Crawl(true, prefix + "index.html");
                assert_site(driver, prefix);
                // An address with no scheme has its entities decoded, as one with a scheme has.
                Assert.Equal("?page=1&lang=en", BrotherNode.web_page_to_uri("127.0.0.1/index.html?page=1&amp;lang=en").Query);
            }
        }

        [Fact]
        public void Empty_or_invalid_entry_shows_its_message_and_crawls_nothing()
        {
            using (FormDriver driver = new FormDriver())
            {
                driver.Find<RadioButton>("web_page_RB").Checked = true;
                // Pressing Prepare with an empty web address must show the message and keep Setup
                // alone.
                driver.Click("prepare_site_map_BUT");
                Assert.Equal("A web page must be provided", driver.Find<Label>("topmost_web_page_message_LAB").Text);
                Assert.True(driver.Find<Button>("prepare_site_map_BUT").Visible);
                driver.Find<TextBox>("topmost_web_page_TB").Text = "no such page";
                driver.Click("prepare_site_map_BUT");
                Assert.Equal("A valid web page must be provided", driver.Find<Label>("topmost_web_page_message_LAB").Text);
                Assert.True(driver.Find<Label>("topmost_web_page_message_LAB").Visible);
                driver.Find<RadioButton>("file_system_RB").Checked = true;
                // Enter in the filename box, raised through OnKeyUp, takes the same validation
                // path as the button for an empty filename.
                FormDriver.Deliver(driver.Find<TextBox>("topmost_filename_TB"), "OnKeyUp", new KeyEventArgs(Keys.Enter));
                Assert.True(driver.Find<Button>("prepare_site_map_BUT").Visible);
                Label message = driver.Find<Label>("topmost_file_name_message_LAB");
                Assert.Equal("A filename must be provided", message.Text);
                Assert.True(message.Visible);
                // Letting queued messages run first means a crawl started by any of these entries
                // would have added tabs or shown the status group by now.
                Application.DoEvents();
                Assert.Single(driver.Tabs.TabPages);
                Assert.False(driver.Find<GroupBox>("status_GB").Visible);
            }
        }

        /// <summary>
        /// Check All puts every option in every url; the text declares the UTF-8 it is saved in,
        /// and each run writes the Last Modified date chosen for it.
        /// </summary>
        [Fact]
        public void Site_map_options_are_written_in_every_url()
        {
            // Two runs with different dates each use a new form, so a date left over from one run
            // cannot satisfy the other.
            foreach (DateTime date in new[] { new DateTime(2021, 3, 4), new DateTime(2022, 11, 12) })
            {
                using (FormDriver driver = new FormDriver())
                {
                    driver.Crawl(() =>
                    {
                        driver.Click("site_check_all_BUT");
                        driver.Find<DateTimePicker>("page_last_modified_DTP").Value = date;
                    });
                    string text = driver.Find<RichTextBox>("site_map_RTB").Text;
                    Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", text);
                    XmlDocument saved = new XmlDocument();
                    // The text is encoded as UTF-8 without a byte order mark and loaded as a
                    // stream. The parser then reads the encoding from the declaration, as it would
                    // for the saved file.
                    saved.Load(new MemoryStream(new UTF8Encoding(false).GetBytes(text)));
                    XmlNodeList urls = saved.DocumentElement.ChildNodes;
                    // The document element's children are the url entries, one for each of the
                    // four internal pages.
                    Assert.Equal(4, urls.Count);
                    foreach (XmlNode url in urls)
                    {
                        // Last Modified is written as yyyy-MM-dd and must equal the date chosen
                        // for this run.
                        Assert.Equal(date.ToString("yyyy-MM-dd"), url["lastmod"].InnerText);
                        Assert.Equal("monthly", url["changefreq"].InnerText);
                        Assert.Equal("0.5", url["priority"].InnerText);
                    }
                }
            }
        }

        /// <summary>
        /// CSS, Icons, Images and JavaScript fill the lists, and Display Duplicate Web Pages adds
        /// the duplicate of a.html under sub/b.html, only when checked.
        /// </summary>
        [Fact]
        public void Tree_reporting_options_fill_the_tree_only_when_checked()
        {
            // Check All and Clear All each get a fresh form and crawl, so the two outcomes are
            // checked independently.
            foreach (string button in new[] { "tree_check_all_BUT", "tree_clear_all_BUT" })
            {
                using (FormDriver driver = new FormDriver())
                {
                    driver.Crawl(() => driver.Click(button));
                    bool check_all = button == "tree_check_all_BUT";
                    BrotherNode root = BrotherTree.Root;
                    // Only the head of each list is compared, in CSS, Icon, Image, JavaScript
                    // order. With Clear All every head is null and the sequence is empty.
                    Assert.Equal(check_all ? new[] { "style.css", "favicon.ico", "logo.png", "app.js" } : new string[0],
                        new[] { root.CSS, root.Icon, root.Image, root.JavaScript }
                            .Where(list => list.head != null).Select(list => list.head.item));
                    BrotherNode[] duplicates = FormDriver.Nodes(root).Where(node => node.Duplicate).ToArray();
                    Assert.Equal(check_all ? 1 : 0, duplicates.Length);
                    if (check_all)
                    {
                        Assert.EndsWith("/a.html", duplicates[0].NodeUri.AbsoluteUri);
                        // The duplicate is recorded as a child of the page that links to it, found
                        // through Parent.
                        Assert.EndsWith("/sub/b.html", duplicates[0].Parent.NodeUri.AbsoluteUri);
                    }
                }
            }
        }

        /// <summary>
        /// Yes on the prompt shown when a result tab is left for Setup resets Setup, with the form
        /// still up and no second prompt when a type is chosen.
        /// </summary>
        [Fact]
        public void Returning_to_setup_and_answering_yes_resets_it()
        {
            // The Windows Forms timer ticks on the UI thread, so it keeps firing inside the
            // prompt's modal loop. Every 50 ms it answers Yes to any visible prompt with that
            // title.
            using (FormDriver driver = new FormDriver())
            using (Timer answer = new Timer { Interval = 50 })
            {
                driver.Crawl();
                int prompts = 0;
                answer.Tick += (sender, e) =>
                {
                    // ToArray takes a snapshot because setting DialogResult closes the prompt,
                    // which changes OpenForms while it is being walked.
                    foreach (Form prompt in Application.OpenForms.Cast<Form>()
                        .Where(form => form.Text == "Reset SiteMapper Parameters" && form.Visible).ToArray())
                    {
                        prompts++;
                        prompt.DialogResult = DialogResult.Yes;
                    }
                };
                answer.Start();
                // A press on the third tab and then on the first leaves a result tab for Setup,
                // which raises the prompt.
                driver.Select(2);
                driver.Select(0);
                // After Yes, the result tabs are removed and Setup is left alone.
                FormDriver.Pump(() => driver.Tabs.TabPages.Count == 1);
                // A click on the radio button focuses it before checking it.
                RadioButton file_system = driver.Find<RadioButton>("file_system_RB");
                file_system.Focus();
                file_system.Checked = true;
                Stopwatch watch = Stopwatch.StartNew();
                // Pumping for half a second gives a second prompt time to appear and be counted by
                // the timer before the count is checked.
                FormDriver.Pump(() => watch.ElapsedMilliseconds >= 500);
                Assert.False(driver.Form.IsDisposed);
                Assert.Equal(1, prompts);
                Assert.True(driver.Find<Button>("prepare_site_map_BUT").Visible);
            }
        }

        [Fact]
        public void Maximum_number_of_web_pages_stops_the_crawl()
        {
            using (FormDriver driver = new FormDriver())
            {
                // The cap is set in the callback, so it holds from the start of the crawl. The
                // tree stops at three nodes, with a single page retrieved and three locations
                // written.
                driver.Crawl(() => driver.Find<NumericUpDown>("maximum_number_nodes_NUD").Value = 3);
                Assert.Equal(3, BrotherTree.NodeCount);
                Assert.Equal("1", driver.Find<TextBox>("number_web_pages_TB").Text);
                Assert.Equal(3, driver.Locations().Count);
            }
        }
    }
}
