using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FactoryChangeBase : TBase
  {
    private FactoryChangeAdd _FactoryChangeAdd;
    private FactoryChangeMove _FactoryChangeMove;
    private FactoryChangeRemove _FactoryChangeRemove;
    private FactoryChangeState _FactoryChangeState;
    private FactoryProductChangeState _FactoryProductChangeState;

    public FactoryChangeAdd FactoryChangeAdd
    {
      get
      {
        return _FactoryChangeAdd;
      }
      set
      {
        __isset.FactoryChangeAdd = true;
        this._FactoryChangeAdd = value;
      }
    }

    public FactoryChangeMove FactoryChangeMove
    {
      get
      {
        return _FactoryChangeMove;
      }
      set
      {
        __isset.FactoryChangeMove = true;
        this._FactoryChangeMove = value;
      }
    }

    public FactoryChangeRemove FactoryChangeRemove
    {
      get
      {
        return _FactoryChangeRemove;
      }
      set
      {
        __isset.FactoryChangeRemove = true;
        this._FactoryChangeRemove = value;
      }
    }

    public FactoryChangeState FactoryChangeState
    {
      get
      {
        return _FactoryChangeState;
      }
      set
      {
        __isset.FactoryChangeState = true;
        this._FactoryChangeState = value;
      }
    }

    public FactoryProductChangeState FactoryProductChangeState
    {
      get
      {
        return _FactoryProductChangeState;
      }
      set
      {
        __isset.FactoryProductChangeState = true;
        this._FactoryProductChangeState = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FactoryChangeAdd;
      public bool FactoryChangeMove;
      public bool FactoryChangeRemove;
      public bool FactoryChangeState;
      public bool FactoryProductChangeState;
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
              if (field.Type == TType.Struct)
              {
                FactoryChangeAdd = new FactoryChangeAdd();
                FactoryChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                FactoryChangeMove = new FactoryChangeMove();
                FactoryChangeMove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                FactoryChangeRemove = new FactoryChangeRemove();
                FactoryChangeRemove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                FactoryChangeState = new FactoryChangeState();
                FactoryChangeState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct)
              {
                FactoryProductChangeState = new FactoryProductChangeState();
                FactoryProductChangeState.Read(ip);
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
        TStruct struc = new TStruct("FactoryChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (FactoryChangeAdd != null && __isset.FactoryChangeAdd)
        {
          field.Name = "FactoryChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          FactoryChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (FactoryChangeMove != null && __isset.FactoryChangeMove)
        {
          field.Name = "FactoryChangeMove";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          FactoryChangeMove.Write(op);
          op.WriteFieldEnd();
        }
        if (FactoryChangeRemove != null && __isset.FactoryChangeRemove)
        {
          field.Name = "FactoryChangeRemove";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          FactoryChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        if (FactoryChangeState != null && __isset.FactoryChangeState)
        {
          field.Name = "FactoryChangeState";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          FactoryChangeState.Write(op);
          op.WriteFieldEnd();
        }
        if (FactoryProductChangeState != null && __isset.FactoryProductChangeState)
        {
          field.Name = "FactoryProductChangeState";
          field.Type = TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          FactoryProductChangeState.Write(op);
          op.WriteFieldEnd();
        }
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
