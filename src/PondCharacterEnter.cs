/*
 * Shows a floating fishing-ready message while the player stands in this trigger. This happens
 * only when the town's pond contest state is Joined and the player's avatar is among those who
 * joined. Enter and stay both re-check these conditions, and isOpenGuide keeps the message from
 * being started again on every physics step. Exit clears the flag and removes the widget.
 */
using UnityEngine;
using System.Collections;

public class PondCharacterEnter : MonoBehaviour {
    bool isOpenGuide = false;

    IEnumerator ShowPondAlert()
    {
        GameObject alert = null;
        // An already active widget of this name is reused rather than creating a second one.
        if (!ManagerBase<WidgetManager>.Instance.IsWidgetActive("Floating Pond Message"))
        {
            alert = ManagerBase<WidgetManager>.Instance.CreateWidget("Floating Pond Message", "Floating Pond Message");
        }
        else
        {
            alert = ManagerBase<WidgetManager>.Instance.FindWidget("Floating Pond Message");
        }
        // HidePontAlert can cut this one-second delay short; its StopAllCoroutines keeps Play from
        // running after the widget is destroyed.
        yield return new WaitForSeconds(1f);

        if (alert != null)
            alert.GetComponent<FloatingPondMessage>().Play(PondAlertMessageType.Idle, "PondFishing_Alert_Ready");

        yield return null;
    }

    void HidePontAlert()
    {
        StopAllCoroutines();
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Floating Pond Message"))
        {
            ManagerBase<WidgetManager>.Instance.DestroyWidget("Floating Pond Message");
        }
    }

	void OnTriggerEnter(Collider other)
	{
        PlayerCharacter player = other.GetComponentInParent<PlayerCharacter>();
        if(player != null)
        {
            OpenPondFishingGuide();
        }
    }

    void OnTriggerStay(Collider other)
    {
        PlayerCharacter player = other.GetComponentInParent<PlayerCharacter>();
        if (player != null)
        {
            OpenPondFishingGuide();
        }
    }

    void OnTriggerExit( Collider other)
	{
        PlayerCharacter player = other.GetComponentInParent<PlayerCharacter>();
        if(player != null)
        {
            isOpenGuide = false;
            HidePontAlert();
        }
    }

    void OpenPondFishingGuide()
    {
        TownData townData = ManagerBase<DataManager>.Instance.GetTown();
        if (townData.FishingContestJoinState == TownData.PondFishingContestJoinState.Joined && townData.IsJoinedPondFishing(ManagerBase<DataManager>.Instance.GetMyAvatarID()))
        {
            if (!isOpenGuide)
            {
                isOpenGuide = true;
                StartCoroutine(ShowPondAlert());
            }
        }
        else
        {
            // Leaving the contest while inside hides the message, but isOpenGuide stays true, so
            // the message is not shown again until the player exits and re-enters.
            HidePontAlert();
        }
    }
}
