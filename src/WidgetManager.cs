/******************************************************************************
 *	Summoners
 *	
 *	UI management class for widgets which are attached to UIRoot
 *****************************************************************************/

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps NGUI widgets under two UI roots: a normal root and an optional overlay root. Each root
/// holds anchor objects for four panel layers and a registry of widgets keyed by string ID. Start
/// finds or instantiates both roots and maps their anchors. Widgets are loaded from Resources
/// prefabs, parented to the anchor named by their WidgetPosition component, and CreateWidget
/// records them in the root that matches the instance's layer. Lookups and destruction by ID check
/// the normal root before the overlay root. The manager also keeps one arrow widget per target, a
/// stack of widgets where only the top one is visible, and a one-second throttle on repeated
/// alerts.
/// </summary>
public class WidgetManager : ManagerBase<WidgetManager>, EventListener
{
	/// <summary>
	/// Set true at the end of Start and false in UnloadGame. While it is false, CreateWidget
	/// returns null, so ShowWidget cannot create new widgets.
	/// </summary>
	private bool widgetReady = false;
	public SceneFXState sceneFXState;

	/// <summary>
	/// Maps each target object to its single arrow widget. DestroyArrowWidgets empties it on every
	/// unload path.
	/// </summary>
	public Dictionary<GameObject, GameObject> arrowWidgets = new Dictionary<GameObject, GameObject>();
	/// <summary>
	/// Most recent system message popup spawned, kept so a following message can be merged into it
	/// instead of opening another popup.
	/// </summary>
	private SystemMessageWidget lastSysMessage = null;
	/// <summary>
	/// The alert string ID and time of the last alert actually shown, shared by both Alert
	/// overloads and AlertAt for duplicate suppression.
	/// </summary>
	private string lastWarningMessage = null;
	private DateTime lastWarningTime;

	/// <summary>
	/// Everything one UI root owns: the root, the camera found under it, one anchor map per panel
	/// keyed by WidgetAnchor, and the widgets registered by ID.
	/// </summary>
	public class UIRootData
	{
		public UIRoot uiRoot;
		public UnityEngine.Camera camera;
		public Dictionary<WidgetAnchor, GameObject> forefrontAnchors = new Dictionary<WidgetAnchor, GameObject>();
		public Dictionary<WidgetAnchor, GameObject> frontAnchors = new Dictionary<WidgetAnchor, GameObject>();
		public Dictionary<WidgetAnchor, GameObject> backAnchors = new Dictionary<WidgetAnchor, GameObject>();
		public Dictionary<WidgetAnchor, GameObject> surfaceAnchors = new Dictionary<WidgetAnchor, GameObject>();
		public Dictionary<string, GameObject> widgets = new Dictionary<string, GameObject>();
		
		/// <summary>
		/// Drops references and empties the maps without destroying any GameObject. DetectUIRoot
		/// relies on this before it re-scans anchors.
		/// </summary>
		public void Clear()
		{
			uiRoot = null;
			camera = null;
			forefrontAnchors.Clear();
			frontAnchors.Clear();
			backAnchors.Clear();
			surfaceAnchors.Clear();
			widgets.Clear();
		}
		/// <summary>
		/// Destroys every child of every mapped anchor but keeps the anchors themselves and their
		/// map entries, so the root can be reused without re-detection.
		/// </summary>
		public void DestroyChildren()
		{
			foreach (KeyValuePair<WidgetAnchor, GameObject> pair in forefrontAnchors)
				NGUITools.DestroyChildren(pair.Value.transform);

			foreach (KeyValuePair<WidgetAnchor, GameObject> pair in frontAnchors)
				NGUITools.DestroyChildren(pair.Value.transform);

			foreach (KeyValuePair<WidgetAnchor, GameObject> pair in backAnchors)
				NGUITools.DestroyChildren(pair.Value.transform);

			foreach (KeyValuePair<WidgetAnchor, GameObject> pair in surfaceAnchors)
				NGUITools.DestroyChildren(pair.Value.transform);

			// UIDragDropRoot
			if (uiRoot != null)
			{
				// Transform.Find with a plain name only matches a direct child of the root.
				Transform droppableRootTransform = uiRoot.transform.Find("DragDropRoot");
				// Children of the drag-drop root are detached to the scene root, not destroyed.
				if (droppableRootTransform != null)
					droppableRootTransform.DetachChildren();
			}
		}
	}

	/// <summary>
	/// Index into roots for the normal UI root. The overlay root uses the next slot.
	/// </summary>
	private const int UIRootNormal = 0;
	private const int UIRootOverlay = 1;
	private const string uiRootTag = "UIRoot";
	/// <summary>
	/// Anchor child names follow this pattern with the enum name, e.g. WidgetAnchor.TopLeft gives
	/// "Anchor (TopLeft)".
	/// </summary>
	private const string anchorNameFormat = "Anchor ({0})";
	/// <summary>
	/// Both slots start null. Start fills the normal slot, and the overlay slot stays null when
	/// HUDSetup has no overlay prefab.
	/// </summary>
	private UIRootData[] roots = new UIRootData[2];

	/// <summary>
	/// Navigation stack of full-screen style widgets. The push and pop methods keep only the top
	/// entry visible.
	/// </summary>
	public Stack<WidgetBase> stackWidgets = new Stack<WidgetBase>();
	
	#region ManagerBase

	public WidgetManager() { }
	
	/// <summary>
	/// Registers with the world event manager so OnMessage receives world events such as scene
	/// changes.
	/// </summary>
	public override void Awake()
	{
		// Register the message callbacks
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}
	
