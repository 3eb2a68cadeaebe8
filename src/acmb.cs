/*
 * The static Show builds the box, starts its form timer and blocks in ShowDialog until the timer's
 * first tick or the OK button closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FICM_flasher
{
	/// <summary>
	/// A message box that closes itself after the given time.
	/// </summary>
	public class acmb : Form
	{
		private Label message;
		private Button okButton;
		private System.Windows.Forms.Timer closeTimer;

		private acmb(string text, string caption, int milliseconds)
		{
			InitializeComponent();
			this.message.Text = text;
			this.Text = caption;
			// Windows Forms rejects an Interval below 1, so milliseconds must be at least 1.
			this.closeTimer.Interval = milliseconds;
		}

		public static void Show(string text, string caption, int milliseconds)
		{
			using (acmb box = new acmb(text, caption, milliseconds))
			{
				box.closeTimer.Start();
				box.ShowDialog();
				box.closeTimer.Stop();
			}
		}

		private void closeTimer_Tick(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.message = new Label();
			this.okButton = new Button();
			this.closeTimer = new System.Windows.Forms.Timer();
			base.SuspendLayout();
			this.message.Location = new Point(12, 12);
			this.message.Name = "message";
			this.message.Size = new Size(360, 50);
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(272, 70);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(100, 30);
			this.okButton.Text = "OK";
			this.closeTimer.Tick += this.closeTimer_Tick;
			base.AcceptButton = this.okButton;
			base.ClientSize = new Size(384, 112);
			base.Controls.Add(this.message);
			base.Controls.Add(this.okButton);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "acmb";
			base.StartPosition = FormStartPosition.CenterParent;
			base.ResumeLayout(false);
		}
	}
}
