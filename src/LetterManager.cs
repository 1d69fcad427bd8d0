/// <summary>
/// Keeps the letter and letter-advert controllers of the loaded town in two lists keyed by
/// InstanceID. Each create method stores the new controller under its own ID. The destroy and find
/// methods first check the ID's type, so an ID of the wrong type returns null or does nothing. A
/// controller is despawned before it is removed from its list. On SCENE_PREPARING for the current
/// town, every controller resets its physics. Unloading the town despawns and clears both lists.
/// OnMessage returns false, so other listeners still get each event.
/// </summary>
public class LetterManager : ManagerBase<LetterManager>, EventListener
{
	private KVList<InstanceID, LetterController> letters = new KVList<InstanceID, LetterController>();
	private KVList<InstanceID, LetterAdvertController> letterAds = new KVList<InstanceID, LetterAdvertController>();

	public override void Awake()
	{
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

	public override void UnloadTown()
	{
		ClearAll();
	}

	public LetterController CreateController(LetterData lData)
	{
		LetterController letterController = new LetterController(lData);
		letters.Add(letterController.ID, letterController);
		return letterController;
	}

	public LetterAdvertController CreateAdvertController(GridPos gridPos)
	{
		LetterAdvertController advertController = new LetterAdvertController(gridPos);
		letterAds.Add(advertController.ID, advertController);
		return advertController;
	}

	public void DestroyController(InstanceID id)
	{
		if (id.idType == IdentifierType.Letter)
		{
			LetterController letterController = FindController(id);
			if (letterController != null)
			{
				letterController.Despawn();
				letters.Remove(id);
			}
		}
		else if (id.idType == IdentifierType.LetterAdvert)
		{
			LetterAdvertController advertController = FindAdvertController(id);
			if (advertController != null)
			{
				advertController.Despawn();
				letterAds.Remove(id);
			}
		}
	}

	private void ClearAll()
	{
		for (int i = 0; i < letters.Count; i++)
		{
			letters[i].Value.Despawn();
		}
		letters.Clear();
		for (int j = 0; j < letterAds.Count; j++)
		{
			letterAds[j].Value.Despawn();
		}
		letterAds.Clear();
	}

	public LetterController FindController(InstanceID instanceID)
	{
		if (instanceID.idType == IdentifierType.Letter)
		{
			LetterController value = null;
			if (letters.TryGetValue(instanceID, out value))
			{
				return value;
			}
		}
		return null;
	}

	public LetterAdvertController FindAdvertController(InstanceID instanceID)
	{
		if (instanceID.idType == IdentifierType.LetterAdvert)
		{
			LetterAdvertController value = null;
			if (letterAds.TryGetValue(instanceID, out value))
			{
				return value;
			}
		}
		return null;
	}

	private void OnResetWorldPosition()
	{
		for (int i = 0; i < letters.Count; i++)
		{
			letters[i].Value.ResetPhysics();
		}
		for (int j = 0; j < letterAds.Count; j++)
		{
			letterAds[j].Value.ResetPhysics();
		}
	}

	public bool OnMessage(EventBase msg)
	{
		if (msg is WorldEvent)
		{
			E_WORLD_EVENT eventType = (E_WORLD_EVENT)msg.MsgType;
			if (eventType == E_WORLD_EVENT.SCENE_PREPARING && msg.GetParam(0) is OutdoorSceneChangedEventArgs outdoorSceneChangedEventArgs && outdoorSceneChangedEventArgs.prevTownID == ManagerBase<DataManager>.Instance.GetTown().ID)
			{
				OnResetWorldPosition();
			}
		}
		return false;
	}
}
