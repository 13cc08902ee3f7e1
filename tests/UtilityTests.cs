/*
 * Checks three utilities on their own: the ListView column sorters, the network time query against
 * a server the test runs on this machine, and the text encryption used for licence fields.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FentaDex.Utilities;
using TimeSync;
using Xunit;
using ZalbeTra.Utilities;

namespace PTS.Tests
{
	public class UtilityTests
	{
		[Fact]
		public void ListViewSortersOrderRowsByTheirColumnsType()
		{
			// Each column suits one sorter: mixed case for the two text sorters, dates, the Int32
			// maximum, values past Int32 for Int64, and decimals where text order would put 10
			// before 2.5.
			string[][] rows =
			{
				new[] { "b", "b", "2024-03-01", "2147483647", "9000000000", "2.5" },
				new[] { "B", "a", "2023-12-31", "-1", "-9000000000", "-0.5" },
				new[] { "a", "C", "2024-01-15", "-2", "1", "10" },
			};
			ListView list = new ListView();
			// A list sorts once it has its window handle, as when it is shown.
			Assert.NotEqual(IntPtr.Zero, list.Handle);
			for (int r = 0; r < rows.Length; r++)
				list.Items.Add(new ListViewItem(rows[r]) { Tag = r });
			ListViewSortManager sorter = new ListViewSortManager(list, new[] { typeof(ListViewTextSort), typeof(ListViewTextCaseInsensitiveSort),
				typeof(ListViewDateSort), typeof(ListViewInt32Sort), typeof(ListViewInt64Sort), typeof(ListViewDoubleSort) });
			// These are the ascending row orders per column. For column 3, -2 (row 2), -1 (row 1)
			// and 2147483647 (row 0) give 2, 1, 0; column 0 puts a before b before B.
			int[][] ascending = { new[] { 2, 0, 1 }, new[] { 1, 0, 2 }, new[] { 1, 2, 0 }, new[] { 2, 1, 0 }, new[] { 1, 2, 0 }, new[] { 1, 0, 2 } };
			for (int c = 0; c < ascending.Length; c++)
			{
				sorter.Sort(c, SortOrder.Ascending);
				Assert.Equal(ascending[c], list.Items.Cast<ListViewItem>().Select(i => (int)i.Tag));
				sorter.Sort(c, SortOrder.Descending);
				// Descending must be the exact reverse, which holds because no column has equal
				// values.
				Assert.Equal(ascending[c].Reverse(), list.Items.Cast<ListViewItem>().Select(i => (int)i.Tag));
			}
		}

		[Fact]
		public void SynchronizeReturnsTheTransmitTimeOfTheTimeServer()
		{
			DateTime sent = new DateTime(2030, 1, 2, 3, 4, 5, 500, DateTimeKind.Utc);
			Synchronizer sync = new Synchronizer(false);
			// The server the program names is pointed at this machine.
			typeof(Synchronizer).GetField("TimeServer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sync, "localhost");
			byte[] request = null;
			// Binds to port 123 on loopback, the NTP port the Synchronizer sends to.
			using (UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 123)))
			{
				Thread responder = new Thread(() =>
				{
					IPEndPoint client = null;
					request = server.Receive(ref client);
					byte[] reply = new byte[48];
					// The reply's mode is 4, server. The transmit timestamp at byte 40 is seconds
					// since 1900 in big-endian order, and 0x80 as the top fraction byte is half a
					// second, the 500 ms of sent.
					reply[0] = 0x1C;
					uint seconds = (uint)(sent - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
					BitConverter.GetBytes(seconds).Reverse().ToArray().CopyTo(reply, 40);
					reply[44] = 0x80;
					server.Send(reply, reply.Length, client);
				});
				responder.Start();
				// The result is the server's transmit time converted to local time.
				Assert.Equal(sent.ToLocalTime(), sync.Synchronize());
				responder.Join();
			}
			Assert.Equal(48, request.Length);
			// The request is a full 48-byte packet in client mode, 3.
			Assert.Equal(3, request[0] & 7);
			// Nothing answers any more.
			Assert.ThrowsAny<Exception>(() => sync.Synchronize());
		}

		[Fact]
		public void LicenceFieldsEncryptToOneLineAndDecryptBack()
		{
			string field = "12/28/2026*5:38:50*PM";
			string line = DecryptText.Encrypt_Click(field);
			// Hex digits only, so each field stays on one line of forms.dll.
			Assert.Matches("^[0-9A-F]+$", line);
			Assert.Equal(field, DecryptText.Decrypt_Click(line));
			RC4Engine rc4 = new RC4Engine { EncryptionKey = "Key", InClearText = "Plaintext" };
			rc4.Encrypt();
			// RC4 with this fixed key and text must give this fixed upper-case hex ciphertext.
			Assert.Equal("BBF316E8D940AF0AD3", rc4.CryptedText);
		}
	}
}
