using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace SeoSuitDLL.Common
{
    /// <summary>
    /// Text helpers shared by the library.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// The MD5 digest of the text's UTF-8 bytes, as 32 lower-case hex characters.
        /// </summary>
        public static string MD5(string str)
        {
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(str))).Replace("-", "").ToLower();
            }
        }

        /// <summary>
        /// True when the address carries its scheme, as http://www.example.com/ does.
        /// </summary>
        public static bool IsURL(string url)
        {
            return Regex.IsMatch(url, @"^https?://[\w-]+(\.[\w-]+)+(:\d+)?(/\S*)?$", RegexOptions.IgnoreCase);
        }
    }
}
