/*
 * Supports sitting props built from socket sets; each set holds sockets, and each socket has a
 * socket point plus front, left and right approach points. Occupancy is tracked per set, not per
 * socket: occupants[i] and occupantees[i] hold the actor and the approach point it claimed in set
 * i. GetStartPoint searches only free sets for the nearest walkable approach point. OccupySocket
 * finds the set that owns that point and claims it, and the GetEndPoint overloads later find the
 * socket again through the stored approach point.
 */
using System;
using Core;
using System.Collections.Generic ;
using QuavaRix ;
using UnityEngine ;
using Vector3 = UnityEngine.Vector3;

[Serializable]
public class ActionSocketSet
{
	public List<ActionSocket> sockets;
}

[Serializable]
public class ActionSocket {
	public Transform SocketPoint;
	public Transform frontPoint;
	public Transform leftPoint;
	public Transform rightPoint;
}

public class TraitPropActionPointSit : TraitPropActionPoint {
	public List<ActionSocketSet> socketSets;
	public SitType sitType;

	private CharacterBase[] occupants;
	private Transform[] occupantees;

	public TraitPropActionPointSit() { }

	#region METHODS
	void Awake()
	{
		if(socketSets != null)
		{
			occupants = new CharacterBase[socketSets.Count];
			occupantees = new Transform[socketSets.Count];
		}
	}

	/// <summary>
	/// Linear search over every set and socket for one whose front, left or right point is the
	/// given Transform. If a Transform appears in several sockets, the first match wins. Both
	/// indices stay -1 and null is returned when nothing matches.
	/// </summary>
	ActionSocket FindActionSocket(Transform actionPoint, out int setIndex, out int localIndex)
	{
		setIndex = localIndex = -1;

		for (int i = 0; i < socketSets.Count; ++i) {
			var socketSet = socketSets[i];
			for (int j = 0; j < socketSet.sockets.Count; ++j) {
				var socket = socketSet.sockets[j];

				if (socket.frontPoint == actionPoint || socket.leftPoint == actionPoint || socket.rightPoint == actionPoint) {
					setIndex = i;
					localIndex = j;

					return socket;
				}
			}
		}

		return null;
	}

	int FindOccupantIndex(CharacterBase actor)
	{
		for (int i = 0; i < occupants.Length; ++i)
		{
			if (occupants[i] == actor)
				return i;
		}

		return -1;
	}

	/// <summary>
	/// Updates the ref arguments only when a walkable point is closer, so calling it across many
	/// sockets keeps the overall nearest point.
	/// </summary>
	void FindNearestActionPoint(ActionSocket socket, Vector3 actorPos, ref Transform nearestActionPoint, ref float nearestDistance)
	{
		if (socket.frontPoint != null && IsValidPoint(socket.frontPoint.position))
		{
			float distance = Vector3.Distance(actorPos, socket.frontPoint.transform.position);
			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				nearestActionPoint = socket.frontPoint;
			}
		}

