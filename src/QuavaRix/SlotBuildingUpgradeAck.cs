/*
 * Serializes a slot-building upgrade reply to and from a Thrift protocol: a result code, a list of
 * slot-building changes and a list of money changes, under field IDs 1 to 3. Each property setter
 * raises a flag in the private Isset struct, and Write consults those flags to decide which fields
 * to emit. Read fills the properties from the stream through the same setters, so the fields it
 * decodes are flagged and a later Write re-emits them. Read and Write cover only the three fields
 * declared in this class.
 */
namespace QuavaRix {
  [global::System.Serializable]
  public class SlotBuildingUpgradeAck : AckBase, Thrift.Protocol.TBase {

    private SlotBuildingResult _Result;
    private global::System.Collections.Generic.List<global::QuavaRix.SlotBuildingChangeBase> _SlotBuildingChangeList;
    private global::System.Collections.Generic.List<global::QuavaRix.AvatarMoneyChangeBase> _MoneyChangeList;
    /// <summary>
    /// Starts with every flag false. A field that was never assigned is left out of the output,
    /// rather than sent as zero or null.
    /// </summary>
    private Isset __isset;

    public SlotBuildingResult Result {
      get {
        return _Result;
      }
      set {
        // The flag is raised on every assignment, even of the enum's default value. Nothing here
        // clears it again.
        __isset.Result = true;
        this._Result = value;
      }
    }

    public global::System.Collections.Generic.List<global::QuavaRix.SlotBuildingChangeBase> SlotBuildingChangeList {
      get {
        return _SlotBuildingChangeList;
      }
      set {
        __isset.SlotBuildingChangeList = true;
        this._SlotBuildingChangeList = value;
      }
    }

    public global::System.Collections.Generic.List<global::QuavaRix.AvatarMoneyChangeBase> MoneyChangeList {
      get {
        return _MoneyChangeList;
      }
      set {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The depth counter is paired with the decrement in the finally block, so it is restored
      // even when a read throws partway through.
      iprot.IncrementRecursionDepth();
      try
      {
        iprot.ReadStructBegin();
        while (true)
        {
          global::Thrift.Protocol.TField field = iprot.ReadFieldBegin();
          // A Stop field marks the end of the struct. Fields are decoded in whatever order they
          // arrive until then.
          if (field.Type == global::Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A field whose ID matches but whose wire type does not is skipped rather than
              // rejected, and Result keeps its previous value.
              if (field.Type == global::Thrift.Protocol.TType.I32) {
                // The cast accepts any 32-bit value, including values with no named member in the
                // enum.
                Result = (global::QuavaRix.SlotBuildingResult)iprot.ReadI32();
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == global::Thrift.Protocol.TType.List) {
                {
                  // A new list replaces any earlier one. If field 2 appears twice, only the last
                  // occurrence survives.
                  SlotBuildingChangeList = new global::System.Collections.Generic.List<global::QuavaRix.SlotBuildingChangeBase>();
                  global::Thrift.Protocol.TList _list10 = iprot.ReadListBegin();
                  // The element count comes from the list header. Each element is read in wire
                  // order into a fresh instance.
                  for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                  {
                    global::QuavaRix.SlotBuildingChangeBase _elem12;
                    _elem12 = new global::QuavaRix.SlotBuildingChangeBase();
                    _elem12.Read(iprot);
                    SlotBuildingChangeList.Add(_elem12);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == global::Thrift.Protocol.TType.List) {
                {
                  MoneyChangeList = new global::System.Collections.Generic.List<global::QuavaRix.AvatarMoneyChangeBase>();
                  global::Thrift.Protocol.TList _list13 = iprot.ReadListBegin();
                  for( int _i14 = 0; _i14 < _list13.Count; ++_i14)
                  {
                    global::QuavaRix.AvatarMoneyChangeBase _elem15;
                    _elem15 = new global::QuavaRix.AvatarMoneyChangeBase();
                    _elem15.Read(iprot);
                    MoneyChangeList.Add(_elem15);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              // Unknown field IDs are skipped, so the reader tolerates fields it does not know.
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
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
        global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("SlotBuildingUpgradeAck");
        oprot.WriteStructBegin(struc);
        // Result is written whenever it has been assigned, including the enum's zero value.
        if (__isset.Result) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "Result";
          field.Type = global::Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Result);
          oprot.WriteFieldEnd();
        }
        // An empty list is omitted just like a null one. For example, a list of 0 changes is not
        // written, so a reader ends with SlotBuildingChangeList null and its flag unset.
        if (SlotBuildingChangeList != null && __isset.SlotBuildingChangeList && SlotBuildingChangeList.Count != 0) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "SlotBuildingChangeList";
          field.Type = global::Thrift.Protocol.TType.List;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          {
            // The header carries the count taken before iterating. The list must not change while
            // it is being written, or the count and the element stream would disagree.
            oprot.WriteListBegin(new global::Thrift.Protocol.TList(global::Thrift.Protocol.TType.Struct, SlotBuildingChangeList.Count));
            foreach (global::QuavaRix.SlotBuildingChangeBase _iter16 in SlotBuildingChangeList)
            {
              _iter16.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "MoneyChangeList";
          field.Type = global::Thrift.Protocol.TType.List;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new global::Thrift.Protocol.TList(global::Thrift.Protocol.TType.Struct, MoneyChangeList.Count));
            foreach (global::QuavaRix.AvatarMoneyChangeBase _iter17 in MoneyChangeList)
            {
              _iter17.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // The stop marker is what ends the reader's field loop.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool Result;
      public bool SlotBuildingChangeList;
      public bool MoneyChangeList;
    }
  }

}
