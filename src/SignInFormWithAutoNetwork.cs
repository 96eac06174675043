/*
 * Runs the sign-in window. On first show it fills in the saved account and password, makes sure a
 * device id exists, and loads a captcha image on a worker thread using the current account text.
 * Signing in checks input lengths and sends account, password and captcha through ClientState.signIn. On
 * success it stores the reply and credentials on ClientState and in local storage, checks two version
 * numbers, then hides itself and opens MainForm modally. Any server call that returns null, and
 * any captcha failure, reveals autoNetworkLabel; clicking it opens AutoNetworkForm and reveals
 * finalSolutionLabel in turn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace cyberel
{
    /// <summary>
    /// All controls and every event subscription are created in InitializeComponent, so renaming a
    /// handler needs the matching change there.
    /// </summary>
    public class SignInForm : BaseForm
    {
        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Button signInButton;
        private Button signUpButton;
        /// <summary>
        /// Holds the account; besides sign-in, the captcha task reads it and sends it with each
        /// captcha request.
        /// </summary>
        private TextBox phoneNoTextBox;
        private TextBox passwordTextBox;
        private LinkLabel resetPasswordLinkLabel;
        private Label label3;
        private TextBox loginCaptchaTextBox;
        private PictureBox loginCaptchaPictureBox;
        /// <summary>
        /// Starts hidden and becomes visible after any server call in this form returns null, or
        /// after a failed captcha load; it is never hidden again while the form lives.
        /// </summary>
        private Label autoNetworkLabel;
        /// <summary>
        /// Starts hidden and is revealed only by clicking autoNetworkLabel, so it appears only
        /// after a connection problem has already been shown.
        /// </summary>
        private Label finalSolutionLabel;

        public SignInForm()
        {
            ClientState.selectLocalDataSysFlag();
            InitializeComponent();
            // Turning off the cross-thread check lets code on worker threads, such as the captcha
            // task reading phoneNoTextBox.Text, touch controls without an exception; the UI
            // updates themselves are still routed through Invoke.
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        private void webSiteButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Asks the server with the key "signOut" and ClientState.acct before opening the sign-up dialog;
        /// the call runs on the UI thread, so the window waits for the reply.
        /// </summary>
        private void signUpButton_Click(object sender, EventArgs e)
        {
            this.signUpButton.Text = "正在跳转...";
            this.signUpButton.Enabled = false;

            string req = ClientState.getStringData("signOut", ClientState.acct);

            // The button is restored before the reply is checked, so it is re-enabled on both the
            // failure path and the success path.
            this.signUpButton.Text = "注册";
            this.signUpButton.Enabled = true;

            // A null reply is treated as no connection: the backup-line label is revealed, a hint
            // is shown, and SignUpForm is not opened.
            if (req == null)
            {
                this.Invoke(new MethodInvoker(() =>
                    {
                        this.autoNetworkLabel.Visible = true;
                    })
                );
                this.showMessageBox("如果无法连接服务器，请使用备用线路连接");
                return;
            }

            new SignUpForm().ShowDialog();
        }

        /// <summary>
        /// Validates input, signs in, and persists the account before the version checks, so
        /// credentials are saved even when the client then refuses to continue.
        /// </summary>
        private async void signInButton_Click(object sender, EventArgs e)
        {
            string acct = this.phoneNoTextBox.Text;
            string password = this.passwordTextBox.Text;
            // Both fields need at least 2 characters; for example "a" with any password stops here
            // with no server call.
            if (acct.Length < 2 || password.Length < 2)
            {
                MessageBox.Show("长度不正确");
                return;
            }

            string captcha = this.loginCaptchaTextBox.Text;
            if (captcha.Length < 2)
            {
                MessageBox.Show("请填写正确的验证码");
                return;
            }

            // Lowercasing happens after the length check and before the call, so "AbC" is sent,
            // kept in ClientState.acct and saved as "abc".
            acct = acct.ToLower();
            this.signInButton.Text = "登录中...";
            this.signInButton.Enabled = false;

            string req = await Task.Run(() => ClientState.signIn(acct, password, captcha));

            // Restoring the button before any result check keeps it usable on every return path
            // below.
            this.signInButton.Enabled = true;
            this.signInButton.Text = "登录";

            // Null means the server could not be reached; only the backup-line label is revealed,
            // with no message box, and nothing is saved.
            if (req == null)
            {
                this.Invoke(new MethodInvoker(() =>
                    {
                        this.autoNetworkLabel.Visible = true;
                    })
                );
                return;
            }

            // ClientState.error decides whether the reply is an error text; if so it is shown to the user
            // verbatim and nothing is stored.
            if (ClientState.error(req))
            {
                MessageBox.Show(req);
                return;
            }

            // The successful reply is split on '\n' and the pieces are handed to
            // ClientState.refreshAcctData; the version fields read below are used only after this call.
            ClientState.refreshAcctData(req.Split(new char[] { '\n' }));
            ClientState.acct = acct;
            ClientState.password = password;
            ClientState.saveAcct(acct);
            ClientState.savePassword(password);

            ClientState.loginCaptcha = captcha;

            // int.Parse throws on a non-numeric value. Example: lastAvaVer "501" gives 501 > 500,
            // so the website is opened and the method returns before MainForm; "500" is not
            // greater and falls through.
            if (int.Parse(ClientState.lastAvaVer) > int.Parse("500"))
            {
                MessageBox.Show("当前版本过低，已经不可用，即将打开官网【" + ClientState.officialWebsite + "】下载新版本。");
                ClientState.openUrl(ClientState.officialWebsite);
                return;
            }
            // Same comparison for lastVer. Only a Yes answer opens the website and closes the
            // window; a No answer continues to the main window.
            if (int.Parse(ClientState.lastVer) > int.Parse("500"))
            {
                if (MessageBox.Show("发现新版本，去官网【" + ClientState.officialWebsite + "】下载最新版本吗？", "下载新版本？", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ClientState.openUrl(ClientState.officialWebsite);
                    this.Close();
                    return;
                }
            }

            // ShowDialog blocks until MainForm closes; this form stays hidden rather than closed
            // while it is open.
            this.Hide();
            (new MainForm()).ShowDialog();
        }

        /// <summary>
        /// Runs on Shown, after the controls exist and are visible.
        /// </summary>
        private void onFormShown(object sender, EventArgs e)
        {
            this.phoneNoTextBox.Text = ClientState.getAcct();
            this.passwordTextBox.Text = ClientState.getPassword();

            // set device id
            if (ClientState.isEmpty(ClientState.getDeviceId()))
            {
                // Guid format "N" gives 32 hex digits with no hyphens. A new id is written only
                // when the stored one is empty, so an existing id is kept across runs.
                ClientState.saveDeviceId(Guid.NewGuid().ToString("N"));
            }
            // The id is read back from storage rather than taken from the new Guid; if that read
            // still yields an empty value, the fixed text "ERR_DEVICEID" is used instead.
            ClientState.deviceId = ClientState.getDeviceId();
            if (ClientState.isEmpty(ClientState.deviceId))
            {
                ClientState.deviceId = "ERR_DEVICEID";
            }

            // Must come after the account box is filled, because the captcha request sends
            // whatever account text is present at that moment.
            this.showCaptcha();
        }

        /// <summary>
        /// Shows a wait cursor, then fetches and decodes the captcha on a thread-pool task so the
        /// window stays responsive; each call sends a fresh request.
        /// </summary>
        private void showCaptcha()
        {
            // Called on the UI thread, Invoke runs the delegate right away, so the cursor changes
            // before the task starts.
            this.Invoke(new MethodInvoker(() =>
            {
                this.loginCaptchaPictureBox.Cursor = Cursors.WaitCursor;
            }));

            Task.Run(() =>
            {
                try
                {
                    string acct = this.phoneNoTextBox.Text;
                    string req = ClientState.getStringData("captcha", acct);
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.loginCaptchaPictureBox.Cursor = Cursors.Default;
                    }));
                    // With no reply, the built-in Base64 string below stands in for the server's
                    // reply and goes through the same decoding path; the backup-line label is
                    // revealed as well.
                    if (req == null)
                    {
                        req = "iVBORw0KGgoAAAANSUhEUgAAAKAAAABGCAYAAABL0p+yAAAbLUlEQVR42u1dV2xbW3adn3zlI/kYIAhSPgcpmEyC5CPAJEiAwWSCDGYwmCSTzLy86udnv2L7PZfnXiR3Pxe59yZ3y022LNmqVJcoqlC9UBRJkRR770UrZx9aEu+9VKNoy4UbuLAskZeX566z99pr73Pu95C1N8YeOG7CGXW8VtfkcJmwfPOP8Of/8X384L/+Cv2a/nm9/3vZ25q1dK2y4QZ+9sH38Hf/+Xv4/X/5Q3z/3/4YW85sywIwa6/Gco/+Gu+t+lP8CfN+BEA6ekf6sgDM2qs3X8AHi8My7/dlAZi1RbUsAN8S++efqmEci75bAAxaY+g+7cze/UW2eHwcwWD83fOANmUIZb8dg60zlEVB1tIDoOPSlbTfPNYQQO0KC6o/M6PrxLvnCUPt6iyCFgrA/h/8JaJmc9onGL7ngabIC0Wu/Y0fDJVPi8OqK9D49ai2tUwPPMUwNH+0FOYPTmQRtFAAWo8eg/Z/f5f2Cews/DassyLA+OCbbpaQHTXWFnzQtgHnNQUcjI6IG/X2NsHrYlYPAjV9cOQWTE9P7FFcuWbNIuxlZ8FBewzlvxt7awYkNp6YSL5oAM0OJX7V/CWOMCDuHDiFUDyMmheecXx8fMbz+PwxtHf4swh72QAkq/jAhIA5+lYPVJurF+8p1iKXAXHPwFn8pP4jlFsa4Ip4+d/D8chr/x1a7fsht+9EKOZ+uwCoKvBAW+x7Z2Ztv1eNKPOUD4xlOKe5i182f4E7+mL0eFT8737mPTNt0VAQAYcVPosR3rFRfoR93lnf1+e+DpllBWqta6DxPYMjPIBAzIbxeBwhj5ud04aQ24mw18M/g37/xgGQzFgbwGjFuxdybGEn84IeDHhHkK97hA8Zf9zSm4damyKjn+O3W9Dz4CoU5w+i6Xgu6g9thvLGaeICqbl5uBflpk+Z1/uOeTwnmxRmfkxSjUgYdlUvugsuof/JLajKHmG0SQavSS84j94TxtVuG6p13tcbgGSyT03wjkbxLps+YOL/XtE+xK6B0/hJw8eQWeVwMpDOhTvOGEIZ+Mo3fYayDUsmD5/ZKABhnXU9Sk0fosz0MTwRLSJxH+LjqRNEL3tv7b5vBedrvXAIQZew5UvjDqHd7Ic/En+9Aah77ofysANZS5g5ZEM0HkWTvQOXtQ/wVedO7Bs6D43fkNb5TJ0tkO38WgAY8mAGfx3zdks46Lpd5xke4wx0UX7MZBG/F8PlhYLzESB1DRWvRwgO+zz8y8zHqj4xwWd4t71gLBJBJMA8Tywm4Y5kO5lnvKp7iA29h2AMmBlI5y5hKc4dYF5wqQA0Ff2fwRsZ5YCj+zUfL0tesGbvWqEXvHiY8UPX4gPQazLAqRmE32bmnGEuZm0PQr7N9s6BLhoMIGC3wq3XwKSUY+jZfWjryqZ9vdZvRIO9HVXWZuT0n0CtvZVl1Y2zfo5d1YfqXd8IAKO4dAjxeDjt69bWlwvOR+dXVxS9GgC6VVY2U6f3cl23zqHj2kmMtTdyghoJzJ5oeLQRDN32IBYefyfAF3BYoGus4mOVzKkqti6HtraUZZizyx7XRx/jovY+jquv4+P2TTyJCcWEoNL7ZVA6T6L61mqUbflUABpzl2LahGTW62cTR3H+O8H5mk/uhks7/PIB6NO7YJZrp31BPBpB5bYvExd1YhdGqkuY257iMJS2BxzSOjCBr+SXhtcCIO5YZihBKMUNpnBHMkbZRiEgJo+NS9Fz7/Kcw2KMhdBhn44L4b9VrEGHqw+lljqofU/Q576GsWAjrP4OVO9bLfic8s3L0gZgPBqF9u410XV/is4bZ15dCPaOOhF2pdavaHZVbFk+eXE1+9ZhrKNpKlSPmWHrH5S8zyALoG3v4teIrzkM+PlIK564zQs6z9OwD6v90q5foihKFiVSApCD4zMWRU7Bb53f58fGQyws38fa7m+QN3wEZ9Vb4QwnxtnS2yFJSDpvnkkLhEGtGob885Cv+lhwvpo9a6Gpef7qOKBH64C1bRQBs0fywt4H+QIJoHLb5wyEzZN/t3T3wWOQluQ6DjowWra4+uAqQx9+0F+LP+ipwE2ncUHnuhVyQx+XetSBpwU85E4Hwgly71APzNkbBmM27vW6XGfgjoxA7uzE6ZFbWNO9n/PHgad32H34QvAZBkXdvEHoaqqD7uh+jJUUov3KMcH5SHMk3vnKkpCILwRnnxnmxhF4dU7BYNUf3Cy4uKodX/HwM2HOES0jtdLewPL/G+PNq4ttfzFQx0FoiASlkgTjtvF4+tfo0qlRlbNCEMJaLx1hoPxc6A1ZJHFqVTzszWQ1ltWotnwNuX03wnGhCKx09/OM+nNlDkryvuVhPvkzgk77vEBoKbwH9Y4NiDgcPPEUe9Y29j1IsnmlWXAsHINHbYOlRZsUaizCGccGmWbIbBZ2x9C0YfE7Q+zRMJ57rPAxoFHZiQRX75ieTZxBFmqeof/xzXmdLxIIovXI1cR39LrQcvbAFNA2LUVH/nHYVD2oEHmpqtyVUFcVS8/HgKZ0nkCDbRMXlGfNYJkn1pmG8GCHkH/WHdgwJwBGHHbozxzD2LWL0B7cPcn5Kbwnn4/ued/Da69ehkkOzVF/IiMztjUK+CCR377C63P6MO1TH68ZU+ISj706rXCcAY48HHkGyuSdmiHo5TXoe3SNJVY7BYPdU3BpfgmOxsCiRoDfOMp4k5OR5pO74NJrYBvqRcu5A6Kb+iWnNROqAtVnh70PMeC5BU9Eh/j43JsbxpQtDNSrhAL13YuzgtDb2c4BqD2wE+aCm0kCtQ/D5Y9FAvU66OorFgeAZCPKYdi7jAjZ/egvvCHhg8a2hjmdR5nnZED08CI4uXsqqgfsFi58kiYlFm/nlc0xUJNnI9mDzu9j2bp7dAS2gS4Ojt77VyA/uVsSFsUHgTMdsw32oCFv25QMs2UZ9C21fML5LGO8divOljtvnYVV1wVzsBVDnvssy23innC+NlRyD5XbvxScu+vOBf5dDK31MLY3cn3S3N0Ka7+STYoejBbdR/eSbzGaX8ASJBOPCBRqSfOlydpx7YSQDx7LgZ29b1EASLb9/CHoW9WwyLVoPLxDMJjEB+lLpDKN7IlAyJYtNbHzjKDr9jnIT+/h2RsN4GhjJSw9bbzrIxmI9DOB1G8d4wfdTAIXhU+PQctApmZhdIiFjnaMNsugKn3IPUDL2f0sk1szI9hSHXXfbWTc1pXGBIgJwjAdBLqQ1zP5996H+XysBJ+59xM09e3AoPsuC6vpd9JQHVdcK6ZJQMCUMQ9JY0HhueHIVu75aXyqV7yH+v/ZgM6L5zgFGXr+ACOyYow2VUFVVijxrKlqxa8MgBEWZrZcO4RoIAJbj4Z5EiG3qT+4Ucr/fB7meS6g5KtfTGV37iAe/qYGd/Z9JMniJsBs6WkVeDaHRsXJMB00CDR4NIjUFULKvXjg53u0nNnHB588A02AuQjuqTzwGPMyglDLbj55+kluzbz8SP5FlImul0IyvXchRqFT3FywkIOunfiqWG/k4X0xADhJ5j3OF/pgKyo2LRPoXd0pOJRbp0Ll5g8hP7FtcqCG2ipwY+v7KN74kUS4JVDpm6t5SJ4EMgurqtJHGRvchsNbuUBMIZI8Kg8/lAkvkJtSNtyYt12Q9Q4y7058zNskR/cP/x4D7/8Gtft/hdKDSyQlsMGS+wvqmLH2d0pKdZk+yJNqqp8tHgCTre8R44NJMgDxQeIcqUtWVhY2dVy60ctr0Xg8ByUbheLn801LeBiz9ClZJi6UdKj1qO3y0QUNnvz0XuZdOzhHJO9Mn7GQGy7JTNn5Om+fF4ZhRjFIrOZecjzGe/WI7+mGKqC4eFDoYZhnHCq+t6AwR3VoMR+cUC0mj+TfpTGOTUdzGOftXnwAzkUflAisbHBHZCVspn4tGQDyorcvrMRh1T6cc1zCNfcd+JN4kYNxPZmIl0x+bs5K7n1ITCU+Q21FxMGSs3aeZDCvRx0rL8voc5MTHfqZsm8COml7LfY9GPIWIDYe5tyY6q5log4X5fVTvEs53ckhP7VHog/aBrq55EResul3P4f62UOe7dJYER8natN4dAeqd68WgnUakGZCH8wIACnTrNwq1AflJ/cx7yINZzTgbpY4DBbf5eFJPEMJlP2FN+H2WtEeVCLHvh/nXflT72c8lDJnXX05DAxIpi4FV+opISEvE3TaeEZNA0MZsY8lRjz7FHDVTXCoB19e7dmgYd9jqlZbvm0ZGp5u4esxmmw5klpygGWcfQwE4rEgEAXd6a239hh1kgSMavl+1SAGVy2FZt8O2MtKppeuqMbNxpHOQ56OKBEli8IJv4Ldx4LFByAZXQh5rylPthy9t+7B1q5H2DMVSiOM15l72tF+9TgD4DKJ92vM2wYjC+HRQIAPgjVqQ0+4H9aYTTA4BEQKn+TJKLucyVMQSGlmC/S++1d4m/vLMJIw2q8IqYLi3gHYnNOHLPJ2fWziiSWi9qvH4NKq0roO8m6V24UZt/zL92G4dAa24sfwD8yvxEaRq/PWOcH5KOKQcL3oAOTlo92rJTMkYHXxikrYE5wseekaKiHbKSXKJBnU79vDPcJsoJqvDTy9K8mUKescj7+EEiG77q4750XVifWSzHroigqxUIzzxgDz3B6D7sVEEYa8+sNb+AKidMaj4cg2yTjbqkoRT5OCeFj0Ede8ifKkS2kyCsDUVZIbiQTE4oWpYRiGBgXzPqSFrZBkv7X710O28QaUecaMgo9np9phvqBH4JXY/4kOZBx/bPIQD0wGPGlv1oEuQWgbftIA5eknk2XAjvwTnB6IO565/nbpcFrXOl0bf7qtW5lu48/49myUHUkEasoA2ReOBsIYLHyM2r2bJQSZwq/81F4OlIqPDPDp5z+jwj7/jDNxuOKJRAQmwTUayuzmSoGYBQOKOyjfIaQYfOVZs4zTFWrypfBVvmH5nDPPtstH0sqOFakWM1nG0gZhYjHTOolAHUqDr2YcgGPtTVIv+Oga52vEZaj+Wb1ntYRw1+7fwOWHkMcJXamPt3HN/7M7MPS8dEaNjgZK4AXPfZdRL2gOKngni6LtAMp3fiYp6s9L7pAoBMtYtnp+Th3WgmvqapV6wTsXFuAFfXwyC7zg3nXQ1pUvPgDJ6GLEXJA6aUi8bGB8RpLWs/83Ht4Da3cvosEwD1PP/9uIiCfzywAHSwr4jUz+fCObNOkK0IX+QuS4cmEMdWHQcxv11g2IxP28ZCgpuU0LtKV80iZKZitRvfsbvlCImhkS2bRwvIbLn8x5jc6EVbOksGz9J4LzcAklTRASFxRrjZR4kfKw6AAcevZAcJPJ/VNvHGV0MlFpZ0IeUJU8xVjzAMyNGozVDsM14ETfJReMNZndZcDc3caL6mJONCEUz9eKAkVY79yAu/ZNUPuK4I0mFnZTY0JyRSRlfXZnoj5LDRJUlSEuSBklCe4T/YLUQCDO4Kt3r4G+pW7OPFl/9jiaV7yPSlGGzasZaQKQ5CFqdhBkxCzhsfS0Lz4AJbrgDCGIykbU2Uu8YpLE046fNh9GCkch+0zPs+iM8TOHNaO6oCUyjCLTh+h2XRTIRC7diKiQ/ykHHSVanTdPs5tfAvtQ76zba1DmTDsWiDlzAwM3Zc0zcrVuJdr+9R/Q/8VHsLXLU+qC6QKQKBV1QC1UF3xpe0SLw/B0B3Ew4oap2rAinhCe/doAj8YDZ78ZrhfHTKv45q5ZLjwMW0JtDHgXBFteTGXdakkjqqa2NK12M/KG8jP7JNSFehfF5cpka//3HyNkMCBitfCWMO5JRed4GWF4pmt6ZQBUXj+dUk6QFLZZCk8dKNNtikNrjM3NQYScjFeZPPygpaSOHhPsnUZY2/Tsb4EXszLGbtbsN5g8irhrhBodQvMg922Ow/zQB2QpdyCgZZrJTQEkMFP4T/dmGzvkqD+0RVLyNPe2p9QyB7/5HI6qMt4oO2EU5sVCt5VE5DSviYR86iISCN2n9sCtH1l8ANINFXuZ6Qh4x9XjqK+rg9EqXUHn1UfRf9UNU+MUF4x4QwhavQg5/MxLBnmIJt5I61ioe5sWVXlG7AhYfS88SJyDNOxOEGTqG2zM2yHqIL4wuWotHknuRZyaGPF4FMZAAzqcxzHsfczb0iZDUmgKhCQ39RcWoCLp+1OYJ36Xrr5JQjRpqsnVJjoOrTqIoqcDwgl24hCvdoyL1p1Q/V2cGI1UPU0bgCS7EH8WdxlR1r3oAKROXHETAPEgUvWp4VNAytmsPLh2JXJPXU55Lk2RD13HnTOEqDjnjZwcM2DSoiovA6JX5+DNs6Z6NexKAwcldXWrHlej8VCukAqcOQhjcxd/vWvIyhdkURnRNWSB3+jm7+vuvI22saPob3vMkiMV3MM2lixZYGoY4V6Zr6FR6GCo7kX7RWHdtClvN3RVbXANWvhkoOtzdI+xc1gRC0Y556Vj+uLKOC9hkqAtGLtd66CqmZI/zPduQbNnOxfDJV60vVHSyEGyGG8VY97MrO6Hy2xA0OeZo+7q5T2UAjmGcVyKMIsOQGr9FgOw6fhOrpjTBYp1qYI1H+PuqaMpV4vZhhswUHZs/kSZeaVkL0Ur/mhJASUI1MkhmLkHc2Bq7eKvD9p9ifKhm5oZnOhR3kXDcC46naf574IWb6Ki4QrAP+bmHpO8MYE26guzEKRNdLgkyUztl0+x13h5RWhiMhDgiFKYmzUcjPQ7Z68JVsUom0Qmfv20VjuoNCP8UMVDHnlBsYTVkX+Sa3MTQE2mM47KUozs2sJ/tvYpJeNOVIkAaNerUXfjBCrO7UXxkU1ovj/72hhKkGijgoX0Cr40ANKXrdjyuaDSQX1x1INHFy4WMhNhajPjNEop2e/UoOvys4xdm8c4Kukr5FtR6KS73lPI7XFfgjWknPGcNqNlsg5MywqSM/6qnFXsRqW+/gnPnZggYQ5Qmij0r7lJA1uHAa7CQfjOdDJQGjD0uISNqzC5aWYTm9qsJkHHuJ/iH/8aih//CK3/9LcYWvPFpDRULcqEqfyHaXZ8mBWAQT9PrIQS0WoW1otfPw9IAExecUayCy3UFodoxYVDXCoRSCeWGN+FdeRJZtamUuVD7AGpUZXko8nrixrQbM8VyCsSvbOjHyWXHuLYij0oPHU7EZZYVkldzQJ97Fiu4NxzqieLAEC816d3wq0zwqhog/pJHTQlLTArBiU7m9J7qdkgHgwgyrgjHZybstfRJCPnQOGYotFC9pRZqAcMWRwvD4DUq5cMQBJfB4puCwaJdlYQa1O0zoQ6V8SpPC3p7DyWmWeRkLdQiJZJEiDJMybAp4fK+3ByG4yUEodMjgOfbJ08motrE+fWDDGPlCtp/YqFwxkbWwrNJFERXaC9fUz1IxirUycE/EELXpVRa91IzXPBfa49sAGj8uq5ZdFa48sDoJqF2OQsmFp4SOkXklgfuzlXJdlyHcsYTcyDJnsByoSHbnoycm3U7i9eD0w1Vo3+GWqta3k5zRaavnevt6kTB5Zs48B7cPwGAl7/iyw5DjXLKpMXHFXvWbvgxUYza4RxLj2NxxKJGPHIsZphnuS8SiOHQX2Q1AA8l72r0w7BI3Y38uU9MLpn3pS8+85F0drhL1gW1yYJM9Rty+vDIj5IZR5f0jLP1j12nD9/DEcalqPPKl+wdxZn4srHpzBoLIA/apr9/SodHp28hft51+C0TElHtHSUVusJvsfdi4mtMl6R8STkxfEm2LwBeKmxC5/ceD4rAJsY70nZliUy4iXULVMh6o4mwFJ1YiJ0kQ547tt8FLXkwx9e2GMGEm1Zwn7E+opNCAbnvhY4VTWGWq3oe5IU0ffoekL3i7+ZDxF8bQHIM1xvYFZyOrGnYHJHcOosMM55E900SZMCrYl40f9GnTHUISMBgscH50+XziNUhNH74KpEh7T2d83uXaJRxFSp2+OpO4UW+ySvAc7aImXBqSQYalGfSVHvf3xDwgV5Si8r5us/6MGIihxpKIu7PIhb58535iPBCD7HOIbw6TOIFBdnUfO6A3Cg6I6A/5GHmWm/FfKC1DpO5SrhGtmlvLjtGlXzp3FqHqf/MBxf1IhhbyEaG7ahTLQgnKoBrq4GBAebpgeg3Y5oTQ3iWl0WNa87ABuPbBc0URIvooXgM4Ztv5f3C4rXx9JaX6qc6KtcXIYJuebfTUL7rbQ7jvK1uJ0lZyVdKqPN1VCv/CEiFm0WEW86AGmDosodwo0aW07vnZ2bRSIwKZulGzqy8N128QjG5DpUL59702go5kKH8yiXVZrtOZOhXrysULbpY3Qv/xtY8tdn0fC2eEBKKigLpEXmBCjSxuZiiQpFnnS3KpbA1KwvwsA1qRct7W1DYUfi8QaxeAiuiIqXz4a892EKtghkFVqVJqjRUv/amZ0CuSdrbwEAk43I/cRDT0o6H8ETdM8kYvGNfMQhkrjgs2V5cI6YJA/O+abgHNTWxN7UzXzngR3odJ3iHlBsVDaa6AahtvzBp3e5RvemaGZZAC7QAuGZtzyjZIRkjGrRk3tK17NEZuM69BUIE5kQC9t95l6+Cm22LW0jgUBic0aWoc934UzW3hIAzsWoW2bgyW3JGojSdV+g+/Zt3rVsDrYxfncMCscBDHru8nW40z2QL2tZAM7baG0GdcRQ+KbtdUmiqa1Zh+ahXHTaT0PrK2P8Tg5bqJNluFlvlgVgBi2Z44VjHrQyL0eNoMZAPQyBGr6HctZEPDvowNqS97IATDtrDg9BH6jm7U/k3eixo8Tr6GnfVubl3BF1FmUzmGzkKS61Hsr4eXWlPei7Uj/r62IL2OBpRgCSjEGPCxj1V/JKApdKIiP8X9rVnR4lRTaxGJt7rXiiZcoa6pjMRM3sPPToATKt7zlfSUbnoycAKRz7MOx9xJ9zSw2glmA7X2VGvI4etpy1me1i60EsefgztOhrMnpe+bZCDsCId3aKs6/uOJpGWzMPwArzMpSaPmCgKWVZ5rcsHH6HNkceaq1r0O+5yR8J30kgsu/ngi+Vuigbldt3Me+VD5nlKw6qAc8d/vCVastK6P3VfC2tzPhrBKNW3nc3n2diZE0cfu1YXvgL+COZnayJtSVzk6d+e+9z9vn+zAKQsspBBpxG2/bJ3zledAgHY1NNAZZQYisGEny1/jKBl0z8rEnyjgkNMMK8o1nzwyx6MmBapwpbKz5bxM/XY21pzpvFAUN+GUzqP4PLsu6lfk6gvATunVvfagBWDj/Glfa8bBY8X3Mzz+pnofhlWrijFXG3660G4KW2w5Cpi7IATI9nRJG1hdlO2UoM2brf2Ov/f/TUyV7Jzi8DAAAAAElFTkSuQmCC";
                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.autoNetworkLabel.Visible = true;
                        }));
                    }

                    // A reply containing "ERROR:" anywhere is shown as a message and the previous
                    // image stays in place; the cursor was already reset above.
                    if (req.IndexOf("ERROR:") >= 0)
                    {
                        MessageBox.Show(req);
                        return;
                    }

                    // Malformed Base64 throws a FormatException here, which lands in the catch
                    // below.
                    byte[] bytes = Convert.FromBase64String(req);
                    MemoryStream ms = new MemoryStream(bytes);
        
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // Image.FromStream with validation on throws for data that is not an
                        // image; Invoke rethrows that on the worker thread, so the catch below
                        // handles it too. A copy, which needs no stream, replaces the old image.
                        Image old = this.loginCaptchaPictureBox.Image;
                        using (Image image = Image.FromStream(ms, true))
                        {
                            this.loginCaptchaPictureBox.Image = new Bitmap(image);
                        }
                        old?.Dispose();
                    }));
                    ms.Close();
                }
                catch (Exception)
                {
                    // Any failure in the task reveals the backup-line label, resets the cursor and
                    // shows a message; the exception is not rethrown.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.autoNetworkLabel.Visible = true;
                    }));
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.loginCaptchaPictureBox.Cursor = Cursors.Default;
                    }));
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

        private void websiteLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        private void loadingCover_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clicking the image requests a new captcha, using the account text as it is at that
        /// moment.
        /// </summary>
        private void onLoginCaptchaPictureClick(object sender, EventArgs e)
        {
            showCaptcha();
        }

        private void label4_Click(object sender, EventArgs e)
        {
        }

        private void autoNetworkLabel_Click(object sender, EventArgs e)
        {
            // Revealed before the modal dialog opens, so the label is already visible when
            // AutoNetworkForm closes.
            finalSolutionLabel.Visible = true;

            new AutoNetworkForm().ShowDialog();
        }

        private void SignInForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only shows a message; no password change is made from this window.
        /// </summary>
        private void resetPasswordLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("请打开官网使用网页版在登录界面进行修改密码");
        }

        /// <summary>
        /// Shows a fixed help text only; nothing is sent or opened.
        /// </summary>
        private void onFinalSolutionLabelClick(object sender, EventArgs e)
        {
            MessageBox.Show("如果登录失败，有可能是因为系统在升级，请退出APP过五分钟重新打开后再试。如果长时间（超过一天）无法登录或一直登录失败，请发邮件至 helpdesk@support.example 询问最新下载地址。注意：此邮箱只有在APP长时间（超过一天）无法登录或官网长时间无法访问时接收并回复邮件，正常情况下不会回复，也不进行任何业务解答。如有问题请通过官网提供的联系方式联系客服解答。");
        }

        /// <summary>
        /// Designer dispose pattern: components are disposed only when disposing is true, and
        /// base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Both help labels start hidden, and onFormShown is wired to Shown, so
        /// the first captcha request happens after the window appears.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SignInForm));
            this.autoNetworkLabel = new Label();
            this.loginCaptchaPictureBox = new PictureBox();
            this.loginCaptchaTextBox = new TextBox();
            this.label3 = new Label();
            this.resetPasswordLinkLabel = new LinkLabel();
            this.passwordTextBox = new TextBox();
            this.phoneNoTextBox = new TextBox();
            this.signUpButton = new Button();
            this.signInButton = new Button();
            this.label2 = new Label();
            this.label1 = new Label();
            this.finalSolutionLabel = new Label();
            ((ISupportInitialize)(this.loginCaptchaPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // autoNetworkLabel
            // 
            this.autoNetworkLabel.AutoSize = true;
            this.autoNetworkLabel.Font = new Font("SimHei", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.autoNetworkLabel.ForeColor = Color.FromArgb(192, 0, 192);
            this.autoNetworkLabel.Location = new Point(30, 303);
            this.autoNetworkLabel.Name = "autoNetworkLabel";
            this.autoNetworkLabel.Size = new Size(347, 16);
            this.autoNetworkLabel.TabIndex = 13;
            this.autoNetworkLabel.Text = "连接失败？请【点击这里】尝试备用连接线路";
            this.autoNetworkLabel.Visible = false;
            this.autoNetworkLabel.Click += new EventHandler(this.autoNetworkLabel_Click);
            // 
            // loginCaptchaPictureBox
            // 
            this.loginCaptchaPictureBox.BorderStyle = BorderStyle.FixedSingle;
            this.loginCaptchaPictureBox.Cursor = Cursors.AppStarting;
            this.loginCaptchaPictureBox.Location = new Point(150, 112);
            this.loginCaptchaPictureBox.Margin = new Padding(3, 2, 3, 2);
            this.loginCaptchaPictureBox.Name = "loginCaptchaPictureBox";
            this.loginCaptchaPictureBox.Size = new Size(227, 71);
            this.loginCaptchaPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.loginCaptchaPictureBox.TabIndex = 12;
            this.loginCaptchaPictureBox.TabStop = false;
            this.loginCaptchaPictureBox.Click += new EventHandler(this.onLoginCaptchaPictureClick);
            // 
            // loginCaptchaTextBox
            // 
            this.loginCaptchaTextBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.loginCaptchaTextBox.Location = new Point(150, 187);
            this.loginCaptchaTextBox.Margin = new Padding(3, 2, 3, 2);
            this.loginCaptchaTextBox.Name = "loginCaptchaTextBox";
            this.loginCaptchaTextBox.Size = new Size(227, 26);
            this.loginCaptchaTextBox.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("KaiTi", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(44, 192);
            this.label3.Name = "label3";
            this.label3.Size = new Size(92, 16);
            this.label3.TabIndex = 10;
            this.label3.Text = "图片验证码";
            this.label3.TextAlign = ContentAlignment.TopRight;
            // 
            // resetPasswordLinkLabel
            // 
            this.resetPasswordLinkLabel.AutoSize = true;
            this.resetPasswordLinkLabel.Font = new Font("SimHei", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.resetPasswordLinkLabel.Location = new Point(208, 270);
            this.resetPasswordLinkLabel.Margin = new Padding(6, 0, 6, 0);
            this.resetPasswordLinkLabel.Name = "resetPasswordLinkLabel";
            this.resetPasswordLinkLabel.Size = new Size(169, 16);
            this.resetPasswordLinkLabel.TabIndex = 7;
            this.resetPasswordLinkLabel.TabStop = true;
            this.resetPasswordLinkLabel.Text = "忘记密码？/修改密码";
            this.resetPasswordLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.resetPasswordLinkLabel_LinkClicked);
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.passwordTextBox.Location = new Point(150, 71);
            this.passwordTextBox.Margin = new Padding(6);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new Size(227, 26);
            this.passwordTextBox.TabIndex = 5;
            // 
            // phoneNoTextBox
            // 
            this.phoneNoTextBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.phoneNoTextBox.Location = new Point(150, 36);
            this.phoneNoTextBox.Margin = new Padding(6);
            this.phoneNoTextBox.Name = "phoneNoTextBox";
            this.phoneNoTextBox.Size = new Size(227, 26);
            this.phoneNoTextBox.TabIndex = 4;
            // 
            // signUpButton
            // 
            this.signUpButton.FlatStyle = FlatStyle.Flat;
            this.signUpButton.Font = new Font("SimHei", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.signUpButton.Location = new Point(279, 225);
            this.signUpButton.Margin = new Padding(6);
            this.signUpButton.Name = "signUpButton";
            this.signUpButton.Size = new Size(98, 29);
            this.signUpButton.TabIndex = 3;
            this.signUpButton.Text = "注册";
            this.signUpButton.UseVisualStyleBackColor = true;
            this.signUpButton.Click += new EventHandler(this.signUpButton_Click);
            // 
            // signInButton
            // 
            this.signInButton.FlatStyle = FlatStyle.Flat;
            this.signInButton.Font = new Font("SimHei", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.signInButton.Location = new Point(150, 225);
            this.signInButton.Margin = new Padding(6);
            this.signInButton.Name = "signInButton";
            this.signInButton.Size = new Size(92, 29);
            this.signInButton.TabIndex = 2;
            this.signInButton.Text = "登录";
            this.signInButton.UseVisualStyleBackColor = true;
            this.signInButton.Click += new EventHandler(this.signInButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("KaiTi", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(95, 76);
            this.label2.Margin = new Padding(6, 0, 6, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(41, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "密码";
            this.label2.TextAlign = ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("KaiTi", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(95, 40);
            this.label1.Margin = new Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "账号";
            this.label1.TextAlign = ContentAlignment.TopRight;
            // 
            // finalSolutionLabel
            // 
            this.finalSolutionLabel.AutoSize = true;
            this.finalSolutionLabel.Font = new Font("SimHei", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.finalSolutionLabel.ForeColor = Color.FromArgb(128, 128, 255);
            this.finalSolutionLabel.Location = new Point(64, 335);
            this.finalSolutionLabel.Name = "finalSolutionLabel";
            this.finalSolutionLabel.Size = new Size(313, 16);
            this.finalSolutionLabel.TabIndex = 14;
            this.finalSolutionLabel.Text = "依然无法连接服务器？查看终极解决方案";
            this.finalSolutionLabel.Visible = false;
            this.finalSolutionLabel.Click += new EventHandler(this.onFinalSolutionLabelClick);
            // 
            // SignInForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(458, 368);
            this.Controls.Add(this.finalSolutionLabel);
            this.Controls.Add(this.autoNetworkLabel);
            this.Controls.Add(this.loginCaptchaPictureBox);
            this.Controls.Add(this.loginCaptchaTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.resetPasswordLinkLabel);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.phoneNoTextBox);
            this.Controls.Add(this.signUpButton);
            this.Controls.Add(this.signInButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(6);
            this.MaximizeBox = false;
            this.Name = "SignInForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.Activated += new EventHandler(this.onActivated);
            this.Load += new EventHandler(this.SignInForm_Load);
            this.Shown += new EventHandler(this.onFormShown);
            ((ISupportInitialize)(this.loginCaptchaPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
