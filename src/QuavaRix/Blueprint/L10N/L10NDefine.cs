/*
 * Defines ten flat records that serialize themselves through Thrift's TBase contract. Each record
 * has one key field and one to three string fields. Every property setter raises a matching flag
 * in a private Isset struct, and Write checks those flags so only assigned fields reach the wire;
 * string fields are also dropped when they are null or empty. Read walks the incoming field list
 * until the Stop marker, routes each field by its numeric ID, and skips any field whose ID or wire
 * type it does not expect. Both methods wrap their work in the protocol's recursion-depth counter
 * and restore it in a finally block.
 */
using System;

namespace QuavaRix.Blueprint.L10N
{
	/// <summary>
	/// Record with an int key at field 1 and strings at fields 2 and 3. Read and Write must agree
	/// on these IDs and wire types, because a mismatch on either side sends the value down the skip
	/// path instead of raising an error.
	/// </summary>
	public class Fish : Thrift.Protocol.TBase
	{
		/// <summary>
		/// Setting ID, even to 0, raises __isset.ID, so Write emits field 1. An instance whose ID
		/// was never assigned also reads as 0 but writes no field 1.
		/// </summary>
		[ProtoPrimaryKey]

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				__isset.ID = true;
				this._ID = value;
			}
		}


		/// <summary>
		/// Assigning null or "" still marks ExtName as set, yet Write drops it. Reading that output
		/// into a fresh Fish leaves ExtName null, not "", with its flag false.
		/// </summary>
		public string ExtName
		{
			get
			{
				return _ExtName;
			}
			set
			{
				__isset.ExtName = true;
				this._ExtName = value;
			}
		}


		public string Disc
		{
			get
			{
				return _Disc;
			}
			set
			{
				__isset.Disc = true;
				this._Disc = value;
			}
		}


		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Counts this struct against the protocol's nesting depth. The finally block undoes
			// the increment even when a read throws part-way through.
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				// Fields may arrive in any order. Each pass consumes one field header, and the
				// loop ends only at the Stop marker.
				while (true)
				{
					Thrift.Protocol.TField field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// Read never clears values or flags, so a field missing from the stream keeps
					// whatever this instance already held. If an ID appears twice, the later value
					// overwrites the earlier one through the setter.
					switch (field.ID)
					{
						case 1:
							// If field 1 arrives as a string instead of an i32, it is skipped
							// whole, leaving ID and its flag untouched. Skipping keeps the stream
							// aligned on the next field header.
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								ExtName = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								Disc = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unrecognised IDs are consumed by Skip rather than rejected, so input
						// carrying extra fields still parses.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				ip.DecrementRecursionDepth();
			}
		}

		public void Write (Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Fish");
				// One TField instance is reused for every field, with Name, Type and ID
				// overwritten before each WriteFieldBegin. Each block must set all three, or it
				// would carry over the previous field's values.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				op.WriteStructBegin(struc);
				// The int key is gated only by its flag; it has no null or empty case.
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// A string is written only when it is both flagged and non-empty. For example,
				// ExtName = "abc" writes field 2, while ExtName = "" writes nothing.
				if (__isset.ExtName && !string.IsNullOrEmpty(ExtName)) {
					field.Name = "ExtName";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(ExtName);
					op.WriteFieldEnd();
				}
				if (__isset.Disc && !string.IsNullOrEmpty(Disc)) {
					field.Name = "Disc";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(Disc);
					op.WriteFieldEnd();
				}
				// The Stop marker closes the field list, and Read's loop depends on it to
				// terminate.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// The default value of this struct is all false, so a newly built object writes only
		/// struct framing and the Stop marker.
		/// </summary>
		private struct Isset
		{
			public bool ID;
			public bool ExtName;
			public bool Disc;
		}
			
		private int _ID;
		private string _ExtName;
		private string _Disc;
		/// <summary>
		/// Flags are stored inline as a value type. Both the property setters and Read, which
		/// assigns through those setters, raise them.
		/// </summary>
		private Isset __isset;
	}

	/// <summary>
	/// Same shape as Fish without the third string: an int key at field 1 and ExtName at field 2.
	/// </summary>
	public class Furniture : Thrift.Protocol.TBase
	{
		/// <summary>
		/// Like every key here, ID is written whenever it has been assigned, including an explicit
		/// 0.
		/// </summary>
		[ProtoPrimaryKey]

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				__isset.ID = true;
				this._ID = value;
			}
		}


		public string ExtName
		{
			get
			{
				return _ExtName;
			}
			set
			{
				__isset.ExtName = true;
				this._ExtName = value;
			}
		}


		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				while (true)
				{
					Thrift.Protocol.TField field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// Only IDs 1 and 2 are claimed, so input carrying a field 3, such as Fish's
					// layout, parses here with that field skipped by the default branch.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								ExtName = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				// The counter is restored whether the loop ends normally at Stop or through an
				// exception from the protocol.
				ip.DecrementRecursionDepth();
			}
		}

		public void Write (Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Furniture");
				// The reused TField gets all three of its properties reassigned inside each
				// guarded block before it is written.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				op.WriteStructBegin(struc);
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// An unset, null or empty ExtName produces no field 2, so the output may hold only
				// field 1 and Stop.
				if (__isset.ExtName && !string.IsNullOrEmpty(ExtName)) {
					field.Name = "ExtName";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(ExtName);
					op.WriteFieldEnd();
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Two flags, one per property; Write reads both.
		/// </summary>
		private struct Isset
		{
			public bool ID;
			public bool ExtName;
		}
			
		private int _ID;
		private string _ExtName;
		private Isset __isset;
	}

	/// <summary>
	/// Field layout matches Furniture's, with the same IDs 1 and 2 and the same wire types, so each
	/// reads the other's field data. Only the name given to TStruct differs.
	/// </summary>
	public class FurnitureCollection : Thrift.Protocol.TBase
	{
		[ProtoPrimaryKey]

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				__isset.ID = true;
				this._ID = value;
			}
		}


		public string ExtName
		{
			get
			{
				return _ExtName;
			}
			set
			{
				__isset.ExtName = true;
				this._ExtName = value;
			}
		}


		/// <summary>
		/// Parsing mirrors Furniture.Read: unknown IDs and type mismatches are skipped, and prior
		/// values survive for fields that are absent.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				while (true)
				{
					Thrift.Protocol.TField field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								ExtName = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				ip.DecrementRecursionDepth();
			}
		}

		public void Write (Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FurnitureCollection");
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				op.WriteStructBegin(struc);
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// Same rule as the other string fields: the value is written only when it has been
				// assigned and is non-empty.
				if (__isset.ExtName && !string.IsNullOrEmpty(ExtName)) {
					field.Name = "ExtName";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(ExtName);
					op.WriteFieldEnd();
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		private struct Isset
		{
			public bool ID;
			public bool ExtName;
		}
			
		private int _ID;
		private string _ExtName;
		private Isset __isset;
	}

	/// <summary>
	/// Int key at field 1, Title at 2 and ImageUrl at 3, all parsed and emitted by the same
	/// flag-driven scheme as the other records.
	/// </summary>
	public class GoalAchieveEvent : Thrift.Protocol.TBase
	{
		[ProtoPrimaryKey]

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				__isset.ID = true;
				this._ID = value;
			}
		}


		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				__isset.Title = true;
				this._Title = value;
			}
		}


		public string ImageUrl
		{
			get
			{
				return _ImageUrl;
			}
			set
			{
				__isset.ImageUrl = true;
				this._ImageUrl = value;
			}
		}


		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				while (true)
				{
					Thrift.Protocol.TField field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// Dispatch uses only the numeric ID and wire type. The name carried in the
					// field header plays no part here.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								Title = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								ImageUrl = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				ip.DecrementRecursionDepth();
			}
		}

		public void Write (Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("GoalAchieveEvent");
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				op.WriteStructBegin(struc);
				// An unassigned ID is left out, so a reader would see no field 1 and keep its own
				// default.
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// Example: Title = "Win", ImageUrl = null. Write emits field 2 with "Win" and no
				// field 3, and reading that into a fresh instance leaves ImageUrl null with its
				// flag false.
				if (__isset.Title && !string.IsNullOrEmpty(Title)) {
					field.Name = "Title";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Title);
					op.WriteFieldEnd();
				}
				if (__isset.ImageUrl && !string.IsNullOrEmpty(ImageUrl)) {
					field.Name = "ImageUrl";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(ImageUrl);
					op.WriteFieldEnd();
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		private struct Isset
		{
			public bool ID;
			public bool Title;
			public bool ImageUrl;
		}
			
		private int _ID;
		private string _Title;
		private string _ImageUrl;
		private Isset __isset;
	}

	/// <summary>
	/// Same three-field layout as GoalAchieveEvent; the key is named GoalItemEventID but is still
	/// an i32 at field 1.
	/// </summary>
	public class GoalItemEvent : Thrift.Protocol.TBase
	{
		/// <summary>
		/// The setter raises the GoalItemEventID flag, which is the only gate on writing field 1.
		/// </summary>
		[ProtoPrimaryKey]

		public int GoalItemEventID
		{
			get
			{
				return _GoalItemEventID;
			}
			set
			{
				__isset.GoalItemEventID = true;
				this._GoalItemEventID = value;
			}
		}


		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				__isset.Title = true;
				this._Title = value;
			}
		}


		public string ImageUrl
		{
			get
			{
				return _ImageUrl;
			}
			set
			{
				__isset.ImageUrl = true;
				this._ImageUrl = value;
			}
		}


		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				while (true)
				{
					Thrift.Protocol.TField field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// Because Read matches on field.ID and Type and never on Name, renaming this
					// property or the "GoalItemEventID" string in Write leaves parsing of existing
					// data unchanged. Changing the numeric ID, however, would not.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								GoalItemEventID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								Title = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								ImageUrl = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				ip.DecrementRecursionDepth();
			}
		}

		public void Write (Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("GoalItemEvent");
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				op.WriteStructBegin(struc);
				if (__isset.GoalItemEventID) {
					// The field name string is set for the protocol header; the reader in this
					// file ignores it.
					field.Name = "GoalItemEventID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(GoalItemEventID);
					op.WriteFieldEnd();
				}
				if (__isset.Title && !string.IsNullOrEmpty(Title)) {
					field.Name = "Title";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Title);
					op.WriteFieldEnd();
				}
				// ImageUrl follows the same non-empty rule, so an empty URL cannot be told apart
				// from an absent one after a round trip.
				if (__isset.ImageUrl && !string.IsNullOrEmpty(ImageUrl)) {
					field.Name = "ImageUrl";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(ImageUrl);
					op.WriteFieldEnd();
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		private struct Isset
		{
			public bool GoalItemEventID;
			public bool Title;
			public bool ImageUrl;
		}
			
		private int _GoalItemEventID;
		private string _Title;
		private string _ImageUrl;
		private Isset __isset;
	}

	/// <summary>
	/// Int key plus two strings, with Description at field 3 where Fish uses Disc. The wire slots
	/// match, but the property names differ.
	/// </summary>
	public class House : Thrift.Protocol.TBase
	{
		[ProtoPrimaryKey]

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				__isset.ID = true;
				this._ID = value;
			}
		}


		public string ExtName
		{
			get
			{
				return _ExtName;
			}
			set
			{
				__isset.ExtName = true;
				this._ExtName = value;
			}
		}


		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				__isset.Description = true;
				this._Description = value;
			}
		}


		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				while (true)
				{
					Thrift.Protocol.TField field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// A field 3 of string type fills Description; any other type at ID 3 is
					// skipped.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								ExtName = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								Description = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				ip.DecrementRecursionDepth();
			}
		}

		public void Write (Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("House");
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				op.WriteStructBegin(struc);
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.ExtName && !string.IsNullOrEmpty(ExtName)) {
					field.Name = "ExtName";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(ExtName);
					op.WriteFieldEnd();
				}
				// Description is sent only when assigned and non-empty; otherwise the field list
				// closes after fields 1 and 2 or fewer.
				if (__isset.Description && !string.IsNullOrEmpty(Description)) {
					field.Name = "Description";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(Description);
					op.WriteFieldEnd();
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Flags start false and are raised only by the setters, never cleared within this type.
		/// </summary>
		private struct Isset
		{
			public bool ID;
			public bool ExtName;
			public bool Description;
		}
			
		private int _ID;
		private string _ExtName;
		private string _Description;
		private Isset __isset;
	}

	/// <summary>
	/// Laboratory's field IDs, types and flag-gated writes are identical to Livestock's, with Desc
	/// at field 3.
	/// </summary>
	public class Laboratory : Thrift.Protocol.TBase
	{
		[ProtoPrimaryKey]

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				__isset.ID = true;
				this._ID = value;
			}
		}


		public string ExtName
		{
			get
			{
				return _ExtName;
			}
			set
			{
				__isset.ExtName = true;
				this._ExtName = value;
			}
		}


		public string Desc
		{
			get
			{
				return _Desc;
			}
			set
			{
				__isset.Desc = true;
				this._Desc = value;
			}
		}


		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				while (true)
				{
					Thrift.Protocol.TField field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// Fields read here overwrite earlier values, while fields missing from the
					// stream leave them as they were.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								ExtName = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								Desc = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				ip.DecrementRecursionDepth();
			}
		}

		public void Write (Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Laboratory");
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				op.WriteStructBegin(struc);
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.ExtName && !string.IsNullOrEmpty(ExtName)) {
					field.Name = "ExtName";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(ExtName);
					op.WriteFieldEnd();
				}
				// Desc = "" is treated the same as never assigning Desc: no field 3 is written.
				if (__isset.Desc && !string.IsNullOrEmpty(Desc)) {
					field.Name = "Desc";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(Desc);
					op.WriteFieldEnd();
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		private struct Isset
		{
			public bool ID;
			public bool ExtName;
			public bool Desc;
		}
			
		private int _ID;
		private string _ExtName;
		private string _Desc;
		private Isset __isset;
	}

	/// <summary>
	/// The only four-field record, with an int level key at 1, then Title, ImageUrl and Desc at 2,
	/// 3 and 4.
	/// </summary>
	public class LevelChanceShop : Thrift.Protocol.TBase
	{
		/// <summary>
		/// The key property is LevelChanceShopLv rather than ID, but its slot is still field 1 as
		/// an i32.
		/// </summary>
		[ProtoPrimaryKey]

		public int LevelChanceShopLv
		{
			get
			{
				return _LevelChanceShopLv;
			}
			set
			{
				__isset.LevelChanceShopLv = true;
				this._LevelChanceShopLv = value;
			}
		}


		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				__isset.Title = true;
				this._Title = value;
			}
		}


		public string ImageUrl
		{
			get
			{
				return _ImageUrl;
			}
			set
			{
				__isset.ImageUrl = true;
				this._ImageUrl = value;
			}
		}


		public string Desc
		{
			get
			{
				return _Desc;
			}
			set
			{
				__isset.Desc = true;
				this._Desc = value;
			}
		}


		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				while (true)
				{
					Thrift.Protocol.TField field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// IDs 1 to 4 are handled, and anything beyond is skipped through the default
					// branch.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								LevelChanceShopLv = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								Title = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								ImageUrl = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Desc sits at ID 4 here, so Desc data at field 3 in another record's
						// layout would land in ImageUrl if read by this type, as long as its wire
						// type is string.
						case 4:
							if (field.Type == Thrift.Protocol.TType.String) {
								Desc = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				ip.DecrementRecursionDepth();
			}
		}

		public void Write (Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("LevelChanceShop");
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				op.WriteStructBegin(struc);
				// Example: LevelChanceShopLv = 5, Title = "A", ImageUrl = "", Desc = "B". Write
				// emits fields 1, 2 and 4, skips field 3, then writes Stop.
				if (__isset.LevelChanceShopLv) {
					field.Name = "LevelChanceShopLv";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(LevelChanceShopLv);
					op.WriteFieldEnd();
				}
				if (__isset.Title && !string.IsNullOrEmpty(Title)) {
					field.Name = "Title";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Title);
					op.WriteFieldEnd();
				}
				if (__isset.ImageUrl && !string.IsNullOrEmpty(ImageUrl)) {
					field.Name = "ImageUrl";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(ImageUrl);
					op.WriteFieldEnd();
				}
				// The last guarded block; WriteFieldStop follows regardless of which fields were
				// written.
				if (__isset.Desc && !string.IsNullOrEmpty(Desc)) {
					field.Name = "Desc";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteString(Desc);
					op.WriteFieldEnd();
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// One flag per property, four in total, matching the four write blocks.
		/// </summary>
		private struct Isset
		{
			public bool LevelChanceShopLv;
			public bool Title;
			public bool ImageUrl;
			public bool Desc;
		}
			
		private int _LevelChanceShopLv;
		private string _Title;
		private string _ImageUrl;
		private string _Desc;
		private Isset __isset;
	}

	/// <summary>
	/// Same layout as Laboratory: an int key at 1, ExtName at 2 and Desc at 3.
	/// </summary>
	public class Livestock : Thrift.Protocol.TBase
	{
		[ProtoPrimaryKey]

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				__isset.ID = true;
				this._ID = value;
			}
		}


		public string ExtName
		{
			get
			{
				return _ExtName;
			}
			set
			{
				__isset.ExtName = true;
				this._ExtName = value;
			}
		}


		public string Desc
		{
			get
			{
				return _Desc;
			}
			set
			{
				__isset.Desc = true;
				this._Desc = value;
			}
		}


		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				while (true)
				{
					Thrift.Protocol.TField field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// Each case first checks the wire type, so a field with the right ID but the
					// wrong encoding is consumed without assignment.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								ExtName = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								Desc = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				ip.DecrementRecursionDepth();
			}
		}

		public void Write (Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Livestock");
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				op.WriteStructBegin(struc);
				// Only the key is written without an emptiness check, since an int has no empty
				// state.
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.ExtName && !string.IsNullOrEmpty(ExtName)) {
					field.Name = "ExtName";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(ExtName);
					op.WriteFieldEnd();
				}
				if (__isset.Desc && !string.IsNullOrEmpty(Desc)) {
					field.Name = "Desc";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(Desc);
					op.WriteFieldEnd();
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Default flags are false, so Read into a new instance raises only the flags for fields
		/// actually present.
		/// </summary>
		private struct Isset
		{
			public bool ID;
			public bool ExtName;
			public bool Desc;
		}
			
		private int _ID;
		private string _ExtName;
		private string _Desc;
		private Isset __isset;
	}

	/// <summary>
	/// The only record keyed by a string: Name at field 1 and Text01 at field 2, both string-typed
	/// on the wire.
	/// </summary>
	public class LocalPushString : Thrift.Protocol.TBase
	{
		/// <summary>
		/// Unlike the int keys elsewhere, this key falls under the non-empty rule. Name = "" is
		/// marked set but never written, so a round trip leaves Name null.
		/// </summary>
		[ProtoPrimaryKey]

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				__isset.Name = true;
				this._Name = value;
			}
		}


		public string Text01
		{
			get
			{
				return _Text01;
			}
			set
			{
				__isset.Text01 = true;
				this._Text01 = value;
			}
		}


		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				while (true)
				{
					Thrift.Protocol.TField field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// Both cases expect TType.String, so a numeric field 1 here is skipped rather
					// than converted.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.String) {
								Name = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								Text01 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				ip.DecrementRecursionDepth();
			}
		}

		public void Write (Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("LocalPushString");
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				op.WriteStructBegin(struc);
				// The key is omitted when null or empty, so output may contain only Text01, or
				// only Stop.
				if (__isset.Name && !string.IsNullOrEmpty(Name)) {
					field.Name = "Name";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteString(Name);
					op.WriteFieldEnd();
				}
				// Text01 follows the same guard as the key; an empty value yields no field 2.
				if (__isset.Text01 && !string.IsNullOrEmpty(Text01)) {
					field.Name = "Text01";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Text01);
					op.WriteFieldEnd();
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Two flags match the two properties; Write consults both before writing.
		/// </summary>
		private struct Isset
		{
			public bool Name;
			public bool Text01;
		}
			
		private string _Name;
		private string _Text01;
		/// <summary>
		/// Written by the setters, which Read also goes through, so parsing a field marks it as
		/// set.
		/// </summary>
		private Isset __isset;
	}

}
