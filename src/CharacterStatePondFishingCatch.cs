/*
 * Lands a pond fish. Enter makes sure a rod is equipped and its parts are loaded, then hooks the
 * line. Run waits a frame, plays the strike sound and the release-strike clips, then announces the
 * catch. It then plays the rod idle clip, unequips the rod, plays the level-up clip and calls the
 * end handler. The player gets a flying fish widget and a message, a friend character gets a
 * message at a random offset, and other characters get neither.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class CharacterStatePondFishingCatch : CharacterState
{
	public CharacterStatePondFishingCatch(int fishRefID, int fishSize, Vector3 spotPos, Core.Action endAnimHandler, Core.Action leaveHandler = null)
		: base(E_CHARACTER_STATE.POND_FISHING_CATCH)
	{
        this.fishRefID = fishRefID;
        this.fishSize = fishSize;
        this.fishingSpotPos = spotPos;
        this.endAnimHandler = endAnimHandler;
        this.leaveHandler = leaveHandler;
	}
	
	/// <summary>
	/// Without a spot position, fishingSpotPos keeps its default zero vector, which the player
	/// branch then uses to place the widget.
	/// </summary>
	public CharacterStatePondFishingCatch(int fishRefID, int fishSize, Core.Action endAnimHandler, Core.Action leaveHandler = null)
		: base(E_CHARACTER_STATE.POND_FISHING_CATCH)
	{
        this.fishRefID = fishRefID;
        this.fishSize = fishSize;
        this.endAnimHandler = endAnimHandler;
        this.leaveHandler = leaveHandler;
	}
    
	public override void Enter()
	{
        CharacterBase.EquipmentResource tool = character.GetEquippedTool();
        if (tool == null)
            CharacterHelper.EquipTool(character, BlueprintStorage.Instance.Tables.Equipment[21017], false);
        character.EnsurePartsLoaded();
        // The hook is skipped when the character has no rod object even after loading parts.
        if (character.pondFishingrod != null)
            character.pondFishingrod.Hook();
	}
    
    public override void Leave()
    {
        StopPondFishing();
        if (leaveHandler != null)
            leaveHandler();
    }
    
    private void StopPondFishing()
    {
        // The check prevents a second unequip, since Run calls this first and Leave calls it
        // again.
        if (character.GetEquippedTool() != null)
            CharacterHelper.UnequipTool(character, false);
    }
	
    public override IEnumerator Run()
	{
        yield return null;
        
        ManagerBase<SoundManager>.Instance.PlayPosition(0, "3D-Fish-Strike", 0.8f, false, character.transform.position);
        character.ChangeItemAnimation(Socket.RightHand, "fishreleasestrike01");
        float waitTime = character.ChangeCharacterAnimation("fish_releasestrike01");
        yield return new StateWaitForSeconds(waitTime);
        
        if (character is PlayerCharacter)
        {
            Fish fish = BlueprintStorage.Instance.Tables.Fish[fishRefID];
            // fishSize is scaled by 0.001 for the weight text, so a size of 2500 becomes 2.5.
            string message = StringUtil.GetUIString("PondFishing_CatchMyself", fish.L10N().ExtName, StringUtil.GetWeight(((float)fishSize) * 0.001f));
            GameObject item = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Fish");
            item.transform.localPosition = GUIUtil.TownWorldToUIScreenPoint(fishingSpotPos);
            Texture fishIcon = ResourceHelper.GetFishIconTexture(fish.Name);
            // In tutorial mode the widget is still spawned and the message still shown, but the
            // widget's icon and value are left unset.
            if (!ManagerBase<UIManager>.Instance.IsTutorialMode())
            {
                MagnetFish magnetFish = item.GetComponent<MagnetFish>();
                magnetFish.SetItemTexture(fishIcon, StuffType.Undefined, StuffRare.Undefined);
                magnetFish.startDelayInSec = 0;
                magnetFish.value = fishSize;
            }
            ManagerBase<WidgetManager>.Instance.AlertWithString(AlertMessageType.Info, message);
        }
        else if (character is FriendCharacter)
        {
            Fish fish = BlueprintStorage.Instance.Tables.Fish[fishRefID];
            string message = StringUtil.GetUIString("PondFishing_Catch", character.identity.GetUIName(), fish.L10N().ExtName, StringUtil.GetWeight(((float)fishSize) * 0.001f));
            // UnityEngine.Random.Range with ints excludes the upper bound, so each axis offset is
            // a whole number from -100 to 100.
            Vector3 position = new Vector3(UnityEngine.Random.Range(-100, 101), UnityEngine.Random.Range(-100, 101), 0.0f);
            ManagerBase<WidgetManager>.Instance.AlertWithString(position, AlertMessageType.Info, message);
        }
        
        // This wait uses the length of the rod's item clip, not a character clip.
        waitTime = character.ChangeItemAnimation(Socket.RightHand, "fishidle01");
        yield return new StateWaitForSeconds(waitTime);
        StopPondFishing();
        
        waitTime = character.ChangeCharacterAnimation("levelup01");
        yield return new StateWaitForSeconds(waitTime);
        if (endAnimHandler != null)
            endAnimHandler();
	}
    
    private int fishRefID;
    private int fishSize;
    private Vector3 fishingSpotPos;
    private Core.Action endAnimHandler;
    private Core.Action leaveHandler;
}
