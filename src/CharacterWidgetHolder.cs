using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widget holder of a character: its locator widgets are attached to it, it keeps the speech
/// bubble it shows now, and it carries the 3D cues (action, quest, reward marks) over its head.
/// </summary>
public class CharacterWidgetHolder : WidgetHolder
{
	public GameObject currentSpeak;

	Dictionary<CharacterUI3D, GameObject> cues = new Dictionary<CharacterUI3D, GameObject>();

	public WidgetBase Show(string widgetID, bool isGuiState, long visitorID)
	{
		WidgetBase widget = Show(widgetID);
		FriendLocatorWidget friend = widget as FriendLocatorWidget;
		if (friend != null)
		{
			friend.visitorID = visitorID;
			friend.isGuiState = isGuiState;
		}
		AvatarLocatorWidget avatar = widget as AvatarLocatorWidget;
		if (avatar != null)
			avatar.visitorID = visitorID;
		return widget;
	}

	protected override void OnSpawned(WidgetBase widget)
	{
		FriendLocatorWidget friend = widget as FriendLocatorWidget;
		if (friend != null)
			friend.attachTo = transform;
		AvatarLocatorWidget avatar = widget as AvatarLocatorWidget;
		if (avatar != null)
		{
			avatar.attachTo = transform;
			avatar.visitorID = ManagerBase<DataManager>.Instance.GetMyAvatarID();
		}
	}

	public GameObject SpawnQuestCue(bool replace)
	{
		return SpawnCue(CharacterUI3D.QuestCue, replace);
	}

	public GameObject SpawnRewardCue(bool replace)
	{
		return SpawnCue(CharacterUI3D.RewardCue, replace);
	}

	/// <summary>
	/// Puts the cue's prefab under the character. An existing cue is kept, unless replace.
	/// </summary>
	public GameObject SpawnCue(CharacterUI3D cue, bool replace)
	{
		GameObject cueObj;
		if (cues.TryGetValue(cue, out cueObj) && cueObj != null)
		{
			if (!replace)
				return cueObj;
			Despawn(cue);
		}
		cueObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.UtilityObject, cue.ToString(), transform);
		if (cueObj != null)
			cues[cue] = cueObj;
		return cueObj;
	}

	public void Despawn(CharacterUI3D cue)
	{
		GameObject cueObj;
		if (cues.TryGetValue(cue, out cueObj))
		{
			cues.Remove(cue);
			if (cueObj != null)
				Destroy(cueObj);
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		foreach (GameObject cueObj in cues.Values)
			if (cueObj != null)
				Destroy(cueObj);
		cues.Clear();
	}
}
