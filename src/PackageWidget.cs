/*
 * Shows a parcel popup that works in one of two modes. SetReadMode fills it from a received
 * package: sender, message, auto-delete countdown, a one-time item receive and delete.
 * SetWriteMode prepares a new parcel to send: the player picks an item through the storage widget,
 * and the result comes back through EnableView. OnClickOkay then checks the drop tile, the
 * selection and the stamp count before sending. The readMode and isLockDelete flags are shared by
 * the button handlers, so the mode must be set before those buttons are used.
 */
using System.Collections;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class PackageWidget : PopupBaseType1
{
    /// <summary>
    /// Background sprite names for the item slot: readyBG marks an item that can still be received,
    /// receivedBG one that was already collected.
    /// </summary>
    const string normalBG = "StitchBoxBrown";
    const string readyBG = "StitchBoxGreen";
    const string receivedBG = "StitchBoxGray";

    Transform childView;

    /// <summary>
    /// Set when a send starts so a second OKAY press does nothing; it is cleared again only when no
    /// item has been selected.
    /// </summary>
    bool isLockedSendMessage = false;

    /// <summary>
    /// 읽기 vs 쓰기 모드 판별
    /// </summary>
    bool readMode = false;

    /// <summary>
    /// 선물아이템 및 확인 버튼 잠금
    /// </summary>
    bool isLockDelete = false;

    /// <summary>
    /// Id of the package being read; SetReadMode sets it, and the countdown, receive and delete all
    /// look the package up by it.
    /// </summary>
    long packageID;

    /// <summary>
    /// 읽기 모드 메세지 상세정보
    /// </summary>
    PackageDetail packageDetail;

    /// <summary>
    /// 소포함에 보낼 아이템
    /// </summary>
    Stuff receivedItem;
    /// <summary>
    /// Quantity of receivedItem; checked against free storage space before collecting.
    /// </summary>
    int receiveItemCount;

    /// <summary>
    /// Number of PackageStamp items the avatar holds, read in SetWriteMode; zero sends the player
    /// to the stamp shop instead of sending.
    /// </summary>
    int ticketCount;
    const int packageStampTicketRef = 6000;

    /// <summary>
    /// 선물 아이템을 선택한 후 캐싱
    /// 쓰기 모드 일때 유효
    /// </summary>
    StorageCellData selectCellData;

    /// <summary>
    /// Cached on the first SetWriteMode call so later calls reuse the same OK transform.
    /// </summary>
    Transform btnSend;


    protected override void Awake()
    {
        base.Awake();

        // Every later lookup goes through childView, so it must be found before Start or any
        // Set*Mode call.
        childView = transform.Find("Child");
    }

    protected override void Start()
    {
        base.Start();

        SetupViewTransform(childView);
    }

    protected override void OnUpdateView()
    {
    }

    /// <summary>
    /// packageID is assigned first because UpdateAutoDeleteTime, started below, reads it to find
    /// the package.
    /// </summary>
    public void SetReadMode(long packageID, PackageDetail detail)
    {
        readMode = true;

        this.packageID = packageID;
        this.packageDetail = detail;

        childView.Find("Ticket").gameObject.SetActive(false);
        childView.Find("ReceiveButton").gameObject.SetActive(true);

        PackageData pkgData = DataManager.Instance.GetPackage((int)packageID);
        // Receiving is only possible while the package item is Uncollected; a collected package
        // shows a disabled button.
        childView.Find("ReceiveButton").GetComponent<UIButton>().isEnabled = (pkgData.ItemState == PackageItemState.Uncollected);

        // 선물아이템 슬롯의 mode, selectItem을 비활성
        childView.Find("SelectButton").GetComponent<BoxCollider2D>().enabled = false;
        // Turns off the slot's collider so the item cannot be reselected, then picks the green or
        // gray background from the collect state.
        childView.Find("SelectButton").GetComponent<UISprite>().spriteName = pkgData.ItemState == PackageItemState.Uncollected ? readyBG : receivedBG;

        if (pkgData.ItemState == PackageItemState.Collected)
        {
            childView.Find ("SelectButton/ItemBG").gameObject.SetActive (false);
        }

        childView.Find("SelectButton/Label").gameObject.SetActive(false);
        childView.Find("From/Who").GetComponent<UILabel>().text = detail.Nickname;
        childView.Find("To/Who").GetComponent<UILabel>().text = DataManager.Instance.GetResident().Nickname;

        Transform time = childView.Find("Time");
        time.gameObject.SetActive(true);
        {
            time.Find("WroteAt").GetComponent<UILabel>().text = StringUtil.GetPastTimeSpanString(NetworkManager.Instance.Now, packageDetail.SendAt);    
            // The countdown runs as a coroutine on this widget for as long as the component is
            // enabled.
            StartCoroutine(UpdateAutoDeleteTime(time.Find("DeleteAt").GetComponent<UILabel>()));
        }

        Transform message = childView.Find("Message");
        message.GetComponent<BoxCollider2D>().enabled = false;
        message.Find("Count").gameObject.SetActive(false);
        message.Find("Text").GetComponent<UILabel>().text = detail.Text;

        childView.Find("Delete").gameObject.SetActive(true);
        childView.Find("OK").gameObject.SetActive(false);

        // 보낸사람 방문
        bool locked = DataManager.Instance.GetMyAvatar().Level < BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.TownTrip);
        // The visit button is shown only when the avatar's level reaches the TownTrip permit
        // level; OnClickVisit repeats this check.
        childView.Find("Profile/Visit").gameObject.SetActive(!locked);

        UILabel labelItemCount = childView.Find("SelectButton/Count").GetComponent<UILabel>();
        UITexture textureIcon = childView.Find("SelectButton/Icon").GetComponent<UITexture>();
        labelItemCount.text = detail.ItemCount.ToNumberString();
        receiveItemCount = detail.ItemCount;
        receivedItem = BlueprintStorage.Instance.Tables.Stuff[detail.ItemRef];
        textureIcon.mainTexture = ResourceHelper.GetItemIconTextureByName(receivedItem.Name);

        // A blank profile picture is shown first; the downloaded thumbnail replaces it only if the
        // download returns a non-null texture.
        childView.Find("Profile").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
        GameManager.Tools.DownloadProfileThumbnail(detail.SenderId, GOAction<Texture2D>.New(childView.gameObject)
            .OnLive((Texture2D a)=> {
                if (a != null)
                {
                    childView.transform.Find("Profile").GetComponent<UITexture>().mainTexture = a;
                }
            }));
    }

    /// <summary>
    /// Rewrites the label once per real-time second with the time left until the package's
    /// RemoveAt. Remaining time is cut to whole seconds; for example, 90.7 seconds left shows as
    /// 90. When it reaches zero or below, the loop ends and the label is cleared. The PackageData
    /// is fetched once, so RemoveAt is always read from that same object.
    /// </summary>
    IEnumerator UpdateAutoDeleteTime(UILabel label)
    {
        PackageData data = DataManager.Instance.GetPackage((int)packageID);
        while (true)
        {
            System.TimeSpan ts = data.RemoveAt - NetworkManager.Instance.Now;
            int totalSec = (int)ts.TotalSeconds;
            if (totalSec <= 0)
                break;

            label.text = StringUtil.GetUIString("Letter_AutoDeleteAfter", StringUtil.GetShortTimeSpanString(System.TimeSpan.FromSeconds(totalSec)));
            // WaitForSecondsRealtime ignores Time.timeScale, so the countdown keeps running while
            // the game is paused or slowed.
            yield return new WaitForSecondsRealtime(1f);
        }

        label.text = string.Empty;
    }

    public void SetWriteMode()
    {
        readMode = false;

        // Counts PackageStamp items in the avatar's inventory; this number decides whether
        // OnClickOkay sends or opens the shop.
        ticketCount = DataManager.Instance.GetMyAvatar().Ticket.FindItemByRefType(TicketType.PackageStamp);

        childView.Find("ReceiveButton").gameObject.SetActive(false);
        if (btnSend == null)
        {
            btnSend = childView.Find("OK");
        }
        // The double-click behaviour is enabled only when the count is zero; otherwise
        // ForceDisable switches it off.
        GOHelper.GetComponent<TDoubleClickButton>(btnSend.gameObject).enabled = (ticketCount == 0);
        if (!GOHelper.GetComponent<TDoubleClickButton>(btnSend.gameObject).enabled)
        {
            TDoubleClickButton.ForceDisable(btnSend.gameObject);
        }
        childView.Find("Ticket/Icon/Label").GetComponent<UILabel>().text = ticketCount.ToString();

        // A count of zero turns the OK price label red, and any positive count turns it white.
        if (ticketCount < 1)
        {
            childView.Find("OK/Icon/Label").GetComponent<UILabel>().color = Color.red;
        }else
        {
            childView.Find("OK/Icon/Label").GetComponent<UILabel>().color = Color.white;
        }

        childView.Find("From/Who").GetComponent<UILabel>().text = DataManager.Instance.GetMyAvatar().Nickname;
        childView.Find("To/Who").GetComponent<UILabel>().text = DataManager.Instance.GetResident().Nickname;
        childView.Find("Time").gameObject.SetActive(false);

        Transform message = childView.Find("Message");
        message.GetComponent<BoxCollider2D>().enabled = true;
        Transform count = message.Find("Count");
        count.gameObject.SetActive(true);
        UIInput input = message.GetComponent<UIInput>();
        // The message length limit comes from the LetterTextLengthMax constant, and
        // UpdateMessageCount shows the same limit.
        input.characterLimit = BlueprintStorage.Instance.GetConstantInt(ConstantType.LetterTextLengthMax);
        input.selectAllTextOnFocus = false;

        childView.Find("Delete").gameObject.SetActive(false);

        childView.Find("Profile/Visit").gameObject.SetActive(false);

        childView.Find("Profile").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
        GameManager.Tools.DownloadProfileThumbnail(DataManager.Instance.GetMyAvatarID(), GOAction<Texture2D>.New(childView.gameObject)
            .OnLive((Texture2D a)=> {
                if (a != null)
                {
                    childView.transform.Find("Profile").GetComponent<UITexture>().mainTexture = a;
                }
            }));
        // Run once here so the counter shows the starting length before any typing.
        UpdateMessageCount();
    }

    /// <summary>
    /// Writes "typed/limit", for example 12/100 for 12 characters with a limit of 100.
    /// </summary>
    void UpdateMessageCount()
    {
        Transform message = childView.Find("Message");
        UIInput input = message.GetComponent<UIInput>();
        message.Find("Count").GetComponent<UILabel>().text = string.Format("{0}/{1}", input.value.Length, input.characterLimit);
    }

    public void OnSubmitMessge()
    {
    }

    public void OnChangeMessage()
    {
        UpdateMessageCount();
    }

    public void OnClickClose()
    {
        UIManager.Instance.ChangeToBasicState();
    }

    /// <summary>
    /// The lock is taken before the storage check, so a double tap cannot start two collect
    /// requests.
    /// </summary>
    public void OnClickReceive()
    {
        if(isLockDelete)
        {
            return;
        }
        isLockDelete = true;

        // Silo-type items go to the seed storage and all other items to the stuff storage; each
        // has its own full-storage popup.
        if (receivedItem.Type == StuffType.Silo)
        {
            if (!DataManager.Instance.GetMyAvatar().SeedStorage.CanInsertToStorage(receiveItemCount))
            {
                UIManager.Instance.StorageFullOnGUI(StuffType.Silo);
                isLockDelete = false;
                return;
            }
        }
        else
        {
            if (!DataManager.Instance.GetMyAvatar().StuffStorage.CanInsertToStorage(receiveItemCount))
            {
                UIManager.Instance.StorageFullOnGUI(StuffType.Barn);
                isLockDelete = false;
                return;
            }
        }

        // The flying-item effect starts before the server reply, and its id is sent with the
        // collect request.
        long FXID = SpawnStorageFX(childView.Find ("SelectButton").localPosition, 0.0f, receivedItem.ID, receiveItemCount, false);

        // The slot is switched to its received look only in the success callback, which also
        // releases isLockDelete.
        NetworkHelper.SendPackageCollect((int)packageID, FXID, 
            GOAction.New(gameObject).OnLive(delegate(){
                ReceiveResultFX();
        }));
    }

    /// <summary>
    /// Spawns a "Magnet Item" widget at position that shows the item icon and count. The rare style
    /// is used only when isRareEffect is true; otherwise StuffRare.Undefined is passed. When the
    /// effect finishes, the main HUD plays its storage effect, if that HUD exists. It returns the
    /// id given by AssignFX, so callers can link the effect to a network request.
    /// </summary>
    public static long SpawnStorageFX(Vector3 position, float startDelayInSec, int itemRefID, int count, bool isRareEffect)
    {
        GameObject go = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Item");
        go.transform.localPosition =  position;
        MagnetItem fx = go.GetComponent<MagnetItem>();
        fx.startDelayInSec = startDelayInSec;
        fx.value = count;
        Stuff itemRef = BlueprintStorage.Instance.Tables.Stuff[itemRefID];
        fx.SetItemTexture(ResourceHelper.GetItemIconTextureByName(itemRef.Name), itemRef.Type, isRareEffect? itemRef.Rare : StuffRare.Undefined);
        fx.fxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX ();


        fx.SetFinalizeHandler (delegate() {
            
            MainHUDWidget mainHUD = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            if(mainHUD != null)
            {
                mainHUD.GetSubMenu().PlayStorageFX();
            }
        });  
        return fx.fxID;
    }

    /// <summary>
    /// 소포 창 택배 버튼의 결과
    /// </summary>
    void ReceiveResultFX()
    {
        // 아이템 수령은 1회만 가능하므로 비활성화
        childView.Find("ReceiveButton").GetComponent<UIButton>().isEnabled = false;
        childView.Find("SelectButton").GetComponent<UISprite>().spriteName = receivedBG;
        childView.Find ("SelectButton/ItemBG").gameObject.SetActive (false);

        isLockDelete = false;
    }

    void OnNavigateBack()
    {
        OnClickClose();
    }

    /// <summary>
    /// Brings the popup back after the storage widget closes. A null data means nothing was chosen,
    /// so the previous selection and slot view stay as they were.
    /// </summary>
    public void EnableView(StorageCellData data)
    {
        childView.gameObject.SetActive(true);

        if(data == null)
        {
            return;
        }

        UpdateSendItemView(data);
    }
        
    /// <summary>
    /// Caches the chosen cell for sending and shows its UsedCount and icon in the slot, hiding the
    /// placeholder label.
    /// </summary>
    void UpdateSendItemView(StorageCellData data)
    {
        selectCellData = data;
        transform.Find("Child/SelectButton/Label").gameObject.SetActive(false);
        UILabel labelItemCount = transform.Find("Child/SelectButton/Count").GetComponent<UILabel>();
        UITexture textureIcon = transform.Find("Child/SelectButton/Icon").GetComponent<UITexture>();
        labelItemCount.text = data.UsedCount.ToNumberString();
        textureIcon.mainTexture = ResourceHelper.GetItemIconTextureByName(data.TextureName);
    }





    /// <summary>
    /// Hides this popup while the storage widget is open in package mode. Any earlier choice is
    /// handed over so it can be shown as already selected.
    /// </summary>
    public void OnClickSelectItem()
    {
        childView.gameObject.SetActive(false);
        StorageWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Storage Widget") as StorageWidget;
        if(widget != null)
        {
            widget.isPackageMode = true;
            widget.startAsExpandView = false;
            if(selectCellData != null)
            {
                widget.packageSlotData = selectCellData;
            }
        }
    }





    /// <summary>
    /// Checks run in this order: a droppable tile, the send lock, an item selection, and then the
    /// stamp count. A bad tile opens the letter guide instead of sending.
    /// </summary>
    public void OnClickOkay()
    {
        if(!IsEnableDrop())
        {
            UIManager.Instance.ChangeToGUIView<LetterGuideWidget>("Letter Guide Widget", GUIViewOption.Default,
                delegate (LetterGuideWidget widget){
                    widget.SetMode(UILetterType.Letter);
                });
            return;
        }

        if(isLockedSendMessage)
        {
            return;
        }
        isLockedSendMessage = true;

        Transform message = childView.Find("Message");
        UIInput input = message.GetComponent<UIInput>();

        if( selectCellData == null )
        {
            isLockedSendMessage = false;
            return;
        }

        // With no stamps, the popup is hidden and the stamp shop opens on its PackageStamp page.
        if(ticketCount == 0)
        {
            viewTransform.gameObject.SetActive(false);
            UIManager.Instance.ChangeToGUIView("Ticket Shop Widget", GUIViewOption.Default, 
                delegate (WidgetBase widget) {

                    (widget as TicketShopWidget).ShopType = TicketShopType.PackageStamp;
                });
            return;
        }

        SendPackageMessage(input.value);
    }
    
    /// <summary>
    /// Sending needs the player character's current grid cell to exist, to carry the Droppable
    /// attribute and to be walkable; otherwise it returns false.
    /// </summary>
    public bool IsEnableDrop()
    {
        PlayerCharacter character = AvatarManager.Instance.GetPlayerCharacter();
        Grid grid = character.currentGrid;
        if(grid != null && grid.TestGridAttribute(GridAttributes.Droppable))
        {
            if(grid.IsWalkable())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An empty message is allowed and sent as an empty string. The text goes through the chat
    /// filter first. The parcel is placed at the player's current grid position, with the item
    /// count narrowed to short.
    /// </summary>
    void SendPackageMessage(string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            msg = string.Empty;
        }
        string encodeMessage = DataHelper.ApplyFilter(msg, DataManager.Instance.GetChatFilter());
        GrPos grPos = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().CurrentGridPos.ToProtocolPos ();
        NetworkHelper.SendPackageAdd(encodeMessage, selectCellData.RefID, (short)selectCellData.UsedCount, grPos);
        UIManager.Instance.ChangeToBasicState();
    }

        






    public void OnClickDelete()
    {
        if(isLockDelete)
        {
            return;
        }
        isLockDelete = true;

        PackageData pkgData = DataManager.Instance.GetPackage((int)packageID);

        // Deleting an uncollected package asks for confirmation because the item would be lost;
        // answering No releases the lock. A collected package is deleted at once.
        if(pkgData.ItemState == PackageItemState.Uncollected)
        {
            QuestionWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Question Widget") as QuestionWidget;
            widget.questionText = StringUtil.GetUIString("HudParcel_Warning_Delete");
            widget.resultCallback = 
                GOAction<QuestionResult>.New(base.gameObject).OnLive((QuestionResult result)=>{
                    if(result == QuestionResult.Yes)
                    {
                        DeletePackagMessage();
                    }else
                    {
                        isLockDelete = false;
                    }
                });
        }else
        {
            DeletePackagMessage();
        }

    }








    /// <summary>
    /// The popup closes only in the remove request's success callback.
    /// </summary>
    void DeletePackagMessage()
    {
        NetworkHelper.SendPackageRemove((int)packageID,
            delegate()
            {
                UIManager.Instance.ChangeToBasicState();
            });
    }

    /// <summary>
    /// In read mode this shows the sender's profile; in write mode it shows the player's own
    /// profile.
    /// </summary>
    public void OnClickInfo()
    {
        if(readMode)
        {
            ManagerBase<WidgetManager>.Instance.ShowAvatarInfo(packageDetail.SenderId, false, true);
        }else
        {
            ManagerBase<WidgetManager>.Instance.ShowAvatarInfo(DataManager.Instance.GetMyAvatarID(), false, true);
        }
    }

    /// <summary>
    /// Travel to the sender's town needs read mode, an expanded popup and the TownTrip permit
    /// level. The popup hides after LeaveTown is called.
    /// </summary>
    public void OnClickVisit()
    {
        if( !readMode)
        {
            return;
        }
        if(!IsExpanded())
        {
            return;
        }
        bool blockedByLevel = DataManager.Instance.GetMyAvatar().Level < BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.TownTrip);
        if (blockedByLevel)
            return;

        SceneHelper.LeaveTown(packageDetail.TownId);
        Hide();
    }

}
