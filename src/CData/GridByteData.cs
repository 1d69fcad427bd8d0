/*
 * Serializes a width, a height and a list of signed bytes with Thrift. Read loops over incoming
 * fields until Stop and matches each by id and expected type. A field with an unexpected type or
 * an unknown id is skipped, so extra or reshaped fields do not break parsing. Write emits only
 * fields marked in __isset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace CData
{
  public partial class GridByteData : TBase
  {
    private int _Width;
    private int _Height;
    private List<sbyte> _Data;

    public int Width
    {
      get
      {
        return _Width;
      }
      set
      {
        __isset.Width = true;
        this._Width = value;
      }
    }

    public int Height
    {
      get
      {
        return _Height;
      }
      set
      {
        __isset.Height = true;
        this._Height = value;
      }
    }

    public List<sbyte> Data
    {
      get
      {
        return _Data;
      }
      set
      {
        __isset.Data = true;
        this._Data = value;
      }
    }


    /// <summary>
    /// Records which properties were assigned through their setters. Read also goes through the
    /// setters, so fields read in are marked and written back out; a field never assigned stays
    /// unmarked.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Width;
      public bool Height;
      public bool Data;
    }

    public void Read (TProtocol iprot)
    {
      // Paired with the decrement in finally so the depth count is restored even when reading
      // throws.
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          // A field absent from the input keeps its current value and set flag, e.g. a missing
          // Height leaves 0 on a new object.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                Width = iprot.ReadI32();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                Height = iprot.ReadI32();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List) {
                {
                  // A new list replaces Data each time field 3 appears, so repeated occurrences do
                  // not append.
                  Data = new List<sbyte>();
                  TList _list28 = iprot.ReadListBegin();
                  for( int _i29 = 0; _i29 < _list28.Count; ++_i29)
                  {
                    sbyte _elem30;
                    _elem30 = iprot.ReadByte();
                    Data.Add(_elem30);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("GridByteData");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // An unassigned Width is omitted rather than written as 0.
        if (__isset.Width) {
          field.Name = "Width";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Width);
          oprot.WriteFieldEnd();
        }
        if (__isset.Height) {
          field.Name = "Height";
          field.Type = TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Height);
          oprot.WriteFieldEnd();
        }
        // A null Data is left out of the output entirely, so a reader sees the field as
        // absent and keeps its own Data unchanged, typically null.
        if (Data != null && __isset.Data) {
          field.Name = "Data";
          field.Type = TType.List;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new TList(TType.Byte, Data.Count));
            foreach (sbyte _iter31 in Data)
            {
              oprot.WriteByte(_iter31);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

  }

}
