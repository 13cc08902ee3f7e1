namespace Org.Mentalis.Multimedia
{
	/// <summary>
	/// Specifies the status of the player.
	/// </summary>
	public enum StatusInfo
	{
		/// <summary>
		/// The player is playing.
		/// </summary>
		Playing = 0,
		/// <summary>
		/// The player has been paused.
		/// </summary>
		Paused = 1,
		/// <summary>
		/// The player has stopped playing.
		/// </summary>
		Stopped = 2,
		/// <summary>
		/// The player is in an unknown state.
		/// </summary>
		Unknown = 3
	}
}
