/*
 * Holds seven fields, namely plain integers, three enum values and a nested GrPos struct, and
 * serializes them as a Thrift struct with field IDs 1 through 7. Enums travel as I32 and are cast
 * in both directions, while Pos is read and written by delegating to GrPos's own Read and Write
 * inside the enclosing field. Assignment marks a per-field flag, Write emits only flagged fields,
 * and Pos additionally needs a non-null value.
 */
using System;
using Thrift.Protocol;
namespace QuavaRix.Blueprint
{
  public class Preset : Thrift.Protocol.TBase
  {
    private int _No;
    private PresetType _Type;
    private int _ID;
    private GrPos _Pos;
    private Direction _Dirction;
    private int _Param;
    private PresetCategory _Category;
    /// <summary>
    /// Flags are per field, so assigning Pos a null marks it set even though Write will still omit
    /// it.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool No;
      public bool Type;
      public bool ID;
      public bool Pos;
      public bool Dirction;
      public bool Param;
      public bool Category;
    }

    public int No {
      get {
        return _No;
      }
      set {
        __isset.No = true;
        this._No = value;
      }
    }

    public PresetType Type {
      get {
        return _Type;
      }
      set {
        __isset.Type = true;
        this._Type = value;
      }
    }

    public int ID {
      get {
        return _ID;
      }
      set {
        __isset.ID = true;
        this._ID = value;
      }
    }

    public GrPos Pos {
      get {
        return _Pos;
      }
      set {
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    public Direction Dirction {
      get {
        return _Dirction;
      }
      set {
        __isset.Dirction = true;
        this._Dirction = value;
      }
    }

    public int Param {
      get {
        return _Param;
      }
      set {
        __isset.Param = true;
        this._Param = value;
      }
    }

    public PresetCategory Category {
      get {
        return _Category;
      }
      set {
        __isset.Category = true;
        this._Category = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Balanced by the finally block, so the nesting count is restored whether Read returns or
      // throws, including when the nested Pos read throws.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                No = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The integer read is cast straight to PresetType with no range check, so a number
                // with no named member is stored as that raw value and written back unchanged.
                Type = (PresetType)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ID = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              // A fresh GrPos is created for each occurrence, so a stream that repeats field 4
              // keeps only the last one; the nested struct is then read from the same protocol.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Pos = new GrPos();
                Pos.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Dirction = (Direction)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Param = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Category = (PresetCategory)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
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

    /// <summary>
    /// Fields are written in ascending ID order, though Read does not depend on that order.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Preset");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.No) {
          field.Name = "No";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(No);
          oprot.WriteFieldEnd();
        }
        if (__isset.Type) {
          field.Name = "Type";
          field.Type = TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Type);
          oprot.WriteFieldEnd();
        }
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ID);
          oprot.WriteFieldEnd();
        }
        // The null check matters because the setter flags Pos even when given null; without it
        // Write would call Write on a null reference.
        if (Pos != null && __isset.Pos) {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          Pos.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Read matches by ID 5 alone, so the Name value plays no part in decoding here.
        if (__isset.Dirction) {
          field.Name = "Dirction";
          field.Type = TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Dirction);
          oprot.WriteFieldEnd();
        }
        if (__isset.Param) {
          field.Name = "Param";
          field.Type = TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Param);
          oprot.WriteFieldEnd();
        }
        // Example: Category assigned from the integer 3 is written as I32 3 under ID 7 and read
        // back by casting 3 to PresetCategory.
        if (__isset.Category) {
          field.Name = "Category";
          field.Type = TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Category);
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
