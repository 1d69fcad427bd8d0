/*
 * Manages a shadow effect object under the character's "_FX" child, which Awake finds or creates.
 * InitShadow spawns or destroys the shadow according to the quality setting and caches its DRT
 * child and two colliders. ShowShadow and ResetShadow then choose the indoor or outdoor variant
 * and reset its height.
 */
using Core;
using UnityEngine;

public class CharacterShadow : MonoBehaviour
{
	private Transform fxGroup;
	private GameObject fxShadow;

	private PhysicalObject physicalObject;
	private Transform drt;
	private BoxCollider meshCollider;
	private BoxCollider safeCollider;
	private bool riseHeight = false;
	private bool safeColliderInAir = false;

	public float lowY = 0.006f;
	public float highY = 0.05f;

	public float risingSpeed = 1.0f;
	public float sinkingSpeed = 0.1f;

	private bool shadowOn = false;

	private Vector3 lastPos;

	private float posChangedAt;

	private int raycastLayerMask;

	void Awake()
	{
		physicalObject = GetComponent<PhysicalObject>();
		InitFX();
	}

	private void InitFX()
	{
		fxGroup = transform.Find("_FX");
		if (fxGroup == null)
		{
			fxGroup = new GameObject("_FX").transform;
			fxGroup.parent = transform;
			fxGroup.transform.localPosition = Vector3.zero;
			fxGroup.transform.localRotation = Quaternion.identity;
		}

		raycastLayerMask = LayerDef.maskForGroundHeight;
	}

	/// <summary>
	/// Must run after Awake, because the shadow is parented under the `_FX` group. The prefab must
	/// contain DRT, MeshCollider and SafeCollider children.
	/// </summary>
	public void InitShadow()
	{
		if (GameManager.Scene.QualityController.currentSetting.enableCharacterShadow)
		{
			if (fxShadow == null)
				fxShadow = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_CharacterShadow", fxGroup);
		}
		else
		{
			Destroy(fxShadow);
			fxShadow = null;
		}

		if (fxShadow != null)
		{
			drt = fxShadow.transform.Find("DRT");

			meshCollider = drt.Find("MeshCollider").GetComponent<BoxCollider>();
			safeCollider = drt.Find("SafeCollider").GetComponent<BoxCollider>();
		}

		ShowShadow();
	}

	public void HideShadow()
	{
		if (fxShadow != null)
		{
			fxShadow.gameObject.SetActive(false);
			shadowOn = false;
		}
	}

	public void ShowShadow()
	{
		if (fxShadow != null)
		{
			fxShadow.gameObject.SetActive(true);
			ResetShadow();
			shadowOn = true;
		}
	}

	public void ResetShadow()
	{
		if (fxShadow != null)
		{
			// Exactly one variant is active, matching the physical object's current outdoor flag.
			drt.Find("Indoor").gameObject.SetActive(!physicalObject.isOutdoor);
			drt.Find("Outdoor").gameObject.SetActive(physicalObject.isOutdoor);

			// Records the real time of the reset and returns DRT to a local height of 0.02.
			posChangedAt = Time.realtimeSinceStartup;
			drt.localPosition = new Vector3(drt.localPosition.x, 0.02f, drt.localPosition.z);
		}
	}

	private bool attachToSpine;
	private Transform spineTransform;

	public void AttachToSpine()
	{
		attachToSpine = true;
		spineTransform = GOHelper.FindChildEndsWith(gameObject, "Spine").transform;
	}

	public void ReleaseFromSpine()
	{
		attachToSpine = false;
		// Expects the shadow to exist and puts it back at its group's origin.
		fxShadow.transform.localPosition = Vector3.zero;
	}
}
