/*
 * Keeps the client's shared state in static fields. setLocalString writes to a registry subkey of
 * the current user and, when the value does not read back, to an ini file in local application
 * data; getLocalString reads the registry first and the ini file when that gives nothing.
 * initInfos fetches a '#'-joined host list on a background task and caches it, and getIpList puts
 * a fixed host in front of it. signIn builds a newline-separated request; refreshAcctData copies
 * reply lines into fields that refreshFromServer shows through mainForm.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace cyberel
{
    class ClientState
    {
        public static MainForm mainForm;
        public static string loadedDomainInfo;
        public static int channel;

        public static string lastAvaVer;
        public static string leftAmount;
        public static string inviteCode;
        public static string lastVer;
        public static string reward;
        public static string acct;
        public static string password;
        public static string officialWebsite;
        public static string payLevel;

        public static bool needSetEmail;
        public static string projId;
        public static string projName;
        public static string projPrice;
        public static string smPrice;
        public static bool complaining;
        public static bool charged;

        public static bool needSetContactPhone;
        public static string setPhoneNo;
        public static string useSendPhoneNo;
        /// <summary>
        /// Sent by signIn with "-d1jiema" appended, so an id "abc" goes out as "abc-d1jiema".
        /// </summary>
        public static string deviceId = "ERRORGENDEVICEID";
        public static string deviceType = "win";
        public static string ver = "381";
        public static string loginCaptcha;

        /// <summary>
        /// Used both as the registry subkey name under the current user and as the ini section
        /// name, so both stores keep the same keys under one name.
        /// </summary>
        private static string keyBase = "myjiemakey";
        private static string myjiemakeyInitInfosWebsite = "myjiemakeyInitInfosWebsite";
        private static string myjiemakeydeviceId = "myjiemakeydeviceId";
        private static string myjiemakeyacct = "myjiemakeyacct";
        private static string myjiemakeypassword = "myjiemakeypassword";
        private static string myjiemakeyInitInfos = "myjiemakeyInitInfos";
        /// <summary>
        /// Starts with a backslash because it is appended directly to the folder path with no
        /// separator.
        /// </summary>
        private static string iniFileName = "\\d1jiema.ini";
        public static int inviteCntPay;
        public static string contact;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern long GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Only null and "" count as empty; a string of spaces does not.
        /// </summary>
        public static Boolean isEmpty(String v)
        {
            return v == null || v == "";
        }

        public static void openUrl(string url)
        {
            // The URL is opened through the shell's default handler; on a Win32Exception the same
            // URL is passed, quoted, to xdg-open, and an exception from that second start is not
            // caught.
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                System.Diagnostics.Process.Start("xdg-open", "\"" + url + "\"");
            }
        }

        public static bool isNotEmpty(String v)
        {
            return !isEmpty(v);
        }

        public static string urlEncode(string s)
        {
            return HttpUtility.UrlEncode(s);
        }

        public static void setLocalString(String key, String value)
        {
            // Registry failures are swallowed here; the read-back below is what detects them.
            try {
                RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyBase);
                reg.SetValue(key, value);
                reg.Close();
            }catch(Exception e)
            {

            }

            // getLocalString falls back to the ini file, so this compares the effective stored
            // value: when the registry write failed and the ini file does not already hold the
            // value, the ini file is written instead.
            if(getLocalString(key) != value)
            {
                setIniString(key, value);
            }
        }

        public static void setIniString(String key, String value)
        {
            try
            {
                String filePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + iniFileName;
                WritePrivateProfileString(keyBase, key, value, filePath);
            }
            catch (Exception e)
            {

            }
        }

        public static string getIniString(String key)
        {
            try
            {
                String filePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + iniFileName;
                // GetPrivateProfileString copies at most 1023 characters plus a terminator, so a
                // longer value reads back cut short; a missing key yields the default "".
                StringBuilder sb = new System.Text.StringBuilder(1024);
                GetPrivateProfileString(keyBase, key, "", sb, 1024, filePath);
                return sb.ToString();
            }
            catch (Exception e)
            {

            }
            return "";
        }

        public static String getLocalString(String key)
        {
            String v = "";
            try
            {
                using (RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyBase, true))
                {
                    // A missing subkey or value leaves v as "", which sends the lookup on to the
                    // ini file.
                    if (reg != null && reg.GetValue(key) != null)
                    {
                        v = reg.GetValue(key).ToString();
                        reg.Close();
                    }
                }
            }
            catch (Exception e)
            {

            }

            // A value absent from both stores comes back as "", never null.
            if (isEmpty(v))
            {
                v = getIniString(key);
            }
            return v;
        }

        public static void saveDeviceId(String id)
        {
            setLocalString(myjiemakeydeviceId, id);
        }

        public static String getStringData(string code, string p)
        {
            return HttpExecutor.doZcHttpGet(code, p);
        }

        public static string getDeviceId()
        {
            return getLocalString(myjiemakeydeviceId);
        }

        public static void saveAcct(String acct)
        {
            setLocalString(myjiemakeyacct, acct);
        }

        /// <summary>
        /// The protected bytes are Base64-encoded so they can be stored as a registry or ini
        /// string; getPassword reverses both steps.
        /// </summary>
        public static void savePassword(String password)
        {
            // kept encrypted for the current Windows user (DPAPI)
            setLocalString(myjiemakeypassword, Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser)));
        }

        public static string getAcct()
        {
            return getLocalString(myjiemakeyacct);

        }
        public static string getPassword()
        {
            String v = getLocalString(myjiemakeypassword);
            try
            {
                // Decoding or unprotecting fails for text that is not Base64 or was not protected
                // for this user, and the stored text is then returned as it is.
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(v), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                // saved in plain text before it was encrypted
                return v;
            }
        }

        private static string getLocalInitInfos()
        {
            return getLocalString(myjiemakeyInitInfos);
        }

        private static void setLocalInitInfos(String v)
        {
            setLocalString(myjiemakeyInitInfos, v);
        }

        public static bool signInExpired(String signInResult)
        {
            // A reply containing "ERROR:+" counts as an expired sign-in; a null reply does not.
            return signInResult != null && signInResult.Contains("ERROR:+");
        }

        public static bool error(String result)
        {
            // Expired-sign-in replies are excluded, so error and signInExpired are never both
            // true; result must not be null, since Contains would throw.
            return result.Contains("ERROR:") && !signInExpired(result);
        }

        public static List<string> getJsonData(string url)
        {
            try
            {
                // Any exception, from the request or from parsing the reply as a JSON string
                // array, gives null.
                return new JavaScriptSerializer().Deserialize<List<string>>(HttpExecutor.HttpGet(url));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void setBakDomain(List<string> data)
        {
            // Joined with '#', the separator getIpList splits on; for example ["h1","h2"] is
            // stored as "h1#h2".
            loadedDomainInfo = String.Join("#", data);
            setLocalInitInfos(loadedDomainInfo);
        }

        /// <summary>
        /// Shared across calls: getIpList clears and refills this one list, so a list returned
        /// earlier changes on the next call.
        /// </summary>
        private static List<string> ipList = new List<string>();

        public static List<string> getIpList()
        {
            ipList.Clear();
            // The fixed host is always first, followed by the loaded entries in their stored
            // order.
            ipList.Add("main.codeservice.example");
            try
            {
                String v = loadedDomainInfo;
                // The in-memory value from initInfos or setBakDomain wins; the stored copy is used
                // only when that is empty.
                if (v == null || v == "")
                {
                    v = getLocalInitInfos();
                }
                if(v != null && v != "")
                {
                    String[] items = v.Split('#');
                    for(int i = 0; i < items.Length; i++)
                    {
                        ipList.Add(items[i]);
                    }
                }
            }
            catch (Exception e)
            {
            }
            return ipList;
        }

        /// <summary>
        /// Back-off between failed rounds in initInfos: 1000 ms, then 200 ms more each round,
        /// capped at 5000 ms after 20 failures; being static and not reset, a later initInfos run
        /// starts from the grown value.
        /// </summary>
        private static int sleepTime = 1000;
        public static void initInfos()
        {
            Task.Run(() => {
                String r = "";
                // Each round tries the two config URLs in order and stops at the first non-empty
                // reply; the loop has no other exit.
                while (true)
                {
                    r = HttpExecutor.HttpGet("http://config-a.example/d1appdomain");
                    if (r != null && r != "")
                        break;
                    r = HttpExecutor.HttpGet("https://config-b.example/d1appdomain");
                    if (r != null && r != "")
                        break;
                    // While both fail, the stored list is loaded so getIpList still has hosts to
                    // offer.
                    loadedDomainInfo = ClientState.getLocalInitInfos();
                    System.Threading.Thread.Sleep(sleepTime);
                    sleepTime += 200;
                    if (sleepTime > 5000)
                        sleepTime = 5000;
                }
                // A fresh reply replaces the in-memory list and is saved for later runs.
                loadedDomainInfo = r;
                ClientState.setLocalInitInfos(loadedDomainInfo);
            });
        }

        public static string signIn(String acct, String password)
        {
            return signIn(acct, password, loginCaptcha);
        }

        public static string signIn(String acct, String password, String captcha)
        { 
            // The body is six '\n'-separated fields: lowercased account, password, device type,
            // device id with "-d1jiema", ver and captcha; acct must not be null.
            return getStringData("signIn", 
                acct.ToLower()
                 + "\n" + password + "\n" + ClientState.deviceType  + "\n" + ClientState.deviceId + "-d1jiema" + "\n" + ver + "\n" + captcha);
        }

        public static void refreshAcctData(string[] acctInfos)
        {
            // Replies with fewer than 18 lines leave every field unchanged; indices 6, 7 and 13 to
            // 15 are not read.
            if (acctInfos.Length < 18)
            {
                return;
            }

            leftAmount = acctInfos[0];
            reward = acctInfos[1];
            officialWebsite = acctInfos[2];
            inviteCode = acctInfos[3];
            // Only the text before the first tab is kept, e.g. "382\tnotes" gives "382"; the
            // sign-in window later parses these as integers.
            lastVer = acctInfos[4].Split('\t')[0];
            lastAvaVer = acctInfos[5].Split('\t')[0];
            smPrice = acctInfos[8];
            // Flags are true only for exactly "Y"; "y" or "Yes" gives false.
            complaining = acctInfos[9] == "Y";
            needSetContactPhone = acctInfos[10] == "Y";
            charged = acctInfos[11] == "Y";
            needSetEmail = acctInfos[12] == "Y";
            contact = acctInfos[16];
            // int.Parse throws on a non-numeric field, after the earlier fields have already been
            // assigned.
            inviteCntPay = int.Parse(acctInfos[17]);
        }

        public static void refreshFromServer()
        {
            String result = signIn(acct, password);
            if (isEmpty(result))
            {
                // A null or empty reply shows the network error and leaves all state as it was.
                MessageBox.Show(BaseForm.netErrorMsg);
                return;
            }

            String[] parts = result.Split('\n');

            // A reply with fewer than 18 lines changes nothing here, yet refreshUI still runs.
            refreshAcctData(parts);

            mainForm.refreshUI();

            return;
        }
    }
}
