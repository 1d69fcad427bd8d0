/*
 * On click returns the UI to its basic state and, after a 0.2 second timer, opens the FAQ widget
 * with this component's faqGroupID.
 */
using UnityEngine;
using Core;

public class TFaqLink : MonoBehaviour
{
    public int faqGroupID;

	private void OnClick()
	{
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
		
		ManagerBase<TimerManager>.Instance.RunAfter(0.2f,(ITimer _) =>
		                                             {
			ManagerBase<UIManager>.Instance.ChangeToGUIView<FAQWidget>("FAQ Widget",GUIViewOption.Default,(FAQWidget __) =>
			                                                                                              {
				__.faqGroupID = faqGroupID;
			});
		});
	}
}
