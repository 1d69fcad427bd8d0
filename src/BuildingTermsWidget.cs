/*
 * Shows the unlock terms of a shop or beauty shop: its name, description, icon, required level and
 * required quest. SetTargetRef looks in the shop table first and in the beauty shop table only
 * when that lookup gives null. OnUpdateView then reads whichever record is set.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;

public class BuildingTermsWidget : PopupBaseType1
{
	private QuavaRix.Blueprint.Shop shopRef;
	private QuavaRix.Blueprint.BeautyShop beautyShopRef;

	protected override void Start()
	{
		base.Start();
		SetupViewTransform(this.transform.Find("Child"));
	}

	public void SetTargetRef(int buildingRefId)
	{
		shopRef = BlueprintStorage.Instance.Tables.Shop[buildingRefId];
		if(shopRef == null) {
			beautyShopRef = BlueprintStorage.Instance.Tables.BeautyShop[buildingRefId];
		}
	}
    
	protected override void OnUpdateView()
	{	
		// With neither record set there is nothing to show, so the view is left as it is.
		if(shopRef == null && beautyShopRef == null) {
			return;
		}

		viewTransform.Find("Title/Label").GetComponent<UILabel>().text = shopRef != null ? shopRef.L10N().ExtName : beautyShopRef.L10N().ExtName;
		viewTransform.Find("Desc").GetComponent<UILabel>().text = shopRef != null ? shopRef.L10N().Desc : beautyShopRef.L10N().Desc;

		Texture icon = shopRef != null ?
			ResourceHelper.GetBuildingExteriorIconTextureByName(shopRef.BundleNumber, shopRef.Exterior)
				: ResourceHelper.GetBuildingExteriorIconTextureByName(beautyShopRef.BundleNumber, beautyShopRef.Exterior);
		viewTransform.Find("Icon").GetComponent<UITexture>().mainTexture = icon;
		
		int levelLimit = shopRef != null ? shopRef.LevLimit : beautyShopRef.LevLimit;
		viewTransform.Find("Terms/1/Label").GetComponent<UILabel>().text = StringUtil.GetLevel(levelLimit);
		// The level term shows its check mark when the avatar level is at least the limit.
		viewTransform.Find("Terms/1/Checked").gameObject.SetActive(levelLimit <= ManagerBase<DataManager>.Instance.GetMyAvatar().Level);

		string questName = shopRef != null ? BlueprintStorage.Instance.Tables.QuestGuide[shopRef.QuestLimit].L10N().Name : 
			BlueprintStorage.Instance.Tables.QuestGuide[beautyShopRef.QuestLimit].L10N().Name;
		string questText = StringUtil.GetUIString("QuestLimit", questName);
		viewTransform.Find("Terms/2/Label").GetComponent<UILabel>().text = questText;
		// The quest term's check mark is always hidden here.
		viewTransform.Find("Terms/2/Checked").gameObject.SetActive(false);
	}

	public void OnClickClose()
	{
		if(!IsExpanded()) {
			return;
		}
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	private void OnNavigateBack()
	{
		OnClickClose();    
	}
}
