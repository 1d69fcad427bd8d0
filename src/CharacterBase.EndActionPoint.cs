using UnityEngine;

public abstract partial class CharacterBase
{
    /// <summary>
    /// Where a character leaving a prop ends up: the given end point of the prop, or, without one,
    /// the prop's end point nearest to the character.
    /// </summary>
    public void GetEndActionPoint(TraitPropActionPoint traitActionPoint, Transform actionPoint, out Vector3 endPos, out Vector3 endEulerAngles)
    {
        Transform end = actionPoint != null ? actionPoint : traitActionPoint.GetEndPoint(this, transform.position);
        endPos = end.position;
        endEulerAngles = end.eulerAngles;
    }
}
