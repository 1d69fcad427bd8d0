/*
 * Toggles three effect objects: ResetVfx hides all three, and ActiveVfx shows exactly those whose
 * flags are true. All three Transforms must be assigned.
 */
using UnityEngine ;

public class TraitDeliveryDragon : MonoBehaviour {

	public Transform fxIdle ;
	public Transform fxStart ;
	public Transform fxEnd ;


	public void ResetVfx() {
		fxIdle.gameObject.SetActive(false) ;
		fxStart.gameObject.SetActive(false) ;
		fxEnd.gameObject.SetActive(false) ;
	}

	public void ActiveVfx(bool idle = false, bool start = false, bool end = false) {
		fxIdle.gameObject.SetActive(idle) ;
		fxStart.gameObject.SetActive(start) ;
		fxEnd.gameObject.SetActive(end) ;
	}
}
