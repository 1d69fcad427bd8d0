/*
 * A popup arrow that can be rotated about the world Z axis and plays two touch-ring effects
 * whenever its position tween finishes moving forward. Start begins HideTimer when timer is above
 * zero, and the popup then hides itself after that many seconds. Each expand resets the arrow
 * through ApplyNormalMode. The degree field holds the current rotation, so RotateTo applies only
 * the difference.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIPanel))]
public class ArrowWidget : PopupBaseType0 
{
	private int degree = 0;
	private bool isLong = false;
    private float scaleY = 1f;

    public float timer = 0;
    bool timerEnable = false;
    protected override void Awake()
    {
        base.Awake();

        SetupViewTransform(transform.Find("Child"));
    }

	protected override void Start()
	{
		base.Start();

        if (timer > 0)
            StartCoroutine(HideTimer());
	}

	protected override void OnUpdateView()
	{
		// Both touch rings stay hidden on every view update until ShowTouchEffect turns them on.
		transform.Find("Touch").gameObject.SetActive(false);
		transform.Find("Touch2").gameObject.SetActive(false);
	}

	public void ApplyNormalMode()
	{
		transform.Find("Child/Anim/Arrow").gameObject.SetActive(true);

		Transform tf = transform.Find("Child/Anim/DragLong");
		if (tf != null)
		{
			tf.gameObject.SetActive(false);
			tf.localScale = new Vector3(1f, 1f, 1f);
		}
		tf = transform.Find("Child/Anim/Drag");
		if (tf != null)
		{
			tf.gameObject.SetActive(false);
			tf.localScale = new Vector3(1f, 1f, 1f);
		}

		// Undoes any rotation, for example from 90 degrees RotateTo(0) turns the arrow by -90.
		if (degree != 0)
		{
			RotateTo(0);
			degree = 0;
		}

		TFollowObject aTFollow = this.gameObject.GetComponent<TFollowObject>();
		if (aTFollow != null)
			aTFollow.isPositionFixed = true;
	}
	public void RotateTo(int degree)
	{
		// RotateAround pivots on the world origin, so the position also moves unless the arrow
		// sits there. Example: going from 90 to 180 turns by 90 degrees.
		this.transform.RotateAround(new Vector3(0, 0, 0), new Vector3(0, 0, 1), (float)(degree-this.degree));
		this.degree = degree;
	}

	protected override void OnBeginExpand()
	{
		isLong = false;
		ApplyNormalMode();
	}
	
	public void onArrowFinished(TweenPosition anim)
	{
		// The effect plays only at the end of the forward leg. Toggle then reverses the tween, so
		// the arrow moves back and forth.
		if (anim.direction == AnimationOrTween.Direction.Forward)
		{
			StartCoroutine(ShowTouchEffect());
		}
		anim.Toggle();
		
	}
	
	IEnumerator ShowTouchEffect()
	{		
		// The first ring starts 0.3 seconds after the forward leg ends and the second 0.13 seconds
		// later. Each tween is reset so that it replays from the start every time.
		yield return new WaitForSeconds(0.3f);		
		transform.Find("Touch").gameObject.SetActive(true);
		transform.Find("Touch").GetComponent<TweenAlpha>().ResetToBeginning();
		transform.Find("Touch").GetComponent<TweenAlpha>().PlayForward();
		transform.Find("Touch").GetComponent<TweenScale>().ResetToBeginning();
		transform.Find("Touch").GetComponent<TweenScale>().PlayForward();
		
		yield return new WaitForSeconds(0.13f);
		transform.Find("Touch2").gameObject.SetActive(true);
		transform.Find("Touch2").GetComponent<TweenAlpha>().ResetToBeginning();
		transform.Find("Touch2").GetComponent<TweenAlpha>().PlayForward();
		transform.Find("Touch2").GetComponent<TweenScale>().ResetToBeginning();
		transform.Find("Touch2").GetComponent<TweenScale>().PlayForward();
	}
	
	public void onEffectEnd(GameObject effect)	
	{
		if(effect != null)
		{			 
			effect.SetActive(false);
		}
		
	}
    private IEnumerator HideTimer()
	{
        this.timerEnable = true;
		// Waits the inspector-set timer in seconds, then hides the popup.
		yield return new WaitForSeconds(this.timer);
        this.timerEnable = false;
        this.Hide();
    }
}
