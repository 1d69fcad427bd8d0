/*
 * Wraps one change to a main quest, holding an optional MainQuestChangeAdd in field 1 and an
 * optional MainQuestChangeState in field 2. Both are nested structs that read and write themselves
 * on the same protocol. Each setter raises a presence flag, and Write emits a member only when its
 * flag is set and it is non-null. Nothing here stops both members from being set at once; if both
 * are set, both are written. Read creates a fresh nested object for each struct field it meets and
 * skips unknown or mistyped fields.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class MainQuestChangeBase : TBase
  {
    private MainQuestChangeAdd _MainQuestChangeAdd;
    private MainQuestChangeState _MainQuestChangeState;

    public MainQuestChangeAdd MainQuestChangeAdd
    {
      get
      {
        return _MainQuestChangeAdd;
      }
      set
      {
        __isset.MainQuestChangeAdd = true;
        this._MainQuestChangeAdd = value;
      }
    }

    public MainQuestChangeState MainQuestChangeState
    {
      get
      {
        return _MainQuestChangeState;
      }
      set
      {
        __isset.MainQuestChangeState = true;
        this._MainQuestChangeState = value;
      }
    }

    /// <summary>
    /// Since both members are reference types, Write also needs a non-null check: assigning null
    /// sets the flag but the field is then left out.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool MainQuestChangeAdd;
      public bool MainQuestChangeState;
    }

    /// <summary>
    /// The recursion depth raised here stays in effect while the nested Read calls run, so each
    /// nesting level adds to the protocol's depth count.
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
                // A new instance is assigned before reading, so a repeated field 1 replaces the
                // earlier object instead of merging into it.
                MainQuestChangeAdd = new MainQuestChangeAdd();
                MainQuestChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // Field 2 gets the same treatment: a fresh MainQuestChangeState is read from the
                // stream, and it is only filled in once its own Read returns.
                MainQuestChangeState = new MainQuestChangeState();
                MainQuestChangeState.Read(ip);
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
        TStruct struc = new TStruct("MainQuestChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The nested Write produces the full inner struct, including its own Stop marker, between
        // this field's begin and end calls.
        if (MainQuestChangeAdd != null && __isset.MainQuestChangeAdd)
        {
          field.Name = "MainQuestChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          MainQuestChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (MainQuestChangeState != null && __isset.MainQuestChangeState)
        {
          field.Name = "MainQuestChangeState";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          MainQuestChangeState.Write(op);
          op.WriteFieldEnd();
        }
        // Fields 1 and 2 are written in ID order, followed by the Stop marker that ends the
        // reader's loop.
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
