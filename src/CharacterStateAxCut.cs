/*
 * Runs one axe strike on a tree. It turns the character toward the tree, and for the local player
 * it also deselects the tree, triggers the tree's strike, plays the animation with a cut sound,
 * then unequips the tool. Other characters only play the animation. Every path ends in idle, and
 * Leave calls the optional after-action callback.
 */
using System.Collections;
using Core;
using UnityEngine;

public class CharacterStateAxCut : CharacterState {
    private TreeController treeCtrl;
    private Action afterActionHandler;
    public CharacterStateAxCut(TreeController treeCtrl, Action afterActionHandler) : base (E_CHARACTER_STATE.AX_STRIKE) {
	    this.treeCtrl = treeCtrl;
        this.afterActionHandler = afterActionHandler;
    }

    public override void Leave() {
        if (afterActionHandler != null) {
            afterActionHandler();
        }
    }

    public override IEnumerator Run() {
        GameObject target = treeCtrl.GetGameObject();
        character.UpdateTargetAngle(target.transform.position);
        if (character is PlayerCharacter) {
            UIManager.Instance.DeselectTarget(target);
            treeCtrl.OnStrikeTree();
            float length = character.ChangeCharacterAnimation("ax_strike01", false, false);
            yield return new StateWaitForSeconds(1.8f);
            SoundManager.Instance.PlayGameObject(0, "3D-Tree-Cut", 0.6f, false, target);
            // The two waits together cover the whole clip; for example, a 3.0-second clip waits
            // 1.8 seconds, then 1.2 seconds.
            yield return new StateWaitForSeconds(length - 1.8f);
            CharacterHelper.UnequipTool(character);
        }
        else {
            yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("ax_strike01", false, false));
        }
        manager.ChangeState(new CharacterStateIdle());
    }
}
