/*
 * Defines action points on props where characters take positions. The base class has virtual
 * methods that return no point, no occupancy and Unknown. The single-occupant Lie version has
 * fixed front, left and right points, and the multi-slot Play version pairs start and end points.
 * Occupancy is recorded by OccupySocket and cleared by UnoccupySocket or Reset, and start-point
 * lookups skip occupied slots. IsValidPoint filters candidate points through grid walkability for
 * the current indoor or outdoor map.
 */
using UnityEngine ;
using QuavaRix ;
using Vector3 = UnityEngine.Vector3;

public class TraitPropActionPoint : MonoBehaviour {
	public enum ActionPointType {
		Unknown,
		Front,
		Left,
		Right
	}

	public TraitPropActionPoint() { }

	#region METHODS
	public virtual Transform GetStartPoint(Vector3 position) {
		return null ;
	}

	public virtual Transform GetEndPoint(CharacterBase actor, Vector3 position) {
		return null ;
	}

	public virtual Transform GetEndPoint(CharacterBase actor, PropActionPointDirection direction) {
		return null ;
	}

	public virtual PropActionPointDirection GetDirection(Transform actionPoint) {
		return PropActionPointDirection.Unknown ;
	}

	public virtual Transform GetSocketPoint(Transform actionPoint) {
		return null ;
	}

	public virtual ActionSocket FindActionSocket(Transform socketPoint) {
		return null ;
	}

	public virtual bool OccupySocket(CharacterBase actor, Transform actionPoint) {
		return false ;
	}

	public virtual void UnoccupySocket(CharacterBase actor) { }

	public virtual void Reset() { }
	#endregion

	#region HELPERS
	public virtual int GetOccupantIndex(CharacterBase actor) {
		return -1 ;
	}

	public virtual int GetOccupantCount() {
		return 0 ;
	}
	#endregion

	/// <summary>
	/// Outdoors, only the grid cell is tested. Indoors, the point's x and z offset from its cell
	/// centre is passed as well (a point 0.3 right of centre sends 0.3), so the result can depend
	/// on where the point lies inside the cell.
	/// </summary>
	protected bool IsValidPoint(Vector3 position) {
		bool isOutdoor = DataManager.Instance.IsOutdoor() ;
		GridPos gridPos = MathFunctions.GetGridPosByPhysicPos(isOutdoor, position) ;

		if(isOutdoor)
			return GridSystem.Instance.IsWalkable(isOutdoor, gridPos.gridX, gridPos.gridY) ;
		else {
			Vector3 center = MathFunctions.GetWorldPhysicPosByGridPos(isOutdoor, gridPos, position.y) ;
			return GridSystem.Instance.IsWalkable(isOutdoor, gridPos.gridX, gridPos.gridY, position.x - center.x, position.z - center.z) ;
		}
	}
}



/// <summary>
/// Single-occupant action point: one occupant slot, three candidate approach points and one socket
/// point.
/// </summary>
public class TraitPropActionPointLie : TraitPropActionPoint {
	public Transform frontPoint ;
	public Transform leftPoint ;
	public Transform rightPoint ;
	public Transform SocketPoint ;
	private CharacterBase occupant ;

	public TraitPropActionPointLie() { }

	#region METHODS
	/// <summary>
	/// Returns null while occupied; otherwise returns the nearest walkable point among front, left
	/// and right.
	/// </summary>
	public override Transform GetStartPoint(Vector3 position) {
		if( occupant != null)
			return null ;

		return GetEndPoint(null, position);
	}

