/*
 * Holds keyed text records that are read from and written to Thrift protocols. Each class keeps
 * its values in private fields and tracks which properties have been assigned in a private Isset
 * struct of flags. Read walks the incoming struct one field at a time. It assigns each recognised
 * field through its property setter, which turns that field's flag on, and skips fields with an
 * unknown ID or the wrong type. Write emits the integer key only when its flag is on, and each
 * string only when its flag is on and the string is neither null nor empty. Both methods wrap
 * their work in paired recursion-depth calls on the protocol.
 */
namespace QuavaRix.Blueprint.L10N
{


	
	/// <summary>
	/// Record with an integer key on field 1, Title on field 2 and Msg on field 3. The field
	/// numbers and wire types in Read and Write must match each other for a round trip to restore
	/// the values.
	/// </summary>
	public class Mail : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private int _ID;
		private string _Title;
		private string _Msg;
		/// <summary>
		/// One flag per property, all false on construction. Each setter turns its flag on even
		/// when it is given null, an empty string or zero, and nothing in this class turns a flag
		/// off again.
		/// </summary>
		private global::QuavaRix.Blueprint.L10N.Mail.Isset __isset;
		
		public Mail() {
		}
		
		/// <summary>
		/// Assigning 0 still sets the flag, so Write emits field 1 with value 0. An instance whose
		/// ID was never assigned writes no field 1, and a reader of that data gets ID 0 with the
		/// flag off.
		/// </summary>
		[global::ProtoBuf.ProtoPrimaryKeyAttribute]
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
		/// Assigning null or "" still marks Title as set, but Write drops it in both cases because
		/// of the emptiness check.
		/// </summary>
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
		
		public string Msg
		{
			get
			{
				return _Msg;
			}
			set
			{
				__isset.Msg = true;
				this._Msg = value;
			}
		}
		
		/// <summary>
		/// Fills this instance from the protocol's current struct without resetting it first.
		/// Properties whose field is absent keep their earlier values and flags, and if the same
		/// field ID appears twice, the later value wins.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Paired with the decrement in finally, so the protocol's depth count returns to its
			// earlier value even when a read call throws part-way through.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				// The only exit is a field whose type is Stop. Write puts that marker after the
				// last field.
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// A field 1 carrying any type other than I32 is skipped, not rejected,
							// so ID and its flag stay as they were.
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								// Assigning through the property rather than the backing field is
								// what turns on the flag that Write checks later.
								Title = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								Msg = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown IDs, such as a field 4, are skipped according to their declared
						// type, so the reader stays aligned on the start of the next field.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// Runs after every field, including skipped ones, so each ReadFieldBegin is
					// balanced by a ReadFieldEnd.
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				ip.DecrementRecursionDepth();
			}
		}
		
		/// <summary>
		/// Emits the set fields in ascending ID order, then a Stop marker, which is what ends the
		/// loop in Read.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Mail");
				op.WriteStructBegin(struc);
				// One TField instance is reused for every field. Name, Type and ID are all
				// overwritten before each WriteFieldBegin, so nothing carries over from the
				// previous field.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// Both conditions must hold for field 2 to be written. For example, Title = ""
				// turns the flag on but fails this test, so after a round trip the reader's Title
				// is null and its flag is off.
				if (!string.IsNullOrEmpty(Title))
				{
					if (__isset.Title) {
						field.Name = "Title";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 2;
						op.WriteFieldBegin(field);
						op.WriteString(Title);
						op.WriteFieldEnd();
					}
				}
				if (!string.IsNullOrEmpty(Msg))
				{
					if (__isset.Msg) {
						field.Name = "Msg";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 3;
						op.WriteFieldBegin(field);
						op.WriteString(Msg);
						op.WriteFieldEnd();
					}
				}
				// The Stop marker must come before WriteStructEnd. Without it, a reader's field
				// loop would run past the end of this struct.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		
		/// <summary>
		/// A value type stored inline in each instance, so default(Isset) has every flag false and
		/// there is no separate object to allocate.
		/// </summary>
		private struct Isset {
			public bool ID;
			public bool Title;
			public bool Msg;
		}
	}

}
namespace QuavaRix.Blueprint.L10N
{


	
	/// <summary>
	/// Record with an integer key on field 1 and ten strings on fields 2 to 11. Open is field 2,
	/// the three Action and Close pairs interleave on fields 3 to 8, and the three Complete strings
	/// follow on fields 9, 10 and 11.
	/// </summary>
	public class MainQuestString : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private int _ID;
		private string _Open;
		private string _Action1;
		private string _Action1Close;
		private string _Action2;
		private string _Action2Close;
		private string _Action3;
		private string _Action3Close;
		private string _Action1Complete;
		private string _Action2Complete;
		private string _Action3Complete;
		/// <summary>
		/// Eleven flags, one for each property. As in the other records, a flag only ever goes from
		/// false to true, through the matching setter.
		/// </summary>
		private global::QuavaRix.Blueprint.L10N.MainQuestString.Isset __isset;
		
