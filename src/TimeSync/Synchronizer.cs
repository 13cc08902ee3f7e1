/*
 * Fetches network time through an NTPClient for a fixed server and returns its transmit timestamp,
 * optionally letting the client set the system clock. Each call starts a five-second timer whose
 * tick stops it and clears the client.
 */
using System;
using System.Windows.Forms;

namespace TimeSync
{
	public class Synchronizer
	{
		private readonly string TimeServer;
		private bool updatesystemtime;
		private Timer timer;
		private NTPClient client;

		public Synchronizer(bool update)
		{
			TimeServer = "tick.usno.navy.mil";
			updatesystemtime = update;
			timer = new Timer();
			timer.Interval = 5000;
			timer.Tick += new EventHandler(timerTick);
		}

		private void timerTick(object sender, EventArgs e)
		{
			timer.Stop();
			client = null;
		}
		public DateTime Synchronize()
		{
			timer.Start();
			client = null;
			try
			{
				client = new NTPClient(TimeServer);
				client.Connect(updatesystemtime);
			}
			catch (Exception exc)
			{
				// Callers receive a plain Exception carrying only the inner message.
				throw new Exception(exc.Message);
			}
			return client.TransmitTimestamp;
		}
	}
}
