/*
 * Swings this object open about its local Y axis and back again, as a coroutine started by
 * OpenTheDoor. After a 0.5 s pause it turns to -90 degrees at 200 degrees per second. It then
 * holds until 1.5 s after the swing began, calls the stored handler once, and swings shut.
 */
using UnityEngine;
using System.Collections;

public class Door : MonoBehaviour
{
    private const float OpenTime  = 0.5f;
    private const float CloseTime = 1.5f;
    private const float DoorSpeed = 200;

    private Core.Action openedHandler;

    private void OnEnable()
    {
        transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    public void OpenTheDoor(Core.Action openedHandler = null)
    {
        // Kept in a field so the coroutine can call it later; a second call before then replaces
        // the handler.
        this.openedHandler = openedHandler;
        StartCoroutine(OpeningDoor());
    }

    private IEnumerator OpeningDoor()
    {
        yield return new WaitForSeconds(OpenTime);

        float doorOpenAt = Time.time;

        float angle = 0;

        while (angle < 90)
        {
            angle = Mathf.Clamp(angle + Time.deltaTime * DoorSpeed, 0, 90);
            transform.localEulerAngles = new Vector3(0, -angle, 0);
            yield return null;
        }

        // Opening takes 90 / 200 = 0.45 s, so this waits about 1.05 s. Slow frames lengthen the
        // swing and shorten this wait, but never below zero.
        yield return new WaitForSeconds(Mathf.Max(CloseTime - (Time.time - doorOpenAt), 0));

        if (openedHandler != null)
        {
            openedHandler();
            openedHandler = null;
        }

        while (angle > 0)
        {
            angle = Mathf.Clamp(angle - Time.deltaTime * DoorSpeed, 0, 90);
            transform.localEulerAngles = new Vector3(0, -angle, 0);
            yield return null;
        }
    }
}
