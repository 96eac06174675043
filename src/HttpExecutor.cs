/*
 * Sends HTTP GET requests and returns the response body as UTF-8 text. HttpGet fetches any URL
 * once and returns an empty string if anything throws. doZcHttpGet calls a fixed server path on a
 * host chosen from ClientState.getIpList(), reusing the last host that answered. On failure it
 * forgets that host and retries the next listed host until the list runs out, then returns null.
 * All state is static and shared by every caller, including one cookie container carried across
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Web;

namespace cyberel
{
    class HttpExecutor
    {
        /// <summary>
        /// Position of the next host to take from ipList, advanced after each pick.
        /// </summary>
        private static int ipIndex = 0;
        /// <summary>
        /// Host that last answered; null or empty means a host is picked from the list.
        /// </summary>
        private static string lastAvailableIp = null;
        private static List<string> ipList;
        private static CookieContainer cookies = new CookieContainer();
        /// <summary>
        /// Host for the current request; this default is used when the list is empty.
        /// </summary>
        private static string ip = "app.service.example";

        /// <summary>
        /// HttpGet请求
        /// </summary>
        /// <param name="url">请求地址</param>
        public static string HttpGet(string url)
        {
            // These ServicePointManager settings are process-wide, so they also apply to later
            // requests made by doZcHttpGet.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.CheckCertificateRevocationList = true;
            ServicePointManager.DefaultConnectionLimit = 1000;
            ServicePointManager.Expect100Continue = true;
            try
            {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)";
            req.Method = "GET";

            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                Stream instream = resp.GetResponseStream();
                StreamReader streamReader = new StreamReader(instream, Encoding.GetEncoding("utf-8"));
                string result = streamReader.ReadToEnd();
                streamReader.Close();
                instream.Close();
                return result;
            }
            }
            catch (Exception ex)
            {

            }
            return "";

        }


        public static string doZcHttpGet(string trsCode, string p)
        {
            // Resetting the index makes each top-level call start from the first listed host when
            // no host is remembered.
            ipIndex = 0;
            return doZcHttpGetSub(trsCode, p);
        }
        private static string doZcHttpGetSub(string trsCode, string p)
        {
            // Example: list [A, B] and nothing remembered. The first try uses A and ipIndex
            // becomes 1. If A fails, the retry uses B and ipIndex becomes 2. If B fails, 2 is not
            // below the count 2, so null is returned.
            if (lastAvailableIp==null || lastAvailableIp=="")
            {
                ipList = ClientState.getIpList();
                if (ipList.Count == 0)
                {
                    // With an empty list neither branch below runs, so this default host is used.
                    ip = "app.service.example";
                }
                if (ipIndex < ipList.Count)
                {
                    ip = ipList[ipIndex];
                    ipIndex++;
                }
                else if (ipList.Count > 0)
                {
                    // Reached only when the index is past the end; the last listed host is reused.
                    ip = ipList[ipList.Count - 1];
                }
            }
            else
            {
                ip = lastAvailableIp;
            }
            try
            {
                ServicePointManager.DefaultConnectionLimit = 30;
                GC.Collect(); 
                    // p is URL-encoded, while trsCode is inserted as given.
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri("http://" + ip + "/cyberel/svc/basereq/getc.php?p=" + HttpUtility.UrlEncode(p) +"&trsCode="+trsCode));
                    request.Method = "GET";
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.Timeout = 30000;

                    request.KeepAlive = false;
                    request.UseDefaultCredentials = true;
                request.Headers.Set("Pragma", "no-cache");
                request.UserAgent = "Opera/9.25 (Windows NT 6.0; U; en)";
                        request.ServicePoint.Expect100Continue = false;

                // The shared container sends cookies from earlier responses and stores new ones.
                request.CookieContainer = cookies;

                    #region 返回文本内容
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    System.IO.StreamReader streamReader = new System.IO.StreamReader
                        (
                            response.GetResponseStream(),
                            Encoding.UTF8
                         );

                    string result = streamReader.ReadToEnd();
                    if (streamReader != null)
                    {
                        streamReader.Close();
                    }
                    if (response != null)
                    {
                        response.Close();
                    }
                #endregion

                    cookies = request.CookieContainer;
                    // Remembering the host lets later calls skip the list.
                    lastAvailableIp = ip;
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Clearing the remembered host makes the retry pick from the list.
                lastAvailableIp = "";
                // Each try consumes one index, so retries stop after at most one attempt per
                // listed host.
                if (ipIndex < ipList.Count)
                {
                    return doZcHttpGetSub(trsCode, p);
                }
            }
            return null;
        }

    }
}
