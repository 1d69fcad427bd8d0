using UnityEngine;

namespace Pathfinding
{
	/// <summary>
	/// Grid graph of the town or of an interior. With useBuiltInGridSource, a node is walkable as
	/// the GridSystem cell under it says (terrain walkable and no path obstacle; indoors, where four
	/// half-size nodes share a cell, the quarter of the cell the node lies in), instead of by
	/// physics probing.
	/// </summary>
	public class TGridGraph : GridGraph
	{
		public bool isOutdoor;
		public bool useBuiltInGridSource;

		public override void UpdateNodePositionCollision(GridNode node, int x, int z, bool resetPenalty = true)
		{
			base.UpdateNodePositionCollision(node, x, z, resetPenalty);
			if (!useBuiltInGridSource)
			{
				return;
			}

			GridSystem grids = ManagerBase<GridSystem>.Instance;
			GridPos gridPos = MathFunctions.GetGridPosByPhysicPos(isOutdoor, node.position);
			if (isOutdoor)
			{
				node.Walkable = grids.IsWalkable(true, gridPos.gridX, gridPos.gridY);
			}
			else
			{
				Vector3 cellCenter = MathFunctions.GetWorldPhysicPosByGridPos(false, gridPos, node.position.y);
				node.Walkable = grids.IsWalkable(false, gridPos.gridX, gridPos.gridY, node.position.x - cellCenter.x, node.position.z - cellCenter.z);
			}
		}
	}
}
