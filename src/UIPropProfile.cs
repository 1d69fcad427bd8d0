/*
 * Shows a helper's profile picture on a marker that follows a target, but only while the indoor or
 * outdoor state matches, and opens the avatar info when clicked. SetData sets a blank picture,
 * starts a thumbnail download that replaces it, places the DRT child and toggles its done and
 * in-progress marks. LateUpdate then repositions the marker each frame.
 */
using UnityEngine;

public class UIPropProfile : TouchableFX
{
	public MeshRenderer profile;

	private Transform target;

	private Transform drt;

	private long helperID;

	private bool isOutdoor;

	private void Awake()
	{
		// Both SetData and UpdatePosition use this child, so it must exist before either of them
		// runs.
		this.drt = base.transform.Find("DRT");
	}

	public void SetData(long helperID, Transform target, bool isOutdoor = true, bool isWait = false, bool isDoing = false)
	{
		this.SetData(helperID, target, 0f, isOutdoor, 0f, isWait, isDoing);
	}

	public void SetData(long helperID, Transform target, float height, bool isOutdoor = true, float width = 0f, bool isWait = false, bool isDoing = false)
	{
		this.helperID = helperID;
		this.target = target;
		this.isOutdoor = isOutdoor;
		this.profile.material.SetTexture("_SecondaryTex", ResourceHelper.GetMiscTexture("BlankProfile"));
		GameManager.Tools.DownloadProfileThumbnail(helperID, GOAction<Texture2D>.New(this.profile.gameObject).OnLive(delegate(Texture2D a)
		{
			// A null texture leaves the blank picture in place.
			if (a != null)
			{
				this.profile.transform.GetComponent<MeshRenderer>().material.SetTexture("_SecondaryTex", a);
			}
		}));
		this.drt.localPosition = new Vector3(width, height, 0f);
		Transform doneMarker = this.drt.FindChild("m/mm_Done");
		Transform doingMarker = this.drt.FindChild("m/mm_Ing");
		doneMarker.gameObject.SetActive(isWait);
		doingMarker.gameObject.SetActive(isDoing);
	}

	private void LateUpdate()
	{
		this.UpdatePosition();
	}

	public override void OnClick()
	{
		ManagerBase<UIManager>.Instance.ShowAvatarInfo(this.helperID);
	}

	private void UpdatePosition()
	{
		if (this.isOutdoor == ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			if (!this.drt.gameObject.activeSelf)
			{
				this.drt.gameObject.SetActive(true);
			}
			if (this.target != null)
			{
				Vector3 position = this.target.position;
				// The target's world position is written as this marker's local position.
				base.transform.localPosition = position;
			}
		}
		else if (this.drt.gameObject.activeSelf)
		{
			this.drt.gameObject.SetActive(false);
		}
	}
}
