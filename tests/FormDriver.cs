using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DataStructures;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SiteMapper.Tests
{
    /// <summary>
    /// The real SiteMapper form, shown and driven through its controls as a user would.
    /// </summary>
    public sealed class FormDriver : IDisposable
    {
        public static readonly string Site = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site");
        public readonly SiteMapper Form = new SiteMapper();

        public FormDriver()
        {
            Form.Show();
            Application.DoEvents();
        }

        public T Find<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).Single();
        }

        public void Click(string name)
        {
            Find<Button>(name).PerformClick();
            Application.DoEvents();
        }

        public TabControl Tabs
        {
            get { return Find<TabControl>("tab_pages_TC"); }
        }

        /// <summary>
        /// A mouse press on a tab of the tab control, delivered as Windows Forms delivers it.
        /// </summary>
        public void Select(int tab)
        {
            System.Drawing.Rectangle bounds = Tabs.GetTabRect(tab);
            Deliver(Tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, bounds.X + 5, bounds.Y + 5, 0));
            Application.DoEvents();
        }

        /// <summary>
        /// Picks the type of topmost file, sets the options, enters the topmost page, prepares the
        /// site map and waits until the result tabs show.
        /// </summary>
        public void Crawl(bool web, string topmost, Action options = null)
        {
            Find<RadioButton>(web ? "web_page_RB" : "file_system_RB").Checked = true;
            if (options != null)
            {
                options();
            }
            Find<TextBox>(web ? "topmost_web_page_TB" : "topmost_filename_TB").Text = topmost;
            Click("prepare_site_map_BUT");
            Pump(() => Tabs.TabPages.Count == 3);
        }

        public void Crawl(Action options = null)
        {
            Crawl(false, Path.Combine(Site, "index.html"), options);
        }

        /// <summary>
        /// The url locations of the sitemap shown on the Site Map tab.
        /// </summary>
        public List<string> Locations()
        {
            XNamespace ns = "http://www.sitemaps.org/schemas/sitemap/0.9";
            return XDocument.Parse(Find<RichTextBox>("site_map_RTB").Text)
                .Descendants(ns + "loc").Select(loc => loc.Value).ToList();
        }

        public static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Every node of the crawled tree, depth first.
        /// </summary>
        public static IEnumerable<BrotherNode> Nodes(BrotherNode node)
        {
            for (; node != null; node = node.RightBrother)
            {
                yield return node;
                foreach (BrotherNode child in Nodes(node.Child))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// An event raised on a control through its protected On... method, as Windows Forms
        /// raises it.
        /// </summary>
        public static void Deliver(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { e });
        }

        /// <summary>
        /// A mouse click at a point of a control, delivered as Windows Forms delivers it.
        /// </summary>
        public static void MouseClick(Control control, System.Drawing.Point point)
        {
            Deliver(control, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
            control.Refresh();
        }

        /// <summary>
        /// Serves a folder over HTTP on 127.0.0.1 until disposed; 404 for a missing file.
        /// </summary>
        public static HttpListener Serve(string folder, out string prefix)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    string file = Path.Combine(folder, context.Request.Url.AbsolutePath.TrimStart('/'));
                    if (File.Exists(file))
                    {
                        byte[] body = File.ReadAllBytes(file);
                        context.Response.ContentType = "text/html";
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                    }
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}
