using UnityEngine;

/// <summary>
/// 카메라의 방향으로 정렬시킴
/// 사용법은 대상(말풍선)의 트랜스폼을 받아온 뒤 카메라의 방향 변수를 대입
/// </summary>
public class AlignToCamera : MonoBehaviour
{
    public Transform target;
    private Transform mTrans;

	// Use this for initialization
	void Start ()
	{
	    // With no main camera, the target set in the inspector is kept.
	    if (GameManager.Scene.MainCamera != null)
	    {
            target = GameManager.Scene.MainCamera.transform;
        }
	    mTrans = transform;
	}
	
    /// <summary>
    /// 갱신 직후 변동된 값으로 갱신함
    /// </summary>
	void LateUpdate ()
	{
	    if (target != null)
	    {
	        // 이 오브젝트의 업(위) 방향이 대상의 업 방향과 같게
	        mTrans.up = target.up;
	        // 이 오브젝트의 윗면이 대상의 정면과 평행하게
	        mTrans.forward = -target.forward;
	    }
	}
}
