/*
 * Holds the character and rod in the hold animation and has no timed exit of its own. Leaving the
 * state destroys the fishing-spot effect handed over by either casting state.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class CharacterStateFishingHold : CharacterState {
	private GameObject fishingSpotFX;

    public CharacterStateFishingHold(GameObject fishingSpotFX) : base(E_CHARACTER_STATE.FISHING_HOLD)
	{
		this.fishingSpotFX = fishingSpotFX;
    }
    
    public override void Enter()
    {
        character.ChangeItemAnimation(QuavaRix.Blueprint.Socket.RightHand, "fishhold01");
        character.ChangeCharacterAnimation("fish_hold01", false, false); 
    }
    
    public override void Leave() {
		Object.Destroy(fishingSpotFX);
    }
}
