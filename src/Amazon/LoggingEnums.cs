using System;

namespace Amazon
{
	public enum LogMetricsFormatOption
	{
		Standard,
		JSON
	}

	/// <summary>
	/// Values combine as bits, one bit for each logger.
	/// </summary>
	[Flags]
	public enum LoggingOptions
	{
		None              = 0,
		Log4Net           = 1,
		SystemDiagnostics = 2,
		UnityLogger       = 4
	}

	public enum ResponseLoggingOption
	{
		Never,
		OnError,
		Always
	}
}
