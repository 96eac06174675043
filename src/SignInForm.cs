/*
 * Runs the sign-in window: it checks the account, password and captcha fields, signs in on a
 * worker task through ClientState, saves the account and compares version numbers before hiding
 * itself and opening MainForm modally. When a server call returns null, loadBakDomain shows a
 * cover with a cycling progress bar and starts background threads that fetch a backup domain list,
 * first from two numbered mirror host families and then, after enough mirror failures, from
 * DomainGenerator's list. The first thread to get data sets bakDomainLoaded, passes the data to
 * ClientState.setBakDomain and hides the cover. The loading flags and failure counters are shared
 * by all these threads.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Drawing;
using System.Web.Script.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Threading.Tasks;

namespace cyberel
{
    public partial class SignInForm : BaseForm
    {
        /// <summary>
        /// Turning off the cross-thread call check lets the worker threads below read and change
        /// controls without Invoke; ClientState's stored information is loaded before the form is
        /// shown.
        /// </summary>
        public SignInForm()
        {
            InitializeComponent();
            CheckForIllegalCrossThreadCalls = false;
            ClientState.initInfos();
        }

        private void webSiteButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Probes the server with a blocking signOut request on the UI thread; a null reply counts
        /// as no connection, so the backup-domain search starts instead of the sign-up dialog.
        /// </summary>
        private void signUpButton_Click(object sender, EventArgs e)
        {
            signUpButton.Text = "正在跳转...";
            signUpButton.Enabled = false;
            String s = ClientState.getStringData("signOut", ClientState.acct);
            signUpButton.Text = "注册";
            signUpButton.Enabled = true;
            if(s == null)
            {
                loadBakDomain();
            }
            else
            {
                new SignUpForm().ShowDialog();
            }
        }

        /// <summary>
        /// Each field must have at least two characters, and the account is lowercased before it is
        /// sent and stored. The request runs on Task.Run so the window stays responsive, and the
        /// disabled button blocks a second submission meanwhile.
        /// </summary>
        private async void signInButton_Click(object sender, EventArgs e)
        {
            String phoneNo = phoneNoTextBox.Text;
            String password = passwordTextBox.Text;
            if(phoneNo.Length < 2 || password.Length < 2)
            {
                MessageBox.Show("长度不正确");
                return;
            }
            String captcha = loginCaptchaTextBox.Text;
            if (captcha.Length < 2)
            {
                MessageBox.Show("请填写正确的验证码");
                return;
            }
            phoneNo = phoneNo.ToLower();
            signInButton.Text = "登录中...";
            signInButton.Enabled = false;
            String s = await Task.Run(() => ClientState.signIn(phoneNo, password, captcha));
            signInButton.Enabled = true;
            signInButton.Text = "登录";
            // A null reply counts as a connection failure: the backup-domain search starts and the
            // help link is shown.
            if (s == null)
            {
                loadBakDomain();
                websiteLinkLabel.Visible = true;
                return;
            }
            // ClientState.error decides whether the reply is an error text; if so it is shown as
            // is and nothing is saved.
            if (ClientState.error(s))
            {
                MessageBox.Show(s);
                return;
            }
            // Otherwise the reply is newline-separated account data, and the credentials are saved
            // only now, after a successful sign-in.
            ClientState.refreshAcctData(s.Split('\n'));
            ClientState.acct = phoneNo;
            ClientState.password = password;
            ClientState.saveAcct(phoneNo);
            ClientState.savePassword(password);
            ClientState.loginCaptcha = captcha;
            // Versions are compared as integers: lastAvaVer 12 over ver 11 blocks use and opens
            // the website, while lastVer 12 over ver 11 only offers the download. Int32.Parse
            // throws on non-numeric text.
            if (Int32.Parse(ClientState.lastAvaVer) > Int32.Parse(ClientState.ver))
            {
                MessageBox.Show("当前版本过低，已经不可用，即将打开官网【" + ClientState.officialWebsite + "】下载新版本。");
                ClientState.openUrl(ClientState.officialWebsite);
                return;
            }
            else if (Int32.Parse(ClientState.lastVer) > Int32.Parse(ClientState.ver))
            {
                if (MessageBox.Show("发现新版本，去官网【" + ClientState.officialWebsite + "】下载最新版本吗？", "下载新版本？", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ClientState.openUrl(ClientState.officialWebsite);
                    Close();
                    return;
                }
            }
            // The form is hidden rather than closed, and ShowDialog blocks here until MainForm
            // closes.
            Hide();
            new MainForm().ShowDialog();
        }

        /// <summary>
        /// Fills the fields from stored values, creates a device id as a 32-hex-digit GUID when
        /// none is stored, and falls back to a marker value if reading it back still gives nothing.
        /// </summary>
        private void onFormShown(object sender, EventArgs e)
        {
            phoneNoTextBox.Text = ClientState.getAcct();
            passwordTextBox.Text = ClientState.getPassword();
            if (ClientState.isEmpty(ClientState.getDeviceId()))
            {
                ClientState.saveDeviceId(Guid.NewGuid().ToString("N"));
            }
            ClientState.deviceId = ClientState.getDeviceId();
            if (ClientState.isEmpty(ClientState.deviceId))
            {
                ClientState.deviceId = "ERR_DEVICEID";
            }
            progressBarRunning();
            showCaptcha();
        }

        /// <summary>
        /// Fetches the captcha for the current account text on a worker task; the reply is base64
        /// image data unless it contains ERROR:, which is shown instead. Any exception, such as bad
        /// base64, shows a load failure message.
        /// </summary>
        private void showCaptcha()
        {
            Task.Run(() =>
            {
                try
                {
                    string phoneNo = phoneNoTextBox.Text;
                    string data = ClientState.getStringData("captcha", phoneNo);
                    if (data.IndexOf("ERROR:") >= 0)
                    {
                        MessageBox.Show(data);
                        return;
                    }
                    MemoryStream ms = new MemoryStream(Convert.FromBase64String(data));
                    Invoke(new MethodInvoker(() =>
                    {
                        // a copy of the picture, which needs no stream, replaces the old one
                        Image old = loginCaptchaPictureBox.Image;
                        using (Image image = System.Drawing.Image.FromStream(ms, true))
                        {
                            loginCaptchaPictureBox.Image = new Bitmap(image);
                        }
                        // The old picture is disposed only after the new one is set, so the box
                        // never holds a disposed image.
                        old?.Dispose();
                    }));
                    // Invoke waits for the delegate to finish, so the stream is no longer read
                    // when it is closed.
                    ms.Close();
                }
                catch (Exception)
                {
                    MessageBox.Show("图片验证码加载失败");
                }

            });
        }

        private void bakChannelCheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void onActivated(object sender, EventArgs e)
        {
        }

        private void setIpButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Incremented from several threads with Interlocked; loadBakDomain resets both failure
        /// counts to zero for each new search.
        /// </summary>
        private int mirrorFailures, generatedDomainFailures;
        private int getUrlJsonCnt;

        private void websiteLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("如果登录失败，有可能是因为系统在升级，请退出APP过五分钟重新打开后再试。如果长时间（超过一天）无法登录或一直登录失败，请发邮件至 contact@ledger-mirror.example 询问最新下载地址。注意：此邮箱只有在APP长时间（超过一天）无法登录或官网长时间无法访问时接收并回复邮件，正常情况下不会回复，也不进行任何业务解答。如有问题请通过官网提供的联系方式联系客服解答。" );
        }

        /// <summary>
        /// loading blocks a second search while one runs; generatedDomainsLoading lets the
        /// generated-domain fallback start once per search; bakDomainLoaded is never reset here, so
        /// generated-domain requests return early after any success.
        /// </summary>
        private bool loading, generatedDomainsLoading;
        private int progress;
        private int domainListSize = 1;
        private int maxGetUrlJsonCnt = 10;
        private bool bakDomainLoaded = false;
        /// <summary>
        /// File name requested from every mirror host and generated domain.
        /// </summary>
        private string fileName = "d1.domain";


        private void showLoadingCover()
        {
            loadingCover.Visible = true;
            ckNetworkProgressBar.Visible = true;
        }

        /// <summary>
        /// Called from worker threads; controls change through Invoke only while the window handle
        /// exists, but loading is cleared either way so a later loadBakDomain can run.
        /// </summary>
        private void hideLoadingCover()
        {
            if (IsHandleCreated)
            {
                Invoke(new MethodInvoker(() =>
                {
                    loadingCover.Visible = false;
                    ckNetworkProgressBar.Visible = false;
                }));
            }
            loading = false;
        }

        /// <summary>
        /// Advances the bar by one each second on a background thread, wrapping 100 back to 1, e.g.
        /// 99, 100, 1, 2; loadBakDomain resets progress to 0 so each search starts at 1.
        /// </summary>
        private void progressBarRunning()
        {
            Thread thread = new Thread(() =>
            {
                Invoke(new MethodInvoker(() => ckNetworkProgressBar.Maximum = 100));
                // the window's handle goes when it closes, and with it the bar
                while (IsHandleCreated)
                {
                    progress++;
                    if (progress > 100)
                    {
                        progress = 1;
                    }
                    Invoke(new MethodInvoker(() => ckNetworkProgressBar.Value = progress));
                    Thread.Sleep(1000);
                }
            })
            { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Index 0 gives the unnumbered host; any other index is appended to the host name, e.g. 3
        /// gives the host ending in 3.
        /// </summary>
        private string getGithubReqUrl(int cnt)
        {
            return "https://ledger-mirror" + (cnt == 0 ? "" : Convert.ToString(cnt)) + ".pages.example/" + fileName;
        }

        /// <summary>
        /// Index 0 gives the unnumbered host under one parent domain; other indexes are numbered
        /// hosts under a second parent domain.
        /// </summary>
        private string getTelviVoReqUrl(int cnt)
        {
            return "http://rvc.backup" + (cnt == 0 ? "" : Convert.ToString(cnt)) + "." + (cnt == 0 ? "primary" : "mirror") + ".example/" + fileName;
        }

        /// <summary>
        /// A null result counts as one generated-domain failure; a thread that starts after another
        /// source has succeeded returns without requesting.
        /// </summary>
        private void getGeneratedDomainBakUrl(String domain)
        {
            Thread thread = new Thread(() =>
            {
                string url = "http://" + domain + "/" + fileName;
                if (bakDomainLoaded)
                {
                    return;
                }
                var data = ClientState.getJsonData(url);
                if (data != null)
                {
                    this.bakDomainLoaded = true;
                    ClientState.setBakDomain(data);
                    this.hideLoadingCover();
                    return;
                }
                addGeneratedDomainFailure();
            })
            { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Starts one thread per generated domain at once and records the list size, which sets
        /// addGeneratedDomainFailure's limit.
        /// </summary>
        private void loadBakDomainFromGeneratedDomains()
        {
            if (bakDomainLoaded)
            {
                return;
            }
            List<String> domainList = DomainGenerator.GenerateDomains();
            domainListSize = domainList.Count;
            for (int i = 0; i < domainListSize; i++)
            {
                getGeneratedDomainBakUrl(domainList[i]);
            }
        }

        /// <summary>
        /// Starts mirror indexes 1 through maxGetUrlJsonCnt, 1 to 10 with the current value; index
        /// 0 was already tried by loadBakDomain.
        /// </summary>
        private void getReqUrls()
        {
            getUrlJsonCnt = 0;
            while (++getUrlJsonCnt < maxGetUrlJsonCnt + 1)
            {
                getBakUrl(getUrlJsonCnt);
            }
        }

        private void addMirrorFailure()
        {
            Interlocked.Increment(ref mirrorFailures);
            if (generatedDomainsLoading)
            {
                return;
            }
            // Each mirror thread can fail twice, once per host family; with maxGetUrlJsonCnt 10
            // the fallback starts at (10-1)*2 = 18 failures of the 20 possible.
            if (mirrorFailures >= (maxGetUrlJsonCnt - 1) * 2)
            {
                generatedDomainsLoading = true;
                loadBakDomainFromGeneratedDomains();
            }
        }

        private void addGeneratedDomainFailure()
        {
            Interlocked.Increment(ref generatedDomainFailures);
            // With 30 generated domains, for example, the cover is hidden after 29 failures,
            // ending the wait without data.
            if (generatedDomainFailures >= domainListSize - 1)
            {
                hideLoadingCover();
            }
        }

        /// <summary>
        /// Tries the numbered host of the first family, then of the second; each miss is counted
        /// before the next try, and the first hit stores the data and hides the cover.
        /// </summary>
        private void getBakUrl(int getUrlJsonCnt)
        {
            Thread thread = new Thread(() =>
            {
                var data = ClientState.getJsonData(getTelviVoReqUrl(getUrlJsonCnt));
                if (data != null)
                {
                    this.bakDomainLoaded = true;
                    ClientState.setBakDomain(data);
                    this.hideLoadingCover();
                    return;
                }
                addMirrorFailure();

                data = ClientState.getJsonData(getGithubReqUrl(getUrlJsonCnt));
                if (data != null)
                {
                    this.bakDomainLoaded = true;
                    ClientState.setBakDomain(data);
                    this.hideLoadingCover();
                    return;
                }

                addMirrorFailure();
            })
            { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Returns at once while a search runs; otherwise resets counters and progress, shows the
        /// cover, and on one background thread tries the index 0 host of each family in turn before
        /// starting the numbered ones.
        /// </summary>
        private void loadBakDomain()
        {
            if (loading)
            {
                return;
            }
            mirrorFailures = 0;
            generatedDomainFailures = 0;
            this.progress = 0;
            loading = true;
            generatedDomainsLoading = false;
            this.showLoadingCover();
            Thread thread = new Thread(() =>
            {
                var data = ClientState.getJsonData(this.getTelviVoReqUrl(0));
                if (data == null)
                {
                    data = ClientState.getJsonData(this.getGithubReqUrl(0));
                    if (data == null)
                    {
                        getReqUrls();
                    }
                    else
                    {
                        this.bakDomainLoaded = true;
                        this.hideLoadingCover();
                        ClientState.setBakDomain(data);
                    }
                    return;
                }
                this.bakDomainLoaded = true;
                this.hideLoadingCover();
                ClientState.setBakDomain(data);
            })
            { IsBackground = true };
            thread.Start();
        }

        private void loadingCover_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clicking the picture fetches a new captcha.
        /// </summary>
        private void onLoginCaptchaPictureClick(object sender, EventArgs e)
        {
            showCaptcha();
        }

        private void SignInForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only shows a message; passwords are not changed from this window.
        /// </summary>
        private void resetPasswordLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("请打开官网使用网页版在登录界面进行修改密码");
        }
    }
}
