/*
 * Holds a shop slot's description for other code to read and set; it has no behaviour of its own.
 */
using UnityEngine;
using QuavaRix;

public class ShopDisplay : MonoBehaviour {
	public int slotNo;
	public int refId;
	public StorageType storageType;
	public ShopItemState sellingState;
	public long buyerId;
}
