/*
 * Holds three optional 32-bit integers under IDs 1 to 3 and reads and writes them over a Thrift
 * protocol. OutfitChangeBase embeds it as field 1 and calls its Read and Write, so its
 * recursion-depth calls add one level beneath the parent's.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OutfitChangeBasic : TBase
  {
    private int _BodyAccRef;
    private int _HeadAccRef;
    private int _BodyRef;

    public int BodyAccRef
    {
      get
      {
        return _BodyAccRef;
      }
      set
      {
        // Presence is tracked apart from the value: a 0 assigned here is sent, while an unassigned
        // field is omitted.
        __isset.BodyAccRef = true;
        this._BodyAccRef = value;
      }
    }

    public int HeadAccRef
    {
      get
      {
        return _HeadAccRef;
      }
      set
      {
        __isset.HeadAccRef = true;
        this._HeadAccRef = value;
      }
    }

    public int BodyRef
    {
      get
      {
        return _BodyRef;
      }
      set
      {
        __isset.BodyRef = true;
        this._BodyRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool BodyAccRef;
      public bool HeadAccRef;
      public bool BodyRef;
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          // The loop runs until a Stop header arrives. Fields may come in any order, and each is
          // matched by ID and type only, never by name.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Only I32 is accepted for ID 1. For example, an I64 under ID 1 is skipped and
              // BodyAccRef stays unset.
              if (field.Type == TType.I32)
              {
                BodyAccRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                HeadAccRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                BodyRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped so that the rest of the struct still decodes.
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
        // Runs on both normal exit and exception, keeping the depth balanced for the parent's
        // read.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("OutfitChangeBasic");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Fields go out in ID order 1, 2, 3 and only when flagged, so a fresh instance writes just
        // the stop marker.
        if (__isset.BodyAccRef)
        {
          field.Name = "BodyAccRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(BodyAccRef);
          op.WriteFieldEnd();
        }
        if (__isset.HeadAccRef)
        {
          field.Name = "HeadAccRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(HeadAccRef);
          op.WriteFieldEnd();
        }
        if (__isset.BodyRef)
        {
          field.Name = "BodyRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(BodyRef);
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
