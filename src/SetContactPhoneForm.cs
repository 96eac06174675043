/*
 * Asks for a contact phone number or, after setType("needSetEmail"), an email address, and submits
 * it for ClientState.acct on a worker task. A successful reply clears the matching ClientState
 * flag and closes the form; an error or null reply leaves the form open with the button restored.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace cyberel
{
    public class SetContactPhoneForm : BaseForm
    {
        private IContainer components = null;
        /// <summary>
        /// Any value other than "needSetEmail" is handled as the contact-phone case, both for the
        /// label and for the server key.
        /// </summary>
        private string type = "needSetContactPhone";
        private string valueName = "联系手机号";

        private Label valueLabel;
        private TextBox valueTextBox;
        private Button okButton;

        public SetContactPhoneForm()
        {
            InitializeComponent();
            CheckForIllegalCrossThreadCalls = false;
        }

        public void setType(string type)
        {
            this.type = type;
            // setType must run after the constructor, since it writes to valueLabel created in
            // InitializeComponent.
            valueName = type == "needSetEmail" ? "邮箱" : "联系手机号";
            valueLabel.Text = valueName + "：";
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            String value = valueTextBox.Text.Trim();
            if (value == "")
            {
                MessageBox.Show("请填写" + valueName);
                return;
            }
            Task.Run(() =>
            {
                Invoke(new MethodInvoker(() =>
                {
                    okButton.Text = "提交中...";
                    okButton.Enabled = false;
                }));
                // The body is the value then the account, separated by '\n'; the key is "setEmail"
                // or "setContactPhone".
                String s = ClientState.getStringData(type == "needSetEmail" ? "setEmail" : "setContactPhone", value + "\n" + ClientState.acct);
                Invoke(new MethodInvoker(() =>
                {
                    okButton.Enabled = true;
                    okButton.Text = "确定";
                }));
                if (errorOrNullMsg(s))
                {
                    return;
                }
                if (type == "needSetEmail")
                {
                    ClientState.needSetEmail = false;
                }
                else
                {
                    ClientState.needSetContactPhone = false;
                }
                Invoke(new MethodInvoker(Close));
            });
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
            this.valueLabel = new System.Windows.Forms.Label();
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // valueLabel
            // 
            this.valueLabel.AutoSize = true;
            this.valueLabel.Location = new System.Drawing.Point(40, 50);
            this.valueLabel.Name = "valueLabel";
            this.valueLabel.Size = new System.Drawing.Size(77, 12);
            this.valueLabel.TabIndex = 0;
            this.valueLabel.Text = "联系手机号：";
            // 
            // valueTextBox
            // 
            this.valueTextBox.Location = new System.Drawing.Point(139, 47);
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new System.Drawing.Size(180, 21);
            this.valueTextBox.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.okButton.Location = new System.Drawing.Point(139, 90);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(180, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "确定";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // SetContactPhoneForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(373, 150);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.valueTextBox);
            this.Controls.Add(this.valueLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SetContactPhoneForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置联系方式";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
