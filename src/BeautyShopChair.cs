/*
 * An empty marker component whose only effect is to require a TraitTouchable.
 */
using UnityEngine;

[RequireComponent(typeof(TraitTouchable))]
public class BeautyShopChair : MonoBehaviour
{
}
