// Stand-in for the J2534DotNet library and a J2534 pass-thru device, neither of which can be had
// here. Only the members that Connection and UDSFord_ficm call are declared. The one device it
// finds is simulated: ISO 15765 requests sent to the flow-control filter's ID are answered by a
// plain simulated FICM. FICM_VIN holds the VIN it reports; FICM_FLASH names the file that gets
// the bytes of each completed download.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace J2534DotNet
{
	public enum J2534Err { STATUS_NOERROR = 0x00, ERR_INVALID_CHANNEL_ID = 0x02, ERR_INVALID_PROTOCOL_ID = 0x03, ERR_DEVICE_NOT_CONNECTED = 0x08, ERR_DEVICE_IN_USE = 0x0E, ERR_BUFFER_EMPTY = 0x10 }
	public enum ProtocolID { ISO15765 = 0x06 }
	public enum ConnectFlag { NONE = 0x0000 }
	public enum BaudRate { ISO15765_500000 = 500000 }
	public enum FilterType { FLOW_CONTROL_FILTER = 0x03 }
	public enum TxFlag { ISO15765_FRAME_PAD = 0x0040 }

	public class PassThruMsg
	{
		public ProtocolID ProtocolID;
		public TxFlag TxFlags;
		public byte[] Data;

		public PassThruMsg(ProtocolID protocolId, TxFlag txFlags, byte[] data)
		{
			ProtocolID = protocolId;
			TxFlags = txFlags;
			Data = data;
		}
	}

	public class J2534Device
	{
	}

	public static class J2534Detect
	{
		public static List<J2534Device> ListDevices()
		{
			// Always one device here; the real ListDevices lists the pass-thru interfaces
			// registered in Windows.
			return new List<J2534Device> { new J2534Device() };
		}
	}

	public class J2534Extended
	{
		private static bool open;
		private static SimulatedFicm ficm;
		private static byte[] requestId, responseId;
		private static Queue<byte[]> received = new Queue<byte[]>();

		/// <summary>
		/// Ignores the device and loads nothing, always succeeding; the real LoadLibrary loads the
		/// vendor DLL and can fail.
		/// </summary>
		public bool LoadLibrary(J2534Device device)
		{
			return true;
		}

		public bool FreeLibrary()
		{
			return true;
		}

		public J2534Err PassThruOpen(IntPtr name, ref int deviceId)
		{
			if (open)
				return J2534Err.ERR_DEVICE_IN_USE;
			open = true;
			deviceId = 1;
			return J2534Err.STATUS_NOERROR;
		}

		public J2534Err PassThruClose(int deviceId)
		{
			open = false;
			return J2534Err.STATUS_NOERROR;
		}

		public J2534Err PassThruConnect(int deviceId, ProtocolID protocolId, ConnectFlag flags, BaudRate baudRate, ref int channelId)
		{
			if (!open)
				return J2534Err.ERR_DEVICE_NOT_CONNECTED;
			if (protocolId != ProtocolID.ISO15765)
				return J2534Err.ERR_INVALID_PROTOCOL_ID;
			ficm = new SimulatedFicm();
			received.Clear();
			channelId = 1;
			return J2534Err.STATUS_NOERROR;
		}

		public J2534Err PassThruDisconnect(int channelId)
		{
			if (ficm == null || channelId != 1)
				return J2534Err.ERR_INVALID_CHANNEL_ID;
			ficm = null;
			requestId = responseId = null;
			return J2534Err.STATUS_NOERROR;
		}

		/// <summary>
		/// The mask is ignored here and only the pattern and flow-control data are kept; a real
		/// interface masks received IDs before matching them.
		/// </summary>
		public J2534Err PassThruStartMsgFilter(int channelId, FilterType filterType, ref PassThruMsg maskMsg, ref PassThruMsg patternMsg, ref PassThruMsg flowControlMsg, ref int filterId)
		{
			if (ficm == null || channelId != 1)
				return J2534Err.ERR_INVALID_CHANNEL_ID;
			responseId = patternMsg.Data;
			requestId = flowControlMsg.Data;
			filterId = 1;
			return J2534Err.STATUS_NOERROR;
		}

		/// <summary>
		/// Nothing reaches a bus here: a message whose four ID bytes equal the flow-control ID is
		/// answered at once and its replies queued, and any other is dropped yet reported as sent.
		/// </summary>
		public J2534Err PassThruWriteMsgs(int channelId, ref PassThruMsg msg, ref int numMsgs, int timeout)
		{
			if (ficm == null || channelId != 1)
				return J2534Err.ERR_INVALID_CHANNEL_ID;
			if (requestId != null && BitConverter.ToUInt32(msg.Data, 0) == BitConverter.ToUInt32(requestId, 0))
			{
				byte[] request = new byte[Math.Max(msg.Data.Length - 4, 3)];
				Array.Copy(msg.Data, 4, request, 0, msg.Data.Length - 4);
				foreach (byte[] answer in ficm.Answer(request))
				{
					byte[] data = new byte[answer.Length + 4];
					Array.Copy(responseId, data, 4);
					answer.CopyTo(data, 4);
					received.Enqueue(data);
				}
			}
			return J2534Err.STATUS_NOERROR;
		}

		public J2534Err ReadMsgs(int channelId, ref List<PassThruMsg> msgs, ref int numMsgs, int timeout)
		{
			if (ficm == null || channelId != 1)
				return J2534Err.ERR_INVALID_CHANNEL_ID;
			int wanted = numMsgs;
			for (numMsgs = 0; numMsgs < wanted && received.Count > 0; numMsgs++)
				msgs.Add(new PassThruMsg(ProtocolID.ISO15765, 0, received.Dequeue()));
			if (numMsgs > 0)
				return J2534Err.STATUS_NOERROR;
			Thread.Sleep(timeout);
			return J2534Err.ERR_BUFFER_EMPTY;
		}
	}

	/// <summary>
	/// Answers the services of a programming sequence in their order: session, seed, key, download,
	/// transfer, exit, reset; and F190 (VIN) at any time.
	/// </summary>
	internal class SimulatedFicm
	{
		private bool programming, unlocked;
		private byte[] seed;
		private byte sequence;
		private MemoryStream image;

		public List<byte[]> Answer(byte[] r)
		{
			List<byte[]> answers = new List<byte[]>();
			byte[] positive = null;
			byte refusal = 0x24;
			if (r[0] == 0x10 && r[1] == 0x02)
			{
				programming = true;
				positive = new byte[] { 0x50, 0x02 };
			}
			else if (r[0] == 0x27 && r[1] == 0x01 && programming)
			{
				seed = new byte[3];
				new Random().NextBytes(seed);
				positive = new byte[] { 0x67, 0x01, seed[0], seed[1], seed[2] };
			}
			else if (r[0] == 0x27 && r[1] == 0x02 && seed != null && r.Length == 2 + seed.Length)
			{
				unlocked = true;
				positive = new byte[] { 0x67, 0x02 };
			}
			else if (r[0] == 0x34 && unlocked)
			{
				image = new MemoryStream();
				sequence = 1;
				positive = new byte[] { 0x74, 0x20, 0x04, 0x02 };
			}
			else if (r[0] == 0x36 && image != null && r[1] == sequence)
			{
				image.Write(r, 2, r.Length - 2);
				sequence++;
				positive = new byte[] { 0x76, r[1] };
			}
			else if (r[0] == 0x37 && image != null)
			{
				answers.Add(new byte[] { 0x7F, 0x37, 0x78 });
				string flash = Environment.GetEnvironmentVariable("FICM_FLASH");
				if (!string.IsNullOrEmpty(flash))
					File.WriteAllBytes(flash, image.ToArray());
				image = null;
				positive = new byte[] { 0x77 };
			}
			else if (r[0] == 0x11 && r[1] == 0x01)
			{
				programming = unlocked = false;
				seed = null;
				positive = new byte[] { 0x51, 0x01 };
			}
			else if (r[0] == 0x22 && r[1] == 0xF1 && r[2] == 0x90)
			{
				string vin = Environment.GetEnvironmentVariable("FICM_VIN");
				refusal = 0x31;
				if (vin != null)
				{
					positive = new byte[3 + vin.Length];
					positive[0] = 0x62;
					positive[1] = 0xF1;
					positive[2] = 0x90;
					System.Text.Encoding.ASCII.GetBytes(vin, 0, vin.Length, positive, 3);
				}
			}
			else if (Array.IndexOf(new byte[] { 0x10, 0x11, 0x22, 0x27, 0x34, 0x36, 0x37 }, r[0]) < 0)
			{
				refusal = 0x11;
			}
			answers.Add(positive ?? new byte[] { 0x7F, r[0], refusal });
			return answers;
		}
	}
}
