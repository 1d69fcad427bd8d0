/*
 * Shows a tooltip for a stored item. UpdateView records the target transform, blueprint reference
 * ID and storage type, then expands the popup. OnUpdateView fills the labels from the matching
 * blueprint table and the avatar's storage counts. For stuff and crops it may also pick a scene
 * object to jump to, kept in fieldObj, selectObjID and scType, which the click handlers later read
 * to move the camera, open a widget or enter placement mode. The frame height is built from those
 * results, and the tooltip is placed above, left or right of the target. A coroutine hides the
 * popup about two seconds after each showing, and OnUpdateState hides it sooner if the target
 * disappears or moves on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class TooltipStorageItem : PopupBaseTooltip
{
    /// <summary>
    /// Filled at the end of OnUpdateView from the blueprint's localized name, its level limit
    /// formatted with GetLevel, and its description, which stays empty for furniture and equipment.
    /// </summary>
    public string title;
    public string level;
    public string description;
    /// <summary>
    /// Scene object the shortcut leads to; null means no suitable object was found, and the Build
    /// button is shown instead of the shortcut Button.
    /// </summary>
    private GameObject fieldObj;
    /// <summary>
    /// Key of the chosen factory, specialty maker, tree or shellfish, or the animal number;
    /// OnClickShortCut reads it only for factories.
    /// </summary>
    private long selectObjID;
    /// <summary>
    /// Kind of shortcut found for the current showing; it decides the extra frame height and what
    /// both click handlers do.
    /// </summary>
    private ShortCutType scType;
    private bool isShowShortCut;
    private StorageType storageType;
    private int refID;
    private Transform target;
    /// <summary>
    /// Screen position of the target when the tooltip was last filled; OnUpdateState compares
    /// against it to detect camera or target movement.
    /// </summary>
    private Vector3 targetPos;
    /// <summary>
    /// Seconds counted so far by SetHideTimer in steps of calcTimer; reset on each showing.
    /// </summary>
    private float deltaTimer;
    private Coroutine hideTimer;
    /// <summary>
    /// Step of the hide countdown: SetHideTimer adds this amount and then waits this long on each
    /// loop.
    /// </summary>
    private const float calcTimer = 0.3f;

    /// <summary>
    /// Tries three placements in order and returns the first whose rectangle of the given size fits
    /// inside a screen rectangle spanning minus half to plus half of the WidgetManager width and
    /// height. The first sits above the anchor with its bottom edge 50 units over it, so a 300 by
    /// 150 tooltip is offset by (0, 125). The second is to the left, shifted by half the width plus
    /// 50 and raised by 50.
    /// </summary>
    private Vector3 GetOptimalLocalPosition(int width, int height)
    {
        Rect screenRect = new Rect(-ManagerBase<WidgetManager>.Instance.GetWidth()/2, -ManagerBase<WidgetManager>.Instance.GetHeight()/2, ManagerBase<WidgetManager>.Instance.GetWidth(), ManagerBase<WidgetManager>.Instance.GetHeight());
        var pos = transform.localPosition + new Vector3(0, height/2 + 50f, 0);
        Rect rect = new Rect(pos.x - width/2, pos.y - height/2, width, height);


        if ( screenRect.xMin <= rect.xMin
             && rect.xMax <= screenRect.xMax
             && screenRect.yMin <= rect.yMin
             && rect.yMax <= screenRect.yMax)
        {
            return pos;
        }

        pos = transform.localPosition + new Vector3(-width/2-50f, 50f, 0);
        rect = new Rect(pos.x - width/2, pos.y - height/2, width, height);
        if ( screenRect.xMin <= rect.xMin
             && rect.xMax <= screenRect.xMax
             && screenRect.yMin <= rect.yMin
             && rect.yMax <= screenRect.yMax)
        {
            return pos;
        }

        // Last resort: to the right, mirroring the left candidate, and returned even if it
        // overflows the screen.
        pos = transform.localPosition + new Vector3(width/2+50f, 50f, 0);
        rect = new Rect(pos.x - width/2, pos.y - height/2, width, height);

        return pos;
    }

    /// <summary>
    /// Records the tooltip's subject in the fields that OnUpdateView and OnUpdateState read, binds
    /// the view to the "Child" object, then expands the popup.
    /// </summary>
    public void UpdateView(int refId, Transform target, StorageType type, bool isShowShortCut = true)
    {
        this.target = target;
        refID = refId;
        storageType = type;
        this.isShowShortCut = isShowShortCut;

        SetupViewTransform(transform.Find("Child"));
        Expand();
    }

    /// <summary>
    /// Rebuilds the tooltip from the current fields. It resets the optional rows, fills the name,
    /// description and owned count from the table chosen by storageType, adds a shortcut for stuff
    /// and crops, then sizes, places and times the popup. Height starts at 150, loses 35 without a
    /// description, gains 35 with a shortcut and gains 20 when locked, so a described item with a
    /// shortcut and a level limit above the avatar's level ends at 205.
    /// </summary>
    protected override void OnUpdateView()
    {
        // A destroyed or cleared target leaves nothing to anchor to, so the popup closes instead.
        if (target == null)
        {
            Hide();
            return;
        }

        var myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();

        int levelLimit = 0;
        string name = string.Empty;
        string desc = string.Empty;
        var frame = viewTransform.Find("Frame").GetComponent<UIWidget>();
        frame.height = 150;

        // Moving onto the target's world position first makes transform.localPosition the target's
        // spot in the parent's space, which GetOptimalLocalPosition then offsets from.
        transform.position = target.position;

        // Optional rows are switched off first so rows from the previously shown item do not
        // linger.
        viewTransform.Find("InteriorPoint").gameObject.SetActive(false);
        viewTransform.Find("InteriorCost").gameObject.SetActive(false);
        viewTransform.Find("Have").gameObject.SetActive(false);

        // scType and fieldObj must be reset here because SetStuffShortcut assigns them only when
        // it finds something, and the height check and click handlers read them afterwards.
        HideShortcut();
        scType = ShortCutType.None;
        fieldObj = null;

        viewTransform.Find("Have").gameObject.SetActive(true);

        // Crops and stuff share the Stuff table; the owned count comes from seed storage for
        // silo-type items and from stuff storage otherwise.
        if (storageType == StorageType.Crop || storageType == StorageType.Stuff)
        {
            var data = BlueprintStorage.Instance.Tables.Stuff[refID];
            // Returning here skips sizing, placement, the lock row and the hide-timer restart,
            // leaving the rows as reset above.
            if (data == null)
            {
                return;
            }
            levelLimit = data.LevLimit;
            name = data.L10N().ExtName;
            desc = data.L10N().Desc;

            int itemCount = 0;
            if(data.Type == StuffType.Silo)
            {
                itemCount = myAvatar.SeedStorage.FindItemByRefID(data.ID);
            }
            else
            {
                 itemCount = myAvatar.StuffStorage.FindItemByRefID(data.ID);
            }

            viewTransform.Find("Have").GetComponent<UILabel>().text = itemCount.ToString();

            // A shortcut is offered only when the item is unlocked for the avatar, the caller
            // allowed it, and the player is outdoors in their own town and not in tutorial mode.
            if(myAvatar.Level >= levelLimit && isShowShortCut && ManagerBase<DataManager>.Instance.IsInMyTown() && ManagerBase<DataManager>.Instance.IsOutdoor() && !ManagerBase<UIManager>.Instance.IsTutorialMode())
            {
                SetStuffShortcut(data.ID);
            }
        }
        else if (storageType == StorageType.Furniture)
        {
            var data = BlueprintStorage.Instance.Tables.Furniture[refID];
            if (data == null)
            {
                return;
            }
            int itemCount = myAvatar.FurnitureStorage.FindItemByRefID(refID);

            levelLimit = data.LevLimit;
            name = data.L10N().ExtName;

            // Furniture shows one of two rows: its interior cost when that is positive, otherwise
            // the interior points it grants, both prefixed with a plus sign.
            if (data.CostInteriorPoint > 0)
            {
                viewTransform.Find("InteriorCost").gameObject.SetActive(true);
                viewTransform.Find("InteriorCost/Label").GetComponent<UILabel>().text = "+" + data.CostInteriorPoint.ToNumberString();
            }
            else
            {
                viewTransform.Find("InteriorPoint").gameObject.SetActive(true);
                viewTransform.Find("InteriorPoint/Label").GetComponent<UILabel>().text = "+" + data.InteriorPoint.ToNumberString();
            }

            viewTransform.Find("Have").GetComponent<UILabel>().text = itemCount.ToNumberString();
        }
        else if (storageType == StorageType.Equipment)
        {
            var data = BlueprintStorage.Instance.Tables.Equipment[refID];
            if (data == null)
            {
                return;
            }
             int itemCount = myAvatar.EquipmentStorage.FindItemByRefID(refID);

            levelLimit = data.LevLimit;
            name = data.L10N().ExtName;
            viewTransform.Find("Have").GetComponent<UILabel>().text = itemCount.ToString();
        }

        else if (storageType == StorageType.Ticket)
        {
            var data = BlueprintStorage.Instance.Tables.Ticket[refID];
            if (data == null)
            {
                return;
            }
            int itemCount = myAvatar.Ticket.FindItemByRefID(refID);

            levelLimit = data.LevLimit;
            name = data.L10N().ExtName;
            desc = data.L10N().Desc;
            viewTransform.Find("Have").GetComponent<UILabel>().text = itemCount.ToString();
        }

        if(string.IsNullOrEmpty(desc))
        {
            frame.height -= 35;
        }

        // scType is reset to None on every showing, so only a shortcut found on this showing adds
        // height here.
        if(scType != ShortCutType.None)
        {
            frame.height += 35;
        }

        // Extra room for the lock notice, which the "Locked" row shows under the same condition.
        if(myAvatar.Level < levelLimit)
        {
            frame.height += 20;
        }

        // Placement uses the final height so that the fit test matches the frame actually drawn.
        transform.localPosition = GetOptimalLocalPosition(frame.width, frame.height);

        viewTransform.Find("Locked").gameObject.SetActive(myAvatar.Level < levelLimit);

        title = name;
        level = levelLimit.GetLevel();
        this.description = desc;
        // Captured in screen pixels so OnUpdateState can measure how far the target has moved
        // since this showing.
        targetPos = ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(target.position);
        // Each view update restarts the hide timer, so the hide deadline counts from the latest
        // showing.
        deltaTimer = 0f;
        // Stopping the previous coroutine keeps a single countdown running; an older one could
        // otherwise close the freshly shown tooltip early.
        if (hideTimer != null)
        {
            StopCoroutine(hideTimer);
        }
        hideTimer = StartCoroutine(SetHideTimer());
    }

    /// <summary>
    /// Counts up in 0.3 second steps and hides the popup once the total reaches 2. The first step
    /// runs as soon as the coroutine starts, so the totals run from 0.3 up to 1.8 across six waits,
    /// and the seventh step reaches about 2.1, hiding the popup roughly 1.8 seconds after the
    /// start.
    /// </summary>
    private IEnumerator SetHideTimer()
    {
        while(true)
        {
            deltaTimer += calcTimer;
            if (deltaTimer >= 2f)
            {
            	Hide();
            	yield break;
            }
            else
            {
                yield return new WaitForSeconds(calcTimer);
            }
        }

    }

    /// <summary>
    /// Closes the popup when the target is gone, or when its screen position has drifted more than
    /// 10 pixels from where it was when the tooltip was filled, as happens when the camera pans or
    /// zooms. Clearing target then sends later calls to the plain Hide branch.
    /// </summary>
    protected override void OnUpdateState()
    {
        if (target != null)
        {
            if (Vector3.Distance(targetPos, ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(target.position)) > 10f)
            {
                Hide();
                target = null;
            }
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// Keeps the shortcut container active but turns off its Button, Build and PropStore children;
    /// SetStuffShortcut then enables at most one of Button and Build.
    /// </summary>
    private void HideShortcut()
    {
        viewTransform.Find("ShortCut").gameObject.SetActive(true);
        viewTransform.Find("ShortCut/Button").gameObject.SetActive(false);
        viewTransform.Find("ShortCut/Build").gameObject.SetActive(false);
        viewTransform.Find("ShortCut/PropStore").gameObject.SetActive(false);
    }

    /// <summary>
    /// Picks the shortcut kind by testing, in order, for a factory recipe, a crop record, a
    /// specialty name, a fruit name, a livestock product and finally a shellfish reward. The
    /// factory, specialty, tree and animal branches prefer an object whose output is ready. Each
    /// branch shows Button when it found an object and Build otherwise, except the shellfish
    /// branch, which sets scType only on a match and never shows Build.
    /// </summary>
    private void SetStuffShortcut(int itemID)
    {
        if(BlueprintStorage.Instance.Tables.FactoryRecipe[itemID] != null)
        {
             scType = ShortCutType.Factory;

            List<long> factoryID = new List<long>();
            factoryID = ManagerBase<DataManager>.Instance.GetFactoryIDFromType(BlueprintStorage.Instance.Tables.FactoryRecipe[itemID].Type);

            // Every factory visited becomes the selection, so the loop ends on the first one
            // holding a finished product of this item, or on the last factory when none does.
            for (int index = 0; index < factoryID.Count; index++)
            {
            	FactoryController fieldController = ManagerBase<FactoryManager>.Instance.FindController(factoryID[index]);
               selectObjID = factoryID[index];
                fieldObj = fieldController.GetGameObject();
                
                if (fieldController.GetData().HasCompleteProduct(refID))
                {
                	break;
                }
                else if(fieldController.GetData().IsProcessing() || fieldController.GetData().IsLocked())
                {
                	continue;
                }
            }

            // An empty factory list leaves fieldObj null from the reset in OnUpdateView, so Build
            // is offered.
            if(fieldObj != null)
            {
            	viewTransform.Find("ShortCut/Button").gameObject.SetActive(true);
            }
            else
            {
            	viewTransform.Find("ShortCut/Build").gameObject.SetActive(true);
            }
        }
        else if(BlueprintStorage.Instance.Tables.Crop.Records.ContainsKey(itemID))
        {
            scType = ShortCutType.Farm;

            // A farm already growing this crop wins. Otherwise farms are walked in order, each
            // becoming the selection, stopping at the first without a crop, so a town whose farms
            // all have crops ends on the last one.
            FarmController activeCrop = ManagerBase<FarmManager>.Instance.GetExistCropFarmController(itemID);

            if(activeCrop!= null)
            {
                fieldObj = activeCrop.GetGameObject();
            }
            else
            {
                foreach(var farmID in ManagerBase<DataManager>.Instance.GetFarms())
                {
                     FarmController fieldController = ManagerBase<FarmManager>.Instance.FindController(farmID.Key);
                     fieldObj = fieldController.GetGameObject();

                     if(!fieldController.GetData().HasCrop())
                     {
                        break;
                     }
                }
            }

            if(fieldObj != null)
            {
                viewTransform.Find("ShortCut/Button").gameObject.SetActive(true);
            }
            else
            {
                viewTransform.Find("ShortCut/Build").gameObject.SetActive(true);
            }
        }
        else if(BlueprintStorage.Instance.Tables.Stuff[refID].Name.Contains("Stuff_Specialty"))
        {
            scType = ShortCutType.Specialty;

            // With no specialty makers, Build is shown directly. Among makers whose recipe outputs
            // this item, the loop keeps the last one seen unless one has a product ready, which
            // stops it.
            if(ManagerBase<DataManager>.Instance.GetSpecialtyMakerList().Count > 0)
            {
                foreach(var specialtyMaker in ManagerBase<DataManager>.Instance.GetSpecialtyMakerList())
                {
                    SpecialtyMakerController specialtyController = ManagerBase<SpecialtyMakerManager>.Instance.FindController(specialtyMaker.Key);

                    if(specialtyController.GetData().SpecialtyMakerRef != null && specialtyController.GetData().SpecialtyMakerRef.Stuff.ItemRef == itemID)
                    {
                        selectObjID = specialtyMaker.Key;
                        fieldObj = specialtyController.GetGameObject();

                        if(specialtyController.GetData().HasProduct())
                        {
                            break;
                        }
                    }
                }

                if(fieldObj != null)
			    {
				    viewTransform.Find("ShortCut/Button").gameObject.SetActive(true);
			    }
			    else
			    {
				    viewTransform.Find("ShortCut/Build").gameObject.SetActive(true);
			    }
            }
            else
            {
                viewTransform.Find("ShortCut/Build").gameObject.SetActive(true);
            }
        }     
        else if(BlueprintStorage.Instance.Tables.Stuff[refID].Name.Contains("Stuff_fruit"))
        {
            scType = ShortCutType.Tree;

            // Tree shortcuts apply only to silo-type items in a town with trees; the loop keeps
            // the last tree bearing this fruit unless one currently has fruit.
            if(ManagerBase<DataManager>.Instance.GetTrees().Count > 0 && BlueprintStorage.Instance.Tables.Stuff[refID].Type == StuffType.Silo)
            {
                foreach(var tree in ManagerBase<DataManager>.Instance.GetTrees())
                {
                    TreeController controller = ManagerBase<TreeManager>.Instance.FindController(tree.Key);
                    if(controller.GetData().TreeRef != null && controller.GetData().TreeRef.FruitID == itemID)
                    {
                        selectObjID = tree.Key;
                        fieldObj = controller.GetGameObject();

                        if(controller.GetData().State == TreeData.TreeState.HasFruit)
                        {
                            break;
                        }
                    }
                }

                if(fieldObj != null)
			    {
				    viewTransform.Find("ShortCut/Button").gameObject.SetActive(true);
			    }
			    else
			    {
				    viewTransform.Find("ShortCut/Build").gameObject.SetActive(true);
			    }
            }
            else
            {
                viewTransform.Find("ShortCut/Build").gameObject.SetActive(true);
            }
        }
        else if(IsLiveStock(itemID))
        {
            scType = ShortCutType.Animal;
             // Same pattern for barn-type items: among animals whose product is this item, one
             // with a product ready stops the search, and the animal number rather than the ranch
             // number is stored.
             if(ManagerBase<DataManager>.Instance.GetLivestockList().Count > 0 && BlueprintStorage.Instance.Tables.Stuff[refID].Type == StuffType.Barn)
             {
                foreach(var livestockData in ManagerBase<DataManager>.Instance.GetLivestockList())
                {
                     LivestockController controller = ManagerBase<LivestockManager>.Instance.FindController(livestockData.RanchNo, livestockData.AnimalNo);

                     if(controller.GetData().LivestockRef != null && controller.GetData().LivestockRef.Product.ItemRef == itemID)
                     {
                        selectObjID = livestockData.AnimalNo;
                        fieldObj = controller.GetGameObject();

                        if(controller.GetData().HasProduct())
                        {
                           break;
                        }
                     }
                }

                if(fieldObj != null)
			    {
				    viewTransform.Find("ShortCut/Button").gameObject.SetActive(true);
			    }
			    else
			    {
				    viewTransform.Find("ShortCut/Build").gameObject.SetActive(true);
			    }
             }
             else
             {
                viewTransform.Find("ShortCut/Build").gameObject.SetActive(true);
             }
        }
        else
        {
            // Fallback for any other item: the first shellfish whose reward is this item is used,
            // and entries without a controller or record are skipped.
            foreach(var fish in ManagerBase<DataManager>.Instance.Shellfishes)
            {
                var controller = ManagerBase<ShellfishManager>.Instance.FindController(fish.Value.InstanceID);

                if(controller != null && controller.GetData().ShellfishRef != null && controller.GetData().ShellfishRef.Reward == itemID)
                {
                        selectObjID = fish.Key;
                        fieldObj = controller.GetGameObject();

                        break;
                }
            }

            if(fieldObj != null)
            {
                scType = ShortCutType.WildObject;
                viewTransform.Find("ShortCut/Button").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Scans every livestock record for one whose product is this item; an empty table gives false.
    /// </summary>
    private bool IsLiveStock(int itemID)
    {
        foreach(var livestock in BlueprintStorage.Instance.Tables.Livestock.Records)
        {
            if(livestock.Value.Product.ItemRef == itemID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Closes two widgets that may be open, then, if an object was chosen, returns to the basic UI
    /// state and points the camera at it with zoom rate 2. Factories also get camera tracking and,
    /// in the Normal state, the factory widget for selectObjID; every other kind except WildAnimal
    /// gets the object selected.
    /// </summary>
    public void OnClickShortCut()
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("RoadShopSell Widget");
        ManagerBase<WidgetManager>.Instance.HideWidget("CrystalPayment Widget");

        if(fieldObj != null)
        {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();

            GameManager.Scene.CameraController.SetLookAtGround(fieldObj.transform.position);
            GameManager.Scene.CameraController.SetZoomRate(2f);
        }

        if(scType == ShortCutType.Factory)
        {
             // Unlike the block above, this uses fieldObj without a null check; SetStuffShortcut
             // shows the factory Button only when fieldObj is set.
             GameManager.Scene.CameraController.SetLookAtTarget(fieldObj.transform);

            var factoryData = ManagerBase<DataManager>.Instance.GetFactory(selectObjID);
            if (factoryData.FactoryState == QuavaRix.FactoryState.Normal)
            {
                ManagerBase<UIManager>.Instance.ChangeToGUIView<FactoryWidget>("Factory Widget", GUIViewOption.Default | GUIViewOption.CloseOnTouchBG, (widget) =>
                    {
                        widget.SetFactoryWidgetData(selectObjID);
                    });
            }
        }
        else if(scType != ShortCutType.WildAnimal)
        {
            ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(fieldObj);
        }
    }

    /// <summary>
    /// Specialty items open the prop store and stop. Other items set the Props tab to 2 for
    /// animals, 3 for factories and 1 otherwise, then enter the outdoor placement state.
    /// </summary>
    public void OnClickBuild()
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("RoadShopSell Widget");
        ManagerBase<WidgetManager>.Instance.HideWidget("CrystalPayment Widget");
        if(scType == ShortCutType.Specialty)
        {
            ManagerBase<UIManager>.Instance.ChangeToGUIView("Prop Store Widget", GUIViewOption.Default);
			return;
        }

        if(scType == ShortCutType.Animal)
        {
            ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 2);
        }
        else if(scType == ShortCutType.Factory)
		{
			ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 3);
		}
        else
        {
		    ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 1);
        }

		ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoorReady());
    }

    public void OnClickProStore()
    {
       
    }

    /// <summary>
    /// None means no shortcut applies; any other value adds 35 units to the frame height and steers
    /// OnClickShortCut and OnClickBuild.
    /// </summary>
    public enum ShortCutType
    {
        None,
        Factory,
        Farm,
        Tree,
        Animal,
        WildObject,
        Specialty,
        WildAnimal,
    }
}
