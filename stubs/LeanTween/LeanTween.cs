// Stands in for the LeanTween library: the tween calls the game makes. A hidden object's Update moves
// every tween on each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static LeanTween runner;
    private static int lastId;

    public static void cancel(int uniqueId) { tweens.RemoveAll(d => d.id == uniqueId); }
    public static void cancel(GameObject gameObject) { tweens.RemoveAll(d => d.hasTarget && d.target == gameObject); }
    public static void cancel(GameObject gameObject, int uniqueId) { tweens.RemoveAll(d => d.id == uniqueId && d.target == gameObject); }
    public static void cancelAll() { tweens.Clear(); }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(null, delayTime, () => r => { }).setOnComplete(callback);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, time, () =>
        {
            Transform t = gameObject.transform;
            Vector3 from = t.localPosition;
            return r => t.localPosition = from + (to - from) * r;
        });
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, time, () =>
        {
            Transform t = gameObject.transform;
            float from = t.localPosition.x;
            return r => t.localPosition = new Vector3(from + (to - from) * r, t.localPosition.y, t.localPosition.z);
        });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, time, () =>
        {
            Transform t = gameObject.transform;
            float from = t.localPosition.y;
            return r => t.localPosition = new Vector3(t.localPosition.x, from + (to - from) * r, t.localPosition.z);
        });
    }

    public static LTDescr rotateY(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, time, () =>
        {
            Transform t = gameObject.transform;
            float from = t.localEulerAngles.y;
            // LeanTween turns a rotateY the shorter way round, but this stub goes straight from
            // the start angle to the target, so 350 to 10 sweeps back through 340 degrees.
            return r => t.localEulerAngles = new Vector3(t.localEulerAngles.x, from + (to - from) * r, t.localEulerAngles.z);
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, time, () =>
        {
            Transform t = gameObject.transform;
            Vector3 from = t.localScale;
            return r => t.localScale = from + (to - from) * r;
        });
    }

    // Tints the material of the object's renderer, when it has one.
    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
        return Add(gameObject, time, () =>
        {
            Renderer renderer = gameObject.GetComponent<Renderer>();
            if (renderer == null)
                return r => { };
            Color from = renderer.material.color;
            return r => renderer.material.color = from + (to - from) * r;
        });
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, time, () => r => callOnUpdate(from + (to - from) * r));
    }

    private static LTDescr Add(GameObject gameObject, float time, Func<Action<float>> start)
    {
        if (runner == null)
        {
            GameObject go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        LTDescr d = new LTDescr { id = ++lastId, target = gameObject, hasTarget = gameObject != null, time = time, start = start };
        // LeanTween holds a fixed number of tweens, 400 unless init changes it, while this stub
        // adds tweens without any limit.
        tweens.Add(d);
        return d;
    }

    private void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!tweens.Contains(d))
                continue;
            if (d.hasTarget && d.target == null)
            {
                tweens.Remove(d);
                continue;
            }
            if (d.Step(d.estimatedTime ? Time.unscaledDeltaTime : Time.deltaTime))
            {
                tweens.Remove(d);
                d.Complete();
            }
        }
    }
}
