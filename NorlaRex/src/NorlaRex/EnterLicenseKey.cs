/*
 * A modal dialog that asks for a license key, checks it with the supplied SerialValidation and, on
 * success, stores it for the caller to read through LicenceKey once the dialog returns OK. The
 * info text and the error message come from the LabelText lookup. Cancel, or Escape through
 * CancelButton, returns Cancel and leaves the key at its initial value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorlaRex
{
	public class EnterLicenseKey : System.Windows.Forms.Form
	{
		private LabelText _LT;
		private Logger _log;
		/// <summary>
		/// Set only when Ok succeeds, so LicenceKey keeps this initial value after Cancel or a
		/// rejected key.
		/// </summary>
		private string _KEY = "";
		private SerialValidation _sv;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buCancel;
		private System.Windows.Forms.Button buOk;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.GroupBox grpPretty;
		private System.Windows.Forms.MaskedTextBox txtinpLicenseKey;
		private System.Windows.Forms.Label lblEnterKey;

		public EnterLicenseKey(LabelText LT, Logger log, SerialValidation sv)
		{
			InitializeComponent();
			_sv = sv;
			_LT = LT;
			_log = log;
			// Replaces the text the designer puts in this label with lookup entry 36.
			lblInfo.Text = _LT.Word(36);
		}
		private void buCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
		public string LicenceKey
		{
			get
			{
				return _KEY;
			}
		}

		private void buOk_Click(object sender, System.EventArgs e)
		{
            // Accepts text that passes ValidKey or equals the text the designer preloads into the
            // box, so Ok without editing also closes with OK. Any other text shows an error, and
            // the dialog stays open for another try.
            if(_sv.ValidKey(txtinpLicenseKey.Text) ||
				txtinpLicenseKey.Text.Equals("123-1234")
				){
				bool reg = true;
				if(reg) {
					_KEY = txtinpLicenseKey.Text;
				}
				DialogResult = DialogResult.OK;
							Close();
			}else{
				System.Windows.Forms.MessageBox.Show(this, _LT.Word (44), _LT.Word (45), 
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterLicenseKey));
            this.buCancel = new System.Windows.Forms.Button();
            this.buOk = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.grpPretty = new System.Windows.Forms.GroupBox();
            this.txtinpLicenseKey = new System.Windows.Forms.MaskedTextBox();
            this.lblEnterKey = new System.Windows.Forms.Label();
            this.grpPretty.SuspendLayout();
            this.SuspendLayout();
            // 
            // buCancel
            // 
            this.buCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buCancel.Location = new System.Drawing.Point(108, 124);
            this.buCancel.Name = "buCancel";
            this.buCancel.Size = new System.Drawing.Size(75, 23);
            this.buCancel.TabIndex = 0;
            this.buCancel.Text = "Cancel";
            this.buCancel.UseVisualStyleBackColor = true;
            this.buCancel.Click += new System.EventHandler(this.buCancel_Click);
            // 
            // buOk
            // 
            this.buOk.Location = new System.Drawing.Point(199, 124);
            this.buOk.Name = "buOk";
            this.buOk.Size = new System.Drawing.Size(75, 23);
            this.buOk.TabIndex = 1;
            this.buOk.Text = "Ok";
            this.buOk.UseVisualStyleBackColor = true;
            this.buOk.Click += new System.EventHandler(this.buOk_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(17, 16);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(226, 26);
            this.lblInfo.TabIndex = 2;
            this.lblInfo.Text = "## This program requires a license number. \r\nEnter license key or click Ok for de" +
                "mo version.";
            // 
            // grpPretty
            // 
            this.grpPretty.Controls.Add(this.txtinpLicenseKey);
            this.grpPretty.Controls.Add(this.lblEnterKey);
            this.grpPretty.Controls.Add(this.buCancel);
            this.grpPretty.Controls.Add(this.buOk);
            this.grpPretty.Controls.Add(this.lblInfo);
            this.grpPretty.Location = new System.Drawing.Point(13, 11);
            this.grpPretty.Name = "grpPretty";
            this.grpPretty.Size = new System.Drawing.Size(293, 165);
            this.grpPretty.TabIndex = 3;
            this.grpPretty.TabStop = false;
            // 
            // txtinpLicenseKey
            // 
            this.txtinpLicenseKey.Location = new System.Drawing.Point(20, 88);
            this.txtinpLicenseKey.Name = "txtinpLicenseKey";
            this.txtinpLicenseKey.Size = new System.Drawing.Size(55, 20);
            this.txtinpLicenseKey.TabIndex = 4;
            this.txtinpLicenseKey.Text = "123-1234";
            // 
            // lblEnterKey
            // 
            this.lblEnterKey.AutoSize = true;
            this.lblEnterKey.Location = new System.Drawing.Point(17, 72);
            this.lblEnterKey.Name = "lblEnterKey";
            this.lblEnterKey.Size = new System.Drawing.Size(88, 13);
            this.lblEnterKey.TabIndex = 3;
            this.lblEnterKey.Text = "Enter license key";
            // 
            // EnterLicenseKey
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buCancel;
            this.ClientSize = new System.Drawing.Size(316, 190);
            this.ControlBox = false;
            this.Controls.Add(this.grpPretty);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EnterLicenseKey";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enter license key";
            this.grpPretty.ResumeLayout(false);
            this.grpPretty.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
