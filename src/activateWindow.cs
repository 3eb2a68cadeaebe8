/*
 * An entered key counts only if KeyValid verifies it with the embedded public key as an RSA
 * SHA-256 signature over the UTF-8 bytes of this machine's name; an accepted key is stored in the
 * activationKey user setting and saved, while a refused one only brings up a message.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace FICM_flasher
{
	/// <summary>
	/// Takes the activation key that unlocks exporting strategies from the database.
	/// </summary>
	public class activateWindow : Form
	{
		// The public half of the author's key. A valid key is this machine's name signed with the
		// private half, which is not part of this code.
		private const string PublicKey = "<RSAKeyValue><Modulus>ud1ZPq3aehQHyJmD24B68DZvVoAGm6+kxLB0wFZh1N4u2gUvXDEwadD7AYUBF/5UZf2iXiTwtEQJcVoAOJMM37HfDdHV7iItvmFUN8zXHbIA/gCa8tDYRNtWE5qqfz2WGHhypzuWUOSEdM/IkkCb8gz8QSLiioVzHqQNHzH7mb8=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
		private Label keyLabel;
		private TextBox keyBox;
		private Button activateButton;

		public activateWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Any exception, such as text that is not Base64, ends in false.
		/// </summary>
		public static bool KeyValid(string key)
		{
			try
			{
				using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
				{
					rsa.FromXmlString(PublicKey);
					// The machine name is read at each check, so a saved key fails once the
					// machine is renamed.
					return rsa.VerifyData(Encoding.UTF8.GetBytes(Environment.MachineName), "SHA256", Convert.FromBase64String(key));
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void activateButton_Click(object sender, EventArgs e)
		{
			if (KeyValid(keyBox.Text))
			{
				Properties.Settings.Default.activationKey = keyBox.Text;
				Properties.Settings.Default.Save();
				MessageBox.Show("Activated: exporting strategies is unlocked.", "Activate");
				Close();
			}
			else
			{
				MessageBox.Show("Invalid activation key", "Activate", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void InitializeComponent()
		{
			this.keyLabel = new Label();
			this.keyBox = new TextBox();
			this.activateButton = new Button();
			base.SuspendLayout();
			this.keyLabel.AutoSize = true;
			this.keyLabel.Location = new Point(12, 15);
			this.keyLabel.Name = "keyLabel";
			this.keyLabel.Text = "Activation key for " + Environment.MachineName + ":";
			this.keyBox.Location = new Point(12, 40);
			this.keyBox.Name = "keyBox";
			this.keyBox.Size = new Size(360, 22);
			this.activateButton.Location = new Point(272, 72);
			this.activateButton.Name = "activateButton";
			this.activateButton.Size = new Size(100, 30);
			this.activateButton.Text = "Activate";
			this.activateButton.Click += this.activateButton_Click;
			base.AcceptButton = this.activateButton;
			base.ClientSize = new Size(384, 114);
			base.Controls.Add(this.keyLabel);
			base.Controls.Add(this.keyBox);
			base.Controls.Add(this.activateButton);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.Name = "activateWindow";
			this.Text = "Activate";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
