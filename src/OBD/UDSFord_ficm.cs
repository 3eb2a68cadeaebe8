/*
 * Every public method is one UDS service sent through Request, which puts RequestId in front,
 * writes one message and polls until a reply for that service arrives: a positive one (service +
 * 0x40) comes back without its four ID bytes, a negative one throws, except response pending,
 * which restarts the wait. Connection.Write calls them in the order the module expects: session,
 * security access, download, data blocks, exit, reset.
 */
using System;
using System.Collections.Generic;
using System.Text;
using J2534DotNet;

namespace OBD
{
	/// <summary>
	/// UDS requests to the FICM over ISO 15765 on a connected J2534 channel.
	/// </summary>
	public class UDSFord_ficm
	{
		public const uint RequestId = 0x7E6;
		public const uint ResponseId = 0x7EE;
		private const int Timeout = 2000;
		private J2534Extended _passThru;
		private int _channelId;

		public UDSFord_ficm(J2534Extended passThru, int channelId)
		{
			_passThru = passThru;
			_channelId = channelId;
		}

		public void ProgrammingSession()
		{
			Request(0x10, 0x02);
		}

		public void SecurityAccess()
		{
			byte[] answer = Request(0x27, 0x01);
			// For a 3-byte seed the reply is 67 01 s1 s2 s3; seed 12 34 56 gives the request 27 02
			// ED CB A9.
			byte[] key = new byte[answer.Length];
			key[0] = 0x27;
			key[1] = 0x02;
			// The module's key algorithm is not part of this code: the key is the seed's complement.
			for (int i = 2; i < answer.Length; i++)
				key[i] = (byte)~answer[i];
			Request(key);
		}

		/// <summary>
		/// Returns how many image bytes one TransferData block may carry.
		/// </summary>
		public int RequestDownload(uint address, int length)
		{
			// 0x44 declares four address bytes and four length bytes, each written big-endian
			// below.
			byte[] answer = Request(0x34, 0x00, 0x44, (byte)(address >> 24), (byte)(address >> 16), (byte)(address >> 8), (byte)address, (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length);
			int maxLength = 0;
			// The high nibble of reply byte 1 counts the length bytes: 74 20 04 02 gives 0x0402 =
			// 1026, and taking 2 for the service and sequence bytes leaves 1024; a nibble of 0
			// gives -2.
			for (int i = 0; i < answer[1] >> 4; i++)
				maxLength = (maxLength << 8) | answer[2 + i];
			return maxLength - 2;
		}

		public void TransferData(byte sequence, byte[] data, int offset, int count)
		{
			byte[] request = new byte[count + 2];
			request[0] = 0x36;
			request[1] = sequence;
			Array.Copy(data, offset, request, 2, count);
			Request(request);
		}

		public void RequestTransferExit()
		{
			Request(0x37);
		}

		public void EcuReset()
		{
			Request(0x11, 0x01);
		}

		public string ReadVin()
		{
			byte[] answer = Request(0x22, 0xF1, 0x90);
			// Skips the echoed 62 F1 90; Encoding.ASCII turns any byte above 0x7F into '?'.
			return Encoding.ASCII.GetString(answer, 3, answer.Length - 3);
		}

		private byte[] Request(params byte[] request)
		{
			byte[] data = new byte[request.Length + 4];
			data[2] = (byte)(RequestId >> 8);
			data[3] = (byte)(RequestId & 0xFF);
			Array.Copy(request, 0, data, 4, request.Length);
			PassThruMsg message = new PassThruMsg(ProtocolID.ISO15765, TxFlag.ISO15765_FRAME_PAD, data);
			int count = 1;
			J2534Err error = _passThru.PassThruWriteMsgs(_channelId, ref message, ref count, Timeout);
			if (error != J2534Err.STATUS_NOERROR)
				throw new OBDException("Sending failed: " + error);
			// The reply window is polled in 100 ms reads; an empty or failed read just loops
			// again.
			DateTime deadline = DateTime.Now.AddMilliseconds(Timeout);
			while (DateTime.Now < deadline)
			{
				List<PassThruMsg> messages = new List<PassThruMsg>();
				count = 1;
				_passThru.ReadMsgs(_channelId, ref messages, ref count, 100);
				foreach (PassThruMsg received in messages)
				{
					if (received.Data.Length < 5)
						continue;
					byte[] answer = new byte[received.Data.Length - 4];
					Array.Copy(received.Data, 4, answer, 0, answer.Length);
					if (answer[0] == 0x7F && answer[1] == request[0])
					{
						// 0x78: response pending, the answer is still to come.
						if (answer[2] != 0x78)
							throw new OBDException(string.Format("negative response 0x{0:X2} to service 0x{1:X2}", answer[2], request[0]));
						deadline = DateTime.Now.AddMilliseconds(Timeout);
					}
					else if (answer[0] == request[0] + 0x40)
					{
						return answer;
					}
				}
			}
			throw new OBDException(string.Format("no response to service 0x{0:X2}", request[0]));
		}
	}
}
