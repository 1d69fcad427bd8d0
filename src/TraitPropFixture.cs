/*
 * Registers this object's PropGrids with the grid system and marks its cells occupied while the
 * object is enabled, and undoes both on disable. Registration waits two frames after enabling.
 * Disabling stops that pending registration before removing, so a quick enable then disable calls
 * the remove methods without a matching add.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(PropGrids))]
public class TraitPropFixture : MonoBehaviour 
{

    void OnEnable()
    {
		StartCoroutine(AddOnEnable());
    }

	IEnumerator AddOnEnable()
	{
		yield return null;
		yield return null;
        AddToGrids();
	}

    void OnDisable()
    {
		StopAllCoroutines();
        RemoveFromGrids();
    }

    public void AddToGrids()
    {
        var propGrids = GetComponent<PropGrids>();
        ManagerBase<GridSystem>.Instance.AddPropFixture(propGrids);
        ManagerBase<GridSystem>.Instance.SetOccupied(true, propGrids);
    }

    public void RemoveFromGrids()
    {
        var propGrids = GetComponent<PropGrids>();
        ManagerBase<GridSystem>.Instance.RemovePropFixture(propGrids);
        ManagerBase<GridSystem>.Instance.UnsetOccupied(true, propGrids);
    }
}
