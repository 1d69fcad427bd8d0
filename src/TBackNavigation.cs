using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks an object that answers the back key. The enabled ones form a stack in the order they were
/// enabled; the back key sends OnNavigateBack to the top one only, so one press closes one layer.
/// The scene's main object sits at the bottom and handles the key when nothing else is open.
/// </summary>
public class TBackNavigation : MonoBehaviour
{
	static List<TBackNavigation> stack = new List<TBackNavigation>();
	int enabledFrame;

	void OnEnable()
	{
		enabledFrame = Time.frameCount;
		stack.Remove(this);
		stack.Add(this);
	}

	void OnDisable()
	{
		stack.Remove(this);
	}

	public static void OnPressBackKey()
	{
		for (int i = stack.Count - 1; i >= 0; --i)
		{
			TBackNavigation top = stack[i];
			if (top == null || !top.gameObject.activeInHierarchy)
			{
				stack.RemoveAt(i);
				continue;
			}
			// A closed popup keeps its root active (only its view hides): the key goes to the layer under it. One
			// enabled in this frame is opening, not closed (its Start, which sets up its view, has not run yet).
			if (top.enabledFrame != Time.frameCount && top.GetComponent<WidgetBaseEx>() is WidgetBaseEx popup && !popup.IsExpanded())
				continue;
			top.SendMessage("OnNavigateBack", SendMessageOptions.DontRequireReceiver);
			return;
		}
	}
}
