/*
 * Defines the Thrift-serialized messages for adding a package and reporting package changes: a
 * request, an acknowledgement with a result code and four change lists, a notification with a
 * change list, and the change records those lists hold. Each class pairs its properties with a
 * private Isset struct whose flags are raised by the setters. Write uses those flags, plus null
 * and emptiness checks, to decide which fields to emit. Read assigns through the same setters, so
 * a field that arrived is flagged exactly as if a caller had set it. PackageChangeBase nests
 * optional add, remove, state and item-state records, so reading or writing an acknowledgement or
 * notification recurses through each nested struct's own Read or Write on the same protocol.
 */
using QuavaRix;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuavaRix
{
	/// <summary>
	/// Acknowledgement with a result code at field ID 1 and four change lists at IDs 2 to 5, each
	/// list holding structs that serialize themselves. A list is sent only when it is non-null,
	/// flagged and non-empty, so a receiver sees no field and leaves its own property null rather
	/// than holding an empty list.
	/// </summary>
	public class PackageAddAck : AckBase, Thrift.Protocol.TBase
	{
		public PackageAddAck()
		{
		}
		/// <summary>
		/// Enum value carried on the wire as a 32-bit integer; Write sends it whenever its flag is
		/// raised, including for the enum's zero value.
		/// </summary>
		private PackageResult _Result;
		public PackageResult Result
		{
			get
			{
				return _Result;
			}
			set
			{
				__isset.Result = true;
				this._Result = value;
			}
		}
		private List<PackageChangeBase> _PackageChangeList;
		public List<PackageChangeBase> PackageChangeList
		{
			get
			{
				return _PackageChangeList;
			}
			set
			{
				__isset.PackageChangeList = true;
				this._PackageChangeList = value;
			}
		}
		private List<BarnChangeBase> _BarnChangeList;
		public List<BarnChangeBase> BarnChangeList
		{
			get
			{
				return _BarnChangeList;
			}
			set
			{
				__isset.BarnChangeList = true;
				this._BarnChangeList = value;
			}
		}
		private List<SiloChangeBase> _SiloChangeList;
		public List<SiloChangeBase> SiloChangeList
		{
			get
			{
				return _SiloChangeList;
			}
			set
			{
				__isset.SiloChangeList = true;
				this._SiloChangeList = value;
			}
		}
		private List<TicketChangeBase> _TicketChangeList;
		public List<TicketChangeBase> TicketChangeList
		{
			get
			{
				return _TicketChangeList;
			}
			set
			{
				__isset.TicketChangeList = true;
				this._TicketChangeList = value;
			}
		}
		/// <summary>
		/// Per-field assignment flags. Because this is a struct field, a new instance starts with
		/// every flag false, so writing a freshly constructed object emits only the stop marker.
		/// Assigning null through a setter still raises the flag; the null checks in Write are what
		/// keep such fields out.
		/// </summary>
		private Isset __isset;
		private struct Isset
		{
			public bool Result;
			public bool PackageChangeList;
			public bool BarnChangeList;
			public bool SiloChangeList;
			public bool TicketChangeList;
		}
		/// <summary>
		/// Fills this instance from the protocol. Fields absent from the stream keep their current
		/// values and flags, so reading into a reused instance can mix old and new data.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			// Raises the protocol's nesting counter before reading; the finally block lowers it
			// even when a read throws, keeping the counter balanced across the nested Read calls
			// made for list elements.
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				// Fields may arrive in any order and any subset; the loop consumes field headers
				// until the Stop marker that the peer's WriteFieldStop puts at the end.
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// Dispatch is by field ID. An ID that matches but carries an unexpected wire
					// type is skipped rather than read, so the property stays untouched and the
					// stream stays aligned; unknown IDs fall to default and are skipped too.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The cast does not check that the integer is a defined
								// PackageResult member, so an unrecognized code from the peer is
								// stored as is.
								Result = (PackageResult)iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// A fresh list replaces any earlier value, so if the same
									// field ID appears twice the last occurrence wins. The count
									// from ReadListBegin fixes how many elements are consumed: a
									// header count of 3 reads exactly three structs, each
									// constructed empty and filled by its own Read, before
									// ReadListEnd.
									PackageChangeList = new List<PackageChangeBase>();
									Thrift.Protocol.TList _list10 = iprot.ReadListBegin();
									for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
									{
										PackageChangeBase _elem12 = new PackageChangeBase();
										_elem12.Read(iprot);
										PackageChangeList.Add(_elem12);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									BarnChangeList = new List<BarnChangeBase>();
									Thrift.Protocol.TList _list13 = iprot.ReadListBegin();
									for( int _i14 = 0; _i14 < _list13.Count; ++_i14)
									{
										BarnChangeBase _elem15 = new BarnChangeBase();
										_elem15.Read(iprot);
										BarnChangeList.Add(_elem15);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
                            if (field.Type == Thrift.Protocol.TType.List)
                            {
                                {
                                    // Field ID 4 carries the silo list; the same read pattern as
                                    // IDs 2 and 3 applies.
                                    SiloChangeList = new List<SiloChangeBase>();
                                    Thrift.Protocol.TList _list16 = iprot.ReadListBegin();
                                    for (int _i17 = 0; _i17 < _list16.Count; ++_i17)
                                    {
                                        SiloChangeBase _elem18 = new SiloChangeBase();
                                        _elem18.Read(iprot);
                                        SiloChangeList.Add(_elem18);
                                    }
                                    iprot.ReadListEnd();
                                }
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									TicketChangeList = new List<TicketChangeBase>();
									Thrift.Protocol.TList _list19 = iprot.ReadListBegin();
									for( int _i20 = 0; _i20 < _list19.Count; ++_i20)
									{
										TicketChangeBase _elem21 = new TicketChangeBase();
										_elem21.Read(iprot);
										TicketChangeList.Add(_elem21);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					// ReadFieldEnd runs after every field, whether it was read or skipped, keeping
					// the protocol's field framing in step.
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Emits fields in ascending ID order, each guarded by its flag and, for reference types,
		/// by null and emptiness checks.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PackageAddAck");
				oprot.WriteStructBegin(struc);
				// One TField instance is reused for every field below; each block overwrites Name,
				// Type and ID before WriteFieldBegin, so those three assignments must stay
				// together in every block.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Result is a value type, so the flag alone decides whether it is written.
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32((int)Result);
					oprot.WriteFieldEnd();
				}
				// Three conditions gate the list: non-null, flagged and at least one element.
				// Example: setting PackageChangeList to an empty list raises the flag, but Count
				// is 0, so nothing is written and the reader's PackageChangeList stays null.
				if (PackageChangeList != null && __isset.PackageChangeList && PackageChangeList.Count != 0) {
					field.Name = "PackageChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					{
						// The header declares Struct elements and the count up front, so the list
						// must not change while the foreach runs; modifying a List during
						// enumeration throws InvalidOperationException.
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, PackageChangeList.Count));
						foreach (PackageChangeBase _iter22 in PackageChangeList)
						{
							_iter22.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
					field.Name = "BarnChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, BarnChangeList.Count));
						foreach (BarnChangeBase _iter23 in BarnChangeList)
						{
							_iter23.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
					field.Name = "SiloChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloChangeList.Count));
						foreach (SiloChangeBase _iter24 in SiloChangeList)
						{
							_iter24.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
					field.Name = "TicketChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 5;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TicketChangeList.Count));
						foreach (TicketChangeBase _iter25 in TicketChangeList)
						{
							_iter25.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				// The stop marker ends the field sequence; the reader's loop breaks on it, so
				// without it the reader would take the following bytes as further field headers.
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}
    }
	/// <summary>
	/// Request with an optional text, a position struct, a 32-bit item reference and a 16-bit item
	/// count at IDs 1 to 4. The two numbers are sent whenever assigned, even as zero; Text is also
	/// dropped when null or empty, and Pos when null.
	/// </summary>
	public class PackageAddReq : ReqBase, Thrift.Protocol.TBase
	{
		public PackageAddReq()
		{
		}
		private string _Text;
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
		private GrPos _Pos;
		public GrPos Pos
		{
			get
			{
				return _Pos;
			}
			set
			{
				__isset.Pos = true;
				this._Pos = value;
			}
		}
		/// <summary>
		/// An int has no null state, so the Isset flag is the only way to tell a value sent as 0
		/// from one never assigned.
		/// </summary>
		private int _ItemRef;
		public int ItemRef
		{
			get
			{
				return _ItemRef;
			}
			set
			{
				__isset.ItemRef = true;
				this._ItemRef = value;
			}
		}
		/// <summary>
		/// Carried as a Thrift I16, so the range is that of short, -32768 to 32767; nothing here
		/// rejects negative counts.
		/// </summary>
		private short _ItemCount;
		public short ItemCount
		{
			get
			{
				return _ItemCount;
			}
			set
			{
				__isset.ItemCount = true;
				this._ItemCount = value;
			}
		}
		private Isset __isset;
		private struct Isset
		{
			public bool Text;
			public bool Pos;
			public bool ItemRef;
			public bool ItemCount;
		}
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.String) {
								// A string read here sets the flag even if empty, but the sender
								// never writes an empty Text, so an absent field leaves Text null.
								Text = iprot.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// Pos is replaced with a new GrPos that reads its own fields; the
								// setter raises the flag before Read fills it, so a present but
								// empty struct still yields a non-null, flagged Pos.
								Pos = new GrPos();
								Pos.Read(iprot);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ItemRef = iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I16) {
								ItemCount = iprot.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PackageAddReq");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Null and empty strings are both skipped, so an assigned empty Text reaches the
				// peer as an absent field and reads back there as null.
				if (!string.IsNullOrEmpty(Text) && __isset.Text) {
					field.Name = "Text";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Text);
					oprot.WriteFieldEnd();
				}
				if (Pos != null && __isset.Pos) {
					field.Name = "Pos";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					Pos.Write(oprot);
					oprot.WriteFieldEnd();
				}
				// Written whenever flagged, including 0, because the int itself cannot signal
				// absence.
				if (__isset.ItemRef) {
					field.Name = "ItemRef";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(ItemRef);
					oprot.WriteFieldEnd();
				}
				if (__isset.ItemCount) {
					field.Name = "ItemCount";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(ItemCount);
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}
    }
	/// <summary>
	/// Change record that wraps a full Package under field ID 1; the Package reads and writes
	/// itself through the same protocol.
	/// </summary>
	public class PackageChangeAdd : Thrift.Protocol.TBase
	{
		public PackageChangeAdd()
		{
		}
		private Package _NewPackage;
		public Package NewPackage
		{
			get
			{
				return _NewPackage;
			}
			set
			{
				__isset.NewPackage = true;
				this._NewPackage = value;
			}
		}
		private Isset __isset;
		private struct Isset
		{
			public bool NewPackage;
		}
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								NewPackage = new Package();
								NewPackage.Read(iprot);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PackageChangeAdd");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (NewPackage != null && __isset.NewPackage) {
					field.Name = "NewPackage";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					NewPackage.Write(oprot);
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}
	}
	/// <summary>
	/// Holds one change as up to four optional sub-records at IDs 1 to 4: add, remove, state and
	/// item state. Nothing here limits it to one; Write emits every sub-record that is non-null and
	/// flagged, and Read fills every one it finds, so consumers must check which properties are
	/// non-null.
	/// </summary>
	public class PackageChangeBase : Thrift.Protocol.TBase
	{
		public PackageChangeBase()
		{
		}
		private PackageChangeAdd _PackageChangeAdd;
		public PackageChangeAdd PackageChangeAdd
		{
			get
			{
				return _PackageChangeAdd;
			}
			set
			{
				__isset.PackageChangeAdd = true;
				this._PackageChangeAdd = value;
			}
		}
		private PackageChangeRemove _PackageChangeRemove;
		public PackageChangeRemove PackageChangeRemove
		{
			get
			{
				return _PackageChangeRemove;
			}
			set
			{
				__isset.PackageChangeRemove = true;
				this._PackageChangeRemove = value;
			}
		}
		private PackageChangeState _PackageChangeState;
		public PackageChangeState PackageChangeState
		{
			get
			{
				return _PackageChangeState;
			}
			set
			{
				__isset.PackageChangeState = true;
				this._PackageChangeState = value;
			}
		}
		private PackageChangeItemState _PackageChangeItemState;
		public PackageChangeItemState PackageChangeItemState
		{
			get
			{
				return _PackageChangeItemState;
			}
			set
			{
				__isset.PackageChangeItemState = true;
				this._PackageChangeItemState = value;
			}
		}
		private Isset __isset;
		private struct Isset
		{
			public bool PackageChangeAdd;
			public bool PackageChangeRemove;
			public bool PackageChangeState;
			public bool PackageChangeItemState;
		}
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// Each case allocates the sub-record before delegating to its
								// Read, so a struct field present on the wire always produces a
								// non-null property, even if it carried no inner fields.
								PackageChangeAdd = new PackageChangeAdd();
								PackageChangeAdd.Read(iprot);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								PackageChangeRemove = new PackageChangeRemove();
								PackageChangeRemove.Read(iprot);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								PackageChangeState = new PackageChangeState();
								PackageChangeState.Read(iprot);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								PackageChangeItemState = new PackageChangeItemState();
								PackageChangeItemState.Read(iprot);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PackageChangeBase");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// A sub-record assigned null keeps its flag raised but is kept out by the null
				// check.
				if (PackageChangeAdd != null && __isset.PackageChangeAdd) {
					field.Name = "PackageChangeAdd";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					PackageChangeAdd.Write(oprot);
					oprot.WriteFieldEnd();
				}
				if (PackageChangeRemove != null && __isset.PackageChangeRemove) {
					field.Name = "PackageChangeRemove";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					PackageChangeRemove.Write(oprot);
					oprot.WriteFieldEnd();
				}
				if (PackageChangeState != null && __isset.PackageChangeState) {
					field.Name = "PackageChangeState";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					PackageChangeState.Write(oprot);
					oprot.WriteFieldEnd();
				}
				if (PackageChangeItemState != null && __isset.PackageChangeItemState) {
					field.Name = "PackageChangeItemState";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					PackageChangeItemState.Write(oprot);
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}
    }
	/// <summary>
	/// Change record pairing a package number with a new item state; both travel as 32-bit
	/// integers, the state cast to and from the PackageItemState enum.
	/// </summary>
	public class PackageChangeItemState : Thrift.Protocol.TBase
	{
		public PackageChangeItemState()
		{
		}
		private int _PackageNo;
		public int PackageNo
		{
			get
			{
				return _PackageNo;
			}
			set
			{
				__isset.PackageNo = true;
				this._PackageNo = value;
			}
		}
		private PackageItemState _ItemState;
		public PackageItemState ItemState
		{
			get
			{
				return _ItemState;
			}
			set
			{
				__isset.ItemState = true;
				this._ItemState = value;
			}
		}
		private Isset __isset;
		private struct Isset
		{
			public bool PackageNo;
			public bool ItemState;
		}
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								PackageNo = iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// As with the other enum fields, the cast accepts any integer,
								// including values PackageItemState does not define.
								ItemState = (PackageItemState)iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PackageChangeItemState");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.PackageNo) {
					field.Name = "PackageNo";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(PackageNo);
					oprot.WriteFieldEnd();
				}
				if (__isset.ItemState) {
					field.Name = "ItemState";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32((int)ItemState);
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}
    }
	/// <summary>
	/// Notification carrying only a list of PackageChangeBase records at field ID 1, read and
	/// written under the same rules as the acknowledgement's PackageChangeList, including the
	/// dropping of empty lists.
	/// </summary>
	public class PackageChangeNoti : NotiBase, Thrift.Protocol.TBase
	{
		public PackageChangeNoti()
		{
		}
		private List<PackageChangeBase> _PackageChangeList;
		public List<PackageChangeBase> PackageChangeList
		{
			get
			{
				return _PackageChangeList;
			}
			set
			{
				__isset.PackageChangeList = true;
				this._PackageChangeList = value;
			}
		}
		private Isset __isset;
		private struct Isset
		{
			public bool PackageChangeList;
		}
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									PackageChangeList = new List<PackageChangeBase>();
									Thrift.Protocol.TList _list6 = iprot.ReadListBegin();
									for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
									{
										PackageChangeBase _elem8 = new PackageChangeBase();
										_elem8.Read(iprot);
										PackageChangeList.Add(_elem8);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PackageChangeNoti");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Example: a list with two records writes one list header with count 2 followed by
				// both structs; a list with zero records writes only the stop marker, so the
				// receiver's list stays null.
				if (PackageChangeList != null && __isset.PackageChangeList && PackageChangeList.Count != 0) {
					field.Name = "PackageChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, PackageChangeList.Count));
						foreach (PackageChangeBase _iter9 in PackageChangeList)
						{
							_iter9.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}
    }
	/// <summary>
	/// Change record that identifies a removed package by its number alone.
	/// </summary>
	public class PackageChangeRemove : Thrift.Protocol.TBase
	{
		public PackageChangeRemove()
		{
		}
		private int _PackageNo;
		public int PackageNo
		{
			get
			{
				return _PackageNo;
			}
			set
			{
				__isset.PackageNo = true;
				this._PackageNo = value;
			}
		}
		private Isset __isset;
		private struct Isset
		{
			public bool PackageNo;
		}
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								PackageNo = iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PackageChangeRemove");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// A PackageNo of 0 is still written when flagged, so the receiver sees the field
				// and flags it.
				if (__isset.PackageNo) {
					field.Name = "PackageNo";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(PackageNo);
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}
    }
	/// <summary>
	/// Change record giving a package's number, its new state and a removal time; the time travels
	/// as DateTime ticks in a Thrift I64.
	/// </summary>
	public class PackageChangeState : Thrift.Protocol.TBase
	{
		public PackageChangeState()
		{
		}
		private int _PackageNo;
		public int PackageNo
		{
			get
			{
				return _PackageNo;
			}
			set
			{
				__isset.PackageNo = true;
				this._PackageNo = value;
			}
		}
		private PackageState _State;
		public PackageState State
		{
			get
			{
				return _State;
			}
			set
			{
				__isset.State = true;
				this._State = value;
			}
		}
		/// <summary>
		/// Only Ticks cross the wire, so DateTimeKind is lost: a UTC or local value comes back with
		/// Kind Unspecified, and its meaning depends on both sides agreeing on the time zone.
		/// </summary>
		private DateTime _WillRemoveAt;
		public DateTime WillRemoveAt
		{
			get
			{
				return _WillRemoveAt;
			}
			set
			{
				__isset.WillRemoveAt = true;
				this._WillRemoveAt = value;
			}
		}
		private Isset __isset;
		private struct Isset
		{
			public bool PackageNo;
			public bool State;
			public bool WillRemoveAt;
		}
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								PackageNo = iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								State = (PackageState)iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I64) {
								// The DateTime(long) constructor throws
								// ArgumentOutOfRangeException for ticks outside DateTime's range,
								// such as a negative value; the exception leaves Read after the
								// finally block restores the recursion depth.
								WillRemoveAt = new DateTime(iprot.ReadI64());
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PackageChangeState");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.PackageNo) {
					field.Name = "PackageNo";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(PackageNo);
					oprot.WriteFieldEnd();
				}
				if (__isset.State) {
					field.Name = "State";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32((int)State);
					oprot.WriteFieldEnd();
				}
				if (__isset.WillRemoveAt) {
					field.Name = "WillRemoveAt";
					field.Type = Thrift.Protocol.TType.I64;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					// Ticks are 100-nanosecond units, so adding one second to WillRemoveAt adds
					// 10,000,000 to the value written here.
					oprot.WriteI64(WillRemoveAt.Ticks);
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}
    }
}
