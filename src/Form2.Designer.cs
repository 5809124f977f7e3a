namespace VaNiiTweetHelper
{
	partial class Form2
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
			this.TermsTextBox = new System.Windows.Forms.TextBox();
			this.AgreeButton = new System.Windows.Forms.Button();
			this.DisagreeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// TermsTextBox
			// 
			this.TermsTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.TermsTextBox.Location = new System.Drawing.Point(12, 12);
			this.TermsTextBox.Multiline = true;
			this.TermsTextBox.Name = "TermsTextBox";
			this.TermsTextBox.ReadOnly = true;
			this.TermsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.TermsTextBox.Size = new System.Drawing.Size(360, 200);
			this.TermsTextBox.TabIndex = 2;
			this.TermsTextBox.Text = "VaNiiTweetHelper posts to Twitter and reads the home and mentions timelines for the account you log in with. It keeps that account\'s access token in the credential store. It checks for updates at start. It comes without warranty: use it at your own risk.\r\n\r\nVaNiiTweetHelperは、ログインしたアカウントでTwitterに投稿し、ホームとリプライのタイムラインを読みます。そのアカウントのアクセストークンを資格情報ストアに保存します。起動時にアップデートを確認します。無保証です。自己責任でお使いください。";
			// 
			// AgreeButton
			// 
			this.AgreeButton.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.AgreeButton.Location = new System.Drawing.Point(12, 218);
			this.AgreeButton.Name = "AgreeButton";
			this.AgreeButton.Size = new System.Drawing.Size(175, 32);
			this.AgreeButton.TabIndex = 0;
			this.AgreeButton.Text = "Agree (同意する)";
			this.AgreeButton.UseVisualStyleBackColor = true;
			this.AgreeButton.Click += new System.EventHandler(this.AgreeButton_Click);
			// 
			// DisagreeButton
			// 
			this.DisagreeButton.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.DisagreeButton.Location = new System.Drawing.Point(197, 218);
			this.DisagreeButton.Name = "DisagreeButton";
			this.DisagreeButton.Size = new System.Drawing.Size(175, 32);
			this.DisagreeButton.TabIndex = 1;
			this.DisagreeButton.Text = "Disagree (同意しない)";
			this.DisagreeButton.UseVisualStyleBackColor = true;
			this.DisagreeButton.Click += new System.EventHandler(this.DisagreeButton_Click);
			// 
			// Form2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 262);
			this.Controls.Add(this.DisagreeButton);
			this.Controls.Add(this.AgreeButton);
			this.Controls.Add(this.TermsTextBox);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form2";
			this.ShowIcon = false;
			this.Text = "Terms of use (利用規約)";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.TextBox TermsTextBox;
		private System.Windows.Forms.Button AgreeButton;
		private System.Windows.Forms.Button DisagreeButton;
	}
}