	/// <summary>
	/// Needs an object tagged SceneMain that carries HUDSetup. The overlay root is created once and
	/// kept across later Start calls, while the normal root is re-detected every time; only after
	/// both does CreateWidget start accepting requests.
	/// </summary>
	public override void Start()
	{
		HUDSetup hudSetup = GameObject.FindGameObjectWithTag("SceneMain").GetComponent<HUDSetup>();

		// SpawnOverlayUIRoot checks the same condition itself; this guard just skips the call.
		if (roots[UIRootOverlay] == null)
			SpawnOverlayUIRoot(hudSetup);

		DetectUIRoot(hudSetup);
		widgetReady = true;
		sceneFXState = SceneFXState.Idle;
	}
	
	/// <summary>
	/// Destroys every registered widget in both roots and empties their registries, then removes
	/// arrows. In town scenes it also clears everything parented under the anchors, which includes
	/// widgets spawned directly through SpawnWidget and never registered.
	/// </summary>
	public override void UnloadGame()
	{
		for (int i = 0; i < roots.Length; ++i)
		{
			UIRootData root = roots[i];
			if (root != null)
			{
				foreach (KeyValuePair<string, GameObject> pair in root.widgets)
					UnityEngine.GameObject.Destroy(pair.Value);

				root.widgets.Clear();
			}
		}
		DestroyArrowWidgets();

		if (GameManager.IsTownScene())
		{
			roots[UIRootNormal].DestroyChildren();
			roots[UIRootOverlay].DestroyChildren();
		}

		// Blocks CreateWidget until the next Start.
		widgetReady = false;
	}

	public bool IsReady() { return widgetReady; }

	/// <summary>
	/// Leaving an outdoor scene only removes arrows; registered widgets survive.
	/// </summary>
	public override void UnloadOutdoor()
	{
		DestroyArrowWidgets();
	}
	public override void UnloadTown()
	{
		DestroyArrowWidgets();
	}
	#endregion

	#region View Utilities

	/// <summary>
	/// Both accessors read the normal root only, never the overlay root.
	/// </summary>
	public UIRoot GetUIRoot() { return roots[UIRootNormal].uiRoot; }
	public UnityEngine.Camera GetCamera() { return roots[UIRootNormal].camera; }

	/// <summary>
	/// Get Object which has UIDragDropRoot component.
	/// For dragging widgets.
	/// </summary>
	/// <returns></returns>
	public GameObject GetUIDragRoot()
	{
		if (roots == null)
			return null;
		// Searches the normal root's hierarchy for the first UIDragDropRoot and returns its
		// GameObject, or null when there is none.
		UIDragDropRoot uiDragRoot = GetUIRoot().transform.GetComponentInChildren<UIDragDropRoot>();
		return uiDragRoot != null ? uiDragRoot.gameObject : null;
	}
	
	/// <summary>
	/// Get virtual screen width in UNITY Pixel (uPixel)
	/// </summary>
	/// <returns></returns>
	public int GetWidth() { return (roots[UIRootNormal].uiRoot.activeHeight * Screen.width + Screen.height - 1) / Screen.height; }
	
	/// <summary>
	/// Get virtual screen height in UNITY Pixel (uPixel)
	/// </summary>
	/// <returns></returns>
	public int GetHeight() { return roots[UIRootNormal].uiRoot.activeHeight; }

	/// <summary>
	/// Get device-dependant UI scale value
	/// </summary>
	/// <returns></returns>
	public float GetUIScale() { return (float)Screen.width/(float)GetWidth(); }
	
	/// <summary>
	/// Get usable rect. Except Top area.
	/// </summary>
	/// <returns></returns>
	public Rect GetSafeRect(Rect padding)
	{
		// Virtual width is activeHeight scaled by the screen aspect and rounded up, e.g.
		// activeHeight 720 on 1920x1080 gives (720*1920+1079)/1080 = 1280.
		float w = GetWidth();
		float h = GetHeight();
		// The margins aw, ah, left and bottom are all zero, so the starting rect is the whole
		// virtual screen centred on the origin, e.g. x from -640 to 640 and y from -360 to 360.
		float aw = 0.0f;
		float ah = 0.0f;
		float left = 0.0f;
		float bottom = 0.0f;
		float xMin = (-w / 2) + left;
		float yMin = (-h / 2) + bottom;
		float xMax = xMin + w - left - aw;
		float yMax = yMin + h - bottom - ah;

		// While the dialog widget is registered and active, the bottom 180 units are excluded,
		// e.g. yMin rises from -360 to -180.
		if (IsWidgetActive("Dialog Widget"))
		{
			float panelHeight = 180;
			Rect dialogRect = new Rect(-w / 2, -h / 2 + panelHeight, w, h - panelHeight);
			xMin = Mathf.Max(xMin, dialogRect.xMin);
			yMin = Mathf.Max(yMin, dialogRect.yMin);
			xMax = Mathf.Min(xMax, dialogRect.xMax);
			yMax = Mathf.Min(yMax, dialogRect.yMax);
		}

		// Only the padding's size matters: center minus xMin is half its width, so each side moves
		// inward by half the padding width or height. Rect(0,0,100,40) narrows x by 50 per side
		// and y by 20 per side.
		xMin += padding.center.x - padding.xMin;
		yMin += padding.center.y - padding.yMin;
		xMax -= padding.xMax - padding.center.x;
		yMax -= padding.yMax - padding.center.y;

		return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
	}

