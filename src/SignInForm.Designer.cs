namespace cyberel
{
    partial class SignInForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignInForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.signInButton = new System.Windows.Forms.Button();
            this.signUpButton = new System.Windows.Forms.Button();
            this.phoneNoTextBox = new System.Windows.Forms.TextBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.websiteLinkLabel = new System.Windows.Forms.LinkLabel();
            this.resetPasswordLinkLabel = new System.Windows.Forms.LinkLabel();
            this.ckNetworkProgressBar = new System.Windows.Forms.ProgressBar();
            this.loadingCover = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.loginCaptchaTextBox = new System.Windows.Forms.TextBox();
            this.loginCaptchaPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.loginCaptchaPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(134, 85);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "账号";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(134, 158);
            this.label2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 25);
            this.label2.TabIndex = 1;
            this.label2.Text = "密码";
            // 
            // signInButton
            // 
            this.signInButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.signInButton.Location = new System.Drawing.Point(274, 294);
            this.signInButton.Margin = new System.Windows.Forms.Padding(6);
            this.signInButton.Name = "signInButton";
            this.signInButton.Size = new System.Drawing.Size(150, 48);
            this.signInButton.TabIndex = 2;
            this.signInButton.Text = "登录";
            this.signInButton.UseVisualStyleBackColor = true;
            this.signInButton.Click += new System.EventHandler(this.signInButton_Click);
            // 
            // signUpButton
            // 
            this.signUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.signUpButton.Location = new System.Drawing.Point(436, 294);
            this.signUpButton.Margin = new System.Windows.Forms.Padding(6);
            this.signUpButton.Name = "signUpButton";
            this.signUpButton.Size = new System.Drawing.Size(212, 48);
            this.signUpButton.TabIndex = 3;
            this.signUpButton.Text = "注册";
            this.signUpButton.UseVisualStyleBackColor = true;
            this.signUpButton.Click += new System.EventHandler(this.signUpButton_Click);
            // 
            // phoneNoTextBox
            // 
            this.phoneNoTextBox.Location = new System.Drawing.Point(278, 79);
            this.phoneNoTextBox.Margin = new System.Windows.Forms.Padding(6);
            this.phoneNoTextBox.Name = "phoneNoTextBox";
            this.phoneNoTextBox.Size = new System.Drawing.Size(370, 31);
            this.phoneNoTextBox.TabIndex = 4;
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(278, 150);
            this.passwordTextBox.Margin = new System.Windows.Forms.Padding(6);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(370, 31);
            this.passwordTextBox.TabIndex = 5;
            // 
            // websiteLinkLabel
            // 
            this.websiteLinkLabel.AutoSize = true;
            this.websiteLinkLabel.Location = new System.Drawing.Point(276, 437);
            this.websiteLinkLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.websiteLinkLabel.Name = "websiteLinkLabel";
            this.websiteLinkLabel.Size = new System.Drawing.Size(291, 25);
            this.websiteLinkLabel.TabIndex = 6;
            this.websiteLinkLabel.TabStop = true;
            this.websiteLinkLabel.Text = " 如果一直连接失败请点击这里";
            this.websiteLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.websiteLinkLabel_LinkClicked);
            // 
            // resetPasswordLinkLabel
            // 
            this.resetPasswordLinkLabel.AutoSize = true;
            this.resetPasswordLinkLabel.Location = new System.Drawing.Point(372, 383);
            this.resetPasswordLinkLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.resetPasswordLinkLabel.Name = "resetPasswordLinkLabel";
            this.resetPasswordLinkLabel.Size = new System.Drawing.Size(207, 25);
            this.resetPasswordLinkLabel.TabIndex = 7;
            this.resetPasswordLinkLabel.TabStop = true;
            this.resetPasswordLinkLabel.Text = "忘记密码？/修改密码";
            this.resetPasswordLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.resetPasswordLinkLabel_LinkClicked);
            // 
            // ckNetworkProgressBar
            // 
            this.ckNetworkProgressBar.Location = new System.Drawing.Point(-5, 514);
            this.ckNetworkProgressBar.Margin = new System.Windows.Forms.Padding(6);
            this.ckNetworkProgressBar.Name = "ckNetworkProgressBar";
            this.ckNetworkProgressBar.Size = new System.Drawing.Size(780, 21);
            this.ckNetworkProgressBar.TabIndex = 8;
            this.ckNetworkProgressBar.Visible = false;
            // 
            // loadingCover
            // 
            this.loadingCover.Font = new System.Drawing.Font("SimSun", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.loadingCover.Location = new System.Drawing.Point(2, -1);
            this.loadingCover.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.loadingCover.Name = "loadingCover";
            this.loadingCover.Size = new System.Drawing.Size(747, 509);
            this.loadingCover.TabIndex = 9;
            this.loadingCover.Text = "正在检测和加载网络连接线路，可能需要几分钟的时间，请耐心等待。如果多次尝试仍不能连接，请检查您的网络。如果您的网络正常，大概率是因为系统正在升级或正在切换新线路，一段时间后（数小时最长1-2天）会恢复。长时间不恢复请直接联系客服。";
            this.loadingCover.Visible = false;
            this.loadingCover.Click += new System.EventHandler(this.loadingCover_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(71, 229);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(117, 25);
            this.label3.TabIndex = 10;
            this.label3.Text = "图片验证码";
            // 
            // loginCaptchaTextBox
            // 
            this.loginCaptchaTextBox.Location = new System.Drawing.Point(278, 226);
            this.loginCaptchaTextBox.Name = "loginCaptchaTextBox";
            this.loginCaptchaTextBox.Size = new System.Drawing.Size(146, 31);
            this.loginCaptchaTextBox.TabIndex = 11;
            // 
            // loginCaptchaPictureBox
            // 
            this.loginCaptchaPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.loginCaptchaPictureBox.Location = new System.Drawing.Point(436, 200);
            this.loginCaptchaPictureBox.Name = "loginCaptchaPictureBox";
            this.loginCaptchaPictureBox.Size = new System.Drawing.Size(212, 76);
            this.loginCaptchaPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.loginCaptchaPictureBox.TabIndex = 12;
            this.loginCaptchaPictureBox.TabStop = false;
            this.loginCaptchaPictureBox.Click += new System.EventHandler(this.onLoginCaptchaPictureClick);
            // 
            // SignInForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(762, 516);
            this.Controls.Add(this.loadingCover);
            this.Controls.Add(this.loginCaptchaPictureBox);
            this.Controls.Add(this.loginCaptchaTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ckNetworkProgressBar);
            this.Controls.Add(this.websiteLinkLabel);
            this.Controls.Add(this.resetPasswordLinkLabel);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.phoneNoTextBox);
            this.Controls.Add(this.signUpButton);
            this.Controls.Add(this.signInButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.Name = "SignInForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.Activated += new System.EventHandler(this.onActivated);
            this.Load += new System.EventHandler(this.SignInForm_Load);
            this.Shown += new System.EventHandler(this.onFormShown);
            ((System.ComponentModel.ISupportInitialize)(this.loginCaptchaPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button signInButton;
        private System.Windows.Forms.Button signUpButton;
        private System.Windows.Forms.TextBox phoneNoTextBox;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.LinkLabel websiteLinkLabel;
        private System.Windows.Forms.LinkLabel resetPasswordLinkLabel;
        private System.Windows.Forms.ProgressBar ckNetworkProgressBar;
        private System.Windows.Forms.Label loadingCover;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox loginCaptchaTextBox;
        private System.Windows.Forms.PictureBox loginCaptchaPictureBox;
    }
}
