/*
 * Holds one preset town object as a Thrift struct and moves it to and from a Thrift protocol. Each
 * property setter raises its own flag in __isset. Read therefore marks exactly the fields it found
 * in the stream, and Write emits only fields that were assigned, either by code or by an earlier
 * Read. A value that was never assigned, such as an Id left at 0, is omitted from the output
 * rather than written as 0. Read and Write both raise the protocol's recursion depth and always
 * lower it again in finally, even when a read throws.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace CData
{
  /// <summary>
  /// Thrift struct: one object of a preset town. Ref is its blueprint row, Pos its grid cell,
  /// Direction the name of its facing, and SubData a kind-dependent value (crop, product, height,
  /// or the ranch a livestock belongs to).
  /// </summary>
  public class TownObjectData : TBase
  {
    private long _Id;
    private int _Ref;
    private QuavaRix.GrPos _Pos;
    private string _Direction;
    private long _SubData;

    public long Id
    {
      get
      {
        return _Id;
      }
      set
      {
        __isset.Id = true;
        this._Id = value;
      }
    }

    public int Ref
    {
      get
      {
        return _Ref;
      }
      set
      {
        __isset.Ref = true;
        this._Ref = value;
      }
    }

    public QuavaRix.GrPos Pos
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

    public string Direction
    {
      get
      {
        return _Direction;
      }
      set
      {
        __isset.Direction = true;
        this._Direction = value;
      }
    }

    public long SubData
    {
      get
      {
        return _SubData;
      }
      set
      {
        __isset.SubData = true;
        this._SubData = value;
      }
    }


    /// <summary>
    /// Per-field presence flags. Only the property setters change them and nothing here clears
    /// them, so once a field is set it stays marked for writing.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Id;
      public bool Ref;
      public bool Pos;
      public bool Direction;
      public bool SubData;
    }

    public void Read (TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        // Fields can arrive in any order, and the loop ends at a Stop marker. Each field is
        // dispatched on its numeric ID, not on its name.
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A known ID that arrives with an unexpected wire type is skipped, so the property
              // and its flag keep their earlier state.
              if (field.Type == TType.I64) {
                Id = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                Ref = iprot.ReadI32();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct) {
                // The position is read into a fresh GrPos and only assigned afterwards, so if its
                // Read throws, Pos keeps its earlier value.
                QuavaRix.GrPos pos = new QuavaRix.GrPos();
                pos.Read(iprot);
                Pos = pos;
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.String) {
                Direction = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I64) {
                SubData = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, so a stream that carries extra fields still reads.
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
        TStruct struc = new TStruct("TownObjectData");
        oprot.WriteStructBegin(struc);
        // One TField instance is reused, and each block overwrites its name, type and ID before
        // WriteFieldBegin.
        TField field = new TField();
        if (__isset.Id) {
          field.Name = "Id";
          field.Type = TType.I64;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Id);
          oprot.WriteFieldEnd();
        }
        if (__isset.Ref) {
          field.Name = "Ref";
          field.Type = TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Ref);
          oprot.WriteFieldEnd();
        }
        if (__isset.Pos) {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          Pos.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Direction is the only field that is also checked for null, so a string that was set but
        // is null is left out instead of written.
        if (Direction != null && __isset.Direction) {
          field.Name = "Direction";
          field.Type = TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Direction);
          oprot.WriteFieldEnd();
        }
        if (__isset.SubData) {
          field.Name = "SubData";
          field.Type = TType.I64;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(SubData);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the struct, and Read's loop depends on it to finish.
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
