/*
 * Writes the town name onto the sign's TownName TextMesh whenever a town-configured, level-up or
 * name-change world event arrives. It disables itself outside town scenes. Start registers it as a
 * world event listener and OnDestroy removes it.
 */
using UnityEngine;
using System;
using QuavaRix;

/// <summary>
/// 마을의 이름이 출력되는 마을 간판
/// </summary>
[RequireComponent(typeof(TraitTouchable))]
public class TownNameSign : MonoBehaviour, EventListener
{
	void Awake()
	{
		if (GameManager.IsTownScene() == false)
		{
			this.enabled = false;
			return;
		}
	}

	void Start()
	{
		GOHelper.GetComponent<Identity>(this.gameObject).instanceID.idType = IdentifierType.TownSign;
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}
	
	void OnDestroy()
	{
		ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
	}

	private void UpdateTownName()
	{
		TextMesh pTextMesh = this.transform.FindChild("TownName").GetComponent<TextMesh>();
		// While a tutorial is running the sign is left blank.
		if (ManagerBase<UIManager>.Instance.HasTutorial() == true)
		{
			pTextMesh.text = string.Empty;
		}
		else
		{
			string townName = ManagerBase<DataManager>.Instance.GetTown().Name;
			// A null or empty town name falls back to a UI string built from the resident's
			// nickname.
			string name = string.IsNullOrEmpty(townName) ? StringUtil.GetUIString("Town", ManagerBase<DataManager>.Instance.GetResident().Nickname) : townName;
			// Picks the text size from the name's shape. A single line under 12 characters gets
			// 0.2. A newline after index 15 gets 0.09. Everything else gets 0.12, including a
			// single 13-character line, whose IndexOf is -1.
			if (name.Contains("\n") == false && name.Length < 12)
			{
				pTextMesh.characterSize = 0.2f;
			}
			else if (name.IndexOf("\n") > 15)
			{
				pTextMesh.characterSize = 0.09f;
			}
			else
			{
				pTextMesh.characterSize = 0.12f;
			}
			pTextMesh.text = name;
		}
	}

	public bool OnMessage(EventBase msg)
	{
		if (msg is WorldEvent)
		{
			E_WORLD_EVENT type = (E_WORLD_EVENT)msg.MsgType;

			if (type == E_WORLD_EVENT.TOWN_CONFIGURED)
			{
				this.UpdateTownName();
			}
			else if (type == E_WORLD_EVENT.PLAYER_LEVEL_UP)
			{
				this.UpdateTownName();
			}
			else if (type == E_WORLD_EVENT.TOWN_NAME_CHNAGED)
			{
				this.UpdateTownName();
			}
		}
		// Every message is reported as not consumed.
		return false;
	}
}
