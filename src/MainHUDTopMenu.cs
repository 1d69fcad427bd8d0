/*
 * Manages a HUD strip with ranking and login-event buttons. Show and Hide switch those buttons and
 * then lay the grid out again, UpdateNewIcons and UpdateFameIcons refresh the badge and the fame
 * sprite from avatar data, and PlayFameFX runs a one-shot sprite effect. Every lookup goes by a
 * path under this object, so the hierarchy names must match.
 */
using System.Text;
using UnityEngine;

public class MainHUDTopMenu : MonoBehaviour
{
    // Show with specific sub menus
    public void Show(bool ranking = false, bool loginEvent = false, bool exitPreview = false)
	{
	    GetRankingTarget().gameObject.SetActive(ranking);
	    GetLoginEventTarget().gameObject.SetActive(loginEvent);

        // Reposition closes the gaps left by hidden buttons; ResetFX then hides any leftover fame
        // effect.
        UpdatePosition();
        ResetFX();
	}
	
	// Hide all sub menus
	public void Hide()
	{
		// Unlike Show, Hide leaves the fame FX as it is.
		GetRankingTarget().gameObject.SetActive(false);
		GetLoginEventTarget().gameObject.SetActive(false);
		
		UpdatePosition();
	}
	
	public void UpdatePosition()
	{
		transform.Find("LT/V/TGrid").GetComponent<UIGrid>().Reposition();	
	}

    public void UpdateNewIcons()
    {
        GetLoginEventTarget().Find("New").gameObject.SetActive(IsNewEvent());
    }

    public void UpdateFameIcons()
    {
        int avatarFameRef = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarFame.FameRef;
        QuavaRix.Blueprint.Fame avatarFame = BlueprintStorage.Instance.Tables.Fame[avatarFameRef];
        // The sprite name is the blueprint icon name plus "_50", so icon "abc" becomes "abc_50".
        StringBuilder spriteName = new StringBuilder(avatarFame.FameIcon);
        spriteName.Append("_50");
        GetRankingTarget().Find("Icon").GetComponent<UISprite>().spriteName = spriteName.ToString();
    }

    private bool IsNewEvent()
    {
		var avatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
		// A null event list means no badge; one event that reports IsNew is enough to light it.
		return avatar.EventData.EventList != null && avatar.EventData.EventList.Exists(a => a.IsNew());		
    }

	private void ResetFX()
	{
		GetRankingTarget().Find("FX").gameObject.SetActive(false);
    }
	
	public Transform GetRankingTarget()
    {
		return transform.Find("LT/V/TGrid/Ranking");
    }

    public Transform GetLoginEventTarget()
	{
		return transform.Find("LT/V/TGrid/LoginEvent");
    }

	public void PlayFameFX()
	{
		Transform fx = GetRankingTarget().Find("FX");
		fx.gameObject.SetActive(true);
		StartCoroutine(GUIUtil.PlaySpriteAnimation(fx.GetComponent<UISpriteAnimation>()));
    }
}
