/*
 * Plays the pick animation at an advert letter, deselecting and facing it first for the local
 * player, then switches to idle. Only the local player goes on: if a letter ad is ready, the
 * advert widget opens. Otherwise the selection is cleared, an out-of-advert alert shows, the
 * failed reward collect is sent and the letter disappears.
 */
using System.Collections;
using UnityEngine;

public class CharacterStatePickUpLetterAd : CharacterState {
    private LetterAdvertController letterCtrl;
    public CharacterStatePickUpLetterAd(LetterAdvertController letterCtrl) : base(E_CHARACTER_STATE.PICK_UP)
    {
        this.letterCtrl = letterCtrl;
    }

    public override IEnumerator Run() {
        if (character is PlayerCharacter) {
            GameObject go = letterCtrl.GetGameObject();
            UIManager.Instance.DeselectTarget(go);
            character.UpdateTargetAngle(go.transform.position);
            yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("pick01", false, false));
        }
        else {
            yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("pick01", false, false));
        }
        manager.ChangeState(new CharacterStateIdle());
        if (!(character is PlayerCharacter)) yield break;

				if ( GameManager.Tools.ads.IsReadyLetterAd() )
        {
            UIManager.Instance.ChangeToGUIView("Letter Advert Widget");
        }
        else
        {
            UIManager.Instance.DeselectObject();
            WidgetManager.Instance.Alert(AlertMessageType.Info, "Alert_OutOfAdvert");
            NetworkHelper.SendAvdvertFailRewardCollect(GameManager.Tools.ads.letterAdvertRef.ID);
            letterCtrl.GetGameObject().GetComponent<LetterAdvertObject>().DisappearAndDestroy();
        }
    }
}
