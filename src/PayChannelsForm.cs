/*
 * Lets a signed-in user pick a payment channel and an amount, then opens the matching payment page
 * in a browser. The caller sets payChannels and smPriceLevelDesc before the form loads. onFormLoad
 * splits each channel record into parallel code and amount arrays and fills the channel combo box,
 * and onSelectPayChannelChange refills the amount combo box and levelList for the chosen channel.
 * toPayButton_Click reads both selections, stores the level in ClientState and branches on the
 * channel code. The server-backed channels fetch payment data on a background task and sign in
 * again once if the session has expired.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace cyberel
{
    public partial class PayChannelsForm : Form
    {
        /// <summary>
        /// Raw channel records, set by the caller before Load; each is a code, a tab, a display
        /// name, a form feed, then that channel's amount list, so "code1\tName1\f..." gives the
        /// code code1 and the shown name Name1.
        /// </summary>
        public string[] payChannels;
        /// <summary>
        /// Text placed in the read-only box when the form is first shown.
        /// </summary>
        public string smPriceLevelDesc;
        /// <summary>
        /// Level values for the current channel's amounts, kept at the same index as the items of
        /// payAmountComboBox.
        /// </summary>
        List<string> levelList = new List<string>();
        /// <summary>
        /// Channel codes by combo-box index: payChannelsCode[i] and payAmountsInfo[i] both describe
        /// item i of payChannelComboBox.
        /// </summary>
        public string[] payChannelsCode;
        public string[] payAmountsInfo;
        public PayChannelsForm()
        {
            InitializeComponent();

            Control.CheckForIllegalCrossThreadCalls = false;

        }
        /// <summary>
        /// Returns true after showing a message when a server reply is empty (shown as a network
        /// failure) or contains ERROR: (the reply itself is shown); false means the reply can be
        /// used.
        /// </summary>
        private bool error(string result)
        {
            if(ClientState.isEmpty(result))
            {
                MessageBox.Show("网络请求失败");
                return true;
            }
            if (result.IndexOf("ERROR:") >= 0)
            {
                MessageBox.Show(result);
                return true;
            }
            return false;

        }
        private void toPayButton_Click(object sender, EventArgs e)
        {
            // Both combo boxes are drop-down lists, so their Text is empty only while nothing is
            // selected; these checks keep SelectedIndex from being -1 in the lookups below.
            if (payChannelComboBox.Text == "")
            {
                MessageBox.Show("请选择支付方式");
                return;
            }
            if (payAmountComboBox.Text == "")
            {
                MessageBox.Show("请选择充值金额");
                return;
            }
            
            // The level for the chosen amount goes into shared ClientState, where every branch
            // below reads it when building its request or URL.
            ClientState.payLevel = levelList[payAmountComboBox.SelectedIndex];

            String payCode = payChannelsCode[this.payChannelComboBox.SelectedIndex];
            // usdt and other build a web page URL from the account and level without a server
            // call; vcard, alipayScan, alipayWebsite and wxScan ask the server first.
            if(payCode.Equals("usdt"))
            {                
                ClientState.openUrl(ClientState.officialWebsite + "appweb/usdtPay.html?acct=" + ClientState.acct + "&password=" +ClientState.urlEncode(ClientState.password)+ "&level=" + ClientState.payLevel);
                return;
            }
            if(payCode.Equals("vcard"))
            {
                // The request runs on a thread-pool task so the UI does not block; Invoke runs the
                // button changes on the UI thread, and the button stays disabled only while the
                // request is outstanding.
                Task.Run(()=> {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.toPayButton.Text = "查询支付信息...";
                        this.toPayButton.Enabled = false;
                    }));

                    // The request argument is the level and the account joined by a newline; a
                    // usable reply is opened directly as a URL.
                    String backValue = ClientState.getStringData("getVcardPayUrl", ClientState.payLevel + "\n" + ClientState.acct);

                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.toPayButton.Enabled = true;
                        this.toPayButton.Text = "去支付";
                    }));

                    if (error(backValue))
                    {
                        return;
                    }

                    ClientState.openUrl(backValue);

                    return;
                });
                
                return;
            }
            if (payCode.Equals("alipayScan"))
            {
                Task.Run(() => {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.toPayButton.Text = "查询支付信息...";
                        this.toPayButton.Enabled = false;
                    }));

                    String backValue = ClientState.getStringData("getAlipayQrCodeInfo", ClientState.payLevel);

                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.toPayButton.Enabled = true;
                        this.toPayButton.Text = "去支付";
                    }));

                    // On an expired session, signs in again with the stored credentials and, if
                    // that succeeds, repeats the whole click so the request is sent again; a
                    // failed sign-in shows its message and stops here.
                    if (ClientState.signInExpired(backValue))
                    {
                        if (!error(ClientState.signIn(ClientState.acct, ClientState.password)))
                        {
                            this.toPayButton_Click(sender, e);
                        }
                        return;
                    }

                    if (error(backValue))
                    {
                        return;
                    }
                    
                    ClientState.openUrl(ClientState.officialWebsite + "alipayScanPayPage.html?qrinfo=" + ClientState.urlEncode(backValue));

                    return;
                });
                return;
            }
            if (payCode.Equals("alipayWebsite"))
            {
                Task.Run(() => {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.toPayButton.Text = "查询支付信息...";
                        this.toPayButton.Enabled = false;
                    }));

                    String backValue = ClientState.getStringData("getAlipayWebsitePayPage", ClientState.payLevel);

                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.toPayButton.Enabled = true;
                        this.toPayButton.Text = "去支付";
                    }));

                    if (ClientState.signInExpired(backValue))
                    {
                        if (!error(ClientState.signIn(ClientState.acct, ClientState.password)))
                        {
                            this.toPayButton_Click(sender, e);
                        }
                        return;
                    }

                    if (error(backValue))
                    {
                        return;
                    }

                    String payForm = ClientState.urlEncode(backValue);
                    payForm = payForm.Replace("+", "%20");
                    payForm = payForm.Replace("%2b", "+");

                    ClientState.openUrl(ClientState.officialWebsite + "alipayWebsitePayPage.html?form=" + ClientState.urlEncode(payForm));

                    return;
                });
                return;
            }
            if (payCode.Equals("wxScan"))
            {
                Task.Run(() => {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.toPayButton.Text = "查询支付信息...";
                        this.toPayButton.Enabled = false;
                    }));

                    String backValue = ClientState.getStringData("getWxpQrCodeInfo", ClientState.payLevel);

                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.toPayButton.Enabled = true;
                        this.toPayButton.Text = "去支付";
                    }));

                    if (ClientState.signInExpired(backValue))
                    {
                        if (!error(ClientState.signIn(ClientState.acct, ClientState.password)))
                        {
                            this.toPayButton_Click(sender, e);
                        }
                        return;
                    }

                    if (error(backValue))
                    {
                        return;
                    }

                    ClientState.openUrl(ClientState.officialWebsite + "wxScanPayPage.html?qrinfo=" + ClientState.urlEncode(backValue));

                    return;
                });
                return;
            }
            // No request is made here, so the two Invoke calls run back to back and the button is
            // disabled only for a moment before the page opens.
            if (payCode.Equals("other"))
            {
                Task.Run(() => {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.toPayButton.Text = "查询支付信息...";
                        this.toPayButton.Enabled = false;
                    }));

                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.toPayButton.Enabled = true;
                        this.toPayButton.Text = "去支付";
                    }));


                    ClientState.openUrl(ClientState.officialWebsite + "fpay.html?acct=" + ClientState.acct+ "&level="+ ClientState.payLevel);

                    return;
                });
                return;
            }
            // Any channel code not matched above ends here: the user is asked to upgrade and the
            // official website is opened.
            MessageBox.Show("此版本暂不支持此方式支付，请点击“升级”按钮升级后再试。");
            ClientState.openUrl(ClientState.officialWebsite);

        }

        /// <summary>
        /// Needs payChannels set before Load; each record must contain a form feed, and its first
        /// part a tab, or the indexing throws. Names are added in record order, so combo index i
        /// lines up with payChannelsCode[i] and payAmountsInfo[i].
        /// </summary>
        private void onFormLoad(object sender, EventArgs e)
        {
            this.payChannelsCode = new String[payChannels.Length] ;
            this.payAmountsInfo = new String[payChannels.Length];
            for (int i = 0; i < payChannels.Length; i++)
            {
                String[] channelInfo = payChannels[i].Split('\f');
                String[] codeAndName = channelInfo[0].Split('\t');
                this.payChannelsCode[i] = codeAndName[0];
                this.payChannelComboBox.Items.Add(codeAndName[1]);
                this.payAmountsInfo[i] = channelInfo[1];
            }
        }

 
        private void onClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void onClosed(object sender, FormClosedEventArgs e)
        {

        }
        /// <summary>
        /// Rebuilds the amount choices for the selected channel. Amounts are separated by carriage
        /// returns, and each has at least seven tab-separated fields. Fields 0 and 6 are joined for
        /// display, and field 3 is stored as the level, so "10\ta\tb\tL2\tc\td\tX" shows "10X" and
        /// stores "L2".
        /// </summary>
        private void onSelectPayChannelChange(object sender, EventArgs e)
        {
            this.levelList.Clear();
          
            String payAmounts = payAmountsInfo[this.payChannelComboBox.SelectedIndex];
            String[] amounts = payAmounts.Split('\r');
            this.payAmountComboBox.Items.Clear();
            // Clearing the items and the text leaves no amount selected, so after a channel change
            // the button's empty-text check asks for a new amount.
            this.payAmountComboBox.Text = "";
            for (int i = 0; i < amounts.Length; i++)
            {
                String[] amountInfo = amounts[i].Split('\t');
                this.payAmountComboBox.Items.Add(amountInfo[0] + amountInfo[6]);
                this.levelList.Add(amountInfo[3]);
            }

             
        }

        /// <summary>
        /// Shown fires after Load, so the caller's description is already in place when it is
        /// displayed.
        /// </summary>
        private void onFormShown(object sender, EventArgs e)
        {
           
            this.amountPriceTextBox.Text = smPriceLevelDesc;
        }

    }
}
