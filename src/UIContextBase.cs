/*
 * Abstract root for UI action contexts; it holds nothing and only has a protected constructor.
 */
#region using

using UnityEngine;

#endregion

public abstract class UIContextBase
{
    protected UIContextBase()
    {
        
    }
}