	/// <summary>
	/// Instantiates the overlay prefab once and places it at y=2000, apart from the normal root at
	/// y=1000. It maps the overlay's anchors before storing it, so lookups never see a half-built
	/// root.
	/// </summary>
	private void SpawnOverlayUIRoot(HUDSetup hudSetup)
	{
		if (roots[UIRootOverlay] != null)
			return;
		if (hudSetup.uiRootOverlay == null)
			return;

		UIRootData data = new UIRootData();
		data.uiRoot = UnityEngine.GameObject.Instantiate(hudSetup.uiRootOverlay).GetComponent<UIRoot>();
		data.uiRoot.name = "UI Root (Overlay)";
		data.uiRoot.transform.position = new Vector3(0.0f, 2000.0f, 0.0f);
		// Uses the first camera found under the instantiated root.
		data.camera = data.uiRoot.GetComponentInChildren<UnityEngine.Camera>();
		DetectAnchors(data);
		roots[UIRootOverlay] = data;
	}

	/// <summary>
	/// Reuses the existing UIRootData but clears it first. DetectAnchors uses Dictionary.Add, which
	/// throws on keys left over from an earlier scan.
	/// </summary>
	private void DetectUIRoot(HUDSetup hudSetup)
	{
		// Store a referent to the UIRoot for NGUI
		UIRootData data = roots[UIRootNormal];
		if (data == null)
		{
			data = new UIRootData();
			roots[UIRootNormal] = data;
		}
		else
		{
			data.Clear();
		}
		// The HUD setup is a game object with a UIRoot in it, 
		// already instantiated by the game prior to the game scene staring up
		GameObject[] rootObjects = GameObject.FindGameObjectsWithTag(uiRootTag);
		// Tagged roots on the overlay layer or inactive ones are skipped. If several qualify, the
		// last one returned wins.
		foreach (GameObject obj in rootObjects)
		{
			if (obj.activeSelf && obj.layer != LayerDef.guiOverlay)
				data.uiRoot = obj.GetComponent<UIRoot>();
		}
		
		// If there is not a HUD, instantiate one
		if (data.uiRoot == null || !data.uiRoot.gameObject.activeSelf)
		{
			// Falls back to a fresh copy of the HUDSetup prefab when no usable root exists in the
			// scene.
			data.uiRoot = UnityEngine.GameObject.Instantiate(hudSetup.uiRoot).GetComponent<UIRoot>();
			data.uiRoot.name = "UI Root";
		}
		
		if (data.uiRoot != null)
		{
			// Places the normal root at y=1000, apart from the overlay root at y=2000.
			data.uiRoot.transform.position = new Vector3(0.0f, 1000.0f, 0.0f);
			data.camera = data.uiRoot.GetComponentInChildren<UnityEngine.Camera>();
			DetectAnchors(data);
		}
	}

