/*
 * Turns a one-tap NGUI click into a confirm-then-act pair when the DiaDoubleTouch setting is on.
 * On enable it moves the original click delegates of a UIEventTrigger, or failing that a UIButton,
 * into targetOnClick and puts a list calling OnClickHandler in their place; OnDisable puts them
 * back. The first click spawns a confirm widget whose own click also routes to OnClickHandler, and
 * the next click runs the stored delegates and destroys the widget. The static current keeps one
 * widget open across instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class TDoubleClickButton : MonoBehaviour
{
    GameObject crystalPrefab = null;
    GameObject crystalConfirm = null;

	public static TDoubleClickButton current = null;

	public UIEventTrigger target = null;
    public UIButton buttonTarget = null;
    private bool isEnabled = false;

	private List<EventDelegate> targetOnClick = null;
	private List<EventDelegate> myOnClick = null;

    void OnEnable()
    {
        //디어리 컷씬 중에는 애초에 이 스크립트를 동작하지 않도록 한다.
        if (ManagerBase<CutsceneManager>.Instance.IsPlaying)
            return;

		if (myOnClick == null)
		{
			myOnClick = new List<EventDelegate>();
			EventDelegate.Add(myOnClick, OnClickHandler);
		}

		if (target == null)
			target = GetComponent<UIEventTrigger>();

		if (target != null && target.onClick.Count > 0)
		{
			if (GameConfig.CurrentSetting.DiaDoubleTouch)
			{
				// Already swapped, as when CheckUpdate re-runs OnEnable; going on would store
				// myOnClick as targetOnClick and lose the original delegates.
				if (target.onClick == myOnClick)
					return;

				targetOnClick = target.onClick;
				target.onClick = myOnClick;
			}
		}
		else
		{
			// The button is used only when no trigger exists or the trigger has no click
			// delegates.
			if (buttonTarget == null)
				buttonTarget = GetComponent<UIButton>();

			if (buttonTarget != null && buttonTarget.onClick.Count > 0)
			{
				if (GameConfig.CurrentSetting.DiaDoubleTouch)
				{
					if (buttonTarget.onClick == myOnClick)
						return;

					targetOnClick = buttonTarget.onClick;
					buttonTarget.onClick = myOnClick;
				}
			}
		}
    }

    void OnDisable()
    {
		// Restores only while our list is still in place.
		if (targetOnClick != null && target != null && target.onClick == myOnClick)
		{
			target.onClick = targetOnClick;
		}

		if (targetOnClick != null && buttonTarget != null && buttonTarget.onClick == myOnClick)
		{
			buttonTarget.onClick = targetOnClick;
		}

        Hide();
    }

    public void Hide()
    {
        if (crystalConfirm!= null) {
            Destroy( crystalConfirm );
            crystalConfirm = null;
        }
        if ( current == this ) {
            current = null;
        }
        isEnabled = false;
    }

    void Show()
    {
        current = this;
        crystalPrefab = Resources.Load(string.Format("Prefabs/Widgets/{0}", "CrystalUseConfirm Widget"), typeof(GameObject)) as GameObject;
        crystalConfirm = NGUITools.AddChild(this.gameObject.gameObject, crystalPrefab);
        crystalConfirm.transform.localPosition = Vector3.zero;
        crystalConfirm.GetComponent<CrystalUseConfirmWidget>().SetOnClickHandler(OnClickHandler);
        isEnabled = true;
    }

	public void OnClickHandler()
	{
		if (isEnabled)
		{
            current = null;
            EventDelegate.Execute(targetOnClick);
			Hide();
		}
		else
		{
            // First click: close any other instance's widget so one confirm is open at a time.
            if (current != null)
            {
                current.Hide();
            }

			Hide();
            Show();
		}
	}

	public static void CheckUpdate( GameObject target )
	{
		TDoubleClickButton dbTouch = target.GetComponent<TDoubleClickButton>();
	
		if( dbTouch != null && dbTouch.enabled == true )
		{
			dbTouch.OnEnable();
		}
	}

    public static void ForceDisable( GameObject target )
    {
		TDoubleClickButton dbTouch = target.GetComponent<TDoubleClickButton>();

        if( dbTouch != null )
        {
			dbTouch.Hide();
        }
    }
}
