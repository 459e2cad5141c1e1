// Lists the scanners found by discovery through GeoAssembly, connects to the first and prints its status.
// Usage: GeoAssemblyStatus.exe [discovery address] (default: the broadcast address; localhost for a scanner on this computer).
using System;
using System.Net;
using Alrinor.Scanning.GeoAssembly;
using Alrinor.Scanning.Remote;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length > 0)
        {
            UDPDiscovery.TargetAddress = Dns.GetHostAddresses(args[0])[0];
        }
        var geoAssembly = new GeoAssembly();
        ScannerInfo[] scanners = geoAssembly.GetScanners();
        foreach (ScannerInfo scanner in scanners)
        {
            Console.WriteLine("{0}  {1}  {2}", scanner.SerialNumber, scanner.MachineName, scanner.Address);
        }
        if (scanners.Length == 0)
        {
            Console.WriteLine("no scanner found");
            return 1;
        }
        geoAssembly.Connect(scanners[0]);
        Status status;
        double progress;
        geoAssembly.GetStatus(out status, out progress);
        Console.WriteLine("{0}: {1}, {2} ({3:0}%)", scanners[0].SerialNumber, geoAssembly.GeoAssemblyControl.GetInstrumentType(), status, progress);
        return 0;
    }
}
