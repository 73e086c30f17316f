using System;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using  SeoSuitDLL.Common;

namespace SeoSuitDLL
{
    public class GooglePR
    {
 
        /// <summary>
        /// Seed for c in GoogleCH; a and b start from a different constant.
        /// </summary>
        private const uint GOOGLE_MAGIC = 0xe6359a60;

        /// <summary>
        /// Shared by both Value overloads and across calls; holds the most recent result.
        /// </summary>
        private static int pr = 0;

        //国际地址
        private static string[] strIPArray = { "64.233.161.100","64.233.161.101", "64.233.177.17", "64.233.183.91", "64.233.185.19", "64.233.187.80", "64.233.189.44", "72.14.255.107" };

        /// <summary>
        /// Queries only 64.233.189.44. Returns 0 without any request when o is not "421301";
        /// otherwise returns GetGooglePR's result, which is -1 on any failure.
        /// </summary>
        public static int Value(string o,string url)
        {

            //搜索引擎值
            //获得网站值
           
            if (o == "421301")
            {

                if (!Utils.IsURL(url))
                {

                    url ="http://"+ url;
                }
                if (Utils.IsURL(url))
                {
                    url = url.Replace("http://", "");
                }
             
                    //获取google页面值
                    // 通过IP
                   pr= GetGooglePR(url, "64.233.189.44");
              
            
                return pr;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 每个IP 的值
        /// </summary>
        /// <param name="o"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static int Value(string o, string url,bool n)
        {
            int ipPR = 0; 
            //搜索引擎值
            //获得网站值

            if (o == "421301")
            {

                if (!Utils.IsURL(url))
                {

                    url = "http://" + url;
                }
                if (Utils.IsURL(url))
                {
                    url = url.Replace("http://", "");
                }

                //获取google页面值
                // 通过IP
                pr = 0;
                // Queries every address in strIPArray in order and keeps the highest. pr is reset
                // to 0 first, so a -1 failure never wins, and if every address fails the result is
                // 0.
                for (int i = 0; i < strIPArray.Length; i++)
                {
                    ipPR = GetGooglePR(url, strIPArray[i]);
                    if (ipPR > pr)
                    {
                        pr = ipPR;
                    }

                }

            //取最大
            return pr;
            }
            else
            {
                return 0;
            }
        }

       
        /// <summary>
        /// 生成 GoogleCh
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private static void _mix(ref uint a, ref uint b, ref uint c)
        {
            // Relies on uint arithmetic wrapping modulo 2^32; a, b and c are updated in place
            // through the refs.
            a -= b; a -= c; a ^= (c >> 13);
            b -= c; b -= a; b ^= (a << 8);
            c -= a; c -= b; c ^= (b >> 13);
            a -= b; a -= c; a ^= (c >> 12);
            b -= c; b -= a; b ^= (a << 16);
            c -= a; c -= b; c ^= (b >> 5);
            a -= b; a -= c; a ^= (c >> 3);
            b -= c; b -= a; b ^= (a << 10);
            c -= a; c -= b; c ^= (b >> 15);
        }
        /// <summary>
        /// google CH是使用Jenkins 哈希算法计算得到的
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private static String GoogleCH(String url)
        {
            // The checksum covers the same "info:" string that GetGooglePR sends as the q
            // parameter.
            url = string.Format("info:{0}", url);
            int length = url.Length;
            uint a, b, c = GOOGLE_MAGIC;
            int k = 0;
            int len = length;
            a = b = 0x9e3779b9;

            // Consumes 12 characters per round, four each into a, b and c, little-endian. Each
            // char's UTF-16 value is added at its byte position, so a character above 255 spills
            // into the next byte position.
            while (len >= 12)
            {
                a += (uint)(url[k + 0] + (url[k + 1] << 8) + (url[k + 2] << 16) + (url[k + 3] << 24));
                b += (uint)(url[k + 4] + (url[k + 5] << 8) + (url[k + 6] << 16) + (url[k + 7] << 24));
                c += (uint)(url[k + 8] + (url[k + 9] << 8) + (url[k + 10] << 16) + (url[k + 11] << 24));
                _mix(ref a, ref b, ref c);
                k += 12; len -= 12;
            }
            // The total length goes into c's lowest byte position, which is why the leftover
            // characters added to c start at shift 8.
            c += (uint)length;
            // Fall-through adds the 0 to 11 leftover characters. For example, "info:a.com" has 10
            // characters, so no full round runs: case 10 adds characters 9 and 8 to c, 7 to 4 to
            // b, and 3 to 0 to a.
            switch (len)
            {
                case 11: c += (uint)url[k + 10] << 24; goto case 10;
                case 10: c += (uint)url[k + 9] << 16; goto case 9;
                case 9: c += (uint)url[k + 8] << 8; goto case 8;
                case 8: b += (uint)url[k + 7] << 24; goto case 7;
                case 7: b += (uint)url[k + 6] << 16; goto case 6;
                case 6: b += (uint)url[k + 5] << 8; goto case 5;
                case 5: b += (uint)url[k + 4]; goto case 4;
                case 4: a += (uint)url[k + 3] << 24; goto case 3;
                case 3: a += (uint)url[k + 2] << 16; goto case 2;
                case 2: a += (uint)url[k + 1] << 8; goto case 1;
                case 1: a += (uint)url[k + 0]; break;
                default: break;
            }
            _mix(ref a, ref b, ref c);
            // The checksum is "6" followed by c in decimal.
            return String.Format("{0}{1}", '6', c);
        }
        /// <summary>
        /// 得到PR
        /// </summary>
        /// <param name="url"></param>
        /// <param name="strIP"></param>
        /// <returns></returns>
        private static int GetGooglePR(String url, String strIP)
        {


            string ch = GoogleCH(url);
            // The address is inserted into the query unencoded.
            string strPR = string.Format("http://" + strIP + "/search?client=navclient-auto&ch={0}&features=Rank&q=info:{1}", ch, url);
            try
            {
                WebRequest http = WebRequest.Create(strPR);
                String html;
                using (WebResponse response = http.GetResponse())
                {
                    html = new StreamReader(response.GetResponseStream()).ReadToEnd();
                }
                if (html.Length == 0)
                {
                    return 0;
                }
                else
                {
                    // Takes the digits after "Rank_1:<digit>:". With no match the group is empty,
                    // int.Parse throws, and the catch below returns -1.
                    return int.Parse(Regex.Match(html, @"Rank_1:[0-9]:([0-9]+)").Groups[1].Value);
                }
            }
            catch (Exception)
            {

                // Any request, read or parse failure yields -1, which differs from the 0 returned
                // for an empty reply.
                return -1;
            }
        }
 
    }
}
