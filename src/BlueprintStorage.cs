/*
 * Holds the game's blueprint tables behind a lazily created singleton and builds lookup caches
 * from them. Load reads the base tables from the "Blueprints" folder. It then reads the current
 * language's string tables from a subfolder named by Locale.Current.Lang. After that it rebuilds
 * the facial expression map, the two cost lists and the ranch and factory unlock tiers, and
 * finally asks CutsceneManager to create the tutorial scenes. Constants are instead cached per key
 * on first request, and Reset drops those caches together with the loaded flag. Every getter that
 * reads Tables needs Load to have run first; only GetUIString checks the flag.
 */
using System.IO;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using QuavaRix.Blueprint.L10N;
using Core.Utility;

/// <summary>
/// 인게임 외부데이터를 통합 관리하는 클래스
/// </summary>
public class BlueprintStorage
{
	/// <summary>
	/// Lock object used only while Instance creates the first instance.
	/// </summary>
	private static object syncRoot = new UnityEngine.Object();

	/// <summary>
	/// volatile, so a thread that reads a non-null instance outside the lock in Instance sees a
	/// fully constructed object.
	/// </summary>
	private static volatile BlueprintStorage instance;

	/// <summary>
	/// 블루프린트 테이블들의 정보.
	/// </summary>
	public BlueprintTables Tables { get; set; }
	/// <summary>
	/// Static, unlike Tables, and replaced with a new BlueprintConstants on every Load.
	/// </summary>
	public static BlueprintConstants Const { get; set; }

	/// <summary>
	/// Set at the start of Load and cleared by Reset; only IsLoaded and GetUIString read it.
	/// </summary>
	bool loaded = false;

	// 상수정보 캐싱
	Dictionary<ConstantType, int>		constantInts		= new Dictionary<ConstantType, int>();
	/// <summary>
	/// Like constantInts, these are filled on first request per key and emptied by
	/// ClearConstantCache; a key is stored only after its text parses.
	/// </summary>
	Dictionary<ConstantType, float>		constantFloats		= new Dictionary<ConstantType, float>();
	Dictionary<ConstantType, DateTime>	constantDateTimes	= new Dictionary<ConstantType, DateTime>();

	// 표정 정보 캐싱
	Dictionary<string, Dictionary<string, FacialExpr>>	facialExprs	= new Dictionary<string, Dictionary<string, FacialExpr>>();

	//////////////////////////////////////////////////////////////////////////	
	// for TimeCost Value
	List<TimeCost> timeCostList = new List<TimeCost>();

	//////////////////////////////////////////////////////////////////////////	
	// for BoardOrderCost Value
	List<BoardOrderCost> boardCostList = new List<BoardOrderCost>();

	//////////////////////////////////////////////////////////////////////////	
	// for Ranch Openning Value
	Dictionary<int, List<OpenLevelLimit>> ranchOpenLv = new Dictionary<int, List<OpenLevelLimit>>();
	
	//////////////////////////////////////////////////////////////////////////	
	// for Factory Openning Value
	Dictionary<int, List<OpenLevelLimit>> factoryOpenLv = new Dictionary<int, List<OpenLevelLimit>>();


	/// <summary>
	/// Private, so Instance is the only way to get an object; Tables exists but holds no data until
	/// Load.
	/// </summary>
	private BlueprintStorage()
	{
		// Created here so that Tables.L10N already exists when Load passes it to the second
		// LoadTables call.
		Tables = new BlueprintTables();
	}

	public static BlueprintStorage Instance
	{
		get 
		{
			// The outer check skips the lock on every call after creation. The inner check stops
			// two threads that both saw null from each creating an instance.
			if (instance == null)
			{
				lock (syncRoot)
				{
					if (instance == null)
					{
						instance = new BlueprintStorage();
					}
				}
			}

			return instance;
		}
	}

