/*
 * Carries the answer to a crop request: a FarmResult code and lists of farm, barn and silo change
 * records, serialized as a Thrift struct with field IDs 1 to 4. Setters mark Isset flags. Read
 * assigns through those setters, so decoded fields are flagged too. Write sends a field only when
 * its flag is set, and a list only when it is also non-null and non-empty.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FarmCropAddAck : AckBase, TBase
  {
    private FarmResult _Result;
    private List<FarmChangeBase> _FarmChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;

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


    public void Read (TProtocol ip)
    {
      // The depth counter is raised before any nested struct is read and lowered in finally, so a
      // failure partway through still restores it for the caller.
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
                // The wire integer is cast to FarmResult without a range check, so a number that
                // matches no named member is kept as that raw value.
                Result = (FarmResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any earlier one, so if field 2 appears twice only the
                  // elements from the last occurrence remain.
                  FarmChangeList = new List<FarmChangeBase>();
                  TList _list0 = ip.ReadListBegin();
                  // The loop uses the count from the list header, and each FarmChangeBase reads
                  // its own bytes. For a header count of 3, exactly three structs are read before
                  // ReadListEnd.
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    FarmChangeBase _elem2;
                    _elem2 = new FarmChangeBase();
                    _elem2.Read(ip);
                    FarmChangeList.Add(_elem2);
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
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                  {
                    BarnChangeBase _elem5;
                    _elem5 = new BarnChangeBase();
                    _elem5.Read(ip);
                    BarnChangeList.Add(_elem5);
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
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list6 = ip.ReadListBegin();
                  for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                  {
                    SiloChangeBase _elem8;
                    _elem8 = new SiloChangeBase();
                    _elem8.Read(ip);
                    SiloChangeList.Add(_elem8);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, so this reader accepts messages that carry fields it
            // does not know.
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
        TStruct struc = new TStruct("FarmCropAddAck");
        op.WriteStructBegin(struc);
        // One TField instance is reused for every field. This works because each WriteFieldBegin
        // uses it before the next field overwrites it.
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // An empty list is not written, so after a write and a read the receiver sees
        // FarmChangeList as null, not as an empty list. The null check handles a list that was
        // explicitly set to null.
        if (FarmChangeList != null && __isset.FarmChangeList && FarmChangeList.Count != 0) {
          field.Name = "FarmChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header gives the struct element type and the count, for example TList(Struct, 2)
            // for two entries, followed by each entry's own Write output.
            op.WriteListBegin(new TList(TType.Struct, FarmChangeList.Count));
            foreach (FarmChangeBase _iter9 in FarmChangeList)
            {
              _iter9.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter10 in BarnChangeList)
            {
              _iter10.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter11 in SiloChangeList)
            {
              _iter11.Write(op);
            }
            op.WriteListEnd();
          }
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
    /// Flags start false and are only set by the setters, never cleared, so an assigned field stays
    /// eligible for Write.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool FarmChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
    }

  }

}
