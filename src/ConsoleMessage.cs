/*
 * Console log entry pairing a DateTime timestamp with its message text.
 */
using System;

public struct ConsoleMessage
{
	public DateTime time;

	public string message;
}
