/*
 * Supplies items to one box of a dweller mission, selected by the public missionNo and boxNo and
 * described by box, which holds the item reference and the required count. Each view update finds
 * the matching mission box and derives the supplied amount as required count minus remaining
 * count. It then totals the player's stuff and seed stock of that item and redraws the gauge and
 * the supply buttons. Each child of buttons is named by an integer amount. Clicking one plays an
 * experience effect, blocks further clicks, and sends the supply request, whose callback redraws
 * the view and clears the block.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;

public class DwellerSupplyWidget : PopupBaseType1
{
    public Transform itemView;
    public Transform gage;
    public Transform buttons;

    public int missionNo;
    public int boxNo;

    public MaterialItem box;
    public Texture itemTexture;

    // private
    private DwellerMissionBox myBox;
    private int supplyedCount;
    private int myItemCount;
    private bool isRequestLock = false;

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(this.transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {
        itemView.FindChild("Icon").GetComponent<UITexture>().mainTexture = itemTexture;

        UpdateView();
    }

    private void UpdateView()
    {
        // Clears the block set in OnClickSupply, since the request callback comes back through
        // this method.
        isRequestLock = false;

        var mission = ManagerBase<DataManager>.Instance.GetTown().DwellerMissions.Find((obj) => { return obj.MissionNo == missionNo; });

        for (int i = 0; i < mission.MissionBoxList.Count; i++)
        {
            if (mission.MissionBoxList[i].BoxNo == boxNo)
            {
                myBox = mission.MissionBoxList[i];
                // Example: box.Count 10 and RemainCount 4 give 6 supplied, so the gauge shows 0.6
                // and the label reads "6/10".
                supplyedCount = box.Count - myBox.RemainCount;
            }
        }

        // The item can sit in either storage, so both counts are added. For example, 3 stuff plus
        // 2 seed gives 5.
        myItemCount = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(box.ItemRef) + ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(box.ItemRef);

        itemView.FindChild("Count").GetComponent<UILabel>().text = myItemCount.ToString();
        gage.GetComponent<UIProgressBar>().value = (float)supplyedCount / (float)box.Count;
        gage.FindChild("Value").GetComponent<UILabel>().text = supplyedCount.ToString() + "/" + box.Count.ToString();

        UpdateButtons();
    }

    private void UpdateButtons()
    {
        // A fully supplied box hides every button and shows the Complete marker instead.
        if (myBox.RemainCount == 0)
        {
            buttons.gameObject.SetActive(false);
            transform.Find("Child/Complete").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("Child/Complete").gameObject.SetActive(false);
            buttons.gameObject.SetActive(true);

            for (int i = 0; i < buttons.childCount; i++)
            {
                var playerButton = buttons.GetChild(i);
                // The child's name is the supply amount, so int.Parse throws if a child is named
                // with anything other than an integer.
                int count = int.Parse(playerButton.name);

                // An amount can be chosen only when the player holds at least that many items.
                playerButton.Find("Button/BG").GetComponent<TButtonEnabler>().enableButton = (count <= myItemCount);
				
				var seedData = BlueprintStorage.Instance.Tables.Stuff[myBox.ItemRef];
				// The experience label is amount times the item's DwellerMissionExp. For example,
				// 5 × 20 shows 100.
				playerButton.Find("Button/Exp/Label").GetComponent<UILabel>().text = (count * seedData.DwellerMissionExp).ToString();
                
                playerButton.Find("Text").GetComponent<UILabel>().text = StringUtil.GetUIString("Dweller_Supply_Count") + " " + count.ToString();

                // When an amount exceeds what the box still needs, the button is swapped for the
                // Check mark. For example, with 3 remaining, the "5" child shows Check and the "1"
                // child shows its button.
                playerButton.Find("Button").gameObject.SetActive(myBox.RemainCount >= count);
                playerButton.Find("Check").gameObject.SetActive(myBox.RemainCount < count);
            }
        }
    }
	
	public void OnClickClose()
	{
		Hide();
	}

	private void OnNavigateBack()
	{
		OnClickClose();
	}

    public void OnClickSupply(UnityEngine.GameObject button)
    {
        if (isRequestLock)
        {
            return;
        }

        // The clicked button's name carries the amount, the same as in UpdateButtons.
        int count = int.Parse(button.name);

        var seedData = BlueprintStorage.Instance.Tables.Stuff[myBox.ItemRef];
        // The returned level value is passed along with the request below.
        long changeLevel = ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectExp(button.transform, count * seedData.DwellerMissionExp);
        
        // Set only after the effect starts and is cleared by UpdateView when the callback runs.
        isRequestLock = true;

        NetworkHelper.SendDwellerMissionBoxSupply(missionNo, boxNo, box.ItemRef, count, GOAction.New(gameObject).OnLive(() =>
        {
            UpdateView();
        }), 0, changeLevel);
    }
}
