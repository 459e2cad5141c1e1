/*
 * Tests a UDP trace listener on local port 15050, both in process and as the TraceListener.exe
 * program started under mono. Each datagram is a comma-separated trace line. The tests resend it
 * until its text shows up in the log file and then check how the line was written. The program
 * tests also check what happens to the other files in the log folder. A file with a non-log name
 * is expected to be gzip-compressed and removed, and the given log name is expected to get a date
 * suffix.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Alrinor.Tests
{
    public class TraceListenerTests
    {
        /// <summary>
        /// A fresh temporary folder per test keeps the runs from seeing each other's files.
        /// </summary>
        private static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "tl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Sends the trace until it is logged: the listener binds its port on its own thread, a bit after it starts.
        /// </summary>
        private static string SendUntilLogged(string file, string trace, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(trace);
            var content = "";
            using (var udp = new UdpClient())
            {
                // At most 100 rounds of 100 ms, about ten seconds. The last content read is
                // returned even if the text never appeared, so the caller's assertion reports the
                // failure.
                for (var i = 0; i < 100 && !content.Contains(text); i++)
                {
                    // Resent every round, because datagrams sent before the listener binds are
                    // lost; the log may therefore hold the line more than once.
                    udp.Send(bytes, bytes.Length, "127.0.0.1", 15050);
                    Thread.Sleep(100);
                    if (File.Exists(file))
                    {
                        // FileShare.ReadWrite, since the listener keeps the file open for writing.
                        using (var stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            content = new StreamReader(stream).ReadToEnd();
                        }
                    }
                }
            }
            return content;
        }

        [Fact]
        public void DatagramReachesTheLogStream()
        {
            var file = Path.Combine(NewFolder(), "trace.log");
            var tracer = new Scanning.TraceListener(File.Open(file, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), false);
            tracer.StartListen();
            try
            {
                var content = SendUntilLogged(file, "12:00:01.5,42,Scanner,W,laser warm", "laser warm");
                // Thread id 42 is expected as the eight-digit hex 0000002A, with the fields spaced
                // into columns.
                Assert.Contains("12:00:01.5   0000002A Scanner    W  laser warm", content);
            }
            finally
            {
                tracer.StopListen();
            }
        }

        [Fact]
        public void MessageWithCommasIsLoggedWhole()
        {
            var file = Path.Combine(NewFolder(), "trace.log");
            var tracer = new Scanning.TraceListener(File.Open(file, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), false);
            tracer.StartListen();
            try
            {
                var content = SendUntilLogged(file, "12:00:01.5,42,Scanner,W,laser warm, 21 C, ok", "laser warm");
                // Everything after the fourth comma is the message, so its own commas are kept.
                Assert.Contains("Scanner    W  laser warm, 21 C, ok", content);
            }
            finally
            {
                tracer.StopListen();
            }
        }

        [Fact]
        public void ProgramLogsToDatedFileAndRotatesTheOthers()
        {
            var dir = NewFolder();
            // old.txt is expected to be compressed and removed, while POSTLog.txt is expected to
            // stay as it is.
            File.WriteAllText(Path.Combine(dir, "old.txt"), "old trace");
            File.WriteAllText(Path.Combine(dir, "POSTLog.txt"), "kept");
            var program = Path.Combine(Path.GetDirectoryName(typeof(Scanning.Program).Assembly.Location), "TraceListener.exe");
            // The paths are quoted because the temporary folder may contain spaces.
            var start = new ProcessStartInfo("mono", "\"" + program + "\" /noconsole \"/path:" + Path.Combine(dir, "trace.log") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                try
                {
                    var log = Path.Combine(dir, "trace_" + DateTime.Today.ToString("yyyyMMdd") + ".log");
                    // Waits up to about ten seconds for both the dated log and the compressed file
                    // to appear.
                    for (var i = 0; i < 100 && !(File.Exists(log) && File.Exists(Path.Combine(dir, "old.txt.gz"))); i++)
                    {
                        Thread.Sleep(100);
                    }
                    Assert.Contains("START BLOCK Scan", SendUntilLogged(log, "10:00:00,1,Title,I,Scan", "START BLOCK Scan"));
                    Assert.False(File.Exists(Path.Combine(dir, "old.txt")));
                    Assert.True(File.Exists(Path.Combine(dir, "POSTLog.txt")));
                    using (var gz = new GZipStream(File.OpenRead(Path.Combine(dir, "old.txt.gz")), CompressionMode.Decompress))
                    {
                        Assert.Equal("old trace", new StreamReader(gz).ReadToEnd());
                    }
                    // Only the dated file may match *.log; the plain trace.log name from /path is
                    // never created itself.
                    Assert.Equal(new[] { "trace_" + DateTime.Today.ToString("yyyyMMdd") + ".log" },
                        Directory.GetFiles(dir, "*.log").Select(Path.GetFileName).ToArray());
                }
                finally
                {
                    // Runs whether or not the assertions pass, so no listener process is left
                    // holding port 15050 for the next test.
                    process.Kill();
                    process.WaitForExit();
                }
            }
        }

        [Fact]
        public void ProgramRotatesTheOthersBesideALogFileGivenWithoutFolder()
        {
            var dir = NewFolder();
            File.WriteAllText(Path.Combine(dir, "old.txt"), "old trace");
            var program = Path.Combine(Path.GetDirectoryName(typeof(Scanning.Program).Assembly.Location), "TraceListener.exe");
            // A bare file name is resolved against the working directory, which is where the
            // rotation is expected to happen.
            var start = new ProcessStartInfo("mono", "\"" + program + "\" /noconsole /path:trace.log")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = dir
            };
            using (var process = Process.Start(start))
            {
                try
                {
                    for (var i = 0; i < 100 && !File.Exists(Path.Combine(dir, "old.txt.gz")); i++)
                    {
                        Thread.Sleep(100);
                    }
                    // Checked after the loop, because the loop also ends on timeout.
                    Assert.True(File.Exists(Path.Combine(dir, "old.txt.gz")));
                }
                finally
                {
                    process.Kill();
                    process.WaitForExit();
                }
            }
        }
    }
}
