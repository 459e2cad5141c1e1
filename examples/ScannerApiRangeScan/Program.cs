// Connects to the scanner with the given serial number through the scanner API, runs a small range scan straight
// ahead and prints the last scan result with its first line's ranges.
// Usage: ScannerApiRangeScan.exe serial [discovery address] (default: the broadcast address; localhost for a scanner on this computer).
using System;
using System.Linq;
using System.Net;
using System.Threading;
using Alrinor.Scanning.Remote;
using Alrinor.Scanning.ScannerAPI.Control;
using Alrinor.Scanning.ScannerAPI.Data;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length > 1)
        {
            UDPDiscovery.TargetAddress = Dns.GetHostAddresses(args[1])[0];
        }
        var scanner = new ScannerControl();
        if (!scanner.Connect(args[0]))
        {
            return 1;
        }
        scanner.InitProject("ScannerApiRangeScan");
        scanner.StartScan(0, 0, 0.01, 0.01, ScanMode.Speed, ScanResolution.Res50mmAt10m, ScanSensitivity.Normal);
        while (scanner.GetScannerState() != ScannerState.Ready)
        {
            Thread.Sleep(200);
        }
        IScanResult result = scanner.GetLastScanResult();
        if (result == null)
        {
            Console.WriteLine("no scan result");
            return 1;
        }
        Console.WriteLine("{0}: {1} x {2} points, {3} lines scanned, {4}", result.Name, result.NumAz, result.NumEl, result.NumScannedLines, result.Status);
        IScanLine line = scanner.ScannerData.GetScanData(result.ProjectId, result.ScanWorldId, result.Id,
            new AdvancedConfiguration(false, false, MixedPixelFilter.Low), null).First();
        Console.WriteLine("line {0}: ranges {1} m", line.LineIndex, string.Join(" ", line.Range.Select(r => r.ToString("0.000"))));
        return 0;
    }
}