	/// <summary>
	/// For each of the four panel children, maps every direct child named like "Anchor (Name)" to
	/// that WidgetAnchor, skipping None. Children with other names are ignored. A missing panel
	/// leaves its map empty, and a repeated anchor name under one panel makes Add throw.
	/// </summary>
	private void DetectAnchors(UIRootData root)
	{
		System.Array anchors = System.Enum.GetValues(typeof(WidgetAnchor));

		Transform fronmostPanel = root.uiRoot.transform.Find("Panel (Forefront)");
		if (fronmostPanel != null)
		{
			foreach (Transform tr in fronmostPanel)
			{
				foreach (WidgetAnchor anchor in anchors)
				{
					if (anchor == WidgetAnchor.None)
						continue;

					if (tr.name == String.Format(anchorNameFormat, anchor))
					{
						root.forefrontAnchors.Add(anchor, tr.gameObject);
						break;
					}
				}
			}
		}
		Transform frontPanel = root.uiRoot.transform.Find("Panel (Front)");
		if (frontPanel != null)
		{
			foreach (Transform tr in frontPanel)
			{
				foreach (WidgetAnchor anchor in anchors)
				{
					if (anchor == WidgetAnchor.None)
						continue;

					if (tr.name == String.Format(anchorNameFormat, anchor))
					{
						root.frontAnchors.Add(anchor, tr.gameObject);
						break;
					}
				}
			}
		}
		Transform backPanel = root.uiRoot.transform.Find("Panel (Back)");
		if (backPanel != null)
		{
			foreach (Transform tr in backPanel)
			{
				foreach (WidgetAnchor anchor in anchors)
				{
					if (anchor == WidgetAnchor.None)
						continue;

					if (tr.name == String.Format(anchorNameFormat, anchor))
					{
						root.backAnchors.Add(anchor, tr.gameObject);
						break;
					}
				}
			}
		}

		Transform surfacePanel = root.uiRoot.transform.Find("Panel (Surface)");
		if (surfacePanel != null)
		{
			foreach (Transform tr in surfacePanel)
			{
				foreach (WidgetAnchor anchor in anchors)
				{
					if (anchor == WidgetAnchor.None)
						continue;

					if (tr.name == String.Format(anchorNameFormat, anchor))
					{
						root.surfaceAnchors.Add(anchor, tr.gameObject);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Only objects on the overlay GUI layer resolve to the overlay root; every other layer uses
	/// the normal root.
	/// </summary>
	private UIRootData GetUIRoot(int layer)
	{
		if (layer == LayerDef.guiOverlay)
			return roots[UIRootOverlay];
		return roots[UIRootNormal];
	}
	
	/// <summary>
	/// Loads from Resources under "Prefabs/Widgets/". A missing prefab is logged and yields null.
	/// </summary>
	private GameObject GetPrefab(string prefabName)
	{
		GameObject prefab = Resources.Load(String.Format("Prefabs/Widgets/{0}", prefabName), typeof(GameObject)) as GameObject;
		if (prefab == null)
			DCon.LogError("Cannot found: {0}", prefabName);
		return prefab;
	}

	/// <summary>
	/// Instantiates the prefab and parents it under the requested anchor. The result is not added
	/// to any registry.
	/// </summary>
	public GameObject SpawnWidget(GameObject widgetPrefab, PanelType panel, WidgetAnchor anchor, Vector2 offset)
	{
		GameObject widget = GameObject.Instantiate(widgetPrefab);
		if (widget)
			return AttachWidget(widget, panel, anchor, offset);
		return null;
	}

	/// <summary>
	/// Placement comes entirely from the prefab's WidgetPosition component. Without it the error is
	/// logged and nothing is instantiated.
	/// </summary>
	public GameObject SpawnWidget(string prefabName)
	{
		GameObject widgetPrefab = GetPrefab(prefabName);
		if (widgetPrefab != null)
		{
			WidgetPosition attachInfo = widgetPrefab.GetComponent<WidgetPosition>();
			if (attachInfo != null)
				return SpawnWidget(widgetPrefab, attachInfo.panel, attachInfo.anchor, attachInfo.offset);
			else
				DCon.LogError("Attach WigetPosition component in {0}", prefabName);
		}
		return null;
	}	
	/// <summary>
	/// Spawns and registers a widget under widgetID. The registry uses Dictionary.Add, so an ID
	/// already registered in the same root throws; ShowWidget avoids this by looking the ID up
	/// first.
	/// </summary>
	public GameObject CreateWidget(string widgetID, string prefabName)
	{
		if (!IsReady())
			return null;
		
		GameObject widgetObj = SpawnWidget(prefabName);
		if (widgetObj == null)
			return null;
		// Activates the instance whatever active state the prefab was saved with.
		widgetObj.SetActive(true);
		
		WidgetBase widget = widgetObj.GetComponent<WidgetBase>();
		if (widget != null) widget.widgetID = widgetID;
		
		// The registry root follows the instance's layer, which it inherits from the prefab.
		GetUIRoot(widgetObj.layer).widgets.Add(widgetID, widgetObj);
		return widgetObj;
	}

	/// <summary>
	/// The first root holding the ID decides. A registered object that was destroyed compares equal
	/// to null and counts as inactive, and activeSelf ignores whether a parent is inactive.
	/// </summary>
	public bool IsWidgetActive(string widgetID)
	{
		GameObject widget;
		for (int i = 0; i < roots.Length; ++i)
		{
			if (roots[i] != null && roots[i].widgets.TryGetValue(widgetID, out widget))
			{
				return widget != null && widget.activeSelf;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the normal root's entry when both roots register the same ID.
	/// </summary>
	public GameObject FindWidget(string widgetID)
	{
		GameObject widget;
		for (int i = 0; i < roots.Length; ++i)
		{
			if (roots[i] != null && roots[i].widgets.TryGetValue(widgetID, out widget))
			{
				return widget;
			}
		}
		return null;
	}

	/// <summary>
	/// Null when the ID is not registered or the object lacks a component of type T.
	/// </summary>
	public T GetWidget<T>(string widgetID) where T : MonoBehaviour
	{
		GameObject widget = FindWidget(widgetID);
		if (widget != null)
			return widget.GetComponent<T>();

		return null;
	}
	
	/// <summary>
	/// Uses the widget ID as the prefab name too.
	/// </summary>
	public WidgetBase ShowWidget(string widgetID)
	{
		return ShowWidget(widgetID, widgetID);
	}

	/// <summary>
	/// Calling it again with the same ID shows the existing instance instead of spawning another. A
	/// new instance is created only when none is registered.
	/// </summary>
	public WidgetBase ShowWidget(string widgetID, string prefabName)
	{
		WidgetBase widget = GetWidget<WidgetBase>(widgetID);
		if (widget == null)
		{
			GameObject widgetObj = CreateWidget(widgetID, prefabName);
			if (widgetObj == null)
			{
				DCon.LogWarning(widgetID + " widget cannot created.");
				return null;
			}
			widget = widgetObj.GetComponent<WidgetBase>();
		}
		widget.Show();		
		return widget;
	}
	
	/// <summary>
	/// Hides without unregistering, so FindWidget still returns the object and a later ShowWidget
	/// reuses it.
	/// </summary>
	public void HideWidget(string widgetID)
	{
		WidgetBase widget = GetWidget<WidgetBase>(widgetID);
		if (widget != null)
			widget.Hide();
	}
	
	/// <summary>
	/// Expand target item
	/// </summary>
	/// <param name="widgetID"></param>
	/// <param name="target"></param>
	public WidgetBaseEx ShowWidget(string widgetID, Transform target)
	{
		return ShowWidget (widgetID, target, null);
	}

	/// <summary>
	/// Works like ShowWidget for WidgetBaseEx widgets, using the ID as prefab name. The initializer
	/// runs on every call, reused instances included, and always before Expand.
	/// </summary>
	public WidgetBaseEx ShowWidget(string widgetID, Transform target, Core.Action<WidgetBaseEx> initializer)
	{
		WidgetBaseEx widget = GetWidget<WidgetBaseEx>(widgetID);
		if (widget == null)
		{
			GameObject bgObj = CreateWidget(widgetID, widgetID);
			if (bgObj == null)
			{
				DCon.LogWarning(widgetID + " widget cannot created.");
				return null;
			}
			widget = bgObj.GetComponent<WidgetBaseEx>();
		}

		if (widget != null)
		{
			if (initializer != null)
				initializer(widget);
			widget.Expand(target);
		}

		return widget;
	}

	/// <summary>
	/// A widget with WidgetBase is flagged to destroy itself and hidden, so it disappears after its
	/// hide animation. Any other object is deactivated at once and then destroyed, since Unity
	/// defers Destroy to the end of the frame.
	/// </summary>
	public void DestroyWidget(GameObject widget)
	{
		// The implicit bool conversion treats both null and already destroyed objects as false.
		if (!widget)
			return;
		WidgetBase wb = widget.GetComponent<WidgetBase>();
		if (wb != null)
		{
			wb.autoDestruct = true;
			wb.Hide();	// auto destruct after hiding animation
		}
		else
		{
			widget.SetActive(false);
			GameObject.Destroy(widget);
		}
	}
	
	/// <summary>
	/// Unregisters before destroying so the ID can be reused at once. Only the first root
	/// containing the ID is affected.
	/// </summary>
	public void DestroyWidget(string widgetID)
	{
		GameObject widget;
		for (int i = 0; i < roots.Length; ++i)
		{
			UIRootData data = roots[i];
			if (data != null && data.widgets.TryGetValue(widgetID, out widget))
			{
				data.widgets.Remove(widgetID);
				DestroyWidget(widget);
				break;
			}	
		}
	}
	
	/// <summary>
	/// Unregisters without destroying, and only when the entry is the same object as obj; the
	/// caller then owns the returned object. The name is blanked, and a mismatch in one root still
	/// lets the other root be checked.
	/// </summary>
	public GameObject ReleaseWidget(string widgetID, GameObject obj)
	{
		for (int i = 0; i < roots.Length; ++i)
		{
			UIRootData data = roots[i];
			GameObject widget;
			if (data != null && data.widgets.TryGetValue(widgetID, out widget))
			{
				if (widget == obj)
				{
					widget.name = string.Empty;
					data.widgets.Remove(widgetID);
					return widget;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// None falls back to Center. The dictionary indexer throws KeyNotFoundException when that
	/// panel lacks the anchor, and an unlisted panel type returns null.
	/// </summary>
	private GameObject GetAnchor(int layer, PanelType panel, WidgetAnchor anchor)
	{
		GameObject anchorObject = null;
		
		if (anchor == WidgetAnchor.None)
			anchor = WidgetAnchor.Center;

		UIRootData root = GetUIRoot(layer);
		switch (panel) {
		case PanelType.Forefront:
			anchorObject = root.forefrontAnchors[anchor];
			break;
		case PanelType.Front:
			anchorObject = root.frontAnchors[anchor];
			break;
		case PanelType.Back:
			anchorObject = root.backAnchors[anchor];
			break;
		case PanelType.Surface:
			anchorObject = root.surfaceAnchors[anchor];
			break;
		}
		return anchorObject;
	}
	
	/// <summary>
	/// Reparents under the anchor in the widget's own root and records the new panel and anchor on
	/// WidgetPosition. Assigning Transform.parent keeps the world position, so the local offset is
	/// not recomputed. A None anchor parents under Center but is stored as None.
	/// </summary>
	public void MoveWidgetBetweenPanels(GameObject widget, PanelType newPanel, WidgetAnchor newAnchor)
	{
		Transform newParent = GetAnchor(widget.layer, newPanel, newAnchor).transform;
		widget.transform.parent = newParent;
		
		WidgetPosition wa = widget.GetComponent<WidgetPosition>();
		if (wa != null)
		{
			wa.panel = newPanel;
			wa.anchor = newAnchor;					
		}
	}
	
	/// <summary>
	/// Parents the widget under its anchor and places it at the offset. Each offset component's
	/// sign is forced to point inward from the anchored edge, e.g. TopRight with (30, 20) or (-30,
	/// -20) both end at (-30, -20). Center keeps the offset as given, and Left forces x positive
	/// while y is left as given.
	/// </summary>
	public GameObject AttachWidget(GameObject widget, PanelType panel, WidgetAnchor anchor, Vector2 offset)
	{
		GameObject parent = GetAnchor(widget.layer, panel, anchor);
		
		if (!parent)
			return null;
		
		// Assigning parent preserves world position, so the local position is overwritten just
		// below.
		widget.transform.parent = parent.transform;		
		
		// Calculate arrangement for positioning
		Vector2 AnchorArrangement = new Vector2(0, 0);
		switch (anchor) {
		case WidgetAnchor.TopLeft:
			AnchorArrangement.x = 1;
			AnchorArrangement.y = -1;
			break;
		case WidgetAnchor.Top:
			AnchorArrangement.y = -1;
			break;
		case WidgetAnchor.TopRight:
			AnchorArrangement.x = -1;
			AnchorArrangement.y = -1;							
			break;
		case WidgetAnchor.Left:
			AnchorArrangement.x = 1;
			break;
		case WidgetAnchor.Center:
			break;
		case WidgetAnchor.Right:
			AnchorArrangement.x = -1;
			break;
		case WidgetAnchor.BottomLeft:
			AnchorArrangement.x = 1;
			AnchorArrangement.y = 1;
			break;
		case WidgetAnchor.Bottom:
			AnchorArrangement.y = 1;
			break;
		case WidgetAnchor.BottomRight:
			AnchorArrangement.x = -1;
			AnchorArrangement.y = 1;
			break;
		}				
		
		// normalize offset
		widget.transform.localPosition = new Vector3(
			AnchorArrangement.x != 0 ? Mathf.Abs(offset.x) * AnchorArrangement.x : offset.x , 
			AnchorArrangement.y != 0 ? Mathf.Abs(offset.y) * AnchorArrangement.y : offset.y, 0);
		
		// 부모의 스케일이 (1,1,1)이 아닐 경우의 문제를 피하기 위해서 로컬 스케일을 (1,1,1)으로 초기화.
		widget.transform.localScale = Vector3.one;
		
		return widget;
	}
	

	#endregion

	#region Bubble
	/// <summary>
	/// Spawns an auto-destructing speech bubble that follows the speaker. A speaker with
	/// CharacterWidgetHolder has one bubble at a time: the previous one is hidden and replaced by
	/// the new one.
	/// </summary>
	public GameObject SayBubble(GameObject speaker, string message, Pivot pivot, Vector3 offset, float timeOut, Color tintColor, Core.Action<GameObject> showHandler, Core.Action<GameObject> hideHandler)
	{
		// if text label speaking. it should be disappeared.
		CharacterWidgetHolder holder = speaker.GetComponent<CharacterWidgetHolder>();
		if (holder != null && holder.currentSpeak != null)
		{
			holder.currentSpeak.GetComponent<WidgetBase>().Hide();
			holder.currentSpeak = null;
		}
		
		// Goes through SpawnWidget, so the bubble is not registered and does not wait for IsReady.
		GameObject widgetObj = SpawnWidget("Bubble Widget");
		BubbleWidget component = widgetObj.GetComponent<BubbleWidget>();
		component.autoDestruct = true;
		component.pivot = pivot;
		component.offset = offset;
		component.attachTo = speaker != null ? speaker.transform : null;
		component.text = message;
		component.timeOut = timeOut;
		component.tintColor = tintColor;
		component.updateView = true;
		component.showHandler = showHandler;
		component.hideHandler = hideHandler;

		if (holder != null)
			holder.currentSpeak = widgetObj;

		component.Show();
		return widgetObj;
	}
	#endregion

	#region System Message popup
	/// <summary>
	/// A maintenance message is shown only when DataManager has a maintenance entry; otherwise
	/// nothing is shown and null is returned. If the last popup accepts the new text it is marked
	/// redundant and returned instead of a new popup being spawned.
	/// </summary>
	public GameObject SysMessagePopup(SystemMessageWidget.MessageType messageType, string message, float activateButtonInSec, float autoCloseInSec, Core.Action<GameObject> closeHandler)
	{
		if (messageType == SystemMessageWidget.MessageType.Maintenence)
		{
			var maintenItem = DataManager.Instance.GetMaintenance();
			if (maintenItem == null)
			{
				return null;
			}
		}

		GameObject widgetObject = null;
		// The comparison uses Unity's overloaded null check, so a popup already destroyed after
		// closing counts as null and a fresh one is spawned.
		if (lastSysMessage != null && lastSysMessage.CanAcceptMessage(message) )
		{
			lastSysMessage.SetRedundantMessage();
			widgetObject = lastSysMessage.gameObject;
		}
		else
		{
			// Expand is called first and the text, type, handler and timing fields are assigned
			// afterwards.
			widgetObject = SpawnWidget("System Message Widget");
			SystemMessageWidget widget = widgetObject.GetComponent<SystemMessageWidget>();
			widget.Expand();
			widget.autoDestruct = true;
			widget.messageType = messageType;
			widget.text = message;
			widget.hideHandler = closeHandler;
			widget.activateButtonInSec = activateButtonInSec;
			widget.autoCloseInSec = autoCloseInSec;
			lastSysMessage = widget;
		}
		return widgetObject;
	}

	#endregion

	#region CrystalPayment
	public GameObject CrystalPayment(string stringID, QuavaRix.MaterialItem item, int coin, int ruby, GOAction okHandler, GOAction cancelHandler = null, int depth = 0)
	{
		// Wraps a single item in a one-element list. A null item passes a null list instead.
		return CrystalPayment(stringID , item != null? new List<QuavaRix.MaterialItem>(){item} : null , coin , ruby , okHandler , cancelHandler , depth);
	}
	
	/// <summary>
	/// All calls share the "CrystalPayment Widget" ID, so repeated calls reconfigure the same
	/// instance.
	/// </summary>
	public GameObject CrystalPayment(string stringID, List<QuavaRix.MaterialItem> items, int coin, int ruby, GOAction okHandler, GOAction cancelHandler = null, int depth = 0)
	{
		WidgetBase widget = ShowWidget ("CrystalPayment Widget");
		if (widget == null) return null;

		UIPanel panel = widget.GetComponent<UIPanel> ();
		// A positive depth lifts the panel to depth+50, e.g. 10 gives 60. Zero or less keeps the
		// prefab's depth.
		if (panel != null && depth > 0)
		{
			panel.depth = depth + 50;
		}
		
		CrystalPaymentWidget crystalPayment = widget.GetComponent<CrystalPaymentWidget> ();
		crystalPayment.text = StringUtil.GetUIString(stringID);
		crystalPayment.okHandler = okHandler;
		crystalPayment.cancelHandler = cancelHandler;
		crystalPayment.SetNeedGoods (items, coin);
		return crystalPayment.gameObject;
	}

	/// <summary>
	/// Reuses the single registered "Crop Seed Confirm Widget" instance and overwrites its handlers
	/// and item list on each call.
	/// </summary>
	public GameObject CropSeedConfirm(string messageId, List<int> items, GOAction okHandler, GOAction cancelHandler = null)
	{
		WidgetBase widget = ShowWidget ("Crop Seed Confirm Widget");
		if (widget == null) return null;

		CropSeedConfirmWidget crystalPayment = widget.GetComponent<CropSeedConfirmWidget> ();
		crystalPayment.okHandler = okHandler;
		crystalPayment.cancelHandler = cancelHandler;
		crystalPayment.items = items;
		return crystalPayment.gameObject;
	}
	#endregion

	#region EventListener Impelements
	/// <summary>
	/// On a scene change into a town scene it shows the screen effect widget, which reuses the
	/// registered instance if one exists. It returns false for every message.
	/// </summary>
	public virtual bool OnMessage(EventBase msg)
	{
		if (msg is WorldEvent)
		{
			switch (msg.MsgType) {
				case (int)(E_WORLD_EVENT.SCENE_CHANGED):
					if (GameManager.IsTownScene ())
					{
						WidgetManager.Instance.ShowWidget("Screen Effect Widget");
					}
					break;
				default:
					break;
			}
		}
		
		return false;
	}
	#endregion
	

	#region arrowWidgets

	/// <summary>
	/// Keeps one arrow per target. widgetID is used as the prefab name only when the target has no
	/// arrow yet, and later calls retarget and expand the existing one. TFollowObject is preferred
	/// and locked to a fixed position; otherwise TFollowTransform must be present.
	/// </summary>
	public GameObject SpawnArrowWidget(string widgetID, GameObject target)
	{
		GameObject arrow;
		if (!arrowWidgets.TryGetValue(target, out arrow))
		{
			arrow = SpawnWidget(widgetID);
			arrowWidgets.Add(target, arrow);
		}
		TFollowObject comp = arrow.GetComponent<TFollowObject>();
		if (comp != null)
		{
			comp.target = target.transform;
			comp.isPositionFixed = true;
		}
		else
		{
			arrow.GetComponent<TFollowTransform>().target = target.transform;
		}
		arrow.GetComponent<WidgetBaseEx>().Expand();
		return arrow;
	}

	/// <summary>
	/// Removes the target's entry and destroys its arrow. A target with no arrow does nothing.
	/// </summary>
	public void DespawnArrowWidget(string widgetID, GameObject target)
	{
		GameObject arrow;
		arrowWidgets.TryGetValue(target, out arrow);
		arrowWidgets.Remove(target);
		if (arrow != null)
		{
			arrow.GetComponent<WidgetBaseEx>().Shrink();
			GameObject.Destroy(arrow);
		}
	}

	/// <summary>
	/// Destroys every arrow and empties the map. Each unload path calls this.
	/// </summary>
	private void DestroyArrowWidgets()
	{
		foreach (KeyValuePair<GameObject, GameObject> pair in arrowWidgets)
		{
			GameObject.Destroy(pair.Value);
		}
		arrowWidgets.Clear();
	}

	#endregion

	#region Stack Widgets

	/// <summary>
	/// Hides the current top with SetInvisible so only the new top is visible. Pushing the widget
	/// already on top returns null and leaves the stack unchanged, while deeper duplicates are not
	/// checked.
	/// </summary>
	public WidgetBase PushStackWidget(WidgetBase widget)
	{
		if (stackWidgets.Count > 0)
		{
			WidgetBase prevWidget = stackWidgets.Peek();
			if (prevWidget == widget)
				return null;
			prevWidget.SetInvisible();
		}
		stackWidgets.Push(widget);
		return widget;
	}

	/// <summary>
	/// Pops only when the widget is the current top; otherwise returns null without touching the
	/// stack.
	/// </summary>
	public WidgetBase PopStackWidget(WidgetBase widget)
	{
		if (stackWidgets.Count > 0 && stackWidgets.Peek() == widget)
			return PopStackWidget();

		return null;
	}

	/// <summary>
	/// Stack.Pop throws InvalidOperationException on an empty stack, so callers need at least one
	/// entry. The popped widget is deactivated and hidden, and the new top is made visible.
	/// </summary>
	public WidgetBase PopStackWidget()
	{
		WidgetBase stackedWidget = stackWidgets.Pop();
		stackedWidget.gameObject.SetActive(false);
		stackedWidget.Hide();

		if (stackWidgets.Count > 0)
		{
			WidgetBase topWidgetStack = stackWidgets.Peek();
			topWidgetStack.SetVisible();
		}
		return stackedWidget;
	}

	/// <summary>
	/// Marks every WidgetBaseEx on the stack dirty without changing order. With A on top of B on
	/// top of C, the list fills as [A,B,C] and pushing from the end restores C, B, A so A is top
	/// again.
	/// </summary>
	public void SetDirtyStackWidgets()
	{
		List<WidgetBase> widgetList = new List<WidgetBase>(stackWidgets.Count);
		while (stackWidgets.Count > 0)
		{
			WidgetBase widget = stackWidgets.Pop();
			if (widget is WidgetBaseEx)
			{
				(widget as WidgetBaseEx).SetDirtyView();
			}
			widgetList.Add(widget);
		}
		for (int i = widgetList.Count; i > 0; --i)
		{
			stackWidgets.Push(widgetList[i - 1]);
		}
	}

	/// <summary>
	/// True only when the widget is the sole entry on the stack.
	/// </summary>
	public bool IsBaseStackWidget(WidgetBase widget)
	{
		if (stackWidgets.Count == 1)
		{
			return stackWidgets.Peek() == widget;
		}
		return false;
	}

	/// <summary>
	/// Pops from the top down to and including the widget, or the whole stack if it is absent.
	/// Inactive entries are hidden at once, and the lowest active entry popped is pushed back and
	/// hidden with animation. For example, with A active, B inactive and C active as the target, B
	/// is hidden, C is pushed back and hidden, and A leaves the stack with no call made on it.
	/// </summary>
	public void HideStackWidgetsUntil(WidgetBase widget)
	{
		WidgetBase lastActiveWidget = null;
		Queue<WidgetBase> inactiveQueue = new Queue<WidgetBase> ();
		while (stackWidgets.Count > 0)
		{
			WidgetBase stackedWidget = stackWidgets.Peek();
			if (stackedWidget.gameObject.activeSelf)
				lastActiveWidget = stackedWidget;
			else
				inactiveQueue.Enqueue(stackedWidget);

			stackWidgets.Pop();
			if (widget == stackedWidget)
				break;
		}
		while (inactiveQueue.Count > 0)
		{
			WidgetBase inactiveWidget = inactiveQueue.Dequeue();
			inactiveWidget.Hide();
		}

		if (lastActiveWidget)
		{
			stackWidgets.Push(lastActiveWidget);
			lastActiveWidget.Hide();		// with animation
		}
	}

	#endregion

	#region Backscreen
	/// <summary>
	/// Registered as "BackscreenL2" from the "Backscreen" prefab, so repeated calls reconfigure one
	/// instance. Its collider is enabled only when there is a touch handler or the background is
	/// dimmed.
	/// </summary>
	public void ShowBackscreen(UIPanel widgetPanel, GOAction onTouch = null, bool dimBackground = true, bool backNav = false)
	{
		Backscreen backScreen = ShowWidget ("BackscreenL2", "Backscreen").GetComponent <Backscreen>();
		backScreen.onTouch = onTouch;
		backScreen.SetColliderEnabled(onTouch != null || dimBackground); 
		backScreen.dimBackground = dimBackground;
		backScreen.SetBgState ();
		backScreen.widgetPanel = widgetPanel;
	}

	/// <summary>
	/// Hides the backscreen without unregistering it, so the next ShowBackscreen reuses it.
	/// </summary>
	public void HideBackscreen()
	{
		HideWidget ("BackscreenL2");
	}	
	#endregion

	#region Alert popup

	/// <summary>
	/// Drops a repeat of the same string ID within one second of the last alert shown. The time is
	/// refreshed only when an alert is shown, so X at 0.0s shows, X at 0.5s is dropped and X at
	/// 1.2s shows.
	/// </summary>
	public void Alert(Vector3 screenPosition, AlertMessageType msgType, string stringID)
	{
		if (stringID == lastWarningMessage)
		{
			if ((DateTime.Now - lastWarningTime).TotalSeconds < 1) 
				return;	// no duplicated warning within 1 second
		}

		lastWarningMessage = stringID;
		lastWarningTime = System.DateTime.Now;

		SpawnWidget("Floating Message").GetComponent<FloatingMessage>().Play(screenPosition, msgType, stringID);
	}
	
	/// <summary>
	/// Shares the throttle state with Alert, so Alert followed by AlertAt with the same ID within a
	/// second shows only the first.
	/// </summary>
	public void AlertAt(Vector3 worldPosition, AlertMessageType msgType, string stringID)
	{ 
		if (stringID == lastWarningMessage)
		{
			if ((DateTime.Now - lastWarningTime).TotalSeconds < 1) 
				return;	// no duplicated warning within 1 second
		}
		
		lastWarningMessage = stringID;
		lastWarningTime = System.DateTime.Now;
		
		SpawnWidget("Floating Message").GetComponent<FloatingMessage>().PlayAt(worldPosition, msgType, stringID);
	}

	/// <summary>
	/// Takes raw text and is not throttled.
	/// </summary>
	public void AlertWithString(Vector3 screenPosition, AlertMessageType msgType, string message)
	{ 
		SpawnWidget("Floating Message").GetComponent<FloatingMessage>().PlayWithString(screenPosition, msgType, message);
	}
	/// <summary>
	/// Uses Vector3.zero as the screen position.
	/// </summary>
	public void AlertWithString(AlertMessageType msgType, string message)
	{ 
		AlertWithString(Vector3.zero, msgType, message);
	}

	public void Alert(AlertMessageType msgType, string stringID)
	{
		if (stringID == lastWarningMessage)
		{
			if ((DateTime.Now - lastWarningTime).TotalSeconds < 1) 
				return;	// no duplicated warning within 1 second
		}

		lastWarningMessage = stringID;
		lastWarningTime = System.DateTime.Now;
		
		SpawnWidget("Floating Message").GetComponent<FloatingMessage>().Play(msgType, stringID);
	}
	#endregion
	
	#region GuideMessage
	/// <summary>
	/// Spawns an unregistered guide message that manages its own lifetime.
	/// </summary>
	public void GuideWithString(string message, float lifetimeInSec)
	{ 
		GameObject widgetObj = SpawnWidget("Guide Message");
		GuideMessage guideMessage = widgetObj.GetComponent<GuideMessage>();
		guideMessage.PlayWithString(message, lifetimeInSec);
	}	
	#endregion

	#region SocialInfo
	/// <summary>
	/// The player's own avatar ID opens the MySocialInfo widget and any other ID opens the
	/// SocialInfo widget. The "as" cast yields null if the registered widget is of another type.
	/// </summary>
	public void ShowAvatarInfo(long avatarID, bool isConnectFromFriend = false, bool isExistBackWidget = false)
	{
		if (avatarID == DataManager.Instance.GetMyAvatarID())
		{
			MySocialInfoWidget socialInfoWidget = ShowWidget ("MySocialInfo Widget", "MySocialInfo Widget") as MySocialInfoWidget;
			socialInfoWidget.avatarID = avatarID;
			socialInfoWidget.isConnectFromFriend = isConnectFromFriend; 
			socialInfoWidget.isExistBackWidget = isExistBackWidget;
		}
		else
		{
			SocialInfoWidget socialInfoWidget = ShowWidget ("SocialInfo Widget", "SocialInfo Widget") as SocialInfoWidget;
			socialInfoWidget.avatarID = avatarID;
			socialInfoWidget.isConnectFromFriend = isConnectFromFriend; 
			socialInfoWidget.isExistBackWidget = isExistBackWidget;
		}
	}	
	#endregion
}
