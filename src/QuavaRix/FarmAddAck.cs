/*
 * Carries the response to a farm-add request in Thrift wire form. It holds a result code and four
 * optional lists of change records: farms, avatar money, main quests and achievements. Each
 * property setter raises a flag in __isset, and Write sends only flagged fields, leaving out lists
 * that are null or empty. Read walks tagged fields until the Stop marker and dispatches on field
 * ID. It hands each list element to that element type's own Read.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix {
	public class FarmAddAck : AckBase, Thrift.Protocol.TBase
	{
		/// <summary>
		/// Held as an enum but sent on the wire as a 32-bit int under field ID 1. The cast in Read
		/// keeps any int, including values that match no named member.
		/// </summary>
		private FarmResult _Result;
		public FarmResult Result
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

		private List<FarmChangeBase> _FarmChangeList;
		public List<FarmChangeBase> FarmChangeList
		{
			get
			{
				return _FarmChangeList;
			}
			set
			{
				__isset.FarmChangeList = true;
				this._FarmChangeList = value;
			}
		}

		private List<AvatarMoneyChangeBase> _MoneyChangeList;
		public List<AvatarMoneyChangeBase> MoneyChangeList
		{
			get
			{
				return _MoneyChangeList;
			}
			set
			{
				__isset.MoneyChangeList = true;
				this._MoneyChangeList = value;
			}
		}

		private List<MainQuestChangeBase> _MainQuestChangeList;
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

		private List<AchievementChangeBase> _AchievementChangeList;
		public List<AchievementChangeBase> AchievementChangeList
		{
			get
			{
				return _AchievementChangeList;
			}
			set
			{
				__isset.AchievementChangeList = true;
				this._AchievementChangeList = value;
			}
		}

		/// <summary>
		/// Records which properties have been assigned through their setters. A new instance has
		/// every flag false, so Write emits only the Stop marker until something is set. Setting a
		/// list to null still raises its flag, which is why Write also checks for null.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool Result;
			public bool FarmChangeList;
			public bool MoneyChangeList;
			public bool MainQuestChangeList;
			public bool AchievementChangeList;
		}

		public void Read (TProtocol ip)
		{
			// Paired with DecrementRecursionDepth in the finally block, so the protocol's nesting
			// count stays balanced even when a nested element read throws.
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
					// Field IDs here must match the IDs used in Write and by the peer. An unknown
					// ID, or a known ID with an unexpected wire type, is skipped instead of
					// failing, so a sender can add fields this reader does not know.
					switch (field.ID)
					{
						case 1:
							if (field.Type == TType.I32) {
								Result = (FarmResult)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.List) {
								{
									// A new list replaces any earlier one, so if the same field ID
									// appears twice the last one wins. Each element is read as a
									// full nested struct. A declared count of 0 leaves an empty
									// list with its flag raised.
									FarmChangeList = new List<FarmChangeBase>();
									TList _list22 = ip.ReadListBegin();
									for( int _i23 = 0; _i23 < _list22.Count; ++_i23)
									{
										FarmChangeBase _elem24 = new FarmChangeBase();
										_elem24 = new FarmChangeBase();
										_elem24.Read(ip);
										FarmChangeList.Add(_elem24);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.List) {
								{
									MoneyChangeList = new List<AvatarMoneyChangeBase>();
									TList _list25 = ip.ReadListBegin();
									for( int _i26 = 0; _i26 < _list25.Count; ++_i26)
									{
										AvatarMoneyChangeBase _elem27 = new AvatarMoneyChangeBase();
										_elem27 = new AvatarMoneyChangeBase();
										_elem27.Read(ip);
										MoneyChangeList.Add(_elem27);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.List) {
								{
									MainQuestChangeList = new List<MainQuestChangeBase>();
									TList _list28 = ip.ReadListBegin();
									for( int _i29 = 0; _i29 < _list28.Count; ++_i29)
									{
										MainQuestChangeBase _elem30 = new MainQuestChangeBase();
										_elem30 = new MainQuestChangeBase();
										_elem30.Read(ip);
										MainQuestChangeList.Add(_elem30);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == TType.List) {
								{
									AchievementChangeList = new List<AchievementChangeBase>();
									TList _list31 = ip.ReadListBegin();
									for( int _i32 = 0; _i32 < _list31.Count; ++_i32)
									{
										AchievementChangeBase _elem33 = new AchievementChangeBase();
										_elem33 = new AchievementChangeBase();
										_elem33.Read(ip);
										AchievementChangeList.Add(_elem33);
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
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("FarmAddAck");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// Result is written whenever its setter has run, even when the value is 0. An
				// instance whose Result was never assigned leaves out field 1 entirely.
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				// An empty list is treated like an absent one. With 0 elements the field is not
				// written, so the reader's FarmChangeList stays null rather than empty. The three
				// lists below follow the same rule.
				if (FarmChangeList != null && __isset.FarmChangeList && FarmChangeList.Count != 0) {
					field.Name = "FarmChangeList";
					field.Type = TType.List;
					field.ID = 2;
					op.WriteFieldBegin(field);
					{
						// The list header records the element type (struct) and the count. The
						// reader's ReadListBegin uses that count to know how many elements follow.
						op.WriteListBegin(new TList(TType.Struct, FarmChangeList.Count));
						foreach (FarmChangeBase _iter34 in FarmChangeList)
						{
							_iter34.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
					field.Name = "MoneyChangeList";
					field.Type = TType.List;
					field.ID = 3;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
						foreach (AvatarMoneyChangeBase _iter35 in MoneyChangeList)
						{
							_iter35.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (MainQuestChangeList != null && __isset.MainQuestChangeList && MainQuestChangeList.Count != 0) {
					field.Name = "MainQuestChangeList";
					field.Type = TType.List;
					field.ID = 4;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
						foreach (MainQuestChangeBase _iter36 in MainQuestChangeList)
						{
							_iter36.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (AchievementChangeList != null && __isset.AchievementChangeList && AchievementChangeList.Count != 0) {
					field.Name = "AchievementChangeList";
					field.Type = TType.List;
					field.ID = 5;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, AchievementChangeList.Count));
						foreach (AchievementChangeBase _iter37 in AchievementChangeList)
						{
							_iter37.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				// The Stop marker ends the field sequence, and Read's loop depends on it to
				// finish.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

	}

}
