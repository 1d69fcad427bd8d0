/*
 * Describes one Posy entry with two integers and a GrPos position, readable and writable through
 * Thrift. Setters mark each field present. Read stores decoded fields through them, and Write
 * sends flagged fields by ID, skipping a null Pos, so an instance read from the stream re-encodes
 * with the same field set.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Posy : TBase
  {
    private int _PosyNo;
    private int _PosyRef;
    /// <summary>
    /// Nested position struct; it is the only reference field, so the only one Write tests for
    /// null.
    /// </summary>
    private GrPos _Pos;

    public int PosyNo
    {
      get
      {
        return _PosyNo;
      }
      set
      {
        __isset.PosyNo = true;
        this._PosyNo = value;
      }
    }

    public int PosyRef
    {
      get
      {
        return _PosyRef;
      }
      set
      {
        __isset.PosyRef = true;
        this._PosyRef = value;
      }
    }

    public GrPos Pos
    {
      get
      {
        return _Pos;
      }
      set
      {
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool PosyNo;
      public bool PosyRef;
      public bool Pos;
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
          // Fields can arrive in any order; the loop ends only on a Stop field.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              // ID 1 must arrive as I32; any other type is skipped and PosyNo stays unflagged.
              if (field.Type == TType.I32)
              {
                PosyNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                PosyRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                // A new GrPos is built for each occurrence, so a repeated ID 3 replaces the
                // earlier position.
                Pos = new GrPos();
                Pos.Read(ip);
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
        TStruct struc = new TStruct("Posy");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Flag-driven: PosyNo set to 0 is sent, never set is left out.
        if (__isset.PosyNo)
        {
          field.Name = "PosyNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(PosyNo);
          op.WriteFieldEnd();
        }
        if (__isset.PosyRef)
        {
          field.Name = "PosyRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(PosyRef);
          op.WriteFieldEnd();
        }
        // Pos is written only when flagged and non-null.
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          Pos.Write(op);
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
