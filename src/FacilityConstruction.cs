/*
 * Plays the construction effect for a facility and then hands control back to its controller.
 * StartDirecting runs the rise coroutine only when the object is active; otherwise it finishes at
 * once. Finishing resets the controller's build state and makes it replace its object, then
 * returns this object through ResourceHelper.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FacilityConstruction : FieldObject
{
    private int refId;
    private long ctrlId;
    private bool isAnimating;

    public void SetCtrlInfo(int refId, long ctrlId)
    {
        this.refId = refId;
        this.ctrlId = ctrlId;
    }
    
    public void StartDirecting(QuavaRix.GrSize areaSize)
    {
        // Coroutines cannot start on an inactive object, so the effect is skipped and the result
        // applied directly.
        if(gameObject.activeInHierarchy) StartCoroutine(RiseFromUnderground(areaSize));
        else EndDirecting();
    }

    private void OnEnable()
    {
        // An animation cut off by disabling the object is finished when the object is enabled
        // again.
        if(isAnimating) EndDirecting();
    }

    void EndDirecting()
    {
        FacilityController ctrl = ManagerBase<FacilityManager>.Instance.FindController(ctrlId);
        if (ctrl != null)
        {
            //건설이 끝나면 값을 초기화 시켜준다.
            ctrl.GetData().BuildState = FacilityBuildState.NONE;

            ctrl.ChangeFacilityObject();
        }

        // 필드 정보를 게임에서 바로 갱신하기 위해 로컬포지션을 초기화 한다.
        transform.Find("DRT").localPosition = Vector3.zero;

        // Runs after the controller has replaced its object, so this construction object is no
        // longer its display.
        ResourceHelper.DestroyFactory(refId, gameObject);
    }

    IEnumerator RiseFromUnderground(QuavaRix.GrSize areaSize)
    {
        GameObject fxResource = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_UnderConstruct_4b4_Doing");

        isAnimating = true;

        Transform currTarget = transform.Find("DRT");
        currTarget.localPosition = new Vector3(currTarget.localPosition.x, -1.5f, currTarget.localPosition.z);

        isAnimating = false;

        Destroy(fxResource);

        EndDirecting();

        yield break;
    }
}
