/*
 * Sends one text message from the number in ClientState.useSendPhoneNo: after both fields are
 * checked, a worker task disables the button, calls the server with key "sendSm", restores the
 * button, and shows the reply unless errorOrNullMsg reports it.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace cyberel
{
    public class SendMsgForm : BaseForm
    {
        private IContainer components = null;

        private Label label1;
        private Label fromLabel;
        private Label label2;
        private TextBox toTextBox;
        private Label label3;
        private TextBox contentTextBox;
        private Button sendButton;

        public SendMsgForm()
        {
            InitializeComponent();
            CheckForIllegalCrossThreadCalls = false;
            // Read once when the form is built, so ClientState.useSendPhoneNo must be set before
            // construction.
            fromLabel.Text = ClientState.useSendPhoneNo;
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            // The recipient is trimmed before sending, while the content is trimmed only for the
            // empty check and is sent as typed.
            String to = toTextBox.Text.Trim();
            String content = contentTextBox.Text;
            if (to == "")
            {
                MessageBox.Show("请填写接收号码");
                return;
            }
            if (content.Trim() == "")
            {
                MessageBox.Show("请填写短信内容");
                return;
            }
            Task.Run(() =>
            {
                Invoke(new MethodInvoker(() =>
                {
                    sendButton.Text = "发送中...";
                    sendButton.Enabled = false;
                }));
                // Fields are joined by '\n' in this order: sender, recipient, content, projId.
                String s = ClientState.getStringData("sendSm", ClientState.useSendPhoneNo + "\n" + to + "\n" + content + "\n" + ClientState.projId);
                Invoke(new MethodInvoker(() =>
                {
                    sendButton.Enabled = true;
                    sendButton.Text = "发送";
                }));
                // On an error or null reply the task returns without showing the reply as a
                // success message.
                if (errorOrNullMsg(s))
                {
                    return;
                }
                showMessageBox(s);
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
            this.fromLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.toTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.contentTextBox = new System.Windows.Forms.TextBox();
            this.sendButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(52, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "发送号码：";
            // 
            // fromLabel
            // 
            this.fromLabel.AutoSize = true;
            this.fromLabel.Location = new System.Drawing.Point(137, 30);
            this.fromLabel.Name = "fromLabel";
            this.fromLabel.Size = new System.Drawing.Size(0, 12);
            this.fromLabel.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(52, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "接收号码：";
            // 
            // toTextBox
            // 
            this.toTextBox.Location = new System.Drawing.Point(139, 61);
            this.toTextBox.MaxLength = 15;
            this.toTextBox.Name = "toTextBox";
            this.toTextBox.Size = new System.Drawing.Size(260, 21);
            this.toTextBox.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(52, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "短信内容：";
            // 
            // contentTextBox
            // 
            this.contentTextBox.Location = new System.Drawing.Point(139, 95);
            this.contentTextBox.Name = "contentTextBox";
            this.contentTextBox.Size = new System.Drawing.Size(260, 21);
            this.contentTextBox.TabIndex = 5;
            // 
            // sendButton
            // 
            this.sendButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sendButton.Location = new System.Drawing.Point(139, 135);
            this.sendButton.Name = "sendButton";
            this.sendButton.Size = new System.Drawing.Size(260, 23);
            this.sendButton.TabIndex = 6;
            this.sendButton.Text = "发送";
            this.sendButton.UseVisualStyleBackColor = true;
            this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
            // 
            // SendMsgForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(450, 190);
            this.Controls.Add(this.sendButton);
            this.Controls.Add(this.contentTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.toTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.fromLabel);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SendMsgForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "发送短信";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
