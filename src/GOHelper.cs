using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers on game objects and their hierarchy: finding children and parents, layers, renderer
/// alpha and queues, colliders and bounds.
/// </summary>
public static class GOHelper
{
    /// <summary>
    /// The object's component of the type, added when it has none.
    /// </summary>
    public static T GetComponent<T>(GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    public static T GetComponent<T>(Component owner) where T : Component
    {
        return GetComponent<T>(owner.gameObject);
    }

    /// <summary>
    /// The nearest component of the type on the object or its parents, inactive ones included when
    /// asked.
    /// </summary>
    public static T GetComponentInParent<T>(GameObject go, bool includeInactive) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
            {
                continue;
            }
            T component = t.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }
        return null;
    }

    public static GameObject FindChild(GameObject go, string name)
    {
        return FindChild(go, name, false);
    }

    /// <summary>
    /// A descendant of the name (depth first), whatever the flag: the callers find bones and a rod's helpers below the
    /// direct children with it false; null when none.
    /// </summary>
    public static GameObject FindChild(GameObject go, string name, bool recursive)
    {
        foreach (Transform child in go.transform)
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = FindChild(child.gameObject, name, recursive);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The first descendant (depth first) whose name ends with the suffix.
    /// </summary>
    public static GameObject FindChildEndsWith(GameObject go, string suffix)
    {
        foreach (Transform child in go.transform)
        {
            if (child.name.EndsWith(suffix))
            {
                return child.gameObject;
            }
            GameObject found = FindChildEndsWith(child.gameObject, suffix);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Calls the action on the object and then on every descendant, parents before children.
    /// </summary>
    public static void ForeachRecursively(GameObject go, Core.Action<GameObject> action)
    {
        action(go);
        foreach (Transform child in go.transform)
        {
            ForeachRecursively(child.gameObject, action);
        }
    }

    public static void SetLayerRecursively(GameObject go, int layer)
    {
        ForeachRecursively(go, obj => obj.layer = layer);
    }

    public static void SetAs3DGUIObject(GameObject go)
    {
        go.layer = LayerDef.gui3D;
    }

    /// <summary>
    /// A behaviour counts as active when it is enabled on an object active in the hierarchy.
    /// </summary>
    public static bool IsActive(this Behaviour behaviour)
    {
        return behaviour != null && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// The object that takes touches for the given one: it or its nearest parent that is marked
    /// touchable; null when there is none.
    /// </summary>
    public static GameObject FindTouchableObject(GameObject go)
    {
        TraitTouchable touchable = GetComponentInParent<TraitTouchable>(go, true);
        return touchable != null ? touchable.gameObject : null;
    }

    /// <summary>
    /// The touchable object that the object stands on: a ray down from a little above its feet,
    /// against the mountable colliders; null when it stands on the ground.
    /// </summary>
    public static GameObject DetectBelowObject(GameObject go)
    {
        RaycastHit hit;
        if (Physics.Raycast(go.transform.position + Vector3.up * 0.5f, Vector3.down, out hit, 1f, LayerDef.maskForMountableCollision))
        {
            return FindTouchableObject(hit.collider.gameObject);
        }
        return null;
    }

    public static void DisableMoutableColliders(GameObject go)
    {
        SetMountableCollidersEnabled(go, false);
    }

    public static void EnableMoutableColliders(GameObject go)
    {
        SetMountableCollidersEnabled(go, true);
    }

    private static void SetMountableCollidersEnabled(GameObject go, bool enabled)
    {
        foreach (Collider collider in go.GetComponentsInChildren<Collider>(true))
        {
            if (((1 << collider.gameObject.layer) & LayerDef.maskForMountableCollision) != 0)
            {
                collider.enabled = enabled;
            }
        }
    }

    /// <summary>
    /// The bounds of the object's renderers, or of its colliders when it has no renderer; with
    /// neither, an empty box at the object's position.
    /// </summary>
    public static void GetBounds(GameObject go, out Bounds bounds)
    {
        bounds = new Bounds(go.transform.position, Vector3.zero);
        bool found = false;
        foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>())
        {
            if (found) bounds.Encapsulate(renderer.bounds);
            else bounds = renderer.bounds;
            found = true;
        }
        if (found)
        {
            return;
        }
        foreach (Collider collider in go.GetComponentsInChildren<Collider>())
        {
            if (found) bounds.Encapsulate(collider.bounds);
            else bounds = collider.bounds;
            found = true;
        }
    }

    /// <summary>
    /// Scales the object on the vertical axis only, as plants grow.
    /// </summary>
    public static void SetHeightScale(GameObject go, float heightScale)
    {
        Vector3 scale = go.transform.localScale;
        scale.y = heightScale;
        go.transform.localScale = scale;
    }

    /// <summary>
    /// Draws the object's materials that many steps after the opaque geometry.
    /// </summary>
    public static void SetRenderQueue(GameObject go, int queueOffset)
    {
        foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material material in renderer.materials)
            {
                material.renderQueue = GeometryQueue + queueOffset;
            }
        }
    }

    private const int GeometryQueue = 2000;
    private const int TransparentQueue = 3000;

    /// <summary>
    /// Moves the object's materials to the transparent queue (shifted by the offset) so that alpha
    /// can fade them; DisableAlpha puts them back.
    /// </summary>
    public static void EnableAlpha(GameObject go, int queueOffset = 0)
    {
        foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material material in renderer.materials)
            {
                material.renderQueue = TransparentQueue + queueOffset;
            }
        }
    }

    public static void SetAlpha(GameObject go, float alpha)
    {
        foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material material in renderer.materials)
            {
                Color color = material.color;
                color.a = alpha;
                material.color = color;
            }
        }
    }

    /// <summary>
    /// Opaque again: full alpha and the shaders' own queue.
    /// </summary>
    public static void DisableAlpha(GameObject go)
    {
        SetAlpha(go, 1f);
        foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material material in renderer.materials)
            {
                material.renderQueue = -1;
            }
        }
    }

    /// <summary>
    /// Puts the object and its descendants on the overlay layers (touchable ones stay touchable),
    /// keeping each object's layer in originalLayers for DisableOverlayRendering.
    /// </summary>
    public static void EnableOverlayRendering(GameObject go, ref List<KeyValuePair<GameObject, int>> originalLayers)
    {
        if (originalLayers == null)
        {
            originalLayers = new List<KeyValuePair<GameObject, int>>();
        }
        List<KeyValuePair<GameObject, int>> saved = originalLayers;
        ForeachRecursively(go, obj =>
        {
            saved.Add(new KeyValuePair<GameObject, int>(obj, obj.layer));
            obj.layer = ((1 << obj.layer) & LayerDef.maskForTouch) != 0 ? LayerDef.overlay_touchable : LayerDef.overlay;
        });
    }

    /// <summary>
    /// Restores the layers kept by EnableOverlayRendering and empties the list.
    /// </summary>
    public static void DisableOverlayRendering(List<KeyValuePair<GameObject, int>> originalLayers)
    {
        foreach (KeyValuePair<GameObject, int> entry in originalLayers)
        {
            if (entry.Key != null)
            {
                entry.Key.layer = entry.Value;
            }
        }
        originalLayers.Clear();
    }
}
