/*
 * Adapts Apache Thrift to ISerializer, with the compact, binary or JSON protocol chosen at
 * construction. Each stream call wraps the stream in a transport and builds a fresh protocol. It
 * then writes or reads the object only if it is a Thrift TBase. The string overloads go through a
 * MemoryStream with a one-byte-per-character code page, so binary output fits in a string.
 */
using System;
using System.IO;
using System.Text;

using Core.Utility;

using Thrift.Protocol;
using Thrift.Transport;

public class ThriftSerializer : ISerializer
{
    private ThriftProtocols protocolType;
    /// <summary>
    /// Rebuilt on every call, so it only holds the protocol of the most recent operation.
    /// </summary>
    private TProtocol protocol;

    public ThriftSerializer(ThriftProtocols proto)
    {
        this.protocolType = proto;
    }

    public void Serialize<T>(Stream stream, T obj)
    {
        // The same stream serves as both the input and the output of the transport.
        TTransport trans = new TStreamTransport(stream, stream);
        switch (protocolType) 
        {
            case ThriftProtocols.Compact:
                protocol = new TCompactProtocol(trans);
                break;
            case ThriftProtocols.Binary:
                protocol = new TBinaryProtocol(trans);
                break;
            case ThriftProtocols.Json:
                protocol = new TJSONProtocol(trans);
                break;
        }

        // Objects that are not TBase write nothing.
        TBase tBase = obj as TBase;
        if (tBase != null)
        {
            tBase.Write(protocol);
        }
    }

    public T Deserialize<T>(Stream stream)
    {
        TTransport trans = new TStreamTransport(stream, stream);
        switch (protocolType)
        {
            case ThriftProtocols.Compact:
                protocol = new TCompactProtocol(trans);
                break;
            case ThriftProtocols.Binary:
                protocol = new TBinaryProtocol(trans);
                break;
            case ThriftProtocols.Json:
                protocol = new TJSONProtocol(trans);
                break;
        }

        // T needs a public parameterless constructor. A type that is not TBase comes back as a
        // fresh, unread instance.
        T t = (T)System.Activator.CreateInstance(typeof(T));
        TBase tBase = t as TBase;
        if (tBase != null)
        {
            tBase.Read(protocol);
        }

        return t;
    }

    public object Deserialize(Type type, Stream stream)
    {
        TTransport trans = new TStreamTransport(stream, stream);
        switch (protocolType)
        {
            case ThriftProtocols.Compact:
                protocol = new TCompactProtocol(trans);
                break;
            case ThriftProtocols.Binary:
                protocol = new TBinaryProtocol(trans);
                break;
            case ThriftProtocols.Json:
                protocol = new TJSONProtocol(trans);
                break;
        }

        object o = System.Activator.CreateInstance(type);
        TBase tBase = o as TBase;
        if (tBase != null)
        {
            tBase.Read(protocol);
        }

        return o;
    }

    public object Deserialize(Type type, object value, Stream stream)
    {
        return null;
    }

    public string Serialize<T>(T obj)
    {
        MemoryStream stream = new MemoryStream();
        // GetBuffer can be longer than the written data, so only Length bytes are decoded below.
        this.Serialize(stream, obj);
        // ISO-8859-1 maps each byte to one char, so a binary payload survives a string round trip.
        return Encoding.GetEncoding(28591).GetString(stream.GetBuffer(), 0, (int)stream.Length);
    }

    public byte[] ByteSerialize<T>(T obj)
    {
        return null;
    }

    public T Deserialize<T>(string data)
    {
        // Code page 28591 turns each character back into one byte, reversing the string Serialize
        // overload.
        MemoryStream stream = new MemoryStream(Encoding.GetEncoding(28591).GetBytes(data));
        return this.Deserialize<T>(stream);
    }
}
