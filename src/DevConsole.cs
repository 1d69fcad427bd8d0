/*
 * Drives the on-screen console panel. Start binds the line, title, badge and history labels and
 * takes ConsoleManager's command history. UpdateView then paints the current console's buffer into
 * the fixed set of line labels, offset by that console's StartLine. Keys in Update and taps in
 * OnTouchView scroll, page, recall history or switch consoles, each changing StartLine or the
 * console index before redrawing. Entered commands are echoed into console 0, recorded in the
 * history and passed to ConsoleManager to run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DevConsole : MonoBehaviour
{
    List<UILabel> consoleLines = new List<UILabel>();
    List<UILabel> historyLines = new List<UILabel>();
    public UIInput commandLine;
    UILabel title;
    UILabel error;
    Console current;
    ConsoleBuffer<string> commandHistory;
    DateTime lastUpdatedAt;
    /// <summary>
    /// A value of -1 means no history entry is recalled; UpFromHistory moves it to 0 first.
    /// </summary>
    int historyIndex = -1;

    void Start()
    {
        title = transform.Find("Title/Label").GetComponent<UILabel>();
        error = transform.Find("Error/Label").GetComponent<UILabel>();

        Transform lines = transform.Find("Lines");
        int depth = 0;
        // Each child of Lines is renamed to its position and anchored in a 20-unit row, so the
        // third child (depth 2) spans -40 to -60; child order therefore sets the top-to-bottom
        // order.
        foreach(Transform line in lines)
        {
            UILabel label = line.GetComponent<UILabel>();
            line.name = depth.ToString();
            label.topAnchor.absolute = -depth*20;
            label.bottomAnchor.absolute = -(depth+1)*20;
            consoleLines.Add(label);

            ++depth;
        }

        historyLines.Add(transform.Find("History/0").GetComponent<UILabel>());
        historyLines.Add(transform.Find("History/1").GetComponent<UILabel>());

        commandHistory = ConsoleManager.Instance.CommandHistory;
        
        SetFocus();
        
        // The first time the panel opens with an empty console 0, running help fills it.
        if(ConsoleManager.Instance.Consoles[0].Buffer.GetCount() == 0)
            ConsoleManager.Instance.ExecuteCommand("help");

        UpdateView();
        UpdateHistoryView();
    }

    void OnEnable()
    {
        SetFocus();
    }

    void OnClose()
    {
        commandLine.RemoveFocus();
    }

    void SetFocus()
    {
        commandLine.isSelected = true;
    }

    public void OnCommandEntered()
    {
        if(string.IsNullOrEmpty(UIInput.current.value))
            return;

        // The echo goes into console 0 whichever console is on screen. It is added before the
        // command runs, so it comes before anything the command adds to that buffer.
        ConsoleManager.Instance.GetConsole(0).Buffer.Add(new ConsoleMessage() {
            time = DateTime.Now,
            message = string.Format("[FF9900]>[-] [FFCC33]{0}[-]", UIInput.current.value)}
        );

        commandHistory.Add(UIInput.current.value);

        ConsoleManager.Instance.ExecuteCommand(UIInput.current.value);
        
        UIInput.current.value = string.Empty;
        UpdateView();
        UpdateHistoryView();
    }

    void UpdateView()
    {
        current = ConsoleManager.Instance.GetConsole();

        title.text = current.Name;
        // The badge shows warnings before errors, so 2 warnings and 5 errors read 2/5; it is
        // hidden when both counts are zero.
        if(current.ErrorCount == 0 && current.WarningCount == 0)
        {
            error.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            error.transform.parent.gameObject.SetActive(true);
            error.text = string.Format("{0}/{1}", current.WarningCount, current.ErrorCount);
        }

        int size = consoleLines.Count;
        int count = current.Buffer.GetCount();

        // With at least as many messages as lines, line i reads Peek(StartLine + size - i - 1);
        // for 10 lines and StartLine 3, the top line reads Peek(12) and the bottom line Peek(3).
        if(count >= size)
        {
            for(int i = 0; i < size; ++i)
            {
                ConsoleMessage m = current.Buffer.Peek(current.StartLine + size - i -1);
                if(current.ShowTime)
                {
                    consoleLines[i].text = string.Format(
                        "{0:D2}:{1:D2}:{2:D2}| {3}", 
                        m.time.Hour, 
                        m.time.Minute, 
                        m.time.Second, 
                        m.message);
                }
                else
                {
                    consoleLines[i].text = m.message;
                }
            }
        }
        else
        {
            for(int i = 0; i < size; ++i)
            {
                if(i >= count)
                {
                    consoleLines[i].text = string.Empty;
                }
                else
                {
                    ConsoleMessage m = current.Buffer.Peek(count - i - 1);
                    if(current.ShowTime)
                    {
                        consoleLines[i].text = string.Format(
                            "{0:D2}:{1:D2}:{2:D2}| {3}", 
                            m.time.Hour, 
                            m.time.Minute, 
                            m.time.Second, 
                            m.message);
                    }
                    else
                    {
                        consoleLines[i].text = m.message;
                    }
                }
            }

        }

        // Recording the console's stamp lets Update skip redraws until UpdatedAt changes.
        lastUpdatedAt = current.UpdatedAt;
    }

    void UpdateHistoryView()
    {
        int size = historyLines.Count;
        int count = commandHistory.GetCount();

        // The two labels show Peek(0) and Peek(1), and are blanked when the history holds fewer
        // entries.
        if(count >= size)
        {
            for(int i = 0; i < size; ++i)
            {
                historyLines[i].text = commandHistory.Peek(i);
            }
        }
        else
        {
            for(int i = 0; i < size; ++i)
            {
                if(i >= count)
                {
                    historyLines[i].text = string.Empty;
                }
                else
                {
                    historyLines[i].text = commandHistory.Peek(i);
                }
            }
        }

        // Redrawing the history restarts recall, so the next Up arrow shows Peek(0) again.
        historyIndex = -1;
    }

    void ResetScroll()
    {
        // Sets the largest offset that ScrollUp and PageUp allow: 30 messages on 10 lines gives
        // StartLine 20.
        int count = current.Buffer.GetCount();
        int size = consoleLines.Count;
        if(count > size)
        {
            current.StartLine = count - size;
        }
        else
        {
            current.StartLine = 0;
        }
    }



    void ScrollUp()
    {
        int count = current.Buffer.GetCount();
        int size = consoleLines.Count;
        // Scrolls only while at least one message lies beyond the window; with 25 messages and 10
        // lines, StartLine stops at 15.
        if(count >= current.StartLine + size + 1)
        {
            ++current.StartLine;
            UpdateView();
        }
    }

    void ScrollDown()
    {
        if(current.StartLine > 0)
        {
            --current.StartLine;
            UpdateView();
        }
    }

    void PageUp()
    {
        int count = current.Buffer.GetCount();
        int size = consoleLines.Count;
        // Moves a full page when it fits, and otherwise clamps to count - size: with 25 messages
        // and 10 lines, StartLine goes 0, then 10, then 15.
        if(count >= current.StartLine + size + size)
        {
            current.StartLine += size;
            UpdateView();
        }
        else if(count >= current.StartLine + size + 1)
        {
            current.StartLine = count - size;
            UpdateView();
        }
    }

    void PageDown()
    {
        int size = consoleLines.Count;
        if(current.StartLine == 0)
            return;

        // Drops a page while StartLine is above one page, and otherwise goes to 0, so 15 on 10
        // lines goes to 5, then 0.
        if(current.StartLine > size)
        {
            current.StartLine -= size;
        }
        else
        {
            current.StartLine = 0;
        }

        UpdateView();
    }

    void UpFromHistory()
    {
        if(commandHistory.GetCount() == 0 || historyIndex >= commandHistory.GetCount() - 1)
            return;

        ++historyIndex;
        commandLine.value = commandHistory.Peek(historyIndex);
        SetFocus();
    }

    void DownFromHistory()
    {
        // Recall stops at index 0 and never returns to -1, so the input keeps the recalled text.
        if(historyIndex <= 0)
            return;

        --historyIndex;
        commandLine.value = commandHistory.Peek(historyIndex);
        SetFocus();
    }

    void SwitchConsole()
    {
        int consoleIndex = ConsoleManager.Instance.ConsoleIndex;

        // Cycles 0 through 4 and back to 0, leaving any other index unchanged; UpdateView then
        // fetches the current console again from ConsoleManager.
        switch(consoleIndex)
        {
        case 0: consoleIndex = 1; break;
        case 1: consoleIndex = 2; break;
        case 2: consoleIndex = 3; break;
        case 3: consoleIndex = 4; break;
        case 4: consoleIndex = 0; break;
        }
        
        ConsoleManager.Instance.ConsoleIndex = consoleIndex;
        UpdateView();
    }

    void Update()
    {
        // Only one key is handled per frame, in this order, and the UpdatedAt check in the final
        // branch runs only on frames where none of these keys went down.
        if(Input.GetKeyDown(KeyCode.PageUp))
        {
            PageUp();
        }
        else if(Input.GetKeyDown(KeyCode.PageDown))
        {
            PageDown();
        }
        else if(Input.GetKeyDown(KeyCode.UpArrow))
        {
            UpFromHistory();
        }
        else if(Input.GetKeyDown(KeyCode.DownArrow))
        {
            DownFromHistory();
        }
        else if(Input.GetKeyDown(KeyCode.Tab))
        {
            SwitchConsole();
        }
        else if(Input.GetKeyDown(KeyCode.Return))
        {
            // Return here only restores focus to the input; it does not run a command.
            if(!commandLine.isSelected)
            {
                commandLine.isSelected = true;
            }
        }
        else
        {
            current = ConsoleManager.Instance.GetConsole();
            if(current.UpdatedAt != lastUpdatedAt)
            {
                UpdateView();
            }
        }
    }
    
    public void OnTouchView()
    {
        // Unity screen y grows upward, so the first branch is the top half. On a 1000 by 800
        // screen, the edge bands are x below 100 or above 900. A tap at (50, 600) closes the
        // panel, (500, 700) pages up, (500, 500) scrolls up, (500, 300) scrolls down, (500, 100)
        // pages down, and an edge tap in the bottom half switches console.
        Vector2 v = UICamera.lastEventPosition;
        int halfHeight = Screen.height/2;
        int marginWidth = (int)(Screen.width*0.1f);
        if(v.y > halfHeight)
        {
            if(v.x < marginWidth || v.x > Screen.width - marginWidth)
            {
                ConsoleManager.Instance.Close();
            }
            else if(v.y > halfHeight + halfHeight/2)
            {
                PageUp();
            }
            else
            {
                ScrollUp();
            }
        }
        else
        {
            if(v.x < marginWidth || v.x > Screen.width - marginWidth)
            {
                SwitchConsole();
            }
            else if(v.y > halfHeight/2)
            {
                ScrollDown();
            }
            else
            {
                PageDown();
            }
        }
    }
}
