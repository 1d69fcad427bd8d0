/*
 * Holds four 16-bit channels, R, G, B and A, and serialises them as a Thrift struct with field IDs
 * 1 to 4 in that order. Setters flag each channel in __isset, Read assigns channels through those
 * setters as matching I16 fields arrive, and Write sends only the flagged ones. A channel never
 * set or never received keeps its default of 0 but is omitted when written. For example, a Color
 * read from a message that lacked A and then written again will still lack A. Values are plain
 * shorts, so anything from -32768 to 32767 passes through unchanged.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Color : TBase
  {
    private short _R;
    private short _G;
    private short _B;
    private short _A;

    public short R
    {
      get
      {
        return _R;
      }
      set
      {
        __isset.R = true;
        this._R = value;
      }
    }

    public short G
    {
      get
      {
        return _G;
      }
      set
      {
        __isset.G = true;
        this._G = value;
      }
    }

    public short B
    {
      get
      {
        return _B;
      }
      set
      {
        __isset.B = true;
        this._B = value;
      }
    }

    public short A
    {
      get
      {
        return _A;
      }
      set
      {
        __isset.A = true;
        this._A = value;
      }
    }

    /// <summary>
    /// One flag per channel. Write consults these flags rather than the values, so a channel set to
    /// 0 is still written while an unset one is not.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool R;
      public bool G;
      public bool B;
      public bool A;
    }

    public void Read(TProtocol ip)
    {
      // Balanced by the decrement in finally, so a failed read does not leave the protocol's depth
      // count raised.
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
          // Fields are matched by ID, not by position, so they may arrive in any order. Each case
          // also requires type I16; otherwise the bytes are skipped and that channel is left as it
          // was.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I16)
              {
                R = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                G = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I16)
              {
                B = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16)
              {
                A = ip.ReadI16();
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
        TStruct struc = new TStruct("Color");
        op.WriteStructBegin(struc);
        // One TField is reused for every channel; each block overwrites Name, Type and ID before
        // writing its header.
        TField field = new TField();
        if (__isset.R)
        {
          field.Name = "R";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(R);
          op.WriteFieldEnd();
        }
        if (__isset.G)
        {
          field.Name = "G";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(G);
          op.WriteFieldEnd();
        }
        if (__isset.B)
        {
          field.Name = "B";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(B);
          op.WriteFieldEnd();
        }
        if (__isset.A)
        {
          field.Name = "A";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(A);
          op.WriteFieldEnd();
        }
        // Written even when no channel is flagged, giving an empty struct that Read turns into a
        // Color with nothing set.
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