	/// <summary>
	/// 블루프린트 로딩여부
	/// </summary>
	/// <returns></returns>
	public bool IsLoaded()
	{
		return this.loaded;
	}

	
	/// <summary>
	/// 블루프린트 테이블과 현재 언어의 문자열 테이블을 로딩하고 캐시 정보를 생성합니다.
	/// </summary>
	public void Load()
	{
		// The flag is set before any table is read, so it is already true while the steps below
		// run, and it stays true if one of them throws.
		this.loaded = true;
		
		ISerializer serializer = ProtocolSerializerFactory.Create();
		TableReader<UnityBinaryResourceInAssetBundle> reader = new TableReader<UnityBinaryResourceInAssetBundle>(serializer);

		reader.LoadTables("Blueprints", this.Tables);
		// The language tables come from a path such as "Blueprints/ko" when Locale.Current.Lang is
		// "ko"; Path.Combine supplies the separator.
		reader.LoadTables(Path.Combine("Blueprints", Locale.Current.Lang), this.Tables.L10N);

		// 상수정보는 랭킹 정보로 Load하는 테이블정보가 변경됨에 따라 추가 캐싱이 필요.
		BlueprintStorage.Const = new BlueprintConstants();

		// 표정정보는 랭킹 정보로 Load하는 테이블정보가 변경됨에 따라 추가 캐싱이 필요.
		MakeFacialExprMap();
		// Each builder clears its target before filling it, so a second Load rebuilds instead of
		// appending. They must run after LoadTables because they read Tables.
		MakeTimeCostValue();
		MakeBoardCostValue();
		MakeRanchOpenValue();
		MakeFactoryOpenValue();

		// 튜토리얼 씬 생성.
		CutsceneManager.Instance.CreateTutorialScenes();
	}

	/// <summary>
	/// Only the loaded flag and the constant caches are reset; Tables and the facial, cost and
	/// unlock caches keep their data until the next Load rebuilds them.
	/// </summary>
	public void Reset()
	{
		this.loaded = false;
		ClearConstantCache();
	}

	/// <summary>
	/// 상수 정보 캐시를 날립니다.
	/// </summary>
	void ClearConstantCache()
	{
		this.constantInts.Clear();
		this.constantFloats.Clear();
		this.constantDateTimes.Clear();
	}

	/// <summary>
	/// 상수 정보를 가져옵니다.
	/// </summary>
	/// <param name="constantKey">상수 키.</param>
	/// <returns>상수 정보. 해당 키가 없는 경우 0 리턴.</returns>
	public int GetConstantInt(ConstantType constantKey)
	{
		int value = 0;

		// A miss that fails is not cached, so it is looked up and logged again on each call.
		// Example: Value "15" caches 15; "1.5" fails TryParse, which leaves value at 0, and 0 is
		// returned.
		if (constantInts.TryGetValue(constantKey, out value) == false)
		{
			QuavaRix.Blueprint.Constant constant = this.Tables.Constant[constantKey];

			if (constant != null)
			{
				if (int.TryParse(constant.Value, out value) == true)
				{
					constantInts.Add(constantKey, value);
				}
				else
				{
					DCon.LogError("Constant {0} is not valid ingeter string:", constantKey, constant.Value);
				}
			}
			else
			{
				DCon.LogError("Constant {0} is not found.", constantKey);
			}
		}

		return value;
	}
	/// <summary>
	/// 상수 정보를 가져옵니다.
	/// </summary>
	/// <param name="constantKey">상수 키.</param>
	/// <returns>상수 정보.</returns>
	public float GetConstantFloat(ConstantType constantKey)
	{
		float value = 0;

		if (constantFloats.TryGetValue(constantKey, out value) == false)
		{
			QuavaRix.Blueprint.Constant constant = this.Tables.Constant[constantKey];
			// Unlike the int lookup, a missing key or text that does not parse throws here instead
			// of returning 0, and float.Parse uses the invariant culture.
			value = float.Parse(constant.Value, System.Globalization.CultureInfo.InvariantCulture);
			constantFloats.Add(constantKey, value);
		}

		return value;
	}

	/// <summary>
	/// 상수 정보를 가져옵니다.
	/// </summary>
	/// <param name="constantKey">상수 키.</param>
	/// <returns>상수 정보.</returns>
	public DateTime GetConstantDateTime(ConstantType constantKey)
	{
		DateTime value = new DateTime();

		if (constantDateTimes.TryGetValue(constantKey, out value) == false)
		{
			QuavaRix.Blueprint.Constant constant = this.Tables.Constant[constantKey];
			// DateTime.Parse follows the current culture; bad text, or a null record when Value is
			// read, throws and nothing is cached.
			value = DateTime.Parse(constant.Value);
			constantDateTimes.Add(constantKey, value);
		}

		return value;
	}

	/// <summary>
	/// Passes an empty default, so after Load an unknown id is returned as the id itself.
	/// </summary>
	public string GetUIString(string id)
	{
		return GetUIString(id, string.Empty);
	}

