using UnityEngine;

/// <summary>
/// The tools object of GameManager: image, capture and ad helpers and the SDK adapters under it.
/// </summary>
public static partial class GameManager
{
    private static InGameTools tools;

    /// <summary>
    /// The InGameTools that the start scene holds; it is looked up once and kept across scenes.
    /// </summary>
    public static InGameTools Tools
    {
        get
        {
            if (tools == null)
            {
                tools = Object.FindObjectOfType<InGameTools>();
                if (tools != null)
                {
                    Object.DontDestroyOnLoad(tools.gameObject);
                }
            }
            return tools;
        }
    }
}
