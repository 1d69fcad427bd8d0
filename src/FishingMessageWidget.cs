/*
 * Shows the message child named "MSG_" plus the message value and routes its buttons. With fish in
 * the keepnet, a full net leads to the result screen for the first fish, and any other message
 * leads to the aquarium for that fish's habitat. An empty keepnet just returns to the basic state.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections.Generic;

public class FishingMessageWidget : WidgetBase
{
	public FishingMessage message;

	protected override void Start()
	{
		base.Start();
		transform.Find("MSG_" + message.ToString()).gameObject.SetActive(true);
		List<FishKeepnet> keepnet = ManagerBase<DataManager>.Instance.GetMyAvatar().Keepnet;
		// Only the first keepnet fish decides which aquarium icon is shown.
		if (keepnet.Count > 0 && message == FishingMessage.AquariumFull)
		{
			FishHabitat habitat = BlueprintStorage.Instance.Tables.Fish[keepnet[0].FishRef].Habitat;
			transform.Find("MSG_" + message.ToString() + "/Aquarium/Sea").gameObject.SetActive(habitat == FishHabitat.Sea);
			transform.Find("MSG_" + message.ToString() + "/Aquarium/River").gameObject.SetActive(habitat == FishHabitat.River);
		}
		if (keepnet.Count > 0 && message == FishingMessage.FishNetFull)
		{
			transform.Find("Yes/O").GetComponent<TLocalizedString>().stringID = "OK";
		}
	}

	public void OnClickViewKeepnet()
	{
		List<FishKeepnet> keepnet = ManagerBase<DataManager>.Instance.GetMyAvatar().Keepnet;
		if (keepnet.Count > 0)
		{
			if (message == FishingMessage.FishNetFull)
			{
				ManagerBase<UIManager>.Instance.ChangeState(new UIStateFishingResult(keepnet[0].FishRef, keepnet[0].FishGrade, keepnet[0].FishSize));
				return;
			}
			FishHabitat habitat = BlueprintStorage.Instance.Tables.Fish[keepnet[0].FishRef].Habitat;
			ManagerBase<UIManager>.Instance.ChangeToGUIView<AquariumWidget>("Aquarium Widget", GUIViewOption.Default, delegate(AquariumWidget a)
			{
				a.activeHabitat = habitat;
			});
		}
		else
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	public void OnClickClose()
	{
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	private void OnNavigateBack()
	{
		OnClickClose();
	}
}
