/*
 * Shows a notifications window. The caller assigns the notifications field, and when the form is
 * first shown, onShown splits it on newlines. The first line goes in the read-only top box, and
 * every line, the first included, goes into the history list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web;

namespace cyberel
{
    public class NotificationsForm: Form
    {
        private IContainer components = null;

        private ListBox notisListBox;
        public string notifications;
        private Label label1;
        private Label label2;
        private RichTextBox newNotiRichTextBox;

        public NotificationsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// notifications must be set before the form is shown; an empty string splits into one
        /// empty item, which leaves the top box blank and adds one blank list entry.
        /// </summary>
        private void onShown(object sender, EventArgs e)
        {
            String[] items = notifications.Split('\n');
            newNotiRichTextBox.Text = items[0];
            for (int i = 0; i < items.Length; i++)
            {
                notisListBox.Items.Add(items[i]);
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationsForm));
            this.notisListBox = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.newNotiRichTextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // notisListBox
            // 
            this.notisListBox.FormattingEnabled = true;
            this.notisListBox.ItemHeight = 12;
            this.notisListBox.Location = new System.Drawing.Point(33, 149);
            this.notisListBox.Name = "notisListBox";
            this.notisListBox.Size = new System.Drawing.Size(635, 268);
            this.notisListBox.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 127);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "历史通知：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(31, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "最新通知：";
            // 
            // newNotiRichTextBox
            // 
            this.newNotiRichTextBox.BackColor = System.Drawing.Color.White;
            this.newNotiRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.newNotiRichTextBox.Location = new System.Drawing.Point(33, 39);
            this.newNotiRichTextBox.Name = "newNotiRichTextBox";
            this.newNotiRichTextBox.ReadOnly = true;
            this.newNotiRichTextBox.Size = new System.Drawing.Size(635, 66);
            this.newNotiRichTextBox.TabIndex = 3;
            this.newNotiRichTextBox.Text = "";
            // 
            // NotificationsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(698, 446);
            this.Controls.Add(this.newNotiRichTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.notisListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NotificationsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "通知";
            this.Shown += new System.EventHandler(this.onShown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
