// Stands in for the UniRx library: the hidden object that runs the coroutines of Observable.FromCoroutine.
using System.Collections;
using UnityEngine;

namespace UniRx
{
    internal class MainThreadDispatcher : MonoBehaviour
    {
        private static MainThreadDispatcher instance;

        internal static void SendStartCoroutine(IEnumerator routine)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("MainThreadDispatcher");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<MainThreadDispatcher>();
            }
            instance.StartCoroutine(routine);
        }
    }
}
