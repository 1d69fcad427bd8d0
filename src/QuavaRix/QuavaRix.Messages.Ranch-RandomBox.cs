/*
 * Defines request and reply messages for moving and removing ranch entries, a random box record
 * and its change wrapper, and a cool-time skip request and reply, each converting itself to and
 * from a Thrift protocol stream. Every type keeps its values in private fields behind properties
 * whose setters also turn on a matching flag in a private Isset struct. Write emits only flagged
 * fields, in ascending field ID order, and ends with a stop marker. Read walks the incoming fields
 * until that marker and assigns through the same properties, so decoded values become flagged and
 * go back out on a later Write. Nested structs and list elements are read and written by calling
 * their own Read and Write on the same protocol, so they share its recursion depth counter.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix {
  /// <summary>
  /// Reply to a ranch move, with a result code as field 1 and a list of change entries as field 2.
  /// Both fields are optional on the wire, so callers must allow for a null list after Read.
  /// </summary>
  public class RanchMoveAck : AckBase, TBase
  {
    /// <summary>
    /// Stays at the enum's zero value when field 1 is absent from the stream, because Read assigns
    /// it only when field 1 arrives with type I32.
    /// </summary>
    private RanchResult _Result;
    /// <summary>
    /// 乗り役変更前の乗り役、乗り物変更後の乗り役が含まれます。
    /// 
    /// </summary>
    private List<RanchChangeBase> _RanchChangeList;

    public RanchResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // The flag is set for any assigned value, even the enum default or a null list. Nothing in
        // this class clears it again.
        __isset.Result = true;
        this._Result = value;
      }
    }

    /// <summary>
    /// 乗り役変更前の乗り役、乗り物変更後の乗り役が含まれます。
    /// </summary>
    public List<RanchChangeBase> RanchChangeList
    {
      get
      {
        return _RanchChangeList;
      }
      set
      {
        __isset.RanchChangeList = true;
        this._RanchChangeList = value;
      }
    }


    /// <summary>
    /// One flag per field, all false on construction. Write consults these flags rather than
    /// comparing values with defaults, so a Result of zero is still sent once it has been set.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool RanchChangeList;
    }

    /// <summary>
    /// Decodes fields in whatever order they arrive. A known ID with an unexpected wire type is
    /// skipped rather than rejected, and unlisted IDs are skipped too, so a sender with extra
    /// fields can still be read.
    /// </summary>
    public void Read (TProtocol ip)
    {
      TField field;
      // The depth counter rises before any read and falls in the finally block, so an exception
      // from a nested element still leaves the protocol's depth balanced for the caller.
      ip.IncrementRecursionDepth();
      try
      {
        TStruct struc = ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // The stop marker is the only normal exit from this loop.
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                // The cast does not check the integer against the defined RanchResult members, so
                // an unknown code from the peer is kept as an undefined enum value instead of
                // failing.
                Result = (RanchResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any earlier one, so a repeated field 2 keeps only the
                  // last occurrence. The list is assigned before its elements are read, so if an
                  // element read throws, the property already holds the entries read so far.
                  RanchChangeList = new List<RanchChangeBase>();
                  TList _list209 = ip.ReadListBegin();
                  // The loop bound comes from the count in the list header, and each element is
                  // read by its own Read on the same protocol.
                  for( int _i210 = 0; _i210 < _list209.Count; ++_i210)
                  {
                    RanchChangeBase _elem211 = new RanchChangeBase();
                    _elem211.Read(ip);
                    RanchChangeList.Add(_elem211);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Every field is closed after handling, including skipped ones, so the protocol is
          // positioned at the next field header.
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
    /// Serialises only flagged fields. Reading an object and then writing it reproduces the fields
    /// it received, except that an empty list is dropped.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RanchMoveAck");
        op.WriteStructBegin(struc);
        // One TField instance is reused for every field header, with its name, type and ID
        // overwritten before each WriteFieldBegin.
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // A list is written only when it is flagged, non-null and has at least one element. An
        // empty list therefore goes out as an absent field, and this class's Read leaves
        // RanchChangeList null rather than empty.
        if (RanchChangeList != null && __isset.RanchChangeList && RanchChangeList.Count != 0) {
          field.Name = "RanchChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares element type Struct and the element count up front, and Read
            // relies on that count to know how many elements to pull.
            op.WriteListBegin(new TList(TType.Struct, RanchChangeList.Count));
            foreach (RanchChangeBase _iter212 in RanchChangeList)
            {
              _iter212.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker ends Read's loop. Without it, the reader would take the following bytes
        // as another field header.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

  }

  /// <summary>
  /// Request carrying an int ranch number as field 1, a grid position struct as field 2 and a
  /// direction enum as field 3. Each field is optional on the wire.
  /// </summary>
  public class RanchMoveReq : ReqBase, TBase
  {
    private int _RanchNo;
    /// <summary>
    /// グリッドのポジション
    /// 乗り物を移動する場合は乗り物の左下のポジションを指定してください。
    /// 
    /// </summary>
    private GrPos _Pos;
    /// <summary>
    /// 移動する方向
    /// 
    /// </summary>
    private Blueprint.Direction _Direction;

    public int RanchNo
    {
      get
      {
        return _RanchNo;
      }
      set
      {
        __isset.RanchNo = true;
        this._RanchNo = value;
      }
    }

    /// <summary>
    /// グリッドのポジション
    /// 乗り物を移動する場合は乗り物の左下のポジションを指定してください。
    /// </summary>
    public GrPos Pos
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

    /// <summary>
    /// 移動する方向
    /// </summary>
    public Blueprint.Direction Direction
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


    /// <summary>
    /// Flags for the three request fields. Pos is a reference, so Write also checks it for null,
    /// while RanchNo and Direction rely on their flags alone.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool RanchNo;
      public bool Pos;
      public bool Direction;
    }

    /// <summary>
    /// Pos is decoded only when field 2 has wire type Struct. The nested GrPos then consumes its
    /// own fields from the protocol before this loop reads the next header.
    /// </summary>
    public void Read (TProtocol ip)
    {
      TField field;
      ip.IncrementRecursionDepth();
      try
      {
        TStruct struc = ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                RanchNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                // A new GrPos is assigned before its contents are read, so Pos is flagged and
                // non-null even if the nested Read fails partway.
                Pos = new GrPos();
                Pos.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                // As with Result above, the integer is cast to Blueprint.Direction without a range
                // check.
                Direction = (Blueprint.Direction)ip.ReadI32();
              } else { 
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
    /// Fields go out in the order 1, 2, 3. Read does not depend on this order, but the stop marker
    /// must come last.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RanchMoveReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.RanchNo) {
          field.Name = "RanchNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RanchNo);
          op.WriteFieldEnd();
        }
        // Pos needs both its flag and a non-null value. Setting Pos to null flags it but still
        // leaves field 2 out of the output.
        if (Pos != null && __isset.Pos) {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        // Direction is a value type, so its flag alone decides whether field 3 is sent.
        if (__isset.Direction) {
          field.Name = "Direction";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Direction);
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

  /// <summary>
  /// Reply to a ranch removal with the same field IDs and wire types as RanchMoveAck. The result
  /// code is field 1 and the change entries are field 2, and the struct name passed by Write
  /// differs.
  /// </summary>
  public class RanchRemoveAck : AckBase, TBase
  {
    private RanchResult _Result;
    /// <summary>
    /// 乗り役変更前の乗り役が含まれます。
    /// 
    /// </summary>
    private List<RanchChangeBase> _RanchChangeList;

    public RanchResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    /// <summary>
    /// 乗り役変更前の乗り役が含まれます。
    /// </summary>
    public List<RanchChangeBase> RanchChangeList
    {
      get
      {
        return _RanchChangeList;
      }
      set
      {
        __isset.RanchChangeList = true;
        this._RanchChangeList = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool RanchChangeList;
    }

    /// <summary>
    /// Example: a stream holding field 1 as I32 value 3 and field 2 as a String gives a Result cast
    /// from 3. The string is skipped, so RanchChangeList stays null and unflagged.
    /// </summary>
    public void Read (TProtocol ip)
    {
      TField field;
      ip.IncrementRecursionDepth();
      try
      {
        TStruct struc = ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                Result = (RanchResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // As in RanchMoveAck, a repeated field 2 replaces the earlier list instead of
                  // appending to it.
                  RanchChangeList = new List<RanchChangeBase>();
                  TList _list213 = ip.ReadListBegin();
                  for( int _i214 = 0; _i214 < _list213.Count; ++_i214)
                  {
                    RanchChangeBase _elem215 = new RanchChangeBase();
                    _elem215.Read(ip);
                    RanchChangeList.Add(_elem215);
                  }
                  ip.ReadListEnd();
                }
              } else { 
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
        TStruct struc = new TStruct("RanchRemoveAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // An empty change list is omitted here too, so a removal that reports no changes reaches
        // the receiver with a null list.
        if (RanchChangeList != null && __isset.RanchChangeList && RanchChangeList.Count != 0) {
          field.Name = "RanchChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, RanchChangeList.Count));
            foreach (RanchChangeBase _iter216 in RanchChangeList)
            {
              _iter216.Write(op);
            }
            op.WriteListEnd();
          }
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

  /// <summary>
  /// Removal request carrying only a ranch number. An instance whose RanchNo was never set writes
  /// just the stop marker, and reading that back leaves RanchNo at 0 with its flag clear.
  /// </summary>
  public class RanchRemoveReq : ReqBase, TBase
  {
    private int _RanchNo;

    public int RanchNo
    {
      get
      {
        return _RanchNo;
      }
      set
      {
        __isset.RanchNo = true;
        this._RanchNo = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool RanchNo;
    }

    /// <summary>
    /// Example: if field 1 arrives as I64 instead of I32, the whole value is skipped, RanchNo stays
    /// 0 and unflagged, and a later Write omits it.
    /// </summary>
    public void Read (TProtocol ip)
    {
      TField field;
      ip.IncrementRecursionDepth();
      try
      {
        TStruct struc = ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                RanchNo = ip.ReadI32();
              } else { 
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
        TStruct struc = new TStruct("RanchRemoveReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An explicitly set RanchNo of 0 is still sent. Only the flag, not the value, separates
        // that from an unset number.
        if (__isset.RanchNo) {
          field.Name = "RanchNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RanchNo);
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

  /// <summary>
  /// Random box record with a reference number, an expiry time and a state. It uses the same field
  /// IDs and wire types as RandomBoxChangeState.
  /// </summary>
  public class RandomBox : TBase
  {
    private int _RandomBoxRef;
    /// <summary>
    /// Held as a DateTime but carried on the wire as its Ticks count in an I64.
    /// </summary>
    private DateTime _ExpireAt;
    private RandomBoxState _State;

    public int RandomBoxRef
    {
      get
      {
        return _RandomBoxRef;
      }
      set
      {
        __isset.RandomBoxRef = true;
        this._RandomBoxRef = value;
      }
    }

    public DateTime ExpireAt
    {
      get
      {
        return _ExpireAt;
      }
      set
      {
        __isset.ExpireAt = true;
        this._ExpireAt = value;
      }
    }

    public RandomBoxState State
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


    private Isset __isset;
    private struct Isset {
      public bool RandomBoxRef;
      public bool ExpireAt;
      public bool State;
    }

    /// <summary>
    /// Example: fields arriving in the order 3, 1, 2 fill State, RandomBoxRef and ExpireAt in that
    /// order. A second field 1 in the same stream overwrites the first value.
    /// </summary>
    public void Read (TProtocol ip)
    {
      TField field;
      ip.IncrementRecursionDepth();
      try
      {
        TStruct struc = ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                RandomBoxRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                // The tick count goes straight into the DateTime constructor, which throws
                // ArgumentOutOfRangeException for values below zero or above
                // DateTime.MaxValue.Ticks. The result has DateTimeKind.Unspecified.
                ExpireAt = new DateTime(ip.ReadI64());
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                // The state integer is cast without checking it against the defined RandomBoxState
                // members.
                State = (RandomBoxState)ip.ReadI32();
              } else { 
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
        TStruct struc = new TStruct("RandomBox");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.RandomBoxRef) {
          field.Name = "RandomBoxRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RandomBoxRef);
          op.WriteFieldEnd();
        }
        if (__isset.ExpireAt) {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks are sent, so a local value and a UTC value with the same tick count become
          // indistinguishable after a round trip.
          op.WriteI64(ExpireAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.State) {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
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

  /// <summary>
  /// サーバーからクライアントへの変更通知用
  /// </summary>
  public class RandomBoxChangeBase : TBase
  {
    /// <summary>
    /// Wraps one RandomBoxChangeState as field 1. The property shares its type's name: in new
    /// RandomBoxChangeState() the name means the type, while RandomBoxChangeState.Read(ip) calls
    /// the instance method on the property.
    /// </summary>
    private RandomBoxChangeState _RandomBoxChangeState;

    public RandomBoxChangeState RandomBoxChangeState
    {
      get
      {
        return _RandomBoxChangeState;
      }
      set
      {
        __isset.RandomBoxChangeState = true;
        this._RandomBoxChangeState = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool RandomBoxChangeState;
    }

    public void Read (TProtocol ip)
    {
      TField field;
      ip.IncrementRecursionDepth();
      try
      {
        TStruct struc = ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct) {
                // The new instance is stored before it is filled, so the wrapper is flagged as
                // soon as field 1 appears with the Struct type.
                RandomBoxChangeState = new RandomBoxChangeState();
                RandomBoxChangeState.Read(ip);
              } else { 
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
        TStruct struc = new TStruct("RandomBoxChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Assigning null flags the property, but Write still leaves field 1 out, so the receiver
        // sees no state.
        if (RandomBoxChangeState != null && __isset.RandomBoxChangeState) {
          field.Name = "RandomBoxChangeState";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          RandomBoxChangeState.Write(op);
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

  /// <summary>
  /// Carries the same three fields, IDs and wire types as RandomBox. Its Read and Write differ only
  /// in the struct name passed to WriteStructBegin.
  /// </summary>
  public class RandomBoxChangeState : TBase
  {
    private int _RandomBoxRef;
    private DateTime _ExpireAt;
    private RandomBoxState _State;

    public int RandomBoxRef
    {
      get
      {
        return _RandomBoxRef;
      }
      set
      {
        __isset.RandomBoxRef = true;
        this._RandomBoxRef = value;
      }
    }

    public DateTime ExpireAt
    {
      get
      {
        return _ExpireAt;
      }
      set
      {
        __isset.ExpireAt = true;
        this._ExpireAt = value;
      }
    }

    public RandomBoxState State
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


    private Isset __isset;
    private struct Isset {
      public bool RandomBoxRef;
      public bool ExpireAt;
      public bool State;
    }

    public void Read (TProtocol ip)
    {
      TField field;
      ip.IncrementRecursionDepth();
      try
      {
        TStruct struc = ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                RandomBoxRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                // As in RandomBox, ticks outside the DateTime range make this constructor throw,
                // and the Kind is not carried.
                ExpireAt = new DateTime(ip.ReadI64());
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                State = (RandomBoxState)ip.ReadI32();
              } else { 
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
        TStruct struc = new TStruct("RandomBoxChangeState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.RandomBoxRef) {
          field.Name = "RandomBoxRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RandomBoxRef);
          op.WriteFieldEnd();
        }
        if (__isset.ExpireAt) {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(ExpireAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.State) {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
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

  /// <summary>
  /// Reply to a cool-time skip, with a result code as field 1 and two independent optional lists:
  /// updated random box entries as field 2 and avatar money changes as field 3.
  /// </summary>
  public class RandomBoxCoolTimeSkipAck : AckBase, TBase
  {
    private RandomBoxResult _Result;
    /// <summary>
    /// 変更後の抽選BOXの情報が格納されています。
    /// </summary>
    private List<RandomBoxChangeBase> _RandomBoxChangeList;
    /// <summary>
    /// 変更後の所持通貨情報が格納されています。
    /// </summary>
    private List<AvatarMoneyChangeBase> _MoneyChangeList;

    public RandomBoxResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    /// <summary>
    /// 変更後の抽選BOXの情報が格納されています。
    /// </summary>
    public List<RandomBoxChangeBase> RandomBoxChangeList
    {
      get
      {
        return _RandomBoxChangeList;
      }
      set
      {
        __isset.RandomBoxChangeList = true;
        this._RandomBoxChangeList = value;
      }
    }

    /// <summary>
    /// 変更後の所持通貨情報が格納されています。
    /// </summary>
    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return _MoneyChangeList;
      }
      set
      {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool RandomBoxChangeList;
      public bool MoneyChangeList;
    }

    /// <summary>
    /// Fields 2 and 3 are both lists of structs, and each element reads itself from the same
    /// protocol. An exception inside any element stops the whole read.
    /// </summary>
    public void Read (TProtocol ip)
    {
      TField field;
      ip.IncrementRecursionDepth();
      try
      {
        TStruct struc = ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                Result = (RandomBoxResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A repeated field 2 replaces the earlier list, and the list is visible before
                  // all of its elements are read.
                  RandomBoxChangeList = new List<RandomBoxChangeBase>();
                  TList _list217 = ip.ReadListBegin();
                  for( int _i218 = 0; _i218 < _list217.Count; ++_i218)
                  {
                    RandomBoxChangeBase _elem219 = new RandomBoxChangeBase();
                    _elem219.Read(ip);
                    RandomBoxChangeList.Add(_elem219);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List) {
                {
                  // Field 3 is handled independently of field 2, so either may arrive first or be
                  // missing.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list220 = ip.ReadListBegin();
                  for( int _i221 = 0; _i221 < _list220.Count; ++_i221)
                  {
                    AvatarMoneyChangeBase _elem222 = new AvatarMoneyChangeBase();
                    _elem222.Read(ip);
                    MoneyChangeList.Add(_elem222);
                  }
                  ip.ReadListEnd();
                }
              } else { 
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
    /// Example: with Result set, RandomBoxChangeList holding two entries and MoneyChangeList empty,
    /// the output is field 1, then field 2 with a list header of count 2, then no field 3.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RandomBoxCoolTimeSkipAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // An empty box list is omitted, so the receiver's RandomBoxChangeList stays null.
        if (RandomBoxChangeList != null && __isset.RandomBoxChangeList && RandomBoxChangeList.Count != 0) {
          field.Name = "RandomBoxChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, RandomBoxChangeList.Count));
            foreach (RandomBoxChangeBase _iter223 in RandomBoxChangeList)
            {
              _iter223.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Checked separately from the box list, so a reply may carry money changes without box
        // changes or the reverse.
        if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter224 in MoneyChangeList)
            {
              _iter224.Write(op);
            }
            op.WriteListEnd();
          }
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

  /// <summary>
  /// Request to skip a random box cool time, carrying a single int CostCrystal as field 1.
  /// </summary>
  public class RandomBoxCoolTimeSkipReq : ReqBase, TBase
  {
    private int _CostCrystal;

    public int CostCrystal
    {
      get
      {
        return _CostCrystal;
      }
      set
      {
        // The value is stored as given with no range check here, so zero or a negative cost is
        // written like any other value.
        __isset.CostCrystal = true;
        this._CostCrystal = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool CostCrystal;
    }

    /// <summary>
    /// Example: field 1 carrying I32 value 50 sets CostCrystal to 50 and flags it. Without field 1,
    /// the property stays 0 and unflagged, and a later Write sends only the stop marker.
    /// </summary>
    public void Read (TProtocol ip)
    {
      TField field;
      ip.IncrementRecursionDepth();
      try
      {
        TStruct struc = ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                CostCrystal = ip.ReadI32();
              } else { 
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
        TStruct struc = new TStruct("RandomBoxCoolTimeSkipReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.CostCrystal) {
          field.Name = "CostCrystal";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(CostCrystal);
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
