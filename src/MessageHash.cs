/*
 * Maps a message type's full name to an int ID with a wrapping hash*33 + char string hash seeded
 * with 5381.
 */
using System;

public static class MessageHash
{
    public static int ToId(Type msgtype)
    {
        return GetHashCode(msgtype.FullName);
    }

    internal static int GetHashCode(string str)
    {
        uint hash = 5381;
        foreach (char c in str)
            hash = ((hash << 5) + hash) + c;
        return (int)hash;
    }
}
