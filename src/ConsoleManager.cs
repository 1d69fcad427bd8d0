/*
 * Holds five fixed console channels, a command history and a command executor, and manages the
 * developer console UI. Callers pick a channel by index and log to it: each message and the
 * channel's UpdatedAt get the same timestamp, and warnings and errors also raise that channel's
 * counters. Open loads the UI prefab once and shows it. Close destroys the UI and clears the exit
 * request that Exit sets and HasToExit reports. Command execution, usage and help are passed
 * straight to the executor.
 */
using BehaviorTree;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoleManager
{
    private static ConsoleManager instance = null;

    public static ConsoleManager Instance
    {
        get
        {
            // Created on first read, so the constructor fills the channel list then.
            if (instance == null)
            {
                instance = new ConsoleManager();
            }
            return instance;
        }
    }

    private int consoleIndex;
    private GameObject consoleUI;
    private List<Console> consoles = new List<Console>();
    private bool reqExit;
    private ConsoleExecutor consoleExecutor = new ConsoleExecutor();

    private ConsoleBuffer<string> commandHistory = new ConsoleBuffer<string>(10, string.Empty);

    public ConsoleManager()
    {
        // The order of these calls fixes the indexes used by Log, Clear and GetConsole: Cmd is 0,
        // Log 1, Net 2, Quest 3, Agent 4.
        consoles.Add(new Console("Cmd", false)); // 0
        consoles.Add(new Console("Log", true));  // 1
        consoles.Add(new Console("Net", true));  // 2
        consoles.Add(new Console("Quest", false)); // 3
        consoles.Add(new Console("Agent", false)); // 4
    }

    public List<Console> Consoles
    {
        get
        {
            return consoles;
        }
    }

    public int ConsoleIndex
    {
        get
        {
            return consoleIndex;
        }
        // No range check here; an index outside 0 to 4 makes GetConsole() throw
        // ArgumentOutOfRangeException from the list.
        set
        {
            consoleIndex = value;
        }
    }

    public ConsoleBuffer<string> CommandHistory
    {
        get
        {
            return commandHistory;
        }
    }

    public Blackboard Blackboard
    {
        get { return consoleExecutor.Blackboard; }
    }

    public void Open()
    {
        // The prefab is instantiated only when no UI exists; otherwise the existing object is
        // reactivated.
        if (consoleUI == null)
        {
            consoleUI = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Layout/DevConsole", typeof(GameObject))) as GameObject;
        }
        consoleUI.SetActive(true);
        // Runs on every Open, including when the UI object is reused.
        consoleExecutor.SetStaticVariables();
    }

    public bool IsOpened()
    {
        return consoleUI != null && consoleUI.activeSelf;
    }

    public void Close()
    {
        if (consoleUI == null)
        {
            return;
        }
        // The UI is destroyed rather than hidden, so the next Open creates a new copy.
        UnityEngine.Object.Destroy(consoleUI);
        consoleUI = null;
        // Reset so an exit request made before closing does not carry into the next session.
        reqExit = false;
    }

    public bool HasToExit()
    {
        return reqExit;
    }

    public void Exit()
    {
        reqExit = true;
    }

    public Console GetConsole(int index)
    {
        return consoles[index];
    }

    public Console GetConsole()
    {
        return consoles[consoleIndex];
    }

    public void Clear(int index)
    {
        consoles[index].Clear();
    }

    public void Log(int index, string text)
    {
        Console console = consoles[index];
        // Reading the clock once keeps the message time and UpdatedAt equal.
        DateTime now = DateTime.Now;
        console.Buffer.Add(new ConsoleMessage() { time = now, message = text });
        console.UpdatedAt = now;
    }

    public void LogWarning(int index, string text)
    {
        Console console = consoles[index];
        DateTime now = DateTime.Now;
        console.Buffer.Add(new ConsoleMessage() { time = now, message = text });
        console.UpdatedAt = now;
        // Same as Log apart from this counter.
        ++console.WarningCount;
    }

    public void LogError(int index, string text)
    {
        Console console = consoles[index];
        DateTime now = DateTime.Now;
        console.Buffer.Add(new ConsoleMessage() { time = now, message = text });
        console.UpdatedAt = now;
        ++console.ErrorCount;
    }

    public void ExecuteCommand(string command)
    {
        // Only forwards the text; nothing is added to CommandHistory here.
        consoleExecutor.Execute(command);
    }

    public void PrintUsage(string command)
    {
        consoleExecutor.PrintUsage(command);
    }

    public void PrintHelp()
    {
        consoleExecutor.PrintHelp();
    }
}
