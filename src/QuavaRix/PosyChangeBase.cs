/*
 * Wraps four optional change records, with IDs 1 to 4, and serializes them through Thrift. Reading
 * and writing hand each present member to that member's own Read or Write on the same protocol.
 * Every level calls IncrementRecursionDepth, so the depth grows by one for each nested struct.
 * Nothing in this class restricts it to a single member, so any combination of the four may be
 * set, read or written.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PosyChangeBase : TBase
  {
    private PosyChangeAdd _PosyChangeAdd;
    private PosyChangeInform _PosyChangeInform;
    private PosyChangeNotice _PosyChangeNotice;
    private PosyChangeRemove _PosyChangeRemove;

    public PosyChangeAdd PosyChangeAdd
    {
      get
      {
        return _PosyChangeAdd;
      }
      set
      {
        __isset.PosyChangeAdd = true;
        this._PosyChangeAdd = value;
      }
    }

    public PosyChangeInform PosyChangeInform
    {
      get
      {
        return _PosyChangeInform;
      }
      set
      {
        __isset.PosyChangeInform = true;
        this._PosyChangeInform = value;
      }
    }

    public PosyChangeNotice PosyChangeNotice
    {
      get
      {
        return _PosyChangeNotice;
      }
      set
      {
        __isset.PosyChangeNotice = true;
        this._PosyChangeNotice = value;
      }
    }

    public PosyChangeRemove PosyChangeRemove
    {
      get
      {
        return _PosyChangeRemove;
      }
      set
      {
        __isset.PosyChangeRemove = true;
        this._PosyChangeRemove = value;
      }
    }

    /// <summary>
    /// There is one flag per member. A member is written only when its flag is set and its value is
    /// non-null.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool PosyChangeAdd;
      public bool PosyChangeInform;
      public bool PosyChangeNotice;
      public bool PosyChangeRemove;
    }

    /// <summary>
    /// Unknown IDs, and any member that arrives with a non-struct type, are skipped. So a stream
    /// carrying only field 4 leaves the other three members as they were.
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
              if (field.Type == TType.Struct)
              {
                // Each case creates a new instance and lets it read itself. A repeated ID
                // therefore replaces the earlier object instead of merging into it.
                PosyChangeAdd = new PosyChangeAdd();
                PosyChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                PosyChangeInform = new PosyChangeInform();
                PosyChangeInform.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                PosyChangeNotice = new PosyChangeNotice();
                PosyChangeNotice.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                PosyChangeRemove = new PosyChangeRemove();
                PosyChangeRemove.Read(ip);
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
        // This restores the depth count on the protocol even if a nested Read throws partway
        // through.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosyChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Members are written in ascending ID order, from 1 to 4. Each present member nests its
        // own struct inside this one.
        if (PosyChangeAdd != null && __isset.PosyChangeAdd)
        {
          field.Name = "PosyChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          PosyChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (PosyChangeInform != null && __isset.PosyChangeInform)
        {
          field.Name = "PosyChangeInform";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          PosyChangeInform.Write(op);
          op.WriteFieldEnd();
        }
        if (PosyChangeNotice != null && __isset.PosyChangeNotice)
        {
          field.Name = "PosyChangeNotice";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          PosyChangeNotice.Write(op);
          op.WriteFieldEnd();
        }
        if (PosyChangeRemove != null && __isset.PosyChangeRemove)
        {
          field.Name = "PosyChangeRemove";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          PosyChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        // The Stop marker tells the reader that no more members follow.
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
