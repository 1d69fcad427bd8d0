/*
 * Carries a request naming a main quest and an NPC by integer reference, as a Thrift struct with
 * field IDs 1 and 2. Setters flag each assigned property, Write sends only the flagged ones, and
 * Read assigns I32 fields by ID through the same setters, so after reading the flags mirror what
 * arrived.
 */
using System;
using Thrift;
using Thrift.Protocol;

namespace QuavaRix
{
	public class MainQuestNpcTalkReq : ReqBase, TBase
	{
		private int _MainQuestRef;
		private int _NpcRef;
		private Isset __isset;

		public MainQuestNpcTalkReq()
		{
		}

		public int MainQuestRef
		{
			get
			{
				return _MainQuestRef;
			}
			set
			{
				__isset.MainQuestRef = true;
				this._MainQuestRef = value;
			}
		}

		public int NpcRef
		{
			get
			{
				return _NpcRef;
			}
			set
			{
				__isset.NpcRef = true;
				this._NpcRef = value;
			}
		}


		public void Read (TProtocol ip)
		{
			// The depth counter is raised before parsing and lowered in the finally, which lets
			// the protocol apply its nesting limit and keeps the count balanced when an exception
			// escapes.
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
							// A field with the right ID but another wire type is skipped instead
							// of failing, leaving the property and its flag unchanged.
							MainQuestRef = ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 2:
						if (field.Type == TType.I32) {
							NpcRef = ip.ReadI32();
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
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("MainQuestNpcTalkReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// Assigning 0 explicitly still sets the flag, so a zero reference is sent, while a
				// never-assigned one is omitted.
				if (__isset.MainQuestRef) {
					field.Name = "MainQuestRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(MainQuestRef);
					op.WriteFieldEnd();
				}
				if (__isset.NpcRef) {
					field.Name = "NpcRef";
					field.Type = TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(NpcRef);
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

		private struct Isset {
			public bool MainQuestRef;
			public bool NpcRef;
		}
	}
}
