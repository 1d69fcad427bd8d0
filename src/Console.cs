/*
 * Keeps the state of one named console that the on-screen viewer draws: its message buffer,
 * timestamp flag, scroll offset, and warning and error counts.
 */
using UnityEngine;
using System;
using Talkative;

public class Console
{
    string name;
    ConsoleBuffer<ConsoleMessage> buffer = new ConsoleBuffer<ConsoleMessage>(1024, new ConsoleMessage());
    bool showTime;

    private Console()
    {
    }

    public Console(string name, bool showTime)
    {
        this.name = name;
        this.showTime = showTime;
    }

    public string Name
    {
        get { return name; }
    }

    public ConsoleBuffer<ConsoleMessage> Buffer
    {
        get { return buffer; }
    }

    /// <summary>
    /// Offset the viewer adds to buffer indexes; with 10 visible lines and StartLine 3, the screen
    /// lines read Peek(12) down to Peek(3).
    /// </summary>
    public int StartLine { get; set; }
    public DateTime UpdatedAt { get; set; }

    public bool ShowTime
    {
        get { return showTime; }
    }

    public int ErrorCount { get; set; }
    public int WarningCount { get; set; }

    public void Clear()
    {
        buffer.Clear();
        StartLine = 0;
        // The viewer compares UpdatedAt with its last redraw time, so the new stamp makes it
        // refresh.
        UpdatedAt = DateTime.Now;
        ErrorCount = WarningCount = 0;
    }
}
