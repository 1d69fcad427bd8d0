/*
 * An empty MonoBehaviour that gives JobManager a component to start its coroutine on.
 */
using UnityEngine;

public class JobRunner : MonoBehaviour
{
    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
}
