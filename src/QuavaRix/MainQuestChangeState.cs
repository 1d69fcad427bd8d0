/*
 * Holds one record made of a reference number, three flags, three integers and a state, and
 * converts it to and from the Thrift wire format. Every property setter also marks a private flag
 * saying the value was assigned. Write checks those flags so that only assigned fields are
 * emitted. Read stores each decoded value through the same setters, so an object that was read
 * re-encodes exactly the fields it received. Read and Write do not depend on each other and can be
 * called in any order.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class MainQuestChangeState : TBase
  {
    /// <summary>
    /// The backing fields start at 0, false or the enum's zero value. The getters return that
    /// default even when nothing was assigned, so outside code cannot tell an absent field from a
    /// real zero.
    /// </summary>
    private int _MainQuestRef;
    private bool _Cond1;
    private bool _Cond2;
    private bool _Cond3;
    private int _Value1;
    private int _Value2;
    private int _Value3;
    private MainQuestState _State;

    public int MainQuestRef
    {
      get
      {
        return _MainQuestRef;
      }
      set
      {
        // The flag is raised on every assignment, including an assignment of 0. After that, Write
        // emits field 1 no matter what value it holds.
        __isset.MainQuestRef = true;
        this._MainQuestRef = value;
      }
    }

    public bool Cond1
    {
      get
      {
        return _Cond1;
      }
      set
      {
        __isset.Cond1 = true;
        this._Cond1 = value;
      }
    }

    public bool Cond2
    {
      get
      {
        return _Cond2;
      }
      set
      {
        __isset.Cond2 = true;
        this._Cond2 = value;
      }
    }

    public bool Cond3
    {
      get
      {
        return _Cond3;
      }
      set
      {
        __isset.Cond3 = true;
        this._Cond3 = value;
      }
    }

    public int Value1
    {
      get
      {
        return _Value1;
      }
      set
      {
        __isset.Value1 = true;
        this._Value1 = value;
      }
    }

    public int Value2
    {
      get
      {
        return _Value2;
      }
      set
      {
        __isset.Value2 = true;
        this._Value2 = value;
      }
    }

    public int Value3
    {
      get
      {
        return _Value3;
      }
      set
      {
        __isset.Value3 = true;
        this._Value3 = value;
      }
    }

    public MainQuestState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }

    /// <summary>
    /// There is one flag per field, and all start false. Nothing in this class ever resets a flag
    /// to false, so once a field has been assigned or read it stays in every later Write.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool MainQuestRef;
      public bool Cond1;
      public bool Cond2;
      public bool Cond3;
      public bool Value1;
      public bool Value2;
      public bool Value3;
      public bool State;
    }

    public void Read(TProtocol ip)
    {
      // This pairs with the decrement in the finally block. The protocol's nesting count stays
      // balanced even if decoding throws partway through.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Fields may arrive in any order, and the loop ends only at the Stop marker. If the same
        // ID arrives twice, the later value overwrites the earlier one through the setter.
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
              // A field with ID 1 but a type other than I32 is skipped. MainQuestRef then keeps
              // its previous value and its flag is not changed.
              if (field.Type == TType.I32)
              {
                MainQuestRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Bool)
              {
                Cond1 = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Bool)
              {
                Cond2 = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Bool)
              {
                Cond3 = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                Value1 = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                Value2 = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32)
              {
                Value3 = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I32)
              {
                // The raw integer is cast straight to the enum. A number with no named
                // MainQuestState member is kept as it is rather than rejected.
                State = (MainQuestState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // An unknown ID is skipped according to its declared type, so fields added by a peer
              // do not disrupt decoding of the known ones.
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
        TStruct struc = new TStruct("MainQuestChangeState");
        op.WriteStructBegin(struc);
        // A single descriptor is reused for every field. Each block overwrites Name, Type and ID
        // before calling WriteFieldBegin.
        TField field = new TField();
        // Example: a new object with only Value2 = 5 assigned writes just field 6 as I32 with
        // value 5, then the stop marker. The other getters are never used.
        if (__isset.MainQuestRef)
        {
          field.Name = "MainQuestRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(MainQuestRef);
          op.WriteFieldEnd();
        }
        if (__isset.Cond1)
        {
          field.Name = "Cond1";
          field.Type = TType.Bool;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteBool(Cond1);
          op.WriteFieldEnd();
        }
        if (__isset.Cond2)
        {
          field.Name = "Cond2";
          field.Type = TType.Bool;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteBool(Cond2);
          op.WriteFieldEnd();
        }
        if (__isset.Cond3)
        {
          field.Name = "Cond3";
          field.Type = TType.Bool;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteBool(Cond3);
          op.WriteFieldEnd();
        }
        if (__isset.Value1)
        {
          field.Name = "Value1";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(Value1);
          op.WriteFieldEnd();
        }
        if (__isset.Value2)
        {
          field.Name = "Value2";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(Value2);
          op.WriteFieldEnd();
        }
        if (__isset.Value3)
        {
          field.Name = "Value3";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(Value3);
          op.WriteFieldEnd();
        }
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 8;
          op.WriteFieldBegin(field);
          // The enum is written as its underlying int, which matches the cast applied when field 8
          // is read.
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        // The stop marker is mandatory, because a reader's field loop ends only when it sees it.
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
