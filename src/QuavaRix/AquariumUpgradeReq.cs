/*
 * Wraps a single optional 32-bit field, AquariumRef (ID 1), as a Thrift struct. The setter marks
 * it present, Write emits it only when marked, and Read restores it through the same setter.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class AquariumUpgradeReq : ReqBase, TBase
{
  private int _AquariumRef;

  public int AquariumRef
  {
    get
    {
      return _AquariumRef;
    }
    set
    {
      __isset.AquariumRef = true;
      this._AquariumRef = value;
    }
  }


  /// <summary>
  /// Default-constructed, so AquariumRef starts unmarked, and a new object writes an empty struct
  /// holding only the Stop marker.
  /// </summary>
  private Isset __isset;
  private struct Isset {
    public bool AquariumRef;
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
            // A field with ID 1 but a non-I32 wire type is skipped, leaving AquariumRef at 0 and
            // unmarked.
            if (field.Type == TType.I32) {
              AquariumRef = ip.ReadI32();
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
      TStruct struc = new TStruct("AquariumUpgradeReq");
      op.WriteStructBegin(struc);
      TField field = new TField();
      // An explicitly assigned 0 is still written, because presence follows the flag, not the
      // value.
      if (__isset.AquariumRef) {
        field.Name = "AquariumRef";
        field.Type = TType.I32;
        field.ID = 1;
        op.WriteFieldBegin(field);
        op.WriteI32(AquariumRef);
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

}

}
