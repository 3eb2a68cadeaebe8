/*
 * Main window of a tool that writes a binary through a J2534 pass-through device. At start it
 * copies the bundled strategy database into a folder under local application data. It then opens
 * an OLE DB connection, keeps it open in conn, and binds the strategy names to a combo box. A
 * binary comes either from a file, where LoadBin_Click fills workingBin, or from the database,
 * where LoadfromDb fills _memorybuffer and bufferLoad trims it into workingBin. WriteBin_Click
 * chooses by modifier key: Shift exports the database binary, Control calls ReadVinClick, and no
 * modifier writes workingBin on a worker task with progress reported back to the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using J2534DotNet;
using OBD;
using AutoUpdaterDotNET;
using System.Drawing;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace FICM_flasher
{
    public class MainActivity : Form

    {
        private J2534Extended _passThru;

        private splash s;

        private UDSFord_ficm _comm;
		public OleDbConnection conn;
        private IContainer components;
        private MenuStrip menuStrip1;
        private TextBox WarningText;
        private TextBox BinText;
        private ComboBox SelectionBox;
        private ComboBox FICMstrategyBox;
        private Button LoadBin;
		private Button WriteBin;
        private ProgressBar progressBar;
        private ToolStripMenuItem infoTab;
        private ToolStripMenuItem UpdateTab;
        private ToolStripMenuItem contribTab;
        private ToolStripMenuItem donateTab;
        private ToolStripMenuItem AboutBox1;
        private ToolStripMenuItem ActivateTab;
        private ToolStripMenuItem UpdateBox;
        private ToolStripMenuItem settingsTab;
        public TextBox stopwatch;
        /// <summary>
        /// Raw bytes of the file picked in LoadBin_Click; workingBin receives a separate copy of
        /// them.
        /// </summary>
        public byte[] _ficm_bin;
        /// <summary>
        /// Last strat_bin blob read by LoadfromDb; it starts empty rather than null so the Length
        /// checks in ExportFromDB and bufferLoad have an array to read.
        /// </summary>
        public byte[] _memorybuffer= new byte[0];
        public static int binlength;
        /// <summary>
        /// Bytes handed to Connection.Write by WriteCalibration: the whole file from LoadBin_Click
        /// or the trimmed database blob from bufferLoad, and null after either one fails.
        /// </summary>
        public byte[] workingBin;
        public static string binary_name;
        private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        private userSettings set;
        /// <summary>
        /// Read once by the field initializer, so a setting changed later has no effect on this
        /// form until a new one is built.
        /// </summary>
        private bool showFlashTimer = Properties.Settings.Default.checkBox2State;

        public MainActivity()
        {
            string dataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "veltaNix");
            Directory.CreateDirectory(dataDirectory);
            var databaseFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "veltaNix", "ficm_strategy.accdb");
            // Sets the value that the |DataDirectory| token in Oleloader's connection string
            // resolves to; it must be in place before moveDB opens the connection.
            AppDomain.CurrentDomain.SetData("DataDirectory", dataDirectory);
            InitializeComponent();
            // Runs after InitializeComponent because Oleloader binds the FICMstrategyBox created
            // there.
            moveDB(databaseFile);
            SetupShiftEvents(this);

            showTimer();
            _timer.Interval = 1000;
            _timer.Enabled = false;
            _timer.Tick += new EventHandler(timer_Tick);
            
        }
		void moveDB(string databaseFile)
		{
        var bundledDatabase = Properties.Resources.ficm_strategy;
        // Overwrites the local copy on every start, so changes made to that file do not survive a
        // restart.
        File.WriteAllBytes(databaseFile, bundledDatabase);
        Oleloader();
        }
		public void Oleloader()
		{
            string connectionString = "Provider = Microsoft.ACE.OLEDB.12.0; Data Source = |DataDirectory|\\ficm_strategy.accdb";
            conn = new OleDbConnection(connectionString);
            // Open sits outside the try, so an exception from it is not caught below and leaves
            // the constructor.
            conn.Open();
            try
            {
                // Only the name and blob columns are loaded, and each combo box index is the row's
                // position in this result.
                OleDbDataAdapter oleDbAdapter = new OleDbDataAdapter("select [strat_name],[strat_bin] from Table1", conn);
                DataSet ds = new DataSet();
                oleDbAdapter.Fill(ds);
                FICMstrategyBox.DisplayMember = "strat_name";
                // No value member: the query has no ID column, so SelectedValue is the row, whose item
                // text is the strategy name.
                FICMstrategyBox.ValueMember = "";
                FICMstrategyBox.DataSource = ds.Tables[0];
            }
            catch (Exception)
            {
                MessageBox.Show("No Database Found");
            }
		}
        void timer_Tick(object sender, EventArgs e)
        {
            _timer.Enabled = true;
            flashTime();
		}

		//show time task
		public async Task<bool> showTimer()
		{
            
            // Run on the UI thread's scheduler, as the body changes a control and calls DoEvents.
            await Task.Factory.StartNew(() =>
            {
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                while (stopwatch.ElapsedMilliseconds < 500)
                {
                    // Both branches return on the first pass, so the 500 ms loop body runs once
                    // and only sets the stopwatch box's visibility.
                    if (showFlashTimer == true)
                    {
                        this.stopwatch.Visible = true;
                        Application.DoEvents();
                        return;
                    }
                    else
                    {
                        this.stopwatch.Visible = false;
                        Application.DoEvents();
                        return;

                    }
                }
                return;
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());            
            // The constructor does not await this, so the returned setting value is unused there.
            return showFlashTimer;
            
            
        }
        public void hideTimer(Object sender)
        {
            stopwatch.Visible = false;
        }
        public void flashTime()
		{
            // count is a local that starts at 0 on every call, so with Interval 1000 the text
            // shown is "1000".
            int count = 0;
            _timer.Start();
            count += _timer.Interval;
            if (_timer.Enabled)
            {
                stopwatch.Text = count.ToString();
            }
            Task.WaitAll();
            _timer.Stop();

        }

		public void SelectionBox_SelectedIndexChanged(object sender, EventArgs e)
		{
            // Each option enables WriteBin: OEM leaves the strategy list enabled and the file
            // button disabled, and Custom does the reverse.
            if (SelectionBox.SelectedItem.ToString() == "OEM Strategy")
            {

                FICMstrategyBox.Enabled = true;
                LoadBin.Enabled = false;
                WriteBin.Enabled = true;
            }

            if (SelectionBox.SelectedItem.ToString() == "Custom Strategy")
            {
                FICMstrategyBox.Enabled = false;
                LoadBin.Enabled = true;
                WriteBin.Enabled = true;
            }





        }
		public void FICMstrategyBox_SelectedIndexChanged(object sender, EventArgs e)
		{
           // Index 0 takes the else branch, which only resets the title and loads nothing.
           if(FICMstrategyBox.SelectedIndex !=0)
           {
				var text = FICMstrategyBox.GetItemText(this.FICMstrategyBox.SelectedValue);
				Text = "FICM Flasher - " + text;
				Trace.WriteLine("Selected: " + text);
				// The returned array is discarded; the blob stays in _memorybuffer for bufferLoad
				// and ExportFromDB.
				LoadfromDb();
			}
			else
			{
				Text = "FICM Flasher";
			}
		}
		private void LoadBin_Click(object sender, EventArgs e)
		{
			try
			{
				OpenFileDialog openFileDialog1 = new OpenFileDialog
				{
					Filter = "BIN files (*.bin)|*.bin"
				};
				if (openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					string path = openFileDialog1.FileName;
					string fileName = Path.GetFileName(path);
					this._ficm_bin = File.ReadAllBytes(path);
					Text = "FICM Flasher - " + fileName;
					Trace.WriteLine("Selected: " + fileName);

					// workingBin is a separate copy, so _ficm_bin keeps the file exactly as it was
					// read; resizing to the same length changes nothing.
					this.workingBin = new byte[this._ficm_bin.Length];
					Array.Resize<byte>(ref this.workingBin, this._ficm_bin.Length);
					Array.Copy(this._ficm_bin, 0, this.workingBin, 0, this._ficm_bin.Length);
				}
			}
			catch (Exception)
			{
				// The earlier binary is dropped, so it is not written in place of the file that failed to read.
				this.workingBin = null;
				// The field was just set to null, so this branch is taken on every failure.
				if (this.workingBin == null || this.workingBin.Length == 0)
				{
					MessageBox.Show("Please select a binary", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}

			}
		}

		private byte[] LoadfromDb()
		{
			try
			{

                OleDbCommand disCmd = new OleDbCommand();
				// OLE DB binds '?' by position, so the "@id" name is ignored. With index 3, the
				// single-row reader returns one row whose id exceeds 3, and the loop keeps that
				// row's blob.
				disCmd.CommandText = "Select [strat_bin] from Table1 where id>?";
				disCmd.Parameters.AddWithValue("@id", this.FICMstrategyBox.SelectedIndex);
				// Uses the shared connection that Oleloader opened and left open.
				disCmd.Connection = conn;
	            
				OleDbDataReader oleDbDataReader = disCmd.ExecuteReader(CommandBehavior.SingleRow);
				while (oleDbDataReader.Read())
				{
					this._memorybuffer = (byte[])oleDbDataReader["strat_bin"];
				}
				oleDbDataReader.Close();
				disCmd.Dispose();
				return this._memorybuffer;

			}
            catch (Exception)
            {
				// On failure the buffer is emptied, so a binary from an earlier selection is not written.
				this._memorybuffer = new byte[0];
				// This is always true here, so a failure returns null, while success returns the
				// buffer.
				if (this._memorybuffer.Length == 0)
				{
					return null;
				}
            }
            return this._memorybuffer;
		}
        /// <summary>
        /// The recursion hooks every control that exists at the time of the call, so the
        /// constructor runs it after InitializeComponent.
        /// </summary>
        private void SetupShiftEvents(Control parent)
        {
            // listen for shift key being pressed anywhere on the form
            parent.KeyDown += (object sender, KeyEventArgs eventArgs) =>
            {
                switch (eventArgs.KeyCode)
                {
                    case Keys.ShiftKey:
                        // Changes only the label; WriteBin_Click checks ModifierKeys itself when
                        // clicked.
                        WriteBin.Text = "Export to 'Documents'";                     
                        break;
                }
            };

            // listen for shift release anywhere on the form
            parent.KeyUp += (object sender, KeyEventArgs eventArgs) =>
            {
                switch (eventArgs.KeyCode)
                {
                    case Keys.ShiftKey:
                        WriteBin.Text = "Write to FICM";
                        break;
                }
            };

            // setup the same event handler for children as well, in case part of your form is covered by 
            // a panel or some other control
            foreach (Control control in parent.Controls)
            {
                SetupShiftEvents(control);
            }
        }
        private void ExportFromDB()
		{
			var text = FICMstrategyBox.GetItemText(this.FICMstrategyBox.SelectedValue);
			// The file is named after the selected strategy and placed in the Documents folder.
			string pathtowrite = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + text + ".bin";
			try
			{
				if(ModifierKeys == Keys.Shift)
                {
					// Drops the first 220 and the last 266 bytes, so a 1000-byte blob becomes 780
					// and then 514 bytes. A blob under 486 bytes makes an array size negative, and
					// the general handler below reports "Please Select a Binary".
					byte[] bufferwrite = new byte[this._memorybuffer.Length - 220];
					Array.Copy(this._memorybuffer, 220, bufferwrite, 0, bufferwrite.Length);
					Array.Resize<byte>(ref bufferwrite, bufferwrite.Length - 266);
					File.WriteAllBytes(pathtowrite, bufferwrite);
					MessageBox.Show("Exported:  " + bufferwrite.Length.ToString());
                }
                else if(this._memorybuffer.Length == 0)
                {
					throw new Exception();

				}

            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
				acmb.Show(ex.Message, "Error", 2500);
			}
            catch (Exception)
            {
				acmb.Show("Please Select a Binary", "Error", 2500);
			}
        }
		/// <summary>
		/// Runs synchronously and returns a completed task. Errors are shown in message boxes and
		/// not rethrown, so the awaiting caller always sees success. The finally block always
		/// resets progress, reports Done and Disconnected with a one-second pause, and disconnects.
		/// </summary>
		public Task WriteCalibration(J2534Extended _passThru, IProgress<int> progress, IProgress<string> status)
		{
			Connection connection = new Connection();
			try
			{
                
                if (progress != null)
					progress.Report(0);

				if (status != null)
					status.Report("Connected");

						// Reads workingBin at the time of the call, which is null if the last load
						// failed.
						connection.Write(workingBin, _passThru, progress, status);

					}
			catch (OBD.OBDException obdException)
			{
				MessageBox.Show("Error entering reading flash due to OBD error: " + obdException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unknown error occured whilst entering security level: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			finally
			{
				if (progress != null)
					progress.Report(0);

				if (status != null)
					status.Report("Done!");
				// When reached through Task.Run in WriteBin_Click, this blocks the worker thread,
				// not the UI thread.
				Thread.Sleep(1000);
				if (status != null)
					status.Report("Disconnected");
				connection.Disconnect();
			}
			return Task.CompletedTask;


		}
		public byte[] bufferLoad()

        { 
			try
			{
				// Only the OEM option rebuilds workingBin; under Custom, the last return hands
				// back the file bytes from LoadBin_Click unchanged.
				if (SelectionBox.SelectedItem.ToString() == "OEM Strategy")
				{
					// Same trim as ExportFromDB: a 1000-byte blob yields a 514-byte workingBin,
					// and a blob under 486 bytes throws into the handler below.
					byte[] bufferwrite = new byte[this._memorybuffer.Length - 220];
					Array.Copy(this._memorybuffer, 220, bufferwrite, 0, bufferwrite.Length);
					Array.Resize<byte>(ref bufferwrite, bufferwrite.Length - 266);
					this.workingBin = new byte[bufferwrite.Length];
					Array.Copy(bufferwrite, 0, this.workingBin, 0, bufferwrite.Length);
					if (bufferwrite == null)
					{
						throw new Exception();
					}

					return this.workingBin;
				}


			}
			catch (Exception)
			{
				// On failure nothing is left to write, so an earlier binary is not flashed instead.
				this.workingBin = null;
				// Always true after the assignment above, so a failure returns null.
				if (this.workingBin == null)
				{
					return null;
				}
			}
			return this.workingBin;
		}
		private async void WriteBin_Click(object sender, EventArgs e)
		{
			Connection connection = new Connection();
			// Progress objects created here capture the UI context, so the reports from the worker
			// task update the progress bar and status box on the UI thread.
			var progress = new Progress<int>(value =>
			{
				progressBar.Value = value;
			});

			var status = new Progress<string>(value =>
			{
				BinText.Text = value;
			});
			// Exact equality means Shift together with Control matches neither of the first two
			// branches and falls through to the write.
			if (ModifierKeys == Keys.Shift)
			{
				//Allows database binaries to be saved to system
				var tempSplash = new splash();
				// A new splash instance is built here only to read its licensed flag.
				if (tempSplash.licensed)
				{
					ExportFromDB();
                }
				else
				{
					acmb.Show("Exporting of bins from the database is a donate feature", "Info", 2500);
				}
			}
			else if (ModifierKeys == Keys.Control)
			{
				connection.ReadVinClick(sender, e);
			}
			else
			{
                // The return value is ignored; the method's effect is to set workingBin before the
                // write.
                bufferLoad();
				flashTime();
                // Task.Run moves the synchronous WriteCalibration off the UI thread, so the form
                // keeps processing progress updates during the write.
                await Task.Run(() => WriteCalibration(this._passThru, progress, status));
			}

		}


	    




		/// <summary>
		/// Each menu handler opens a new non-modal window on every click.
		/// </summary>
		private void Contributors_Click(object sender, EventArgs e)
		{
			contributors contributors = new contributors();
			contributors.Show();
		}

		private void Donate_Click(object sender, EventArgs e)
		{
			donations donations = new donations();
			donations.Show();
		}

		private void About_Click(object sender, EventArgs e)
		{
			AboutBox1 aboutbox = new AboutBox1();
			aboutbox.Show();
		}
		private void AppUpdater_Click(object sender, EventArgs e)
		{
            UpdateBox updatebox = new UpdateBox();
            updatebox.Show();
		}
        private void Settings_Click(object sender, EventArgs e)
		{
            userSettings usersettings = new userSettings();
            usersettings.Show();
            
		}
        private void Activator_Click(object sender, EventArgs e)
        {
            activateWindow activator = new activateWindow();
            activator.Show();
        }
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// FICMstrategyBox, LoadBin and WriteBin start disabled, and
		/// SelectionBox_SelectedIndexChanged enables them once an option is chosen.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainActivity));
			this.FICMstrategyBox = new ComboBox();
			this.SelectionBox = new ComboBox();
			this.WarningText = new TextBox();
			this.BinText = new TextBox();
			this.LoadBin = new Button();
			this.WriteBin = new Button();
			this.progressBar = new ProgressBar();
			this.menuStrip1 = new MenuStrip();
			this.infoTab = new ToolStripMenuItem();
			this.contribTab = new ToolStripMenuItem();
			this.donateTab = new ToolStripMenuItem();
			this.AboutBox1 = new ToolStripMenuItem();
            this.settingsTab = new ToolStripMenuItem();
			this.UpdateTab = new ToolStripMenuItem();
            this.ActivateTab = new ToolStripMenuItem();
			this.UpdateBox = new ToolStripMenuItem();
			this.stopwatch = new System.Windows.Forms.TextBox();
			this.menuStrip1.SuspendLayout();
			base.SuspendLayout();
			this.FICMstrategyBox.Enabled = false;
			this.FICMstrategyBox.FormattingEnabled = true;
			this.FICMstrategyBox.Location = new Point(267, 86);
			this.FICMstrategyBox.Margin = new Padding(4);
			this.FICMstrategyBox.Name = "FICMstrategyBox";
			this.FICMstrategyBox.Size = new Size(205, 24);
			this.FICMstrategyBox.TabIndex = 10;
			this.FICMstrategyBox.Text = "Select a FICM Strategy";
			this.FICMstrategyBox.SelectedIndexChanged += this.FICMstrategyBox_SelectedIndexChanged;
			this.SelectionBox.FormattingEnabled = true;
			this.SelectionBox.Items.AddRange(new object[]
			{
				"OEM Strategy",
				"Custom Strategy"
			});
			this.SelectionBox.Location = new Point(53, 86);
			this.SelectionBox.Margin = new Padding(4);
			this.SelectionBox.Name = "SelectionBox";
			this.SelectionBox.Size = new Size(205, 24);
			this.SelectionBox.TabIndex = 10;
			this.SelectionBox.Text = "Choose an option";
			this.SelectionBox.SelectedIndexChanged += this.SelectionBox_SelectedIndexChanged;
			this.WarningText.BorderStyle = BorderStyle.None;
			this.WarningText.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.WarningText.Location = new Point(27, 31);
			this.WarningText.Margin = new Padding(4);
			this.WarningText.Multiline = true;
			this.WarningText.Name = "WarningText";
			this.WarningText.ReadOnly = true;
			this.WarningText.Size = new Size(473, 49);
			this.WarningText.TabIndex = 0;
			this.WarningText.TabStop = false;
			this.WarningText.Text = "*** WARNING! Remove the FICM relay before flashing or risk damage to your injectors! ***";
			this.BinText.BorderStyle = BorderStyle.None;
			this.BinText.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.BinText.Location = new Point(29, 209);
			this.BinText.Margin = new Padding(4);
			this.BinText.Multiline = true;
			this.BinText.Name = "BinText";
			this.BinText.ReadOnly = true;
			this.BinText.Size = new Size(187, 31);
			this.BinText.TabIndex = 1;
			this.BinText.TabStop = false;
			this.BinText.Text = "Status:";
			this.LoadBin.Enabled = false;
			this.LoadBin.Location = new Point(53, 135);
			this.LoadBin.Margin = new Padding(4);
			this.LoadBin.Name = "LoadBin";
			this.LoadBin.Size = new Size(207, 62);
			this.LoadBin.TabIndex = 11;
			this.LoadBin.Text = "Select BIN from File System";
			this.LoadBin.UseVisualStyleBackColor = true;
			this.LoadBin.Click += this.LoadBin_Click;
			this.WriteBin.Enabled = false;
			this.WriteBin.Location = new Point(267, 135);
			this.WriteBin.Margin = new Padding(4);
			this.WriteBin.Name = "WriteBin";
			this.WriteBin.Size = new Size(207, 62);
			this.WriteBin.TabIndex = 12;
			this.WriteBin.Text = "Write BIN to FICM";
			this.WriteBin.UseVisualStyleBackColor = true;
			this.WriteBin.Click += this.WriteBin_Click;
			this.progressBar.ForeColor = Color.Blue;
			this.progressBar.Location = new Point(29, 246);
			this.progressBar.Margin = new Padding(3, 2, 3, 2);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(467, 25);
			this.progressBar.TabIndex = 0;
			this.menuStrip1.ImageScalingSize = new Size(20, 20);
			this.menuStrip1.Items.AddRange(new ToolStripItem[]
			{
                this.infoTab,
				this.UpdateTab,
			});
			this.menuStrip1.Location = new Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new Size(533, 28);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			this.infoTab.BackgroundImageLayout = ImageLayout.None;
			this.infoTab.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.infoTab.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.contribTab,
				this.donateTab,
				this.AboutBox1,
                this.settingsTab,
			});
			this.infoTab.ForeColor = Color.Black;
			this.infoTab.Name = "infoTab";
			this.infoTab.Size = new Size(101, 24);
			this.infoTab.Text = "Information";
			this.contribTab.BackgroundImageLayout = ImageLayout.None;
			this.contribTab.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.contribTab.ForeColor = Color.Black;
			this.contribTab.Name = "contribTab";
			this.contribTab.Size = new Size(174, 26);
			this.contribTab.Text = "Contributors";
			this.contribTab.Click += this.Contributors_Click;
			this.donateTab.BackgroundImageLayout = ImageLayout.None;
			this.donateTab.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.donateTab.ForeColor = Color.Black;
			this.donateTab.Name = "donateTab";
			this.donateTab.Size = new Size(174, 26);
			this.donateTab.Text = "Donations";
			this.donateTab.Click += this.Donate_Click;
			this.AboutBox1.BackgroundImageLayout = ImageLayout.None;
			this.AboutBox1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.AboutBox1.ForeColor = Color.Black;
			this.AboutBox1.Name = "AboutBox1";
			this.AboutBox1.Size = new Size(174, 26);
			this.AboutBox1.Text = "About";
			this.AboutBox1.Click += this.About_Click;
            this.settingsTab.BackgroundImageLayout = ImageLayout.None;
            this.settingsTab.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.settingsTab.ForeColor = Color.Black;
			this.settingsTab.Name = "settingsTab";
            this.settingsTab.Size = new Size(174, 26);
			this.settingsTab.Text = "Settings";
			this.settingsTab.Click += this.Settings_Click;
			this.UpdateTab.BackgroundImageLayout = ImageLayout.None;
			this.UpdateTab.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.UpdateTab.DropDownItems.AddRange(new ToolStripItem[]
			{
                this.UpdateBox,
                this.ActivateTab,
            });
			this.UpdateTab.ForeColor = Color.Black;
			this.UpdateTab.Name = "UpdateTab";
			this.UpdateTab.Size = new Size(72, 24);
			this.UpdateTab.Text = "Update";
            this.ActivateTab.BackgroundImageLayout = ImageLayout.None;
            this.ActivateTab.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ActivateTab.ForeColor = Color.Black;
            this.ActivateTab.Name = "ActivateTab";
            this.ActivateTab.Size = new Size(72, 24);
            this.ActivateTab.Text = "Activate";
            this.ActivateTab.Click += this.Activator_Click;
            this.UpdateBox.BackgroundImageLayout = ImageLayout.None;
			this.UpdateBox.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.UpdateBox.ForeColor = Color.Black;
			this.UpdateBox.Name = "UpdateBox";
			this.UpdateBox.Size = new Size(205, 26);
			this.UpdateBox.Text = "Check for update";
			this.UpdateBox.Click += this.AppUpdater_Click;
            this.stopwatch.BackColor = System.Drawing.SystemColors.Control;
            this.stopwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.stopwatch.Cursor = System.Windows.Forms.Cursors.No;
            this.stopwatch.Location = new System.Drawing.Point(400, 210);
            this.stopwatch.Name = "stopwatch";
            this.stopwatch.ReadOnly = true;
            this.stopwatch.Size = new System.Drawing.Size(100, 15);
            this.stopwatch.TabIndex = 13;
            this.stopwatch.Text = "00:00";
			base.AutoScaleDimensions = new SizeF(8f, 16f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(533, 289);
			base.Controls.Add(this.stopwatch);
			base.Controls.Add(this.menuStrip1);
			base.Controls.Add(this.WarningText);
			base.Controls.Add(this.BinText);
			base.Controls.Add(this.LoadBin);
			base.Controls.Add(this.WriteBin);
			base.Controls.Add(this.FICMstrategyBox);
			base.Controls.Add(this.SelectionBox);
			base.Controls.Add(this.progressBar);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;            
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.MainMenuStrip = this.menuStrip1;
			base.Margin = new Padding(4);
			base.Name = "MainActivity";
			this.Text = "FICM Flasher";
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}		
    }
}