	/// <summary>
	/// The actor argument is unused here. Only non-null, walkable points compete, and a tie keeps
	/// the earlier one in front, left, right order. Null is returned when none is valid. Plain
	/// distance ranks points the same way squared distance would.
	/// </summary>
	public override Transform GetEndPoint(CharacterBase actor, Vector3 position) {
		Vector3 pos = position;
		Transform actionPoint = null;
		float nearestDistance = float.MaxValue;
		if(frontPoint != null && IsValidPoint(frontPoint.position)) {
			float sqrDist = Vector3.Distance(pos, frontPoint.transform.position);
			if(sqrDist < nearestDistance) {
				nearestDistance = sqrDist;
				actionPoint = frontPoint;
			}
		}
		if(leftPoint != null && IsValidPoint(leftPoint.position)) {
			float sqrDist = Vector3.Distance(pos, leftPoint.transform.position);
			if(sqrDist < nearestDistance) {
				nearestDistance = sqrDist;
				actionPoint = leftPoint;
			}
		}
		if(rightPoint != null && IsValidPoint(rightPoint.position)) {
			float sqrDist = Vector3.Distance(pos, rightPoint.transform.position);
			if(sqrDist < nearestDistance) {
				nearestDistance = sqrDist;
				actionPoint = rightPoint;
			}
		}

		return actionPoint;
	}

	/// <summary>
	/// Maps each direction straight to its point; Unknown or any other value returns null.
	/// </summary>
	public override Transform GetEndPoint(CharacterBase actor, PropActionPointDirection direction)
	{
		switch (direction)
		{
			case PropActionPointDirection.Front:
				return frontPoint;
			case PropActionPointDirection.Left:
				return leftPoint;
			case PropActionPointDirection.Right:
				return rightPoint;
		}

		return null;
	}

	public override PropActionPointDirection GetDirection(Transform actionPoint) {
		if(frontPoint == actionPoint)
			return PropActionPointDirection.Front;
		else if(leftPoint == actionPoint)
			return PropActionPointDirection.Left;
		else if(rightPoint == actionPoint)
			return PropActionPointDirection.Right;
		else
			return PropActionPointDirection.Unknown;
	}

	public override Transform GetSocketPoint(Transform actionPoint) {
		return SocketPoint;
	}

	/// <summary>
	/// Builds a new socket from this prop's three points and the given socket point; nothing is
	/// looked up.
	/// </summary>
	public override ActionSocket FindActionSocket(Transform socketPoint) {
		return new ActionSocket() { frontPoint = this.frontPoint, leftPoint = this.leftPoint, rightPoint = this.rightPoint, SocketPoint = socketPoint};
	}

	/// <summary>
	/// The first caller wins. The action point argument is ignored, so any point claims the single
	/// slot.
	/// </summary>
	public override bool OccupySocket(CharacterBase actor, Transform actionPoint) {
		if( occupant != null)
			return false ;

		occupant = actor ;
		return true ;
	}

	/// <summary>
	/// Only the current occupant can release the slot; calls for other actors change nothing.
	/// </summary>
	public override void UnoccupySocket(CharacterBase actor) {
		if( occupant == actor){
			Reset() ;
		}
	}
	#endregion

	#region HELPERS
	public override int GetOccupantIndex(CharacterBase actor) {
		if(occupant == actor)
			return 0;

		return -1;
	}

	public override int GetOccupantCount() {
		return occupant != null ? 1 : 0;
	}

	public override void Reset() {
		occupant = null;
	}
	#endregion
}




/// <summary>
/// Multi-slot action point: each slot pairs a start and an end Transform and holds at most one
/// occupant, with occupants indexed like points.
/// </summary>
public class TraitPropActionPointPlay : TraitPropActionPoint {
	[System.Serializable]
	public class ActionPoint {
		public Transform start;
		public Transform end;
	}

	public ActionPoint[] points;

	private CharacterBase[] occupants;

	public TraitPropActionPointPlay() { }

	#region METHODS
	/// <summary>
	/// occupants is sized from points here, so points must be set before Awake; if points is null,
	/// occupants stays null and Reset returns early.
	/// </summary>
	void Awake()
	{
		if (points != null)
			occupants = new CharacterBase[points.Length];
	}

	/// <summary>
	/// Returns the nearest free start by squared distance, or null when every slot is occupied. For
	/// example, with starts at squared distances 4 and 1 and the second occupied, the first is
	/// returned.
	/// </summary>
	public override Transform GetStartPoint(Vector3 position) {
		Transform actionPoint = null;
		float nearestDistance = float.MaxValue;
		for (int i = 0;  i < points.Length; ++i) {
			// 비어있는 스타트 포인트 중에 가장 가까운 것 반환
			if (occupants[i] != null)
				continue;

			float sqrDist = Vector3.SqrMagnitude(position - points[i].start.position);
			if (sqrDist < nearestDistance) {
				nearestDistance = sqrDist;
				actionPoint = points[i].start;
			}
		}

		return actionPoint;
	}

