using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;
using System.Threading;
using System.IO.Compression;
using System.Collections.Generic;

namespace Alrinor.Scanning
{
    public class Program
    {
        [DllImport("kernel32")]
        private static extern bool AllocConsole();

        /// <summary>
        /// Allocates a console for this process and configures it.
        /// </summary>
        private static void ConfigureConsole()
        {
            AllocConsole();
            Console.BackgroundColor = ConsoleColor.White;

            // The buffer width should really be set down - so text never wraps to a new console line (thus
            // always expanding the scrollable console buffer size) - but it cannot be set any smaller than the current window size.
            // Set the window size first, and then set the buffer size.

            // Set the console window width
            try
            {
                Console.BufferWidth = 160;
                Console.WindowWidth = 100;
            } 
            catch (Exception ex)
            {
                Console.WriteLine("Failed to set console settings.");
                Console.WriteLine(ex.Message);
            }

            Console.Clear();
        }

        public static void Main(string[] args)
        {
            // Only show the console if we are not running /noconsole
            if (!args.Contains("/noconsole"))
            {
                ConfigureConsole();
            }

            // Check args for a file to log to
            string logFileWithFullPath = null;
            if (args.Any(a => a.ToLower().StartsWith("/path:")))
            {
                string logFileName = args.First(a => a.ToLower().StartsWith("/path:")).Substring(6);
                string path = Path.GetDirectoryName(logFileName) ?? string.Empty;
                string filename = Path.GetFileNameWithoutExtension(logFileName);
                string extension = Path.GetExtension(logFileName);

                logFileWithFullPath = Path.Combine(path, filename + "_" + DateTime.Today.ToString("yyyyMMdd") + extension);
            }

            Stream logStream = null;
            if (!String.IsNullOrEmpty(logFileWithFullPath))
            {
                // Start a thread and rotate all other logs to not exceed size limitations
                long maxLogFolderSize = 200 * 1024 * 1024;
                int maxLogFilesN = 50;
                if (args.Any(a => a.ToLower().StartsWith("/maxsize:")))
                {
                    maxLogFolderSize = long.Parse(args.First(a => a.ToLower().StartsWith("/maxsize:")).Substring(9));
                }
                Thread rotationThread = new Thread(()=> LogRotation(logFileWithFullPath, maxLogFolderSize, maxLogFilesN)) {
                    Priority = ThreadPriority.Lowest
                };
                rotationThread.Start();

                Console.ForegroundColor = ConsoleColor.DarkGray;
                Console.WriteLine("Opening Log File: {0}", logFileWithFullPath);

                logStream = File.Open(logFileWithFullPath, FileMode.Append, FileAccess.Write, FileShare.Read);
            }

            // start logging
            TraceListener tracer = new TraceListener(logStream, !args.Contains("/noconsole"));
            tracer.StartListen();

            // Handle console input if it is showing
            if (!args.Contains("/noconsole"))
            {
                while (true)
                {
                    var input = Console.ReadLine();
                    switch (input)
                    {
                        case "":
                            //This clears the console, however set colours etc are maintained.
                            Console.Clear();
                            break;
                        case "x":
                            tracer.StopListen();
                            return;
                    }
                }
            }
            else
            {
                // Infinite wait, let other threads keep running
                object PauseEvent = new object();
                lock(PauseEvent)
                {
                    Monitor.Wait(PauseEvent);
                }
            }

        }

        /// <summary>
        /// Compress all other log files in the log file's directory
        /// </summary>
        /// <param name="logFileWithFullPath">Log file full path to exclude</param>
        /// <param name="maxLogFolderSize">Maximum allowed and rotation will be triggered if current size is larger</param>
        /// <param name="maxLogFilesN">Total number of log files to keep</param>
        private static void LogRotation(string logFileWithFullPath, long maxLogFolderSize, int maxLogFilesN)
        {
            try
            {
                var logDirectory = Path.GetDirectoryName(Path.GetFullPath(logFileWithFullPath));
                Console.ForegroundColor = ConsoleColor.DarkGray;
                Console.WriteLine("Start log rotation in {0}, max allowed size is {1}MB", logDirectory, maxLogFolderSize / 1024.0 / 1024.0);

                var filesNotToArchive = new List<string>() { "POSTLog.txt", "WESUpdatesLog.log", "upgraderlog.txt" };
                filesNotToArchive.Add(Path.GetFileName(logFileWithFullPath));

                // Archive txt and log files only
                var fileExtensions = new string[] { ".txt", ".log" };
                string gzipExtension = ".gz";

                // Gzip compress
                var uncompressedFilesToArchive = fileExtensions.SelectMany(fileExtension => Directory.GetFiles(logDirectory, "*" + fileExtension))
                                                .Where(filename => filesNotToArchive.All(fileNameNotToArchive => !fileNameNotToArchive.Equals(Path.GetFileName(filename))))
                                                .OrderBy(File.GetLastWriteTime);
                foreach (var uncompressedFile in uncompressedFilesToArchive)
                {
                    var archivedFile = uncompressedFile + gzipExtension;
                    Console.ForegroundColor = ConsoleColor.DarkGray;
                    Console.WriteLine("Archiving Log File: {0} into {1}", uncompressedFile, archivedFile);
                    using (var outStream = new GZipStream(File.Open(archivedFile, FileMode.Create, FileAccess.Write, FileShare.None), CompressionMode.Compress, leaveOpen: false))
                    using (var inStream = File.Open(uncompressedFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        inStream.CopyTo(outStream);
                        outStream.Flush();
                        outStream.Close();
                        inStream.Close();
                    }
                    File.Delete(uncompressedFile);
                }

                // Cleanup all gz files larger than maxLogFolderSize, or bigger than maxLogFilesN
                long archiveFilesSizeSoFar = 0;
                var sortedArchivedFilesInfo = Directory.GetFiles(logDirectory, "*" + gzipExtension)
                                             .Select(filename => new FileInfo(filename))
                                             .OrderByDescending(fileInfo => fileInfo.LastWriteTime)
                                             .ToArray();
                var isRemoved = sortedArchivedFilesInfo.Where(
                                f =>
                                {
                                    archiveFilesSizeSoFar += f.Length;
                                    return archiveFilesSizeSoFar > maxLogFolderSize;
                                }).ToArray();
                foreach (var removedFile in isRemoved)
                {
                    removedFile.Delete();
                }
                var isRemovedFileNames = new HashSet<string>(isRemoved.Select(f => f.FullName));
                foreach (var removedFile in sortedArchivedFilesInfo
                                          .Where(f => !isRemovedFileNames.Contains(f.FullName))
                                          .Skip(maxLogFilesN))
                {
                    removedFile.Delete();
                }

                Console.ForegroundColor = ConsoleColor.DarkGray;
                Console.WriteLine("Finished log rotation");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Log rotation failed");
                Console.WriteLine(ex.Message);
            }
        }
    }
}
