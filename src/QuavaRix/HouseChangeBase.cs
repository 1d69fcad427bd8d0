/*
 * Wraps up to four kinds of house change, each its own struct type, into one Thrift message with
 * fields 1 to 4. Read creates and decodes whichever nested change structs arrive and skips
 * anything else. Write sends each change that is both assigned and non-null, in ID order. The code
 * does not limit how many of the four are present, so one message can carry none, one or several
 * changes, and any of the properties may be null after a read.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class HouseChangeBase : TBase
  {
    /// <summary>
    /// All four fields start as null and stay null unless they are assigned or present in the
    /// decoded input.
    /// </summary>
    private HouseChangeState _HouseChangeState;
    private HouseChangeInteriorPoint _HouseChangeInteriorPoint;
    private HouseChangeInteriorRemoveAll _HouseChangeInteriorRemoveAll;
    private HouseChangeMove _HouseChangeMove;

    public HouseChangeState HouseChangeState
    {
      get
      {
        return _HouseChangeState;
      }
      set
      {
        __isset.HouseChangeState = true;
        this._HouseChangeState = value;
      }
    }

    public HouseChangeInteriorPoint HouseChangeInteriorPoint
    {
      get
      {
        return _HouseChangeInteriorPoint;
      }
      set
      {
        __isset.HouseChangeInteriorPoint = true;
        this._HouseChangeInteriorPoint = value;
      }
    }

    public HouseChangeInteriorRemoveAll HouseChangeInteriorRemoveAll
    {
      get
      {
        return _HouseChangeInteriorRemoveAll;
      }
      set
      {
        __isset.HouseChangeInteriorRemoveAll = true;
        this._HouseChangeInteriorRemoveAll = value;
      }
    }

    public HouseChangeMove HouseChangeMove
    {
      get
      {
        return _HouseChangeMove;
      }
      set
      {
        __isset.HouseChangeMove = true;
        this._HouseChangeMove = value;
      }
    }

    /// <summary>
    /// The flags record assignment, not content: setting a property to null still turns its flag
    /// on, yet Write then omits it because of the null test.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool HouseChangeState;
      public bool HouseChangeInteriorPoint;
      public bool HouseChangeInteriorRemoveAll;
      public bool HouseChangeMove;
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
          // Every case requires wire type Struct, and a matching ID with any other type is
          // skipped, leaving that change as it was.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                // Each nested change is a fresh object decoded by its own Read, which raises the
                // protocol depth again while it runs.
                HouseChangeState = new HouseChangeState();
                HouseChangeState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                HouseChangeInteriorPoint = new HouseChangeInteriorPoint();
                HouseChangeInteriorPoint.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                HouseChangeInteriorRemoveAll = new HouseChangeInteriorRemoveAll();
                HouseChangeInteriorRemoveAll.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                HouseChangeMove = new HouseChangeMove();
                HouseChangeMove.Read(ip);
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
        // Balances the increment at the top even if a nested Read throws, so the protocol's depth
        // count is not left raised.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("HouseChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // For example, with only HouseChangeMove assigned, the output is field 4 holding the
        // nested struct and then the stop marker, and fields 1 to 3 are not written at all.
        if (HouseChangeState != null && __isset.HouseChangeState)
        {
          field.Name = "HouseChangeState";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          HouseChangeState.Write(op);
          op.WriteFieldEnd();
        }
        if (HouseChangeInteriorPoint != null && __isset.HouseChangeInteriorPoint)
        {
          field.Name = "HouseChangeInteriorPoint";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          HouseChangeInteriorPoint.Write(op);
          op.WriteFieldEnd();
        }
        if (HouseChangeInteriorRemoveAll != null && __isset.HouseChangeInteriorRemoveAll)
        {
          field.Name = "HouseChangeInteriorRemoveAll";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          HouseChangeInteriorRemoveAll.Write(op);
          op.WriteFieldEnd();
        }
        if (HouseChangeMove != null && __isset.HouseChangeMove)
        {
          field.Name = "HouseChangeMove";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          HouseChangeMove.Write(op);
          op.WriteFieldEnd();
        }
        // Marks the end of the fields, so a reader's loop exits when it reaches TType.Stop.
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
