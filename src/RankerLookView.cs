/*
 * Previews a ranked player's appearance through UIManager. The foot reference is converted to a
 * screen point with the widget camera and used as the anchor for a ranker view or for an indexed
 * fame-hall view. Horizontal drags rotate the "Equip" child of the ranker camera and, when
 * fameCameraDragEnable is set, of the fame-hall camera chosen by the last ShowFameHallAppearence
 * call. The win and lose animations play on that same index.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class RankerLookView : MonoBehaviour
{
    public Transform footReference;
    public CharacterAppearenceData avatarAppearence = null;

    public bool fameCameraDragEnable = false;

    /// <summary>
    /// Stays at its previous value when ShowFameHallAppearence is called with no appearance data,
    /// so the drag and animation calls keep targeting the earlier camera.
    /// </summary>
    private int fameHallCamIndex = 0;

    public void ShowAppearence()
    {
        if (avatarAppearence != null)
            ManagerBase<UIManager>.Instance.StartRankerLookView(avatarAppearence, ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(footReference.position));
    }

    public void HideAppearence()
    {
        ManagerBase<UIManager>.Instance.StopRankerLookView();
    }

    void OnDrag()
    {
        float delta = UICamera.currentTouch.delta.x;
        GameObject camObject = ManagerBase<UIManager>.Instance.rankerCam;

        if (camObject != null)
        {
            Transform rotatePivot = camObject.transform.FindChild("Equip");
            // Rotating around Vector3.down turns a rightward drag into a turn that is the opposite
            // of a rotation around up, and the rotation scales with the touch delta.
            rotatePivot.Rotate(Vector3.down * delta);
        }

        if (fameCameraDragEnable)
        {
            // The dictionary is indexed directly, so fameHallCamIndex must already be a key in
            // fameHallCamDic.
            GameObject FameHallCamObject = ManagerBase<UIManager>.Instance.fameHallCamDic[fameHallCamIndex];


            if (FameHallCamObject != null)
            {
                Transform rotatePivot = FameHallCamObject.transform.FindChild("Equip");
                rotatePivot.Rotate(Vector3.down * delta);
            }
        }
        
    }


    public void ShowFameHallAppearence(int index)
    {
        if (avatarAppearence != null)
        {            
            fameHallCamIndex =index;

            ManagerBase<UIManager>.Instance.StartFameHallLookView(avatarAppearence, ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(footReference.position), fameHallCamIndex);
        }

    }

    public void HideFameHallAppearence(int index)
    {
        ManagerBase<UIManager>.Instance.StopFameHallLookView(index);
    }


    /// <summary>
    /// Requires avatarAppearence to be set, because its Gender chooses the level-up clip. The
    /// effect is spawned 1.6 units above this object.
    /// </summary>
    public void StartWinAnim()
    {
        string animName = null;

        if (avatarAppearence.Gender == Gender.Female)
        {
            animName = "w_levelup01";
        }
        else
        {

            animName = "m_levelup01";
        }                      

        ManagerBase<UIManager>.Instance.StartFameHallAnim(fameHallCamIndex, animName);

        var fx = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_Chr_Create", GameManager.Scene.FXGroup.transform);
        fx.transform.position = this.transform.position + Vector3.up * 1.60f;
    }


    public void StartLoseAnim()
    {
        string animName = null;

        if (avatarAppearence.Gender == Gender.Female)
        {
            animName = "notallowed01";
        }
        else
        {

            animName = "notallowed01";
        }

        ManagerBase<UIManager>.Instance.StartFameHallAnim(fameHallCamIndex, animName);
    }
}
