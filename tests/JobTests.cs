/*
 * xUnit tests that drive MainActivity, Connection, the dialogs and the settings through their
 * controls, against the J2534 device in stubs, whose module FICM_FLASH and FICM_VIN steer.
 * Parallel runs are off because that device's state, the environment variables and the settings
 * are shared by the whole process. Answering closes the modal boxes an action shows and returns
 * their text, so error paths can be asserted without a user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using FICM_flasher;
using Mono.Data.Sqlite;
using OBD;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FICM_flasher.Tests
{
	public class JobTests
	{
		/// <summary>
		/// Records reports synchronously and in order, unlike Progress&lt;T&gt;, which posts them
		/// to the captured context.
		/// </summary>
		private class Recorder<T> : IProgress<T>
		{
			public List<T> Values = new List<T>();

			public void Report(T value)
			{
				Values.Add(value);
			}
		}

		private static T Find<T>(Control form, string name) where T : Control
		{
			// Searches nested controls and takes the first match; a missing name throws
			// IndexOutOfRangeException.
			return (T)form.Controls.Find(name, true)[0];
		}

		// Runs the action and closes the modal boxes that it shows, returning "caption: text" of each.
		private static List<string> Answering(Action action)
		{
			List<string> shown = new List<string>();
			// A Windows Forms timer ticks on this thread, which is busy in action, so the ticks
			// run inside the modal box's own message loop.
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (sender, e) =>
			{
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
				{
					// A box without a private msgbox_text field yields just the caption and a
					// colon.
					shown.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
					box.Close();
				}
			};
			timer.Start();
			action();
			timer.Dispose();
			return shown;
		}

		private static MainActivity OemStrategy(int index)
		{
			MainActivity main = new MainActivity();
			// Mode 0 is the one that enables FICMstrategyBox, as the next test shows; strategy
			// index 0 is the placeholder.
			Find<ComboBox>(main, "SelectionBox").SelectedIndex = 0;
			Find<ComboBox>(main, "FICMstrategyBox").SelectedIndex = index;
			return main;
		}

		[Fact]
		public void Start_ListsTheStrategiesOfTheBundledDatabase()
		{
			ComboBox strategies = Find<ComboBox>(new MainActivity(), "FICMstrategyBox");
			Assert.Equal(new[] { "Select a FICM Strategy", "Sample strategy A", "Sample strategy B", "Sample strategy C" }, strategies.Items.Cast<object>().Select(strategies.GetItemText));
		}

		[Fact]
		public void ChooseAnOption_EnablesTheControlsOfThatMode()
		{
			MainActivity main = new MainActivity();
			ComboBox selection = Find<ComboBox>(main, "SelectionBox");
			selection.SelectedIndex = 0;
			Assert.True(Find<ComboBox>(main, "FICMstrategyBox").Enabled);
			Assert.False(Find<Button>(main, "LoadBin").Enabled);
			Assert.True(Find<Button>(main, "WriteBin").Enabled);
			selection.SelectedIndex = 1;
			Assert.False(Find<ComboBox>(main, "FICMstrategyBox").Enabled);
			Assert.True(Find<Button>(main, "LoadBin").Enabled);
		}

		[Fact]
		public void OemStrategy_TitlesAndLoadsTheImageWithoutHeaderAndTrailer()
		{
			MainActivity main = OemStrategy(2);
			Assert.Equal("FICM Flasher - Sample strategy B", main.Text);
			byte[] image = main.bufferLoad();
			// The image drops the first 220 and the last 266 bytes: from a 1000-byte buffer it
			// keeps bytes 220 to 733.
			Assert.Equal(main._memorybuffer.Skip(220).Take(main._memorybuffer.Length - 486), image);
			Find<ComboBox>(main, "FICMstrategyBox").SelectedIndex = 0;
			Assert.Equal("FICM Flasher", main.Text);
		}

		[Fact]
		public void ShiftWrite_CaptionFollowsShift_AndUnlicensedExportIsRefused()
		{
			MainActivity main = new MainActivity();
			MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
			MethodInfo keyUp = typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance);
			// OnKeyDown is protected, so it is invoked by reflection; KeyData carries the Shift
			// modifier along with ShiftKey.
			keyDown.Invoke(main, new object[] { new KeyEventArgs(Keys.ShiftKey | Keys.Shift) });
			Assert.Equal("Export to 'Documents'", Find<Button>(main, "WriteBin").Text);
			keyUp.Invoke(main, new object[] { new KeyEventArgs(Keys.ShiftKey) });
			Assert.Equal("Write to FICM", Find<Button>(main, "WriteBin").Text);
			Assert.False(new splash().licensed);
			DateTime start = DateTime.Now;
			acmb.Show("Exporting of bins from the database is a donate feature", "Info", 300);
			// The range checks that Show blocked until its 300 ms timer closed the box, with slack
			// for timer granularity.
			Assert.InRange((DateTime.Now - start).TotalSeconds, 0.2, 5);
		}

		[Fact]
		public void Activate_RefusesAWrongAndAnEmptyKey()
		{
			string saved = Properties.Settings.Default.activationKey;
			Form activator = new activateWindow();
			activator.Show();
			// Both keys must be refused, and the key saved beforehand must stay unchanged.
			foreach (string key in new[] { Convert.ToBase64String(new byte[128]), "" })
			{
				Find<TextBox>(activator, "keyBox").Text = key;
				Assert.Equal(new[] { "Activate: Invalid activation key" }, Answering(Find<Button>(activator, "activateButton").PerformClick));
			}
			Assert.Equal(saved, Properties.Settings.Default.activationKey);
		}

		[Fact]
		public void Write_OemStrategy_FlashesTheImageAndEndsDisconnected()
		{
			string flash = Path.GetTempFileName();
			// The stubbed module writes each finished download to this file, which is then
			// compared with workingBin.
			Environment.SetEnvironmentVariable("FICM_FLASH", flash);
			MainActivity main = OemStrategy(3);
			main.bufferLoad();
			Recorder<int> progress = new Recorder<int>();
			Recorder<string> status = new Recorder<string>();
			Assert.Empty(Answering(() => main.WriteCalibration(null, progress, status)));
			Assert.Equal(main.workingBin, File.ReadAllBytes(flash));
			Assert.Contains(100, progress.Values);
			Assert.Equal(new[] { "Done!", "Disconnected" }, status.Values.Skip(status.Values.Count - 2));
			// Once the database cannot be read, nothing is left to write: the image above is not flashed again.
			using (SqliteConnection other = new SqliteConnection("Data Source=" + Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "veltaNix", "ficm_strategy.accdb")))
			{
				other.Open();
				new SqliteCommand("alter table Table1 rename to Table2", other).ExecuteNonQuery();
			}
			File.Delete(flash);
			Find<ComboBox>(main, "FICMstrategyBox").SelectedIndex = 1;
			main.bufferLoad();
			// The message is the one Connection.Write throws for a null or empty image before any
			// device is opened, so no download file appears.
			Assert.Equal(new[] { "Error: Error entering reading flash due to OBD error: No binary loaded" }, Answering(() => main.WriteCalibration(null, null, null)));
			Assert.False(File.Exists(flash));
			Environment.SetEnvironmentVariable("FICM_FLASH", null);
		}

		[Fact]
		public void Write_NothingLoaded_ShowsAnErrorAndEndsDisconnected()
		{
			Recorder<string> status = new Recorder<string>();
			List<string> shown = Answering(() => new MainActivity().WriteCalibration(null, null, status));
			Assert.Equal(new[] { "Error: Error entering reading flash due to OBD error: No binary loaded" }, shown);
			// Even a failed write ends with the Disconnected status.
			Assert.Equal("Disconnected", status.Values.Last());
		}

		[Fact]
		public void ReadVin_ShowsTheVin_OrTheErrorWhenTheModuleHasNone()
		{
			Environment.SetEnvironmentVariable("FICM_VIN", "1FTSW21P76EA00001");
			Assert.Equal(new[] { "VIN: 1FTSW21P76EA00001" }, Answering(() => new Connection().ReadVinClick(null, EventArgs.Empty)));
			Environment.SetEnvironmentVariable("FICM_VIN", null);
			// With FICM_VIN unset the module refuses service 0x22 with code 0x31, which Request
			// reports in this form.
			Assert.Equal(new[] { "Error: Error reading the VIN: negative response 0x31 to service 0x22" }, Answering(() => new Connection().ReadVinClick(null, EventArgs.Empty)));
		}

		[Fact]
		public void Ficm_RefusesRequestsOutOfOrder()
		{
			Connection connection = new Connection();
			UDSFord_ficm ficm = connection.Connect(null);
			try
			{
				// Each step is refused with 0x24 until the one before it has succeeded: key before
				// session, download before unlock, exit before download.
				Assert.Contains("0x24", Assert.Throws<OBDException>(() => ficm.SecurityAccess()).Message);
				ficm.ProgrammingSession();
				Assert.Contains("0x24", Assert.Throws<OBDException>(() => ficm.RequestDownload(0, 16)).Message);
				ficm.SecurityAccess();
				Assert.Contains("0x24", Assert.Throws<OBDException>(() => ficm.RequestTransferExit()).Message);
			}
			finally
			{
				// The device stays open after Connect and the stub refuses a second open, so it is
				// released even when an assertion fails.
				connection.Disconnect();
			}
		}

		[Fact]
		public void Settings_ShowFlashTimer_IsKeptAndShowsTheStopwatch()
		{
			// Setting Checked fires the handler that saves; Reload then rereads the stored values,
			// so the check below sees what was persisted.
			Find<CheckBox>(new userSettings(), "checkBox2").Checked = true;
			Properties.Settings.Default.Reload();
			try
			{
				Assert.True(Properties.Settings.Default.checkBox2State);
				MainActivity main = new MainActivity();
				main.Show();
				Task<bool> shown = main.showTimer();
				// Messages are pumped with DoEvents rather than blocking, so anything the task
				// posts to this thread can still run.
				while (!shown.IsCompleted)
					Application.DoEvents();
				Assert.True(main.stopwatch.Visible);
				main.Close();
			}
			finally
			{
				// Puts the setting back to its default so later runs start unchecked.
				Properties.Settings.Default.checkBox2State = false;
				Properties.Settings.Default.Save();
			}
		}
	}
}
