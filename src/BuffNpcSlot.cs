/*
 * Fills one buff NPC slot from a dweller: icon by NPC name and grade, a coin or exp marker by
 * boost type, and the boost as a percent, so a BoostPml of 25 shows "+2.5%".
 */
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;

public class BuffNpcSlot : MonoBehaviour {

	public void UpdateView(QuavaRix.Blueprint.Dweller dwellerRef)
	{
		var npcRef = BlueprintStorage.Instance.Tables.Npc[dwellerRef.ID];
		this.transform.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetNpcIconTexture(npcRef.Name + "_" + dwellerRef.Grade.ToString());
		this.transform.FindChild("Coin").gameObject.SetActive(dwellerRef.BoostType == DwellerBoostType.BoardOrderCoin);
		this.transform.FindChild("Exp").gameObject.SetActive(dwellerRef.BoostType == DwellerBoostType.BoardOrderExp);
		this.transform.FindChild("Label").GetComponent<UILabel>().text = "+" + (((float)(dwellerRef.BoostPml) / 10.0f)).ToString() + "%";
		
	}
}
