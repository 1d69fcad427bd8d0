/*
 * Behavior tree complex type codes that start at 9 rather than 0, so StringDictionary is 9 and
 * ActionButton is 35.
 */
using System;

namespace BehaviorTree;
public enum BComplexType
{
	StringDictionary = 9,
	Tuple,
	Logic,
	Math,
	DateTime,
	Pos,
	Grid,
	InstanceID,
	GameObject,
	WorldScene,
	Town,
	AvatarData,
	Character,
	NpcRef,
	NpcData,
	NpcManager,
	ItemRef,
	ItemObject,
	BuildingRef,
	InteriorData,
	Trigger,
	SpeakMessageEvent,
	Perception,
	GameConfig,
	Agent,
	AgentState,
	ActionButton,
}
