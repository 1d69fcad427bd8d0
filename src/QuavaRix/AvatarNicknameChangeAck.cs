/*
 * Decodes and encodes a reply to a nickname change: a result code plus two lists of nested
 * records, AvatarNicknameChangeBase entries and AvatarMoneyChangeBase entries. Read dispatches on
 * field ID, casting the 32-bit result to NicknameResult. It rebuilds each list by creating a fresh
 * element per entry and letting that element's own Read consume its bytes. Write mirrors this, but
 * a list goes out only when it is non-null, flagged and non-empty. An empty list therefore arrives
 * as an absent field and a null property on the reading side.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using Talkative;

namespace QuavaRix
{
  public class AvatarNicknameChangeAck : AckBase , TBase , TAbstractBase {
    public AvatarNicknameChangeAck() {
    }
    private NicknameResult _Result;
    public NicknameResult Result {
      get {
        return _Result;
      }
      set {
        __isset.Result = true;
        this._Result = value;
      }
    }

    private List<AvatarNicknameChangeBase> _NicknameChangeList;
    public List<AvatarNicknameChangeBase> NicknameChangeList {
      get {
        return _NicknameChangeList;
      }
      set {
        __isset.NicknameChangeList = true;
        this._NicknameChangeList = value;
      }
    }

    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    public List<AvatarMoneyChangeBase> MoneyChangeList {
      get {
        return _MoneyChangeList;
      }
      set {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool NicknameChangeList;
      public bool MoneyChangeList;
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
                // The number is cast without a range check, so a code outside the enum's named
                // values is kept as that raw number.
                Result = (NicknameResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // The element type declared in the list header is not checked here; each entry is
              // read as an AvatarNicknameChangeBase struct.
              if (field.Type == TType.List) {
                {
                  // A new list replaces any earlier one, so if field 2 repeats, only the last
                  // occurrence's elements are kept.
                  NicknameChangeList = new List<AvatarNicknameChangeBase>();
                  TList _list72 = ip.ReadListBegin();
                  // The element count comes from the list header. Each element reads itself, so
                  // nesting raises the recursion depth once per level.
                  for( int _i73 = 0; _i73 < _list72.Count; ++_i73)
                  {
                    AvatarNicknameChangeBase _elem74 = new AvatarNicknameChangeBase();
                    _elem74.Read(ip);
                    NicknameChangeList.Add(_elem74);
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
                  TList _list75 = ip.ReadListBegin();
                  for( int _i76 = 0; _i76 < _list75.Count; ++_i76)
                  {
                    AvatarMoneyChangeBase _elem77 = new AvatarMoneyChangeBase();
                    _elem77.Read(ip);
                    MoneyChangeList.Add(_elem77);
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
        TStruct struc = new TStruct("AvatarNicknameChangeAck");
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
        // Three conditions guard the list. The null test comes first so Count is never read on
        // null, an unflagged list counts as absent, and a zero-length list is dropped. For
        // example, setting NicknameChangeList to an empty list writes nothing for ID 2.
        if (NicknameChangeList != null && __isset.NicknameChangeList && NicknameChangeList.Count != 0) {
          field.Name = "NicknameChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header records the element type as Struct and the count taken before iterating;
            // elements then write themselves in list order.
            op.WriteListBegin(new TList(TType.Struct, NicknameChangeList.Count));
            foreach (AvatarNicknameChangeBase _iter78 in NicknameChangeList)
            {
              _iter78.Write(op);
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
            foreach (AvatarMoneyChangeBase _iter79 in MoneyChangeList)
            {
              _iter79.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker is written even when no field is set, so a fresh instance encodes as an
        // empty struct.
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
