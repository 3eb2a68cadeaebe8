/*
 * Fixed-size form that only shows a thank-you text filling it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FICM_flasher
{
	public class contributors : Form
	{
		private Label thanks;

		public contributors()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.thanks = new Label();
			base.SuspendLayout();
			this.thanks.Dock = DockStyle.Fill;
			this.thanks.Name = "thanks";
			this.thanks.Padding = new Padding(12);
			this.thanks.Text = "Thank you to everyone who has contributed strategies, testing, bug reports and code to FICM Flasher.";
			base.ClientSize = new Size(360, 110);
			base.Controls.Add(this.thanks);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.Name = "contributors";
			this.Text = "Contributors";
			base.ResumeLayout(false);
		}
	}
}
