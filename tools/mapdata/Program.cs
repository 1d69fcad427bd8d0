// Writes the layers of the town's map (Map13) that GridSystem reads from the "GameData" bundle, in Thrift compact form
// through the game's own grid classes: the material of each cell (GridByteData), and the walkable, estate, estate2 and
// droppable flags (GridBitData). The map is 200 x 200 cells, centred on the origin (cells -100..99 on both axes):
// grass land with a road along y = 0, the sea along the top (y >= 90), a pond (river) at x 12..21, y -44..-35 (south of
// the spot that the pond contest's start walks to), a rock block at x 10..14, y -14..-10 and a border that no one walks
// on; the player's estate at x 20..89, y 20..87 (the house, the farms and the factory of a new player stand there), the
// uptown estate at x -90..-41, y 40..87.
// Usage: dotnet <its output>/mapdata.dll data
using System;
using System.IO;
using CData;

static class Program
{
    const int Size = 200, Min = -Size / 2;

    static int Main(string[] args)
    {
        string dir = Path.Combine(args.Length > 0 ? args[0] : "data", "AssetBundles", "GameData", "Maps");
        Directory.CreateDirectory(dir);

        var mat = new GridByteData();
        mat.Initialize(Size, Size);
        GridBitData walkable = Bits(), estate = Bits(), estate2 = Bits(), droppable = Bits();
        for (int ly = 0; ly < Size; ly++)
            for (int lx = 0; lx < Size; lx++)
            {
                int x = lx + Min, y = ly + Min;
                bool sea = y >= 90, pond = x >= 12 && x < 22 && y >= -44 && y < -34;
                bool rock = x >= 10 && x < 15 && y >= -14 && y < -9, border = x < -97 || x > 96 || y < -97;
                var material = sea ? GridSystem.E_MATERIAL_TYPE.SEA : pond ? GridSystem.E_MATERIAL_TYPE.RIVER
                    : y >= -1 && y <= 1 ? GridSystem.E_MATERIAL_TYPE.CONCREATE : GridSystem.E_MATERIAL_TYPE.GRASS;
                mat.Set(lx, ly, (byte)material);
                bool land = !sea && !pond && !rock && !border;
                walkable.Set(lx, ly, land);
                droppable.Set(lx, ly, land);
                estate.Set(lx, ly, land && x >= 20 && x < 90 && y >= 20 && y < 88);
                estate2.Set(lx, ly, land && x >= -90 && x < -40 && y >= 40 && y < 88);
            }

        Write(Path.Combine(dir, "Map13.Mat.bytes"), mat);
        Write(Path.Combine(dir, "Map13.Walkable.bytes"), walkable);
        Write(Path.Combine(dir, "Map13.Estate.bytes"), estate);
        Write(Path.Combine(dir, "Map13.Estate2.bytes"), estate2);
        Write(Path.Combine(dir, "Map13.Droppable.bytes"), droppable);
        return 0;
    }

    static GridBitData Bits()
    {
        var bits = new GridBitData();
        bits.Initialize(Size, Size);
        return bits;
    }

    static void Write<T>(string file, T layer)
    {
        using (var stream = File.Create(file))
            ProtocolSerializerFactory.Create().Serialize(stream, layer);
    }
}