		public MainQuestString() {
		}
		
		[global::ProtoBuf.ProtoPrimaryKeyAttribute]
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
		
		public string Open
		{
			get
			{
				return _Open;
			}
			set
			{
				__isset.Open = true;
				this._Open = value;
			}
		}
		
		public string Action1
		{
			get
			{
				return _Action1;
			}
			set
			{
				__isset.Action1 = true;
				this._Action1 = value;
			}
		}
		
		public string Action1Close
		{
			get
			{
				return _Action1Close;
			}
			set
			{
				__isset.Action1Close = true;
				this._Action1Close = value;
			}
		}
		
		public string Action2
		{
			get
			{
				return _Action2;
			}
			set
			{
				__isset.Action2 = true;
				this._Action2 = value;
			}
		}
		
		public string Action2Close
		{
			get
			{
				return _Action2Close;
			}
			set
			{
				__isset.Action2Close = true;
				this._Action2Close = value;
			}
		}
		
		public string Action3
		{
			get
			{
				return _Action3;
			}
			set
			{
				__isset.Action3 = true;
				this._Action3 = value;
			}
		}
		
		public string Action3Close
		{
			get
			{
				return _Action3Close;
			}
			set
			{
				__isset.Action3Close = true;
				this._Action3Close = value;
			}
		}
		
		public string Action1Complete
		{
			get
			{
				return _Action1Complete;
			}
			set
			{
				__isset.Action1Complete = true;
				this._Action1Complete = value;
			}
		}
		
		public string Action2Complete
		{
			get
			{
				return _Action2Complete;
			}
			set
			{
				__isset.Action2Complete = true;
				this._Action2Complete = value;
			}
		}
		
		public string Action3Complete
		{
			get
			{
				return _Action3Complete;
			}
			set
			{
				__isset.Action3Complete = true;
				this._Action3Complete = value;
			}
		}
		
