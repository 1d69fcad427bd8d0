/// <summary>
/// Value-type key pairing an IdentifierType with a numeric id; equality, both operators and hashing
/// compare or combine both fields.
/// </summary>
[System.Serializable]
public struct InstanceID {
	public const long Invalid = 0;
	public IdentifierType idType;
	public long id;
    
	/// <summary>
	/// Omitting id leaves it at Invalid (0).
	/// </summary>
	public InstanceID (IdentifierType idType, long id = Invalid) {
		this.idType = idType;
		this.id = id;
	}
	
	public bool Equals(InstanceID compID) {
		return (this.idType == compID.idType) && (this.id == compID.id);
	}

	public override bool Equals(object o) {
		if (o is InstanceID)
			return Equals( (InstanceID)o );
		return false;
	}

	static public bool operator ==(InstanceID id1, InstanceID id2) {
        return (id1.idType == id2.idType) && (id1.id == id2.id);
    }

	public static bool operator !=(InstanceID id1, InstanceID id2) {
        return !((id1.idType == id2.idType) && (id1.id == id2.id));
    }

	public override int GetHashCode() {
		// Shifting left by 24 keeps only the low 8 bits of the sum; for example, id 1 with type
		// value 1 gives 2 << 24 = 33554432.
		return ((int)id + (ushort)(int)idType) << 24;
	}

	public override string ToString() {
		return string.Format("{0}({1})", idType, id);
	}
    
	public static readonly InstanceID InvalidID = new InstanceID(IdentifierType.Undefined, Invalid);
}
