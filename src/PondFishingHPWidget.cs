/*
 * Drives the fish HP and line tension bars for pond fishing, plus a second HP bar that flashes
 * while the fish resists. OnUpdateView finds the bars and zeroes them, FillHP and FillTension set
 * them from outside, and OnUpdateState pulses or fades the flashing bar each frame.
 */
using UnityEngine;

public class PondFishingHPWidget : PopupBaseType1
{
    UIProgressBar hpProgress1;
    UIProgressBar hpProgress2;
    UIProgressBar tensionProgress;

    bool isResist = false;
    float alphaTime = 0f;

    protected override void Start()
    {
        base.Start();

        SetupViewTransform(this.transform.FindChild("Child"));
    }

    protected override void OnUpdateView()
    {
        // Two bars sit on the same HP object and are taken in component order; both always get the
        // same value.
        UIProgressBar[] progress = viewTransform.Find("HP").GetComponents<UIProgressBar>();

        hpProgress1 = progress[0];
        hpProgress2 = progress[1];
        
        hpProgress1.value = 0f;
        hpProgress2.value = 0f;
        hpProgress2.alpha = 0f;

        tensionProgress = viewTransform.Find("Tension").GetComponent<UIProgressBar>();
        tensionProgress.value = 0f;
    }

    public void FillHP(float value)
    {
        if(hpProgress1 != null)
        {
            // Stored inverted: a value of 0.3 shows a 0.7 bar.
            hpProgress1.value = 1f - value;
            hpProgress2.value = 1f - value;
        }
    }

    public void FillTension(float value)
    {
        if (tensionProgress != null)
        {
            // The input is a percentage, e.g. 45 becomes 0.45.
            tensionProgress.value = value / 100;
        }
    }

    public float GetTensionValue()
    {
        return tensionProgress.value;
    }

    public float GetHPValue()
    {
        return hpProgress1.value;
    }

    public void SetFishResist(bool resist)
    {
        if (isResist != resist)
        {
            isResist = resist;
            // The pulse restarts only on a real change, so repeated calls with the same value
            // don't reset it.
            alphaTime = 0f;
        }
    }

    protected override void OnUpdateState()
    {
        if (isResist)
        {
            alphaTime += Time.deltaTime;
            // Alpha starts at 0 and swings between 0 and 1, one full cycle about every 0.31 s (2π
            // / 20).
            hpProgress2.alpha = 1f - (Mathf.Cos(alphaTime * 20f) + 1f) / 2f;
        }
        else
        {
            // Fades at 10 per second, so a fully shown bar is gone in 0.1 s.
            if(hpProgress2.alpha > 0f)
                hpProgress2.alpha = Mathf.Max(hpProgress2.alpha - Time.deltaTime * 10f, 0f);
        }
    }
}
