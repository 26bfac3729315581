/*
 * Builds a sitemaps.org XML document from the link tree and stores it as a string in
 * ApplicationState.xml_site_map. create_XML_site_map resets the shared links list and fills it by
 * a recursive walk from BrotherTree.Root. It then writes one url element per collected node,
 * adding lastmod, changefreq and priority only where ApplicationState flags ask for them.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;
using DataStructures;

namespace Utilities
{
    public class XMLSiteMap
    {
        private const string site_map_namespace = "http://www.sitemaps.org/schemas/sitemap/0.9";
        /// <summary>
        /// The date is formatted each time a sitemap is made, from the current site_lastmod.
        /// Example: 2 March 2024 gives "2024-03-02".
        /// </summary>
        private static string formatted_date_time => string.Format
            ("{0:D4}-{1:D2}-{2:D2}", ApplicationState.site_lastmod.Year, 
             ApplicationState.site_lastmod.Month, 
             ApplicationState.site_lastmod.Day);
        /// <summary>
        /// Replaced with a new list at the start of each create_XML_site_map call, before
        /// collect_links adds to it.
        /// </summary>
        private static List<BrotherNode> links = null;

        private static void collect_links(BrotherNode root)
        {
            if(root == null)
                return;
            // Nodes that are external, broken or duplicate are skipped. Their children and right
            // brothers are still visited, so links below a skipped node can appear. The order is
            // node, then its subtree, then its siblings.
            if(!root.External && !root.Broken && !root.Duplicate)
                 links.Add(root);
            collect_links(root.Child);
            collect_links(root.RightBrother);
        }

        public static void create_XML_site_map()
        {
            MemoryStream ms = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings();
            // Passing false leaves out the byte-order mark, so the decoded string does not start
            // with one.
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            settings.IndentChars = "  ";
            settings.NewLineChars = "\r\n";
            settings.NewLineHandling = NewLineHandling.Replace;
            links = new List<BrotherNode>();
            collect_links(BrotherTree.Root);

            // Disposing the writer flushes it into ms, which is why ms is read only after this
            // block ends.
            using (XmlWriter writer = XmlWriter.Create(ms, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("urlset", site_map_namespace);
                foreach(BrotherNode current in links)
                {
                    writer.WriteStartElement("url");
                    writer.WriteElementString("loc", current.NodeUri.ToString());
                    if(ApplicationState.wants_site_lastmod)
                        writer.WriteElementString("lastmod", formatted_date_time);
                    if(ApplicationState.wants_site_changefreq)
                        writer.WriteElementString("changefreq", ApplicationState.site_changefreq);
                    if(ApplicationState.wants_site_priority)
                        writer.WriteElementString("priority", ApplicationState.site_priority.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            ApplicationState.xml_site_map = Encoding.UTF8.GetString(ms.ToArray());
        }
    }
}
