/*
 * A screenshot popup. On start the camera view tweens in. The shutter plays those tweens backward,
 * shows the flash and enters picture mode. OnStartCapture takes a full-screen capture. Its
 * callback stores the file path, swaps to the picture view, resizes the image to the shot's
 * aspect, tweens the picture in and refreshes the gallery. Share needs the stored path, so it does
 * nothing until a capture has finished.
 */
using UnityEngine;

public class ScreenShotWidget : WidgetBase
{
	private string saveFilePath;

	private Transform viewTransform;

	private bool isPictureMode;
	
	protected override void Start() 
	{
		base.Start();
		viewTransform = transform.Find("Child");
		this.OnUpdateView();
	}

	protected void OnUpdateView()
	{
		viewTransform.Find("Picture").gameObject.SetActive(false);
		viewTransform.Find("Camera").gameObject.SetActive(true);

		viewTransform.Find("Camera/Flash").gameObject.SetActive(false);

		// The frame, the DRT element and the shutter view tween forward here; OnClickShutter plays
		// the same three tweens in reverse.
		viewTransform.Find("Camera/Frame").GetComponent<TweenAlpha>().PlayForward();
		Debug.Log(viewTransform.Find("Camera/Anchor/ShutterView/DRT"));
		viewTransform.Find("Camera/Anchor/ShutterView/DRT").GetComponent<TweenPosition>().PlayForward();
		viewTransform.Find("Camera/Anchor/ShutterView").GetComponent<TweenAlpha>().PlayForward();

	}

	public void OnClickShutter()
	{
		viewTransform.Find("Camera/Frame").GetComponent<TweenAlpha>().PlayReverse();
		viewTransform.Find("Camera/Anchor/ShutterView/DRT").GetComponent<TweenPosition>().PlayReverse();
		viewTransform.Find("Camera/Anchor/ShutterView").GetComponent<TweenAlpha>().PlayReverse();

		viewTransform.Find("Camera/Flash").gameObject.SetActive(true);

		isPictureMode = true;
	}

	public void OnStartCapture()
	{
		viewTransform.Find("Camera/Flash").gameObject.SetActive(false);
		// Resets the flash tween so each capture plays it from the start.
		viewTransform.Find("Camera/Flash").GetComponent<TweenAlpha>().ResetToBeginning();
		viewTransform.Find("Camera/Flash").GetComponent<TweenAlpha>().PlayForward();

		ScreenCapture capture = GameManager.Tools.screenCapture;

		bool isBegin = capture.CaptureFullScreen(GOAction<string, Texture2D>.New(this.gameObject).OnLive((path, a)=>{

			saveFilePath = path;
			viewTransform.Find("Camera").gameObject.SetActive(false);
			viewTransform.Find("Picture").gameObject.SetActive(true);
			UIWidget frameWidget = viewTransform.Find("Picture/Frame").GetComponent<UIWidget>();
			UIWidget imageWidget = viewTransform.Find("Picture/Image").GetComponent<UIWidget>();
			// hDiff keeps the frame's border while the image width follows the shot. For a
			// 300-high image, a 1920x1080 shot gives a width of 300*1920/1080 = 533, and with a 20
			// border the frame becomes 553.
			int hDiff = frameWidget.width - imageWidget.width;
			imageWidget.width = imageWidget.height * a.width / a.height;
			frameWidget.width = imageWidget.width + hDiff;
			viewTransform.Find("Picture/Image").GetComponent<UITexture>().mainTexture = a;
			viewTransform.Find("Picture").GetComponent<TweenPosition>().ResetToBeginning();
			viewTransform.Find("Picture").GetComponent<TweenRotation>().ResetToBeginning();
			viewTransform.Find("Picture").GetComponent<TweenPosition>().PlayForward();
			viewTransform.Find("Picture").GetComponent<TweenRotation>().PlayForward();

			capture.RefreshGallery(path);
		}));

		// When the capture cannot start, the popup cancels and returns to the basic state.
		if (!isBegin) 
		{
			this.OnClickCancel ();
		}
	}

	public void OnClickSave()
	{
		if(string.IsNullOrEmpty(saveFilePath))
		{
			return;
		}
	}

	/// <summary>
	/// Sharing uses the file saved by the capture callback, then returns to the basic state.
	/// </summary>
	public void OnClickShare()
	{
		if(string.IsNullOrEmpty(saveFilePath))
		{
			return;
		}

		TNativeCalls.SharePhoto (saveFilePath, string.Empty);

		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}
	
	public void OnClickCancel()
	{
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	public void OnClickClose()
	{
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	private void OnNavigateBack()
	{
		this.OnClickClose();
	}

	/// <summary>
	/// Becomes true when the shutter is pressed; nothing in this class sets it back.
	/// </summary>
	public bool IsPictureMode()
	{
		return isPictureMode;
	}
}
