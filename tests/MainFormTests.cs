/*
 * Drives the real windows against the in-memory code service. Most tests start from Ui.mainForm,
 * type and click into controls looked up by name, then wait for labels or the service's state to
 * change and check the messages and pages the Ui helpers report. Whenever a test edits the
 * service's accounts, sessions or numbers, it locks the service object, because the listener
 * thread handles each request under a lock on that same object. Where a test must click again
 * quickly, it resets the form's click throttle through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace cyberel.Tests
{
    /// <summary>The main window and the windows it opens.</summary>
    public class MainFormTests : AppTest
    {
        /// <summary>The project as the project window leaves it: its id and price, and the name searched for.</summary>
        private static void setProject(MainForm form)
        {
            // This sets the same three values the project window would leave, without opening it;
            // 1001 is the service's cheapest project at 0.10.
            ClientState.projId = "1001";
            ClientState.projName = "青竹论坛";
            ClientState.projPrice = "0.10";
            Ui.type(form, "projNameTextBox", "青竹论坛");
        }

        /// <summary>A number leased to the account, as 获取新号码 leaves it.</summary>
        private static string lease(MainForm form, string no = "13800010001")
        {
            // The lease is written straight into the service under its lock, with leasedAt set to
            // now. Texts delivered afterwards are therefore not older than the lease, which the
            // service's text lookup requires.
            lock (Ui.stub)
            {
                var phoneNo = Ui.stub.numbers.First(x => x.no == no);
                phoneNo.leasedTo = ClientState.acct;
                phoneNo.leasedAt = DateTime.Now;
            }
            Ui.type(form, "newPhoneNoTextBox", no);
            return no;
        }

        private static string text(Form form, string control)
        {
            return Ui.get<Control>(form, control).Text;
        }

        private static void select(Form form, string comboBox, object item)
        {
            // The assignment runs on the thread that owns the form, as a user's choice would.
            form.Invoke((MethodInvoker)(() => Ui.get<ComboBox>(form, comboBox).SelectedItem = item));
        }

        /// <summary>As if the last click were long ago.</summary>
        private static void notTooFast(Form form)
        {
            // The field must keep this name and hold a double, because SetValue is given 0.0.
            form.GetType().GetField("lastClickTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, 0.0);
        }

        private static void deliver(string to, string text)
        {
            // An unknown number makes the service answer with an ERROR text, which this helper
            // ignores. The text is URI-escaped, but the number is not.
            new WebClient().DownloadString("http://" + Ui.stub.address + "/sms?to=" + to + "&text=" + Uri.EscapeDataString(text));
        }

        [Fact]
        public void accountPanelShowsTheAccountAndRefreshesIt()
        {
            MainForm form = Ui.mainForm();
            string acct = ClientState.acct;
            // The panel fills in after the window opens, so the test waits for it. The expected
            // 1.00 is the starting balance the service was given, and the price text comes from
            // its cheapest project.
            Ui.waitFor(() => text(form, "acctLabel") == acct, "account shown");
            Assert.Equal("1.00", text(form, "leftAmountLabel"));
            Assert.Equal("0.00", text(form, "inviteAmountLabel"));
            Assert.Equal("0.10元/条起", text(form, "smPriceLabel"));
            lock (Ui.stub)
            {
                // Only the server-side balance changes, so the label can reach 5.00 only through
                // the refresh call.
                Ui.stub.accounts[acct].balance = 5m;
            }
            Ui.click(form, "refreshButton");
            Ui.waitFor(() => text(form, "leftAmountLabel") == "5.00", "refreshed balance");
            Ui.waitFor(() => text(form, "refreshButton") == "仍未到账？请再次点击刷新", "refresh done");
            // After one refresh the caption changes. The answer Yes is preset for the question
            // that the second click is expected to ask before it shows a message and opens the
            // bill-check page.
            Ui.answer = DialogResult.Yes;
            Ui.click(form, "refreshButton");
            Ui.message("手动验证");
            Ui.url(Ui.stub.address + "/appweb/ckPayBill.html");
        }

        [Fact]
        public void noticesShowWhenTheWindowOpensAndOnAsking()
        {
            Ui.signIn();
            MainForm form = Ui.open(() => new MainForm());
            // The notices window is expected to open by itself with the main window, listing every
            // notice in order, with the first notice shown in full.
            NotificationsForm notices = Ui.find<NotificationsForm>();
            ListBox all = Ui.get<ListBox>(notices, "notisListBox");
            Ui.waitFor(() => all.Items.Count == Ui.stub.notices.Count, "notices listed");
            Assert.Equal(Ui.stub.notices, all.Items.Cast<string>());
            Assert.Equal(Ui.stub.notices[0], Ui.get<RichTextBox>(notices, "newNotiRichTextBox").Text);
            Ui.close(notices);
            // After the window is closed, the button must open it again.
            Ui.click(form, "notificationsButton");
            Ui.find<NotificationsForm>();
        }

        [Fact]
        public void aMissingContactWayIsAskedForAndCanBeSet()
        {
            string acct = Ui.signIn(false);
            // After Ui.signIn(false), the main window is expected to ask for the email first,
            // refuse empty input, then ask for the contact phone, and only then show the notices.
            MainForm form = Ui.open(() => new MainForm());
            SetContactPhoneForm email = Ui.find<SetContactPhoneForm>();
            Assert.Equal("邮箱：", text(email, "valueLabel"));
            Ui.click(email, "okButton");
            Ui.message("请填写邮箱");
            Ui.type(email, "valueTextBox", "me@mail.example");
            Ui.click(email, "okButton");
            SetContactPhoneForm phone = Ui.find<SetContactPhoneForm>();
            Assert.Equal("联系手机号：", text(phone, "valueLabel"));
            Ui.type(phone, "valueTextBox", "13911112222");
            Ui.click(phone, "okButton");
            Ui.close(Ui.find<NotificationsForm>());
            // Both values are read from the service's own account record, so they must have
            // reached the server.
            Assert.Equal("me@mail.example", Ui.stub.accounts[acct].email);
            Assert.Equal("13911112222", Ui.stub.accounts[acct].contactPhone);
            Assert.False(ClientState.needSetEmail || ClientState.needSetContactPhone);
            Ui.click(form, "setContactPhoneButton");
            // Even with both values set, the button opens the email form first.
            Assert.Equal("邮箱：", text(Ui.find<SetContactPhoneForm>(), "valueLabel"));
        }

        [Fact]
        public void setProjectSearchesPicksAndShowsTheProject()
        {
            MainForm form = Ui.mainForm();
            Ui.click(form, "selectProjButton");
            SelectProjectForm projects = Ui.find<SelectProjectForm>();
            // Tracking starts before the search, so it covers the whole search, and its count must
            // be zero once the results are in.
            var offThread = Ui.offThreadChanges(Ui.get<Button>(projects, "searchProjButton"));
            Ui.type(projects, "projTextBox", "企鹅");
            Ui.click(projects, "searchProjButton");
            ComboBox found = Ui.get<ComboBox>(projects, "projsComboBox");
            Ui.waitFor(() => found.Items.Count == 1 && found.SelectedIndex == 0, "project found");
            // A service row is id, price, name, then an optional card type and direction. The
            // window shows it as name [¥price][card type].
            Assert.Equal("北极企鹅 [¥0.12][实卡]", found.Items[0]);
            Assert.Equal(0, offThread());
            Ui.raise(projects, "projNameLinkLabel_LinkClicked");
            Ui.message("项目名称在搜索项目时使用");
            Ui.raise(projects, "applyNewProj");
            Ui.url("projApply.html?acct=" + ClientState.acct);
            Ui.click(projects, "setProjButton");
            // The main window shows the search text 企鹅, not the full project name, while the id
            // and price come from the picked row.
            Ui.waitFor(() => text(form, "projNameTextBox") == "企鹅", "project shown");
            Assert.Equal("1002", ClientState.projId);
            Assert.Equal("0.12", ClientState.projPrice);
        }

        [Fact]
        public void projectWindowListsWhatTheSearchFindsAndShowsWhenNothingIs()
        {
            Ui.signIn();
            SelectProjectForm projects = Ui.open(() => new SelectProjectForm());
            Ui.click(projects, "searchProjButton");
            Ui.message("请填写项目名称");
            // The empty search counted as a click, so the throttle is cleared before the real
            // search.
            notTooFast(projects);
            Ui.type(projects, "projTextBox", "1");
            Ui.click(projects, "searchProjButton");
            ComboBox found = Ui.get<ComboBox>(projects, "projsComboBox");
            // The text "1" matches every service id from 1001 to 1003, so all three rows appear. A
            // row gets its bracketed card type and direction only when the project has them.
            Ui.waitFor(() => found.Items.Count == 3, "projects found");
            Assert.Equal(new[] { "青竹论坛 [¥0.10]", "北极企鹅 [¥0.12][实卡]", "Verification [¥0.15][虚拟卡][收发]" }, found.Items.Cast<string>());
            Ui.type(projects, "projTextBox", "没有这个");
            Ui.click(projects, "searchProjButton");
            // This second search comes within the throttle interval and is refused, so the earlier
            // three results stay, and picking takes the first row, 1001.
            Ui.message("请勿频繁点击");
            Ui.click(projects, "setProjButton");
            Ui.waitFor(() => !projects.Visible, "project picked");
            Assert.Equal("1001", ClientState.projId);

            // A new window has its own throttle state, so this search reaches the service. The
            // service's error text is shown unchanged, and with nothing found, picking is refused.
            projects = Ui.open(() => new SelectProjectForm());
            Ui.type(projects, "projTextBox", "没有这个");
            Ui.click(projects, "searchProjButton");
            Assert.Equal("ERROR:没有找到项目，请换个名称试试", Ui.message("ERROR:"));
            Ui.click(projects, "setProjButton");
            Ui.message("请选择项目");
        }

        [Fact]
        public void getANumberByTypeAndRegionOrAGivenOne()
        {
            MainForm form = Ui.mainForm();
            setProject(form);
            // The service leases the first free number that matches both region and card type. In
            // 上海 only 17100020002 is 虚拟卡.
            select(form, "yysComboBox", "虚拟卡");
            select(form, "gsdComboBox", "上海");
            var offThread = Ui.offThreadChanges(Ui.get<TextBox>(form, "newPhoneNoTextBox"));
            Ui.click(form, "getNewPhoneNoButton");
            Ui.waitFor(() => text(form, "newPhoneNoTextBox") == "17100020002", "number");
            Assert.Equal(0, offThread());
            Assert.Equal(ClientState.acct, Ui.stub.numbers.First(x => x.no == "17100020002").leasedTo);
            // This button opens the window for asking for a given number. Empty input is refused
            // locally, and 13700030001 is free, so the service leases it.
            Ui.click(form, "button1");
            SetPhoneNoForm given = Ui.find<SetPhoneNoForm>();
            Ui.click(given, "okButton");
            Ui.message("请填写手机号");
            Ui.type(given, "phoneNoTextBox", "13700030001");
            Ui.click(given, "okButton");
            Ui.waitFor(() => Ui.stub.numbers.First(x => x.no == "13700030001").leasedTo == ClientState.acct, "given number leased");
            Assert.Equal("13700030001", text(form, "newPhoneNoTextBox"));
        }

        [Fact]
        public void aServerErrorIsShownAsItIs()
        {
            MainForm form = Ui.mainForm();
            setProject(form);
            // No service number is in 天津, so the service's own error text is shown as it is and
            // the number box stays empty.
            select(form, "gsdComboBox", "天津");
            Ui.click(form, "getNewPhoneNoButton");
            Assert.Equal("ERROR:暂无符合条件的号码，请稍后再试或更换归属地/运营商", Ui.message("ERROR:"));
            Assert.Equal("", text(form, "newPhoneNoTextBox"));
        }

        [Fact]
        public void receivedTextGoesToTheHistoryAndTheAccountIsRefreshed()
        {
            MainForm form = Ui.mainForm();
            setProject(form);
            string no = lease(form);
            // The text contains the project name. A text without it, as in the next test, is not
            // returned, so the keyword the client sends is expected to match this text.
            deliver(no, "【青竹论坛】您的验证码 4321");
            Ui.click(form, "getMsgButton");
            ListBox history = Ui.get<ListBox>(form, "historyListBox");
            Ui.waitFor(() => history.Items[0].ToString() == no + "/【青竹论坛】您的验证码 4321", "text in the history");
            Assert.Contains("【青竹论坛】您的验证码 4321", text(form, "msgTextBox"));
            // Taking the text charges the project price, so 1.00 − 0.10 = 0.90 appears once the
            // account is refreshed.
            Ui.waitFor(() => text(form, "leftAmountLabel") == "0.90", "balance charged");
            Ui.raise(form, "showHistoryItem_Click");
            Ui.message(no + "/【青竹论坛】您的验证码 4321");
        }

        [Fact]
        public void aTextNotYetReceivedIsShownButNotKept()
        {
            MainForm form = Ui.mainForm();
            setProject(form);
            lease(form);
            deliver("13800010001", "【别的项目】验证码 1111");
            Ui.click(form, "getMsgButton");
            Ui.waitFor(() => text(form, "msgTextBox").Contains("[尚未收到]"), "not yet received");
            ListBox history = Ui.get<ListBox>(form, "historyListBox");
            // The history still holds two items with the placeholder first, so the
            // not-yet-received reply was not added.
            Assert.Equal(2, history.Items.Count);
            Assert.Equal("暂无短信记录。(右击显示)", history.Items[0]);
        }

        [Fact]
        public void copyReleaseAndBlockTheNumber()
        {
            MainForm form = Ui.mainForm();
            setProject(form);
            string no = lease(form);
            Ui.click(form, "copyPhoneNoButton");
            Ui.waitFor(() => text(form, "copyPhoneNoButton") == "已复制.", "copied");
            string copied = null;
            // Reading the clipboard needs a single-threaded apartment, so the read runs on its own
            // STA thread, which is joined before the check.
            Thread reader = new Thread(() => copied = Clipboard.GetText());
            reader.SetApartmentState(ApartmentState.STA);
            reader.Start();
            reader.Join();
            Assert.Equal(no, copied);
            Ui.click(form, "releaseButton");
            Ui.message("已释放");
            Assert.Null(Ui.stub.numbers.First(x => x.no == no).leasedTo);
            // A released number can be leased again. Blocking then records project/number, so the
            // service will not give that number to project 1001 again.
            lease(form, no);
            Ui.click(form, "blockButton");
            Ui.message("已拉黑");
            Assert.Contains("1001/" + no, Ui.stub.blocks);
        }

        [Fact]
        public void sendATextFromTheNumber()
        {
            MainForm form = Ui.mainForm();
            setProject(form);
            string no = lease(form);
            Ui.click(form, "sendSmButton");
            SendMsgForm send = Ui.find<SendMsgForm>();
            // The leased number appears as the sender. The recipient is checked before the
            // content, each locally, and the service then stores the text for the recipient.
            Assert.Equal(no, text(send, "fromLabel"));
            Ui.click(send, "sendButton");
            Ui.message("请填写接收号码");
            Ui.type(send, "toTextBox", "13900020001");
            Ui.click(send, "sendButton");
            Ui.message("请填写短信内容");
            Ui.type(send, "contentTextBox", "你好");
            Ui.click(send, "sendButton");
            Ui.message("发送成功");
            Assert.Contains(Ui.stub.texts, x => x.to == "13900020001" && x.text == "你好");
        }

        [Fact]
        public void rechargeShowsChannelsAndAmountsAndOpensThePayPage()
        {
            MainForm form = Ui.mainForm();
            Ui.click(form, "chargeButton");
            PayChannelsForm pay = Ui.find<PayChannelsForm>();
            ComboBox channels = Ui.get<ComboBox>(pay, "payChannelComboBox");
            ComboBox amounts = Ui.get<ComboBox>(pay, "payAmountComboBox");
            Assert.Equal(new[] { "USDT", "卡密", "支付宝扫码", "支付宝网页", "微信扫码", "其他方式" }, channels.Items.Cast<string>());
            Ui.waitFor(() => text(pay, "amountPriceTextBox").Contains("充值50元：短信价格0.09元/条"), "price levels");
            select(pay, "payChannelComboBox", "USDT");
            // One entry per service price level, showing the amount and then the per-text price.
            Assert.Equal(new[] { "10元（0.10元/条）", "50元（0.09元/条）", "100元（0.08元/条）" }, amounts.Items.Cast<string>());
            select(pay, "payAmountComboBox", "50元（0.09元/条）");
            Ui.click(pay, "toPayButton");
            // 50元 is level 2, and the page address carries the account and its password.
            Ui.url("/appweb/usdtPay.html?acct=" + ClientState.acct + "&password=pass123&level=2");
            Ui.close(pay);

            Ui.click(form, "ckVcardNoButton");
            VcardChargeForm vcard = Ui.find<VcardChargeForm>();
            Ui.click(vcard, "chargeButton");
            Ui.message("请填写卡密");
            // The service refuses every key, so only the error path runs, and its text is shown
            // unchanged.
            Ui.type(vcard, "vcardTextBox", "KEY-0001");
            Ui.click(vcard, "chargeButton");
            Assert.Equal("ERROR:卡密 KEY-0001 无效或已被使用", Ui.message("ERROR:"));
        }

        [Fact]
        public void eachPayChannelOpensItsPage()
        {
            MainForm form = Ui.mainForm();
            Ui.click(form, "chargeButton");
            PayChannelsForm pay = Ui.find<PayChannelsForm>();
            var offThread = Ui.offThreadChanges(Ui.get<Button>(pay, "toPayButton"));
            Ui.click(pay, "toPayButton");
            Ui.message("请选择支付方式");
            // Pages are built on officialWebsite, which the service sets to its own address in
            // field 2 of the sign-in reply.
            string site = ClientState.officialWebsite;
            var pages = new Dictionary<string, string>
            {
                { "卡密", site + "vcard.html?level=1&acct=" + ClientState.acct },
                { "支付宝扫码", site + "alipayScanPayPage.html?qrinfo=" },
                { "支付宝网页", site + "alipayWebsitePayPage.html?form=" },
                { "微信扫码", site + "wxScanPayPage.html?qrinfo=" },
                { "其他方式", site + "fpay.html?acct=" + ClientState.acct + "&level=1" },
            };
            foreach (var page in pages)
            {
                select(pay, "payChannelComboBox", page.Key);
                Ui.click(pay, "toPayButton");
                // Each channel first refuses a missing amount, then opens its own page for level 1
                // (10元). The prefix check allows the order data that follows.
                Ui.message("请选择充值金额");
                select(pay, "payAmountComboBox", "10元（0.10元/条）");
                Ui.click(pay, "toPayButton");
                Assert.StartsWith(page.Value, Ui.url(page.Value));
            }
            // The service never marks orders paid, so an order link embedded, escaped, in a scan
            // page still says unpaid.
            Assert.Contains("status%3dunpaid", Ui.url("qrinfo="));
            Assert.Equal(0, offThread());
        }

        [Fact]
        public void webButtonsOpenTheirPages()
        {
            MainForm form = Ui.mainForm();
            // The related-messages page names the current number, so a number must be leased
            // first.
            lease(form);
            string site = ClientState.officialWebsite;
            string acct = ClientState.acct;
            var pages = new Dictionary<string, string>
            {
                { "websiteButton", site },
                { "tutorButton", site + "tutor.html" },
                { "apiButton", site + "api.html" },
                { "lxkfButton", site + "kefu.html" },
                { "incomeToolButton", site + "smtool.html" },
                { "inviteButton", site + "invite.html?inviter=I" + acct + "&acct=" + acct + "&pwd=pass123" },
                { "withdrawButton", site + "appweb/inviteRewardWithdraw.html?acct=" + acct + "&password=pass123" },
                { "recentMsgsButton", site + "recentMsgs.html?acct=" + acct + "&password=pass123" },
                { "relatedMsgsButton", site + "relatedmsgs.html?acct=" + acct + "&phoneNo=13800010001&password=pass123" },
                { "usedMsgButton", site + "usedMsgs.html?acct=" + acct + "&password=pass123" },
                { "pwdButton", site + "resetpwd.html?acct=" },
            };
            int opened = 0;
            foreach (var page in pages)
            {
                Ui.click(form, page.Key);
                // Each click must open exactly one more page, which is found by its position among
                // the opened URLs.
                Ui.waitFor(() => Ui.urls().Length > opened, page.Key + "'s page");
                Assert.StartsWith(page.Value, Ui.urls()[opened++]);
            }
        }

        [Fact]
        public void aPendingComplaintRefundSendsTheUserToTheRefundPage()
        {
            MainForm form = Ui.mainForm();
            lock (Ui.stub)
            {
                // The next refresh reads Y in the complaint flag, and the refresh is then expected
                // to send the user to the refund page with a message.
                Ui.stub.accounts[ClientState.acct].complaining = true;
            }
            Ui.click(form, "refreshButton");
            Ui.message("您投诉的商户同意为您退款");
            Ui.url("complainRevoke.html?acct=" + ClientState.acct + "&password=pass123");
            Ui.click(form, "recentMsgsButton");
            Ui.message("您投诉的商户同意为您退款");
            // Another web button is also diverted, so exactly two pages open and both are the
            // refund page.
            Ui.waitFor(() => Ui.urls().Length == 2, "refund page again");
            Assert.All(Ui.urls(), x => Assert.Contains("complainRevoke.html", x));
        }

        [Fact]
        public void anExpiredSignInIsSignedInAgainAndTheCallRepeated()
        {
            MainForm form = Ui.mainForm();
            setProject(form);
            lock (Ui.stub)
            {
                // Without sessions, the next call meets the service's expired-login error. The
                // client is expected to sign in again silently, repeat the call and show no
                // message.
                Ui.stub.sessions.Clear();
            }
            Ui.click(form, "getNewPhoneNoButton");
            Ui.waitFor(() => text(form, "newPhoneNoTextBox") != "", "number after signing in again");
            // Only the new session from the silent sign-in remains.
            Assert.Single(Ui.stub.sessions);
            Assert.Empty(Ui.shownMessages());

            // signing in again fails: the error is shown and the call is not repeated
            Ui.click(form, "chargeButton");
            PayChannelsForm pay = Ui.find<PayChannelsForm>();
            lock (Ui.stub)
            {
                Ui.stub.sessions.Clear();
                // The silent sign-in now fails on the changed password. Its error must be shown
                // and the original call dropped in the pay, main and project windows alike.
                Ui.stub.accounts[ClientState.acct].password = "changed";
            }
            select(pay, "payChannelComboBox", "支付宝扫码");
            select(pay, "payAmountComboBox", "10元（0.10元/条）");
            Ui.click(pay, "toPayButton");
            Assert.Equal("ERROR:密码错误", Ui.message("ERROR:"));
            // Mono keeps one stack of modal windows for all threads: the message box goes first
            Ui.waitFor(() => !Ui.forms().Any(f => f.GetType().Name == "MessageBoxForm"), "message box closed");
            Ui.close(pay);
            // The earlier clicks on this window are still within the throttle interval, so its
            // click time is cleared.
            notTooFast(form);
            Ui.click(form, "getMsgButton");
            Assert.Equal("ERROR:密码错误", Ui.message("ERROR:"));
            SelectProjectForm projects = Ui.open(() => new SelectProjectForm());
            Ui.type(projects, "projTextBox", "1");
            Ui.click(projects, "searchProjButton");
            Assert.Equal("ERROR:密码错误", Ui.message("ERROR:"));
        }

        [Fact]
        public void mainWindowRefusesMissingProjectOrNumberAndFastClicks()
        {
            MainForm form = Ui.mainForm();
            Button getNewPhoneNo = Ui.get<Button>(form, "getNewPhoneNoButton");
            // Both clicks are queued in one BeginInvoke, so they run back to back on the UI
            // thread. The second is refused as too fast, so a refused click still counts for the
            // throttle.
            form.BeginInvoke((MethodInvoker)(() =>
            {
                getNewPhoneNo.PerformClick();
                getNewPhoneNo.PerformClick();
            }));
            Ui.message("请设置项目");
            Ui.message("请勿频繁点击");
            // Release, block and send each refuse a missing number locally, with their own
            // messages.
            Ui.click(form, "releaseButton");
            Ui.message("无手机号");
            Ui.click(form, "blockButton");
            Ui.message("无手机号");
            Ui.click(form, "sendSmButton");
            Ui.message("请先获取/指定用于发送短信的手机号码");
            // With the throttle cleared and a project set, the only refusal left is the missing
            // number.
            notTooFast(form);
            setProject(form);
            Ui.click(form, "getMsgButton");
            Ui.message("请先获取/填写手机号");
        }

        [Fact]
        public void withNoServerTheMainWindowSaysTheNetworkFailed()
        {
            MainForm form = Ui.mainForm();
            setProject(form);
            lease(form);
            // After the client is pointed at a host that does not answer, release and refresh must
            // both show BaseForm.netErrorMsg.
            Ui.pointAt("127.0.0.1:1");
            Ui.click(form, "releaseButton");
            Assert.Equal(BaseForm.netErrorMsg, Ui.message("网络"));
            Ui.click(form, "refreshButton");
            Assert.Equal(BaseForm.netErrorMsg, Ui.message("网络"));
        }
    }
}
