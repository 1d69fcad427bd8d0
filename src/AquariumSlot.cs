/*
 * Fills one aquarium list row from an owned fish and its blueprint rows: icon, localized name,
 * grade stars, weight, rarity, hourly coin income and a sell button. FindFishGrade looks up the
 * grade row that supplies the income.
 */
using QuavaRix;
using System;
using UnityEngine;

public class AquariumSlot : MonoBehaviour
{
    public void UpdateSlot(Fish fish, UIScrollView scrollView, EventDelegate onClickSell)
    {
        // Both frame variants forward drags to the list's scroll view, so dragging on the row
        // scrolls the list.
        this.transform.Find("River/Frame").GetComponent<UIDragScrollView>().scrollView = scrollView;
        this.transform.Find("Sea/Frame").GetComponent<UIDragScrollView>().scrollView = scrollView;

        QuavaRix.Blueprint.Fish refFish = BlueprintStorage.Instance.Tables.Fish[fish.FishRef];

        this.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetFishIconTexture(refFish.Name);
        this.transform.Find("Name").GetComponent<UILabel>().text = BlueprintExtensions.L10N(refFish).ExtName;
        // Grades 1 to 3 light that many stars. Any other grade leaves the star objects as they
        // already were.
        switch (fish.Grade)
        {
            case 1:
                this.transform.Find("Rate/0").gameObject.SetActive(true);
                this.transform.Find("Rate/1").gameObject.SetActive(false);
                this.transform.Find("Rate/2").gameObject.SetActive(false);
                break;
            case 2:
                this.transform.Find("Rate/0").gameObject.SetActive(true);
                this.transform.Find("Rate/1").gameObject.SetActive(true);
                this.transform.Find("Rate/2").gameObject.SetActive(false);
                break;
            case 3:
                this.transform.Find("Rate/0").gameObject.SetActive(true);
                this.transform.Find("Rate/1").gameObject.SetActive(true);
                this.transform.Find("Rate/2").gameObject.SetActive(true);
                break;
        }
        // Repositions the visible stars after the changes above.
        this.transform.Find("Rate").GetComponent<UIGrid>().Reposition();

        // FishSize is divided by 1000 before formatting, so a size of 2500 is passed as 2.5.
        this.transform.Find("Size").GetComponent<UILabel>().text = StringUtil.GetWeight(fish.FishSize / 1000f);
        this.transform.Find("Dividend/Value").GetComponent<UILabel>().text = StringUtil.GetUIString("FGB_Rarity" + refFish.FishRarity);
        QuavaRix.Blueprint.FishGrade grade = FindFishGrade(fish.FishRef, fish.Grade);
        // CoinPerTime is multiplied by 60 for the per-hour figure, so 0.5 shows as "30 / …". When
        // no grade row exists, 0 is shown.
        this.transform.Find("Fee").GetComponent<UILabel>().text = String.Format("{0:0.#} / {1}", grade == null ? 0f : (grade.CoinPerTime * 60f), StringUtil.GetUIString("Time_Hour"));

        UIEventTrigger trigger = this.transform.Find("Button").GetComponent<UIEventTrigger>();
        // The sell delegate must have at least one parameter. Its first parameter is bound to this
        // slot's gameObject, so the handler can tell which row was clicked.
        onClickSell.parameters[0] = new EventDelegate.Parameter() { obj = this, field = "gameObject" };
        EventDelegate.Set(trigger.onClick, onClickSell);
        TDoubleClickButton.CheckUpdate(trigger.gameObject);
    }

    private QuavaRix.Blueprint.FishGrade FindFishGrade(int refId, short grade)
    {
        // Linear scan of the grade table that returns the first row matching both the fish and the
        // grade, or null if none matches.
        foreach (var pair in BlueprintStorage.Instance.Tables.FishGrade.Records)
        {
            if (pair.Value.FishID == refId && pair.Value.Grade == grade)
                return pair.Value;
        }
        return null;
    }
}
