/*
 * Wraps up to three nested structs, OutfitChangeBasic, OutfitChangeBeauty and OutfitChangeOrigin,
 * any subset of which may be present, and serializes them with Thrift. Read builds a fresh
 * instance for each part and hands the stream to that part's own Read. Write delegates to each
 * part's Write, so the inner field layout is defined by the nested types. Presence flags together
 * with null checks decide which parts are sent.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OutfitChangeBase : TBase
  {
    private OutfitChangeBasic _OutfitChangeBasic;
    private OutfitChangeBeauty _OutfitChangeBeauty;
    private OutfitChangeOrigin _OutfitChangeOrigin;

    public OutfitChangeBasic OutfitChangeBasic
    {
      get
      {
        return _OutfitChangeBasic;
      }
      set
      {
        // Assigning null still raises the flag. Write then skips the field because it also
        // requires a non-null value.
        __isset.OutfitChangeBasic = true;
        this._OutfitChangeBasic = value;
      }
    }

    public OutfitChangeBeauty OutfitChangeBeauty
    {
      get
      {
        return _OutfitChangeBeauty;
      }
      set
      {
        __isset.OutfitChangeBeauty = true;
        this._OutfitChangeBeauty = value;
      }
    }

    public OutfitChangeOrigin OutfitChangeOrigin
    {
      get
      {
        return _OutfitChangeOrigin;
      }
      set
      {
        __isset.OutfitChangeOrigin = true;
        this._OutfitChangeOrigin = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool OutfitChangeBasic;
      public bool OutfitChangeBeauty;
      public bool OutfitChangeOrigin;
    }

    public void Read(TProtocol ip)
    {
      // Each nested Read increments the depth again, so the counter follows the struct nesting and
      // lets the protocol enforce its depth limit.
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
              if (field.Type == TType.Struct)
              {
                // A new object replaces any earlier one, so reading into a reused instance
                // overwrites the parts that arrive and keeps the parts that are absent.
                OutfitChangeBasic = new OutfitChangeBasic();
                OutfitChangeBasic.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                OutfitChangeBeauty = new OutfitChangeBeauty();
                OutfitChangeBeauty.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                OutfitChangeOrigin = new OutfitChangeOrigin();
                OutfitChangeOrigin.Read(ip);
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
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("OutfitChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The backing field is assigned only through the setter, which also raises the flag. The
        // null check is therefore what stops a null assignment from reaching Write.
        if (OutfitChangeBasic != null && __isset.OutfitChangeBasic)
        {
          field.Name = "OutfitChangeBasic";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The nested Write emits its own struct begin, fields, stop marker and end inside this
          // field's begin and end.
          OutfitChangeBasic.Write(op);
          op.WriteFieldEnd();
        }
        if (OutfitChangeBeauty != null && __isset.OutfitChangeBeauty)
        {
          field.Name = "OutfitChangeBeauty";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          OutfitChangeBeauty.Write(op);
          op.WriteFieldEnd();
        }
        if (OutfitChangeOrigin != null && __isset.OutfitChangeOrigin)
        {
          field.Name = "OutfitChangeOrigin";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          OutfitChangeOrigin.Write(op);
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
