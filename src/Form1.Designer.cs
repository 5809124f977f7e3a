namespace VaNiiTweetHelper
{
	partial class Form1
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
			this.LoginButton = new System.Windows.Forms.Button();
			this.PINEnterButton = new System.Windows.Forms.Button();
			this.PINinputbox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.RemoveButton = new System.Windows.Forms.Button();
			this.StatusLabel = new System.Windows.Forms.Label();
			this.ScreenNameLabel = new System.Windows.Forms.Label();
			this.VersionLabel = new System.Windows.Forms.Label();
			this.TermButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// LoginButton
			// 
			this.LoginButton.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.LoginButton.Location = new System.Drawing.Point(12, 12);
			this.LoginButton.Name = "LoginButton";
			this.LoginButton.Size = new System.Drawing.Size(190, 40);
			this.LoginButton.TabIndex = 0;
			this.LoginButton.Text = "Login (ログイン)";
			this.LoginButton.UseVisualStyleBackColor = true;
			this.LoginButton.Click += new System.EventHandler(this.LoginButton_Click);
			// 
			// PINEnterButton
			// 
			this.PINEnterButton.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.PINEnterButton.Location = new System.Drawing.Point(151, 61);
			this.PINEnterButton.Name = "PINEnterButton";
			this.PINEnterButton.Size = new System.Drawing.Size(49, 29);
			this.PINEnterButton.TabIndex = 1;
			this.PINEnterButton.Text = "OK";
			this.PINEnterButton.UseVisualStyleBackColor = true;
			this.PINEnterButton.Click += new System.EventHandler(this.PINEnterButton_Click);
			// 
			// PINinputbox
			// 
			this.PINinputbox.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.PINinputbox.Location = new System.Drawing.Point(63, 61);
			this.PINinputbox.Name = "PINinputbox";
			this.PINinputbox.Size = new System.Drawing.Size(83, 28);
			this.PINinputbox.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label2.Location = new System.Drawing.Point(12, 65);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(45, 21);
			this.label2.TabIndex = 15;
			this.label2.Text = "PIN:";
			// 
			// RemoveButton
			// 
			this.RemoveButton.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.RemoveButton.Location = new System.Drawing.Point(12, 95);
			this.RemoveButton.Name = "RemoveButton";
			this.RemoveButton.Size = new System.Drawing.Size(190, 40);
			this.RemoveButton.TabIndex = 21;
			this.RemoveButton.Text = "Logout (ログアウト)";
			this.RemoveButton.UseVisualStyleBackColor = true;
			this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
			// 
			// StatusLabel
			// 
			this.StatusLabel.AutoSize = true;
			this.StatusLabel.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.StatusLabel.ForeColor = System.Drawing.Color.Fuchsia;
			this.StatusLabel.Location = new System.Drawing.Point(12, 138);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(174, 21);
			this.StatusLabel.TabIndex = 22;
			this.StatusLabel.Text = "Status: Unknown";
			// 
			// ScreenNameLabel
			// 
			this.ScreenNameLabel.AutoSize = true;
			this.ScreenNameLabel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ScreenNameLabel.ForeColor = System.Drawing.Color.Black;
			this.ScreenNameLabel.Location = new System.Drawing.Point(12, 159);
			this.ScreenNameLabel.Name = "ScreenNameLabel";
			this.ScreenNameLabel.Size = new System.Drawing.Size(31, 13);
			this.ScreenNameLabel.TabIndex = 23;
			this.ScreenNameLabel.Text = "---";
			// 
			// VersionLabel
			// 
			this.VersionLabel.AutoSize = true;
			this.VersionLabel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.VersionLabel.ForeColor = System.Drawing.Color.Black;
			this.VersionLabel.Location = new System.Drawing.Point(169, 179);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new System.Drawing.Size(42, 13);
			this.VersionLabel.TabIndex = 24;
			this.VersionLabel.Text = "v0.02";
			this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// TermButton
			// 
			this.TermButton.Location = new System.Drawing.Point(12, 175);
			this.TermButton.Name = "TermButton";
			this.TermButton.Size = new System.Drawing.Size(151, 23);
			this.TermButton.TabIndex = 25;
			this.TermButton.Text = "Term of use (利用規約)";
			this.TermButton.UseVisualStyleBackColor = true;
			this.TermButton.Click += new System.EventHandler(this.TermButton_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(212, 201);
			this.Controls.Add(this.TermButton);
			this.Controls.Add(this.VersionLabel);
			this.Controls.Add(this.ScreenNameLabel);
			this.Controls.Add(this.StatusLabel);
			this.Controls.Add(this.RemoveButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.PINinputbox);
			this.Controls.Add(this.PINEnterButton);
			this.Controls.Add(this.LoginButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.ShowIcon = false;
			this.Text = "VaNiiTweetHelper";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button LoginButton;
		private System.Windows.Forms.Button PINEnterButton;
		private System.Windows.Forms.TextBox PINinputbox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button RemoveButton;
		private System.Windows.Forms.Label StatusLabel;
		private System.Windows.Forms.Label ScreenNameLabel;
		private System.Windows.Forms.Label VersionLabel;
		private System.Windows.Forms.Button TermButton;
	}
}
