/*
 * Holds one TimeOrderLevel record of five values (Lv, MaxItemQty, InvenCheckPml, ValueMin and
 * ValueMax) and reads or writes it over a Thrift protocol. Every setter raises a matching __isset
 * flag. Write emits only flagged fields under ids 1 to 5 and then a stop marker, and Read accepts
 * those ids in any order, assigning through the setters so each value it takes in is flagged.
 * Fields with the wrong wire type and unknown ids are skipped. Neither method compares ValueMin
 * with ValueMax or limits any value beyond its integer width.
 */
using UnityEngine;

namespace QuavaRix
{
namespace Blueprint
{
public class TimeOrderLevel : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Lv and MaxItemQty are short, so each travels as I16 and holds values from -32768 to 32767.
    /// </summary>
    private short _Lv;
    private short _MaxItemQty;
    /// <summary>
    /// InvenCheckPml, ValueMin and ValueMax are int and travel as I32.
    /// </summary>
    private int _InvenCheckPml;
    private int _ValueMin;
    private int _ValueMax;

    public short Lv
    {
      get
      {
        return _Lv;
      }
      set
      {
        // Raising the flag here is what makes Write emit field 1; a value left at its default 0
        // without a setter call is not sent.
        __isset.Lv = true;
        this._Lv = value;
      }
    }

    public short MaxItemQty
    {
      get
      {
        return _MaxItemQty;
      }
      set
      {
        __isset.MaxItemQty = true;
        this._MaxItemQty = value;
      }
    }

    public int InvenCheckPml
    {
      get
      {
        return _InvenCheckPml;
      }
      set
      {
        __isset.InvenCheckPml = true;
        this._InvenCheckPml = value;
      }
    }

    public int ValueMin
    {
      get
      {
        return _ValueMin;
      }
      set
      {
        __isset.ValueMin = true;
        this._ValueMin = value;
      }
    }

    public int ValueMax
    {
      get
      {
        return _ValueMax;
      }
      set
      {
        __isset.ValueMax = true;
        this._ValueMax = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol ip)
    {
      // Raised before reading and lowered in finally, so the depth counter is restored even if a
      // read throws partway through.
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          Thrift.Protocol.TField field = ip.ReadFieldBegin();
          // The Stop marker written by Write is the only exit from this loop.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Only I16 is accepted for id 1; an Lv sent as I32 is skipped, and the property
              // keeps its earlier value and flag.
              if (field.Type == Thrift.Protocol.TType.I16) {
                Lv = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                MaxItemQty = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              // From id 3 on the fields are I32; a short-typed value under these ids would be
              // skipped rather than widened.
              if (field.Type == Thrift.Protocol.TType.I32) {
                InvenCheckPml = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ValueMin = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ValueMax = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Ids above 5 or below 1 are consumed whole by Skip and change nothing.
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Read never clears earlier fields, so reading into a used instance mixes old values
          // with the new ones for ids the input omits.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TimeOrderLevel");
        op.WriteStructBegin(struc);
        // Each field is written only if its flag is set, and always in id order 1 to 5.
        if (__isset.Lv) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Lv";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(Lv);
          op.WriteFieldEnd();
        }
        if (__isset.MaxItemQty) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "MaxItemQty";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(MaxItemQty);
          op.WriteFieldEnd();
        }
        if (__isset.InvenCheckPml) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "InvenCheckPml";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(InvenCheckPml);
          op.WriteFieldEnd();
        }
        if (__isset.ValueMin) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "ValueMin";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(ValueMin);
          op.WriteFieldEnd();
        }
        if (__isset.ValueMax) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "ValueMax";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(ValueMax);
          op.WriteFieldEnd();
        }
        // The stop marker ends the reader's field loop; the struct end follows it.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// All five flags start false; only the setters raise them.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Lv;
      public bool MaxItemQty;
      public bool InvenCheckPml;
      public bool ValueMin;
      public bool ValueMax;
    }
  }

}
}
