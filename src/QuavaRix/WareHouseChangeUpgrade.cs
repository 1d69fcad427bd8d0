/*
 * Pairs a warehouse reference with a warehouse number, both 32-bit integers, and carries them
 * through a Thrift protocol as fields 1 and 2. Setters flag fields in __isset. Write sends only
 * the flagged fields, and Read assigns through the setters, so fields read in are written out
 * again.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class WareHouseChangeUpgrade : TBase
  {
    private int _WareHouseRef;
    private int _WareHouseNo;

    public int WareHouseRef
    {
      get
      {
        return _WareHouseRef;
      }
      set
      {
        __isset.WareHouseRef = true;
        this._WareHouseRef = value;
      }
    }

    public int WareHouseNo
    {
      get
      {
        return _WareHouseNo;
      }
      set
      {
        __isset.WareHouseNo = true;
        this._WareHouseNo = value;
      }
    }

    /// <summary>
    /// Flags start false, so a new instance writes an empty struct although both properties read 0.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool WareHouseRef;
      public bool WareHouseNo;
    }

    /// <summary>
    /// Fields missing from the input keep their earlier values and flags.
    /// </summary>
    public void Read(TProtocol ip)
    {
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
              if (field.Type == TType.I32)
              {
                WareHouseRef = ip.ReadI32();
              }
              else
              {
                // Field 1 must be I32, and any other type is skipped whole to keep the stream
                // aligned.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                WareHouseNo = ip.ReadI32();
              }
              else
              {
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
        // Runs even when a read fails, balancing the depth increment.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("WareHouseChangeUpgrade");
        op.WriteStructBegin(struc);
        // One TField serves both fields, and each block sets Name, Type and ID before writing.
        TField field = new TField();
        if (__isset.WareHouseRef)
        {
          field.Name = "WareHouseRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(WareHouseRef);
          op.WriteFieldEnd();
        }
        if (__isset.WareHouseNo)
        {
          field.Name = "WareHouseNo";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(WareHouseNo);
          op.WriteFieldEnd();
        }
        // The stop marker ends the field list for Read's loop.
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
