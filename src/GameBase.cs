/*
 * Integer-backed enums for raft state, payment payload type and pay event type, with every value
 * numbered explicitly.
 */
using Thrift.Protocol;

public enum RaftState : int
{
	None = 0,
	NoneTimeOut = 1,
	Anchored = 2,
	AnchoredTimeOut = 3,
	Arriving = 4,
	Departing = 5,
	Insert = 6,
	Restock = 7,
}

public enum PayloadPaymentType : int
{
	None = 0,
	Money = 1,
	SpecialItemEvent = 2,
	GoalItemEvent = 3,
	ChanceShop = 4,
	LevelChanceShop = 5,
}

public enum PayEventType : int
{
	AttendanceEvent = 0,
	Attendance = 1,
	/// <summary>
	/// No member takes 2, so casting 2 to PayEventType gives a value with no name.
	/// </summary>
	PaymentFirstEvent = 3,
	LuxuryItemEvent = 4,
	SpecialItemEvent = 5,
	Money_Incomming_Daily = 6,
	Money_Incomming_All = 7,
	Money_Outgoing_Daily = 8,
	Money_Outgoing_All = 9,
	CafeEvent = 10,
	GoalItemEvent = 11,
	AttendanceComebackEvent = 12,
	GoalAchieveEvent = 13,
}
