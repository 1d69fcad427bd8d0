/*
 * Destroys its own game object once duration seconds have passed after Start, using a coroutine
 * started by name.
 */
using System;
using System.Collections;
using UnityEngine;

public class FloatingCoin : MonoBehaviour
{
    public float duration;

    private void Start()
    {
        base.StartCoroutine("PlayFX");
    }

    private void OnDestroy()
    {
    }

    private IEnumerator PlayFX()
    {
        yield return new WaitForSeconds(this.duration);
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
