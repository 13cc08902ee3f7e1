namespace TimeSync
{
/// <summary>
/// Specifies strata for an NTP server.
/// </summary>
public enum _Stratum
{
	/// <summary>
	/// The service is unsynchronized.
	/// </summary>
	Unspecified = 0,
	
	/// <summary>
	/// This is a primary server (e.g. GPS).
	/// </summary>
	PrimaryReference = 1,

	/// <summary>
	/// This is a secondary server (via NTP).
	/// </summary>
	SecondaryReference = 2,

	/// <summary>
	/// Reserved for future use
	/// </summary>
	Reserved = 3
}

/// <summary>
/// Specifies the operating mode for an NTP peer.
/// </summary>
public enum _Mode
{
	/// <summary>
	/// Symmetric Active mode. This peer provides the time to the other NTP server, and gets it from a different server.
	/// </summary>
	SymmetricActive = 0,

	/// <summary>
	/// Symmetric Passive mode. This peer provides the time to the other NTP server if it doesn't have a 'better' source.
	/// </summary>
	SymmetricPassive = 1,

	/// <summary>
	/// Client mode. The NTP server connects to this server to update its time
	/// </summary>
	Client = 2,

	/// <summary>
	/// Server mode. This server provides time to all clients that connect to it.
	/// </summary>
	Server = 3,

	/// <summary>
	/// Broadcast mode. The server broadcasts to everyone else on the local network.
	/// </summary>
	Broadcast = 4,

	/// <summary>
	/// The operating mode is unknown.
	/// </summary>
	Unknown = 5
}

/// <summary>
/// Some NTP clocks provide an indication for future leap seconds.
/// </summary>
public enum _LeapIndicator
{
	/// <summary>
	/// No warning.
	/// </summary>
	NoWarning = 0,

	/// <summary>
	/// There will be a leap second tonight that makes the minute 61 seconds long.
	/// </summary>
	LastMinute61 = 1,

	/// <summary>
	/// There will be a leap second tonight that makes the minute 59 seconds long.
	/// </summary>
	LastMinute59 = 2,

	/// <summary>
	/// This NTP clock is unsynchronized.
	/// </summary>
	Alarm = 3
}
}
