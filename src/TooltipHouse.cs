/*
 * Counts the displayed interior points from a starting value up or down to the house's current
 * total, then hides half a second after the count settles. UpdateView stores the start value and
 * arms the timer, and OnUpdateView reads the current total into afterPoint. OnUpdateState steps
 * the display each frame while the two differ and runs the timeout once they match.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class TooltipHouse : PopupBaseTooltip
{
    private double beforePoint;
    private int afterPoint;

    private float timer = 0.0f;
    private float timeOut = 0.0f;
    
    public TooltipHouse()
        : base()
    {
    }

    public void UpdateView(int beforePoint)
    {
        this.beforePoint = beforePoint;
        timer = 0.0f;
        timeOut = 0.5f;
        SetupViewTransform(this.transform.Find("Child"));
        Expand();
    }

    protected override void OnUpdateView()
    {
        HouseData house = ManagerBase<DataManager>.Instance.GetMyHouse();
        afterPoint = house.InteriorPoint;

        viewTransform.FindChild("Point").gameObject.SetActive(true);
        viewTransform.FindChild("Point/Label").GetComponent<UILabel>().text = beforePoint.ToNumberString();
    }

    protected override void OnUpdateState()
    {
        // beforePoint is a double and afterPoint an int; they become equal because UpdatePoint
        // clamps any overshoot exactly onto the target.
        if (afterPoint != beforePoint)
        {
            UpdatePoint(afterPoint);
        }
        else if (timeOut > 0)
        {
            timer += Time.deltaTime;
            if (timer >= timeOut)
            {
                HideTimerWidget();
                return;
            }
        }
    }

    protected override void Start()
    {
        base.Start();
        timer = 0.0f;
        timeOut = 0.5f;
    }

    void HideTimerWidget()
    {
        // Zeroing timeOut stops the countdown until UpdateView or Start arms it again.
        timeOut = 0.0f;
        timer = 0.0f;
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip House");
    }

    void UpdatePoint(int targetPoint)
    {
        bool plus = targetPoint > beforePoint;
        double tempPoint = targetPoint - beforePoint;

        // Speed scales with the gap: under 10 it is 50 per second, under 100 it is 50 times a
        // tenth of the gap, and otherwise 500 times a hundredth. From 100 toward 150 the gap is
        // 50, so the first step moves at 250 per second. For decreases the gap is negative, so
        // DoubleMax returns 1 and the speed stays at 50 or 500.
        if (Mathf.Abs((int)tempPoint) < 10)
        {
            if (plus)
                beforePoint += Time.deltaTime * 50;
            else
                beforePoint -= Time.deltaTime * 50;
        }
        else if (Mathf.Abs((int)tempPoint) < 100)
        {
            if (plus)
                beforePoint += Time.deltaTime * 50 * DoubleMax(tempPoint / 10, 1);
            else
                beforePoint -= Time.deltaTime * 50 * DoubleMax(tempPoint / 10, 1);
        }
        else
        {
            if (plus)
                beforePoint += Time.deltaTime * 500 * DoubleMax(tempPoint / 100, 1);
            else
                beforePoint -= Time.deltaTime * 500 * DoubleMax(tempPoint / 100, 1);
        }

        if (plus && beforePoint > targetPoint)
        {
            beforePoint = targetPoint;
        }
        else if (!plus && beforePoint < targetPoint)
        {
            beforePoint = targetPoint;
        }

        viewTransform.FindChild("Point/Label").GetComponent<UILabel>().text = ((int)beforePoint).ToNumberString();
    }

    double DoubleMax(double v1, double v2)
    {
        return ((v1 > v2) ? v1 : v2);
    }
}
