using System.IO;

namespace Core.Utility
{
    /// <summary>
    /// Writes an object to a stream and reads one back; the format is the implementation's.
    /// </summary>
    public interface ISerializer
    {
        void Serialize<T>(Stream stream, T obj);
        T Deserialize<T>(Stream stream);
        object Deserialize(System.Type type, Stream stream);
    }
}
