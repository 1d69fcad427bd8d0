using System;
using System.Collections.Generic;
using System.IO;
using QuavaRix;
using Xunit;

public class ProtocolTests
{
    static T RoundTrip<T>(T message, ThriftProtocols protocol)
    {
        ThriftSerializer serializer = new ThriftSerializer(protocol);
        MemoryStream stream = new MemoryStream();
        serializer.Serialize(stream, message);
        stream.Position = 0;
        T read = serializer.Deserialize<T>(stream);
        Assert.Equal(stream.Length, stream.Position);
        return read;
    }

    [Fact]
    public void AckWithChangeListReadsBackEqual()
    {
        AquariumAddAck ack = new AquariumAddAck
        {
            Result = AquariumResult.UnderflowCrystal,
            AquariumChangeList = new List<AquariumChangeBase>
            {
                new AquariumChangeBase
                {
                    AquariumChangeAdd = new AquariumChangeAdd
                    {
                        NewAquarium = new Aquarium
                        {
                            AquariumRef = 3,
                            Pos = new GrPos { X = -4, Y = 120 },
                            Direction = QuavaRix.Blueprint.Direction.West,
                            State = AquariumState.Abandoned,
                            BuildAt = new DateTime(2017, 3, 4, 5, 6, 7),
                            FishList = new List<Fish> { new Fish { FishNo = 9, FishRef = 77, Grade = 2, FishSize = 31 } },
                        },
                    },
                },
                new AquariumChangeBase { AquariumChangeMove = new AquariumChangeMove { Pos = new GrPos { X = 1, Y = 2 } } },
            },
            MoneyChangeList = new List<AvatarMoneyChangeBase>
            {
                new AvatarMoneyChangeBase { AvatarMoneyChangeCoin = new AvatarMoneyChangeCoin { DeltaCoin = -500, NewCoin = 1500 } },
            },
        };

        AquariumAddAck read = RoundTrip(ack, ThriftProtocols.Compact);

        Assert.Equal(AquariumResult.UnderflowCrystal, read.Result);
        Assert.Equal(2, read.AquariumChangeList.Count);
        Aquarium aquarium = read.AquariumChangeList[0].AquariumChangeAdd.NewAquarium;
        Assert.Null(read.AquariumChangeList[0].AquariumChangeMove);
        Assert.Equal(3, aquarium.AquariumRef);
        Assert.Equal(-4, aquarium.Pos.X);
        Assert.Equal(120, aquarium.Pos.Y);
        Assert.Equal(QuavaRix.Blueprint.Direction.West, aquarium.Direction);
        Assert.Equal(AquariumState.Abandoned, aquarium.State);
        Assert.Equal(new DateTime(2017, 3, 4, 5, 6, 7), aquarium.BuildAt);
        Assert.Equal(77, aquarium.FishList[0].FishRef);
        Assert.Equal(31, aquarium.FishList[0].FishSize);
        Assert.Null(aquarium.FishTankList);
        Assert.Null(read.AquariumChangeList[1].AquariumChangeAdd);
        Assert.Equal(2, read.AquariumChangeList[1].AquariumChangeMove.Pos.Y);
        Assert.Equal(-500, read.MoneyChangeList[0].AvatarMoneyChangeCoin.DeltaCoin);
        Assert.Equal(1500, read.MoneyChangeList[0].AvatarMoneyChangeCoin.NewCoin);
    }
}
