/*
 * Checks that MessageHash.ToId is the djb2 hash of a type's full name, cast to int.
 */
using System;
using Xunit;

public class MessageHashTests
{
    [Fact]
    public void TypeIdIsDjb2OfFullName()
    {
        uint hash = 5381;
        foreach (char c in "QuavaRix.FishResult")
            hash = hash * 33 + c;
        Assert.Equal((int)hash, MessageHash.ToId(typeof(QuavaRix.FishResult)));
    }
}
