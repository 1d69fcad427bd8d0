/*
 * At start, widens a UITexture to the screen width in UI units, never below 1280.
 */
using UnityEngine;

public class TFitToScreen : MonoBehaviour
{
    const int manualWidth = 1280;

    void Start()
    {
        UITexture targetTexture = GetComponent<UITexture>();
		if (targetTexture != null)
		{
			// 가로기준가 가로가 모자를 경우 최소 가로길이지정
			targetTexture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;

			int mainWidth = targetTexture.mainTexture.width;
			int mainHeight = targetTexture.mainTexture.height;
			
			UIRoot[] rootList = transform.GetComponentsInParent<UIRoot>(true);
			
			// Screen width in the root's units, e.g. activeHeight 720 on a 1920x1080 screen gives
			// 1280.
			int convertSceenWidth = rootList[0].activeHeight * Screen.width / Screen.height;
			int changeWidth = Mathf.Max(convertSceenWidth, manualWidth);
			
			targetTexture.width = changeWidth;
		}
    }
}
