using System.IO;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The file operations of a scan store, on paths under its data folders.
    /// </summary>
    public interface IFileSystemManager
    {
        bool DirectoryExists(string path);
        void CreateDirectory(string path);
        void DeleteDirectory(string path);
        string[] GetDirectories(string path);
        string[] GetFiles(string path, string searchPattern);
        long GetDirectorySize(string path);

        bool FileExists(string path);
        void DeleteFile(string path);
        void MoveFile(string sourcePath, string destinationPath);
        Stream OpenRead(string path);
        Stream OpenWrite(string path, bool append);

        DiskInfo GetDiskInfo(string path);
    }
}
