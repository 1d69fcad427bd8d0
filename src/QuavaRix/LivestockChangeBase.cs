/*
 * Holds up to three nested change structs and serialises them over a Thrift protocol: an add
 * (field 1), a remove (field 2) and a state change (field 3). Each setter raises its own __isset
 * flag, and Write sends every flagged, non-null member in ID order, so nothing here prevents more
 * than one being present at once. Read builds a fresh instance for each struct-typed field it
 * meets and lets that instance decode itself.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LivestockChangeBase : TBase
  {
    private LivestockChangeAdd _LivestockChangeAdd;
    private LivestockChangeRemove _LivestockChangeRemove;
    private LivestockChangeState _LivestockChangeState;

    public LivestockChangeAdd LivestockChangeAdd
    {
      get
      {
        return _LivestockChangeAdd;
      }
      set
      {
        __isset.LivestockChangeAdd = true;
        this._LivestockChangeAdd = value;
      }
    }

    public LivestockChangeRemove LivestockChangeRemove
    {
      get
      {
        return _LivestockChangeRemove;
      }
      set
      {
        __isset.LivestockChangeRemove = true;
        this._LivestockChangeRemove = value;
      }
    }

    public LivestockChangeState LivestockChangeState
    {
      get
      {
        return _LivestockChangeState;
      }
      set
      {
        __isset.LivestockChangeState = true;
        this._LivestockChangeState = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool LivestockChangeAdd;
      public bool LivestockChangeRemove;
      public bool LivestockChangeState;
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
          // The field ID alone selects the member. A field with the right ID but not of Struct
          // type is skipped, as are IDs other than 1, 2 and 3.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                // Assigning through the property before calling Read marks the member present even
                // if the nested read throws partway through.
                LivestockChangeAdd = new LivestockChangeAdd();
                LivestockChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // Field 2 fills LivestockChangeRemove the same way, whether or not field 1 was
                // present.
                LivestockChangeRemove = new LivestockChangeRemove();
                LivestockChangeRemove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                LivestockChangeState = new LivestockChangeState();
                LivestockChangeState.Read(ip);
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

    /// <summary>
    /// Members are written in the fixed order 1, 2, 3, whatever order the setters were called in.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("LivestockChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Null members are left out even when flagged, so setting LivestockChangeAdd to null
        // writes no field 1.
        if (LivestockChangeAdd != null && __isset.LivestockChangeAdd)
        {
          field.Name = "LivestockChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          LivestockChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (LivestockChangeRemove != null && __isset.LivestockChangeRemove)
        {
          field.Name = "LivestockChangeRemove";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          LivestockChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        if (LivestockChangeState != null && __isset.LivestockChangeState)
        {
          field.Name = "LivestockChangeState";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          LivestockChangeState.Write(op);
          op.WriteFieldEnd();
        }
        // With no member set, only the Stop marker is written, and reading it back yields an
        // object whose three members are all null.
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
