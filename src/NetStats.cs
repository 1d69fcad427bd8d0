/*
 * Keeps per-message-type counters of payload sizes and turns each payload size into an estimate of
 * bytes and segments on the wire. A type must be registered before LogSend or LogReceive is called
 * for it. Sends and receives of a type share one table entry, so both add to the same counters.
 * Print lists the types in use, ordered by count, with their payload-to-wire ratio, and Clear
 * zeroes every counter without dropping registrations. Registering, logging, clearing and listing
 * all take one shared lock.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class NetStats
{
    public class PacketStats
    {
        public Type     packetType;
        public int      count;
        public long     payloadSize;
        public long     packetSize;
        public int      maxSegCount;
        public int      totalSegCount;

        public void Clear()
        {
            count = 0;
            payloadSize = packetSize = 0;
            maxSegCount = totalSegCount = 0;
        }
    }

    private static object syncRoot = new UnityEngine.Object();

    public static void RegisterType(Type type)
    {
        lock (syncRoot)
        {
            // Dictionary.Add throws if the type is already registered.
            packets.Add(type, new PacketStats { packetType = type });
        }
    }

    /// <summary>
    /// Adds 22 header bytes, splits the result into 1460-byte segments and charges 1588 per full
    /// segment plus a sized charge for the remainder; for example, size 3000 gives genSize 3022, 3
    /// segments, 2 of them full, and 2*1588 + (18+142+18+52) = 3406 bytes.
    /// </summary>
    private static void             FillPacketEstimation(PacketStats stats, long size)
    {
        int tlnet_mtu = 1460;

        // pass the packet generator layer

        long genSize = size + (16 /* raw layer header */ +  6 /* message layer header */);

        // pass the transport layaer

        long totalPackets = (genSize + tlnet_mtu - 1) / tlnet_mtu;

        // When genSize is an exact multiple of 1460 this equals totalPackets and no partial
        // segment is charged; a small remainder is charged at least 46 in its middle term.
        long wholePackets = genSize / tlnet_mtu;

        stats.packetSize +=     wholePackets                    * 1588 +
                                (totalPackets - wholePackets)   * (18 + (int)Mathf.Max(40 + genSize % tlnet_mtu, 46) + 18 + 52);

        stats.totalSegCount += (int)totalPackets;

        stats.maxSegCount = (int)Mathf.Max(stats.maxSegCount, totalPackets);
    }

    public static void LogSend(Type type, long size)
    {
        lock (syncRoot)
        {
            // Indexing throws KeyNotFoundException for a type not passed to RegisterType.
            PacketStats stats = packets[type];
            stats.count++;
            stats.payloadSize += size;
            FillPacketEstimation(stats, size);
        }
    }

    public static void LogReceive(Type type, long size)
    {
        lock (syncRoot)
        {
            PacketStats stats = packets[type];
            stats.count++;
            stats.payloadSize += size;
            FillPacketEstimation(stats, size);
        }
    }

    public static void Clear()
    {
        lock (syncRoot)
        {
            foreach(KeyValuePair<Type, PacketStats> kv in packets)
                kv.Value.Clear();
        }

        DevCon.Log("Cleared.");
    }

    public static void Print()
    {
        DevCon.Log("{0,-30} | {1,6} | {2,10} | {3,10} | {4,7} | {5,7} | {6,7} | ", "Packet", "#", "Total Pld", "Total Pck", "Pld/Pck", "AveSeg#", "MaxSeg#");
        DevCon.Log("{0:L30} | {1:L6} | {2:L10} | {3:L10} | {4:L7} | {5:L7} | {6:L7} | ", (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty);

        long totalPackSize  = 0;
        lock (syncRoot)
        {
            var pack    = new List<PacketStats>(packets.Count);
            foreach (KeyValuePair<Type, PacketStats> kv in packets)
            {
                if (kv.Value.count > 0)
                {
                    pack.Add(kv.Value);
                    totalPackSize += kv.Value.packetSize;
                }
            }

            // Sorted by count, highest first.
            pack.Sort((PacketStats obj1, PacketStats obj2) => { return obj2.count - obj1.count; });

            foreach (PacketStats pkt in pack)
            {
                // Integer math truncates the percentage to two decimals: a payload of 1000 over
                // 1150 wire bytes gives 10000000/1150 = 8695, shown as 86.95.
                float   ratio = pkt.payloadSize * 10000 / pkt.packetSize / 100.0f;
                // Average segments per message, truncated to one decimal: 7 segments over 3
                // messages gives 70/3 = 23, shown as 2.3.
                float   aveSeg= pkt.totalSegCount * 10 / pkt.count / 10.0f;
                DevCon.Log("{0,-30} | {1,6:N0} | {2,10:N0} | {3,10:N0} | {4,6}% | {5,7:N0} | {6,7:N0} | ",
                                                                pkt.packetType.ToString().Substring(6),
                                                                pkt.count,
                                                                pkt.payloadSize,
                                                                pkt.packetSize,
                                                                ratio,
                                                                aveSeg,
                                                                pkt.maxSegCount);
            }
        }

        DevCon.Log("{0:L30} | {1:L6} | {2:L10} | {3:L10} | {4:L7} | {5:L7} | {6:L7} | ", (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty, (PaddedString)string.Empty);
        DevCon.Log("Estimated Snd/Rcv data via network : {0:N0} bytes", totalPackSize);
    }

    public static Dictionary<Type, PacketStats> packets = new Dictionary<Type, PacketStats>();
}
