/*
 * Plays a step-by-step reveal of one reward at a time, then lays out a summary of all rewards with
 * buttons to pick again or to finish. Callers set the theme shop ID, the scene object and the
 * finish callback first. Each reward starts with SetNextItem, moves on with EffectStep calls for
 * steps 2 to 4, and ends with SetFinishCurrentItem. ShowAllRewards fans the rewards out in an arc,
 * then shows buttons based on the player's tickets and held items. The coroutines share flag
 * fields, so touches can speed up or end whichever animation is running.
 */
using QuavaRix.Blueprint;
using Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PropThemePickWidget : WidgetBase
{
  /// <summary>
  /// Prefab cloned once per reward under Child/All by AllRewardsEffect.
  /// </summary>
  public GameObject themePickSlot;

  private PropStoreThemePick pickObject;
  /// <summary>
  /// Invoked by the skip touch, but only after the summary has finished, and by both buttons before
  /// their request guard is checked.
  /// </summary>
  private Core.Action finishAction;

  /// <summary>
  /// Polled every 0.1 s by the running reveal step; once true, that step resets the layout and
  /// ends.
  /// </summary>
  private bool effectFinish;
  /// <summary>
  /// Set once the summary starts, so touches from then on switch its 0.3 s waits to single frames.
  /// </summary>
  private bool isAllRewardAnim;
  private bool isAllRewardSkip;
  /// <summary>
  /// Becomes true one second after the summary buttons appear; until then a touch only skips and
  /// never closes.
  /// </summary>
  private bool isAllReward;

  /// <summary>
  /// Key into the ThemeShop table; it picks the two pick options and filters exchange records for
  /// the third button.
  /// </summary>
  private int themePickID;
  private ThemeShopPickSet pickRef;
  private int count;

  /// <summary>
  /// Blocks a second purchase or completion request. Only ResetLayOut clears it.
  /// </summary>
  private bool isRequest;

  // Use this for initialization
  override protected void Start()
  {
    base.Start();

    // Opens with a spawn sound and the gacha music and stops ambience; Hide restores the normal
    // music and ambience.
    ManagerBase<SoundManager>.Instance.PlayUI(0, "2D-Gacha-WizSpawn", 0.6f, false);
    ManagerBase<SoundManager>.Instance.PlayBackground(0, "BGM-Gacha-New", 0.3f);
    ManagerBase<SoundManager>.Instance.StopAmbience();

    ResetLayOut();
  }

  /// <summary>
  /// Hides the item, info and button views and stops the item tweens, so every reveal and the
  /// summary start from a blank state.
  /// </summary>
  void ResetLayOut()
  {
    isRequest = false;

    Transform itemView = transform.Find("Child/Item");
    Transform infoView = transform.Find("Child/Info");

    itemView.gameObject.SetActive(false);
    infoView.gameObject.SetActive(false);

    itemView.GetComponent<TweenScale>().enabled = false;
    itemView.GetComponent<TweenPosition>().enabled = false;

    transform.Find("Child/Buttons").gameObject.SetActive(false);
  }

  public void SetThemePickID(int themePickID)
  {
    this.themePickID = themePickID;
  }

  public void SetPickSceneObject(GameObject sceneObj)
  {
    pickObject = sceneObj.GetComponent<PropStoreThemePick>();
  }

  public void SetNextItem(ThemeShopPickSet pickRef, int count)
  {
    this.pickRef = pickRef;
    this.count = count;

    // Clears the finish flag left by the previous reward, since EffectStep does not clear it.
    effectFinish = false;
    // Stops any step still waiting on its finish flag, so only one reveal coroutine runs. This
    // also stops a running summary coroutine.
    StopAllCoroutines();
    StartCoroutine(EffectNextItem(1, 0.0f));
  }

  public void SetFinishCurrentItem()
  {
    effectFinish = true;
  }

  /// <summary>
  /// Leaves effectFinish as it is. If SetFinishCurrentItem was already called, the step applies its
  /// changes and then resets the layout at its first check.
  /// </summary>
  public void EffectStep(int index, float clipLenth)
  {
    StopAllCoroutines();
    StartCoroutine(EffectNextItem(index, clipLenth));
  }

  IEnumerator EffectNextItem(int index, float clipLenth)
  {
    string name = string.Empty;
    string desc = string.Empty;
    int storageCount = 0;
    int needCount = 0;

    Transform itemView = transform.Find("Child/Item");
    Transform infoView = transform.Find("Child/Info");

    // Ticket rewards fall through to the Artifact view here, and step 3 also draws them into
    // Artifact/Icon.
    Transform targetView = pickRef.RewardType == ThemeShopItemType.Specialty ? itemView.Find("Specialty") : itemView.Find("Artifact");

    // Steps 2 to 4 wait 0.3 s before changing anything. Step 1 starts at once.
    if (index != 1)
    {
      yield return new WaitForSeconds(0.3f);
    }

    if (index == 1)
    {
      // Step 1 shows only the view for this reward type, with a spinning effect and no frame, icon
      // or count.
      itemView.Find("Artifact").gameObject.SetActive(pickRef.RewardType != ThemeShopItemType.Specialty);
      itemView.Find("Specialty").gameObject.SetActive(pickRef.RewardType == ThemeShopItemType.Specialty);

      itemView.Find("Label").GetComponent<UILabel>().text = string.Empty;

      targetView.Find("Effect").gameObject.SetActive(true);
      targetView.Find("Frame").gameObject.SetActive(false);
      targetView.Find("Icon").gameObject.SetActive(false);
      targetView.Find("Anim").gameObject.SetActive(false);

      itemView.gameObject.SetActive(true);
      // Places the item at y 150 and tweens it up to 240 over half a second.
      itemView.localPosition = new Vector3(itemView.localPosition.x, 150.0f, itemView.localPosition.z);
      LeanTween.moveLocalY(itemView.gameObject, 240.0f, 0.5f).setEase(LeanTweenType.easeInOutBack);
    }
    else if (index == 2)
    {
      if (pickRef.RewardType == ThemeShopItemType.Specialty)
      {
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Avatar-MakeOver", 0.7f, false);
      }
      else if (pickRef.RewardType == ThemeShopItemType.Artifact)
      {
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-HudMenu-SlideUp", 0.3f, false);
      }

      // Step 2 swaps the effect for the frame and animation and starts the scale tween.
      targetView.Find("Effect").gameObject.SetActive(false);
      targetView.Find("Frame").gameObject.SetActive(true);
      targetView.Find("Anim").gameObject.SetActive(true);

      itemView.GetComponent<TweenScale>().enabled = true;
    }
    else if (index == 3)
    {
      if (pickRef.RewardType == ThemeShopItemType.Specialty)
      {
        ManagerBase<SoundManager>.Instance.PlayUI(0, "2D-Gacha-Crystal", 0.5f, false);
      }
      else if (pickRef.RewardType == ThemeShopItemType.Artifact)
      {
        ManagerBase<SoundManager>.Instance.PlayUI(0, "2D-Gacha-Buble", 0.6f, false);
      }

      ManagerBase<SoundManager>.Instance.PlayUI(0, "2D-Gacha-WizPick", 0.9f, false);

      targetView.Find("Icon").gameObject.SetActive(true);

      // Step 3 reads name, description and icon from the blueprint table for the reward type. It
      // reads the held amount from the avatar and the needed amount from the first matching
      // exchange record.
      if (pickRef.RewardType == ThemeShopItemType.Specialty)
      {
        Specialty specialty = BlueprintStorage.Instance.Tables.Specialty[pickRef.RewardID];
        if (specialty != null)
        {
          UITexture item = itemView.Find("Specialty/Icon").GetComponent<UITexture>();
          item.mainTexture = ResourceHelper.GetFieldDecoIconTextureByName(specialty.BundleNumber, specialty.Exterior);
          name = specialty.L10N().ExtName;
          desc = specialty.L10N().Desc;
        }

        storageCount = ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedSpecialtyMakerCount(specialty.ID);
        needCount = FindThemeShopExchange(pickRef.RewardID);
      }
      else if (pickRef.RewardType == ThemeShopItemType.Artifact)
      {
        Artifact artifact = BlueprintStorage.Instance.Tables.Artifact[pickRef.RewardID];
        if (artifact != null)
        {
          UITexture item = itemView.Find("Artifact/Icon").GetComponent<UITexture>();
          item.mainTexture = ResourceHelper.GetFieldDecoIconTextureByName(artifact.BundleNumber, artifact.Exterior);
          name = artifact.L10N().ExtName;
          desc = artifact.L10N().Desc;
        }

        storageCount = ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(artifact.ID);
        needCount = FindThemeShopExchange(pickRef.RewardID);
      }
      else if (pickRef.RewardType == ThemeShopItemType.Ticket)
      {
        UITexture item = itemView.Find("Artifact/Icon").GetComponent<UITexture>();
        Ticket ticket = BlueprintStorage.Instance.Tables.Ticket[pickRef.RewardID];
        if (ticket != null)
        {
          item.mainTexture = ResourceHelper.GetTicketIconTextureByTicketRef(ticket);
          name = ticket.L10N().ExtName;
          desc = ticket.L10N().Desc;
        }

        storageCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(pickRef.RewardID);
        needCount = FindThemeShopExchange(pickRef.RewardID);
      }

      itemView.Find("Label").GetComponent<UILabel>().text = count.ToNumberString();
      itemView.GetComponent<TweenPosition>().enabled = true;

      infoView.gameObject.SetActive(true);
      infoView.Find("Name").GetComponent<UILabel>().text = name;
      infoView.Find("Desc").GetComponent<UILabel>().text = desc;
      // Fills the gauge with held/needed. For example, 3 held of 10 needed gives 0.3 and the text
      // "3/10".
      infoView.Find("Gauge").GetComponent<UISlider>().value = (float)storageCount / (float)needCount;
      infoView.Find("Gauge/Rate").GetComponent<UILabel>().text = storageCount.ToNumberString() + "/" + needCount.ToNumberString();

      if (pickRef.RewardType == ThemeShopItemType.Specialty)
      {
        ManagerBase<SoundManager>.Instance.PlayUI(0, "2D-Gacha-Special", 0.5f, false);
      }
    }
    else if (index == 4)
    {
      // Step 4 only waits for the given clip length before the finish poll.
      yield return new WaitForSeconds(clipLenth);
    }

    // Every step ends here and keeps the shown state until effectFinish is set.
    while (true)
    {
      if (effectFinish)
      {
        ResetLayOut();
        yield break;
      }
      yield return new WaitForSeconds(0.1f);
    }
  }

  public void ShowAllRewards(Dictionary<ThemeShopPickSet, int> rewardItemList)
  {
    ResetLayOut();

    StartCoroutine(AllRewardsEffect(rewardItemList));
  }

  IEnumerator AllRewardsEffect(Dictionary<ThemeShopPickSet, int> rewardItemList)
  {
    // Waits one frame after ResetLayOut before any slot is created.
    yield return null;

    isAllRewardAnim = true;

    ManagerBase<SoundManager>.Instance.PlayUI(0, "2D-Gacha-Stop", 0.2f, false);

    int index = 0;
    foreach (KeyValuePair<ThemeShopPickSet, int> pair in rewardItemList)
    {
      Vector2 localPos = CalcPosByRewardCount(rewardItemList.Count, index);
      // Each slot is created empty at its arc position and named by its index with two digits (00,
      // 01, …). After a pause it is filled with the reward and its count.
      GameObject emptySlot = NGUITools.AddChild(transform.Find("Child/All").gameObject, themePickSlot);
      emptySlot.name = index.ToString("D2");
      emptySlot.transform.localPosition = localPos;

      if (!isAllRewardSkip)
      {
        yield return new WaitForSeconds(0.3f);
      }
      else
      {
        yield return null;
      }

      emptySlot.GetComponent<PropThemePickSlot>().UpdateView(pair.Key, pair.Value);

      index++;

      if (!isAllRewardSkip)
      {
        yield return new WaitForSeconds(0.3f);
      }
      else
      {
        yield return null;
      }
    }

    ThemeShop themePick = BlueprintStorage.Instance.Tables.ThemeShop[themePickID];
    if (themePick != null)
    {
      transform.Find("Child/Buttons").gameObject.SetActive(true);

      // Counts all theme shop tickets held. This one total is checked against the cost of both
      // pick options.
      int currentTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefType(TicketType.ThemeShop, null);
      ThemeShopPick pickInfo1 = BlueprintStorage.Instance.Tables.ThemeShopPick[themePick.Pick1];
      Transform button1 = transform.Find("Child/Buttons/1");
      button1.transform.Find("Count").GetComponent<UILabel>().text = pickInfo1.CostTicketQty.ToNumberString();
      // Shown when the player holds at least the cost.
      button1.gameObject.SetActive(currentTicketCount >= pickInfo1.CostTicketQty);

      ThemeShopPick pickInfo2 = BlueprintStorage.Instance.Tables.ThemeShopPick[themePick.Pick2];
      Transform button2 = transform.Find("Child/Buttons/2");
      button2.transform.Find("Count").GetComponent<UILabel>().text = pickInfo2.CostTicketQty.ToNumberString();
      button2.gameObject.SetActive(currentTicketCount >= pickInfo2.CostTicketQty);

      // Button 3 shows only if some exchange record for this theme shop is an artifact or
      // specialty the player holds enough of. Ticket records are not checked.
      transform.Find("Child/Buttons/3").gameObject.SetActive(false);
      foreach (KeyValuePair<int, ThemeShopExchange> pair in BlueprintStorage.Instance.Tables.ThemeShopExchange.Records)
      {
        if (themePickID == pair.Value.ThemeShop)
        {
          if (pair.Value.Type == ThemeShopItemType.Artifact)
          {
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(pair.Value.ItemID) >= pair.Value.ItemQty)
            {
              transform.Find("Child/Buttons/3").gameObject.SetActive(true);
              break;
            }
          }
          else if (pair.Value.Type == ThemeShopItemType.Specialty)
          {
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedSpecialtyMakerCount(pair.Value.ItemID) >= pair.Value.ItemQty)
            {
              transform.Find("Child/Buttons/3").gameObject.SetActive(true);
              break;
            }
          }
        }
      }

      // Lays the buttons out again after their visibility changed.
      transform.Find("Child/Buttons").GetComponent<UIGrid>().Reposition();
    }

    yield return new WaitForSeconds(1.0f);

    isAllReward = true;
  }

  /// <summary>
  /// Spreads slots on a circle of radius 500, with a fixed angle step between neighbours, centred
  /// on the middle slot and raised by 80. For 3 rewards, index 1 gets centerIndex 0 and lands at
  /// (0, 580). For 4 rewards, index 0 gets centerIndex -1.5, so r ≈ -0.497 and the slot lands at
  /// (-239, 519).
  /// </summary>
  Vector2 CalcPosByRewardCount(int total, int index)
  {
    float centerIndex = 0.0f;
    if (total % 2 == 0)
    {
      centerIndex = index - ((total / 2) - 0.5f);
    }
    else
    {
      // Integer division here. For 5 rewards it gives 2, so centerIndex runs from -2 to 2.
      centerIndex = index - (total / 2);
    }

    float radian = 0.33161256f;
    int radius = 500;
    float r = radian * centerIndex;
    int x = Mathf.RoundToInt(radius * Mathf.Sin(r));
    int y = Mathf.RoundToInt((radius * Mathf.Cos(r))) + 80;

    return new Vector2(x, y);
  }

  public void SetFinishAction(Core.Action nextFun)
  {
    finishAction = nextFun;
  }

  public override void Hide()
  {
    base.Hide();
    ManagerBase<SoundManager>.Instance.PlayBgmAndAmbienceSound();
  }

  /// <summary>
  /// Always passes the skip on to the scene pick object and, during the summary, speeds up the slot
  /// reveals.
  /// </summary>
  public void OnTouchForSkip()
  {
    if (pickObject != null)
    {
      pickObject.SetSkip();
    }

    if (isAllRewardAnim)
    {
      isAllRewardSkip = true;
    }

    if (!isAllReward)
      return;

    if (finishAction != null)
    {
      finishAction();
    }
  }

  /// <summary>
  /// Matches on item ID alone, whatever the record's type or theme shop, and returns the quantity
  /// of the first match in table order. It returns 0 when nothing matches.
  /// </summary>
  private int FindThemeShopExchange(int itemRefID)
  {
    foreach (KeyValuePair<int, ThemeShopExchange> pair in BlueprintStorage.Instance.Tables.ThemeShopExchange.Records)
    {
      if (itemRefID == pair.Value.ItemID)
      {
        return pair.Value.ItemQty;
      }
    }

    return 0;
  }

  public void OnClickPickButton(GameObject button)
  {
    if (finishAction != null)
    {
      finishAction();
    }

    // Button objects are named by number. Button 1 buys Pick1 and any other number buys Pick2.
    int buttonIndex = int.Parse(button.name);
    if (isRequest) return;

    ThemeShop themePick = BlueprintStorage.Instance.Tables.ThemeShop[themePickID];

    if (buttonIndex == 1)
    {
      // Sends the purchase with no callbacks. This widget's state only changes through the
      // isRequest flag.
      NetworkHelper.SendThemeShopBuy(themePick.Pick1, themePick.ID, null, null);
    }
    else
    {
      NetworkHelper.SendThemeShopBuy(themePick.Pick2, themePick.ID, null, null);
    }

    isRequest = true;
  }

  public void OnClickCompleteButton()
  {
    if (finishAction != null)
    {
      finishAction();
    }

    if (isRequest)
      return;

    // Switches the prop store widget's pick set view if that widget is found. The flag is set
    // either way.
    PropStoreWidget widgetPropStore = ManagerBase<WidgetManager>.Instance.GetWidget<PropStoreWidget>("Prop Store Widget");
    if (widgetPropStore != null)
    {
      widgetPropStore.OnChangePickSetView();
    }

    isRequest = true;
  }
}
