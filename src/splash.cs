using System;
using System.Drawing;
using System.Windows.Forms;

namespace FICM_flasher
{
	/// <summary>
	/// First window. It closes itself after a short while, so that Program.Main goes on to MainActivity.
	/// </summary>
	public class splash : Form
	{
		/// <summary>
		/// True only when the activation key saved in the user settings passes the licence check.
		/// </summary>
		public bool licensed;
		private Label title;
		private System.Windows.Forms.Timer closeTimer;

		public splash()
		{
			licensed = activateWindow.KeyValid(Properties.Settings.Default.activationKey);
			InitializeComponent();
		}

		private void splash_Load(object sender, EventArgs e)
		{
			closeTimer.Start();
		}

		private void closeTimer_Tick(object sender, EventArgs e)
		{
			closeTimer.Stop();
			Close();
		}

		private void InitializeComponent()
		{
			this.title = new Label();
			this.closeTimer = new System.Windows.Forms.Timer();
			base.SuspendLayout();
			this.title.Dock = DockStyle.Fill;
			this.title.Font = new Font("Microsoft Sans Serif", 20f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.title.Name = "title";
			this.title.Text = "FICM Flasher";
			this.title.TextAlign = ContentAlignment.MiddleCenter;
			this.closeTimer.Interval = 2000;
			this.closeTimer.Tick += this.closeTimer_Tick;
			base.ClientSize = new Size(400, 200);
			base.Controls.Add(this.title);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "splash";
			base.StartPosition = FormStartPosition.CenterScreen;
			base.Load += this.splash_Load;
			base.ResumeLayout(false);
		}
	}
}
