/*
 * Lets the user search projects by name, pick one and store it in ClientState. onSearchClick
 * throttles clicks and queries getProjs on a worker task. If the session has expired it signs in
 * again and repeats the search; otherwise it parses the reply into parallel arrays and combo box
 * entries. onSetProjButtonClick copies the chosen entry into ClientState and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;

namespace cyberel
{
    public class SelectProjectForm : Form
    {
        /// <summary>
        /// Parallel arrays that share indexes with projsComboBox items; they are rebuilt on each
        /// successful search and are null until the first one.
        /// </summary>
        private string[] projIds;
        private string[] projNames;
        private string[] projPrices;
        private string[] cardTypes;
        private string[] ioTypes;
        /// <summary>
        /// Local-clock milliseconds since 1970 at the last search click, read and updated by
        /// click2Fast; zero lets the next click through.
        /// </summary>
        private double lastClickTime = 0;
        private IContainer components = null;

        private TextBox projTextBox;
        private Button searchProjButton;
        private Button setProjButton;
        private Label label1;
        private LinkLabel projNameLinkLabel;
        private LinkLabel linkLabel3;
        private Label label3;
        private Label label5;
        private Label label6;
        private Label label2;
        private ComboBox projsComboBox;
        private Label label7;

        public SelectProjectForm()
        {
            InitializeComponent();
            // Turns off the cross-thread check, so the worker task can read projTextBox.Text
            // directly without an exception.
            CheckForIllegalCrossThreadCalls = false;
        }

        private void onSearchClick(object sender, EventArgs e)
        {
            if (click2Fast())
            {
                MessageBox.Show("请勿频繁点击");
                return;
            }
            // Quotes and brackets are ignored only for the emptiness check, so "【】" alone counts
            // as blank, but the text is sent unstripped.
            if (projTextBox.Text
                .Replace("“", "").Replace("”", "")
                .Replace("【", "").Replace("】", "")
                .Replace("[", "").Replace("]", "")
                == "")
            {
                MessageBox.Show("请填写项目名称");
                return;
            }
            projsComboBox.Items.Clear();
            projsComboBox.Text = "";
            Task.Run(() =>
            {
                // Invoke waits until the UI thread has disabled the button, so it stays disabled
                // for the whole request.
                Invoke(new MethodInvoker(() =>
                {
                    searchProjButton.Text = "查询中...";
                    searchProjButton.Enabled = false;
                }));
                // The request payload is the typed text and the account, joined by a newline.
                String result = ClientState.getStringData("getProjs", projTextBox.Text + "\n" + ClientState.acct);
                Invoke(new MethodInvoker(() =>
                {
                    searchProjButton.Enabled = true;
                    searchProjButton.Text = "查询";
                }));
                // After a successful re-sign-in, the throttle is reset so the repeated
                // onSearchClick call is not rejected as a fast click.
                if (ClientState.signInExpired(result))
                {
                    if (!error(ClientState.signIn(ClientState.acct, ClientState.password)))
                    {
                        lastClickTime = 0;
                        onSearchClick(sender, e);
                    }
                    return;
                }
                if (error(result))
                {
                    return;
                }
                // Each line holds id, price, name, then optional card and io types, separated by
                // tabs, and must have at least three fields; "12\t1.5\tFoo\tA" is listed as "Foo
                // [¥1.5][A]".
                String[] items = result.Split('\n');
                projIds = new string[items.Length];
                projNames = new string[items.Length]; 
                projPrices = new string[items.Length];
                cardTypes = new string[items.Length];
                ioTypes = new string[items.Length];
                Invoke(new MethodInvoker(() =>
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        String[] parts = items[i].Split('\t');
                        projIds[i] = parts[0];
                        projPrices[i] = parts[1];
                        projNames[i] = parts[2];
                        cardTypes[i] = parts.Length >= 4 && parts[3] != ""? "[" + parts[3] + "]": "";
                        ioTypes[i] = parts.Length >= 5 && parts[4] != "" ? "["+ parts[4] + "]" : "";
                        projsComboBox.Items.Add(projNames[i] + " [¥" + projPrices[i] + "]" + cardTypes[i] + ioTypes[i]);
                    }
                    // Selects the first result, so confirming works without a manual pick.
                    if (projsComboBox.Items.Count > 0)
                    {
                        projsComboBox.SelectedIndex = 0;
                    }
                }));
            });
        }


        /// <summary>
        /// Returns true when less than 2000 ms have passed since the previous call and records the
        /// current time either way, so rapid clicks keep each other blocked; with clicks at 0, 1500
        /// and 3000 ms, the last two are rejected.
        /// </summary>
        private bool click2Fast()
        {
            Boolean clickTooFast = false;

            var timeNow = (DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0));
            if (timeNow.TotalMilliseconds - this.lastClickTime < 2000)
            {
                clickTooFast = true;
            }
            this.lastClickTime = timeNow.TotalMilliseconds;
            return clickTooFast;
        }

        /// <summary>
        /// Reads the arrays at the combo box index, so both must come from the same search; the
        /// stored name is the typed search text, not the listed name.
        /// </summary>
        private void onSetProjButtonClick(object sender, EventArgs e)
        {
            if(projsComboBox.SelectedIndex == -1)
            {
                MessageBox.Show("请选择项目");
                return;
            }
            ClientState.projId = projIds[projsComboBox.SelectedIndex];
            ClientState.projName = projTextBox.Text;
            ClientState.projPrice = projPrices[projsComboBox.SelectedIndex];
            this.Close();
        }

        private void onProjsSelectChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns true after a message box when the reply is empty per ClientState.isEmpty or
        /// contains "ERROR:"; this is the check the search flow relies on.
        /// </summary>
        private Boolean error(String result)
        {
            if (ClientState.isEmpty(result))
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

        /// <summary>
        /// Opens the page on the official site with the account URL-encoded in the query.
        /// </summary>
        private void applyNewProj(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ClientState.openUrl(ClientState.officialWebsite + "projApply.html?acct=" + ClientState.urlEncode(ClientState.acct));
        }

        private void projNameLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("项目名称在搜索项目时使用，可以是：网易、网易发码、新浪、新浪网，等，也可以是项目的ID，一般是要接收的短信黑括号里的名称，可以自己尝试搜索不同的名称。项目名称填写不正确可能导致搜不到项目。");
        }

        private void keywordsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("关键词输入举例：\n\n短信内容：【青竹论坛】您的验证码987654，请5分钟内完成验证。\n关键词：青竹论坛\n\n短信内容：验证码 2217，您在进行登录验证。[北极企鹅]\n关键词：北极企鹅\n\n短信内容：Verification Code: 809202.Valid for 5 minutes.\n关键词：Verification\n\n短信内容：< Verification > Microsoft access code: 8021\n关键词：Verification\n\n【注意！】关键词设置非常重要，关键词用于提取短信，设置错了直接收不到短信。关键词一般是括号里的内容，没有括号的一般是整个短信的第一个字或词。\n\n不知道关键词的可以用自己手机号注册项目接收一条短信看看。");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectProjectForm));
            this.projTextBox = new System.Windows.Forms.TextBox();
            this.searchProjButton = new System.Windows.Forms.Button();
            this.setProjButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.projNameLinkLabel = new System.Windows.Forms.LinkLabel();
            this.linkLabel3 = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.projsComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // projTextBox
            // 
            this.projTextBox.Location = new System.Drawing.Point(220, 62);
            this.projTextBox.Name = "projTextBox";
            this.projTextBox.Size = new System.Drawing.Size(275, 21);
            this.projTextBox.TabIndex = 0;
            // 
            // searchProjButton
            // 
            this.searchProjButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.searchProjButton.Location = new System.Drawing.Point(220, 100);
            this.searchProjButton.Name = "searchProjButton";
            this.searchProjButton.Size = new System.Drawing.Size(394, 28);
            this.searchProjButton.TabIndex = 1;
            this.searchProjButton.Text = "查询项目";
            this.searchProjButton.UseVisualStyleBackColor = true;
            this.searchProjButton.Click += new System.EventHandler(this.onSearchClick);
            // 
            // setProjButton
            // 
            this.setProjButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.setProjButton.Location = new System.Drawing.Point(218, 215);
            this.setProjButton.Name = "setProjButton";
            this.setProjButton.Size = new System.Drawing.Size(394, 32);
            this.setProjButton.TabIndex = 3;
            this.setProjButton.Text = "确定";
            this.setProjButton.UseVisualStyleBackColor = true;
            this.setProjButton.Click += new System.EventHandler(this.onSetProjButtonClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(134, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "填写项目名称：";
            // 
            // projNameLinkLabel
            // 
            this.projNameLinkLabel.AutoSize = true;
            this.projNameLinkLabel.Location = new System.Drawing.Point(501, 65);
            this.projNameLinkLabel.Name = "projNameLinkLabel";
            this.projNameLinkLabel.Size = new System.Drawing.Size(113, 12);
            this.projNameLinkLabel.TabIndex = 12;
            this.projNameLinkLabel.TabStop = true;
            this.projNameLinkLabel.Text = "如何填写项目名称？";
            this.projNameLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.projNameLinkLabel_LinkClicked);
            // 
            // linkLabel3
            // 
            this.linkLabel3.AutoSize = true;
            this.linkLabel3.Location = new System.Drawing.Point(463, 284);
            this.linkLabel3.Name = "linkLabel3";
            this.linkLabel3.Size = new System.Drawing.Size(149, 12);
            this.linkLabel3.TabIndex = 14;
            this.linkLabel3.TabStop = true;
            this.linkLabel3.Text = "搜不到项目？点击这里申请";
            this.linkLabel3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.applyNewProj);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("楷体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.label3.Location = new System.Drawing.Point(35, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 21);
            this.label3.TabIndex = 15;
            this.label3.Text = "第①步->";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("楷体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.label5.Location = new System.Drawing.Point(122, 103);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(103, 21);
            this.label5.TabIndex = 16;
            this.label5.Text = "第②步->";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("楷体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.label6.Location = new System.Drawing.Point(36, 166);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(103, 21);
            this.label6.TabIndex = 17;
            this.label6.Text = "第③步->";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(134, 171);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "选择一个项目：";
            // 
            // projsComboBox
            // 
            this.projsComboBox.FormattingEnabled = true;
            this.projsComboBox.Location = new System.Drawing.Point(220, 168);
            this.projsComboBox.Name = "projsComboBox";
            this.projsComboBox.Size = new System.Drawing.Size(392, 20);
            this.projsComboBox.TabIndex = 2;
            this.projsComboBox.SelectedIndexChanged += new System.EventHandler(this.onProjsSelectChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("楷体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.label7.Location = new System.Drawing.Point(117, 220);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(103, 21);
            this.label7.TabIndex = 18;
            this.label7.Text = "第④步->";
            // 
            // SelectProjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(677, 339);
            this.Controls.Add(this.linkLabel3);
            this.Controls.Add(this.projNameLinkLabel);
            this.Controls.Add(this.projsComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.projTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.setProjButton);
            this.Controls.Add(this.searchProjButton);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SelectProjectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置项目";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
