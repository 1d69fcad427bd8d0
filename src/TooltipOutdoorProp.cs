/*
 * Shows the name and field point value of an outdoor object near a target for about one second.
 * UpdateView stores the identifier type, reference ID and target, restarts the timer, points an
 * attached TFollowObject at the target and expands the view. OnUpdateView reads the name and
 * points from the table that matches the type, and OnUpdateState hides the widget once the timer
 * passes timeOut.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class TooltipOutdoorProp : PopupBaseTooltip
{
    private Transform target=null;
    private IdentifierType idType;    
    private int refID;
        
    private float timer = 0.0f;
    private float timeOut = 1.0f;

    public TooltipOutdoorProp()
        : base()
    {        
    }
    
    public void UpdateView(int refId, Transform target, IdentifierType type)
    {
        this.idType = type;

        this.refID = refId;
        this.target = target;
        this.timer = 0;

        TFollowObject t = GOHelper.GetComponent<TFollowObject>(this.gameObject);
        if (t != null)
        {
            t.target = target;
            t.height = -2.0f;
            t.isPositionFixed = true;
        }
                
        SetupViewTransform(this.transform.Find("Child"));
        Expand();
    }

    protected override void OnUpdateView()
    {
        string strName = string.Empty;
        int point = 0;
        // Types other than these three leave the name empty and the points at 0, which hides the
        // SubFrame below.
        switch (this.idType)
        {
            case IdentifierType.FieldDeco:
                strName = BlueprintStorage.Instance.Tables.Artifact[this.refID].L10N().ExtName;
                point += BlueprintStorage.Instance.Tables.Artifact[this.refID].FieldPoint;
                break;
            case IdentifierType.SpecialtyMaker:
                strName = BlueprintStorage.Instance.Tables.Specialty[this.refID].L10N().ExtName;
                point += BlueprintStorage.Instance.Tables.Specialty[this.refID].FieldPoint;
                break;
            case IdentifierType.Facility:
                strName = BlueprintStorage.Instance.Tables.Facility[this.refID].L10N().ExtName;
                point += BlueprintStorage.Instance.Tables.Facility[this.refID].FieldPoint;
                break;
        }

        this.transform.Find("Child/Desc").GetComponent<UILabel>().text = strName;
        // The absolute value is shown, so a negative point value displays without its sign.
        this.transform.Find("Child/SubFrame/Value").GetComponent<UILabel>().text = (Mathf.Abs(point)).ToNumberString();
        this.transform.Find("Child/SubFrame").gameObject.SetActive(point != 0);
    }

    protected override void OnUpdateState()
    {

        // Counting runs only while target is set; hiding clears target, so the timer stays idle
        // until the next UpdateView.
        if (this.target == null) 
            return;

        if (timeOut > 0)
        {
            timer += Time.deltaTime;
            if (timer >= timeOut)
            {
                HideTimerWidget();
                target = null;
                return;
            }
        }
    }


    protected override void Start()
    {
        base.Start();
        timer = 0.0f;
    }


    void HideTimerWidget()
    {
        timer = 0.0f;
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Outdoor Prop");
    }
}
