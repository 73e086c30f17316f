/*
 * Fetches a Sogou search page for the address and extracts the rating text found between two
 * markers, returning it as a string.
 */
using System;


namespace SeoSuitDLL
{
    public class SougouPR
    {
       private static string sougou = "http://www.sogou.com/web?query=";
       public static string Value(string o, string url)
        {


            // Returns the string "0" for any other o.
            if (o == "421301")
            {
                //搜狗值
                if (!Common.Utils.IsURL(url))
                {
                    url = "http://" + url;
                }
                if (Common.Utils.IsURL(url))
                {
                    url = url.Replace("http://", "");
                }

                string str = HttpCollect.GetHTMLContent(sougou + url);
                return HttpCollect.GetMetaString(str, "-&nbsp;搜狗评级:", "/100&nbsp;-", true);

            }
            else
            {
                return "0";
            }
        }
    }
}
