/*
 * Holds the reply to an instant-completion request as a Thrift struct and converts it to and from
 * a protocol stream. The struct carries a FactoryResult code and five lists of change records:
 * factory, money, achievement, main quest and side quest. Each property setter raises a matching
 * flag in the private Isset struct, and Write reads those flags to decide which fields to emit.
 * Read assigns through the same setters, so a decoded object writes back the fields it received,
 * apart from empty lists. Every list element is itself a struct that reads and writes itself
 * through its own Read and Write.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 공장 즉시 완료 응답
  /// </summary>
  public class FactoryCompleteNowAck : AckBase, TBase
  {
    /// <summary>
    /// Backing field for wire field ID 1. It holds the enum's default until a setter or Read
    /// assigns it.
    /// </summary>
    private FactoryResult _Result;
    /// <summary>
    /// 결과
    /// </summary>
    public FactoryResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // The flag is never cleared once raised, so even a later assignment of the default value
        // keeps Result in Write's output.
        __isset.Result = true;
        this._Result = value;
      }
    }

    /// <summary>
    /// Backing field for wire field ID 2. Setting the property to null still raises its flag, but
    /// Write also checks for null, so nothing is emitted in that case.
    /// </summary>
    private System.Collections.Generic.List<FactoryChangeBase> _FactoryChangeList;
    /// <summary>
    /// 공장에 대한 변동 정보 목록
    /// </summary>
    public System.Collections.Generic.List<FactoryChangeBase> FactoryChangeList
    {
      get
      {
        return _FactoryChangeList;
      }
      set
      {
        __isset.FactoryChangeList = true;
        this._FactoryChangeList = value;
      }
    }

    private System.Collections.Generic.List<AvatarMoneyChangeBase> _MoneyChangeList;
    /// <summary>
    /// 아바타의 재화 변동 정보 목록
    /// </summary>
    public System.Collections.Generic.List<AvatarMoneyChangeBase> MoneyChangeList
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

    private System.Collections.Generic.List<AchievementChangeBase> _AchievementChangeList;
    /// <summary>
    /// 도전과제 변동 정보 목록
    /// </summary>
    public System.Collections.Generic.List<AchievementChangeBase> AchievementChangeList
    {
      get
      {
        return _AchievementChangeList;
      }
      set
      {
        __isset.AchievementChangeList = true;
        this._AchievementChangeList = value;
      }
    }

    private System.Collections.Generic.List<MainQuestChangeBase> _MainQuestChangeList;
    /// <summary>
    /// 메인퀘스트 변동 목록
    /// </summary>
    public System.Collections.Generic.List<MainQuestChangeBase> MainQuestChangeList
    {
      get
      {
        return _MainQuestChangeList;
      }
      set
      {
        __isset.MainQuestChangeList = true;
        this._MainQuestChangeList = value;
      }
    }

    private System.Collections.Generic.List<SideQuestChangeBase> _SideQuestChangeList;
    /// <summary>
    /// 서브퀘스트 변동 목록
    /// </summary>
    public System.Collections.Generic.List<SideQuestChangeBase> SideQuestChangeList
    {
      get
      {
        return _SideQuestChangeList;
      }
      set
      {
        __isset.SideQuestChangeList = true;
        this._SideQuestChangeList = value;
      }
    }


    /// <summary>
    /// There is one flag per property. All flags start false on a new instance, and only the
    /// setters raise them.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool FactoryChangeList;
      public bool MoneyChangeList;
      public bool AchievementChangeList;
      public bool MainQuestChangeList;
      public bool SideQuestChangeList;
    }
    public FactoryCompleteNowAck() {
    }

    /// <summary>
    /// Fills the object from a struct on the protocol by looping over field headers until the Stop
    /// marker. Fields may arrive in any order. IDs 1 to 6 with the expected wire type are stored,
    /// and any other ID or a mismatched type is skipped, so unrecognized fields do not stop
    /// decoding. If a field appears twice, the later value overwrites the earlier one.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // The depth counter covers the nested element structs read below. The finally block lowers
      // it again even when a read throws, so the counter stays balanced for later calls on the
      // same protocol.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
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
                // The raw 32-bit value is cast without a range check. A number that matches no
                // named FactoryResult member is kept as it is.
                Result = (FactoryResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A new list replaces whatever the property held, so calling Read on a reused
                  // object does not append to old entries. A header count of 0 leaves an empty,
                  // non-null list.
                  FactoryChangeList = new System.Collections.Generic.List<FactoryChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop bound comes from the list header. For example, a count of 3 reads
                  // three FactoryChangeBase structs in sequence, and each one consumes its own
                  // fields up to its Stop marker.
                  for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                  {
                    FactoryChangeBase _elem3 = new FactoryChangeBase();
                    _elem3.Read(ip);
                    FactoryChangeList.Add(_elem3);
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
                  MoneyChangeList = new System.Collections.Generic.List<AvatarMoneyChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                  {
                    AvatarMoneyChangeBase _elem6 = new AvatarMoneyChangeBase();
                    _elem6.Read(ip);
                    MoneyChangeList.Add(_elem6);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List) {
                {
                  AchievementChangeList = new System.Collections.Generic.List<AchievementChangeBase>();
                  TList _list7 = ip.ReadListBegin();
                  for( int _i8 = 0; _i8 < _list7.Count; ++_i8)
                  {
                    AchievementChangeBase _elem9 = new AchievementChangeBase();
                    _elem9.Read(ip);
                    AchievementChangeList.Add(_elem9);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.List) {
                {
                  MainQuestChangeList = new System.Collections.Generic.List<MainQuestChangeBase>();
                  TList _list10 = ip.ReadListBegin();
                  for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                  {
                    MainQuestChangeBase _elem12 = new MainQuestChangeBase();
                    _elem12.Read(ip);
                    MainQuestChangeList.Add(_elem12);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.List) {
                {
                  SideQuestChangeList = new System.Collections.Generic.List<SideQuestChangeBase>();
                  TList _list13 = ip.ReadListBegin();
                  for( int _i14 = 0; _i14 < _list13.Count; ++_i14)
                  {
                    SideQuestChangeBase _elem15 = new SideQuestChangeBase();
                    _elem15.Read(ip);
                    SideQuestChangeList.Add(_elem15);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown field IDs are skipped whole, including any nested lists or structs, so the
            // stream stays aligned on the next field header.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Every ReadFieldBegin is paired with this call except the one that returned the Stop
          // marker, which exits the loop before reaching it.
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
    /// Emits the struct with only the fields whose flags are set. Result is written whenever its
    /// flag is raised. Each list must also be non-null and hold at least one element, so an empty
    /// list is dropped and a receiver running Read leaves that property null rather than empty.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FactoryCompleteNowAck");
        op.WriteStructBegin(struc);
        // One TField instance is reused for every field. Each block overwrites its name, type and
        // ID before calling WriteFieldBegin.
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The enum is written as its underlying int, which matches the I32 cast in Read.
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (FactoryChangeList != null && __isset.FactoryChangeList && FactoryChangeList.Count != 0) {
          field.Name = "FactoryChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares the element type as Struct and gives the current count. For
            // example, two entries produce a header of (Struct, 2) followed by two nested structs,
            // which is exactly what Read's loop expects.
            op.WriteListBegin(new TList(TType.Struct, FactoryChangeList.Count));
            foreach (FactoryChangeBase _iter16 in FactoryChangeList)
            {
              _iter16.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter17 in MoneyChangeList)
            {
              _iter17.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (AchievementChangeList != null && __isset.AchievementChangeList && AchievementChangeList.Count != 0) {
          field.Name = "AchievementChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, AchievementChangeList.Count));
            foreach (AchievementChangeBase _iter18 in AchievementChangeList)
            {
              _iter18.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MainQuestChangeList != null && __isset.MainQuestChangeList && MainQuestChangeList.Count != 0) {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter19 in MainQuestChangeList)
            {
              _iter19.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SideQuestChangeList != null && __isset.SideQuestChangeList && SideQuestChangeList.Count != 0) {
          field.Name = "SideQuestChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SideQuestChangeList.Count));
            foreach (SideQuestChangeBase _iter20 in SideQuestChangeList)
            {
              _iter20.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The Stop marker ends the field sequence, and Read loops until it sees it.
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
