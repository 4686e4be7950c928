/*
 * A byte-backed enum of file system entry kinds with explicit values 0 to 3, so each kind fits in
 * one byte.
 */
namespace Daltalia.IO
{
    public enum FileSystemEntryType : byte
    {
        Invalid = 0,
        File = 1,
        Directory = 2,
        End = 3
    }
}
