/*
 * Keeps its GameObject alive across Unity scene loads through DontDestroyOnLoad.
 */
using UnityEngine;

public class RunnerRoot : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
