/*
 * Shows a pond fish that has just been caught. Only for the player character, Enter plays the
 * catch clips, stops movement and attaches the fish to the left hand with the in-air color. Each
 * Update returns the player to idle as soon as the fishing result UI is no longer current. Leave
 * destroys the fish's controller through the fish manager and unequips the rod.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class CharacterStatePondFishingNice : CharacterState
{
	public CharacterStatePondFishingNice(PondFishObject target)
		: base(E_CHARACTER_STATE.POND_FISHING_NICE)
	{
        this.target = target;
	}
    
    public override void Enter()
	{
        if (character is PlayerCharacter)
        {
            character.ChangeItemAnimation(Socket.RightHand, "fishnice01");
            character.ChangeCharacterAnimation("fish_nice01");
            character.StopMove(true);
            
            target.transform.parent = character.GetSocket(Socket.LeftHand);
            target.transform.localPosition = Vector3.zero;
            target.transform.localEulerAngles = Vector3.zero;
            target.ChangeAnimation("catch01");
            target.SetColor(GameConfig.FishColorInAir);
        }
	}
	
	public override void Leave()
	{
        // The fish controller is found by the instance id on the fish's Identity component.
        if (target != null)
            ManagerBase<FishManager>.Instance.DestroyController(target.GetComponent<Identity>().instanceID);
        CharacterHelper.UnequipTool(character, false);
	}
	
    public override void Update()
    {
        if (character is PlayerCharacter && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.FishingResult)
        {
            manager.ChangeState(new CharacterStateIdle());
        }
    }
    
    private Transform targetParent;
    private PondFishObject target;
}
