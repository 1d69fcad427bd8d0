/*
 * Fills one reward slot of the theme pick result. It shows the Specialty or Artifact child group
 * by reward type and sets that group's Icon from the reward's table row. It also plays gacha UI
 * sounds for specialty and artifact rewards, writes the count to Label and enables the TweenScale.
 * Ticket rewards use the Artifact group, because only Specialty selects the other one.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class PropThemePickSlot : MonoBehaviour
{
    public void UpdateView(ThemeShopPickSet pickSetRef, int count)
    {
        transform.Find("Specialty").gameObject.SetActive(pickSetRef.RewardType == ThemeShopItemType.Specialty);
        transform.Find("Artifact").gameObject.SetActive(!(pickSetRef.RewardType == ThemeShopItemType.Specialty));

        Transform icon = (pickSetRef.RewardType == ThemeShopItemType.Specialty) ?
            transform.Find("Specialty") :
            transform.Find("Artifact");
        
        if (pickSetRef.RewardType == ThemeShopItemType.Specialty)
        {
            Specialty specialtyRef = BlueprintStorage.Instance.Tables.Specialty[pickSetRef.RewardID];
            if (specialtyRef != null)
            {
                // Two sounds play around the icon change. A reward missing from its table leaves
                // the icon unchanged and plays no sound.
                ManagerBase<SoundManager>.Instance.PlayUI(0, "2D-Gacha-Crystal", 0.5f);
                icon.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetFieldDecoIconTextureByName(specialtyRef.BundleNumber, specialtyRef.Exterior);
                ManagerBase<SoundManager>.Instance.PlayUI(0, "2D-Gacha-Special", 0.5f);
            }
        }
        else if (pickSetRef.RewardType == ThemeShopItemType.Artifact)
        {
            Artifact artifactRef = BlueprintStorage.Instance.Tables.Artifact[pickSetRef.RewardID];
            if (artifactRef != null)
            {
                ManagerBase<SoundManager>.Instance.PlayUI(0, "2D-Gacha-Buble", 0.6f);
                icon.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetFieldDecoIconTextureByName(artifactRef.BundleNumber, artifactRef.Exterior);
            }
        }
        else if (pickSetRef.RewardType == ThemeShopItemType.Ticket)
        {
            var exterior = icon.Find("Icon").GetComponent<UITexture>();
            var ticketRef = BlueprintStorage.Instance.Tables.Ticket[pickSetRef.RewardID];
            if (ticketRef != null)
            {
                exterior.mainTexture = ResourceHelper.GetTicketIconTextureByTicketRef(ticketRef);
            }
        }

        // The count label and the scale tween are set even when no table row was found.
        transform.Find("Label").GetComponent<UILabel>().text = count.ToNumberString();

        transform.GetComponent<TweenScale>().enabled = true;
    }
}
