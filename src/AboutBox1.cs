using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace FICM_flasher
{
	public class AboutBox1 : Form
	{
		private Label aboutText;
		private Button okButton;

		public AboutBox1()
		{
			InitializeComponent();
			Assembly assembly = Assembly.GetExecutingAssembly();
			// Each attribute is used without a null check, so a missing one throws here.
			this.aboutText.Text = assembly.GetCustomAttribute<AssemblyProductAttribute>().Product + "\r\nVersion " + assembly.GetName().Version + "\r\n" + assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright + "\r\n\r\n" + assembly.GetCustomAttribute<AssemblyDescriptionAttribute>().Description;
		}

		private void InitializeComponent()
		{
			this.aboutText = new Label();
			this.okButton = new Button();
			base.SuspendLayout();
			this.aboutText.Location = new Point(12, 12);
			this.aboutText.Name = "aboutText";
			this.aboutText.Size = new Size(360, 100);
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(272, 118);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(100, 30);
			this.okButton.Text = "OK";
			this.okButton.Click += (sender, e) => Close();
			base.AcceptButton = this.okButton;
			base.ClientSize = new Size(384, 160);
			base.Controls.Add(this.aboutText);
			base.Controls.Add(this.okButton);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.Name = "AboutBox1";
			this.Text = "About FICM Flasher";
			base.ResumeLayout(false);
		}
	}
}
