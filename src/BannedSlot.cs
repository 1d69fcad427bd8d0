/*
 * An empty MonoBehaviour component that carries no fields or behaviour.
 */
using UnityEngine;

public class BannedSlot : MonoBehaviour
{
}