	public string GetUIString(string id, string defaultString)
	{
		// 아직 로딩되지 않았으면, 다만 기본 문자열이 있으면 기본 문자열을 반환한다.
		if (this.loaded == false)
		{
			// Before Load, this returns defaultString, with null turned into an empty string; the
			// id is never looked up or returned.
			if (!string.IsNullOrEmpty(defaultString))
				return defaultString;
			else
				return string.Empty;
		}

		string retVal = string.Empty;
		// Null here means the localized UIString table has no entry for id.
		var UIString = this.Tables.L10N.UIString[id];
		if (UIString != null)
		{
			retVal = UIString.T;
		}
		else
		{
			// Example: unknown "SHOP_TITLE" with default "Shop" returns "Shop"; with no default it
			// returns "SHOP_TITLE" and logs a warning, the only case that logs.
			if (!string.IsNullOrEmpty(defaultString))
			{
				retVal = defaultString;
			}
			else
			{
				retVal = id;
				DCon.LogWarning("Invalid String ID={0}", id);
			}
		}

		return retVal;
	}

	/// <summary>
	/// 액션의 필요 레벨을 가져옵니다.
	/// </summary>
	/// <returns>필요 레벨.</returns>
	/// <param name="action">액션. 개중에 파라메터가 다 0인 것(Dummy).</param>
	public int GetActionPermitLevel(PermitActionType action)
	{
		// Returns the Level of the first record for this action in Records order, whatever its
		// Param; 0 when no record matches.
		foreach (KeyValuePair<int, ActionPermit> record in this.Tables.ActionPermit.Records)
		{
			if (record.Value.Action == action)
			{
				return record.Value.Level;
			}
		}

		return 0;
	}

	/// <summary>
	/// 액션 해금 정보를 가져옵니다.
	/// </summary>
	/// <returns>해금 정보.</returns>
	/// <param name="action">액션.</param>
	/// <param name="param">파라메터.</param>
	public ActionPermit GetActionPermit(PermitActionType action, int param)
	{
		// Both Action and Param must match; null when no record does.
		foreach (KeyValuePair<int, ActionPermit> record in this.Tables.ActionPermit.Records)
		{
			if (record.Value.Action == action && record.Value.Param == param)
			{
				return record.Value;
			}
		}

		return null;
	}


	private void MakeFacialExprMap()
	{
		// Builds ExprID → Name → record; Dictionary.Add throws if two records share both ExprID
		// and Name.
		facialExprs.Clear();
		foreach(var kvpair in Tables.FacialExpr.Records)
		{
			string cate = kvpair.Value.ExprID;
			Dictionary<string, FacialExpr> dic;
			if( !facialExprs.TryGetValue(cate, out dic) )
			{
				dic = new Dictionary<string, FacialExpr>();
				facialExprs.Add(cate, dic);
			}
				
			dic.Add(kvpair.Value.Name, kvpair.Value);
		}
	}

	public FacialExpr GetFacialExpr(string exprID, string extName)
	{
		FacialExpr face;
		// The indexer throws KeyNotFoundException for an exprID no record has; only a missing name
		// reaches the fallback below.
		var dic = facialExprs[exprID];
		if ( ! dic.TryGetValue(extName, out face) )
		{

			// default 값으로라도 변환 시켜준다.
			foreach (var item in Tables.FacialExpr.Records)
			{
				// The fallback is the first record of the same ExprID whose ReferenceID is 0. If
				// there is none, face stays null, as the failed TryGetValue left it.
				if (item.Value.ReferenceID == 0 && item.Value.ExprID == exprID)
				{
					face = item.Value;
					break;
				}
			}
		}

		return face;
	}

	private void MakeTimeCostValue()
	{
		// Copies record values in the table's enumeration order.
		timeCostList.Clear();
		foreach( var pair in Tables.TimeCost.Records)
		{
			timeCostList.Add(pair.Value);
		}
	}

	public List<TimeCost> GetTimeCostList()
	{
		// Returns the cached list itself, so a caller's changes are seen by later callers; the
		// next Load clears and refills it.
		return timeCostList;
	}


	private void MakeBoardCostValue()
	{
		boardCostList.Clear();
		foreach (var pair in Tables.BoardCost.Records)
		{
			boardCostList.Add(pair.Value);
		}
	}
	
	public List<BoardOrderCost> GetBoardCostList()
	{
		// Shared cached list, rebuilt by Load just like the time cost list.
		return boardCostList;
	}

