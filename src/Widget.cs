using UnityEngine;

/// <summary>
/// Base of every interface widget component (WidgetBase and what derives from it), the type that
/// callers hold a shown widget as.
/// </summary>
public class Widget : MonoBehaviour
{
}
