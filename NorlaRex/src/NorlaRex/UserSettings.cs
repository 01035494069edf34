/*
 * Shows a settings dialog that fills text boxes from an apSettings object and writes edited values
 * back to it. The constructor sets label texts from LText by number, disables the online fields in
 * demo mode, and loads the current values. Any text change sets the updated flag and enables Save.
 * Save checks that both password boxes match and that the port parses as an integer, then copies
 * the trimmed values into the settings object, calls its Save and closes. Cancel closes without
 * writing anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorlaRex
{
	public class UserSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbSpkName;
		private System.Windows.Forms.TextBox txSpeaker;
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.Label lblftpuser;
		private System.Windows.Forms.Label lblPwd1;
		private System.Windows.Forms.Label lblPwd2;
		private System.Windows.Forms.TextBox txServer;
		private System.Windows.Forms.TextBox txLogin;
		private System.Windows.Forms.TextBox txPassword1;
		private System.Windows.Forms.TextBox txPassword2;
		private System.Windows.Forms.GroupBox groupBox1;
		private MyButton buSave;
		private MyButton buCancel;
		private apSettings settings;
		/// <summary>
		/// Set by every TextChanged handler and cleared only by a password mismatch; Save writes
		/// nothing while it is false.
		/// </summary>
		private bool updated = false;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox txPort;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.Label lblWebUser;
		private System.Windows.Forms.TextBox txWebUser;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSettings));
			this.lbSpkName = new System.Windows.Forms.Label();
			this.txSpeaker = new System.Windows.Forms.TextBox();
			this.lblServer = new System.Windows.Forms.Label();
			this.lblftpuser = new System.Windows.Forms.Label();
			this.lblPwd1 = new System.Windows.Forms.Label();
			this.lblPwd2 = new System.Windows.Forms.Label();
			this.txServer = new System.Windows.Forms.TextBox();
			this.txLogin = new System.Windows.Forms.TextBox();
			this.txPassword1 = new System.Windows.Forms.TextBox();
			this.txPassword2 = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblPort = new System.Windows.Forms.Label();
			this.txPort = new System.Windows.Forms.TextBox();
			this.buSave = new NorlaRex.MyButton();
			this.buCancel = new NorlaRex.MyButton();
			this.lblWebUser = new System.Windows.Forms.Label();
			this.txWebUser = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbSpkName
			// 
			this.lbSpkName.AutoSize = true;
			this.lbSpkName.Location = new System.Drawing.Point(24, 27);
			this.lbSpkName.Name = "lbSpkName";
			this.lbSpkName.Size = new System.Drawing.Size(114, 13);
			this.lbSpkName.TabIndex = 0;
			this.lbSpkName.Text = "Default speaker name:";
			// 
			// txSpeaker
			// 
			this.txSpeaker.Location = new System.Drawing.Point(145, 24);
			this.txSpeaker.Name = "txSpeaker";
			this.txSpeaker.Size = new System.Drawing.Size(100, 20);
			this.txSpeaker.TabIndex = 1;
			this.txSpeaker.TextChanged += new System.EventHandler(this.txSpeaker_TextChanged);
			// 
			// lblServer
			// 
			this.lblServer.AutoSize = true;
			this.lblServer.Location = new System.Drawing.Point(13, 23);
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size(41, 13);
			this.lblServer.TabIndex = 2;
			this.lblServer.Text = "Server:";
			// 
			// lblftpuser
			// 
			this.lblftpuser.AutoSize = true;
			this.lblftpuser.Location = new System.Drawing.Point(13, 73);
			this.lblftpuser.Name = "lblftpuser";
			this.lblftpuser.Size = new System.Drawing.Size(50, 13);
			this.lblftpuser.TabIndex = 3;
			this.lblftpuser.Text = "FtpUser::";
			// 
			// lblPwd1
			// 
			this.lblPwd1.AutoSize = true;
			this.lblPwd1.Location = new System.Drawing.Point(13, 98);
			this.lblPwd1.Name = "lblPwd1";
			this.lblPwd1.Size = new System.Drawing.Size(56, 13);
			this.lblPwd1.TabIndex = 4;
			this.lblPwd1.Text = "Password:";
			// 
			// lblPwd2
			// 
			this.lblPwd2.AutoSize = true;
			this.lblPwd2.Location = new System.Drawing.Point(13, 123);
			this.lblPwd2.Name = "lblPwd2";
			this.lblPwd2.Size = new System.Drawing.Size(84, 13);
			this.lblPwd2.TabIndex = 5;
			this.lblPwd2.Text = "Verify password:";
			// 
			// txServer
			// 
			this.txServer.Location = new System.Drawing.Point(118, 20);
			this.txServer.Name = "txServer";
			this.txServer.Size = new System.Drawing.Size(100, 20);
			this.txServer.TabIndex = 3;
			this.txServer.TextChanged += new System.EventHandler(this.txServer_TextChanged);
			// 
			// txLogin
			// 
			this.txLogin.Location = new System.Drawing.Point(118, 70);
			this.txLogin.Name = "txLogin";
			this.txLogin.Size = new System.Drawing.Size(100, 20);
			this.txLogin.TabIndex = 5;
			this.txLogin.TextChanged += new System.EventHandler(this.txLogin_TextChanged);
			// 
			// txPassword1
			// 
			this.txPassword1.Location = new System.Drawing.Point(118, 95);
			this.txPassword1.Name = "txPassword1";
			this.txPassword1.PasswordChar = '*';
			this.txPassword1.Size = new System.Drawing.Size(100, 20);
			this.txPassword1.TabIndex = 6;
			this.txPassword1.TextChanged += new System.EventHandler(this.txPassword1_TextChanged);
			// 
			// txPassword2
			// 
			this.txPassword2.Location = new System.Drawing.Point(118, 120);
			this.txPassword2.Name = "txPassword2";
			this.txPassword2.PasswordChar = '*';
			this.txPassword2.Size = new System.Drawing.Size(100, 20);
			this.txPassword2.TabIndex = 7;
			this.txPassword2.TextChanged += new System.EventHandler(this.txPassword2_TextChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblPort);
			this.groupBox1.Controls.Add(this.txPort);
			this.groupBox1.Controls.Add(this.txPassword2);
			this.groupBox1.Controls.Add(this.txPassword1);
			this.groupBox1.Controls.Add(this.txLogin);
			this.groupBox1.Controls.Add(this.txServer);
			this.groupBox1.Controls.Add(this.lblPwd2);
			this.groupBox1.Controls.Add(this.lblPwd1);
			this.groupBox1.Controls.Add(this.lblftpuser);
			this.groupBox1.Controls.Add(this.lblServer);
			this.groupBox1.Location = new System.Drawing.Point(27, 92);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(237, 154);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Online settings";
			// 
			// lblPort
			// 
			this.lblPort.AutoSize = true;
			this.lblPort.Location = new System.Drawing.Point(13, 48);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new System.Drawing.Size(29, 13);
			this.lblPort.TabIndex = 8;
			this.lblPort.Text = "Port:";
			// 
			// txPort
			// 
			this.txPort.Location = new System.Drawing.Point(118, 45);
			this.txPort.Name = "txPort";
			this.txPort.Size = new System.Drawing.Size(100, 20);
			this.txPort.TabIndex = 4;
			this.txPort.TextChanged += new System.EventHandler(this.txPort_TextChanged);
			// 
			// buSave
			// 
			this.buSave.Location = new System.Drawing.Point(27, 264);
			this.buSave.Name = "buSave";
			this.buSave.Size = new System.Drawing.Size(75, 23);
			this.buSave.TabIndex = 8;
			this.buSave.Text = "Save";
			this.buSave.UseVisualStyleBackColor = true;
			this.buSave.Click += new System.EventHandler(this.buSave_Click);
			// 
			// buCancel
			// 
			this.buCancel.Location = new System.Drawing.Point(189, 264);
			this.buCancel.Name = "buCancel";
			this.buCancel.Size = new System.Drawing.Size(75, 23);
			this.buCancel.TabIndex = 9;
			this.buCancel.Text = "Cancel";
			this.buCancel.UseVisualStyleBackColor = true;
			this.buCancel.Click += new System.EventHandler(this.buCancel_Click);
			// 
			// lblWebUser
			// 
			this.lblWebUser.AutoSize = true;
			this.lblWebUser.Location = new System.Drawing.Point(25, 61);
			this.lblWebUser.Name = "lblWebUser";
			this.lblWebUser.Size = new System.Drawing.Size(84, 13);
			this.lblWebUser.TabIndex = 9;
			this.lblWebUser.Text = "Web Username:";
			// 
			// txWebUser
			// 
			this.txWebUser.Location = new System.Drawing.Point(145, 58);
			this.txWebUser.Name = "txWebUser";
			this.txWebUser.Size = new System.Drawing.Size(100, 20);
			this.txWebUser.TabIndex = 2;
			this.txWebUser.TextChanged += new System.EventHandler(this.txWebUser_TextChanged);
			// 
			// UserSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 306);
			this.Controls.Add(this.txWebUser);
			this.Controls.Add(this.lblWebUser);
			this.Controls.Add(this.buCancel);
			this.Controls.Add(this.buSave);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.txSpeaker);
			this.Controls.Add(this.lbSpkName);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "UserSettings";
			this.Text = "Settings";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// DEMO locks the web user and all online fields but leaves the speaker name editable.
		/// </summary>
		public UserSettings(LabelText LText, apSettings ap, bool DEMO)
		{
			InitializeComponent();
			buSave.Text = LText.Word(11);
			this.Text = LText.Word(51);
			buCancel.Text = LText.Word(52);
			lbSpkName.Text = LText.Word(53);
			lblWebUser.Text = LText.Word(77);
			lblServer.Text = LText.Word(54);
			lblPort.Text = LText.Word(55);
			lblftpuser.Text = LText.Word(76);
			lblPwd1.Text = LText.Word(56);
			lblPwd2.Text = LText.Word(57);
			groupBox1.Text = LText.Word(58);
			if (DEMO) {
				txWebUser.Enabled = false;
				txLogin.Enabled = false;
				txPassword1.Enabled = false;
				txPassword2.Enabled = false;
				txPort.Enabled = false;
				txServer.Enabled = false;
			}
			buSave.Enabled = false;
			settings = ap;
			txWebUser.Text = settings.WebUsername;
			txLogin.Text = settings.FtpUser;
			txServer.Text = settings.Server;
			txPassword1.Text = settings.Password;
			txPassword2.Text = settings.Password;
			txSpeaker.Text = settings.Speaker;
			txPort.Text = settings.Port;
		}
	
		private void buSave_Click(object sender, System.EventArgs e)
		{
			string p1 = txPassword1.Text.Trim();
			string p2 = txPassword2.Text.Trim();
			// A mismatch clears the flag, so Save does nothing more until some box is edited
			// again.
			if (p1 != p2) {
				MessageBox.Show("Passwords do not match. Please retype them.");
				updated = false;
			}
			if (updated) {
				bool OK = true;
				try {
					// The parse is only a check; the port is still stored as the trimmed string.
					// Empty text, letters or a value beyond int range, such as "99999999999", all
					// throw and are reported as non-numeric.
					int test = int.Parse(txPort.Text.Trim());
				}
				catch {
					OK = false;
				}
				if (OK) {
					settings.Speaker = txSpeaker.Text.Trim();
					settings.Server = txServer.Text.Trim();
					settings.Port = txPort.Text.Trim();
					settings.FtpUser = txLogin.Text.Trim();
					settings.WebUsername = txWebUser.Text.Trim();
					// Both boxes were compared after trimming, so "abc " and "abc" count as a
					// match and "abc" is stored.
					settings.Password = txPassword1.Text.Trim();
					settings.Save();
					this.Close();					
				}
				else {
					MessageBox.Show("Port must be numerical", "Settings Error");
				}
			}
		}

		private void buCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Each TextChanged handler below does the same thing: it marks the form as edited and
		/// enables Save.
		/// </summary>
		private void txLogin_TextChanged(object sender, System.EventArgs e)
		{
			updated = true;
			buSave.Enabled = true;
		}

		private void txSpeaker_TextChanged(object sender, System.EventArgs e)
		{
			updated = true;
			buSave.Enabled = true;
		}

		private void txPort_TextChanged(object sender, System.EventArgs e)
		{
			updated = true;
			buSave.Enabled = true;
		}

		private void txPassword1_TextChanged(object sender, System.EventArgs e)
		{
			updated = true;
			buSave.Enabled = true;
		}

		private void txPassword2_TextChanged(object sender, System.EventArgs e)
		{
			updated = true;
			buSave.Enabled = true;
		}

		private void txServer_TextChanged(object sender, System.EventArgs e)
		{
			updated = true;
			buSave.Enabled = true;
		}

		private void txWebUser_TextChanged(object sender, System.EventArgs e)
		{
			updated = true;
			buSave.Enabled = true;
		}
	}
}
