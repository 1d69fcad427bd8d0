/*
 * Carries a list of 32-bit integers as field 1 of a Thrift struct, reading it from and writing it
 * to a TProtocol. The property setter marks the field as present in a private Isset flag. Write
 * emits the list only when that flag is set and the list is non-null and non-empty, so an empty
 * list that is sent arrives as an absent field.
 */
using Thrift.Protocol;

namespace QuavaRix
{
	public class FurnitureCollection : TBase
	{
		private System.Collections.Generic.List<int> _RewardedList;
		/// <summary>
		/// Tracks which fields have been assigned; it starts all false, so a new instance writes no
		/// fields.
		/// </summary>
		private Isset __isset;

		public FurnitureCollection()
		{
		}

		public System.Collections.Generic.List<int> RewardedList
		{
			get { return _RewardedList; }
			set { this.__isset.RewardedList = true; _RewardedList = value; }
		}
		

		#region Read/Write

		public void Read (TProtocol ip)
		{
			TField field;
			ip.IncrementRecursionDepth();
			try
			{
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
						if (field.Type == TType.List) {
							// A fresh list replaces any earlier one, so a repeated field 1 keeps
							// only the last copy's elements; assigning through the property also
							// raises the Isset flag.
							RewardedList = new System.Collections.Generic.List<int>();
							TList _list27 = ip.ReadListBegin();
							for( int _i28 = 0; _i28 < _list27.Count; ++_i28)
							{
								int _elem29;
								_elem29 = ip.ReadI32();
								RewardedList.Add(_elem29);
							}
							ip.ReadListEnd();
						} else { 
							// A field 1 of any other wire type is skipped rather than failing the
							// read.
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
				TStruct struc = new TStruct("FurnitureCollection");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// Example: RewardedList = new List<int>() raises the flag but Count is 0, so no
				// field is written and a reader leaves RewardedList null.
				if (__isset.RewardedList && this.RewardedList != null && this.RewardedList.Count != 0) {
					field.Name = "RewardedList";
					field.Type = TType.List;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteListBegin(new TList(TType.I32, RewardedList.Count));
					foreach (int _iter30 in RewardedList)
					{
						op.WriteI32(_iter30);
					}
					op.WriteListEnd();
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

		#endregion

		private struct Isset
		{
			public bool RewardedList;
		}
	}

}
