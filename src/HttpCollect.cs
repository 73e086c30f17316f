using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace SeoSuitDLL
{
    /// <summary>
    /// Fetches pages and cuts values out of them.
    /// </summary>
    public class HttpCollect
    {
        /// <summary>
        /// The page at url, decoded in the charset that the response declares.
        /// </summary>
        public static string GetHTMLContent(string url)
        {
            using (HttpWebResponse response = (HttpWebResponse)WebRequest.Create(url).GetResponse())
            {
                string charset = response.CharacterSet;
                Encoding encoding = string.IsNullOrEmpty(charset) ? Encoding.UTF8 : Encoding.GetEncoding(charset);
                return new StreamReader(response.GetResponseStream(), encoding).ReadToEnd();
            }
        }

        /// <summary>
        /// The text between the first start and the next end after it, empty when either is missing;
        /// with removeHtml, its HTML tags are dropped.
        /// </summary>
        public static string GetMetaString(string str, string start, string end, bool removeHtml)
        {
            int from = str.IndexOf(start);
            if (from < 0)
            {
                return "";
            }
            from += start.Length;
            int to = str.IndexOf(end, from);
            if (to < 0)
            {
                return "";
            }
            string meta = str.Substring(from, to - from);
            return removeHtml ? Regex.Replace(meta, "<[^>]*>", "") : meta;
        }
    }
}
