/*
 * Component storing a root bone name and an array of bone names.
 */
using UnityEngine;

public class SkinnedMeshBones : MonoBehaviour
{
    public string rootBone;
    public string[] bones;
}
