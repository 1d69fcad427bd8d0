/*
 * Value struct holding one reward slot's type, id, resource name, bundle and count.
 */
using UnityEngine;
using Thrift.Collections;


public struct RewardOpenSlot
{
	public LevelUpWidget.REWARD_OPEN_TYPE slotType;
	public int refId;
	public string resourceName;
	public int bundleNumber;
	public string extName;
	public int count;
}
