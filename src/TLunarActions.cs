/*
 * MonoBehaviour offering a public ShowDevConsole method for other components to call.
 */
using UnityEngine;

public class TLunarActions : MonoBehaviour
{
    public void ShowDevConsole()
    {
    }
}
