// Stands in for NGUI's UIDrawCall: the draw call of a widget, with the material it draws with.
using UnityEngine;

public class UIDrawCall
{
	public Material dynamicMaterial = new Material((Shader)null);
}
