/*
 * Spins the target around its local Y axis. It first accelerates for accelTime, capped at
 * velocityLimit, then decelerates at the constant rate decel so the spin lands exactly on
 * finalAngle. The playing flag, read through IsPlaying, stays true across both coroutines. All
 * timing uses RealTime.
 */
using UnityEngine;
using System.Collections;

public class TraitPropFXRotor : MonoBehaviour 
{
    public Transform target;

    public float velocityLimit = 3000f;
    public float accel = 1200f;		//deg/sec^2, velocity 0
    public float accelTime = 3f;

	public float decel = -250f;		//deg/sec^2, velocity accel limit

	private float finalAngle;
	private bool playing;

	void OnEnable()
	{
		// Snaps to the last requested angle and clears playing when re-enabled, since Unity stops
		// coroutines when the object is deactivated.
		target.localRotation = Quaternion.Euler(target.localEulerAngles.x, finalAngle, target.localEulerAngles.z);
		playing = false;
	}

    public bool IsPlaying()
    {
        return playing;
    }

    public void Play(int angle) 
    {
        finalAngle = angle;
        playing = true;
        StartCoroutine(RotateAcc());
    }

    IEnumerator RotateAcc() 
    {
        float v = 0;

        float startT = RealTime.time;
		float angle = target.localEulerAngles.y;
		while (RealTime.time - startT < accelTime)
        {
            v = Mathf.Min(v + accel * RealTime.deltaTime, velocityLimit);
			angle = Mathf.LerpAngle(angle, angle + v * RealTime.deltaTime, 1f);
			target.localRotation = Quaternion.Euler(target.localEulerAngles.x, angle, target.localEulerAngles.z);

			yield return null;
        }

        StartCoroutine(SlowDown(v));
    }

    IEnumerator SlowDown(float v0) 
    {
        // calc s at t = zT
        float zT = -v0 / decel;
        float s = v0 * zT + decel * zT * zT / 2f;

		// calc s to stop at target angle
		float euler0 = Mathf.DeltaAngle(0, target.localEulerAngles.y);
		float euler0Remained = 360f - euler0;
		// Shortens s so the spin ends at finalAngle modulo 360. For example, euler0 90 and
		// finalAngle 0 give (18000 - 270) % 360 = 90, so s becomes 17910 and the end angle is 90 +
		// 17910 = 18000, which equals 0.
		s -= (s - euler0Remained - finalAngle) % 360f;

        float startT = RealTime.time;
        float sAtT = 0f;
		yield return null;		//Wait for using RealTime.deltaTime (for snapping to launching status)
		do
        {
            float t = RealTime.time - startT;

            // Clamping to s makes the loop end exactly at the target distance.
            sAtT = Mathf.Min(v0 * t + decel * t * t / 2f, s);
			float angle = Mathf.LerpAngle(euler0, euler0+ sAtT, 1f);
			target.localRotation = Quaternion.Euler(target.localEulerAngles.x, angle, target.localEulerAngles.z);

			yield return null;
        }
        while (sAtT < s);

		playing = false;
    }
}
