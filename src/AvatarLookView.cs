/*
 * Shows an avatar's appearance in the UIManager look view at the screen point of footReference and
 * lets the player spin it by dragging. The Equip child's Euler angles are saved after each drag or
 * ordinary show, restored when ShowAppearence gets ignoreReset, and cleared by HideAppearence.
 */
using UnityEngine;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;


public class AvatarLookView : MonoBehaviour
{
	public Transform footReference;
	public CharacterAppearenceData avatarAppearence;

	private Vector3 savedRoate = new Vector3();

	public void ShowAppearence(bool ignoreReset = false, float viewportSize = 1f)
	{
		if (avatarAppearence != null)
		{
			ManagerBase<UIManager>.Instance.StartAvatarLookView(avatarAppearence, ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(footReference.position), viewportSize);

			var objSocial = ManagerBase<UIManager>.Instance.socialInfoCam;
			if (objSocial != null)
			{
				var objChild = objSocial.transform.FindChild("Equip");

				if(ignoreReset)
				{
					// Set the saved absolute rotation rather than adding it to the current one.
					objChild.eulerAngles = savedRoate;
				}
				else
				{
					savedRoate = objChild.transform.eulerAngles;
				}
			}
		}
	}

	public void HideAppearence()
	{
		ManagerBase<UIManager>.Instance.StopAvatarLookView();

		savedRoate = Vector3.zero;
	}

	void OnDrag()
	{
		float x = UICamera.currentTouch.delta.x;

		var objSocial = ManagerBase<UIManager>.Instance.socialInfoCam;
		if(objSocial != null)
		{
			var objChild = objSocial.transform.FindChild("Equip");
			// The horizontal drag delta in pixels becomes degrees of rotation around the down
			// axis.
			objChild.Rotate(Vector3.down * x);

			savedRoate = objChild.transform.eulerAngles;
		}
	}
}
