/*
 * Fixed-size form showing donation text that names this machine, read when the form is built.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FICM_flasher
{
	public class donations : Form
	{
		private Label donateText;

		public donations()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.donateText = new Label();
			base.SuspendLayout();
			this.donateText.Dock = DockStyle.Fill;
			this.donateText.Name = "donateText";
			this.donateText.Padding = new Padding(12);
			this.donateText.Text = "FICM Flasher is free. Donors receive an activation key for their computer (this one is named \"" + Environment.MachineName + "\"). Entered under Update > Activate, it unlocks exporting strategies from the database: hold Shift and click the write button.";
			base.ClientSize = new Size(400, 130);
			base.Controls.Add(this.donateText);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.Name = "donations";
			this.Text = "Donations";
			base.ResumeLayout(false);
		}
	}
}
