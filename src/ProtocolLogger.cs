/*
 * Implements the message logger interface by routing text either to the Unity console or to
 * ConsoleManager channels, gated by GameConfig switches read on each call. Overloads without an ID
 * write to Unity only while LoggingDebug is on. Format overloads build the string with
 * string.Format and delegate to the plain overloads. ID overloads map a source ID to a channel (1
 * to 2, 10 to 0, 11 to 1, 12 to 3, 13 to 4), check a per-source switch and a redirect flag, and
 * drop ID 20. Error and warning variants mirror Log, often wrapping text in a color tag.
 */
using UnityEngine;

public class ProtocolLogger : Core.IMessageLogger {
    #region - Member function -
    public ProtocolLogger() {
    }

    #region - Implements IMessageLogger -
    public void Log(string message) {
        if(GameConfig.LoggingDebug == true) {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// The flag is checked before formatting, so no string is built while debug logging is off.
    /// </summary>
    public void Log(string format, params object[] args) {
        if(GameConfig.LoggingDebug == true) {
            Log(string.Format(format, args));
        }
    }

    /// <summary>
    /// IDs with no case fall to default, which behaves like Log(string).
    /// </summary>
    public void Log(int consoleID, string message) {
        switch(consoleID) {
            // ID 11 has no switch: it always goes to both ConsoleManager channel 1 and the Unity
            // console.
            case 11:
				ConsoleManager.Instance.Log(1, message);
                Debug.Log(message);
                break;

            case 12:
                if(GameConfig.LoggingQuest == false)    break;
                if(false == GameConfig.RedirectQuestToDebug) {
                    ConsoleManager.Instance.Log(3, message);
                } else {
                    // Redirected quest messages are marked with a [Q] prefix inside a white
                    // rich-text color tag.
                    Debug.Log(string.Format("<color=white>[Q] {0}</color>", message));
                }
                break;

            case 13:
                if(GameConfig.LoggingAgent == false)  break;
                if(false == GameConfig.RedirectAgentToDebug) {
                    ConsoleManager.Instance.Log(4, message);
                } else {
                    Debug.Log(string.Format("<color=white>[A] {0}</color>", message));
                }
                break;

			// ID 10 goes only to ConsoleManager channel 0 and has no redirect to the Unity
			// console.
			case 10:
				if(GameConfig.LoggingDev == false)	break;
				ConsoleManager.Instance.Log(0, message);
				break;

			// Network messages go to channel 2, or to the Unity console in green when redirected.
			case 1:
				if(GameConfig.LoggingNetwork == false) break;
                if(false == GameConfig.RedirectNetToDebug) {
                    ConsoleManager.Instance.Log(2, message);
                } else {
                    Debug.Log (string.Format ("<color=green>{0}</color>", message));
                }
                break;

            // ID 20 is discarded regardless of any switch.
            case 20:
                break;

            default:
                if(GameConfig.LoggingDebug == true) {
                    Debug.Log(message);
                }
                break;
        }
    }

    /// <summary>
    /// string.Format runs before the ID switch, so a message for a disabled or discarded source is
    /// still formatted.
    /// </summary>
    public void Log(int consoleID, string format, params object[] args) {
        Log(consoleID, string.Format(format, args));
    }

    // --------------------------------------------------------------------------------------------------------
    public void LogError(string message) {
        if(GameConfig.LoggingDebug == true) {
            Debug.LogError(message);
        }
    }

    public void LogError(string format, params object[] args) {
        if(GameConfig.LoggingDebug == true) {
            LogError(string.Format(format, args));
        }
    }

    /// <summary>
    /// Console-bound errors for IDs 1, 12 and 13 are wrapped with GameConfig.ColorError, so color C
    /// and text boom give [C][ERR] boom[-]. Redirected quest and agent errors use plain [Q] or [A]
    /// prefixes with no color tag.
    /// </summary>
    public void LogError(int consoleID, string message) {
        switch(consoleID) {
            case 11:
				ConsoleManager.Instance.LogError(1, message);
                Debug.LogError(message);
                break;

            case 12:
                if(GameConfig.LoggingQuest == false)    break;
                if(false == GameConfig.RedirectQuestToDebug) {
                    ConsoleManager.Instance.LogError(3, string.Format("[{0}][ERR] {1}[-]", GameConfig.ColorError, message));
                } else {
                    Debug.LogError(string.Format("[Q] {0}", message));
                }
                break;

            case 13:
                if(GameConfig.LoggingAgent == false)  break;
                if(false == GameConfig.RedirectAgentToDebug) {
                    ConsoleManager.Instance.LogError(4, string.Format("[{0}][ERR] {1}[-]", GameConfig.ColorError, message));
                } else {
                    Debug.LogError(string.Format("[A] {0}", message));
                }
                break;

			case 10:
				if(GameConfig.LoggingDev == false)	break;
				// Dev errors get the color wrapper but no [ERR] label.
				ConsoleManager.Instance.LogError(0, string.Format ("[{0}]{1}[-]", GameConfig.ColorError, message));
				break;

			case 1:
				if(GameConfig.LoggingNetwork == false) break;
                if(false == GameConfig.RedirectNetToDebug) {
                    ConsoleManager.Instance.LogError(2, string.Format("[{0}][ERR] {1}[-]", GameConfig.ColorError, message));
                } else {
                    // The redirected network branch keeps the green rich-text tag even for errors.
                    Debug.LogError (string.Format ("<color=green>{0}</color>", message));
                }
                break;

            case 20:
                break;

            default:
                if(GameConfig.LoggingDebug == true) {
                    Debug.LogError(message);
                }
                break;
        }
    }

    /// <summary>
    /// Same formatting-first delegation as the Log format overload.
    /// </summary>
    public void LogError(int consoleID, string format, params object[] args) {
        LogError(consoleID, string.Format(format, args));
    }

    // --------------------------------------------------------------------------------------------------------
    public void LogWarning(string message) {
        if(GameConfig.LoggingDebug == true) {
            Debug.LogWarning(message);
        }
    }

    public void LogWarning(string format, params object[] args) {
        if(GameConfig.LoggingDebug == true) {
            LogWarning(string.Format(format, args));
        }
    }

    /// <summary>
    /// Warnings follow the same routing. Channels 3 and 4 get a [WARN] label in
    /// GameConfig.ColorWarning.
    /// </summary>
    public void LogWarning(int consoleID, string message) {
        switch(consoleID) {
            case 11:
				ConsoleManager.Instance.LogWarning(1, message);
                Debug.LogWarning(message);
                break;

            case 12:
                if(GameConfig.LoggingQuest == false)    break;
                if(false == GameConfig.RedirectQuestToDebug) {
                    ConsoleManager.Instance.LogWarning(3, string.Format("[{0}][WARN] {1}[-]", GameConfig.ColorWarning, message));
                } else {
                    Debug.LogWarning(string.Format("[Q] {0}", message));
                }
                break;

            case 13:
                if(GameConfig.LoggingAgent == false)  break;
                if(false == GameConfig.RedirectAgentToDebug) {
                    ConsoleManager.Instance.LogWarning(4, string.Format("[{0}][WARN] {1}[-]", GameConfig.ColorWarning, message));
                } else {
                    Debug.LogWarning(string.Format("[A] {0}", message));
                }
                break;

			case 10:
				if(GameConfig.LoggingDev == false)	break;
				// Dev warnings reach channel 0 with no color wrapper.
				ConsoleManager.Instance.LogWarning(0, message);
				break;

			case 1:
				if(GameConfig.LoggingNetwork == false) break;
                if(false == GameConfig.RedirectNetToDebug) {
                    // Network warnings take the warning color but, unlike quest and agent
                    // warnings, no [WARN] label.
                    ConsoleManager.Instance.LogWarning(2, string.Format("[{0}] {1}[-]", GameConfig.ColorWarning, message));
                } else {
                    Debug.LogWarning (string.Format ("<color=green>{0}</color>", message));
                }
                break;

            case 20:
                break;

            default:
                if(GameConfig.LoggingDebug == true) {
                    Debug.LogWarning(message);
                }
                break;
        }
    }

    /// <summary>
    /// Formats first, then applies the ID routing of LogWarning(int, string).
    /// </summary>
    public void LogWarning(int consoleID, string format, params object[] args) {
        LogWarning(consoleID, string.Format(format, args));
    }
    #endregion - Implements IMessageLogger -
    #endregion - Member function -
}
