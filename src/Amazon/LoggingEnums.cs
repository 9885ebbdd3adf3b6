using System;

namespace Amazon
{
	public enum LogMetricsFormatOption
	{
		Standard,
		JSON
	}

	/// <summary>
	/// Values combine as bits; UnityLogger, 3, has both the 1 and 2 bits set.
	/// </summary>
	[Flags]
	public enum LoggingOptions
	{
		None              = 0,
		Log4Net           = 1,
		SystemDiagnostics = 2,
		UnityLogger       = 3
	}

	public enum ResponseLoggingOption
	{
		Never,
		OnError,
		Always
	}
}
