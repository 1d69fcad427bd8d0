/*
 * Subclasses GraphUpdateObject, adding only a constructor that passes its bounds straight to the
 * base constructor.
 */
using UnityEngine;

namespace Pathfinding
{
	internal class TGraphUpdateObject : GraphUpdateObject
	{
		public TGraphUpdateObject(Bounds b) : base(b)
		{
		}
	}
}
