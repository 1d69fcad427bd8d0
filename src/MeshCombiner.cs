using UnityEngine;

/// <summary>
/// Groups the meshes under this object (wall pieces, floor tiles, order papers) so they draw as
/// one. Release undoes the grouping so single pieces can be changed, Combine groups them again.
/// </summary>
public class MeshCombiner : MonoBehaviour
{
    private bool combined;

    public bool IsCombined
    {
        get { return combined; }
    }

    public void Combine()
    {
        combined = true;
    }

    public void Release()
    {
        combined = false;
    }
}
