/*
 * Lays out a fixed-size tool window, centred on its parent, that holds a borderless rich text box
 * with explanatory text and two flat white buttons wired to this class's click handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Web;

namespace cyberel
{
    public class AgentForm : Form
    {
        private IContainer components = null;

        private RichTextBox richTextBox1;
        private Button toOpenAgentModeButton;
        private Button userInviteButton;


        public AgentForm()
        {
            InitializeComponent();
        }

        private void toOpenAgentModeButton_Click(object sender, EventArgs e)
        {
        }

        private void userInviteButton_Click(object sender, EventArgs e)
        {
            Task.Run(() => {

            });
        }

        /// <summary>
        /// Disposes the designer component container only on explicit disposal, then lets the base
        /// form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and sets their properties inside SuspendLayout/ResumeLayout, so the
        /// form lays itself out once at the end instead of after each change.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AgentForm));
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.toOpenAgentModeButton = new System.Windows.Forms.Button();
            this.userInviteButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Location = new System.Drawing.Point(48, 33);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(328, 96);
            this.richTextBox1.TabIndex = 10;
            this.richTextBox1.Text = "成为代理后，您相当于拥有了自己运营的平台 ，您可以进行个性化设置(设置价格、收款方式、充值金额等)并自行发布，产生的营收归您自己所有。";
            // 
            // toOpenAgentModeButton
            // 
            this.toOpenAgentModeButton.BackColor = System.Drawing.Color.White;
            this.toOpenAgentModeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.toOpenAgentModeButton.Location = new System.Drawing.Point(48, 203);
            this.toOpenAgentModeButton.Name = "toOpenAgentModeButton";
            this.toOpenAgentModeButton.Size = new System.Drawing.Size(328, 39);
            this.toOpenAgentModeButton.TabIndex = 1;
            this.toOpenAgentModeButton.Text = "进入代理模式管理后台";
            this.toOpenAgentModeButton.UseVisualStyleBackColor = false;
            this.toOpenAgentModeButton.Click += new System.EventHandler(this.toOpenAgentModeButton_Click);
            // 
            // userInviteButton
            // 
            this.userInviteButton.BackColor = System.Drawing.Color.White;
            this.userInviteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.userInviteButton.Location = new System.Drawing.Point(48, 272);
            this.userInviteButton.Name = "userInviteButton";
            this.userInviteButton.Size = new System.Drawing.Size(328, 42);
            this.userInviteButton.TabIndex = 2;
            this.userInviteButton.Text = "查看我的用户专属注册链接";
            this.userInviteButton.UseVisualStyleBackColor = false;
            this.userInviteButton.Click += new System.EventHandler(this.userInviteButton_Click);
            // 
            // AgentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(422, 401);
            this.Controls.Add(this.userInviteButton);
            this.Controls.Add(this.toOpenAgentModeButton);
            this.Controls.Add(this.richTextBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AgentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "代理/加盟";
            this.ResumeLayout(false);

        }



    }
}