		/// <summary>
		/// Same walk as in Mail, with cases 1 to 11. Any field ID outside that range, including 0
		/// or a negative ID, falls to default and is skipped.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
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
								Open = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							// For example, a field 3 sent as I32 fails this type test and is
							// skipped, so Action1 keeps whatever it held before the call.
							if (field.Type == Thrift.Protocol.TType.String) {
								Action1 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.String) {
								Action1Close = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.String) {
								Action2 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.String) {
								Action2Close = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.String) {
								Action3 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.String) {
								Action3Close = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.String) {
								Action1Complete = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.String) {
								Action2Complete = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.String) {
								Action3Complete = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Skipping by type also consumes nested containers or structs in full, so
						// an unexpected field of any shape leaves the stream positioned at the
						// next field header.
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
		
		/// <summary>
		/// Writes fields 1 to 11 in order. Strings that are null or empty are omitted entirely, so
		/// a reader with a fresh instance leaves those properties null with their flags off.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MainQuestString");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (!string.IsNullOrEmpty(Open))
				{
					if (__isset.Open) {
						field.Name = "Open";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 2;
						op.WriteFieldBegin(field);
						op.WriteString(Open);
						op.WriteFieldEnd();
					}
				}
				if (!string.IsNullOrEmpty(Action1))
				{
					if (__isset.Action1) {
						field.Name = "Action1";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 3;
						op.WriteFieldBegin(field);
						op.WriteString(Action1);
						op.WriteFieldEnd();
					}
				}
				// The Close text for Action1 goes out as field 4, straight after Action1 on field
				// 3. The matching case 4 in Read must keep the same number.
				if (!string.IsNullOrEmpty(Action1Close))
				{
					if (__isset.Action1Close) {
						field.Name = "Action1Close";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 4;
						op.WriteFieldBegin(field);
						op.WriteString(Action1Close);
						op.WriteFieldEnd();
					}
				}
				if (!string.IsNullOrEmpty(Action2))
				{
					if (__isset.Action2) {
						field.Name = "Action2";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 5;
						op.WriteFieldBegin(field);
						op.WriteString(Action2);
						op.WriteFieldEnd();
					}
				}
				if (!string.IsNullOrEmpty(Action2Close))
				{
					if (__isset.Action2Close) {
						field.Name = "Action2Close";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 6;
						op.WriteFieldBegin(field);
						op.WriteString(Action2Close);
						op.WriteFieldEnd();
					}
				}
				if (!string.IsNullOrEmpty(Action3))
				{
					if (__isset.Action3) {
						field.Name = "Action3";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 7;
						op.WriteFieldBegin(field);
						op.WriteString(Action3);
						op.WriteFieldEnd();
					}
				}
				if (!string.IsNullOrEmpty(Action3Close))
				{
					if (__isset.Action3Close) {
						field.Name = "Action3Close";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 8;
						op.WriteFieldBegin(field);
						op.WriteString(Action3Close);
						op.WriteFieldEnd();
					}
				}
				// The Complete strings use IDs 9 to 11, after all three Action and Close pairs, so
				// their numbers do not follow the pairs they relate to. Change them only together
				// with cases 9 to 11 in Read.
				if (!string.IsNullOrEmpty(Action1Complete))
				{
					if (__isset.Action1Complete) {
						field.Name = "Action1Complete";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 9;
						op.WriteFieldBegin(field);
						op.WriteString(Action1Complete);
						op.WriteFieldEnd();
					}
				}
				if (!string.IsNullOrEmpty(Action2Complete))
				{
					if (__isset.Action2Complete) {
						field.Name = "Action2Complete";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 10;
						op.WriteFieldBegin(field);
						op.WriteString(Action2Complete);
						op.WriteFieldEnd();
					}
				}
				if (!string.IsNullOrEmpty(Action3Complete))
				{
					if (__isset.Action3Complete) {
						field.Name = "Action3Complete";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 11;
						op.WriteFieldBegin(field);
						op.WriteString(Action3Complete);
						op.WriteFieldEnd();
					}
				}
				// Ends the field list so that Read's loop, which exits only on a Stop field,
				// terminates at this struct.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		
		private struct Isset {
			public bool ID;
			public bool Open;
			public bool Action1;
			public bool Action1Close;
			public bool Action2;
			public bool Action2Close;
			public bool Action3;
			public bool Action3Close;
			public bool Action1Complete;
			public bool Action2Complete;
			public bool Action3Complete;
		}
	}

}
namespace QuavaRix.Blueprint.L10N
{


	
	/// <summary>
	/// Record with an integer key on field 1 and a single string, ImageUrl, on field 2. It uses the
	/// same flag-gated read and write scheme as Mail.
	/// </summary>
	public class MoneyAccumulationEvent : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private int _ID;
		private string _ImageUrl;
		private global::QuavaRix.Blueprint.L10N.MoneyAccumulationEvent.Isset __isset;
		
		public MoneyAccumulationEvent() {
		}
		
		[global::ProtoBuf.ProtoPrimaryKeyAttribute]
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
		
		/// <summary>
		/// Reads fields 1 and 2 and skips every other field ID. Values not present in the stream
		/// keep whatever this instance already held.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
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
		
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MoneyAccumulationEvent");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// ImageUrl is written only when it is non-empty and was assigned through its
				// setter, so an empty value comes back as null.
				if (!string.IsNullOrEmpty(ImageUrl))
				{
					if (__isset.ImageUrl) {
						field.Name = "ImageUrl";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 2;
						op.WriteFieldBegin(field);
						op.WriteString(ImageUrl);
						op.WriteFieldEnd();
					}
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
		/// The two flags map one-to-one to fields 1 and 2 in Write.
		/// </summary>
		private struct Isset {
			public bool ID;
			public bool ImageUrl;
		}
	}

}
namespace QuavaRix.Blueprint.L10N
{


	
	/// <summary>
	/// Record with an integer key on field 1, ExtName on field 2 and Description on field 3, using
	/// the same flag-gated scheme.
	/// </summary>
	public class Npc : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private int _ID;
		private string _ExtName;
		private string _Description;
		private global::QuavaRix.Blueprint.L10N.Npc.Isset __isset;
		
		public Npc() {
		}
		