		if (socket.leftPoint != null && IsValidPoint(socket.leftPoint.position))
		{
			float distance = Vector3.Distance(actorPos, socket.leftPoint.transform.position);
			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				nearestActionPoint = socket.leftPoint;
			}
		}

		if (socket.rightPoint != null && IsValidPoint(socket.rightPoint.position))
		{
			float distance = Vector3.Distance(actorPos, socket.rightPoint.transform.position);
			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				nearestActionPoint = socket.rightPoint;
			}
		}
	}
	#endregion

	#region METHODS
	/// <summary>
	/// Sets with an occupant are skipped entirely, so one sitter blocks every socket in that set.
	/// </summary>
	public override Transform GetStartPoint(Vector3 position)
	{
		Transform actionPoint = null;
		float nearestDistance = float.MaxValue;

		for (int i = 0; i < socketSets.Count; ++i)
		{
			if (occupants[i] != null)
				continue;

			var socketSet = socketSets[i];
			for (int j = 0; j < socketSet.sockets.Count; ++j)
			{
				FindNearestActionPoint(socketSet.sockets[j], position, ref actionPoint, ref nearestDistance);
			}
		}

		return actionPoint;
	}

	/// <summary>
	/// The actor must be a current occupant. Its stored approach point locates the socket, and the
	/// nearest walkable point of that socket is returned, which may be a different side from the
	/// one claimed.
	/// </summary>
	public override Transform GetEndPoint(CharacterBase actor, Vector3 position)
	{
		int index = FindOccupantIndex(actor);
		ActionSocket actionSocket = FindActionSocket(occupantees[index], out index, out _);

		Transform actionPoint = null;
		float nearestDistance = float.MaxValue;
		FindNearestActionPoint(actionSocket, position, ref actionPoint, ref nearestDistance);

		return actionPoint;
	}

	/// <summary>
	/// Uses the same lookup as above, then returns the requested side of the actor's socket; any
	/// other direction gives null.
	/// </summary>
	public override Transform GetEndPoint(CharacterBase actor, PropActionPointDirection direction)
	{
		int index = FindOccupantIndex(actor);
		ActionSocket actionSocket = FindActionSocket(occupantees[index], out index, out _);

		switch (direction)
		{
			case PropActionPointDirection.Front:
				return actionSocket.frontPoint;
			case PropActionPointDirection.Left:
				return actionSocket.leftPoint;
			case PropActionPointDirection.Right:
				return actionSocket.rightPoint;
		}

		return null;
	}

	/// <summary>
	/// Expects a point that belongs to some socket, then classifies it by which side of that socket
	/// it is.
	/// </summary>
	public override PropActionPointDirection GetDirection(Transform actionPoint)
	{
		ActionSocket socket = FindActionSocket(actionPoint, out _, out _);

		if (socket.frontPoint == actionPoint)
			return PropActionPointDirection.Front;
		else if (socket.leftPoint == actionPoint)
			return PropActionPointDirection.Left;
		else if (socket.rightPoint == actionPoint)
			return PropActionPointDirection.Right;

		return PropActionPointDirection.Unknown;
	}

	/// <summary>
	/// With null, returns the first socket's socket point in the first free set. Otherwise returns
	/// the socket point of the socket owning the approach point, or null when no socket owns it.
	/// </summary>
	public override Transform GetSocketPoint(Transform actionPoint)
	{
		if(actionPoint == null) {
			for (int i = 0; i < occupants.Length; ++i)
			{
				if (occupants[i] == null)
					return socketSets[i].sockets[0].SocketPoint;
			}

			return null;
		}

		int index;
		ActionSocket actionSocket = FindActionSocket(actionPoint, out index, out _);
		return actionSocket?.SocketPoint ;
	}

	/// <summary>
	/// Unlike the private overload, this matches on SocketPoint rather than on approach points; the
	/// first match across sets wins.
	/// </summary>
	public override ActionSocket FindActionSocket(Transform socketPoint) {
		for(int i = 0; i < this.socketSets.Count; ++i) {
			ActionSocket socket = this.socketSets[i].sockets.Find(obj => obj.SocketPoint == socketPoint) ;
			if(socket != null)
				return socket ;
		}

		return null ;
	}

	/// <summary>
	/// Claims the whole set containing the approach point if that set is free, and remembers the
	/// point. An unknown point yields index -1 and the call fails.
	/// </summary>
	public override bool OccupySocket(CharacterBase actor, Transform actionPoint)
	{
		int index ;
		FindActionSocket(actionPoint, out index, out _);

		if (index >= 0 && occupants[index] == null)
		{
			occupants[index] = actor;
			occupantees[index] = actionPoint;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Frees every set held by the actor, clearing both parallel arrays.
	/// </summary>
	public override void UnoccupySocket(CharacterBase actor)
	{
		for (int i=0;i<occupants.Length;++i)
		{
			if (occupants[i] == actor)
			{
				occupants[i] = null;
				occupantees[i] = null;
			}
		}
	}
	#endregion

	#region HELPERS
	public override int GetOccupantIndex(CharacterBase actor)
	{
		for (int i = 0; i < occupants.Length; ++i)
		{
			if (actor == occupants[i])
				return i;
		}

		return -1;
	}

	public override int GetOccupantCount()
	{
		int count = 0;
		for (int i = 0; i < occupants.Length; ++i)
		{
			if (occupants[i] != null)
				count++;
		}

		return count;
	}

	public override void Reset()
	{
		if (occupants == null)
			return;

		for (int i = 0; i < occupants.Length; ++i)
		{
			occupants[i] = null;
			occupantees[i] = null;
		}
	}
	#endregion
}
