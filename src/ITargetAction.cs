/*
 * An action button bound to a target: it reports its button id, state, inactive reason and level
 * limit, updates from input and runs. Draggable actions add start, move and release.
 */
using UnityEngine;

public interface ITargetAction
{
	ActionButtonID ButtonID { get; }
	ActionState State { get; }
	ActionInactiveReason InactiveReason { get; }
	UIContextActionButton Context { get; }
	int LevLimit { get; }

	ITargetAction New();
	ITargetActionDraggable GetDraggable();
	/// <summary>
	/// May replace both target and identity through ref before the action uses them.
	/// </summary>
	void FilterTarget(ref GameObject target, ref Identity identity);
	ActionState UpdateTarget(InputTarget inputTarget);
	void UpdateState();
	void Run();
}

public interface ITargetActionDraggable
{
	void DragStart();
	void DragMove(Transform handle);
	void DragRelease(GameObject surface);
}
