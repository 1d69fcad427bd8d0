using System;
using System.Collections.Generic;
using System.IO;
using QuavaRix;
using Xunit;

public class ThriftTests
{
    [Fact]
    public void AvatarBagWrittenAndReadBackIsEqual()
    {
        AvatarBag bag = new AvatarBag
        {
            Gender = QuavaRix.Blueprint.Gender.Female,
            Nickname = "Héllo \"town\"",
            AvatarLevel = new AvatarLevel { Exp = -70000, Level = 12, RewardLevel = 11 },
            GameFriendCount = 300,
            LastEventQuestSyncAt = new DateTime(2017, 5, 6, 7, 8, 9),
            FacebookFriendListChecksum = long.MinValue,
            PaymentFirst = true,
            OutfitOriginReplaced = false,
            OutfitBeautyBoughtList = new List<int> { 1, -2, int.MaxValue, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 },
            AchievementList = new List<Achievement>(),
        };
        ThriftSerializer serializer = new ThriftSerializer(ThriftProtocols.Compact);
        MemoryStream stream = new MemoryStream();
        serializer.Serialize(stream, bag);
        stream.Position = 0;

        AvatarBag read = serializer.Deserialize<AvatarBag>(stream);

        Assert.Equal(stream.Length, stream.Position);
        Assert.Equal(bag.Gender, read.Gender);
        Assert.Equal(bag.Nickname, read.Nickname);
        Assert.Equal(bag.AvatarLevel.Exp, read.AvatarLevel.Exp);
        Assert.Equal(bag.AvatarLevel.Level, read.AvatarLevel.Level);
        Assert.Equal(bag.AvatarLevel.RewardLevel, read.AvatarLevel.RewardLevel);
        Assert.Equal(bag.GameFriendCount, read.GameFriendCount);
        Assert.Equal(bag.LastEventQuestSyncAt, read.LastEventQuestSyncAt);
        Assert.Equal(bag.FacebookFriendListChecksum, read.FacebookFriendListChecksum);
        Assert.True(read.PaymentFirst);
        Assert.False(read.OutfitOriginReplaced);
        Assert.Equal(bag.OutfitBeautyBoughtList, read.OutfitBeautyBoughtList);
        Assert.Null(read.AchievementList); // an empty list is not written
        Assert.Null(read.Outfit);
    }

    [Fact]
    public void UnknownFieldIsSkippedOnRead()
    {
        // field 1 (a list of structs) is unknown to Maintenance, which reads only field 2
        RoadShopAdvertPaper paper = new RoadShopAdvertPaper
        {
            ItemList = new List<RoadShopAdvertPaperItem>
            {
                new RoadShopAdvertPaperItem { StuffRef = 5, Nickname = "seller", Count = 3, SellerId = 99 },
                new RoadShopAdvertPaperItem { Price = 1200, TownId = 7 },
            },
            ExpireAt = new DateTime(2018, 1, 2, 3, 4, 5),
        };
        foreach (ThriftProtocols protocol in new[] { ThriftProtocols.Compact, ThriftProtocols.Binary })
        {
            ThriftSerializer serializer = new ThriftSerializer(protocol);
            MemoryStream stream = new MemoryStream();
            serializer.Serialize(stream, paper);
            stream.Position = 0;

            Maintenance read = serializer.Deserialize<Maintenance>(stream);

            Assert.Equal(paper.ExpireAt, read.CloseAt);
            Assert.Equal(stream.Length, stream.Position);
        }
    }
}
