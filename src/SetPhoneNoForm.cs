/*
 * Collects one phone number, stores it trimmed in ClientState.setPhoneNo and closes; nothing is
 * sent to a server here.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace cyberel
{
    public class SetPhoneNoForm : BaseForm
    {
        private IContainer components = null;

        private Label label1;
        private TextBox phoneNoTextBox;
        private Button okButton;

        public SetPhoneNoForm()
        {
            InitializeComponent();
            CheckForIllegalCrossThreadCalls = false;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // A blank or all-space entry keeps the form open and leaves setPhoneNo unchanged.
            if (phoneNoTextBox.Text.Trim() == "")
            {
                MessageBox.Show("请填写手机号");
                return;
            }
            ClientState.setPhoneNo = phoneNoTextBox.Text.Trim();
            Close();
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
            this.phoneNoTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(64, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "手机号：";
            // 
            // phoneNoTextBox
            // 
            this.phoneNoTextBox.Location = new System.Drawing.Point(139, 47);
            this.phoneNoTextBox.MaxLength = 15;
            this.phoneNoTextBox.Name = "phoneNoTextBox";
            this.phoneNoTextBox.Size = new System.Drawing.Size(180, 21);
            this.phoneNoTextBox.TabIndex = 1;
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
            // SetPhoneNoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(373, 150);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.phoneNoTextBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SetPhoneNoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "指定手机号";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
