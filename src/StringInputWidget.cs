/*
 * Asks the user for a line of text in a popup and reports one Result at most once through
 * resultCallback, together with userData and the current input. OK gives Yes, No or back
 * navigation gives No, and shrinking the popup without either gives Cancel. The callbackFired flag
 * keeps a second answer from reaching the callback.
 */
using UnityEngine;

public class StringInputWidget : PopupBaseType1 {

	public UIInput	uiInput;
	public string title;
	public string questionText;
    public string questionText2;
	public string defaultText;
	public int maxLength;

	public enum Result
	{
		None,
		Yes,
		No,
		Cancel,
	}

	public delegate void OnResult(Result result, object userData, string inputString);

	public Result result = Result.None;
	public OnResult resultCallback;
	public object userData;
	/// <summary>
	/// Set by whichever of Yes, No or Cancel comes first; later answers are skipped.
	/// </summary>
	bool callbackFired = false;
	
	protected override void Start () {
		base.Start ();

        SetupViewTransform(this.transform.FindChild("Child"));

		UICamera.GetInputTouchCount = null;
	}
	
	protected override void OnUpdateView () {
		UpdateView ();
	}
	
	void UpdateView () {
		uiInput.characterLimit = maxLength;
		
		Transform button = transform.Find("Child/Buttons/OK");
		// Handlers are cleared before adding, so repeated view updates leave one handler per
		// button.
		button.GetComponent<UIButton>().onClick.Clear();
		button.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickYes));
		
		button = transform.Find("Child/Buttons/No");
		button.GetComponent<UIButton>().onClick.Clear();
		button.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickNo));

        // Texts equal to string.Empty leave the matching labels as they are.
        if (this.questionText != string.Empty)
        {
            UILabel questionTextLabel = transform.Find("Child/InputView/Text").GetComponent<UILabel>();
            if (questionTextLabel != null)
            {
                questionTextLabel.text = this.questionText;
            }
        }

        if (this.questionText2 != string.Empty)
        {
            UILabel questionTextLabel = transform.Find("Child/InputView/Text2").GetComponent<UILabel>();
            if (questionTextLabel != null)
            {
                questionTextLabel.text = this.questionText2;
            }
        }


		if (this.title != string.Empty)
		{
			UILabel titleTextLabel = transform.Find("Child/Title/Label").GetComponent<UILabel>();
			if (titleTextLabel != null)
			{
				titleTextLabel.text = title;
			}		
		}

		if (defaultText != string.Empty){
			this.uiInput.value = defaultText;
		}

        // The counter shows the current length over the limit, for example 3/12.
        uiInput.transform.Find("Count").GetComponent<UILabel>().text = uiInput.value.Length.ToString() + "/" + maxLength.ToString();
    }

	protected override void OnEndShrink() {
		// Cancel is reported only if neither button has already fired the callback.
		if(!callbackFired)
		{
			result = Result.Cancel;
			callbackFired = true;
			if (resultCallback != null)
			{
				resultCallback(result, userData, uiInput.value);
			}
		}
	}
	
	void OnClickYes()
	{
		if(!callbackFired)
		{
			result = Result.Yes;
			callbackFired = true;
			if (resultCallback != null)
			{
				resultCallback(result, userData, uiInput.value);
			}
		}
		// Hide runs even if the callback has already fired, so repeated taps still close the
		// popup.
		Hide ();
	}
	
	void OnClickNo()
	{
		if(!callbackFired)
		{
			result = Result.No;
			callbackFired = true;
			if (resultCallback != null)
			{
				resultCallback(result, userData, uiInput.value);
			}
		}
		Hide ();
	}

    void OnNavigateBack()
    {
        OnClickNo();
    }

    /// <summary>
    /// Refreshes the length counter when the input is submitted.
    /// </summary>
    public void OnSubmit() {
        uiInput.transform.Find("Count").GetComponent<UILabel>().text = uiInput.value.Length.ToString() + "/" + maxLength.ToString();
    }

}
