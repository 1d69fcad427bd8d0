using System;
using System.IO;
using System.Runtime.CompilerServices;
using Core.Utility;
using QuavaRix.Blueprint;
using Xunit;

public class BlueprintTests
{
    static string Data([CallerFilePath] string here = "")
    {
        return Path.Combine(Path.GetDirectoryName(here), "..", "data");
    }

    // The tables shipped in the "GameData" bundle folder of the repository.
    static string Shipped(string sub)
    {
        return Path.Combine(Data(), "AssetBundles", "GameData", "Blueprints", sub);
    }

    static TableReader<FileResource> Reader()
    {
        return new TableReader<FileResource>(ProtocolSerializerFactory.Create());
    }

    [Fact]
    public void ShippedTablesLoadAndLookUp()
    {
        var tables = new BlueprintTables();
        Reader().LoadTables(Shipped(""), tables);
        Reader().LoadTables(Shipped("en"), tables.L10N);

        Assert.Equal(Socket.Body, tables.Equipment[10004].Socket);
        Assert.Equal(Gender.Female, tables.AvatarMakeItem[10004].Gender);
        Assert.Equal("5", tables.Constant[ConstantType.LetterPaperCountMax].Value);
        // A missing key gives null; an empty table reads as an empty map, not as none.
        Assert.Null(tables.UserLevel[999]);
        Assert.Empty(tables.Weather.Records);
        Assert.NotEmpty(tables.L10N.UIString.Records);
    }

    [Fact]
    public void ShippedConstantsReadThroughTheStorage()
    {
        var tables = new BlueprintTables();
        Reader().LoadTables(Shipped(""), tables);
        BlueprintStorage storage = BlueprintStorage.Instance;
        BlueprintTables loaded = storage.Tables;
        storage.Tables = tables;
        try
        {

        Assert.Equal(5, storage.GetConstantInt(ConstantType.LetterPaperCountMax));
        Assert.Equal(0.5f, storage.GetConstantFloat(ConstantType.RoadShopMinPriceRatio));
        Assert.Equal(2030, storage.GetConstantDateTime(ConstantType.SeasonShopCloseDateTime).Year);
        // A constant the table lacks reads as 0.
        tables.Constant.Records.Remove(ConstantType.PosyCountMax);
        Assert.Equal(0, storage.GetConstantInt(ConstantType.PosyCountMax));
        }
        finally
        {
            // The tables that a login loaded stay for the tests after this one.
            storage.Tables = loaded;
        }
    }

    [Fact]
    public void AppTablesLoadFromResources()
    {
        // The reader and resource that AppBlueprintStorage.Load uses, over the engine's Resources.
        UnityEngine.Application.gameDataPath = Data();
        var tables = new L10NAppBlueprintTables();
        new TableReader<UnityBinaryResourceInApp>(ProtocolSerializerFactory.Create()).LoadTables("AppBlueprints/en", tables);

        Assert.Equal("Quit the game?", tables.AppUIString["Question_ApplicationQuit"].Text);
        Assert.NotNull(tables.SystemString["EntryPoint_UnderMaintenance"]);
    }

    [Fact]
    public void DamagedTableTakesTheErrorPath()
    {
        byte[] bytes = File.ReadAllBytes(Path.Combine(Shipped(""), "Equipment.bytes"));
        string path = Path.GetTempFileName();
        File.WriteAllBytes(path, bytes[..(bytes.Length / 2)]);
        var table = new EquipmentTable();
        try
        {
            // The reader logs the file and rethrows, so a cut file never yields a half table.
            Assert.ThrowsAny<Exception>(() => Reader().LoadTable(path, ref table));
        }
        finally
        {
            File.Delete(path);
        }
    }
}
