/*
 * Names one animal to remove by its AnimalNo and carries it as Thrift field 1 of type I32. The
 * setter flags the number. Read assigns through that setter, and Write sends the field only when
 * the flag is set. An instance that was never given a number therefore serializes to an empty
 * struct, and a reader of that struct keeps AnimalNo at 0 with its flag clear.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// ペット消去
  /// </summary>
  public class AnimalChangeRemove : TBase
  {
    private int _AnimalNo;
    /// <summary>
    /// 動物番号
    /// </summary>
    public int AnimalNo
    {
      get
      {
        return _AnimalNo;
      }
      set
      {
        // Setting the flag means AnimalNo 0 is still written when it is assigned explicitly.
        __isset.AnimalNo = true;
        this._AnimalNo = value;
      }
    }

    private struct Isset
    {
      public bool AnimalNo;
    }

    private Isset __isset;

    public AnimalChangeRemove()
    {
    }

    public void Read(TProtocol ip)
    {
      // Lowered again in finally, so the protocol's nesting count stays balanced even if a read
      // fails.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                // Only an I32 field 1 fills AnimalNo; other types for this id are skipped.
                AnimalNo = ip.ReadI32();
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
        TStruct struc = new TStruct("AnimalChangeRemove");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An unflagged AnimalNo produces no field 1 at all.
        if (__isset.AnimalNo) {
          field.Name = "AnimalNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AnimalNo);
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
