/*
 * Stand-in for the SMS code service's own server, which can't be had here.
 * It answers the client's calls (GET /cyberel/svc/basereq/getc.php?p=...&trsCode=...) from
 * state kept in memory: accounts, sessions (a cookie set by signIn), captchas, projects, a pool
 * of phone numbers with their leases, blocks and received texts, notices and pay channels.
 * It answers on its port under any host name, and serves the domain lists (/d1appdomain,
 * /d1.domain) with its own address.
 * The phone network is not rebuilt: GET /sms?to=...&text=... delivers a text to one of its
 * numbers, as does sendSm between its numbers. Billing is not rebuilt either: pay calls only
 * make unpaid orders, every card key is refused and no pay call adds to a balance.
 * Run: mono stubs.exe [port] [starting balance of a new account]
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace stubs
{
    public class Account
    {
        public string acct;
        public string password;
        public decimal balance;
        public string email = "";
        public string contactPhone = "";
        public bool complaining;
    }

    public class PhoneNo
    {
        public string no;
        public string region;
        public string cardType;
        public string leasedTo;
        public DateTime leasedAt;
    }

    public class Project
    {
        public string id;
        public decimal price;
        public string name;
        public string cardType;
        public string ioType;
    }

    public class Sm
    {
        public string to;
        public string text;
        public DateTime time;
        public bool taken;
    }

    public class CodeServiceStub
    {
        public string address;
        public decimal startBalance;
        public string lastVer = "381";
        public string lastAvaVer = "381";
        public Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        public Dictionary<string, string> sessions = new Dictionary<string, string>();
        public Dictionary<string, string> captchas = new Dictionary<string, string>();
        public HashSet<string> blocks = new HashSet<string>();
        public List<Sm> texts = new List<Sm>();
        public int orderCount;

        public List<Project> projects = new List<Project>
        {
            new Project { id = "1001", price = 0.10m, name = "青竹论坛" },
            new Project { id = "1002", price = 0.12m, name = "北极企鹅", cardType = "实卡" },
            new Project { id = "1003", price = 0.15m, name = "Verification", cardType = "虚拟卡", ioType = "收发" },
        };

        public List<PhoneNo> numbers = new List<PhoneNo>
        {
            new PhoneNo { no = "13800010001", region = "北京", cardType = "实卡" },
            new PhoneNo { no = "13800010002", region = "北京", cardType = "实卡" },
            new PhoneNo { no = "17000010003", region = "北京", cardType = "虚拟卡" },
            new PhoneNo { no = "13900020001", region = "上海", cardType = "实卡" },
            new PhoneNo { no = "17100020002", region = "上海", cardType = "虚拟卡" },
            new PhoneNo { no = "13700030001", region = "广东", cardType = "实卡" },
            new PhoneNo { no = "17000030002", region = "广东", cardType = "虚拟卡" },
        };

        public List<string> notices = new List<string>
        {
            "2026-12-01 新增项目：Verification，支持收发短信。",
            "2026-11-15 充值满50元，短信价格降至0.09元/条。",
        };

        // amount, level, price of one SMS
        private static decimal[][] payLevels = { new[] { 10m, 1m, 0.10m }, new[] { 50m, 2m, 0.09m }, new[] { 100m, 3m, 0.08m } };
        private static string[][] payChannels =
        {
            new[] { "usdt", "USDT" }, new[] { "vcard", "卡密" }, new[] { "alipayScan", "支付宝扫码" },
            new[] { "alipayWebsite", "支付宝网页" }, new[] { "wxScan", "微信扫码" }, new[] { "other", "其他方式" },
        };

        private HttpListener listener = new HttpListener();
        private Random random = new Random();

        public CodeServiceStub(int port, decimal startBalance)
        {
            address = "127.0.0.1:" + port;
            this.startBalance = startBalance;
            listener.Prefixes.Add("http://*:" + port + "/");
        }

        public static void Main(string[] args)
        {
            CodeServiceStub stub = new CodeServiceStub(args.Length > 0 ? int.Parse(args[0]) : 8080, args.Length > 1 ? decimal.Parse(args[1]) : 1.00m);
            stub.start();
            Console.WriteLine("code service stand-in at http://" + stub.address + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try
                    {
                        ctx = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    lock (this)
                    {
                        reply(ctx, handle(ctx));
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void stop()
        {
            listener.Close();
        }

        private static void reply(HttpListenerContext ctx, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private string handle(HttpListenerContext ctx)
        {
            string raw = ctx.Request.RawUrl;
            int q = raw.IndexOf('?');
            string path = q < 0 ? raw : raw.Substring(0, q);
            var query = HttpUtility.ParseQueryString(q < 0 ? "" : raw.Substring(q + 1), Encoding.UTF8);
            switch (path)
            {
                case "/d1appdomain":
                    return address;
                case "/d1.domain":
                    return "[\"" + address + "\"]";
                case "/sms":
                    return deliver(query["to"] ?? "", query["text"] ?? "");
                case "/cyberel/svc/basereq/getc.php":
                    string[] p = (query["p"] ?? "").Split('\n');
                    Cookie sid = ctx.Request.Cookies["sid"];
                    string acct;
                    sessions.TryGetValue(sid == null ? "" : sid.Value, out acct);
                    return call(ctx, query["trsCode"] ?? "", p, acct == null ? null : accounts[acct]);
            }
            ctx.Response.StatusCode = 404;
            return "ERROR:未知地址";
        }

        private string call(HttpListenerContext ctx, string trsCode, string[] p, Account account)
        {
            switch (trsCode)
            {
                case "captcha":
                    return captcha(p[0].ToLower());
                case "signIn":
                    return signIn(ctx, p);
                case "signOut":
                    Cookie sid = ctx.Request.Cookies["sid"];
                    if (sid != null)
                    {
                        sessions.Remove(sid.Value);
                    }
                    return "已退出";
                case "signUp":
                    if (p.Length < 2 || p[0].Length < 2 || p[1].Length < 2)
                    {
                        return "ERROR:账号或密码长度不正确";
                    }
                    if (accounts.ContainsKey(p[0].ToLower()))
                    {
                        return "ERROR:账号已存在";
                    }
                    accounts[p[0].ToLower()] = new Account { acct = p[0].ToLower(), password = p[1], balance = startBalance };
                    return "注册成功，请登录";
                case "getNotificationsZc":
                    return string.Join("\n", notices);
            }
            if (account == null)
            {
                return "ERROR:+登录已失效，请重新登录";
            }
            switch (trsCode)
            {
                case "getProjs":
                    var found = projects.Where(x => x.name.Contains(p[0]) || x.id.Contains(p[0]))
                        .Select(x => x.id + "\t" + x.price + "\t" + x.name + (x.cardType == null ? "" : "\t" + x.cardType + (x.ioType == null ? "" : "\t" + x.ioType)));
                    return found.Any() ? string.Join("\n", found) : "ERROR:没有找到项目，请换个名称试试";
                case "getNewPhoneNo":
                    return lease(account, p);
                case "getSmCode":
                    return getSmCode(account, p);
                case "releasePhoneNo":
                case "blockPhoneNo":
                    PhoneNo leased = numbers.FirstOrDefault(x => x.no == p[1] && x.leasedTo == account.acct);
                    if (leased == null)
                    {
                        return "ERROR:该号码不在您的名下";
                    }
                    leased.leasedTo = null;
                    if (trsCode == "releasePhoneNo")
                    {
                        return "号码 " + leased.no + " 已释放";
                    }
                    blocks.Add(p[0] + "/" + leased.no);
                    return "号码 " + leased.no + " 已拉黑，此项目不会再分配该号码";
                case "getPayChannelsWin":
                    return string.Join("\n", payChannels.Select(c => c[0] + "\t" + c[1] + "\f"
                        + string.Join("\r", payLevels.Select(l => l[0] + "元\t" + l[0] + "\t" + c[0] + "\t" + l[1] + "\t\t\t（" + l[2] + "元/条）"))));
                case "getSmPriceLevelDesc":
                    return string.Join("\n", payLevels.Select(l => "充值" + l[0] + "元：短信价格" + l[2] + "元/条"));
                case "getVcardPayUrl":
                    return "http://" + address + "/vcard.html?level=" + p[0] + "&acct=" + account.acct;
                case "getAlipayQrCodeInfo":
                case "getWxpQrCodeInfo":
                case "getAlipayWebsitePayPage":
                    decimal[] level = payLevels.FirstOrDefault(l => l[1].ToString() == p[0]);
                    if (level == null)
                    {
                        return "ERROR:充值金额不正确";
                    }
                    string order = "http://" + address + "/order/" + (++orderCount) + "?acct=" + account.acct + "&amount=" + level[0] + "&status=unpaid";
                    return trsCode == "getAlipayWebsitePayPage" ? "<form method=\"post\" action=\"" + order + "\"><input type=\"submit\" value=\"支付\"/></form>" : order;
                case "setEmail":
                case "setContactPhone":
                    if (p[0].Trim() == "")
                    {
                        return "ERROR:内容不能为空";
                    }
                    if (trsCode == "setEmail")
                    {
                        account.email = p[0].Trim();
                    }
                    else
                    {
                        account.contactPhone = p[0].Trim();
                    }
                    return "设置成功";
                case "sendSm":
                    if (!numbers.Any(x => x.no == p[0] && x.leasedTo == account.acct))
                    {
                        return "ERROR:发送号码不在您的名下";
                    }
                    string delivered = deliver(p[1], p[2]);
                    return delivered.StartsWith("ERROR:") ? delivered : "发送成功";
                case "vcardCharge":
                    return "ERROR:卡密 " + p[0] + " 无效或已被使用";
            }
            return "ERROR:未知请求";
        }

        private string captcha(string acct)
        {
            string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            string code = "";
            for (int i = 0; i < 4; i++)
            {
                code += chars[random.Next(chars.Length)];
            }
            captchas[acct] = code;
            using (Bitmap bitmap = new Bitmap(106, 38))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 20, FontStyle.Bold))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.White);
                for (int i = 0; i < 6; i++)
                {
                    g.DrawLine(Pens.Silver, random.Next(106), random.Next(38), random.Next(106), random.Next(38));
                }
                g.DrawString(code, font, Brushes.DarkBlue, 6, 2);
                bitmap.Save(ms, ImageFormat.Png);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        private string signIn(HttpListenerContext ctx, string[] p)
        {
            Account account;
            if (p.Length < 6 || !accounts.TryGetValue(p[0].ToLower(), out account))
            {
                return "ERROR:账号不存在";
            }
            if (account.password != p[1])
            {
                return "ERROR:密码错误";
            }
            string code;
            if (!captchas.TryGetValue(account.acct, out code) || !code.Equals(p[5], StringComparison.OrdinalIgnoreCase))
            {
                return "ERROR:图片验证码错误";
            }
            string sid = Guid.NewGuid().ToString("N");
            sessions[sid] = account.acct;
            ctx.Response.AppendCookie(new Cookie("sid", sid, "/"));
            string[] fields = new string[18];
            fields[0] = account.balance.ToString("0.00");
            fields[1] = "0.00";
            fields[2] = "http://" + address + "/";
            fields[3] = "I" + account.acct;
            fields[4] = lastVer + "\t";
            fields[5] = lastAvaVer + "\t";
            fields[8] = projects.Min(x => x.price) + "元/条起";
            fields[9] = account.complaining ? "Y" : "N";
            fields[10] = account.contactPhone == "" ? "Y" : "N";
            fields[11] = "N";
            fields[12] = account.email == "" ? "Y" : "N";
            fields[16] = account.contactPhone;
            fields[17] = "0";
            return string.Join("\n", fields.Select(x => x ?? ""));
        }

        private string lease(Account account, string[] p)
        {
            Project project = projects.FirstOrDefault(x => x.id == p[0]);
            if (project == null)
            {
                return "ERROR:项目不存在";
            }
            var free = numbers.Where(x => x.leasedTo == null && !blocks.Contains(project.id + "/" + x.no));
            PhoneNo phoneNo = p[1] != ""
                ? free.FirstOrDefault(x => x.no == p[1])
                : free.FirstOrDefault(x => (p[2] == "--全部--" || x.region == p[2]) && (p[4] == "--全部--" || x.cardType == p[4]));
            if (phoneNo == null)
            {
                return p[1] != "" ? "ERROR:号码 " + p[1] + " 不可用" : "ERROR:暂无符合条件的号码，请稍后再试或更换归属地/运营商";
            }
            phoneNo.leasedTo = account.acct;
            phoneNo.leasedAt = DateTime.Now;
            return phoneNo.no;
        }

        private string getSmCode(Account account, string[] p)
        {
            PhoneNo phoneNo = numbers.FirstOrDefault(x => x.no == p[0] && x.leasedTo == account.acct);
            Project project = projects.FirstOrDefault(x => x.id == p[3]);
            if (phoneNo == null || project == null)
            {
                return "ERROR:该号码不在您的名下";
            }
            if (account.balance < project.price)
            {
                return "ERROR:余额不足，请充值";
            }
            Sm sm = texts.LastOrDefault(x => x.to == phoneNo.no && !x.taken && x.time >= phoneNo.leasedAt && x.text.Contains(p[1]));
            if (sm == null)
            {
                return "[尚未收到] 号码 " + phoneNo.no + " 暂未收到含“" + p[1] + "”的短信，请稍后再收取";
            }
            sm.taken = true;
            account.balance -= project.price;
            return sm.text;
        }

        private string deliver(string to, string text)
        {
            if (!numbers.Any(x => x.no == to))
            {
                return "ERROR:接收号码不存在";
            }
            texts.Add(new Sm { to = to, text = text, time = DateTime.Now });
            return "OK";
        }
    }
}
