/*
 * Shows the splash form until it closes, then runs the main window on the same STA thread.
 */
using System;
using System.Windows.Forms;

namespace FICM_flasher
{
    internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new splash());


			Application.Run(new MainActivity());
		}
	}
}
