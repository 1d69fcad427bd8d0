/*
 * Describes one placed house for Thrift transfer: an integer reference, a position, a facing taken
 * from the Blueprint Direction enum, an integer interior value, and four lists of furnishing
 * structs. Read walks the field headers until the stop marker. It builds the nested GrPos and each
 * list element by calling that type's own Read on the same protocol, so nesting depth rises with
 * each level. Write mirrors this, sending scalars when their flag is set and reference fields only
 * when they are both flagged and non-null. Setters store the given objects and lists by reference
 * rather than copying them.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class House : TBase
  {
    private int _HouseRef;
    private GrPos _Pos;
    /// <summary>
    /// Held as an enum but carried as an I32 on the wire, through the casts in Read and Write.
    /// </summary>
    private QuavaRix.Blueprint.Direction _Direction;
    private int _InteriorPoint;
    /// <summary>
    /// Each list stays null until it is set or read, and Read replaces it with a new list rather
    /// than appending to the existing one.
    /// </summary>
    private List<DecoItem> _DecoItemList;
    private List<Linoleum> _LinoleumList;
    private List<Partition> _PartitionList;
    private List<WallPaper> _WallPaperList;

    public int HouseRef
    {
      get
      {
        return _HouseRef;
      }
      set
      {
        __isset.HouseRef = true;
        this._HouseRef = value;
      }
    }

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

    public QuavaRix.Blueprint.Direction Direction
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

    public int InteriorPoint
    {
      get
      {
        return _InteriorPoint;
      }
      set
      {
        __isset.InteriorPoint = true;
        this._InteriorPoint = value;
      }
    }

    public List<DecoItem> DecoItemList
    {
      get
      {
        return _DecoItemList;
      }
      set
      {
        __isset.DecoItemList = true;
        this._DecoItemList = value;
      }
    }

    public List<Linoleum> LinoleumList
    {
      get
      {
        return _LinoleumList;
      }
      set
      {
        __isset.LinoleumList = true;
        this._LinoleumList = value;
      }
    }

    public List<Partition> PartitionList
    {
      get
      {
        return _PartitionList;
      }
      set
      {
        __isset.PartitionList = true;
        this._PartitionList = value;
      }
    }

    public List<WallPaper> WallPaperList
    {
      get
      {
        return _WallPaperList;
      }
      set
      {
        __isset.WallPaperList = true;
        this._WallPaperList = value;
      }
    }

    /// <summary>
    /// Presence flags for all eight fields. A flag set by assigning null still makes Write skip
    /// that field, because reference fields also need a non-null value.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool HouseRef;
      public bool Pos;
      public bool Direction;
      public bool InteriorPoint;
      public bool DecoItemList;
      public bool LinoleumList;
      public bool PartitionList;
      public bool WallPaperList;
    }

    public void Read(TProtocol ip)
    {
      // The depth is raised once for House and again inside each nested Read, so a House with a
      // Pos reaches depth two while the position is read.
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
          // IDs 1 to 8 follow the order of the fields above. A header with the right ID but a
          // different wire type is skipped, so a Pos sent as an I32, for example, leaves Pos
          // untouched.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                HouseRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // A new GrPos is created for each occurrence, and its Read consumes the nested
                // struct up to its own stop marker before this loop resumes.
                Pos = new GrPos();
                Pos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                // The raw integer is cast without a range check, so a value with no named
                // Direction member is still stored as that number.
                Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                InteriorPoint = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.List)
              {
                {
                  // The list header gives the element count. A count of 0 yields an empty list
                  // that is still marked present, unlike an absent field, which leaves the
                  // property untouched.
                  DecoItemList = new List<DecoItem>();
                  TList _list1 = ip.ReadListBegin();
                  // Each element is decoded in turn by its own Read, which must consume exactly
                  // one struct so that the next element starts at the right place.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    DecoItem _elem1 = new DecoItem();
                    _elem1.Read(ip);
                    DecoItemList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.List)
              {
                {
                  LinoleumList = new List<Linoleum>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    Linoleum _elem2 = new Linoleum();
                    _elem2.Read(ip);
                    LinoleumList.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.List)
              {
                {
                  PartitionList = new List<Partition>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    Partition _elem3 = new Partition();
                    _elem3.Read(ip);
                    PartitionList.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.List)
              {
                {
                  WallPaperList = new List<WallPaper>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    WallPaper _elem4 = new WallPaper();
                    _elem4.Read(ip);
                    WallPaperList.Add(_elem4);
                  }
                  ip.ReadListEnd();
                }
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
        TStruct struc = new TStruct("House");
        op.WriteStructBegin(struc);
        // One TField instance is reused for every header, and each block sets Name, Type and ID
        // before WriteFieldBegin.
        TField field = new TField();
        if (__isset.HouseRef)
        {
          field.Name = "HouseRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(HouseRef);
          op.WriteFieldEnd();
        }
        // Both checks are needed: the flag says the field was assigned, and the null test keeps a
        // flagged null from reaching Pos.Write.
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.Direction)
        {
          field.Name = "Direction";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Written as the enum's underlying integer, the inverse of the cast in Read.
          op.WriteI32((int)Direction);
          op.WriteFieldEnd();
        }
        if (__isset.InteriorPoint)
        {
          field.Name = "InteriorPoint";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(InteriorPoint);
          op.WriteFieldEnd();
        }
        if (DecoItemList != null && __isset.DecoItemList)
        {
          field.Name = "DecoItemList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            // Element type Struct and the current Count are sent first so the reader knows how
            // many element structs follow; for example, three DecoItems give a header with count 3
            // followed by three nested structs.
            op.WriteListBegin(new TList(TType.Struct, DecoItemList.Count));
            foreach (DecoItem _iter5 in DecoItemList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The remaining lists follow the same pattern under IDs 6, 7 and 8, and an empty list is
        // written with count 0 and no elements.
        if (LinoleumList != null && __isset.LinoleumList)
        {
          field.Name = "LinoleumList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LinoleumList.Count));
            foreach (Linoleum _iter6 in LinoleumList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (PartitionList != null && __isset.PartitionList)
        {
          field.Name = "PartitionList";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, PartitionList.Count));
            foreach (Partition _iter7 in PartitionList)
            {
              _iter7.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (WallPaperList != null && __isset.WallPaperList)
        {
          field.Name = "WallPaperList";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, WallPaperList.Count));
            foreach (WallPaper _iter8 in WallPaperList)
            {
              _iter8.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Ends the field sequence that Read's loop stops on.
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
