/*
 * Redeems a card key for the signed-in account. An empty key is refused locally; otherwise the key
 * is sent with ClientState.acct on a worker task while the button is disabled through Invoke. The
 * button is restored before the reply is judged. If errorOrNullMsg flags the reply, the task just
 * ends; otherwise the reply is shown, client state is refreshed from the server and the window
 * stays open.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace cyberel
{
    public class VcardChargeForm : BaseForm
    {
        private IContainer components = null;

        private Label label1;
        private TextBox vcardTextBox;
        private Button chargeButton;

        public VcardChargeForm()
        {
            InitializeComponent();
            CheckForIllegalCrossThreadCalls = false;
        }

        private void chargeButton_Click(object sender, EventArgs e)
        {
            // Trimming first makes a key of only spaces count as empty.
            String vcard = vcardTextBox.Text.Trim();
            if (vcard == "")
            {
                MessageBox.Show("请填写卡密");
                return;
            }
            Task.Run(() =>
            {
                Invoke(new MethodInvoker(() =>
                {
                    chargeButton.Text = "验证中...";
                    chargeButton.Enabled = false;
                }));
                String s = ClientState.getStringData("vcardCharge", vcard + "\n" + ClientState.acct);
                Invoke(new MethodInvoker(() =>
                {
                    chargeButton.Enabled = true;
                    chargeButton.Text = "验证";
                }));
                if (errorOrNullMsg(s))
                {
                    return;
                }
                showMessageBox(s);
                ClientState.refreshFromServer();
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
            this.label1 = new System.Windows.Forms.Label();
            this.vcardTextBox = new System.Windows.Forms.TextBox();
            this.chargeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(76, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "卡密：";
            // 
            // vcardTextBox
            // 
            this.vcardTextBox.Location = new System.Drawing.Point(139, 47);
            this.vcardTextBox.Name = "vcardTextBox";
            this.vcardTextBox.Size = new System.Drawing.Size(220, 21);
            this.vcardTextBox.TabIndex = 1;
            // 
            // chargeButton
            // 
            this.chargeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chargeButton.Location = new System.Drawing.Point(139, 90);
            this.chargeButton.Name = "chargeButton";
            this.chargeButton.Size = new System.Drawing.Size(220, 23);
            this.chargeButton.TabIndex = 2;
            this.chargeButton.Text = "验证";
            this.chargeButton.UseVisualStyleBackColor = true;
            this.chargeButton.Click += new System.EventHandler(this.chargeButton_Click);
            // 
            // VcardChargeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(410, 150);
            this.Controls.Add(this.chargeButton);
            this.Controls.Add(this.vcardTextBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "VcardChargeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "卡密充值验证";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
