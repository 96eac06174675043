/*
 * Creates an account from a small fixed window. A click checks both fields locally, then runs the
 * sign-up request on a worker task while the button is disabled and relabelled through Invoke. The
 * button is restored before the reply is judged. If errorOrNullMsg flags the reply, the task ends
 * and the window stays open; otherwise the reply is shown and the window closes on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace cyberel
{
    public class SignUpForm : BaseForm
    {
        private IContainer components = null;

        private Label label1;
        private Label label2;
        private TextBox acctTextBox;
        private TextBox passwordTextBox;
        private Button signUpButton;

        public SignUpForm()
        {
            InitializeComponent();
            CheckForIllegalCrossThreadCalls = false;
        }

        private void signUpButton_Click(object sender, EventArgs e)
        {
            String acct = acctTextBox.Text;
            String password = passwordTextBox.Text;
            // Each field needs two or more characters, so "ab" with "x" is refused before any
            // request is made.
            if (acct.Length < 2 || password.Length < 2)
            {
                MessageBox.Show("长度不正确");
                return;
            }
            Task.Run(() =>
            {
                Invoke(new MethodInvoker(() =>
                {
                    signUpButton.Text = "注册中...";
                    signUpButton.Enabled = false;
                }));
                // The account is lower-cased but the password is sent as typed; the four values
                // are joined with newlines in exactly this order.
                String s = ClientState.getStringData("signUp", acct.ToLower() + "\n" + password + "\n" + ClientState.deviceType + "\n" + ClientState.deviceId);
                Invoke(new MethodInvoker(() =>
                {
                    signUpButton.Enabled = true;
                    signUpButton.Text = "注册";
                }));
                if (errorOrNullMsg(s))
                {
                    return;
                }
                showMessageBox(s);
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.acctTextBox = new System.Windows.Forms.TextBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.signUpButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(67, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "账号";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(67, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "密码";
            // 
            // acctTextBox
            // 
            this.acctTextBox.Location = new System.Drawing.Point(139, 47);
            this.acctTextBox.Name = "acctTextBox";
            this.acctTextBox.Size = new System.Drawing.Size(154, 21);
            this.acctTextBox.TabIndex = 2;
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(139, 81);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(154, 21);
            this.passwordTextBox.TabIndex = 3;
            // 
            // signUpButton
            // 
            this.signUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.signUpButton.Location = new System.Drawing.Point(139, 125);
            this.signUpButton.Name = "signUpButton";
            this.signUpButton.Size = new System.Drawing.Size(154, 23);
            this.signUpButton.TabIndex = 4;
            this.signUpButton.Text = "注册";
            this.signUpButton.UseVisualStyleBackColor = true;
            this.signUpButton.Click += new System.EventHandler(this.signUpButton_Click);
            // 
            // SignUpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(373, 190);
            this.Controls.Add(this.signUpButton);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.acctTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SignUpForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "注册";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
