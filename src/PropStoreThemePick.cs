using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class PropStoreThemePick : MonoBehaviour 
{
    public Transform parentFX;

    /// <summary>
    /// Grades 1 to 3 choose the outfit in SetEquipPart; any other value leaves the equipment ID at
    /// 0.
    /// </summary>
    private int boxGrade = 1;
    /// <summary>
    /// The steps for each reward run from 2 to animMaxStep + 1, so 2, 3 and 4.
    /// </summary>
    private const int animMaxStep = 3;
    private int animStep = 0;
    private SetupAnimation animSetup;
    /// <summary>
    /// Each key's ID marks it in effectedIDs; each key and its value are handed together to the
    /// widget's SetNextItem.
    /// </summary>
    private Dictionary<Blueprint.ThemeShopPickSet, int> rewardItemList = new Dictionary<Blueprint.ThemeShopPickSet, int>();
    private GameObject mainUICamera;
    private EnvironmentController envController;
    
    /// <summary>
    /// IDs of pick sets whose reveal has started, so a restarted EffectPickStep skips them and goes
    /// on with the next reward.
    /// </summary>
    private List<int> effectedIDs = new List<int>();

    void Start()
    {
        envController = GameManager.Scene.EnvironmentController;
        envController.dynamicSkyEnabled = false;
        envController.ApplyEnvironment(E_SKY_STATE.Outdoor_ClearDay);
        
        transform.position = new Vector3(0, 5000, 0);
        mainUICamera = ManagerBase<WidgetManager>.Instance.GetCamera().gameObject;
        // Hidden for the whole reveal and switched back on in OnDestroy, only if it was found.
        mainUICamera.SetActive(false);

        SetEquipPart();
        StartCoroutine(EffectFirstStep());
    }

    void OnDestroy()
    {
        envController = GameManager.Scene.EnvironmentController;
        envController.dynamicSkyEnabled = true;
        // The current sky state is read again from SkyManager, replacing the fixed clear-day state
        // that Start applied.
        envController.ApplyEnvironment(ManagerBase<SkyManager>.Instance.GetCurrentSkyState());
        
        if (mainUICamera != null)
        {
            mainUICamera.SetActive(true);
        }
    }

    public void SetRewardItemList(int grade, Dictionary<Blueprint.ThemeShopPickSet, int> rewardList)
    {
        boxGrade = grade;
        rewardItemList = rewardList;
    }

    public void SetSkip()
    {
        // Skip works only while step 4 is running. It cuts that clip, the one-second pause and
        // SetFinishCurrentItem for the current reward, then restarts at step 2 with the next
        // reward not yet in effectedIDs.
        if (animStep == (animMaxStep + 1))
        {
            animStep = 2;
        }
        else
        {
            return;
        }

        StopAllCoroutines();
        StartCoroutine(EffectPickStep());
    }

    private void SetEquipPart()
    {
        // Example: grade 2 dresses the character in equipment 10007.
        var equipID = 0;
        if (boxGrade == 1)
        {
            equipID = 10006;
        }
        else if (boxGrade == 2)
        {
            equipID = 10007;
        }
        else if (boxGrade == 3)
        {
            equipID = 10008;
        }
        
        EquipParts equipParts = transform.Find("EquipParts").GetComponent<EquipParts>();
        equipParts.prefabBone = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterAnimation, -1, "Bone_human");

        // Npc record 2001 supplies the hair and skin colours and the face and hair equipment; only
        // the outfit depends on the grade.
        var defaultNpc = BlueprintStorage.Instance.Tables.Npc[2001];

        var hairColor = BlueprintStorage.Instance.Tables.HairColor[defaultNpc.HairColorID];
        equipParts.colorHair1 = hairColor.ColorR.ToUnityRGB();
        equipParts.colorHair2 = hairColor.ColorG.ToUnityRGB();
        equipParts.colorHair3 = hairColor.ColorB.ToUnityRGB();
        equipParts.colorHairRim = hairColor.RimColor.ToUnityRGB();
        equipParts.hairRimPower = hairColor.RimPower;

        var skinColor = BlueprintStorage.Instance.Tables.SkinColor[defaultNpc.SkinColorID];
        equipParts.colorSkinTint = skinColor.BaseColor.ToUnityRGB();
        equipParts.colorSkinRim = skinColor.RimColor.ToUnityRGB();
        equipParts.skinRimPower = skinColor.RimPower;

        var equipData = BlueprintStorage.Instance.Tables.Equipment[equipID];
        equipParts.prefabCloth = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterEquipment, equipData.BundleNumber, equipData.Name);

        var faceEquipData = BlueprintStorage.Instance.Tables.Equipment[defaultNpc.Face];
        equipParts.prefabFace = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterFaceParts, faceEquipData.BundleNumber, faceEquipData.Name);
        equipParts.faceBundleNumber = faceEquipData.BundleNumber;

        var hairEquipData = BlueprintStorage.Instance.Tables.Equipment[defaultNpc.Hair];
        // The hair prefab name joins the equipment name and its LinkedHairType with an underscore.
        equipParts.prefabHair = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterHairParts, hairEquipData.BundleNumber, string.Format("{0}_{1}", hairEquipData.Name, hairEquipData.LinkedHairType.ToString()));

        // Called after every prefab and colour field is set, since the colours and parts above
        // must be in place first.
        equipParts.Load();

        animSetup = equipParts.transform.GetComponent<SetupAnimation>();
        // Without SetupAnimation both clip helpers return 0, so the sequence still runs through
        // the widget calls without waiting.
        if (animSetup != null)
        {
            animSetup.animation = GOHelper.GetComponent<Animation>(equipParts.transform.Find("BONES").gameObject);
        }
    }

    IEnumerator EffectFirstStep()
    {
        // The intro clip plays only from step 0; if animStep is already past 0, the reward steps
        // start at once.
        if (animStep == 0)
        {
            animStep = 1;
            var animLength = playFirstAnim();
            yield return new WaitForSeconds(animLength);
            animStep = 2;
        }
        EffectNextSteps();
    }

    void EffectNextSteps()
    {
        StartCoroutine(EffectPickStep());
    }

    IEnumerator EffectPickStep()
    {
        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<PropThemePickWidget>("Prop Theme Pick Widget");
        // Without the widget the coroutine ends here, and FinishEffect is never reached.
        if (widget == null)
            yield break;

        float animLength = 0f;
        foreach (var pair in rewardItemList)
        {
            if (effectedIDs.Contains(pair.Key.ID))
            {
                continue;
            }
            effectedIDs.Add(pair.Key.ID);

            // One reward plays clips 2, 3 and 4, each awaited, and leaves animStep at 5. After a
            // one-second pause the widget closes the item and animStep returns to 2 for the next
            // reward.
            while (animStep <= (animMaxStep + 1))
            {
                if (animStep == 2)
                {
                    // The widget receives the reward at the first step of each reward, before that
                    // step's clip starts.
                    widget.SetNextItem(pair.Key, pair.Value);
                }
                // Specialty rewards choose the "u" clip variants at steps 2 and 4.
                animLength = playStepAnim(animStep, (pair.Key.RewardType == Blueprint.ThemeShopItemType.Specialty));
                yield return new WaitForSeconds(animLength);
                animStep++;
            }

            yield return new WaitForSeconds(1);
            widget.SetFinishCurrentItem();
            animStep = 2;
        }

        FinishEffect();
    }

    float playFirstAnim()
    {
        if (animSetup == null)
            return 0f;

        var clip = animSetup.animSet.GetClip("01");
        if (clip == null)
            return 0f;

        animSetup.playClip = clip.name;
        animSetup.ResetCrossFade();
        // Returns 0.3 s less than the clip, so a 2.0 s clip is awaited for 1.7 s and the next clip
        // is cued before this one ends.
        return clip.length - 0.3f;
    }

    float playStepAnim(int index, bool isSpecialty)
    {
        if (animSetup == null)
            return 0f;

        // Step 3 plays "03"; steps 2 and 4 get a suffix, so a specialty reward plays "02u" and
        // "04u" while any other reward plays "02n" and "04n".
        string indexClipName = index.ToString("D2");
        if ((index == 2) || (index == 4))
        {
            indexClipName += isSpecialty ? "u" : "n";
        }
        var clip = animSetup.animSet.GetClip(indexClipName);
        if (clip == null)
            return 0f;
        
        // Effects change only when the clip exists; a missing clip returns 0 before any effect or
        // widget call.
        PlayAnimEffect(indexClipName);

        animSetup.playClip = clip.name;
        animSetup.ResetCrossFade();

        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<PropThemePickWidget>("Prop Theme Pick Widget");
        if (widget != null)
        {
            // The widget gets the full clip length, not the 0.3 s shorter wait returned to the
            // caller.
            widget.EffectStep(index, clip.length);
        }

        return clip.length - 0.3f;
    }

    void FinishEffect()
    {
        // Only animStep is reset; effectedIDs keeps every ID, so a later EffectPickStep run would
        // find no rewards left and go straight here.
        animStep = 0;
        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<PropThemePickWidget>("Prop Theme Pick Widget");
        if (widget != null)
        {
            widget.ShowAllRewards(rewardItemList);
        }
    }

    void PlayAnimEffect(string clipName)
    {
        // Exactly the child named "FX_" plus the clip name is switched on and every other child
        // off; with no match, all are off.
        for (int i = 0; i < parentFX.childCount; i++)
        {
            Transform childTrans = parentFX.GetChild(i);

            if (childTrans.name == "FX_" + clipName)
            {
                childTrans.gameObject.SetActive(true);
            }
            else
            {
                childTrans.gameObject.SetActive(false);
            }
        }
    }
}
