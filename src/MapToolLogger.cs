/*
 * Stores timestamped messages in one shared buffer, reached through a lazily created single
 * instance.
 */
using UnityEngine;

public class MapToolLogger  {

	ConsoleBuffer<LogMessage> buffer = new ConsoleBuffer<LogMessage>(3, null);


	public ConsoleBuffer<LogMessage> Buffer{
		get{ return buffer;}
	}

	public void Log(string message)
	{
		buffer.Add (new LogMessage{ when = System.DateTime.Now, text = message});
	}

	public void LogError(string message)
	{
		// Errors and warnings differ from plain messages only by an opening color tag and the
		// closing "[-]" tag.
		buffer.Add (new LogMessage{ when = System.DateTime.Now, text = "[FF0000]"+message+"[-]"});
	}

	public void LogWarning(string message)
	{
		buffer.Add (new LogMessage{ when = System.DateTime.Now, text = "[FFCC33]"+message+"[-]"});
	}

	public static MapToolLogger Instance {
		get {
			// Created on first access; later calls return the same logger and buffer.
			if (instance == null)
				instance = new MapToolLogger ();
			return instance;
		}
	}
	
	static MapToolLogger instance = null;
}
