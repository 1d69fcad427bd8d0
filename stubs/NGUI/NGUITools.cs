// Stands in for NGUI's NGUITools: adding and destroying children, finding components up the hierarchy.
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;

	/// <summary>
	/// Instantiates prefab (or makes an empty object) under parent, with identity local transform and the
	/// parent's layer.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
		if (prefab != null) go.name = prefab.name;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static GameObject AddChild(GameObject parent) { return AddChild(parent, null); }

	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		// NGUI drops a leading "UI" from the type name (UILabel gives "Label"), while this stub
		// uses the full name.
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	public static void DestroyChildren(this Transform t)
	{
		while (t.childCount > 0)
		{
			Transform child = t.GetChild(0);
			child.SetParent(null);
			Object.Destroy(child.gameObject);
		}
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go == null ? null : go.GetComponentInParent<T>();
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		return trans == null ? null : trans.GetComponentInParent<T>();
	}

	public static Camera FindCameraForLayer(int layer)
	{
		UICamera uc = UICamera.FindCameraForLayer(layer);
		return uc != null ? uc.cachedCamera : null;
	}

	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) depth = Mathf.Max(depth, w.depth);
		return depth + 1;
	}

	public static Color GammaToLinearSpace(Color c)
	{
		// This stub always raises each channel to the power 2.2. NGUI converts only when the
		// project uses linear color space and otherwise returns the color unchanged.
		return new Color(Mathf.Pow(c.r, 2.2f), Mathf.Pow(c.g, 2.2f), Mathf.Pow(c.b, 2.2f), Mathf.Pow(c.a, 2.2f));
	}

	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}
