using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace cyberel.Tests
{
    /// <summary>The sign-in window.</summary>
    public class SignInTests : AppTest
    {
        /// <summary>The sign-in window of a new account, its captcha loaded and typed in.</summary>
        private static SignInForm signInWindow(string acct)
        {
            ClientState.getStringData("signUp", acct + "\nsecret1\nwin\ntest");
            ClientState.saveAcct(acct);
            ClientState.savePassword("secret1");
            SignInForm form = Ui.open(() => new SignInForm());
            Ui.waitFor(() => Ui.get<PictureBox>(form, "loginCaptchaPictureBox").Image != null, "captcha");
            Ui.type(form, "loginCaptchaTextBox", Ui.stub.captchas[acct.ToLower()]);
            return form;
        }

        [Fact]
        public void startFillsTheSavedAccountAndKeepsOneDeviceId()
        {
            ClientState.saveAcct("bob");
            ClientState.savePassword("pw-bob");
            SignInForm form = Ui.open(() => new SignInForm());
            Ui.waitFor(() => Ui.get<PictureBox>(form, "loginCaptchaPictureBox").Image != null, "window shown");
            Assert.Equal("bob", Ui.get<TextBox>(form, "phoneNoTextBox").Text);
            Assert.Equal("pw-bob", Ui.get<TextBox>(form, "passwordTextBox").Text);
            string id = ClientState.getDeviceId();
            // The device id must be 32 lower-case hex characters, and the second window must reuse
            // it rather than make a new one.
            Assert.Matches("^[0-9a-f]{32}$", id);
            Ui.close(form);
            form = Ui.open(() => new SignInForm());
            Ui.waitFor(() => Ui.get<PictureBox>(form, "loginCaptchaPictureBox").Image != null, "second window shown");
            Assert.Equal(id, ClientState.getDeviceId());
            Assert.Equal(id, ClientState.deviceId);
        }

        [Fact]
        public void aSecondCopyRefusesToRun()
        {
            ClientState.saveAcct("firstcopy");
            string exe = typeof(SignInForm).Assembly.Location;
            // Launches the program itself as a separate process, so the single-copy check runs
            // across processes.
            Process first = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false });
            Process second = null;
            try
            {
                // A captcha issued for "firstcopy" shows the first copy has reached its sign-in
                // window before the second one starts.
                Ui.waitFor(() => Ui.stub.captchas.ContainsKey("firstcopy"), "first copy's sign-in window");
                second = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false });
                // its message box takes the focus: Return closes it
                Ui.waitFor(() =>
                {
                    // Presses Return once on each poll, then allows the second copy 500 ms to
                    // exit, until it ends or waitFor times out.
                    Process.Start(new ProcessStartInfo("xdotool", "key Return") { UseShellExecute = false }).WaitForExit();
                    return second.WaitForExit(500);
                }, "second copy to end");
                Assert.Equal(1, second.ExitCode);
                Assert.False(first.HasExited);
            }
            finally
            {
                // Kills both copies even when an assertion fails, so no program outlives the test.
                first.Kill();
                if (second != null && !second.HasExited)
                {
                    second.Kill();
                }
            }
        }

        [Fact]
        public void captchaOfTheAccountIsLoadedAndAClickLoadsANewOne()
        {
            ClientState.saveAcct("Carol");
            SignInForm form = Ui.open(() => new SignInForm());
            PictureBox picture = Ui.get<PictureBox>(form, "loginCaptchaPictureBox");
            Ui.waitFor(() => picture.Image != null, "captcha");
            // The window requests the captcha for the lower-cased account: "Carol" becomes
            // "carol".
            Assert.True(Ui.stub.captchas.ContainsKey("carol"));
            var first = picture.Image;
            Ui.raise(form, "onLoginCaptchaPictureClick");
            // Compares image references: a new Image object means a new captcha was loaded.
            Ui.waitFor(() => picture.Image != first, "a new captcha");
        }

        [Fact]
        public void signInSavesTheAccountAndOpensTheMainWindow()
        {
            SignInForm form = signInWindow("Alice1");
            Ui.click(form, "signInButton");
            Ui.find<MainForm>();
            Assert.False(form.Visible);
            // The account is stored lower-cased, in both the field and the saved setting.
            Assert.Equal("alice1", ClientState.acct);
            Assert.Equal("alice1", ClientState.getAcct());
            Assert.Equal("secret1", ClientState.getPassword());
            // The password can be read back, but the raw text is not stored under that local key.
            Assert.DoesNotContain("secret1", ClientState.getLocalString("myjiemakeypassword"));
            Assert.Equal(Ui.stub.captchas["alice1"], ClientState.loginCaptcha);
        }

        [Fact]
        public void signInRefusesShortInputAndShowsAServerErrorAsItIs()
        {
            // Three failures in order: a one-character password and a wrong captcha are refused
            // before any sign-in, and a wrong password gets the server's text shown unchanged.
            SignInForm form = signInWindow("dan");
            Ui.type(form, "passwordTextBox", "s");
            Ui.click(form, "signInButton");
            Ui.message("长度不正确");
            Ui.type(form, "passwordTextBox", "secret1");
            Ui.type(form, "loginCaptchaTextBox", "x");
            Ui.click(form, "signInButton");
            Ui.message("请填写正确的验证码");
            Ui.type(form, "passwordTextBox", "wrong-password");
            Ui.type(form, "loginCaptchaTextBox", Ui.stub.captchas["dan"]);
            Ui.click(form, "signInButton");
            Assert.Equal("ERROR:密码错误", Ui.message("ERROR:"));
            Assert.NotEqual("dan", ClientState.acct);
        }

        [Fact]
        public void versionChecksOfTheSignIn()
        {
            // too old: the website opens and the program goes no further
            SignInForm form = signInWindow("erin");
            // With lastAvaVer changed from ClientState.ver, the sign-in reports the version as too
            // low and stops.
            Ui.stub.lastAvaVer = "382";
            Ui.click(form, "signInButton");
            Assert.Contains("当前版本过低", Ui.message("版本"));
            Ui.url(Ui.stub.address);
            Assert.True(form.Visible);
            Assert.Empty(Ui.forms().OfType<MainForm>());

            // a newer one out, declined: the main window opens
            Ui.stub.lastAvaVer = ClientState.ver;
            Ui.stub.lastVer = "382";
            // The message-box watcher answers No, so the update offer is declined.
            Ui.answer = DialogResult.No;
            Ui.click(form, "signInButton");
            Assert.Contains("发现新版本", Ui.message("版本"));
            Ui.find<MainForm>();
            Ui.closeAll();

            // accepted: the website opens and the window closes, with no main window
            form = signInWindow("erin2");
            // Clearing mainForm means the Null check below reflects only this sign-in.
            ClientState.mainForm = null;
            Ui.answer = DialogResult.Yes;
            Ui.click(form, "signInButton");
            Ui.message("发现新版本");
            // Two URLs: the one from the first case plus this one, because reset clears the log
            // only when the test starts.
            Ui.waitFor(() => Ui.urls().Length == 2, "the website opened again");
            Ui.waitFor(() => !Ui.forms().Contains(form), "sign-in window closed");
            // Lets work already queued on the window thread finish before mainForm is checked.
            Ui.sync();
            Assert.Null(ClientState.mainForm);
        }

        [Fact]
        public void signUpOpensTheSignUpWindowWhichMakesTheAccount()
        {
            SignInForm form = Ui.open(() => new SignInForm());
            Ui.click(form, "signUpButton");
            SignUpForm signUp = Ui.find<SignUpForm>();
            Ui.type(signUp, "acctTextBox", "x");
            Ui.click(signUp, "signUpButton");
            Ui.message("长度不正确");
            Ui.type(signUp, "acctTextBox", "Frank");
            Ui.type(signUp, "passwordTextBox", "pw-frank");
            Ui.click(signUp, "signUpButton");
            Ui.message("注册成功");
            Ui.waitFor(() => !signUp.Visible, "sign-up window closed");
            Assert.Equal("pw-frank", Ui.stub.accounts["frank"].password);
            Ui.click(form, "signUpButton");
            signUp = Ui.find<SignUpForm>();
            Ui.type(signUp, "acctTextBox", "frank");
            Ui.type(signUp, "passwordTextBox", "other");
            Ui.click(signUp, "signUpButton");
            // Typing "frank" again is refused by the server, and its error text is shown as is.
            Assert.Equal("ERROR:账号已存在", Ui.message("ERROR:"));
        }

        [Fact]
        public void withNoServerTheBackupLineFromTheGeneratedDomainsIsUsed()
        {
            SignInForm form = signInWindow("gina");
            Ui.pointAt("127.0.0.1:1");
            Ui.reachable.Add(DomainGenerator.GenerateDomains()[2]);
            // Counts changes to the cover made off its thread; the test expects zero.
            var offThread = Ui.offThreadChanges(Ui.get<Label>(form, "loadingCover"));
            Ui.click(form, "signInButton");
            Ui.waitFor(() => Ui.get<Label>(form, "loadingCover").Visible, "loading cover");
            Ui.waitFor(() => ClientState.loadedDomainInfo == Ui.stub.address, "backup domain list");
            // The recovered address is placed second in the IP list.
            Assert.Equal(Ui.stub.address, ClientState.getIpList()[1]);
            Ui.waitFor(() => !Ui.get<Label>(form, "loadingCover").Visible, "loading cover hidden");
            Ui.click(form, "signInButton");
            Ui.find<MainForm>();
            Assert.Equal(0, offThread());
        }

        [Fact]
        public void theBackupLineOfTheFirstMirrorIsUsed()
        {
            SignInForm form = signInWindow("gus");
            Ui.pointAt("127.0.0.1:1");
            // A fixed mirror host that Ui registered, used as the backup line instead of the
            // generated domains.
            Ui.reachable.Add("rvc.backup.primary.example");
            Ui.click(form, "signInButton");
            Ui.waitFor(() => ClientState.loadedDomainInfo == Ui.stub.address, "backup domain list");
        }

        [Fact]
        public void theDomainListIsFetchedAtStart()
        {
            Ui.pointAt("127.0.0.1:1");
            Ui.reachable.Add("config-a.example");
            Ui.open(() => new SignInForm());
            Ui.waitFor(() => ClientState.loadedDomainInfo == Ui.stub.address, "domain list");
            // The fetched list is also saved under the key that pointAt writes.
            Assert.Equal(Ui.stub.address, ClientState.getLocalString("myjiemakeyInitInfos"));
        }

        [Fact]
        public void helpLinksShowTheirTexts()
        {
            SignInForm form = Ui.open(() => new SignInForm());
            // Handlers are called through reflection on the window thread; each one shows its help
            // text in a message box.
            Ui.raise(form, "resetPasswordLinkLabel_LinkClicked");
            Ui.message("请打开官网使用网页版在登录界面进行修改密码");
            Ui.raise(form, "websiteLinkLabel_LinkClicked");
            Ui.message("如果登录失败，有可能是因为系统在升级");
        }
    }
}
