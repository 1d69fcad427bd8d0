/*
 * Stores per-player client settings, timestamps, cached hashes and small lists in Unity
 * PlayerPrefs, using each Key enum name (sometimes with a suffix) as the preference key. Each
 * value type has a matching SetData/GetData pair that fixes its stored form: bools as 1/0 ints,
 * longs and DateTimes as decimal strings, vectors as comma-joined invariant-culture numbers, and
 * lists as Base64 of BinaryFormatter output. Readers return the caller's default,
 * DateTime.MinValue or null when a key is absent. Writes are buffered until Save calls
 * PlayerPrefs.Save, and DeleteUserData clears a fixed per-user subset of keys.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;


public class PlayerLocalData : LocalSavingProperty
{
    /// <summary>
    /// Only the member names are stored, through ToString(), so renaming a member orphans its saved
    /// value, while reordering members has no effect on stored data.
    /// </summary>
    public enum Key
    {
        ABHash,                 // an AssetBundle's hash        
        Timestamp_SnapshotLog,  // 스냅샷 로그의 타임스탬프
        Timestamp_LevelUp,      // 나의 성장을 체크한 시간
        Timestamp_Tree,			// 나무 타임스탬프
        Timestamp_FieldDeco,	// 장식 타임스탬프
        Timestamp_ShopUpdate,	// 장기소장품 상점 갱신 타임스탬프 + 개별상점(상점ID별)
        Timestamp_MailBoxMenuOpen, // 즐겨찾는 거주자들 체크한 시간
        Timestamp_DwellerMission, //거주자 타임스탬프 (게시판 신규 미션)
        Timestamp_DwellerAction, //액션 타임스탬프 (알 부화 신규 거주자)
        Timestamp_NewDweller, // 뉴스 페이지에서 새로운 거주자 인트로를 보여줬는가(타임스탬프)
        Timestamp_FameComment, // 명성 이상한 코멘트 넣었는지
		Timestamp_NewRandomTicket,	// 신규부역 티켓 지급 체크
		Timestamp_RandomMenuOpen,	// 랜덤거주자 메뉴 체크한 시간

        AvatarLoc_InMyTown,     // 가장 최근 아바타 위치: 내 마을 여부
        AvatarLoc_BuildingType, // 가장 최근 아바타 위치: 건물 유형
        AvatarLoc_BuildingID,   // 가장 최근 아바타 위치: 건물 ID
        AvatarLoc_Position,     // 가장 최근 아바타 위치: 위치 (x, y)
        AvatarLoc_Angle,        // 가장 최근 아바타 위치: 각도 (0 ~ 360)

        List_NewCostume,        // 시착을 하지 않은 새로운 코스튬 (새로하기 기능의 작업량 타협)
		List_NewBodyCloth,		// 시착을 하지 않은 새로운 Body Cloth
		List_NewHeadAcc,		// 시착을 하지 않은 새로운 Head Accessory
		List_NewBodyAcc,		// 시착을 하지 않은 새로운 Body Accessory
		List_EquipmentBoost,		// 장비부스트에 해당하는 프롭슬롯번호

        Setting_Quality,        // 품질
        Setting_Music,          // 배경음악
        Setting_FXSound,        // 음향
        Setting_AllPush,        // 전체알림
        Setting_Locale,         // 언어 코드
        Setting_DiaDoubleTouch, // 더블터치로 다이아몬드 얻기(아니면 위젯으로)
        Setting_ShowPosyRain,   // 포시 나오기
        Setting_AsyncLoading,   // 에디터 테스트 알림 끄기
        Setting_ScreenResolutionMode,   //해상도 조절
        Setting_ScreenWidth,    //해상도 width
		Setting_KeepAlive,      // 화면 항상 켜 두기

        ChatLastLog_Global,     // 로컬에 저장된 채팅 메세지: 전체
        ChatLastLog_Town,       // 로컬에 저장된 채팅 메세지: 마을
        ChatLastLog_Guild,      // 로컬에 저장된 채팅 메세지: 길드

        TesterCode,             // 테스터 코드
        TesterCodeHistory,      // 테스터 코드 시도 목록
        Setting_Notification,	// 로컬푸시

        Chance_BarnCount,
        Chance_SiloCount,
        Chance_SiteCount,
        Chance_HouseCount,

        Get_BlockTicket_First,  // 블록 티켓 첫 증정

        EventPopup_Time,        // 이벤트팝업 확인시간
    }

    /// <summary>
    /// Longs are kept as decimal strings because PlayerPrefs has no 64-bit type; a stored "42"
    /// returns 42, but a present string that fails to parse, such as "abc", falls back to
    /// defaultValue.
    /// </summary>
    public long GetData(Key key, long defaultValue)
    {
        string username = key.ToString();
        if (PlayerPrefs.HasKey(username))
        {
            long retVal = 0;
            if (long.TryParse(PlayerPrefs.GetString(username), out retVal))
                return retVal;
        }

        return defaultValue;
    }

    public int GetData(Key key, int defaultValue)
    {
        string username = key.ToString();
        if (PlayerPrefs.HasKey(username))
            return PlayerPrefs.GetInt(username);

        return defaultValue;
    }

    public float GetData(Key key, float defaultValue)
    {
        string username = key.ToString();
        if (PlayerPrefs.HasKey(username))
            return PlayerPrefs.GetFloat(username);

        return defaultValue;
    }

    /// <summary>
    /// Reads the 1/0 int written by SetData(bool); any positive int counts as true, and zero or a
    /// negative value counts as false.
    /// </summary>
    public bool GetData(Key key, bool defaultValue)
    {
        string username = key.ToString();
        if (PlayerPrefs.HasKey(username))
            return PlayerPrefs.GetInt(username) > 0 ? true : false;

        return defaultValue;
    }
    public string GetData(Key key, string defaultValue)
    {
        string username = key.ToString();
        if (PlayerPrefs.HasKey(username))
            return PlayerPrefs.GetString(username);

        return defaultValue;
    }

    /// <summary>
    /// Converts the "x,y,z" string written by SetData(Vector3) into a Vector3f through
    /// ConvertibleString, then copies its components into a UnityEngine Vector3.
    /// </summary>
    public Vector3 GetData(Key key, Vector3 defaultValue)
    {
        string username = key.ToString();
        if (PlayerPrefs.HasKey(username))
        {
            Vector3f vec = (Vector3f)Convert.ChangeType(new ConvertibleString(PlayerPrefs.GetString(username)), typeof(Vector3f));
            return new Vector3(vec.X, vec.Y, vec.Z);
        }
        return defaultValue;
    }

    /// <summary>
    /// Works like the Vector3 reader, but any exception during lookup or conversion is swallowed,
    /// so a corrupt stored string yields defaultValue instead of propagating.
    /// </summary>
    public Vector2 GetData(Key key, Vector2 defaultValue)
    {
        string username = key.ToString();
        try
        {
            if (PlayerPrefs.HasKey(username))
            {
                Vector2f vec = (Vector2f)Convert.ChangeType(new ConvertibleString(PlayerPrefs.GetString(username)), typeof(Vector2f));
                return new Vector2(vec.X, vec.Y);
            }
        }
        catch
        {
        }
        return defaultValue;
    }

    /// <summary>
    /// Returns null when the key is absent or empty, but an empty list when the Base64 text or the
    /// serialized data cannot be decoded, so callers must handle both results.
    /// </summary>
    public List<T> GetListData<T>(Key key)
    {
        string strValue = PlayerPrefs.GetString(key.ToString());
        if (string.IsNullOrEmpty(strValue))
            return null;

        List<T> retList = new List<T>();
        try
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream aStream = new MemoryStream(System.Convert.FromBase64String(strValue));
            retList = (List<T>)formatter.Deserialize(aStream);
        }
        catch
        {
        }
        return retList;
    }

    public void DeleteData(Key key)
    {
        string username = key.ToString();
        PlayerPrefs.DeleteKey(username);
    }

    public void SetData(Key key, int value)
    {
        string username = key.ToString();
        PlayerPrefs.SetInt(username, value);
    }

    /// <summary>
    /// Stored as a string to keep all 64 bits; GetData(Key, long) and GetTimeData both read this
    /// form back.
    /// </summary>
    public void SetData(Key key, long value)
    {
        string username = key.ToString();
        PlayerPrefs.SetString(username, value.ToString());
    }

    public void SetData(Key key, float value)
    {
        string username = key.ToString();
        PlayerPrefs.SetFloat(username, value);
    }

    public void SetData(Key key, bool value)
    {
        string username = key.ToString();
        PlayerPrefs.SetInt(username, (value == true) ? 1 : 0);
    }

    public void SetData(Key key, string value)
    {
        string username = key.ToString();
        PlayerPrefs.SetString(username, value);
    }

    public void SetData(Key key, Vector3 value)
    {
        string username = key.ToString();
        // Invariant culture keeps '.' as the decimal mark, so (1.5, 0, -2) is stored as "1.5,0,-2"
        // on every locale and the commas stay unambiguous as separators.
        string strVec = value.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + value.y.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + value.z.ToString(System.Globalization.CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(username, strVec);
    }

    public void SetData(Key key, Vector2 value)
    {
        string username = key.ToString();
        string strVec = value.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + value.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(username, strVec);
    }

    /// <summary>
    /// Saves the Ticks as a decimal string, the form GetTimeData expects; Kind is not stored, so a
    /// value read back through new DateTime(ticks) has unspecified kind.
    /// </summary>
    public void SetData(Key key, DateTime now)
    {
        string username = key.ToString();
        PlayerPrefs.SetString(username, now.Ticks.ToString());
    }

    /// <summary>
    /// Serializes the whole list with BinaryFormatter and stores it Base64-encoded; T must be
    /// serializable, or Serialize throws.
    /// </summary>
    public void SetListData<T>(Key key, List<T> typeList)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        MemoryStream aStream = new MemoryStream();
        formatter.Serialize(aStream, typeList);
        PlayerPrefs.SetString(key.ToString(), System.Convert.ToBase64String(aStream.GetBuffer()));
    }

    /// <summary>
    /// A missing or empty key gives DateTime.MinValue, which is earlier than any real time, so
    /// comparisons treat the value as never set.
    /// </summary>
    public DateTime GetTimeData(Key key)
    {
        string strValue = PlayerPrefs.GetString(key.ToString());
        if (string.IsNullOrEmpty(strValue))
            return DateTime.MinValue;

        long ticks = 0;
        if (long.TryParse(strValue, out ticks))
        {
            return new DateTime(ticks);
        }

        // failed to get data. remove wrong key.
        PlayerPrefs.DeleteKey(key.ToString());
        return DateTime.MinValue;
    }

    /// <summary>
    /// String-keyed bool pair for names outside the enum, using the same 1/0 int encoding as the
    /// Key overloads.
    /// </summary>
    public bool GetData(string keyStr, bool defaultValue)
    {
        if (PlayerPrefs.HasKey(keyStr))
            return PlayerPrefs.GetInt(keyStr) > 0 ? true : false;

        return defaultValue;
    }
    public void SetData(string keyStr, bool value)
    {
        PlayerPrefs.SetInt(keyStr, value ? 1 : 0);
    }

    /// <summary>
    /// PlayerPrefs changes are held in memory; this flushes them to disk instead of waiting for the
    /// application to quit.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Removes only the keys listed here; ABHash_ entries, Timestamp_SnapshotLog, the Dweller,
    /// NewDweller, NewRandomTicket and RandomMenuOpen timestamps, List_EquipmentBoost, TesterCode,
    /// TesterCodeHistory, Get_BlockTicket_First and the per-shop Timestamp_ShopUpdate+id entries
    /// survive.
    /// </summary>
    public void DeleteUserData()
    {
        PlayerPrefs.DeleteKey(Key.Timestamp_LevelUp.ToString());
        PlayerPrefs.DeleteKey(Key.Timestamp_Tree.ToString());
        PlayerPrefs.DeleteKey(Key.Timestamp_FieldDeco.ToString());
        PlayerPrefs.DeleteKey(Key.Timestamp_ShopUpdate.ToString());
        PlayerPrefs.DeleteKey(Key.Timestamp_MailBoxMenuOpen.ToString());

        PlayerPrefs.DeleteKey(Key.AvatarLoc_InMyTown.ToString());
        PlayerPrefs.DeleteKey(Key.AvatarLoc_BuildingType.ToString());
        PlayerPrefs.DeleteKey(Key.AvatarLoc_BuildingID.ToString());
        PlayerPrefs.DeleteKey(Key.AvatarLoc_Position.ToString());
        PlayerPrefs.DeleteKey(Key.AvatarLoc_Angle.ToString());

        PlayerPrefs.DeleteKey(Key.List_NewCostume.ToString());
		PlayerPrefs.DeleteKey(Key.List_NewBodyCloth.ToString());
		PlayerPrefs.DeleteKey(Key.List_NewHeadAcc.ToString());
		PlayerPrefs.DeleteKey(Key.List_NewBodyAcc.ToString());

        PlayerPrefs.DeleteKey(Key.Setting_Quality.ToString());
        PlayerPrefs.DeleteKey(Key.Setting_Music.ToString());
        PlayerPrefs.DeleteKey(Key.Setting_FXSound.ToString());
        PlayerPrefs.DeleteKey(Key.Setting_AllPush.ToString());
        PlayerPrefs.DeleteKey(Key.Setting_Locale.ToString());
        PlayerPrefs.DeleteKey(Key.Setting_DiaDoubleTouch.ToString());
        PlayerPrefs.DeleteKey(Key.Setting_ShowPosyRain.ToString());
        PlayerPrefs.DeleteKey(Key.Setting_AsyncLoading.ToString());
        PlayerPrefs.DeleteKey(Key.Setting_ScreenResolutionMode.ToString());
        PlayerPrefs.DeleteKey(Key.Setting_ScreenWidth.ToString());
        PlayerPrefs.DeleteKey(Key.Setting_KeepAlive.ToString());

        PlayerPrefs.DeleteKey(Key.ChatLastLog_Global.ToString());
        PlayerPrefs.DeleteKey(Key.ChatLastLog_Town.ToString());
        PlayerPrefs.DeleteKey(Key.ChatLastLog_Guild.ToString());

        PlayerPrefs.DeleteKey(Key.Setting_Notification.ToString());

        PlayerPrefs.DeleteKey(Key.Chance_BarnCount.ToString());
        PlayerPrefs.DeleteKey(Key.Chance_HouseCount.ToString());
        PlayerPrefs.DeleteKey(Key.Chance_SiloCount.ToString());
        PlayerPrefs.DeleteKey(Key.Chance_SiteCount.ToString());

        PlayerPrefs.DeleteKey(Key.EventPopup_Time.ToString());

        PlayerPrefs.DeleteKey(Key.Timestamp_FameComment.ToString());

        // LocalPush record names are only reachable once BlueprintStorage has loaded; before that,
        // entries keyed by those names are left in place.
        if (BlueprintStorage.Instance.IsLoaded())
        {
            foreach (var oneRecord in BlueprintStorage.Instance.Tables.LocalPush.Records)
            {
                DeleteDataByStr(oneRecord.Value.Name);
            }
        }
    }

    public void DeleteDataByStr(string keyStr)
    {
        string username = keyStr;
        PlayerPrefs.DeleteKey(username);
    }




    // AssetBundle's Hash
    public void SetAssetBundleHash(string abName, string hash)
    {
        // Each bundle gets its own key, so abName "ui" is stored under "ABHash_ui".
        string strHashKey = Key.ABHash.ToString() + '_' + abName;
        PlayerPrefs.SetString(strHashKey, hash);
    }

    // 캐싱된 hash의 조회
    public string GetAssetBundleHash(string abName)
    {
        string strHashKey = Key.ABHash.ToString() + '_' + abName;
        // Returns string.Empty for a bundle that has no cached hash.
        return PlayerPrefs.GetString(strHashKey, string.Empty);
    }




    // 상점 캐싱 시간
    public void SetShopUpdateTime(string id, DateTime time)
    {
        // The id is appended with no separator, so id "7" uses "Timestamp_ShopUpdate7"; the time
        // is written in the current culture's DateTime.ToString format and read back with
        // DateTime.Parse.
        PlayerPrefs.SetString(Key.Timestamp_ShopUpdate.ToString() + id, time.ToString());
    }

    // 상점 캐싱 시간
    public DateTime GetShopUpdateTime(string id)
    {
        // A missing key yields the string form of MinValue, which parses back to MinValue and ends
        // in the delete below; DateTime.Parse throws on a malformed stored value.
        string strValue = PlayerPrefs.GetString(Key.Timestamp_ShopUpdate.ToString() + id, DateTime.MinValue.ToString());
        if( System.String.IsNullOrEmpty(strValue) == true )
            return DateTime.MinValue;

        DateTime retDateTime = DateTime.Parse(strValue);

        if (retDateTime != DateTime.MinValue)
            return retDateTime;

        // A stored MinValue is treated as unset and removed, which gives the same result as a
        // missing key.
        PlayerPrefs.DeleteKey(Key.Timestamp_ShopUpdate.ToString() + id);
        return DateTime.MinValue;
    }




    // NewProp 갯수
    public void SetNewProp(Dictionary<Key, int> newProps)
    {
        // Writes each count as an int under its enum name; saved values for keys not in the
        // dictionary are kept.
        foreach (KeyValuePair<Key, int> each in newProps)
            PlayerPrefs.SetInt(each.Key.ToString(), each.Value);
    }

    // 최근 레벨업 이후로 새로운 조각상/포스터가 몇 개인지 획득
    public int GetNewPropCount(Key key)
    {
        // Returns 0 when the time stored under key is later than the last level-up, otherwise the
        // stored count. For example, a key time of 10:05 against a level-up at 10:00 gives 0; with
        // neither time set, both are MinValue, so the stored count (0 if absent) is returned.
        DateTime cheeringTime = GetTimeData(key);
        DateTime levelUpTime = GetTimeData(Key.Timestamp_LevelUp);

        if (cheeringTime > levelUpTime)
            return 0;

        return PlayerPrefs.GetInt(key.ToString());
    }
}
