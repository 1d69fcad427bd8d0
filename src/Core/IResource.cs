/*
 * Contract for opening a path as a stream or as text, then closing it.
 */
using System.IO;

namespace Core
{
    public interface IResource
    {
        Stream Open(string path);
        string OpenText(string path);
        void Close();
    }
}
