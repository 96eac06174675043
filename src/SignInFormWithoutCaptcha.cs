/*
 * Drives the sign-in screen. When shown, it fills the fields from stored credentials and makes
 * sure a persisted device id exists. Sign-in checks input lengths, runs ClientState.signIn off the
 * UI thread and reads its text reply: empty means network failure, "ERROR:" means a server
 * message, and anything else is account data. After a successful sign-in it saves the credentials,
 * then compares version numbers to block, offer an upgrade, or open MainForm. All shared state
 * lives in static ClientState members.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace cyberel
{
    public partial class SignInForm : Form
    {
        public SignInForm()
        {
            InitializeComponent();

            Control.CheckForIllegalCrossThreadCalls = false;
            ClientState.initInfos();
        }

        private void webSiteButton_Click(object sender, EventArgs e)
        {
 
        }

        private void signUpButton_Click(object sender, EventArgs e)
        {
            new SignUpForm().ShowDialog();

        }

        private async void signInButton_Click(object sender, EventArgs e)
        {
            String acct = this.phoneNoTextBox.Text;
            String password = this.passwordTextBox.Text;
            // Both values must have at least two characters, so "a" is rejected before any
            // request.
            if (acct.Length < 2 || password.Length < 2)
            {
                MessageBox.Show("长度不正确");
                return;
            }
            // Lowercasing happens after the length check, so the sent, cached and saved account
            // are all lowercase.
            acct = acct.ToLower();
            
            this.signInButton.Text = "登录中...";
            // Disabling the button stops repeated clicks from starting a second sign-in while the
            // request runs.
            this.signInButton.Enabled = false;

            // The request runs on a worker thread, and the await resumes here so the button can be
            // restored.
            String backValue = await Task.Run(() => ClientState.signIn(acct, password));
            this.signInButton.Enabled = true;
            this.signInButton.Text = "登录";
            // An empty reply counts as a network failure and reveals the help link.
            if (backValue.Length < 1)
            {
                this.websiteLinkLabel.Visible = true;
                MessageBox.Show("网络请求失败");
                return;
            }
            // A reply containing "ERROR:" anywhere is shown to the user as is.
            if (backValue.IndexOf("ERROR:") >= 0)
            {

                MessageBox.Show(backValue);
                return;
            }

            ClientState.refreshAcctData(backValue.Split('\n'));

            ClientState.acct = acct;
            ClientState.password = password;

            ClientState.saveAcct(acct);
            ClientState.savePassword(password);
            // Credentials are saved before this check, so they persist even when the version is
            // blocked. Versions compare as integers: lastAvaVer "5" with ver "4" forces the site
            // open.
            if (int.Parse(ClientState.lastAvaVer) > int.Parse(ClientState.ver))
            {
                MessageBox.Show("当前版本过低，已经不可用，即将打开官网【" + ClientState.officialWebsite + "】下载新版本。");
                ClientState.openUrl(ClientState.officialWebsite);
                return;
            }
            
            // Declining the optional upgrade falls through to the main form.
            if (int.Parse(ClientState.lastVer) > int.Parse(ClientState.ver))
            {
                 
                if (MessageBox.Show("发现新版本，去官网【" + ClientState.officialWebsite + "】下载最新版本吗？", "下载新版本？", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {

                    ClientState.openUrl(ClientState.officialWebsite);
                    this.Close();
                    return;
                }
                
            }


            this.Hide();

            // ShowDialog blocks until MainForm closes, while this form stays hidden.
            new MainForm().ShowDialog();


        }

        private void onFormShown(object sender, EventArgs e)
        {
            this.phoneNoTextBox.Text = ClientState.getAcct();
            this.passwordTextBox.Text = ClientState.getPassword();

            // The "N" format gives 32 hex digits without dashes, generated once and reused on
            // later runs.
            if(ClientState.isEmpty(ClientState.getDeviceId()))
            {
                ClientState.saveDeviceId(System.Guid.NewGuid().ToString("N"));
            }
            ClientState.deviceId = ClientState.getDeviceId();
            if (ClientState.isEmpty(ClientState.deviceId))
            {
                ClientState.deviceId = "ERR_DEVICEID";
            }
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
            MessageBox.Show("如果登录失败，有可能是因为系统在升级，请退出APP过五分钟重新打开后再试。如果长时间（超过一天）无法登录或一直登录失败，请发邮件至 contact@support.example 询问最新下载地址。注意：此邮箱只有在APP长时间（超过一天）无法登录或官网长时间无法访问时接收并回复邮件，正常情况下不会回复，也不进行任何业务解答。如有问题请通过官网提供的联系方式联系客服解答。");
        }

        private void SignInForm_Load(object sender, EventArgs e)
        {

        }

        private void resetPasswordLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("请打开官网使用网页版在登录界面进行修改密码");

        }
    }
}