	/// <summary>
	/// An actor that already holds a slot gets that slot's end. Otherwise the nearest end of any
	/// slot is returned, occupied or not.
	/// </summary>
	public override Transform GetEndPoint(CharacterBase actor, Vector3 position) {
		for (int i = 0; i < occupants.Length; ++i)
		{
			if (actor == occupants[i])
				return points[i].end;
		}

		Transform actionPoint = null;
		float nearestDistance = float.MaxValue;
		for (int i = 0; i < points.Length; ++i) {
			float sqrDist = Vector3.SqrMagnitude(position - points[i].end.position);
			if (sqrDist < nearestDistance) {
				nearestDistance = sqrDist;
				actionPoint = points[i].end;
			}
		}

		return actionPoint;
	}

	/// <summary>
	/// Direction is ignored; returns the end nearest the actor's position, so actor must be
	/// non-null.
	/// </summary>
	public override Transform GetEndPoint(CharacterBase actor, PropActionPointDirection direction)
	{
		Transform actionPoint = null;
		float nearestDistance = float.MaxValue;
		for (int i = 0; i < points.Length; ++i) {
			float sqrDist = Vector3.SqrMagnitude(actor.transform.position - points[i].end.position);
			if (sqrDist < nearestDistance) {
				nearestDistance = sqrDist;
				actionPoint = points[i].end;
			}
		}

		return actionPoint;
	}

	/// <summary>
	/// Every point reports Front.
	/// </summary>
	public override PropActionPointDirection GetDirection(Transform actionPoint) {
		return PropActionPointDirection.Front ;
	}

	/// <summary>
	/// Ignores the argument and returns the first free slot's start, or null when all slots are
	/// taken.
	/// </summary>
	public override Transform GetSocketPoint(Transform actionPoint) {
		for (int i = 0; i < points.Length; ++i) {
			if(occupants[i] == null)
				return points[i].start;
		}

		return null;
	}

	/// <summary>
	/// Play sockets have only a front point, which is set to the socket point itself.
	/// </summary>
	public override ActionSocket FindActionSocket(Transform socketPoint) {
		return new ActionSocket() { frontPoint = socketPoint, leftPoint = null, rightPoint = null, SocketPoint = socketPoint};
	}

	/// <summary>
	/// Only a Transform that is some slot's start can be claimed, and only while that slot is free.
	/// </summary>
	public override bool OccupySocket(CharacterBase actor, Transform actionPoint) {
		int index = -1;
		for(int i = 0; i < points.Length; ++i) {
			if(points[i].start == actionPoint) {
				index = i;
				break;
			}
		}

		if (index >= 0 && occupants[index] == null)
		{
			occupants[index] = actor;
			return true;
		}

		return false;
	}

	public override void UnoccupySocket(CharacterBase actor) {
		for(int i=0;i<occupants.Length;++i) {
			if (occupants[i] == actor)
				occupants[i] = null;
		}
	}

	/// <summary>
	/// Returns the live array, so callers see slot changes and can modify slots directly.
	/// </summary>
	public CharacterBase[] GetOccupantSlots()
	{
		return occupants;
	}
	#endregion

	#region HELPERS
	public override int GetOccupantIndex(CharacterBase actor) {
		for (int i = 0; i < occupants.Length; ++i) {
			if (actor == occupants[i])
				return i;
		}

		return -1;
	}

	public override int GetOccupantCount() {
		int count = 0;
		for (int i = 0; i < occupants.Length; ++i) {
			if (occupants[i] != null)
				count++;
		}

		return count;
	}

	/// <summary>
	/// The null check covers the case where points was unset at Awake.
	/// </summary>
	public override void Reset() {
		if (occupants == null)
			return;

		for (int i=0;i<occupants.Length;++i) {
			occupants[i] = null;
		}
	}
	#endregion
}
