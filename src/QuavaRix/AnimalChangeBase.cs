/*
 * Describes one pet change by holding an AnimalChangeAdd and an AnimalChangeRemove as Thrift
 * struct fields 1 and 2. Read creates and fills whichever of the two arrives. Write emits each one
 * that is flagged and non-null, add before remove. Nothing here prevents both from being set; in
 * that case both are written, and a reader receives both.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// ペット状態の変更
  /// </summary>
  public class AnimalChangeBase : TBase
  {
    private AnimalChangeAdd _AnimalChangeAdd;
    /// <summary>
    /// この種別をセットした場合、ペットを増やす
    /// </summary>
    public AnimalChangeAdd AnimalChangeAdd
    {
      get
      {
        return _AnimalChangeAdd;
      }
      set
      {
        // Assigning null still flags the field; Write's null test keeps a null from being written.
        __isset.AnimalChangeAdd = true;
        this._AnimalChangeAdd = value;
      }
    }

    private AnimalChangeRemove _AnimalChangeRemove;
    /// <summary>
    /// この種別をセットした場合、ペットを減らす
    /// </summary>
    public AnimalChangeRemove AnimalChangeRemove
    {
      get
      {
        return _AnimalChangeRemove;
      }
      set
      {
        __isset.AnimalChangeRemove = true;
        this._AnimalChangeRemove = value;
      }
    }

    private struct Isset
    {
      public bool AnimalChangeAdd;
      public bool AnimalChangeRemove;
    }

    private Isset __isset;

    public AnimalChangeBase()
    {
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
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct) {
                // The nested object is created fresh and reads its own struct, so a repeated field
                // 1 replaces the earlier instance.
                AnimalChangeAdd = new AnimalChangeAdd();
                AnimalChangeAdd.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                // Same pattern for the remove change: a new instance, filled by its own Read.
                AnimalChangeRemove = new AnimalChangeRemove();
                AnimalChangeRemove.Read(ip);
              } else { 
                // A non-struct field 2 is skipped, leaving AnimalChangeRemove as it was, which is
                // null on a fresh instance.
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
        TStruct struc = new TStruct("AnimalChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Fields go out in id order. A receiver that reads only one of the two properties would
        // not see the other one if both were sent.
        if (AnimalChangeAdd != null && __isset.AnimalChangeAdd) {
          field.Name = "AnimalChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          AnimalChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (AnimalChangeRemove != null && __isset.AnimalChangeRemove) {
          field.Name = "AnimalChangeRemove";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          AnimalChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        // The stop marker ends this struct so the reader's loop exits.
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
