/*
 * Drags an emotion slot and plays that emotion when it is dropped on the player's own avatar.
 * OnClone hides the source slot and parses its name as the emotion Index. Release shows the source
 * again, casts a ray from the copy's position into the scene, and calls RunEmotion only if the hit
 * object's Identity is an Avatar with the player's avatar ID. RunEmotion maps the Index to an
 * emotion record and picks a nearby target and position. Outside single-player mode it sends the
 * emotion to peers, and in both modes it switches UIManager into an emotion state.
 */
using UnityEngine;

public class DragDropEmotionSlot : TDragDropItem
{
    private GameObject cloneObject;
    private int index;
    protected override void OnClone(GameObject source)
    {
        cloneObject = source;
        // The source slot stays hidden during the drag; release reactivates it.
        cloneObject.SetActive(false);
        // The source's name must be an integer string, because int.Parse throws otherwise; the
        // value is matched against each emotion record's Index.
        index = int.Parse(source.name);

        Vector2 pos = UICamera.currentTouch.pos;
        transform.localPosition = Vector3.zero;
        transform.position = ManagerBase<WidgetManager>.Instance.GetCamera().ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));

    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();

        ManagerBase<UIManager>.Instance.DeselectObject();
        ManagerBase<UIManager>.Instance.ItemDragStart();
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        base.OnDragDropMove(delta);

        ManagerBase<UIManager>.Instance.ItemDragMove(transform);
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        if (cloneObject != null)
            cloneObject.SetActive(true);

        base.OnDragDropRelease(surface);

        ManagerBase<UIManager>.Instance.ItemDragRelease();

        // The ray starts from the copy's local UI position, not from the touch position.
        Ray ray = GUIUtil.UIScreenPointToRay(ManagerBase<WidgetManager>.Instance.GetWidth(), this.transform.localPosition);
        GameObject hitObject = ManagerBase<InputManager>.Instance.GetRaycastHitObject(ray, 100.0f);

        if (hitObject != null)
        {
            Identity id = hitObject.GetComponent<Identity>();

            if (id.instanceID.idType == IdentifierType.Avatar &&
                id.instanceID.id == ManagerBase<DataManager>.Instance.GetMyAvatarID())
            {
                RunEmotion();
            }
        }
    }

    protected void RunEmotion()
    {
        if (ManagerBase<UIManager>.Instance.IsPlayerActionable() == false)
            return;

        ManagerBase<UIManager>.Instance.DeselectObject();

        // If no record has a matching Index, emotionID stays 0 and that key is used for the lookup
        // below.
        int emotionID = 0;
        foreach (var info in BlueprintStorage.Instance.Tables.Emotion.Records)
        {
            if (info.Value.Index == index)
            {
                emotionID = info.Key;
                break;
            }
        }

        var emotionInfo = BlueprintStorage.Instance.Tables.Emotion[emotionID];
        var avatar = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        CharacterBase target = null;
        Vector2 position = Vector2.zero;
        if (GameManager.CurrentMode == GameMode.Single)
        {
            NPC npc = ManagerBase<NPCManager>.Instance.FindNearestNPC(avatar.currentPosition);
            // The comparison is strict: an NPC 2.5 units away becomes the target and the emotion
            // plays at its position, while one exactly 3.0 away does not.
            if (npc != null && Vector2.Distance(avatar.currentPosition, npc.currentPosition) < 3.0f)
            {
                target = npc;
                position = npc.currentPosition;
            }
            else
            {
                position = avatar.currentPosition;
            }
        }
        else
        {
            AvatarData targetAvatar = null;
            // targetId stays 0 when no friend is within 3 units, and the emotion is then sent
            // untargeted at the player's own position.
            long targetId = 0;
            targetAvatar = ManagerBase<AvatarManager>.Instance.FindNearestFriend();
            if (targetAvatar != null && Vector2.Distance(avatar.currentPosition, targetAvatar.Character.currentPosition) < 3.0f)
            {
                target = targetAvatar.Character;
            }

            if (target != null)
            {
                position = target.currentPosition;
                targetId = targetAvatar.ID;
            }
                
            else
            {
                position = avatar.currentPosition;
            }
                
            // Only the non-single-player branch sends the emotion to peers; both branches then
            // play it locally through the UI state change below.
            NetworkHelper.P2P.SendEmotion(emotionID, targetId, position);
        }
        
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateEmotion(Jobs.SyncEmotion(ManagerBase<DataManager>.Instance.GetMyAvatarID(), emotionInfo, avatar.currentAngle, target, position, true)));
    }
}
