/*
 * Implements IFileSystemManager on System.IO for the local disk. Most methods tolerate missing
 * paths: deletes do nothing when the target is absent, listings return an empty array, the size is
 * 0, and disk info comes back as unavailable. MoveFile and OpenWrite first create the destination
 * folder, so callers need not prepare it.
 */
using System.IO;
using System.Linq;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// <see cref="IFileSystemManager"/> on the local file system.
    /// </summary>
    public class FileSystemManager : IFileSystemManager
    {
        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        public void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        public string[] GetDirectories(string path)
        {
            return Directory.Exists(path) ? Directory.GetDirectories(path) : new string[0];
        }

        public string[] GetFiles(string path, string searchPattern)
        {
            return Directory.Exists(path) ? Directory.GetFiles(path, searchPattern) : new string[0];
        }

        public long GetDirectorySize(string path)
        {
            if (!Directory.Exists(path))
            {
                return 0;
            }
            // Sums file lengths in bytes over the whole tree; for example, a 10-byte file plus a
            // 5-byte file in a subfolder gives 15.
            return new DirectoryInfo(path).GetFiles("*", SearchOption.AllDirectories).Sum(f => f.Length);
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public void MoveFile(string sourcePath, string destinationPath)
        {
            string folder = Path.GetDirectoryName(destinationPath);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // File.Move fails when the destination exists, so an old file there is deleted first,
            // which turns the move into an overwrite.
            if (File.Exists(destinationPath))
            {
                File.Delete(destinationPath);
            }
            File.Move(sourcePath, destinationPath);
        }

        public Stream OpenRead(string path)
        {
            // Sharing ReadWrite and Delete lets other handles write to or delete the file while it
            // is being read.
            return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
        }

        public Stream OpenWrite(string path, bool append)
        {
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // Append extends an existing file or creates it, while Create truncates; other handles
            // may still read while the stream is open.
            return new FileStream(path, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.Read);
        }

        public DiskInfo GetDiskInfo(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return new DiskInfo(false, false, 0, 0);
            }
            string fullPath = Path.GetFullPath(path);
            // Picks the drive whose root is the longest case-insensitive prefix of the full path,
            // so for C:\Mount\scans a volume mounted at C:\Mount\ wins over C:\.
            DriveInfo drive = DriveInfo.GetDrives()
                .Where(d => fullPath.StartsWith(d.RootDirectory.FullName, System.StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(d => d.RootDirectory.FullName.Length)
                .FirstOrDefault();
            if (drive == null || !drive.IsReady)
            {
                return new DiskInfo(false, false, 0, 0);
            }
            bool canWrite = (new DirectoryInfo(path).Attributes & FileAttributes.ReadOnly) == 0;
            return new DiskInfo(true, canWrite, (ulong)drive.TotalSize, (ulong)drive.AvailableFreeSpace);
        }
    }
}
