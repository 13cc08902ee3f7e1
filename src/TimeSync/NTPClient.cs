using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace TimeSync
{
	/// <summary>
	/// SNTP client: sends one client request to a time server's UDP port 123 and reads the
	/// server's transmit time from the reply.
	/// </summary>
	public class NTPClient
	{
		private string TimeServer;
		private DateTime transmit;

		public NTPClient(string host)
		{
			TimeServer = host;
		}

		/// <summary>
		/// The reply's transmit time, as local time.
		/// </summary>
		public DateTime TransmitTimestamp
		{
			get{return transmit;}
		}

		public void Connect(bool updateSystemTime)
		{
			byte[] data = new byte[48];
			// Leap indicator 0, version 3, mode 3 (client).
			data[0] = 0x1B;
			using(UdpClient udp = new UdpClient())
			{
				udp.Client.ReceiveTimeout = 5000;
				udp.Connect(TimeServer, 123);
				udp.Send(data, data.Length);
				IPEndPoint ep = new IPEndPoint(IPAddress.Any, 0);
				data = udp.Receive(ref ep);
			}
			if(data.Length < 48)
			{
				throw new Exception("Invalid reply from time server "+TimeServer);
			}
			// Bytes 40 to 47: seconds since 1900 and their binary fraction, big-endian.
			ulong seconds = ((ulong)data[40] << 24) | ((ulong)data[41] << 16) | ((ulong)data[42] << 8) | data[43];
			ulong fraction = ((ulong)data[44] << 24) | ((ulong)data[45] << 16) | ((ulong)data[46] << 8) | data[47];
			double milliseconds = seconds * 1000.0 + fraction * 1000.0 / 4294967296.0;
			transmit = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(milliseconds).ToLocalTime();
			if(updateSystemTime)
			{
				SetTime();
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct SYSTEMTIME
		{
			public short year, month, dayOfWeek, day, hour, minute, second, milliseconds;
		}

		[DllImport("kernel32.dll")]
		private static extern bool SetLocalTime(ref SYSTEMTIME time);

		private void SetTime()
		{
			SYSTEMTIME st = new SYSTEMTIME();
			st.year = (short)transmit.Year;
			st.month = (short)transmit.Month;
			st.day = (short)transmit.Day;
			st.hour = (short)transmit.Hour;
			st.minute = (short)transmit.Minute;
			st.second = (short)transmit.Second;
			st.milliseconds = (short)transmit.Millisecond;
			SetLocalTime(ref st);
		}
	}
}