		[global::ProtoBuf.ProtoPrimaryKeyAttribute]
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
		
		/// <summary>
		/// Cases 1 to 3 match the IDs used in Write. A field sent with the right ID but the wrong
		/// type is skipped, leaving the property untouched.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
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
		
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Npc");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (!string.IsNullOrEmpty(ExtName))
				{
					if (__isset.ExtName) {
						field.Name = "ExtName";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 2;
						op.WriteFieldBegin(field);
						op.WriteString(ExtName);
						op.WriteFieldEnd();
					}
				}
				// Description follows the same rule as ExtName: a null or empty value is left out,
				// even though assigning it turned the flag on.
				if (!string.IsNullOrEmpty(Description))
				{
					if (__isset.Description) {
						field.Name = "Description";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 3;
						op.WriteFieldBegin(field);
						op.WriteString(Description);
						op.WriteFieldEnd();
					}
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		
		private struct Isset {
			public bool ID;
			public bool ExtName;
			public bool Description;
		}
	}

}
namespace QuavaRix.Blueprint.L10N
{


	
	/// <summary>
	/// Same field layout as MoneyAccumulationEvent, with an integer key on field 1 and ImageUrl on
	/// field 2. Only the struct name passed to WriteStructBegin differs.
	/// </summary>
	public class PaymentFirstEvent : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private int _ID;
		private string _ImageUrl;
		private global::QuavaRix.Blueprint.L10N.PaymentFirstEvent.Isset __isset;
		
		public PaymentFirstEvent() {
		}
		
		[global::ProtoBuf.ProtoPrimaryKeyAttribute]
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
		
		/// <summary>
		/// Fills only fields 1 and 2, and calling it twice on the same instance overlays the second
		/// stream onto the first.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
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
		
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PaymentFirstEvent");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// With ImageUrl = "", nothing is written for field 2, so the reader keeps its own
				// prior value rather than receiving an empty string.
				if (!string.IsNullOrEmpty(ImageUrl))
				{
					if (__isset.ImageUrl) {
						field.Name = "ImageUrl";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 2;
						op.WriteFieldBegin(field);
						op.WriteString(ImageUrl);
						op.WriteFieldEnd();
					}
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		
		private struct Isset {
			public bool ID;
			public bool ImageUrl;
		}
	}

}
namespace QuavaRix.Blueprint.L10N
{


	
	/// <summary>
	/// Record with an integer key on field 1 and one string, Desc, on field 2, using the same
	/// flag-gated scheme.
	/// </summary>
	public class Posy : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private int _ID;
		private string _Desc;
		private global::QuavaRix.Blueprint.L10N.Posy.Isset __isset;
		
		public Posy() {
		}
		
		[global::ProtoBuf.ProtoPrimaryKeyAttribute]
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
		
		/// <summary>
		/// Any field other than 1 (I32) or 2 (String) is skipped, so extra fields in the stream do
		/// not cause an error.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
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
		
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Posy");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// Desc is emitted only when non-empty. A record whose ID was never assigned and
				// whose Desc is empty writes nothing but the Stop marker.
				if (!string.IsNullOrEmpty(Desc))
				{
					if (__isset.Desc) {
						field.Name = "Desc";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 2;
						op.WriteFieldBegin(field);
						op.WriteString(Desc);
						op.WriteFieldEnd();
					}
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		
		private struct Isset {
			public bool ID;
			public bool Desc;
		}
	}

}
namespace QuavaRix.Blueprint.L10N
{


	
	/// <summary>
	/// Record whose key on field 1 is a PushStringType enum rather than an int, paired with a Text
	/// string on field 2.
	/// </summary>
	public class PushString : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		/// <summary>
		/// Stored as the enum type, but it crosses the wire as a 32-bit integer in both Read and
		/// Write.
		/// </summary>
		private global::QuavaRix.Blueprint.PushStringType _ID;
		private string _Text;
		private global::QuavaRix.Blueprint.L10N.PushString.Isset __isset;
		
		public PushString() {
		}
		
		[global::ProtoBuf.ProtoPrimaryKeyAttribute]
		public global::QuavaRix.Blueprint.PushStringType ID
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
		
