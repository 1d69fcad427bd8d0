/*
 * Base controller that owns one interior GameObject for a grid instance. Spawn builds the object
 * from the subclass's bundle number, reference id and resource name, then activates it. Despawn
 * deactivates and destroys it, keeping the Loaded and Placed flags in step. In between, the
 * controller exposes the interior's grid and edge data and forwards lighting and colour changes to
 * the InteriorObject.
 */
using UnityEngine;
using CData;

public class InteriorController : GridObjectController
{
    protected InteriorObject interiorObject;

    protected InteriorController() { }

    public InteriorController(InstanceID instanceID)
    {
        this.instanceID = instanceID;
    }

    /// <summary>
    /// Subclasses override these three values to choose which resource OnLoad creates; the base
    /// returns 0, 0 and an empty name.
    /// </summary>
    protected virtual int RefId { get { return 0; } }
    protected virtual string ResName { get { return string.Empty; } }
    protected virtual int BundleNumber { get { return 0; } }

    /// <summary>
    /// Load has to come before place, because OnPlace only activates an object that OnLoad has
    /// already created.
    /// </summary>
    public void Spawn()
    {
        OnLoad();
        OnPlace();
    }

    public void Despawn()
    {
        OnUnplace();
        OnFree();
    }

    public GameObject GetGameObject()
    {
        if (interiorObject != null)
        {
            return interiorObject.gameObject;
        }
        return null;
    }

    /// <summary>
    /// When the interior has no IndoorGrids component, this returns null with offset set to
    /// Vector2.one, so the null return is the signal and the offset means nothing.
    /// </summary>
    public GridByteData GetIndoorGridData(out Vector2 offset)
    {
        IndoorGrids grids = interiorObject.GetComponent<IndoorGrids>();
        if (grids != null)
        {
            offset = grids.offset;
            return grids.data;
        }
        offset = Vector2.one;
        return null;
    }

    public GridByteData GetIndoorEdgeData(out Vector2 offset)
    {
        IndoorEdges edges = interiorObject.GetComponent<IndoorEdges>();
        if (edges != null)
        {
            offset = edges.offset;
            return edges.data;
        }
        offset = Vector2.one;
        return null;
    }

    protected virtual void OnLoad()
    {
        GameObject interior = ResourceHelper.CreateInterior(BundleNumber, RefId, ResName, GameManager.Scene.InteriorGroup.transform);

        interiorObject = GOHelper.GetComponent<InteriorObject>(interior);

        // Copies this controller's instance id and the subclass's RefId onto the new object's
        // Identity component.
        Identity identity = GOHelper.GetComponent<Identity>(interiorObject.gameObject);
        identity.instanceID = instanceID;
        identity.refID = RefId;

        Loaded = true;
    }

    /// <summary>
    /// Destroying the object and then nulling the reference lets the null checks in OnPlace,
    /// OnUnplace and the lighting methods skip a freed object.
    /// </summary>
    protected virtual void OnFree()
    {
        if (interiorObject != null)
        {
            GameObject.Destroy(interiorObject.gameObject);
            interiorObject = null;
        }
        Loaded = false;
    }

    protected virtual void OnPlace()
    {
        if (interiorObject != null)
        {
            interiorObject.gameObject.SetActive(true);
        }
        Placed = true;
    }

    protected virtual void OnUnplace()
    {
        if (interiorObject != null)
        {
            interiorObject.gameObject.SetActive(false);
        }
        Placed = false;
    }

    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        if (interiorObject != null)
        {                
            interiorObject.ApplyLuminance(pointLightValue, glowValue);
        }
    }

    public void ApplyYardDiffuseColor(Color diffuseColor)
    {
        if (interiorObject != null)
        {
            interiorObject.ApplyYardDiffuseColor(diffuseColor);
        }
    }
}
