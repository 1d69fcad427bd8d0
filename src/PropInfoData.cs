/*
 * Plain data holder with an identifier type, reference ID, two counts and a sort key.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class PropInfoData
{
    public IdentifierType idType;
    public int refId;
    public int possibleCount;
    public int inFieldCount;
    public int sortKey;

	public PropInfoData()
	{
	}
}
