/*
 * Shows a question with either Yes/No buttons or a single Okay button, and reports one
 * QuestionResult through resultCallback. The callbackFired flag makes the callback fire at most
 * once. A button click reports Yes or No, while shrinking without a choice reports Cancel.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class QuestionResultCallback : GOAction<QuestionResult> { }

public class QuestionWidget : PopupBaseType1
{
	public string questionText = "";
	public string questionText2 = "";
	public bool oneButtonMode = false;
	/// <summary>
	/// Called with the chosen result. It may be null, in which case the result is only stored in
	/// result.
	/// </summary>
	public GOAction<QuestionResult> resultCallback = null;
	public bool applicationQuit = false;
	
	private bool callbackFired = false;
	public QuestionResult result = QuestionResult.Cancel;
	
	protected override void Start()
	{
		base.Start();
		SetupViewTransform(this.transform.FindChild("Child"));
		UICamera.GetInputTouchCount = null;
	}
	
	protected override void OnUpdateView()
	{
		UpdateView();
	}
	void UpdateView()
	{
		// Handlers are cleared before being added, so repeated view updates do not stack duplicate
		// clicks.
		Transform yesButton = this.transform.Find("Child/Buttons/Yes");		
		yesButton.gameObject.SetActive(!oneButtonMode);
        yesButton.GetComponent<UIButton>().onClick.Clear();
        yesButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickYes));
		
		Transform noButton = this.transform.Find("Child/Buttons/No");	
		noButton.gameObject.SetActive(!oneButtonMode);
        noButton.GetComponent<UIButton>().onClick.Clear();
        noButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickNo));
		
		Transform okayButton = this.transform.Find("Child/Buttons/Okay");		
		// In one-button mode only Okay is shown, and it reports Yes.
		okayButton.gameObject.SetActive(oneButtonMode);
        okayButton.GetComponent<UIButton>().onClick.Clear();
        okayButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickYes));
		
		UILabel textLabel = this.transform.Find("Child/Text").GetComponent<UILabel>();
		if (textLabel != null)
		{
			textLabel.text = questionText;
		}
		
		
		UILabel textLabel2 = this.transform.Find("Child/Text2").GetComponent<UILabel>();
		if (textLabel2 != null)
		{
			textLabel2.text = questionText2;
		}
	}

	/// <summary>
	/// Reports Cancel only if no button already fired the callback.
	/// </summary>
	protected override void OnEndShrink()
	{
		if (callbackFired == false)
		{
			// Cancel
			
			result = QuestionResult.Cancel;
			callbackFired = true;
			
			// call callback
			if (resultCallback != null)
			{
				resultCallback.Do(result);
			}
		}
	}

	override protected void OnUpdateState()
	{

	}
	
	

	void OnClickYes()
	{
		if (callbackFired == false)
		{
			// Yes
			result = QuestionResult.Yes;
			// The flag is set before the callback runs, so a later shrink or a second click cannot
			// report again.
			callbackFired = true;
			
			// call callback
			if (resultCallback != null)
			{
				resultCallback.Do(result);
			}
			
		}
		
		Hide();
	}
	
	
	
	
	void OnClickNo()
	{		
		if (callbackFired == false)
		{
			// No
			result = QuestionResult.No;
			callbackFired = true;
			
			// call callback
			if (resultCallback != null)
			{
				resultCallback.Do(result);
			}
		}
		
		Hide();
	}
	
	/// <summary>
	/// Back navigation is treated as a No answer.
	/// </summary>
	void OnNavigateBack()
	{
		OnClickNo();
	}
}
