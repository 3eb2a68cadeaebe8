// Stand-in for AutoUpdater.NET, which no registry here serves. It declares only AutoUpdater.Start
// and does the check itself: it downloads the XML at the URL, compares its version with the
// running program's and says what it found. stubs/update.xml stands in for the update server.
using System;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace AutoUpdaterDotNET
{
	public static class AutoUpdater
	{
		public static void Start(string appCast)
		{
			try
			{
				XmlDocument appCastXml = new XmlDocument();
				using (WebClient client = new WebClient())
					appCastXml.LoadXml(client.DownloadString(appCast));
				Version latest = new Version(appCastXml.SelectSingleNode("item/version").InnerText);
				string url = appCastXml.SelectSingleNode("item/url").InnerText;
				if (latest > Assembly.GetEntryAssembly().GetName().Version)
					MessageBox.Show("Version " + latest + " is available at " + url, "Update available");
				else
					MessageBox.Show("You are using the latest version.", "No update available");
			}
			catch (Exception ex)
			{
				MessageBox.Show("The update check failed: " + ex.Message, "Update check failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