	private void MakeRanchOpenValue()
	{
		// Each ranch ID maps to its unlock tiers in order 1 to 3, skipping any tier whose LevLimit
		// is 0. Example: 5/100, 0, 12/300 gives [(5,100),(12,300)], and a record with all three
		// limits at 0 gets an empty list. Add throws on a repeated ID.
		ranchOpenLv.Clear();
		foreach ( var pair in Tables.Ranch.Records )
		{
			// 레벨제한정보
			List<OpenLevelLimit> levelLimit = new List<OpenLevelLimit>();
			if (pair.Value.LevLimit1 != 0)
			{
				levelLimit.Add(new OpenLevelLimit(pair.Value.LevLimit1, pair.Value.Price1));
			}
			
			if (pair.Value.LevLimit2 != 0)
			{
				levelLimit.Add(new OpenLevelLimit(pair.Value.LevLimit2, pair.Value.Price2));
			}
			
			if (pair.Value.LevLimit3 != 0)
			{
				levelLimit.Add(new OpenLevelLimit(pair.Value.LevLimit3, pair.Value.Price3));
			}
	
			ranchOpenLv.Add(pair.Value.ID, levelLimit);
		}
	}
	
	public List<OpenLevelLimit> GetRanchOpenValue(int refId)
	{
		// A known refId returns the cached list; an unknown one gets a new empty list that is not
		// stored.
		if ( ranchOpenLv.ContainsKey(refId) )
		{
			return ranchOpenLv[refId];
		}
		
		return new List<OpenLevelLimit>();
	}

	private void MakeFactoryOpenValue()
	{
		// Same rule as MakeRanchOpenValue, but with only two tiers per factory.
		factoryOpenLv.Clear();
		foreach ( var pair in Tables.Factory.Records )
		{
			// 레벨제한정보
			List<OpenLevelLimit> levelLimit = new List<OpenLevelLimit>();
			if (pair.Value.LevLimit1 != 0)
			{
				levelLimit.Add(new OpenLevelLimit(pair.Value.LevLimit1, pair.Value.Price1));
			}
			
			if (pair.Value.LevLimit2 != 0)
			{
				levelLimit.Add(new OpenLevelLimit(pair.Value.LevLimit2, pair.Value.Price2));
			}

			factoryOpenLv.Add(pair.Value.ID, levelLimit);
		}
	}
	
	public List<OpenLevelLimit> GetFactoryOpenValue(int refId)
	{
		if ( factoryOpenLv.ContainsKey(refId) )
		{
			return factoryOpenLv[refId];
		}
		
		return new List<OpenLevelLimit>();
	}

	public void RequestPaymentData()
	{
		// IAP 초기화
		List<string> ids = new List<string>(); 
		foreach (var payment in Instance.Tables.Payment.Records)
		{
			// One product code is collected per payment record, in Records order. Apple and
			// FakeAppleAppStore builds use AppleProductCode; every other market type uses
			// GoogleProductCode.
			switch( GameConfig.Build.MarketType )
			{
			case MarketType.AppleAppStore:
			case MarketType.FakeAppleAppStore:
				ids.Add(payment.Value.AppleProductCode);
				break;
			default:
				ids.Add(payment.Value.GoogleProductCode);
				break;
			}
		}
		// The codes are handed to InitIAB once, after all records have been read.
		CylarixHubMain.Instance.InitIAB(ids.ToArray());
	}

	public QuavaRix.Blueprint.WareHouse GetNextWarehouse( bool isSeed, int grade)
	{
		QuavaRix.Blueprint.WareHouse next = null;

		var nextWarehouseDic = Instance.Tables.WareHouse.Records;
		// Seed storage is searched among Silo records, everything else among Barn records.
		StuffType type = isSeed ? StuffType.Silo : StuffType.Barn; 

		foreach (var pair in nextWarehouseDic)
		{
			// The loop does not break, so if several records match, the last one enumerated is
			// returned. Example: grade 2 looks for grade 3, and the result is null if no record
			// has it.
			if (pair.Value.Grade == (grade + 1) && pair.Value.Type == type)
			{
				next = pair.Value;
			}
		}
		
		return next;
	}

	public QuavaRix.Blueprint.Specialty GetNextSpecialty(int groupID, int grade)
	{
		QuavaRix.Blueprint.Specialty next = null;
		
		var nextSpecialtyDic = Instance.Tables.Specialty.Records;
		
		foreach (var pair in nextSpecialtyDic)
		{
			// Same last-match rule as GetNextWarehouse, limited to records of groupID.
			if (pair.Value.GroupID == groupID && pair.Value.Grade == (grade + 1))
			{
				next = pair.Value;
			}
		}
		
		return next;
	}
	
	/// <summary>
	/// One unlock tier: the required level and the price, built from a record's LevLimitN and
	/// PriceN.
	/// </summary>
	public class OpenLevelLimit
	{
		public short	level;
		public int		cost;
		
		public OpenLevelLimit(short level, int cost)
		{
			this.level	= level;
			this.cost	= cost;
		}
	}
}
