/*
 * Holds only a serialized Direction choice (None, X, Y or XY); the component has no logic of its
 * own.
 */
using UnityEngine;

public class TraitPropUVAnim : MonoBehaviour 
{
    public enum Direction
    {
		None,
		X,
        Y,
        XY,
    }

    public Direction uvDirection;
}
