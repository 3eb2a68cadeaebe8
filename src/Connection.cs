/*
 * Connect opens a J2534 device (the first one listed when none is passed), connects a 500 kbit/s
 * ISO 15765 channel with a flow-control filter for the FICM's IDs and wraps the channel in a
 * UDSFord_ficm. Write runs the programming sequence through that object and leaves the release to
 * a later Disconnect, while ReadVinClick does one VIN read and releases the device itself. Check
 * turns any failed J2534 status into an OBDException naming the step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using J2534DotNet;
using OBD;

namespace FICM_flasher
{
	/// <summary>
	/// Opens the J2534 interface, connects ISO 15765 to the FICM and runs its programming sequence.
	/// Nothing is opened until Write or ReadVinClick is called.
	/// </summary>
	public class Connection
	{
		private J2534Extended _passThru;
		private int _deviceId;
		private int _channelId;

		public UDSFord_ficm Connect(J2534Extended passThru)
		{
			if (passThru == null)
			{
				List<J2534Device> devices = J2534Detect.ListDevices();
				if (devices.Count == 0)
					throw new OBDException("No J2534 device found");
				passThru = new J2534Extended();
				passThru.LoadLibrary(devices[0]);
			}
			Check(passThru.PassThruOpen(IntPtr.Zero, ref _deviceId), "open the J2534 device");
			// Kept only once the open has succeeded, so Disconnect releases exactly a device that
			// was opened, even when a later step throws.
			_passThru = passThru;
			Check(passThru.PassThruConnect(_deviceId, ProtocolID.ISO15765, ConnectFlag.NONE, BaudRate.ISO15765_500000, ref _channelId), "connect ISO 15765");
			// A mask of all ones compares all four ID bytes, so only frames with ID 0x7EE pass,
			// and the interface sends its flow-control frames to 0x7E6.
			PassThruMsg mask = Filter(0xFFFFFFFF);
			PassThruMsg pattern = Filter(UDSFord_ficm.ResponseId);
			PassThruMsg flowControl = Filter(UDSFord_ficm.RequestId);
			int filterId = 0;
			Check(passThru.PassThruStartMsgFilter(_channelId, FilterType.FLOW_CONTROL_FILTER, ref mask, ref pattern, ref flowControl, ref filterId), "set the flow control filter");
			return new UDSFord_ficm(passThru, _channelId);
		}

		public void Write(byte[] bin, J2534Extended passThru, IProgress<int> progress, IProgress<string> status)
		{
			if (bin == null || bin.Length == 0)
				throw new OBDException("No binary loaded");
			UDSFord_ficm ficm = Connect(passThru);
			status?.Report("Programming session");
			ficm.ProgrammingSession();
			status?.Report("Security access");
			ficm.SecurityAccess();
			status?.Report("Writing");
			int blockLength = ficm.RequestDownload(0, bin.Length);
			// Example: block length 1024 and a 2500-byte image give blocks of 1024, 1024 and 452
			// bytes, sequence 1, 2, 3 and progress 40, 81, 100; sent grows only by count, so
			// RequestDownload must return a positive length.
			byte sequence = 1;
			for (int sent = 0; sent < bin.Length; sequence++)
			{
				int count = Math.Min(blockLength, bin.Length - sent);
				ficm.TransferData(sequence, bin, sent, count);
				sent += count;
				progress?.Report(sent * 100 / bin.Length);
			}
			ficm.RequestTransferExit();
			status?.Report("Resetting FICM");
			ficm.EcuReset();
		}

		public void ReadVinClick(object sender, EventArgs e)
		{
			try
			{
				MessageBox.Show(Connect(null).ReadVin(), "VIN");
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error reading the VIN: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			finally
			{
				Disconnect();
			}
		}

		/// <summary>
		/// Does nothing when no device is held and clears the reference, so a second call does
		/// nothing.
		/// </summary>
		public void Disconnect()
		{
			if (_passThru == null)
				return;
			_passThru.PassThruDisconnect(_channelId);
			_passThru.PassThruClose(_deviceId);
			_passThru.FreeLibrary();
			_passThru = null;
		}

		private static void Check(J2534Err error, string step)
		{
			if (error != J2534Err.STATUS_NOERROR)
				throw new OBDException("Could not " + step + ": " + error);
		}

		/// <summary>
		/// Puts the ID big-endian into four data bytes, as ISO 15765 messages carry it: 0x7EE
		/// becomes 00 00 07 EE.
		/// </summary>
		private static PassThruMsg Filter(uint id)
		{
			return new PassThruMsg(ProtocolID.ISO15765, TxFlag.ISO15765_FRAME_PAD, new byte[] { (byte)(id >> 24), (byte)(id >> 16), (byte)(id >> 8), (byte)id });
		}
	}
}
