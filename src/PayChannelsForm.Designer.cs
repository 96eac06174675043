namespace cyberel
{
    partial class PayChannelsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PayChannelsForm));
            this.payChannelComboBox = new System.Windows.Forms.ComboBox();
            this.toPayButton = new System.Windows.Forms.Button();
            this.payAmountComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.amountPriceTextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // payChannelComboBox
            // 
            this.payChannelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.payChannelComboBox.FormattingEnabled = true;
            this.payChannelComboBox.Location = new System.Drawing.Point(105, 258);
            this.payChannelComboBox.Name = "payChannelComboBox";
            this.payChannelComboBox.Size = new System.Drawing.Size(419, 20);
            this.payChannelComboBox.TabIndex = 0;
            this.payChannelComboBox.SelectedIndexChanged += new System.EventHandler(this.onSelectPayChannelChange);
            // 
            // toPayButton
            // 
            this.toPayButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.toPayButton.Location = new System.Drawing.Point(105, 332);
            this.toPayButton.Name = "toPayButton";
            this.toPayButton.Size = new System.Drawing.Size(419, 33);
            this.toPayButton.TabIndex = 1;
            this.toPayButton.Text = "去支付";
            this.toPayButton.UseVisualStyleBackColor = true;
            this.toPayButton.Click += new System.EventHandler(this.toPayButton_Click);
            // 
            // payAmountComboBox
            // 
            this.payAmountComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.payAmountComboBox.FormattingEnabled = true;
            this.payAmountComboBox.Location = new System.Drawing.Point(105, 291);
            this.payAmountComboBox.Name = "payAmountComboBox";
            this.payAmountComboBox.Size = new System.Drawing.Size(419, 20);
            this.payAmountComboBox.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(37, 262);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "支付方式：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(61, 295);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "金额：";
            // 
            // amountPriceTextBox
            // 
            this.amountPriceTextBox.BackColor = System.Drawing.SystemColors.HighlightText;
            this.amountPriceTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.amountPriceTextBox.Location = new System.Drawing.Point(105, 27);
            this.amountPriceTextBox.Name = "amountPriceTextBox";
            this.amountPriceTextBox.ReadOnly = true;
            this.amountPriceTextBox.Size = new System.Drawing.Size(419, 207);
            this.amountPriceTextBox.TabIndex = 101;
            this.amountPriceTextBox.Text = "";
            // 
            // PayChannelsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(603, 399);
            this.Controls.Add(this.amountPriceTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.payAmountComboBox);
            this.Controls.Add(this.toPayButton);
            this.Controls.Add(this.payChannelComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PayChannelsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "支付方式";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.onClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.onClosed);
            this.Load += new System.EventHandler(this.onFormLoad);
            this.Shown += new System.EventHandler(this.onFormShown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ComboBox payChannelComboBox;
        private System.Windows.Forms.Button toPayButton;
        private System.Windows.Forms.ComboBox payAmountComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox amountPriceTextBox;
    }
}
