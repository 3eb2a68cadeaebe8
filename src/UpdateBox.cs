/*
 * Shows the running assembly's version; its button passes the application-scoped updateUrl setting
 * to AutoUpdater.Start, which carries out the update check.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AutoUpdaterDotNET;

namespace FICM_flasher
{
	public class UpdateBox : Form
	{
		private Label versionLabel;
		private Button checkButton;

		public UpdateBox()
		{
			InitializeComponent();
			this.versionLabel.Text = "Current version: " + Assembly.GetExecutingAssembly().GetName().Version;
		}

		private void checkButton_Click(object sender, EventArgs e)
		{
			AutoUpdater.Start(Properties.Settings.Default.updateUrl);
		}

		private void InitializeComponent()
		{
			this.versionLabel = new Label();
			this.checkButton = new Button();
			base.SuspendLayout();
			this.versionLabel.AutoSize = true;
			this.versionLabel.Location = new Point(12, 15);
			this.versionLabel.Name = "versionLabel";
			this.checkButton.Location = new Point(12, 45);
			this.checkButton.Name = "checkButton";
			this.checkButton.Size = new Size(160, 30);
			this.checkButton.Text = "Check for update";
			this.checkButton.Click += this.checkButton_Click;
			base.ClientSize = new Size(280, 90);
			base.Controls.Add(this.versionLabel);
			base.Controls.Add(this.checkButton);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.Name = "UpdateBox";
			this.Text = "Check for update";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
