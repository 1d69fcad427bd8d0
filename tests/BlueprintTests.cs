using System;
using System.IO;
using System.Runtime.CompilerServices;
using Core.Utility;
using QuavaRix.Blueprint;
using Xunit;

public class BlueprintTests
{
    // The tables shipped in the "GameData" bundle folder of the repository.
    static string Shipped(string sub, [CallerFilePath] string here = "")
    {
        return Path.Combine(Path.GetDirectoryName(here), "..", "data", "AssetBundles", "GameData", "Blueprints", sub);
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
        Assert.Empty(tables.Furniture.Records);
        Assert.Empty(tables.L10N.UIString.Records);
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
