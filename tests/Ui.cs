using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace cyberel.Tests
{
    /// <summary>Each test starts from Ui.reset() and ends with every window closed.</summary>
    public class AppTest : IDisposable
    {
        public AppTest()
        {
            Ui.reset();
        }

        public void Dispose()
        {
            Ui.closeAll();
        }
    }

    /// <summary>
    /// What the tests share: the server stand-in on a free port of 127.0.0.1 (reached through
    /// ClientState's domain list), the browser stand-in first on PATH, a small network of the
    /// fixed mirror hosts, and a watcher that closes every message box and keeps its text.
    /// Each test starts from reset(); the forms the tests open share one thread.
    /// </summary>
    public class Ui : IWebRequestCreate
    {
        public static CodeServiceStub stub;
        public static HashSet<string> reachable = new HashSet<string>();
        public static DialogResult answer;
        private static List<string> messages = new List<string>();
        private static HashSet<Form> seen = new HashSet<Form>();
        private static HashSet<Form> abandoned = new HashSet<Form>();
        private static Control windowThread;
        private static string urlLog = Path.GetTempFileName();
        private static int accountCount;
        private const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        static Ui()
        {
            ThreadPool.SetMinThreads(64, 64);
            string stubsDir = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Ui).Assembly.Location), "../../../../stubs"));
            Environment.SetEnvironmentVariable("PATH", stubsDir + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", urlLog);
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            stub = new CodeServiceStub(port, 1.00m);
            stub.start();
            List<string> hosts = DomainGenerator.GenerateDomains();
            hosts.AddRange(new[] { "config-a.example", "rvc.backup.primary.example", "ledger-mirror.pages.example" });
            foreach (string host in hosts)
            {
                WebRequest.RegisterPrefix("http://" + host + "/", new Ui());
                WebRequest.RegisterPrefix("https://" + host + "/", new Ui());
            }
            new Thread(watchMessageBoxes) { IsBackground = true }.Start();
            // one thread for the windows the tests open: Mono's X11 and GDI+ code fares badly with many;
            // its first control makes it the thread that Mono's WinForms hands an await's continuation to
            ManualResetEventSlim ready = new ManualResetEventSlim();
            Control control = null;
            Thread thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            windowThread = control;
            // Mono's shared theme sometimes fails a paint when windows of several threads paint at once
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (s, e) => Console.WriteLine("window thread: " + e.Exception.GetType().Name + " " + e.Exception.Message);
            // and its shutdown can hang or abort on the window threads left: the run ends at once with its result
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                Console.Out.Flush();
                _exit(Environment.ExitCode);
            };
        }

        [DllImport("libc")]
        private static extern void _exit(int code);

        /// <summary>Hosts in reachable reach the stand-in; the other mirrors refuse.</summary>
        public WebRequest Create(Uri uri)
        {
            return WebRequest.Create("http://" + (reachable.Contains(uri.Host) ? stub.address : "127.0.0.1:1") + uri.PathAndQuery);
        }

        public static void reset()
        {
            lock (messages)
            {
                messages.Clear();
            }
            File.WriteAllText(urlLog, "");
            answer = DialogResult.OK;
            reachable.Clear();
            lock (stub)
            {
                stub.numbers.ForEach(x => x.leasedTo = null);
                stub.blocks.Clear();
                stub.lastVer = stub.lastAvaVer = ClientState.ver;
            }
            pointAt(stub.address);
            // requests made at once before a host has answered can take each other's turn (HttpExecutor's
            // state is shared): one request first, as the sign-in has always been made before the others
            ClientState.getStringData("getNotificationsZc", "");
        }

        /// <summary>Makes domains the program's domain list, as start.sh does, and forgets the last host that answered.</summary>
        public static void pointAt(string domains)
        {
            ClientState.setLocalString("myjiemakeyInitInfos", domains);
            ClientState.loadedDomainInfo = domains;
            typeof(HttpExecutor).GetField("lastAvailableIp", all).SetValue(null, "");
        }

        /// <summary>A new account on the stand-in, signed in as SignInForm signs in.</summary>
        public static string signIn(bool contactSet = true)
        {
            string acct = "user" + Interlocked.Increment(ref accountCount);
            ClientState.getStringData("signUp", acct + "\npass123\nwin\ntest");
            if (contactSet)
            {
                stub.accounts[acct].email = acct + "@mail.example";
                stub.accounts[acct].contactPhone = "13000000000";
            }
            ClientState.getStringData("captcha", acct);
            string s = ClientState.signIn(acct, "pass123", stub.captchas[acct]);
            ClientState.refreshAcctData(s.Split('\n'));
            ClientState.acct = acct;
            ClientState.password = "pass123";
            ClientState.loginCaptcha = stub.captchas[acct];
            return acct;
        }

        /// <summary>The main window of a signed-in account, with the notices it opens on showing closed.</summary>
        public static MainForm mainForm(bool contactSet = true)
        {
            signIn(contactSet);
            MainForm form = open(() => new MainForm());
            close(find<NotificationsForm>());
            return form;
        }

        /// <summary>Shows a form modally on the tests' window thread and returns it once visible.</summary>
        public static T open<T>(Func<T> make) where T : Form
        {
            T form = null;
            windowThread.BeginInvoke((MethodInvoker)(() =>
            {
                form = make();
                form.ShowDialog();
            }));
            waitFor(() => form != null && form.Visible && form.IsHandleCreated, typeof(T).Name + " shown");
            lock (seen)
            {
                seen.Add(form);
            }
            return form;
        }

        /// <summary>Waits until the window thread has done what it had to do.</summary>
        public static void sync()
        {
            windowThread.Invoke((MethodInvoker)(() => { }));
        }

        /// <summary>Waits for a form of type T that the program opened and no test has found yet.</summary>
        public static T find<T>() where T : Form
        {
            return waitFor(() =>
            {
                lock (seen)
                {
                    T form = forms().OfType<T>().FirstOrDefault(f => f.Visible && !seen.Contains(f));
                    if (form != null)
                    {
                        seen.Add(form);
                    }
                    return form;
                }
            }, typeof(T).Name);
        }

        public static void close(Form form)
        {
            form.Invoke((MethodInvoker)form.Close);
        }

        /// <summary>
        /// Closes every window, the newest first; a main window without ending the test run.
        /// A window that a failed paint has left deaf to Close is left aside, so later tests go on.
        /// </summary>
        public static void closeAll()
        {
            Form form;
            DateTime end = DateTime.Now.AddSeconds(5);
            while ((form = forms().LastOrDefault()) != null)
            {
                if (DateTime.Now > end)
                {
                    Console.WriteLine("left aside: " + form.GetType().Name);
                    abandoned.Add(form);
                    end = DateTime.Now.AddSeconds(5);
                    continue;
                }
                if (form is MainForm)
                {
                    form.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), form, "MainFormClosing");
                }
                form.BeginInvoke((MethodInvoker)form.Close);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Clicks a button of the form once it can be clicked (Mono disables every window while any
        /// modal one is up), without waiting for what the click opens.
        /// </summary>
        public static void click(Form form, string button)
        {
            Button b = get<Button>(form, button);
            bool clicked = false;
            new Thread(() =>
            {
                try
                {
                    while (!clicked)
                    {
                        form.Invoke((MethodInvoker)(() =>
                        {
                            if (b.CanSelect && !clicked)
                            {
                                clicked = true;
                                b.PerformClick();
                            }
                        }));
                        Thread.Sleep(20);
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
            waitFor(() => clicked, button + " clicked");
        }

        /// <summary>Runs an event handler of the form, as its control would, without waiting for it.</summary>
        public static void raise(Form form, string handler, EventArgs e = null)
        {
            form.BeginInvoke((MethodInvoker)(() => form.GetType().GetMethod(handler, all).Invoke(form, new object[] { null, e })));
        }

        /// <summary>Counts the changes of a control's text or visibility made off its window's thread.</summary>
        public static Func<int> offThreadChanges(Control control)
        {
            int count = 0;
            EventHandler changed = (s, e) =>
            {
                if (control.InvokeRequired)
                {
                    Interlocked.Increment(ref count);
                }
            };
            control.TextChanged += changed;
            control.VisibleChanged += changed;
            return () => count;
        }

        public static void type(Form form, string textBox, string text)
        {
            form.Invoke((MethodInvoker)(() => get<Control>(form, textBox).Text = text));
        }

        public static T get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, all).GetValue(o);
        }

        /// <summary>Waits for a message box holding part; returns its whole text.</summary>
        public static string message(string part)
        {
            return waitFor(() =>
            {
                lock (messages)
                {
                    string m = messages.FirstOrDefault(x => x.Contains(part));
                    messages.Remove(m);
                    return m;
                }
            }, "message box with " + part);
        }

        public static List<string> shownMessages()
        {
            lock (messages)
            {
                return messages.ToList();
            }
        }

        /// <summary>Waits for the browser stand-in to be handed a URL holding part.</summary>
        public static string url(string part)
        {
            return waitFor(() => File.ReadAllLines(urlLog).FirstOrDefault(x => x.Contains(part)), "URL with " + part);
        }

        public static string[] urls()
        {
            return File.ReadAllLines(urlLog);
        }

        public static void waitFor(Func<bool> done, string what)
        {
            waitFor(() => done() ? "" : null, what);
        }

        public static T waitFor<T>(Func<T> get, string what) where T : class
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (DateTime.Now < end)
            {
                T value = get();
                if (value != null)
                {
                    return value;
                }
                Thread.Sleep(20);
            }
            throw new TimeoutException("waited in vain for " + what + "; messages: " + string.Join(" | ", shownMessages())
                + "; windows: " + string.Join(", ", forms().Select(f => f.GetType().Name)));
        }

        public static Form[] forms()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().Where(f => !abandoned.Contains(f)).ToArray();
            }
            catch (InvalidOperationException)
            {
                return new Form[0];
            }
        }

        private static void watchMessageBoxes()
        {
            HashSet<Form> handled = new HashSet<Form>();
            while (true)
            {
                Thread.Sleep(20);
                Form[] open = forms();
                foreach (Form form in open)
                {
                    // a closed window that Mono finalizes after its owner fails: the test run keeps them all
                    GC.SuppressFinalize(form);
                }
                foreach (Form box in open.Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible && !handled.Contains(f)))
                {
                    handled.Add(box);
                    lock (messages)
                    {
                        messages.Add(get<string>(box, "msgbox_text"));
                    }
                    DialogResult result = answer;
                    box.BeginInvoke((MethodInvoker)(() => box.DialogResult = result));
                }
            }
        }
    }
}
