/*
 * Swings swingPart about its local x axis like a pendulum while playing. Play queues one SwingPart
 * coroutine; Stop only clears playing, after which the coroutine keeps swinging until the angle
 * reaches or crosses zero, snaps it to 0, clears swingMoving and broadcasts stop.
 */
using System.Collections;
using UnityEngine;

public class TraitPropFXActorSwing : TraitPropFX
{
    /// <summary>
    /// Pendulum length in angle = maxAngle * sin(sqrt(9.8 / l) * t); 0.5 gives about 4.43 rad/s, a
    /// period near 1.42 s.
    /// </summary>
    public float l = 0.5f;
    public float maxAngle = 30f;

    public TraitPropActionPointSit actionPoint;

    public Transform swingPart;

    bool playing;
    bool swingMoving;

    protected override void OnLoadPool()
    {
        base.OnLoadPool();
    }

    private void OnDisable()
    {
        Reset();
    }

    void Reset()
    {
        playing = false;
        swingMoving = false;
        swingPart.localRotation = Quaternion.Euler(0f, 0f, 0f);

        GOHelper.GetComponent<TraitCoroutineQ>(gameObject).StopAll();
    }

    [ContextMenu("Play")]
    public override void Play()
    {
        if (playing)
            return;

        base.Play();

        playing = true;
        swingMoving = true;

        GOHelper.GetComponent<TraitCoroutineQ>(gameObject).Enqueue(SwingPart());
    }

    [ContextMenu("Stop")]
    public override void Stop()
    {
        playing = false;
    }

    public bool IsSwingMove()
    {
        return swingMoving;
    }

    float GetSwingAngle(float time)
    {
        float currentAngle = swingPart.eulerAngles.y;
        float angle = maxAngle * Mathf.Sin(Mathf.Sqrt(9.8f / l) * time);

        // The swing direction flips when the part's world yaw reads exactly 180 or 270 degrees.
        if (currentAngle == 180f || currentAngle == 270f)
            angle = -angle;

        return angle;
    }

    float GetSwingAngleClamp0(float time, float prevAngle)
    {
        float angle = GetSwingAngle(time);
        // A sign change or zero ends the swing: going from 3 degrees to -2 returns 0, which ends
        // the settle loop.
        if (prevAngle * angle <= 0)
            return 0f;

        return angle;
    }

    IEnumerator SwingPart()
    {
        float time = 0f;
        float acc = 0f;
        float angle = 0f;
        while (playing)
        {
            angle = GetSwingAngle(time);
            swingPart.localRotation = Quaternion.Euler(angle, 0f, 0f);
            yield return null;

            // acc ramps from 0 to 1 over the first second of frames, so the swing eases in as its
            // clock speeds up.
            acc = Mathf.Clamp01(acc + Time.deltaTime);
            time += Time.deltaTime * acc;  
        }

        while (angle != 0)
        {
            angle = GetSwingAngleClamp0(time, angle);
            swingPart.localRotation = Quaternion.Euler(angle, 0f, 0f);
            yield return null;

            // The 0.01 floor keeps time advancing toward the next zero crossing.
            acc = Mathf.Clamp(acc + Time.deltaTime, 0.01f, 1f);
            time += Time.deltaTime * acc;  
        }

        swingMoving = false;

        base.Stop();
    }
}
