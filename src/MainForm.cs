/*
 * Main window of a client for a remote service reached through ClientState: the user picks a
 * project, gets a phone number for it, polls for the SMS sent to that number, and can block,
 * release or send from it. Most network actions use the same pattern. Inside Task.Run they change
 * button state through Invoke, call ClientState.getStringData, restore the button, and then branch
 * on the reply: null, an error reply, an expired sign-in (sign in again and repeat), or a normal
 * result. The selected project, channel, fixed number and sending number are ClientState statics
 * shared with the dialogs this form opens, so each dialog writes ClientState and the form reads it
 * back after ShowDialog returns. Nearly every action first calls dealWithComplain, which opens a
 * web page and stops the action while ClientState.complaining is set.
 */
namespace cyberel
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    public class MainForm : BaseForm
    {
        /// <summary>
        /// Suffix shown under each poll reply. It grows by " …" after every normal reply and resets
        /// once longer than 6 characters. Lengths go 2, then 4, then 6, and the next append makes
        /// 8, which resets to 2, so the shown suffix cycles through three sizes.
        /// </summary>
        private string receiveDots = "\n…";
        /// <summary>
        /// Milliseconds since 1970-01-01 of the last click2Fast check, taken from local
        /// DateTime.Now rather than UTC. Setting it to 0 makes the next check pass.
        /// </summary>
        private double lastClickTime;
        /// <summary>
        /// Two-step state for refreshButton: false means the next click refreshes the balance, and
        /// true means the next click offers the manual verification page.
        /// </summary>
        private bool showCkPayPage = false;
        private IContainer components;

        public MainForm()
        {
            this.InitializeComponent();
            // Turns off WinForms cross-thread access checks for the whole process, so the
            // background tasks below can read controls such as newPhoneNoTextBox.Text directly
            // without throwing.
            Control.CheckForIllegalCrossThreadCalls = false;
            // Registers this instance in shared state so code outside the form can reach it.
            ClientState.mainForm = this;
            // Right-click menu on the history list with a single item that shows the selected
            // entry in a message box, since list rows may be too narrow to read.
            ContextMenuStrip strip = new ContextMenuStrip();
            ToolStripMenuItem item = new ToolStripMenuItem("显示");
            item.Click += new EventHandler(showHistoryItem_Click);
            strip.Items.AddRange(new ToolStripItem[] { item });
            this.historyListBox.ContextMenuStrip = strip;
        }

        private void agentButton_Click(object sender, EventArgs e)
        {
            new AgentForm().ShowDialog();
        }

        private void apiButton_Click(object sender, EventArgs e)
        {
            ClientState.openUrl(ClientState.officialWebsite + "api.html");
        }

        private void blockButton_Click(object sender, EventArgs e)
        {
            // A true result means a refund page was opened instead, and the action is dropped.
            if (!this.dealWithComplain())
            {
                if (this.newPhoneNoTextBox.Text == "")
                {
                    MessageBox.Show("无手机号");
                }
                else
                {
                    // The request runs off the UI thread, and control changes go through Invoke.
                    Task.Run(() =>
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.blockButton.Text = "拉黑...";
                            this.blockButton.Enabled = false;
                        }));
                        // Request body is the project id, the phone number and the account,
                        // separated by newlines.
                        string str = ClientState.getStringData("blockPhoneNo", ClientState.projId + "\n" + this.newPhoneNoTextBox.Text + "\n" + ClientState.acct);
                        // The button is restored before the reply is examined, so it comes back
                        // enabled on every outcome, including null.
                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.blockButton.Enabled = true;
                            this.blockButton.Text = "拉黑";
                        }));
                        // Unlike getting numbers or messages, this handler has no sign-in-expiry
                        // branch. Any reply that is not null and not an error is shown as is.
                        if (str == null)
                        {
                            this.showMessageBox(netErrorMsg);
                        }
                        else if (ClientState.error(str))
                        {
                            this.showMessageBox(str);
                        }
                        else
                        {
                            MessageBox.Show(str);
                        }
                    }
                    );
                }
            }
        }

        private void ckVcardNoButton_Click(object sender, EventArgs e)
        {
            new VcardChargeForm().ShowDialog();
        }

        private void ckVcardPayClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        private void chargelinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.chargeButton_Click(sender, e);
        }

        private void showHistoryItem_Click(object sender, EventArgs e)
        {
            // Runs the message box on its own STA thread so the main window stays usable. With no
            // selection, an empty string is shown.
            Thread thread = new Thread(() => MessageBox.Show(this.historyListBox.SelectedItem?.ToString()??""));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        private void copyPhoneNoButton_Click(object sender, EventArgs e)
        {
            if (!ClientState.isEmpty(this.newPhoneNoTextBox.Text))
            {
                // Clipboard.SetText needs an STA thread, so a dedicated STA thread is used. The
                // button keeps its copied text until getNewPhoneNoButton_Click resets it.
                Thread thread = new Thread(() =>
                {
                    Clipboard.SetText(this.newPhoneNoTextBox.Text);
                    this.Invoke(new MethodInvoker(() => this.copyPhoneNoButton.Text = "已复制."));
                }
                );
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }

        /// <summary>
        /// Returns true when the caller must stop. In that case it has told the user about the
        /// refund and opened the refund page with the account and URL-encoded password in the query
        /// string.
        /// </summary>
        private bool dealWithComplain()
        {
            if (!ClientState.complaining)
            {
                return false;
            }
            MessageBox.Show("您投诉的商户同意为您退款，即将打开网页进入退款流程。");
            ClientState.openUrl(ClientState.officialWebsite + "complainRevoke.html?acct=" + ClientState.acct + "&password=" + ClientState.urlEncode(ClientState.password));
            return true;
        }

        private void getMsgButton_Click(object sender, EventArgs e)
        {
            // Runs before every other check, so a required contact-phone dialog can appear even
            // when the click is then refused.
            this.setContactPhone();
            if (!this.dealWithComplain())
            {
                // click2Fast is checked before the input checks and records the time on every
                // call. A click within 2 s of the previous one is refused, and that refused click
                // restarts the 2 s window.
                if (this.click2Fast())
                {
                    MessageBox.Show("请勿频繁点击");
                }
                else if (this.projNameTextBox.Text.Length == 0)
                {
                    MessageBox.Show("请先填写项目名称");
                }
                else if (this.newPhoneNoTextBox.Text.Length == 0)
                {
                    MessageBox.Show("请先获取/填写手机号");
                }
                else
                {
                    Task.Run(() =>
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.msgTextBox.Text = "收取中...";
                            this.getMsgButton.Text = "收取中...";
                            this.getMsgButton.Enabled = false;
                        }));
                        // The request sends the number with the project name, price and id from
                        // ClientState. The check above only looks at the text box, not at
                        // ClientState.projName.
                        string str = ClientState.getStringData("getSmCode", this.newPhoneNoTextBox.Text + "\n" + ClientState.projName + "\n" + ClientState.projPrice + "\n" + ClientState.projId);
                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.getMsgButton.Enabled = true;
                            this.getMsgButton.Text = "收取短信";
                            this.msgTextBox.Text = "点击“收取短信”收取短信验证码";
                        }));
                        if (str == null)
                        {
                            this.showMessageBox(netErrorMsg);
                        }
                        else if (ClientState.error(str))
                        {
                            this.showMessageBox(str);
                        }
                        else if (ClientState.signInExpired(str))
                        {
                            if (!this.errorOrNullMsg(ClientState.signIn(ClientState.acct, ClientState.password)))
                            {
                                this.lastClickTime = 0.0;
                                this.getMsgButton_Click(sender, e);
                            }
                        }
                        else
                        {
                            // The poll reply is shown with the current dots suffix, so repeated
                            // polls show visible progress even when the text is the same.
                            this.Invoke(new MethodInvoker(() => this.msgTextBox.Text = str + "\n\n (" + this.receiveDots + ")"));
                            this.receiveDots = this.receiveDots + " …";
                            if (this.receiveDots.Length > 6)
                            {
                                this.receiveDots = "\n…";
                            }
                            // A reply without the "[尚未收到]" marker is treated as a received
                            // message. It is recorded in the history and the account data is
                            // refreshed.
                            if (!str.Contains("[尚未收到]"))
                            {
                                this.Invoke(new MethodInvoker(() =>
                                {
                                    // Keeps at most 6 rows. With 6 rows, index 5 is removed and
                                    // the new row is inserted at 0, giving 6 again. With 5 rows
                                    // nothing is removed and the list grows to 6.
                                    if (this.historyListBox.Items.Count > 5)
                                    {
                                        this.historyListBox.Items.RemoveAt(5);
                                    }
                                    this.historyListBox.Items.Insert(0, this.newPhoneNoTextBox.Text + "/" + str);
                                    this.historyListBox.SelectedIndex = 0;
                                }));
                                this.refreshFromServer();
                            }
                        }
                    }
                    );
                }
            }
        }

        private void getNewPhoneNoButton_Click(object sender, EventArgs e)
        {
            if (!this.dealWithComplain())
            {
                if (this.click2Fast())
                {
                    MessageBox.Show("请勿频繁点击");
                }
                else if ((this.projNameTextBox.Text.Length == 0) || (ClientState.projId == ""))
                {
                    MessageBox.Show("请设置项目");
                }
                else
                {
                    // Clearing setPhoneNo makes getNewPhoneNo request any number instead of the
                    // one last chosen through setPhoneNoClick.
                    this.copyPhoneNoButton.Text = "复制";
                    ClientState.setPhoneNo = "";
                    this.getNewPhoneNo();
                }
            }
        }

        /// <summary>
        /// Shared by the get-number button and setPhoneNoClick. The second request field is empty
        /// for any number, or holds a specific number when ClientState.setPhoneNo is filled.
        /// </summary>
        private void getNewPhoneNo()
        {
            setContactPhone();
            Task.Run(() =>
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.getNewPhoneNoButton.Text = "获取中...";
                    this.getNewPhoneNoButton.Enabled = false;
                }));
                // Request fields are project id, requested number, region, project name and card
                // type. SelectedItem is non-null only after mainFormShown has filled both combo
                // boxes and selected index 0.
                string str = ClientState.getStringData("getNewPhoneNo", ClientState.projId + "\n" + ClientState.setPhoneNo + "\n" + this.gsdComboBox.SelectedItem.ToString() + "\n" + ClientState.projName + "\n" + this.yysComboBox.SelectedItem.ToString());
                this.Invoke(new MethodInvoker(() =>
                {
                    this.getNewPhoneNoButton.Enabled = true;
                    this.getNewPhoneNoButton.Text = "获取新号码";
                }));
                if (str == null)
                {
                    this.showMessageBox(netErrorMsg);
                }
                else if (ClientState.error(str))
                {
                    this.showMessageBox(str);
                }
                else if (ClientState.signInExpired(str))
                {
                    // Signs in again and repeats the request, clearing lastClickTime first, in the
                    // same way as getMsgButton_Click.
                    if (!this.errorOrNullMsg(ClientState.signIn(ClientState.acct, ClientState.password)))
                    {
                        this.lastClickTime = 0.0;
                        this.getNewPhoneNo();
                    }
                }
                else if (str.Length <= 16)
                {
                    this.Invoke(new MethodInvoker(() => this.newPhoneNoTextBox.Text = str));
                }
                else
                {
                    MessageBox.Show("网络错误请重试");
                }
            }
            );
        }

        private void incomeToolButton_Click(object sender, EventArgs e)
        {
            ClientState.openUrl(ClientState.officialWebsite + "smtool.html");
        }

        /// <summary>
        /// Creates, places and wires every control. The four disabled pictureBox panels are added
        /// after most other controls, which puts them behind those controls as light background
        /// blocks. The channel combo box, its label and its help link start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(MainForm));
            this.getMsgButton = new Button();
            this.label1 = new Label();
            this.projNameTextBox = new TextBox();
            this.newPhoneNoTextBox = new TextBox();
            this.getNewPhoneNoButton = new Button();
            this.label3 = new Label();
            this.blockButton = new Button();
            this.label4 = new Label();
            this.label5 = new Label();
            this.yysComboBox = new ComboBox();
            this.gsdComboBox = new ComboBox();
            this.msgTextBox = new TextBox();
            this.sendSmButton = new Button();
            this.label6 = new Label();
            this.historyListBox = new ListBox();
            this.label8 = new Label();
            this.label9 = new Label();
            this.acctLabel = new Label();
            this.label11 = new Label();
            this.leftAmountLabel = new Label();
            this.lxkfButton = new Button();
            this.websiteButton = new Button();
            this.chargelinkLabel = new LinkLabel();
            this.incomeToolButton = new Button();
            this.inviteButton = new Button();
            this.chargeButton = new Button();
            this.withdrawButton = new Button();
            this.notificationsButton = new Button();
            this.tutorButton = new Button();
            this.apiButton = new Button();
            this.inviteAmountLabel = new Label();
            this.label12 = new Label();
            this.selectProjButton = new Button();
            this.button1 = new Button();
            this.releaseButton = new Button();
            this.relatedMsgsButton = new Button();
            this.recentMsgsButton = new Button();
            this.label2 = new Label();
            this.channelComboBox = new ComboBox();
            this.jiemaChannelLinkLabel = new LinkLabel();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            this.pictureBox4 = new PictureBox();
            this.copyPhoneNoButton = new Button();
            this.label7 = new Label();
            this.smPriceLabel = new Label();
            this.ckVcardNoButton = new Button();
            this.refreshButton = new Button();
            this.usedMsgButton = new Button();
            this.setContactPhoneButton = new Button();
            this.pwdButton = new Button();
            this.label10 = new Label();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            ((ISupportInitialize)this.pictureBox2).BeginInit();
            ((ISupportInitialize)this.pictureBox3).BeginInit();
            ((ISupportInitialize)this.pictureBox4).BeginInit();
            base.SuspendLayout();
            this.getMsgButton.BackColor = Color.DeepSkyBlue;
            this.getMsgButton.FlatStyle = FlatStyle.Flat;
            this.getMsgButton.ForeColor = Color.White;
            this.getMsgButton.Location = new Point(0x79, 0x1a3);
            this.getMsgButton.Name = "getMsgButton";
            this.getMsgButton.Size = new Size(110, 0x1a);
            this.getMsgButton.TabIndex = 0;
            this.getMsgButton.Text = "收取短信";
            this.getMsgButton.UseVisualStyleBackColor = false;
            this.getMsgButton.Click += new EventHandler(this.getMsgButton_Click);
            this.label1.AutoSize = true;
            this.label1.BackColor = SystemColors.ControlLightLight;
            this.label1.Location = new Point(0x2b, 70);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x41, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "项目名称：";
            this.projNameTextBox.BackColor = SystemColors.ControlLightLight;
            this.projNameTextBox.Location = new Point(0x79, 0x42);
            this.projNameTextBox.Name = "projNameTextBox";
            this.projNameTextBox.ReadOnly = true;
            this.projNameTextBox.Size = new Size(0x79, 0x15);
            this.projNameTextBox.TabIndex = 5;
            this.projNameTextBox.Click += new EventHandler(this.onSelectProjButtonClick);
            this.newPhoneNoTextBox.BackColor = SystemColors.ControlLightLight;
            this.newPhoneNoTextBox.Location = new Point(0x79, 0x9b);
            this.newPhoneNoTextBox.MaxLength = 15;
            this.newPhoneNoTextBox.Name = "newPhoneNoTextBox";
            this.newPhoneNoTextBox.ReadOnly = true;
            this.newPhoneNoTextBox.Size = new Size(0x79, 0x15);
            this.newPhoneNoTextBox.TabIndex = 7;
            this.getNewPhoneNoButton.BackColor = Color.DeepSkyBlue;
            this.getNewPhoneNoButton.FlatStyle = FlatStyle.Flat;
            this.getNewPhoneNoButton.ForeColor = Color.White;
            this.getNewPhoneNoButton.Location = new Point(0xf8, 0x99);
            this.getNewPhoneNoButton.Name = "getNewPhoneNoButton";
            this.getNewPhoneNoButton.Size = new Size(0x63, 0x19);
            this.getNewPhoneNoButton.TabIndex = 8;
            this.getNewPhoneNoButton.Text = "获取新号码";
            this.getNewPhoneNoButton.UseVisualStyleBackColor = false;
            this.getNewPhoneNoButton.Click += new EventHandler(this.getNewPhoneNoButton_Click);
            this.label3.AutoSize = true;
            this.label3.BackColor = SystemColors.ControlLightLight;
            this.label3.Location = new Point(0x37, 0x9f);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x35, 12);
            this.label3.TabIndex = 11;
            this.label3.Text = "手机号：";
            this.blockButton.BackColor = Color.DeepSkyBlue;
            this.blockButton.FlatStyle = FlatStyle.Flat;
            this.blockButton.ForeColor = Color.White;
            this.blockButton.Location = new Point(0x253, 0x99);
            this.blockButton.Name = "blockButton";
            this.blockButton.Size = new Size(0x80, 0x19);
            this.blockButton.TabIndex = 13;
            this.blockButton.Text = "拉黑";
            this.blockButton.UseVisualStyleBackColor = false;
            this.blockButton.Click += new EventHandler(this.blockButton_Click);
            this.label4.AutoSize = true;
            this.label4.BackColor = SystemColors.ControlLightLight;
            this.label4.Location = new Point(0x16c, 70);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x35, 12);
            this.label4.TabIndex = 14;
            this.label4.Text = "运营商：";
            this.label5.AutoSize = true;
            this.label5.BackColor = SystemColors.ControlLightLight;
            this.label5.Location = new Point(0x223, 70);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x35, 12);
            this.label5.TabIndex = 15;
            this.label5.Text = "归属地：";
            this.yysComboBox.BackColor = Color.DeepSkyBlue;
            this.yysComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.yysComboBox.FlatStyle = FlatStyle.Flat;
            this.yysComboBox.ForeColor = Color.White;
            this.yysComboBox.FormattingEnabled = true;
            this.yysComboBox.Location = new Point(0x19d, 0x42);
            this.yysComboBox.Name = "yysComboBox";
            this.yysComboBox.Size = new Size(0x7a, 20);
            this.yysComboBox.TabIndex = 0x10;
            this.gsdComboBox.BackColor = Color.DeepSkyBlue;
            this.gsdComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.gsdComboBox.FlatStyle = FlatStyle.Flat;
            this.gsdComboBox.ForeColor = Color.White;
            this.gsdComboBox.FormattingEnabled = true;
            this.gsdComboBox.Location = new Point(0x253, 0x42);
            this.gsdComboBox.Name = "gsdComboBox";
            this.gsdComboBox.Size = new Size(0x80, 20);
            this.gsdComboBox.TabIndex = 0x11;
            this.msgTextBox.Location = new Point(0x79, 270);
            this.msgTextBox.Multiline = true;
            this.msgTextBox.Name = "msgTextBox";
            this.msgTextBox.Size = new Size(0xe2, 0x90);
            this.msgTextBox.TabIndex = 0x12;
            this.msgTextBox.Text = "点击“收取短信”收取短信验证码";
            this.sendSmButton.BackColor = Color.DeepSkyBlue;
            this.sendSmButton.FlatStyle = FlatStyle.Flat;
            this.sendSmButton.ForeColor = Color.White;
            this.sendSmButton.Location = new Point(0xed, 0x1a3);
            this.sendSmButton.Name = "sendSmButton";
            this.sendSmButton.Size = new Size(110, 0x1a);
            this.sendSmButton.TabIndex = 0x13;
            this.sendSmButton.Text = "发送短信";
            this.sendSmButton.UseVisualStyleBackColor = false;
            this.sendSmButton.Click += new EventHandler(this.sendSmButton_Click);
            this.label6.AutoSize = true;
            this.label6.BackColor = SystemColors.ControlLightLight;
            this.label6.Location = new Point(0x2b, 270);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x41, 12);
            this.label6.TabIndex = 20;
            this.label6.Text = "短信内容：";
            this.historyListBox.FormattingEnabled = true;
            this.historyListBox.ItemHeight = 12;
            this.historyListBox.Location = new Point(0x16e, 270);
            this.historyListBox.Name = "historyListBox";
            this.historyListBox.Size = new Size(0x165, 0x88);
            this.historyListBox.TabIndex = 0x15;
            this.label8.AutoSize = true;
            this.label8.BackColor = SystemColors.ControlLightLight;
            this.label8.Location = new Point(0x2b, 0x1ee);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x41, 12);
            this.label8.TabIndex = 0x17;
            this.label8.Text = "账号信息：";
            this.label9.AutoSize = true;
            this.label9.BackColor = SystemColors.ControlLightLight;
            this.label9.Location = new Point(0x76, 0x1ee);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x35, 12);
            this.label9.TabIndex = 0x18;
            this.label9.Text = "用户名：";
            this.acctLabel.AutoSize = true;
            this.acctLabel.BackColor = SystemColors.ControlLightLight;
            this.acctLabel.Location = new Point(0xa3, 0x1ee);
            this.acctLabel.Name = "acctLabel";
            this.acctLabel.Size = new Size(11, 12);
            this.acctLabel.TabIndex = 0x19;
            this.acctLabel.Text = "0";
            this.label11.AutoSize = true;
            this.label11.BackColor = SystemColors.ControlLightLight;
            this.label11.Location = new Point(0x1d2, 0x1ee);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0x29, 12);
            this.label11.TabIndex = 0x1a;
            this.label11.Text = "余额：";
            this.label11.Click += new EventHandler(this.label11_Click);
            this.leftAmountLabel.AutoSize = true;
            this.leftAmountLabel.BackColor = SystemColors.ControlLightLight;
            this.leftAmountLabel.Location = new Point(0x1f3, 0x1ee);
            this.leftAmountLabel.Name = "leftAmountLabel";
            this.leftAmountLabel.Size = new Size(0x1d, 12);
            this.leftAmountLabel.TabIndex = 0x1b;
            this.leftAmountLabel.Text = "0.00";
            this.leftAmountLabel.Click += new EventHandler(this.leftAmountLabel_Click);
            this.lxkfButton.BackColor = Color.DeepSkyBlue;
            this.lxkfButton.FlatStyle = FlatStyle.Flat;
            this.lxkfButton.ForeColor = Color.White;
            this.lxkfButton.Location = new Point(0x79, 0x20d);
            this.lxkfButton.Name = "lxkfButton";
            this.lxkfButton.Size = new Size(0x56, 30);
            this.lxkfButton.TabIndex = 0x1f;
            this.lxkfButton.Text = "联系客服";
            this.lxkfButton.UseVisualStyleBackColor = false;
            this.lxkfButton.Click += new EventHandler(this.lxkfButton_Click);
            this.websiteButton.BackColor = Color.DeepSkyBlue;
            this.websiteButton.FlatStyle = FlatStyle.Flat;
            this.websiteButton.ForeColor = Color.White;
            this.websiteButton.Location = new Point(0x1c4, 0x233);
            this.websiteButton.Name = "websiteButton";
            this.websiteButton.Size = new Size(0x6d, 30);
            this.websiteButton.TabIndex = 0x20;
            this.websiteButton.Text = "官网/升级";
            this.websiteButton.UseVisualStyleBackColor = false;
            this.websiteButton.Click += new EventHandler(this.websiteButton_Click);
            this.chargelinkLabel.AutoSize = true;
            this.chargelinkLabel.BackColor = SystemColors.ControlLightLight;
            this.chargelinkLabel.Font = new Font("宋体", 10f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.chargelinkLabel.Location = new Point(0x254, 493);
            this.chargelinkLabel.Name = "chargelinkLabel";
            this.chargelinkLabel.Size = new Size(0x3f, 14);
            this.chargelinkLabel.TabIndex = 0x22;
            this.chargelinkLabel.TabStop = true;
            this.chargelinkLabel.Text = "充值入口";
            this.chargelinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.chargelinkLabel_LinkClicked);
            this.incomeToolButton.BackColor = Color.Fuchsia;
            this.incomeToolButton.FlatStyle = FlatStyle.Flat;
            this.incomeToolButton.ForeColor = Color.White;
            this.incomeToolButton.Location = new Point(0xe0, 0x233);
            this.incomeToolButton.Name = "incomeToolButton";
            this.incomeToolButton.Size = new Size(0x65, 30);
            this.incomeToolButton.TabIndex = 0x23;
            this.incomeToolButton.Text = "下载赚钱工具";
            this.incomeToolButton.UseVisualStyleBackColor = false;
            this.incomeToolButton.Click += new EventHandler(this.incomeToolButton_Click);
            this.inviteButton.BackColor = Color.Fuchsia;
            this.inviteButton.FlatStyle = FlatStyle.Flat;
            this.inviteButton.ForeColor = Color.White;
            this.inviteButton.Location = new Point(0x253, 0x233);
            this.inviteButton.Name = "inviteButton";
            this.inviteButton.Size = new Size(0x7e, 30);
            this.inviteButton.TabIndex = 0x24;
            this.inviteButton.Text = "推广赚钱";
            this.inviteButton.UseVisualStyleBackColor = false;
            this.inviteButton.Click += new EventHandler(this.inviteButton_Click);
            this.chargeButton.BackColor = Color.DeepSkyBlue;
            this.chargeButton.FlatStyle = FlatStyle.Flat;
            this.chargeButton.ForeColor = Color.White;
            this.chargeButton.Location = new Point(0x253, 0x20d);
            this.chargeButton.Name = "chargeButton";
            this.chargeButton.Size = new Size(0x7e, 30);
            this.chargeButton.TabIndex = 0x25;
            this.chargeButton.Text = "账户充值";
            this.chargeButton.UseVisualStyleBackColor = false;
            this.chargeButton.Click += new EventHandler(this.chargeButton_Click);
            this.withdrawButton.BackColor = Color.DeepSkyBlue;
            this.withdrawButton.FlatStyle = FlatStyle.Flat;
            this.withdrawButton.ForeColor = Color.White;
            this.withdrawButton.Location = new Point(0x154, 0x259);
            this.withdrawButton.Name = "withdrawButton";
            this.withdrawButton.Size = new Size(0xdd, 30);
            this.withdrawButton.TabIndex = 0x26;
            this.withdrawButton.Text = "推广佣金提现";
            this.withdrawButton.UseVisualStyleBackColor = false;
            this.withdrawButton.Click += new EventHandler(this.withdrawButton_Click);
            this.notificationsButton.BackColor = Color.DeepSkyBlue;
            this.notificationsButton.FlatStyle = FlatStyle.Flat;
            this.notificationsButton.ForeColor = Color.White;
            this.notificationsButton.Location = new Point(0x154, 0x233);
            this.notificationsButton.Name = "notificationsButton";
            this.notificationsButton.Size = new Size(0x6a, 30);
            this.notificationsButton.TabIndex = 40;
            this.notificationsButton.Text = "公告";
            this.notificationsButton.UseVisualStyleBackColor = false;
            this.notificationsButton.Click += new EventHandler(this.notificationsButton_Click);
            this.tutorButton.BackColor = Color.DeepSkyBlue;
            this.tutorButton.FlatStyle = FlatStyle.Flat;
            this.tutorButton.ForeColor = Color.White;
            this.tutorButton.Location = new Point(0x79, 0x233);
            this.tutorButton.Name = "tutorButton";
            this.tutorButton.Size = new Size(0x56, 30);
            this.tutorButton.TabIndex = 0x29;
            this.tutorButton.Text = "使用教程";
            this.tutorButton.UseVisualStyleBackColor = false;
            this.tutorButton.Click += new EventHandler(this.tutorButton_Click);
            this.apiButton.BackColor = Color.DeepSkyBlue;
            this.apiButton.FlatStyle = FlatStyle.Flat;
            this.apiButton.ForeColor = Color.White;
            this.apiButton.Location = new Point(0xe0, 0x20d);
            this.apiButton.Name = "apiButton";
            this.apiButton.Size = new Size(0x65, 30);
            this.apiButton.TabIndex = 0x2a;
            this.apiButton.Text = "API对接";
            this.apiButton.UseVisualStyleBackColor = false;
            this.apiButton.Click += new EventHandler(this.apiButton_Click);
            this.inviteAmountLabel.AutoSize = true;
            this.inviteAmountLabel.BackColor = SystemColors.ControlLightLight;
            this.inviteAmountLabel.Location = new Point(0x189, 0x1ee);
            this.inviteAmountLabel.Name = "inviteAmountLabel";
            this.inviteAmountLabel.Size = new Size(0x1d, 12);
            this.inviteAmountLabel.TabIndex = 0x2b;
            this.inviteAmountLabel.Text = "0.00";
            this.label12.AutoSize = true;
            this.label12.BackColor = SystemColors.ControlLightLight;
            this.label12.Location = new Point(0x152, 0x1ee);
            this.label12.Name = "label12";
            this.label12.Size = new Size(0x41, 12);
            this.label12.TabIndex = 0x2c;
            this.label12.Text = "推广佣金：";
            this.selectProjButton.BackColor = Color.DeepSkyBlue;
            this.selectProjButton.FlatStyle = FlatStyle.Flat;
            this.selectProjButton.ForeColor = Color.White;
            this.selectProjButton.Location = new Point(0xf8, 0x40);
            this.selectProjButton.Name = "selectProjButton";
            this.selectProjButton.Size = new Size(0x62, 0x19);
            this.selectProjButton.TabIndex = 0;
            this.selectProjButton.Text = "设置项目";
            this.selectProjButton.UseVisualStyleBackColor = false;
            this.selectProjButton.Click += new EventHandler(this.onSelectProjButtonClick);
            this.button1.BackColor = Color.DeepSkyBlue;
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.ForeColor = Color.White;
            this.button1.Location = new Point(0x16d, 0x99);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x70, 0x19);
            this.button1.TabIndex = 0x2e;
            this.button1.Text = "指定手机号";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.setPhoneNoClick);
            this.releaseButton.BackColor = Color.DeepSkyBlue;
            this.releaseButton.FlatStyle = FlatStyle.Flat;
            this.releaseButton.ForeColor = Color.White;
            this.releaseButton.Location = new Point(0x1e3, 0x99);
            this.releaseButton.Name = "releaseButton";
            this.releaseButton.Size = new Size(0x62, 0x19);
            this.releaseButton.TabIndex = 0x2f;
            this.releaseButton.Text = "释放";
            this.releaseButton.UseVisualStyleBackColor = false;
            this.releaseButton.Click += new EventHandler(this.onReleaseClick);
            this.relatedMsgsButton.BackColor = Color.DeepSkyBlue;
            this.relatedMsgsButton.FlatStyle = FlatStyle.Flat;
            this.relatedMsgsButton.ForeColor = Color.White;
            this.relatedMsgsButton.Location = new Point(0x16e, 0xb6);
            this.relatedMsgsButton.Name = "relatedMsgsButton";
            this.relatedMsgsButton.Size = new Size(0xd7, 0x19);
            this.relatedMsgsButton.TabIndex = 50;
            this.relatedMsgsButton.Text = "查看号码相关所有短信";
            this.relatedMsgsButton.UseVisualStyleBackColor = false;
            this.relatedMsgsButton.Click += new EventHandler(this.relatedMsgsButton_Click);
            this.recentMsgsButton.BackColor = Color.DeepSkyBlue;
            this.recentMsgsButton.FlatStyle = FlatStyle.Flat;
            this.recentMsgsButton.ForeColor = Color.White;
            this.recentMsgsButton.Location = new Point(0x253, 0xb6);
            this.recentMsgsButton.Name = "recentMsgsButton";
            this.recentMsgsButton.Size = new Size(0x80, 0x19);
            this.recentMsgsButton.TabIndex = 0x33;
            this.recentMsgsButton.Text = "浏览短信库";
            this.recentMsgsButton.UseVisualStyleBackColor = false;
            this.recentMsgsButton.Click += new EventHandler(this.recentMsgsButton_Click);
            this.label2.AutoSize = true;
            this.label2.BackColor = SystemColors.ControlLightLight;
            this.label2.Location = new Point(0x2b, 0x25);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x41, 12);
            this.label2.TabIndex = 0x34;
            this.label2.Text = "收发通道：";
            this.label2.Visible = false;
            this.channelComboBox.BackColor = Color.DeepSkyBlue;
            this.channelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.channelComboBox.FlatStyle = FlatStyle.Flat;
            this.channelComboBox.ForeColor = Color.White;
            this.channelComboBox.FormattingEnabled = true;
            this.channelComboBox.Location = new Point(0x79, 0x21);
            this.channelComboBox.Name = "channelComboBox";
            this.channelComboBox.Size = new Size(0x79, 20);
            this.channelComboBox.TabIndex = 0x35;
            this.channelComboBox.Visible = false;
            this.channelComboBox.SelectedIndexChanged += new EventHandler(this.onChannelChange);
            this.jiemaChannelLinkLabel.AutoSize = true;
            this.jiemaChannelLinkLabel.BackColor = SystemColors.ControlLightLight;
            this.jiemaChannelLinkLabel.Location = new Point(0xf8, 0x25);
            this.jiemaChannelLinkLabel.Name = "jiemaChannelLinkLabel";
            this.jiemaChannelLinkLabel.Size = new Size(0x59, 12);
            this.jiemaChannelLinkLabel.TabIndex = 0x36;
            this.jiemaChannelLinkLabel.TabStop = true;
            this.jiemaChannelLinkLabel.Text = "如何选择通道？";
            this.jiemaChannelLinkLabel.Visible = false;
            this.jiemaChannelLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.jiemaChannelLinkLabel_LinkClicked);
            this.pictureBox1.BackColor = SystemColors.ControlLightLight;
            this.pictureBox1.Enabled = false;
            this.pictureBox1.Location = new Point(20, 0x1d6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x2e1, 0xb9);
            this.pictureBox1.TabIndex = 0x37;
            this.pictureBox1.TabStop = false;
            this.pictureBox2.BackColor = SystemColors.ControlLightLight;
            this.pictureBox2.Enabled = false;
            this.pictureBox2.Location = new Point(20, 0xf9);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(0x2e1, 0xd4);
            this.pictureBox2.TabIndex = 0x38;
            this.pictureBox2.TabStop = false;
            this.pictureBox3.BackColor = SystemColors.ControlLightLight;
            this.pictureBox3.Enabled = false;
            this.pictureBox3.Location = new Point(20, 0x79);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(0x2e1, 0x77);
            this.pictureBox3.TabIndex = 0x39;
            this.pictureBox3.TabStop = false;
            this.pictureBox4.BackColor = SystemColors.ControlLightLight;
            this.pictureBox4.Enabled = false;
            this.pictureBox4.Location = new Point(20, 12);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new Size(0x2e1, 100);
            this.pictureBox4.TabIndex = 0x3a;
            this.pictureBox4.TabStop = false;
            this.copyPhoneNoButton.BackColor = Color.DeepSkyBlue;
            this.copyPhoneNoButton.FlatStyle = FlatStyle.Flat;
            this.copyPhoneNoButton.ForeColor = Color.White;
            this.copyPhoneNoButton.Location = new Point(0xf8, 0xb6);
            this.copyPhoneNoButton.Name = "copyPhoneNoButton";
            this.copyPhoneNoButton.Size = new Size(0x63, 0x19);
            this.copyPhoneNoButton.TabIndex = 0x3b;
            this.copyPhoneNoButton.Text = "复制";
            this.copyPhoneNoButton.UseVisualStyleBackColor = false;
            this.copyPhoneNoButton.Click += new EventHandler(this.copyPhoneNoButton_Click);
            this.label7.AutoSize = true;
            this.label7.BackColor = SystemColors.ControlLightLight;
            this.label7.Location = new Point(0x1e2, 0x21);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x59, 12);
            this.label7.TabIndex = 60;
            this.label7.Text = "当前短信价格：";
            this.smPriceLabel.AutoSize = true;
            this.smPriceLabel.BackColor = SystemColors.ControlLightLight;
            this.smPriceLabel.Location = new Point(0x234, 0x21);
            this.smPriceLabel.Name = "smPriceLabel";
            this.smPriceLabel.Size = new Size(0x47, 12);
            this.smPriceLabel.TabIndex = 0x3d;
            this.smPriceLabel.Text = "0.09元/条起";
            this.ckVcardNoButton.BackColor = Color.DeepSkyBlue;
            this.ckVcardNoButton.FlatStyle = FlatStyle.Flat;
            this.ckVcardNoButton.ForeColor = Color.White;
            this.ckVcardNoButton.Location = new Point(0x253, 0x259);
            this.ckVcardNoButton.Name = "ckVcardNoButton";
            this.ckVcardNoButton.Size = new Size(0x7e, 30);
            this.ckVcardNoButton.TabIndex = 0x3f;
            this.ckVcardNoButton.Text = "卡密充值验证";
            this.ckVcardNoButton.UseVisualStyleBackColor = false;
            this.ckVcardNoButton.Click += new EventHandler(this.ckVcardNoButton_Click);
            this.refreshButton.BackColor = Color.DeepSkyBlue;
            this.refreshButton.FlatStyle = FlatStyle.Flat;
            this.refreshButton.ForeColor = Color.White;
            this.refreshButton.Location = new Point(0x154, 0x20d);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new Size(0xdd, 30);
            this.refreshButton.TabIndex = 0x40;
            this.refreshButton.Text = "充值未到账？点此刷新余额";
            this.refreshButton.UseVisualStyleBackColor = false;
            this.refreshButton.Click += new EventHandler(this.refreshButton_Click);
            this.usedMsgButton.BackColor = Color.DeepSkyBlue;
            this.usedMsgButton.FlatStyle = FlatStyle.Flat;
            this.usedMsgButton.ForeColor = Color.White;
            this.usedMsgButton.Location = new Point(0x16d, 0x19f);
            this.usedMsgButton.Name = "usedMsgButton";
            this.usedMsgButton.Size = new Size(0x166, 30);
            this.usedMsgButton.TabIndex = 0x41;
            this.usedMsgButton.Text = "查看短信记录";
            this.usedMsgButton.UseVisualStyleBackColor = false;
            this.usedMsgButton.Click += new EventHandler(this.usedMsgButton_Click);
            this.setContactPhoneButton.BackColor = Color.DeepSkyBlue;
            this.setContactPhoneButton.FlatAppearance.BorderColor = Color.FromArgb(0xc0, 0xc0, 0xff);
            this.setContactPhoneButton.FlatStyle = FlatStyle.Flat;
            this.setContactPhoneButton.ForeColor = Color.White;
            this.setContactPhoneButton.Location = new Point(0xe0, 0x259);
            this.setContactPhoneButton.Name = "setContactPhoneButton";
            this.setContactPhoneButton.Size = new Size(0x65, 30);
            this.setContactPhoneButton.TabIndex = 0x42;
            this.setContactPhoneButton.Text = "设置联系方式";
            this.setContactPhoneButton.UseVisualStyleBackColor = false;
            this.setContactPhoneButton.Click += new EventHandler(this.setContactPhoneButton_Click);
            this.pwdButton.BackColor = Color.DeepSkyBlue;
            this.pwdButton.FlatAppearance.BorderColor = Color.FromArgb(0xc0, 0xc0, 0xff);
            this.pwdButton.FlatStyle = FlatStyle.Flat;
            this.pwdButton.ForeColor = Color.White;
            this.pwdButton.Location = new Point(0x79, 0x259);
            this.pwdButton.Name = "pwdButton";
            this.pwdButton.Size = new Size(0x56, 30);
            this.pwdButton.TabIndex = 0x43;
            this.pwdButton.Text = "修改密码";
            this.pwdButton.UseVisualStyleBackColor = false;
            this.pwdButton.Click += new EventHandler(this.pwdButton_Click);
            this.label10.AutoSize = true;
            this.label10.BackColor = SystemColors.Control;
            this.label10.ForeColor = SystemColors.MenuHighlight;
            this.label10.Location = new Point(0x284, 0x21);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x4d, 12);
            this.label10.TabIndex = 0x44;
            this.label10.Text = "查看价格说明";
            this.label10.Click += new EventHandler(this.label10_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.DeepSkyBlue;
            base.ClientSize = new Size(0x309, 0x2a9);
            base.Controls.Add(this.label10);
            base.Controls.Add(this.pwdButton);
            base.Controls.Add(this.setContactPhoneButton);
            base.Controls.Add(this.usedMsgButton);
            base.Controls.Add(this.refreshButton);
            base.Controls.Add(this.ckVcardNoButton);
            base.Controls.Add(this.smPriceLabel);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.copyPhoneNoButton);
            base.Controls.Add(this.recentMsgsButton);
            base.Controls.Add(this.relatedMsgsButton);
            base.Controls.Add(this.historyListBox);
            base.Controls.Add(this.releaseButton);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.selectProjButton);
            base.Controls.Add(this.inviteAmountLabel);
            base.Controls.Add(this.label12);
            base.Controls.Add(this.apiButton);
            base.Controls.Add(this.tutorButton);
            base.Controls.Add(this.notificationsButton);
            base.Controls.Add(this.withdrawButton);
            base.Controls.Add(this.chargeButton);
            base.Controls.Add(this.inviteButton);
            base.Controls.Add(this.incomeToolButton);
            base.Controls.Add(this.websiteButton);
            base.Controls.Add(this.lxkfButton);
            base.Controls.Add(this.leftAmountLabel);
            base.Controls.Add(this.label11);
            base.Controls.Add(this.acctLabel);
            base.Controls.Add(this.label9);
            base.Controls.Add(this.label8);
            base.Controls.Add(this.sendSmButton);
            base.Controls.Add(this.msgTextBox);
            base.Controls.Add(this.gsdComboBox);
            base.Controls.Add(this.yysComboBox);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.blockButton);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.getNewPhoneNoButton);
            base.Controls.Add(this.newPhoneNoTextBox);
            base.Controls.Add(this.projNameTextBox);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.getMsgButton);
            base.Controls.Add(this.pictureBox4);
            base.Controls.Add(this.pictureBox3);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.pictureBox2);
            base.Controls.Add(this.chargelinkLabel);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.jiemaChannelLinkLabel);
            base.Controls.Add(this.channelComboBox);
            base.Controls.Add(this.label2);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon)manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.Name = "MainForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "D1软测收发工具";
            base.FormClosing += new FormClosingEventHandler(this.MainFormClosing);
            base.Load += new EventHandler(this.MainForm_Load);
            base.Shown += new EventHandler(this.mainFormShown);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            ((ISupportInitialize)this.pictureBox2).EndInit();
            ((ISupportInitialize)this.pictureBox3).EndInit();
            ((ISupportInitialize)this.pictureBox4).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Opens the invite page with the invite code, account and URL-encoded password. Unlike
        /// most actions, it has no complaint check.
        /// </summary>
        private void inviteButton_Click(object sender, EventArgs e)
        {
            ClientState.openUrl(ClientState.officialWebsite + "invite.html?inviter=" + ClientState.inviteCode + "&acct=" + ClientState.acct + "&pwd=" + ClientState.urlEncode(ClientState.password));
        }

        private void withdrawButton_Click(object sender, EventArgs e)
        {
            ClientState.openUrl(ClientState.officialWebsite + "appweb/inviteRewardWithdraw.html?acct=" + ClientState.acct + "&password=" + ClientState.urlEncode(ClientState.password));
        }

        private void jiemaChannelLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!this.dealWithComplain())
            {
                MessageBox.Show("不一样的项目接收情况不一样，可以 通道1 和 通道2 都试试，对比一下，自己根据体验和情况做选择，哪个体验好选哪个。");
            }
        }

        private void label10_Click(object sender, EventArgs e)
        {
            this.showMessageBox("价格说明请见充值界面");
        }

        private void label11_Click(object sender, EventArgs e)
        {
        }

        private void leftAmountLabel_Click(object sender, EventArgs e)
        {
        }

        private void lxkfButton_Click(object sender, EventArgs e)
        {
            ClientState.openUrl(ClientState.officialWebsite + "kefu.html");
        }

        /// <summary>
        /// Combo boxes are filled on Shown, and index 0 is selected in each, so getNewPhoneNo
        /// always finds a selected item. Setting the channel index from -1 to 0 raises
        /// SelectedIndexChanged, so onChannelChange runs here and clears the project. After that,
        /// labels are refreshed, required contact dialogs are shown modally, and notifications are
        /// fetched.
        /// </summary>
        private void mainFormShown(object sender, EventArgs e)
        {
            this.yysComboBox.Items.Add("--全部--");
            this.yysComboBox.Items.Add("实卡");
            this.yysComboBox.Items.Add("虚拟卡");
            this.yysComboBox.SelectedIndex = 0;
            this.gsdComboBox.Items.Add("--全部--");
            this.gsdComboBox.Items.Add("北京");
            this.gsdComboBox.Items.Add("天津");
            this.gsdComboBox.Items.Add("上海");
            this.gsdComboBox.Items.Add("重庆");
            this.gsdComboBox.Items.Add("河北");
            this.gsdComboBox.Items.Add("山西");
            this.gsdComboBox.Items.Add("辽宁");
            this.gsdComboBox.Items.Add("吉林");
            this.gsdComboBox.Items.Add("黑龙江");
            this.gsdComboBox.Items.Add("江苏");
            this.gsdComboBox.Items.Add("浙江");
            this.gsdComboBox.Items.Add("安徽");
            this.gsdComboBox.Items.Add("福建");
            this.gsdComboBox.Items.Add("江西");
            this.gsdComboBox.Items.Add("山东");
            this.gsdComboBox.Items.Add("河南");
            this.gsdComboBox.Items.Add("湖北");
            this.gsdComboBox.Items.Add("湖南");
            this.gsdComboBox.Items.Add("广东");
            this.gsdComboBox.Items.Add("海南");
            this.gsdComboBox.Items.Add("四川");
            this.gsdComboBox.Items.Add("贵州");
            this.gsdComboBox.Items.Add("云南");
            this.gsdComboBox.Items.Add("陕西");
            this.gsdComboBox.Items.Add("甘肃");
            this.gsdComboBox.Items.Add("青海");
            this.gsdComboBox.Items.Add("内蒙古");
            this.gsdComboBox.Items.Add("广西");
            this.gsdComboBox.Items.Add("西藏");
            this.gsdComboBox.Items.Add("宁夏");
            this.gsdComboBox.Items.Add("新疆");
            this.gsdComboBox.SelectedIndex = 0;
            // These two placeholder rows count toward the 6-row limit, so they are removed from
            // index 5 as new messages push them down.
            this.historyListBox.Items.Add("暂无短信记录。(右击显示)");
            this.historyListBox.Items.Add("新接收的短信将被临时记录在这里。(右击显示)");
            this.historyListBox.SelectedIndex = 0;
            this.channelComboBox.Items.Add("通道1");
            this.channelComboBox.Items.Add("通道2");
            this.channelComboBox.SelectedIndex = 0;
            this.refreshUI();
            this.setContactWay();
            this.showNotifications();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
        }

        private void MainFormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the window ends the whole process, including any background tasks or dialogs
            // still running on other threads.
            Process.GetCurrentProcess().Kill();
        }

        private void notificationsButton_Click(object sender, EventArgs e)
        {
            this.showNotifications();
        }

        /// <summary>
        /// Stores the channel index and updates the price label. For channel 1, every '起' is
        /// replaced by a space, the text is trimmed and one '起' is appended. For example,
        /// "0.09元/条起" becomes "0.09元/条 ", then "0.09元/条", then "0.09元/条起". The project and number
        /// are then cleared, so a project must be selected again for the new channel.
        /// </summary>
        private void onChannelChange(object sender, EventArgs e)
        {
            ClientState.channel = this.channelComboBox.SelectedIndex;
            if (ClientState.channel == 0)
            {
                this.smPriceLabel.Text = ClientState.smPrice;
            }
            if (ClientState.channel == 1)
            {
                this.smPriceLabel.Text = ClientState.smPrice.Replace('起', ' ').Trim() + "起";
            }
            ClientState.projId = "";
            ClientState.projName = "";
            ClientState.projPrice = "";
            this.projNameTextBox.Text = "";
            this.newPhoneNoTextBox.Text = "";
        }

        private void onReleaseClick(object sender, EventArgs e)
        {
            if (!this.dealWithComplain())
            {
                if (this.newPhoneNoTextBox.Text == "")
                {
                    MessageBox.Show("无手机号");
                }
                else
                {
                    // Same request pattern as blocking, but for the releasePhoneNo action, with
                    // the same project id, number and account fields.
                    Task.Run(() =>
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.releaseButton.Text = "释放...";
                            this.releaseButton.Enabled = false;
                        }));
                        string str = ClientState.getStringData("releasePhoneNo", ClientState.projId + "\n" + this.newPhoneNoTextBox.Text + "\n" + ClientState.acct);
                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.releaseButton.Enabled = true;
                            this.releaseButton.Text = "释放";
                        }));
                        if (str == null)
                        {
                            this.showMessageBox(netErrorMsg);
                        }
                        else if (ClientState.error(str))
                        {
                            this.showMessageBox(str);
                        }
                        else
                        {
                            MessageBox.Show(str);
                        }
                    }
                    );
                }
            }
        }

        private void onSelectProjButtonClick(object sender, EventArgs e)
        {
            this.setContactPhone();
            if (!this.dealWithComplain())
            {
                if (ClientState.channel == 0)
                {
                    new SelectProjectForm().ShowDialog();
                }
                else
                {
                    new SelectProjectForm().ShowDialog();
                }
                // Reads back the project chosen in the dialog and clears the number, since the
                // shown number belonged to the previous project.
                this.projNameTextBox.Text = ClientState.projName;
                this.newPhoneNoTextBox.Text = "";
            }
        }

        /// <summary>
        /// Copies account, balance, reward and price from ClientState into the labels on the UI
        /// thread, then checks the complaint state.
        /// </summary>
        public void refreshUI()
        {
            Task.Run(() =>
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.acctLabel.Text = ClientState.acct;
                    this.leftAmountLabel.Text = ClientState.leftAmount;
                    this.inviteAmountLabel.Text = ClientState.reward;
                    this.smPriceLabel.Text = ClientState.smPrice;
                }));
                this.dealWithComplain();
            }
            );
        }

        /// <summary>
        /// Shows progress text on refreshButton while ClientState.refreshFromServer runs on a
        /// worker thread.
        /// </summary>
        private void refreshFromServer()
        {
            Task.Run(() =>
            {
                this.Invoke(new MethodInvoker(() => this.refreshButton.Text = "刷新..."));
                ClientState.refreshFromServer();
                this.Invoke(new MethodInvoker(() => this.refreshButton.Text = "充值未到账？点此刷新"));
            }
            );
        }

        private void refreshAcctLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// Returns true when called within 2000 ms of the previous call. For example, with last =
        /// 10000 and now = 11500, the gap is 1500, so the result is true and last becomes 11500.
        /// With last = 0 the gap is huge, so the result is false.
        /// </summary>
        private bool click2Fast()
        {
            bool flag = false;
            TimeSpan span = DateTime.Now - new DateTime(1970, 1, 1);
            if ((span.TotalMilliseconds - this.lastClickTime) < 2000.0)
            {
                flag = true;
            }
            this.lastClickTime = span.TotalMilliseconds;
            return flag;
        }

        /// <summary>
        /// First click refreshes and then sets showCkPayPage. The next click asks whether to open
        /// the manual payment verification page and then resets. The flag is set only after the
        /// refresh finishes, so a click during a refresh starts another refresh.
        /// </summary>
        private void refreshButton_Click(object sender, EventArgs e)
        {
            if (this.showCkPayPage)
            {
                if (MessageBox.Show("如果仍未到账，可以进行手动验证，验证通过即可到账，是否打开手动验证界面进行手动验证？", "多次刷新未到账？", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ClientState.openUrl(ClientState.officialWebsite + "appweb/ckPayBill.html");
                }
                this.refreshButton.Text = "充值未到账？点击刷新余额";
                this.showCkPayPage = false;
            }
            else
            {
                Task.Run(() =>
                {
                    this.Invoke(new MethodInvoker(() => this.refreshButton.Text = "刷新中请等待..."));
                    ClientState.refreshFromServer();
                    this.Invoke(new MethodInvoker(() => this.refreshButton.Text = "仍未到账？请再次点击刷新"));
                    this.showCkPayPage = true;
                }
                );
            }
        }

        private void refreshDataButton_Click(object sender, EventArgs e)
        {
        }

        private void recentMsgsButton_Click(object sender, EventArgs e)
        {
            if (!this.dealWithComplain())
            {
                ClientState.openUrl(ClientState.officialWebsite + "recentMsgs.html?acct=" + ClientState.acct + "&password=" + ClientState.urlEncode(ClientState.password));
            }
        }

        private void relatedMsgsButton_Click(object sender, EventArgs e)
        {
            if (!this.dealWithComplain())
            {
                if (ClientState.isEmpty(this.newPhoneNoTextBox.Text))
                {
                    MessageBox.Show("请获取手机号");
                }
                else
                {
                    ClientState.openUrl(ClientState.officialWebsite + "relatedmsgs.html?acct=" + ClientState.acct + "&phoneNo=" + this.newPhoneNoTextBox.Text + "&password=" + ClientState.urlEncode(ClientState.password));
                }
            }
        }

        /// <summary>
        /// The number is passed to SendMsgForm through ClientState.useSendPhoneNo.
        /// </summary>
        private void sendSmButton_Click(object sender, EventArgs e)
        {
            setContactPhone();
            if (!this.dealWithComplain())
            {
                if (this.newPhoneNoTextBox.Text == "")
                {
                    MessageBox.Show("请先获取/指定用于发送短信的手机号码");
                }
                else
                {
                    ClientState.useSendPhoneNo = this.newPhoneNoTextBox.Text;
                    new SendMsgForm().ShowDialog();
                }
            }
        }

        /// <summary>
        /// Opens the contact dialog modally when the account still needs a contact phone. Action
        /// handlers call it first.
        /// </summary>
        private void setContactPhone()
        {
            if (ClientState.needSetContactPhone)
            {
                new SetContactPhoneForm().ShowDialog();
            }
        }

        /// <summary>
        /// Unlike setContactWay, this always shows both dialogs in turn, email first and then
        /// phone, whatever the flags say.
        /// </summary>
        private void setContactPhoneButton_Click(object sender, EventArgs e)
        {
            SetContactPhoneForm form = new SetContactPhoneForm();
            form.setType("needSetEmail");
            form.ShowDialog();
            SetContactPhoneForm form2 = new SetContactPhoneForm();
            form2.setType("needSetContactPhone");
            form2.ShowDialog();
        }

        /// <summary>
        /// Shows only the dialogs whose ClientState flag is set, email before phone.
        /// </summary>
        private void setContactWay()
        {
            if (ClientState.needSetEmail)
            {
                SetContactPhoneForm form = new SetContactPhoneForm();
                form.setType("needSetEmail");
                form.ShowDialog();
            }
            if (ClientState.needSetContactPhone)
            {
                SetContactPhoneForm form2 = new SetContactPhoneForm();
                form2.setType("needSetContactPhone");
                form2.ShowDialog();
            }
        }

        /// <summary>
        /// setPhoneNo is cleared before the dialog, so cancelling leaves it empty and nothing
        /// happens. A filled value is shown and then requested through getNewPhoneNo.
        /// </summary>
        private void setPhoneNoClick(object sender, EventArgs e)
        {
            if (!this.dealWithComplain())
            {
                if ((this.projNameTextBox.Text.Length == 0) || (ClientState.projId == ""))
                {
                    MessageBox.Show("请设置项目");
                }
                else
                {
                    ClientState.setPhoneNo = "";
                    new SetPhoneNoForm().ShowDialog();
                    if (ClientState.setPhoneNo != "")
                    {
                        this.newPhoneNoTextBox.Text = ClientState.setPhoneNo;
                        this.getNewPhoneNo();
                    }
                }
            }
        }

        private void smPriceLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!this.dealWithComplain())
            {
                MessageBox.Show("价格不统一，根据充值金额大小决定，详情请见充值页面。");
            }
        }

        private void tutorButton_Click(object sender, EventArgs e)
        {
            ClientState.openUrl(ClientState.officialWebsite + "tutor.html");
        }

        private void usedMsgButton_Click(object sender, EventArgs e)
        {
            if (!this.dealWithComplain())
            {
                ClientState.openUrl(ClientState.officialWebsite + "usedMsgs.html?acct=" + ClientState.acct + "&password=" + ClientState.urlEncode(ClientState.password));
            }
        }

        private void videoTutorButton_Click(object sender, EventArgs e)
        {
        }

        private void websiteButton_Click(object sender, EventArgs e)
        {
            ClientState.openUrl(ClientState.officialWebsite);
        }

        /// <summary>
        /// Fetches notifications off the UI thread. An empty reply or one starting with "ERROR:"
        /// shows nothing, and any exception is swallowed, so notification problems never reach the
        /// user.
        /// </summary>
        private void showNotifications()
        {
            Task.Run(() =>
            {
                try
                {
                    String notifications = ClientState.getStringData("getNotificationsZc", "");
                    if (ClientState.isEmpty(notifications) || notifications.StartsWith("ERROR:"))
                    {
                        return;
                    }
                    NotificationsForm form = new NotificationsForm();
                    form.notifications = notifications;
                    form.ShowDialog();
                }
                catch (Exception)
                {
                }
            }
           );
        }

        /// <summary>
        /// Two requests must both succeed before the payment dialog opens: first the pay channels,
        /// then the price-level description. A failure on the second returns silently. The channels
        /// reply is split into one entry per line, and the account is refreshed after the dialog
        /// closes.
        /// </summary>
        private void chargeButton_Click(object sender, EventArgs e)
        {
            Task.Run(() =>
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.chargelinkLabel.Text = "加载中...";
                    this.chargeButton.Text = "加载信息...";
                }));
                string payChannels = ClientState.getStringData("getPayChannelsWin", ClientState.acct);
                this.Invoke(new MethodInvoker(() =>
                {
                    this.chargeButton.Text = "账户充值";
                    this.chargelinkLabel.Text = "充值";
                }));
                if (payChannels == null)
                {
                    this.showMessageBox(netErrorMsg);
                }
                else if (ClientState.error(payChannels))
                {
                    this.showMessageBox(payChannels);
                }
                else if (ClientState.signInExpired(payChannels))
                {
                    // On an expired sign-in, the client signs in again and replays the whole
                    // handler. It has no click2Fast guard.
                    if (!this.errorOrNullMsg(ClientState.signIn(ClientState.acct, ClientState.password)))
                    {
                        this.chargeButton_Click(sender, e);
                    }
                }
                else
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.chargelinkLabel.Text = "加载中...";
                        this.chargeButton.Text = "加载信息...";
                    }));
                    string priceLevelDesc = ClientState.getStringData("getSmPriceLevelDesc", ClientState.acct);
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.chargeButton.Text = "账户充值";
                        this.chargelinkLabel.Text = "充值";
                    }));
                    if (priceLevelDesc == null)
                    {
                        return;
                    }
                    if (ClientState.error(priceLevelDesc))
                    {
                        return;
                    }
                    PayChannelsForm f = new PayChannelsForm();
                    f.smPriceLevelDesc = priceLevelDesc;
                    f.payChannels = payChannels.Split('\n');
                    f.ShowDialog();
                    this.refreshFromServer();
                }
            }
            );
        }

        private void pwdButton_Click(object sender, EventArgs e)
        {
            // Uses the getAcct and getPassword accessors rather than the fields used elsewhere,
            // and URL-encodes the password into the query string.
            ClientState.openUrl(ClientState.officialWebsite + "resetpwd.html?acct=" + ClientState.getAcct() + "&pwd=" + ClientState.urlEncode(ClientState.getPassword()));
        }

        private Button getMsgButton;
        private Label label1;
        public TextBox projNameTextBox;
        private TextBox newPhoneNoTextBox;
        private Button getNewPhoneNoButton;
        private Label label3;
        private Button blockButton;
        private Label label4;
        private Label label5;
        private ComboBox yysComboBox;
        private ComboBox gsdComboBox;
        private TextBox msgTextBox;
        private Button sendSmButton;
        private Label label6;
        private ListBox historyListBox;
        private Label label8;
        private Label label9;
        private Label acctLabel;
        private Label label11;
        private Label leftAmountLabel;
        private Button lxkfButton;
        private Button websiteButton;
        private LinkLabel chargelinkLabel;
        private Button incomeToolButton;
        private Button inviteButton;
        private Button chargeButton;
        private Button withdrawButton;
        private Button notificationsButton;
        private Button tutorButton;
        private Button apiButton;
        private Label inviteAmountLabel;
        private Label label12;
        private Button selectProjButton;
        private Button button1;
        private Button releaseButton;
        private Button relatedMsgsButton;
        private Button recentMsgsButton;
        private Label label2;
        private ComboBox channelComboBox;
        private LinkLabel jiemaChannelLinkLabel;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private Button copyPhoneNoButton;
        private Label label7;
        private Label smPriceLabel;
        private Button ckVcardNoButton;
        private Button refreshButton;
        private Button usedMsgButton;
        private Button setContactPhoneButton;
        private Button pwdButton;
        private Label label10;
    }
}
