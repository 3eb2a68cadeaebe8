/*
 * One checkbox mirrors the user setting checkBox2State: it is loaded when the form is built,
 * before its handler is attached, and saved at every change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FICM_flasher
{
	public class userSettings : Form
	{
		private CheckBox checkBox2;

		public userSettings()
		{
			InitializeComponent();
		}

		private void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
			Properties.Settings.Default.checkBox2State = checkBox2.Checked;
			Properties.Settings.Default.Save();
		}

		private void InitializeComponent()
		{
			this.checkBox2 = new CheckBox();
			base.SuspendLayout();
			this.checkBox2.AutoSize = true;
			this.checkBox2.Checked = Properties.Settings.Default.checkBox2State;
			this.checkBox2.Location = new Point(12, 12);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Text = "Show flash timer";
			this.checkBox2.CheckedChanged += this.checkBox2_CheckedChanged;
			base.ClientSize = new Size(260, 48);
			base.Controls.Add(this.checkBox2);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.Name = "userSettings";
			this.Text = "Settings";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
