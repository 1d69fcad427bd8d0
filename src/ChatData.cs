/*
 * Keeps bounded chat histories for town, global, temporary and guild channels, each a
 * ConsoleBuffer of ChatMessage sized from GameConfig plus the latest update time. The channels
 * differ in timestamping: town and global stamp each message with the network clock on arrival,
 * while temporary and guild keep the sender's time. Town, global and guild also carry a lock flag
 * that these classes only store.
 */
using System;
using UnityEngine;
using QuavaRix;

public class ChatMessage
{
    public long senderID;
    public string nickname;
    public string message;
    public short level;
    public ChatType chatType;
    public DateTime chatAddAt;
}

public class TownChatData
{
    public DateTime lastUpdatedAt = DateTime.MinValue;
    public bool isLock = false;
    public ConsoleBuffer<ChatMessage> buffer = new ConsoleBuffer<ChatMessage>(GameConfig.TownChatMaxCount);

    public void Add(long senderID, string nickname, string message, short level, ChatType chatType, DateTime sendAt)
    {
        // The stored message time is the network clock at arrival, while lastUpdatedAt below
        // follows the sender's time.
        buffer.Add(new ChatMessage() { senderID = senderID, nickname = nickname, message = message, level = level, chatType = chatType, chatAddAt = ManagerBase<NetworkManager>.Instance.Now });

        // Only a later sendAt advances lastUpdatedAt, so messages arriving out of order never move
        // it backwards.
        if (lastUpdatedAt < sendAt)
        {
            lastUpdatedAt = sendAt;
        }
    }

    public void SetLock(bool isLock)
    {
        this.isLock = isLock;
    }
}

public class GlobalChatData
{
    public DateTime lastUpdatedAt = DateTime.MinValue;
    public bool isLock = false;
    public ConsoleBuffer<ChatMessage> buffer = new ConsoleBuffer<ChatMessage>(GameConfig.GlobalChatMaxCount);

    public void Add(long senderID, string nickname, string message, short level, ChatType chatType)
    {
        buffer.Add(new ChatMessage() { senderID = senderID, nickname = nickname, message = message, level = level, chatType = chatType, chatAddAt = ManagerBase<NetworkManager>.Instance.Now });
        // Unlike chatAddAt, this uses the local device clock, and it moves on every message since
        // no send time is passed in.
        lastUpdatedAt = DateTime.Now;
    }

    public void SetLock(bool isLock)
    {
        this.isLock = isLock;
    }
}

public class TempChatData
{
    public DateTime lastUpdatedAt = DateTime.MinValue;
    public ConsoleBuffer<ChatMessage> buffer = new ConsoleBuffer<ChatMessage>(GameConfig.TownChatMaxCount);

    public void Add(long senderID, string nickname, string message, short level, ChatType chatType, DateTime sendAt)
    {
        // Here the message keeps the sender's time rather than the arrival time.
        buffer.Add(new ChatMessage() { senderID = senderID, nickname = nickname, message = message, level = level, chatType = chatType, chatAddAt = sendAt });

        if (lastUpdatedAt < sendAt)
        {
            lastUpdatedAt = sendAt;
        }
    }
}

public class GuildChatData
{
    public DateTime lastUpdatedAt = DateTime.MinValue;
    public bool isLock = false;
    public ConsoleBuffer<ChatMessage> buffer = new ConsoleBuffer<ChatMessage>(GameConfig.TownChatMaxCount);

    public void Add(long senderID, string nickname, string message, short level, ChatType chatType, DateTime sendAt)
    {
        // sendAt serves as both the stored message time and the candidate update time, with the
        // same keep-latest rule as town chat.
        buffer.Add(new ChatMessage() { senderID = senderID, nickname = nickname, message = message, level = level, chatType = chatType, chatAddAt = sendAt });

        if (lastUpdatedAt < sendAt)
        {
            lastUpdatedAt = sendAt;
        }
    }

    public void SetLock(bool isLock)
    {
        this.isLock = isLock;
    }

    public void SetNew()
    {
    }
}
