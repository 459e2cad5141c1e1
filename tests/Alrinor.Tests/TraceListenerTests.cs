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
        private static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "tl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static string WaitForText(string file, string text)
        {
            var content = "";
            for (var i = 0; i < 100 && !content.Contains(text); i++)
            {
                Thread.Sleep(100);
                using (var stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    content = new StreamReader(stream).ReadToEnd();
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
                using (var udp = new UdpClient())
                {
                    var bytes = Encoding.UTF8.GetBytes("12:00:01.5,42,Scanner,W,laser warm");
                    var content = "";
                    for (var i = 0; i < 10 && !content.Contains("laser warm"); i++)
                    {
                        udp.Send(bytes, bytes.Length, "127.0.0.1", 15050);
                        content = WaitForText(file, "laser warm");
                    }
                    Assert.Contains("12:00:01.5   0000002A Scanner    W  laser warm", content);
                }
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
            File.WriteAllText(Path.Combine(dir, "old.txt"), "old trace");
            File.WriteAllText(Path.Combine(dir, "POSTLog.txt"), "kept");
            var program = Path.Combine(Path.GetDirectoryName(typeof(Scanning.Program).Assembly.Location), "TraceListener.exe");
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
                    for (var i = 0; i < 100 && !(File.Exists(log) && File.Exists(Path.Combine(dir, "old.txt.gz"))); i++)
                    {
                        Thread.Sleep(100);
                    }
                    using (var udp = new UdpClient())
                    {
                        var bytes = Encoding.UTF8.GetBytes("10:00:00,1,Title,I,Scan");
                        var content = "";
                        for (var i = 0; i < 10 && !content.Contains("START BLOCK Scan"); i++)
                        {
                            udp.Send(bytes, bytes.Length, "127.0.0.1", 15050);
                            content = WaitForText(log, "START BLOCK Scan");
                        }
                        Assert.Contains("START BLOCK Scan", content);
                    }
                    Assert.False(File.Exists(Path.Combine(dir, "old.txt")));
                    Assert.True(File.Exists(Path.Combine(dir, "POSTLog.txt")));
                    using (var gz = new GZipStream(File.OpenRead(Path.Combine(dir, "old.txt.gz")), CompressionMode.Decompress))
                    {
                        Assert.Equal("old trace", new StreamReader(gz).ReadToEnd());
                    }
                    Assert.Equal(new[] { "trace_" + DateTime.Today.ToString("yyyyMMdd") + ".log" },
                        Directory.GetFiles(dir, "*.log").Select(Path.GetFileName).ToArray());
                }
                finally
                {
                    process.Kill();
                }
            }
        }
    }
}
