/*
 * Carries a response with a MainQuestResult code and a list of MainQuestChangeBase entries,
 * serialized as a Thrift struct with IDs 1 and 2. The result enum travels as its I32 value, and
 * the list travels as a Thrift list of structs whose elements read and write themselves. Setters
 * flag assigned fields in Isset, and Write emits only flagged ones, so a response can omit either
 * field.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	public class MainQuestNpcTalkAck : AckBase, TBase
	{
		private MainQuestResult _Result;
		private List<MainQuestChangeBase> _MainQuestChangeList;
		private Isset __isset;

		public MainQuestNpcTalkAck()
		{
		}

		public MainQuestResult Result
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

		public List<MainQuestChangeBase> MainQuestChangeList
		{
			get
			{
				return _MainQuestChangeList;
			}
			set
			{
				__isset.MainQuestChangeList = true;
				this._MainQuestChangeList = value;
			}
		}


		public void Read (TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
						if (field.Type == TType.I32) {
							// The integer is cast without any range check, so a code that
							// MainQuestResult does not define is kept as a raw enum value.
							Result = (MainQuestResult)ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 2:
						if (field.Type == TType.List) {
							{
								// Each occurrence of field 2 replaces any existing list; the loop
								// bound comes from the list header, so a header count of 0 yields
								// an empty but flagged list.
								MainQuestChangeList = new List<MainQuestChangeBase>();
								TList _list20 = ip.ReadListBegin();
								for( int _i21 = 0; _i21 < _list20.Count; ++_i21)
								{
									MainQuestChangeBase _elem22 = new MainQuestChangeBase();
									_elem22 = new MainQuestChangeBase();
									_elem22.Read(ip);
									MainQuestChangeList.Add(_elem22);
								}
								ip.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
					default: 
						TProtocolUtil.Skip(ip, field.Type);
						break;
					}
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				// The finally restores the recursion depth counter even if a nested element read
				// throws partway through the list.
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("MainQuestNpcTalkAck");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				if (__isset.MainQuestChangeList) {
					// A null or empty list is left out even when flagged, so an empty list sent
					// from here is read back as null with its flag unset.
					if (MainQuestChangeList != null && MainQuestChangeList.Count != 0) {
						field.Name = "MainQuestChangeList";
						field.Type = TType.List;
						field.ID = 2;
						op.WriteFieldBegin(field);
						{
							op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
							foreach (MainQuestChangeBase _iter23 in MainQuestChangeList)
							{
								_iter23.Write(op);
							}
							op.WriteListEnd();
						}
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
			public bool Result;
			public bool MainQuestChangeList;
		}
	}
}