		public string Text
		{
			get
			{
				return _Text;
			}
			set
			{
				__isset.Text = true;
				this._Text = value;
			}
		}
		
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The cast does not check that the integer names a defined
								// PushStringType member, so an unmatched value such as 999 is
								// stored unchanged.
								ID = (global::QuavaRix.Blueprint.PushStringType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								Text = ip.ReadString();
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
		
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PushString");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					// Writes the enum's numeric value through an int cast, which matches WriteI32
					// and the I32 type declared for field 1 above.
					op.WriteI32((int)ID);
					op.WriteFieldEnd();
				}
				// Text follows the usual rule: it must be non-empty and assigned through its
				// setter before it is written as field 2.
				if (!string.IsNullOrEmpty(Text))
				{
					if (__isset.Text) {
						field.Name = "Text";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 2;
						op.WriteFieldBegin(field);
						op.WriteString(Text);
						op.WriteFieldEnd();
					}
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		
		private struct Isset {
			public bool ID;
			public bool Text;
		}
	}

}
namespace QuavaRix.Blueprint.L10N
{


	
	/// <summary>
	/// Record with an integer key on field 1 and five strings: Name on 2, QuestDesc on 3, Desc on
	/// 4, Desc2 on 5 and Desc3 on 6.
	/// </summary>
	public class QuestGuide : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private int _ID;
		private string _Name;
		private string _QuestDesc;
		private string _Desc;
		private string _Desc2;
		private string _Desc3;
		private global::QuavaRix.Blueprint.L10N.QuestGuide.Isset __isset;
		
		public QuestGuide() {
		}
		
		[global::ProtoBuf.ProtoPrimaryKeyAttribute]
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
		
		public string QuestDesc
		{
			get
			{
				return _QuestDesc;
			}
			set
			{
				__isset.QuestDesc = true;
				this._QuestDesc = value;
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
		
		public string Desc2
		{
			get
			{
				return _Desc2;
			}
			set
			{
				__isset.Desc2 = true;
				this._Desc2 = value;
			}
		}
		
		public string Desc3
		{
			get
			{
				return _Desc3;
			}
			set
			{
				__isset.Desc3 = true;
				this._Desc3 = value;
			}
		}
		
		/// <summary>
		/// Cases 1 to 6 mirror the IDs used in Write. Every other ID is skipped, and absent fields
		/// keep their earlier values.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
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
								Name = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								QuestDesc = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.String) {
								Desc = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.String) {
								Desc2 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							// Desc3 must arrive as field 6 with type String. Anything else with
							// that ID is skipped rather than converted.
							if (field.Type == Thrift.Protocol.TType.String) {
								Desc3 = ip.ReadString();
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
		
		/// <summary>
		/// Emits fields 1 to 6 in order, each under its own flag, and drops any string that is null
		/// or empty.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("QuestGuide");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (!string.IsNullOrEmpty(Name))
				{
					if (__isset.Name) {
						field.Name = "Name";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 2;
						op.WriteFieldBegin(field);
						op.WriteString(Name);
						op.WriteFieldEnd();
					}
				}
				if (!string.IsNullOrEmpty(QuestDesc))
				{
					if (__isset.QuestDesc) {
						field.Name = "QuestDesc";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 3;
						op.WriteFieldBegin(field);
						op.WriteString(QuestDesc);
						op.WriteFieldEnd();
					}
				}
				if (!string.IsNullOrEmpty(Desc))
				{
					if (__isset.Desc) {
						field.Name = "Desc";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 4;
						op.WriteFieldBegin(field);
						op.WriteString(Desc);
						op.WriteFieldEnd();
					}
				}
				if (!string.IsNullOrEmpty(Desc2))
				{
					if (__isset.Desc2) {
						field.Name = "Desc2";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 5;
						op.WriteFieldBegin(field);
						op.WriteString(Desc2);
						op.WriteFieldEnd();
					}
				}
				// The last optional field before the Stop marker. With Desc3 = "", the struct ends
				// after field 5 or earlier.
				if (!string.IsNullOrEmpty(Desc3))
				{
					if (__isset.Desc3) {
						field.Name = "Desc3";
						field.Type = Thrift.Protocol.TType.String;
						field.ID = 6;
						op.WriteFieldBegin(field);
						op.WriteString(Desc3);
						op.WriteFieldEnd();
					}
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
		/// Six flags, one per property, all starting false and set only by the setters.
		/// </summary>
		private struct Isset {
			public bool ID;
			public bool Name;
			public bool QuestDesc;
			public bool Desc;
			public bool Desc2;
			public bool Desc3;
		}
	}

}
