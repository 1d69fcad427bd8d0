/*
 * Turns hand objects about their local Z axis once per second, using the device's local time or,
 * for a town clock, UTC plus the town's time zone.
 */
using UnityEngine;

public class Clock : MonoBehaviour
{
    public GameObject hourHand;
    public GameObject minuteHand;
    public GameObject secondHand;

    public bool townClock;

    private float timer;

    void Start()
    {
        timer = 0;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer < 1f)
        {
            return;
        }
        // Subtracting one second keeps the leftover, so ticks do not drift with frame timing.
        timer -= 1f;

        var now = System.DateTime.Now;
        if (townClock)
        {
            var td = ManagerBase<DataManager>.Instance.GetTown();
            // Without town data this tick is skipped entirely.
            if (null == td)
                return;
            now = System.DateTime.UtcNow + td.TimeZone;
        }
        var hour = now.Hour;
        var minute = now.Minute;
        var second = now.Second;

        // Example at 3:30:20: hour angle 105 (3·30 + 30·0.5), minute 182 (30·6 + 20/10), second
        // 120.
        var h = hour * 30 + minute * 0.5f;
        var m = minute * 6 + second / 10f;
        var s = second * 6;

        if (null != hourHand)
        {
            hourHand.transform.localEulerAngles = new Vector3(0, 0, h);
        }
        if (null != minuteHand)
        {
            minuteHand.transform.localEulerAngles = new Vector3(0, 0, m);
        }
        if (null != secondHand)
        {
            secondHand.transform.localEulerAngles = new Vector3(0, 0, s);
        }
    }
}
