// Writes the blueprint tables that ship with the game (data/AssetBundles/GameData/Blueprints/,
// .../Blueprints/en/ and data/Resources/AppBlueprints/en/) in Thrift compact form, through the
// game's own table classes and serializer. Every table the loader asks for gets a file; the few
// records the start and the jobs read are filled in below and in Seed.<Group>.cs, one file a group of jobs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using QuavaRix.Blueprint;
using Thrift.Protocol;
using Thrift.Transport;

static partial class Program
{
    /// <summary>
    /// Every table is filled before any is written. The base tables, their L10N part and the
    /// start-up app texts each go to their own folder under the data root, which is the first
    /// argument or "data" relative to the working directory.
    /// </summary>
    static int Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : "data";
        var tables = new BlueprintTables();
        Seed(tables);
        var app = new L10NAppBlueprintTables();
        SeedApp(app);
        Write(tables, Path.Combine(data, "AssetBundles", "GameData", "Blueprints"));
        Write(tables.L10N, Path.Combine(data, "AssetBundles", "GameData", "Blueprints", "en"));
        Write(app, Path.Combine(data, "Resources", "AppBlueprints", "en"));
        // The word filters of names and chat (DataHelper.LoadNameFilter, LoadChatFilter).
        foreach (var filter in new[] { "NameFilter", "ChatFilter" })
            using (var stream = File.Create(Path.Combine(data, "AssetBundles", "GameData", "Presets", filter + ".bytes")))
                new ThriftSerializer(ThriftProtocols.Compact).Serialize(stream, new CData.WordFilter { Words = new List<string> { "badword", "darn" } });
        return 0;
    }

    // One file per public table field, named as TableReader.LoadTableByAttribute asks for it.
    static void Write(object tables, string dir)
    {
        Directory.CreateDirectory(dir);
        foreach (FieldInfo f in tables.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = f.FieldType;
            // Trace: a type named HouseTable in QuavaRix.Blueprint gives House.bytes, and
            // SystemStringTable in a namespace holding ".L10N" gives SystemString.l10n.bytes;
            // Replace strips every "Table" in the name, not only the end.
            string name = type.Name.Replace("Table", string.Empty) + (type.Namespace.Contains(".L10N") ? ".l10n.bytes" : ".bytes");
            object table = f.GetValue(tables);
            // Records is read by reflection and cast to the non-generic IDictionary, so any key
            // and value type works; a null table field gives null here and takes the empty path.
            var records = table == null ? null : (IDictionary)type.GetProperty("Records").GetValue(table);
            using (var stream = File.Create(Path.Combine(dir, name)))
            {
                if (records != null && records.Count > 0)
                    ProtocolSerializerFactory.Create().Serialize(stream, table);
                else
                    WriteEmpty(stream, type);
            }
        }
    }

    // The tables' Write leaves out an empty map; an empty table is written with its map so that
    // the game reads an empty Records rather than none.
    static void WriteEmpty(Stream stream, Type type)
    {
        // The stream serves as both input and output of the transport; only writing is used.
        var prot = new TCompactProtocol(new TStreamTransport(stream, stream));
        // The map's key type comes from the first generic argument of the Records dictionary type.
        Type key = type.GetProperty("Records").PropertyType.GetGenericArguments()[0];
        prot.WriteStructBegin(new TStruct(type.Name));
        // Records is field 1 of each table struct; the compact protocol writes the field ID and
        // types, not the names given here.
        prot.WriteFieldBegin(new TField("Records", TType.Map, 1));
        // String keys are declared String and every other key type I32; with a count of 0 no
        // entries follow.
        prot.WriteMapBegin(new TMap(key == typeof(string) ? TType.String : TType.I32, TType.Struct, 0));
        prot.WriteMapEnd();
        prot.WriteFieldEnd();
        // The stop marker ends the struct's fields; without it a reader would go on reading past
        // the table.
        prot.WriteFieldStop();
        prot.WriteStructEnd();
    }

    static void Seed(BlueprintTables t)
    {
        // MakeAll runs first so that every Records dictionary exists when the groups add to it;
        // Records.Add throws on a duplicate key, so two groups must not give one table the same
        // ID.
        MakeAll(t);
        MakeAll(t.L10N);
        SeedBase(t);
        SeedServer(t);
        SeedTown(t);
        SeedPlaces(t);
        SeedProduction(t);
        SeedFishing(t);
        SeedOrders(t);
        SeedShops(t);
        SeedSocial(t);
        SeedWalk(t);
        SeedBusinesses(t);
        SeedAnimals(t);
        SeedBoats(t);
        SeedQuests(t);
        SeedTexts(t);
        SeedCosts(t);
    }

    /// <summary>
    /// A partial method that no part implements is dropped along with every call to it, so a group
    /// with no Seed file is skipped without error.
    /// </summary>
    static partial void SeedTown(BlueprintTables t);
    static partial void SeedPlaces(BlueprintTables t);
    static partial void SeedProduction(BlueprintTables t);
    static partial void SeedFishing(BlueprintTables t);
    static partial void SeedOrders(BlueprintTables t);
    static partial void SeedShops(BlueprintTables t);
    static partial void SeedSocial(BlueprintTables t);
    static partial void SeedServer(BlueprintTables t);
    static partial void SeedWalk(BlueprintTables t);
    static partial void SeedBusinesses(BlueprintTables t);
    static partial void SeedAnimals(BlueprintTables t);
    static partial void SeedBoats(BlueprintTables t);
    static partial void SeedQuests(BlueprintTables t);
    static partial void SeedTexts(BlueprintTables t);
    static partial void SeedCosts(BlueprintTables t);

    /// <summary>Every table of tables (and of its L10N part) made with empty records, so that each group adds to them:
    /// t.House.Records[id] = ...</summary>
    static void MakeAll(object tables)
    {
        // Fields with a Records property are tables; other class fields in a QuavaRix namespace
        // are taken as nested groups of tables and filled the same way, and all else is left
        // alone.
        foreach (FieldInfo f in tables.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var records = f.FieldType.GetProperty("Records");
            if (records == null)
            {
                if (f.FieldType.IsClass && f.FieldType.Namespace != null && f.FieldType.Namespace.StartsWith("QuavaRix"))
                {
                    // An existing group instance is kept; only a null field gets a new one before
                    // the recursion.
                    f.SetValue(tables, f.GetValue(tables) ?? Activator.CreateInstance(f.FieldType));
                    MakeAll(f.GetValue(tables));
                }
                continue;
            }
            // Existing tables and dictionaries are kept, so records set earlier survive; SetValue
            // stores the table back in case it was just created.
            object table = f.GetValue(tables) ?? Activator.CreateInstance(f.FieldType);
            if (records.GetValue(table) == null)
                records.SetValue(table, Activator.CreateInstance(records.PropertyType));
            f.SetValue(tables, table);
        }
    }

    static void SeedBase(BlueprintTables t)
    {
        // Each constant is keyed by its ConstantType, repeated as ID, and keeps its value as a
        // string.
        foreach (var c in new (ConstantType, string)[] {
            (ConstantType.LetterPaperCoolTime, "60"), (ConstantType.LetterPaperCountMax, "5"),
            (ConstantType.FarmWaterBucketCoolTimeHour, "4"), (ConstantType.FarmWaterBucketCountMax, "3"),
            (ConstantType.AquariumFishFeedCoolTimeHour, "4"), (ConstantType.AquariumFishFeedCountMax, "3"),
            (ConstantType.PondFishingTokenCoolTimeMinute, "30"), (ConstantType.PondFishingTokenCountMax, "5"),
            (ConstantType.SpecialtyMakerHandCountMax, "3"), (ConstantType.SpecialtyMakerHandCoolTimeMinute, "60"),
            (ConstantType.GameFriendCountMax, "50"), (ConstantType.NicknameLengthMin, "2"),
            (ConstantType.TownNameLengthMax, "12"), (ConstantType.GreetingLengthMax, "40"),
            (ConstantType.ChatTextLengthMax, "80"), (ConstantType.TownVisitLevelLimitMin, "1"),
            (ConstantType.RoadShopMinPriceRatio, "0.5"), (ConstantType.RoadShopMaxPriceRatio, "2"),
            (ConstantType.SeasonShopCloseDateTime, "2030-01-01 00:00:00") })
            t.Constant.Records.Add(c.Item1, new Constant { ID = c.Item1, Value = c.Item2 });

        // Levels 1 to 10 scale linearly: level 3, for example, gets Exp 300 and Coin 150.
        for (short lv = 1; lv <= 10; lv++)
            t.UserLevel.Records.Add(lv, new UserLevel { Exp = lv * 100, Coin = lv * 50 });

        // The parts offered at avatar creation: hair, face and body of each gender (AvatarMaker),
        // with the IDs that ShopInteriorController takes as the base parts.
        foreach (var e in new (int, string, Socket, Gender)[] {
            (10000, "Hair_M01", Socket.Hair, Gender.Male), (10001, "Body_M01", Socket.Body, Gender.Male),
            (10002, "Face_M01", Socket.Face, Gender.Male), (10003, "Hair_F01", Socket.Hair, Gender.Female),
            (10004, "Body_F01", Socket.Body, Gender.Female), (10005, "Face_F01", Socket.Face, Gender.Female) })
        {
            // Each part goes into Equipment and AvatarMakeItem under the same ID, so the two
            // tables stay matched.
            t.Equipment.Records.Add(e.Item1, new Equipment { ID = e.Item1, Name = e.Item2, Socket = e.Item3, Gender = e.Item4, Grade = EquipmentGrade.C, LevLimit = 1, BundleNumber = -1 });
            t.AvatarMakeItem.Records.Add(e.Item1, new AvatarMakeItem { ID = e.Item1, Gender = e.Item4, SortKey = 1 });
        }

        // One hair colour and one skin colour, both ID 1, with colours built by Rgb.
        t.HairColor.Records.Add(1, new HairColor { ID = 1, ColorR = Rgb(90, 60, 40), ColorG = Rgb(70, 45, 30), ColorB = Rgb(50, 30, 20), RimColor = Rgb(200, 160, 120), RimPower = 2f, GUIColor = Rgb(90, 60, 40), AvatarMaker = true, HueSortKey = 1 });
        t.SkinColor.Records.Add(1, new SkinColor { ID = 1, BaseColor = Rgb(255, 224, 200), RimColor = Rgb(255, 200, 180), RimPower = 2f, GUIColor = Rgb(255, 224, 200), Shop = true });
    }

    // The texts the start shows before the game's own tables are loaded.
    static void SeedApp(L10NAppBlueprintTables app)
    {
        // MakeAll never runs on the app tables, so each one is created here with its own
        // dictionary before records are added.
        app.AppUIString = new QuavaRix.Blueprint.L10N.AppUIStringTable { Records = new Dictionary<string, QuavaRix.Blueprint.L10N.AppUIString>() };
        foreach (var s in new (string, string)[] {
            ("ABProgress_CheckSum", "Checking game data..."), ("ABProgress_Confirm", "Download {0} of game data?"),
            ("ABProgress_DownloadSum", "Downloading {0} / {1}"), ("Question_ApplicationQuit", "Quit the game?") })
            app.AppUIString.Records.Add(s.Item1, new QuavaRix.Blueprint.L10N.AppUIString { Text = s.Item2 });
        // Keys ABProgress_Download1 to ABProgress_Download5 all get the same text with one {0}
        // placeholder.
        for (int i = 1; i <= 5; i++)
            app.AppUIString.Records.Add("ABProgress_Download" + i, new QuavaRix.Blueprint.L10N.AppUIString { Text = "Downloading... {0}%" });
        app.SystemString = new QuavaRix.Blueprint.L10N.SystemStringTable { Records = new Dictionary<string, QuavaRix.Blueprint.L10N.SystemString>() };
        app.SystemString.Records.Add("EntryPoint_UnderMaintenance", new QuavaRix.Blueprint.L10N.SystemString { Key = "EntryPoint_UnderMaintenance", Text = "The game is under maintenance until {0}." });
        app.SystemString.Records.Add("DS_BannedAccount", new QuavaRix.Blueprint.L10N.SystemString { Key = "DS_BannedAccount", Text = "This account can no longer play." });
        SeedAppTexts(app);
    }

    /// <summary>
    /// Alpha is always 255; callers give only red, green and blue.
    /// </summary>
    static QuavaRix.Color Rgb(short r, short g, short b)
    {
        return new QuavaRix.Color { R = r, G = g, B = b, A = 255 };
    }
}
