/*
 * Drives a scanner over the network: finds scanners by UDP broadcast, connects by scanner info,
 * serial number or host name, then starts range, raw, image and warm-up activities and reads back
 * status, results and decoded line or image data. Connect creates the ScanStore, ScanControl and
 * AssemblyControl proxies for one address, and the later calls rely on them, so it must run first.
 * Each Start method stores the started activity's id in m_contextId, which GetScanResult and
 * GetImageResult use to pick the matching result. OpenScanData stores a blob handle that
 * GetScanData reads lines through and CloseScanData releases.
 */
using System.Collections.Generic;
using System.IO;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Remote;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Threading;

namespace Alrinor.Scanning.GeoAssembly
{
    public class GeoAssembly
    {
        #region Members

        /// <summary>
        /// Address of the connected scanner as text, taken from ScannerInfo, discovery or DNS; all
        /// three proxies in Connect are created for it.
        /// </summary>
        private string m_ipAddress;
        /// <summary>
        /// True after a successful Connect and false after Disconnect or a failed Connect(string);
        /// the scan, status and data methods throw while it is false.
        /// </summary>
        private bool m_connected;

        /// <summary>
        /// Id of the activity most recently started by a Start method; GetScanResult and
        /// GetImageResult first look for a result whose ActivityId equals it. It is Guid.Empty
        /// until something has been started.
        /// </summary>
        private Guid m_contextId = Guid.Empty;

        #endregion

        #region Members-Properties

        /// <summary>
        /// Wrappers built in Connect around the matching interface proxies below;
        /// CreateGeoScanStore replaces only GeoScanStore and ScanStore.
        /// </summary>
        public GeoScanStore GeoScanStore { get; private set; }
        public GeoScanControl GeoScanControl { get; private set; }
        public GeoAssemblyControl GeoAssemblyControl { get; private set; }

        public IScanStore ScanStore { get; private set; }
        public IScanControl ScanControl { get; private set; }
        public IAssemblyControl AssemblyControl { get; private set; }

        /// <summary>
        /// Last results fetched by GetScanResult, GetImageResult and GetWarmUpResult; OpenScanData,
        /// GetScanData and GetImageData read from the first two.
        /// </summary>
        public ScanResult CurrentScanResult { get; private set; }
        public ImageScanResult CurrentImageScanResult { get; private set; }
        public WarmUpResult CurrentWarmUpResult { get; private set; }
        #endregion

        #region Constructor

        public GeoAssembly()
        {

        }

        #endregion

        #region Methods

        public ScannerInfo[] GetScanners()
        {
            // One probe is sent from each local non-IPv6 address, so every network the host has
            // such an address on is asked.
            IPAddress[] hostAddresses = Dns.GetHostAddresses(Dns.GetHostName());

            List<ScannerInfo> result = new List<ScannerInfo>();

            // A fixed ASCII probe sent to the discovery target address and port defined by
            // UDPDiscovery.
            byte[] dgram = System.Text.Encoding.ASCII.GetBytes("hello");
            IPEndPoint endPoint = new IPEndPoint(UDPDiscovery.TargetAddress, UDPDiscovery.Port);

            foreach (IPAddress hostAddress in hostAddresses)
            {
                if (hostAddress.AddressFamily != AddressFamily.InterNetworkV6)
                {
                    // Binding to port 0 lets the system choose a free port on this address, and
                    // replies come back to that socket.
                    UdpClient sendClient = new UdpClient(new IPEndPoint(hostAddress, 0));
                    sendClient.EnableBroadcast = true;
                    sendClient.Send(dgram, dgram.Length, endPoint);

                    IPEndPoint remoteEndPointReceive = new IPEndPoint(IPAddress.None, 0);
                    try
                    {
                        // Collects replies until one second passes with nothing arriving. The
                        // timer restarts after each received datagram, so three scanners answering
                        // within a second of each other are all read.
                        bool retry = true;
                        while (retry)
                        {
                            int tickCount = Environment.TickCount;
                            while ((sendClient.Available == 0) && (retry != false))
                            {
                                // Polls every 10 ms against the tick count taken before this wait
                                // began.
                                Thread.Sleep(10);
                                if (tickCount + 1000 < Environment.TickCount)
                                {
                                    retry = false;
                                }
                            }
                            if (sendClient.Available != 0)
                            {
                                // Each reply is a DataContract-serialized SystemInfo, and the
                                // sender's address becomes ScannerInfo.Address.
                                byte[] receivedBuffer = sendClient.Receive(ref remoteEndPointReceive);
                                using (var stream = new MemoryStream(receivedBuffer))
                                {
                                    SystemInfo systemInfo = (SystemInfo)s_systemInfoSerializer.ReadObject(stream);
                                    ScannerInfo scannerInfo = new ScannerInfo();
                                    scannerInfo.Address = remoteEndPointReceive.Address.ToString();
                                    scannerInfo.SerialNumber = systemInfo.SerialNr;
                                    scannerInfo.MachineName = systemInfo.MachineName;
                                    result.Add(scannerInfo);
                                }
                            }
                        }
                    }
                    catch
                    { }
                    // Any exception while receiving or deserializing ends collection for this
                    // address but keeps the scanners already added; the socket is then closed.
                    sendClient.Close();
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Takes the address from scannerInfo as it is and marks the object connected before
        /// creating the three proxies and their wrappers.
        /// </summary>
        public void Connect(ScannerInfo scannerInfo)
        {
            m_connected = true;
            m_ipAddress = scannerInfo.Address;

            ScanStore = ScanStoreFactory.Create(m_ipAddress);
            GeoScanStore = new GeoScanStore(ScanStore);
            ScanControl = ScanControlFactory.Create(m_ipAddress);
            GeoScanControl = new GeoScanControl(ScanControl);
            AssemblyControl = AssemblyControlFactory.Create(m_ipAddress);
            GeoAssemblyControl = new GeoAssemblyControl(AssemblyControl);
        }

        /// <summary>
        /// A string that int.TryParse accepts is treated as a serial number and looked up by UDP
        /// discovery; anything else is resolved through DNS as a host name or IP literal. Example:
        /// "1234567" is matched against serials, while "scanner01" goes to DNS.
        /// </summary>
        public void Connect(string connectionString)
        {
            m_connected = false;

            // Try the serial number
            int serialNr;
            // The match compares the original text with SerialNr, so it must equal the reported
            // serial exactly, including any leading zeros.
            if (int.TryParse(connectionString, out serialNr))
            {
                foreach (var deviceItem in Alrinor.Scanning.Remote.UDPDiscovery.GetDevices())
                {
                    if (connectionString == deviceItem.Key.SerialNr)
                    {
                        m_ipAddress = deviceItem.Value.Address.ToString();
                        m_connected = true;
                        break;
                    }
                }
            }
            else
            {
                var addresses = Dns.GetHostAddresses(connectionString);
                // Only a name that resolves to exactly one address is accepted; a host with
                // several addresses leaves m_connected false, and an unknown name makes Dns throw
                // before this check.
                if (addresses.Length == 1)
                {
                    m_ipAddress = addresses[0].ToString();
                    m_connected = true;
                }
            }

            // Test connection
            if (!m_connected)
            {
                // Reached when no discovered device had the serial number, or DNS returned other
                // than one address.
                throw new SystemException("Can not connect");
            }

            ScanStore = ScanStoreFactory.Create(m_ipAddress);
            GeoScanStore = new GeoScanStore(ScanStore);
            ScanControl = ScanControlFactory.Create(m_ipAddress);
            GeoScanControl = new GeoScanControl(ScanControl);
            AssemblyControl = AssemblyControlFactory.Create(m_ipAddress);
            GeoAssemblyControl = new GeoAssemblyControl(AssemblyControl);
        }

        /// <summary>
        /// Drops the three interface proxies and clears m_connected; the Geo* wrappers and stored
        /// results keep their values.
        /// </summary>
        public void Disconnect()
        {
            ScanStore = null;
            ScanControl = null;
            AssemblyControl = null;

            m_connected = false;
        }

        public Version GetAssemblyControlVersion()
        {
            // A static factory call, so it works before Connect.
            return AssemblyControlFactory.GetAssemblyControlVersion();
        }

        public void InitProject(string projectName)
        {
            // Passes the fixed setup name "GeoAssembly"; GetScanResult and GetImageResult read the
            // results of whatever setup ScanControl reports as current.
            ScanControl.InitProjectAndSetCurrentSetup(ScanStore, projectName, "GeoAssembly");
        }

        /// <summary>
        /// Returns at once if the camera is ready. Otherwise it starts initialisation and polls
        /// every 100 ms, throwing TimeoutException after more than 600 polls, roughly 60 seconds.
        /// </summary>
        public void InitializeCamera()
        {
            if (AssemblyControl.CameraIsInitialized())
                return;

            AssemblyControl.InitializeCamera();

            int count = 0;
            while (!AssemblyControl.CameraIsInitialized())
            {
                Thread.Sleep(100);
                ++count;

                if (count > 600)
                {
                    throw new TimeoutException();
                }
            }
        }

        public void BluetoothLoopback(bool bEnable)
        {
            AssemblyControl.BluetoothLoopback(bEnable);
        }

        public string BluetoothProductionTest(string bdAddr, int connectionTimeInSec = 30)
        {
            return AssemblyControl.BluetoothProductionTest(bdAddr, connectionTimeInSec);            
        }

        public string GetBluetoothDeviceAddress()
        {
            return AssemblyControl.GetBluetoothDeviceAddress();            
        }

        public string GetBluetoothVersionInformation()
        {
            return AssemblyControl.GetBluetoothVersionInformation();            
        }


        public void TakeImage(int imageWidth, int integrationTime, out byte[] buffer)
        {
            // The out value stays null when any check below throws.
            buffer = null;

            if (!m_connected)
                throw new Exception("TakeImage: not connected");

            long jobProgress;

            var state = ScanControl.GetState(out jobProgress);
            // Grabbing requires a state without fault and with the camera initialized.
            if (state.CheckFlag(ScanControlState.Faulted))
                throw new Exception("TakeImage: state faulted");

            if (!state.CheckFlag(ScanControlState.CameraInitialized))
                throw new Exception("TakeImage: camera not ready");

            var img = AssemblyControl.GrabUncompressedSnapShotImage(imageWidth, integrationTime);

            if (img == null)
                throw new Exception("TakeImage: can not grab image");

            // The copy is square: imageWidth 512 gives 262,144 bytes taken from the start of img,
            // and a shorter img makes Array.Copy throw.
            buffer = new byte[imageWidth * imageWidth];
            Array.Copy(img, buffer, buffer.Length);
        }

        public int GetLineCount(double distance, double resolutionMeter, double deltaRad)
        {
            // Both helpers delegate to RangeScan statics and need no connection.
            return RangeScan.GetLineCount(distance, resolutionMeter, deltaRad);
        }

        public double GetResolution(double distance, double deltaRad, int lineCount)
        {
            return RangeScan.GetResolution(distance, deltaRad, lineCount);
        }

        public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, int numAz, int numEl, ScanMode? forcedScanMode = null, Alrinor.Scanning.Measurement.QualityType? forcedQualityType = null)
        {
            // This convenience overload uses face 1 and a nominal 100 m distance. Per-axis
            // resolutions are computed from each extent and point count at that distance, so numAz
            // points across deltaAz set the azimuth spacing. No elevation speed or trace filter is
            // forced, and the full overload then enables the trace filter.
            Face scanFace = Face.Face1;

            double distance = 100.0;

            double resolutionAz = GetResolution(distance, deltaAz, numAz);
            double resolutionEl = GetResolution(distance, deltaEl, numEl);

            StartScan(centerAz, centerEl, scanFace, deltaAz, deltaEl, distance, resolutionAz, resolutionEl, forcedScanMode, forcedQualityType, null, null);
        }

        public void StartScan(double centerAz, double centerEl, Face face, double deltaAz, double deltaEl, double distance, double resolutionAz, double resolutionEl
                            , ScanMode? forcedScanMode, Alrinor.Scanning.Measurement.QualityType? forcedQualityType, double? forcedElSpeed, bool? forcedTraceFilter)
        {
            // Refuses to start unless connected, not faulted, and both sensor and EDM report
            // ready.
            if (!m_connected)
                throw new Exception("StartScan: not connected");

            long jobProgress;

            var state = ScanControl.GetState(out jobProgress);
            if (state.CheckFlag(ScanControlState.Faulted))
                throw new Exception("StartScan: state faulted");

            if (!state.CheckFlag(ScanControlState.SensorReady))
                throw new Exception("StartScan: sensor not ready");

            if (!state.CheckFlag(ScanControlState.EdmReady))
                throw new Exception("StartScan: EDM not ready");

            // The window is built from the centre direction and the two extents.
            HxWindow hxWindow = new HxWindow(new Direction(centerAz, centerEl), deltaAz, deltaEl);

            var rangeScan = new RangeScan(hxWindow, FieldOfViewType.Home, ResolutionType.ResolutionAngleBased,
                                          Alrinor.Scanning.Measurement.RangeScanMode.EdmAndLaserScanner, distance, resolutionAz, resolutionEl);

            rangeScan.SetScanFace(face);
            rangeScan.SetScanModeParameters(forcedScanMode, forcedQualityType, null, forcedElSpeed);
            // A null forcedTraceFilter turns the filter on.
            rangeScan.SetTraceFilter(forcedTraceFilter ?? true);

            var activityGroup = new ActivityGroup("Range Scan", rangeScan);
            // A false return from Run, or a group left with an empty LastExecutionContextId,
            // throws below.
            var result = ScanControl.Run(activityGroup);

            if (!result)
                throw new Exception("StartScan: run failed");

            if (activityGroup.LastExecutionContextId == Guid.Empty)
                throw new Exception("StartScan: context empty");

            // The id of the group's first activity, here the range scan, is kept for
            // GetScanResult.
            m_contextId = activityGroup.Activities.First().Id;
        }

        public void StartRawScan(double centerAzRaw, double centerElRaw, double deltaAz, double deltaEl, int numAz, int numEl
                            , ScanMode forcedScanMode, Alrinor.Scanning.Measurement.QualityType forcedQualityType, double forcedElSpeed)

        {
            // Public raw scan without an elevation offset.
            StartRawScan(centerAzRaw, centerElRaw, deltaAz, deltaEl, numAz, numEl, forcedScanMode, forcedQualityType, forcedElSpeed, null);
        }

        public void StartOriScan(double centerAzOri, double centerElOri, double deltaAz, double deltaEl, int numAz, int numEl
                    , ScanMode forcedScanMode, Alrinor.Scanning.Measurement.QualityType forcedQualityType, double forcedElSpeed, double oriScanElevationOffset)
        {
            // The centre elevation is taken through Angle's UnsignedCircle, then both window edges
            // are wrapped into [0, 2π) by WrapAngle.
            var nadirCenterEl = Angle.FromRadian(centerElOri).UnsignedCircle.Radian;
            var nadirMaxEl = WrapAngle(nadirCenterEl + deltaEl / 2.0, 2.0 * Math.PI);
            var nadirMinEl = WrapAngle(nadirCenterEl - deltaEl / 2.0, 2.0 * Math.PI);

            // Rejects the window when either elevation edge lies strictly between 5π/4 and 7π/4
            // (225° to 315°). Example: a centre at 3π/2 (4.712) with deltaEl 0.2 gives edges 4.612
            // and 4.812, both inside, so it throws.
            if ((nadirMinEl > Math.PI * 5.0 / 4.0 && nadirMinEl < Math.PI * 7.0 / 4.0) ||
                (nadirMaxEl > Math.PI * 5.0 / 4.0 && nadirMaxEl < Math.PI * 7.0 / 4.0))
            {
                throw new ArgumentException("Can not scan nadir region");
            }

            StartRawScan(centerAzOri, centerElOri, deltaAz, deltaEl, numAz, numEl, forcedScanMode, forcedQualityType, forcedElSpeed, oriScanElevationOffset);
        }

        /// <summary>
        /// Maps value into [0, period). C# % keeps the sign of value, so -0.5 with period 2π gives
        /// -0.5, and adding 2π yields about 5.783.
        /// </summary>
        private static double WrapAngle(double value, double period)
        {
            double wrapped = value % period;
            if (wrapped < 0.0)
            {
                wrapped += period;
            }
            return wrapped;
        }


        /// <summary>
        /// Shared by the raw and ORI entries; only StartOriScan passes a non-null offset.
        /// </summary>
        private void StartRawScan(double centerAzRaw, double centerElRaw, double deltaAz, double deltaEl, int numAz, int numEl
                    , ScanMode forcedScanMode, Alrinor.Scanning.Measurement.QualityType forcedQualityType, double forcedElSpeed, double? oriScanElevationOffset=null)
        {
            if (!m_connected)
                throw new Exception("StartScan: not connected");

            long jobProgress;
            var state = ScanControl.GetState(out jobProgress);
            if (state.CheckFlag(ScanControlState.Faulted))
                throw new Exception("StartScan: state faulted");
            if (!state.CheckFlag(ScanControlState.SensorReady))
                throw new Exception("StartScan: sensor not ready");
            if (!state.CheckFlag(ScanControlState.EdmReady))
                throw new Exception("StartScan: EDM not ready");

            // RawScan takes the angles and counts directly, with no window or resolution computed
            // here.
            RawScan rawScan = new RawScan(centerAzRaw, centerElRaw, deltaAz, deltaEl, numAz, numEl, forcedElSpeed
                                         , forcedScanMode, forcedQualityType, oriScanElevationOffset);

            var activityGroup = new ActivityGroup("Raw Scan", rawScan);
            var result = ScanControl.Run(activityGroup);

            if (!result)
                throw new Exception("StartScan: run failed");
            if (activityGroup.LastExecutionContextId == Guid.Empty)
                throw new Exception("StartScan: context empty");

            m_contextId = activityGroup.Activities.First().Id;
        }


        /// <summary>
        /// Runs a caller-built RangeScan after the same readiness checks; the scan's own Id becomes
        /// the context.
        /// </summary>
        public void StartScan(RangeScan rangeScan)
        {
            if (!m_connected)
                throw new Exception("StartScan: not connected");

            long jobProgress;

            var state = ScanControl.GetState(out jobProgress);
            if (state.CheckFlag(ScanControlState.Faulted))
                throw new Exception("StartScan: state faulted");

            if (!state.CheckFlag(ScanControlState.SensorReady))
                throw new Exception("StartScan: sensor not ready");

            if (!state.CheckFlag(ScanControlState.EdmReady))
                throw new Exception("StartScan: EDM not ready");

           
            var activityGroup = new ActivityGroup("Range Scan", rangeScan);
            var result = ScanControl.Run(activityGroup);

            if (!result)
                throw new Exception("StartScan: run failed");
           
            if (activityGroup.LastExecutionContextId == Guid.Empty)
                throw new Exception("StartScan: context empty");

            m_contextId = rangeScan.Id;
     
        }

        /// <summary>
        /// Unlike the range scans, an image scan is only checked for the Faulted flag before it
        /// starts; white balance defaults to Sunny.
        /// </summary>
        public void StartImageScan(double centerAz, double centerEl, double deltaAz, double deltaEl, int picutreHeight, int pictureWidth, bool compressImage, bool autoExposure, TimeSpan integrationTime,
                                    ImageWhiteBalance whiteBalance = ImageWhiteBalance.Sunny)
        {
            if (!m_connected)
                throw new Exception("StartScan: not connected");

            long jobProgress;



            var state = ScanControl.GetState(out jobProgress);
            if (state.CheckFlag(ScanControlState.Faulted))
                throw new Exception("StartScan: state faulted");

            Direction centerAdc3 = new Direction(centerAz, centerEl);

            HxWindow hxWindow = new HxWindow(centerAdc3, deltaAz, deltaEl);
            var ImageScan = new Alrinor.Scanning.Data.ImageScan(hxWindow, FieldOfViewType.Home, picutreHeight, pictureWidth, compressImage, autoExposure, integrationTime, whiteBalance);

            var activityGroup = new ActivityGroup("Image Scan", ImageScan);
            var result = ScanControl.Run(activityGroup);

            if (!result)
                throw new Exception("StartScan: run failed");

            if (activityGroup.LastExecutionContextId == Guid.Empty)
                throw new Exception("StartScan: context empty");

            // The image scan's id is kept for GetImageResult.
            m_contextId = ImageScan.Id;
        }




        /// <summary>
        /// Maps the scanner flags onto Status. While SensorBusy is set the status is Running; if
        /// SensorReady is also set, progress in percent comes from TaskProgress over TaskEnd, and
        /// above 0.1 % the status becomes Scanning. Otherwise Faulted wins over Ready, and neither
        /// flag gives Other.
        /// </summary>
        public void GetStatus(out Status scanStatus, out double scanProgress)
        {
            scanStatus = Status.Other;
            scanProgress = 0.0;

            if (!m_connected)
                throw new Exception("GetStatus: not connected");

            long jobProgress;

            var state = ScanControl.GetState(out jobProgress);

            if (state.CheckFlag(ScanControlState.SensorBusy))
            {
                scanStatus = Status.Running;

                if (state.CheckFlag(ScanControlState.SensorReady))
                {
                    var progress = ScanControl.GetProgress() as ScanControlProgress;

                    // Example: TaskProgress 30 of TaskEnd 120 gives 25 % and Scanning; a null
                    // TaskEnd leaves progress at 0 and the status at Running.
                    if (progress.TaskEnd != null)
                        scanProgress = (100.0 * progress.TaskProgress) / (double)progress.TaskEnd;

                    if (scanProgress > 0.1)
                        scanStatus = Status.Scanning;
                }
            }
            else
            {
                if (state.CheckFlag(ScanControlState.Faulted))
                    scanStatus = Status.Faulted;
                else if (state.CheckFlag(ScanControlState.SensorReady))
                    scanStatus = Status.Ready;
                else
                    scanStatus = Status.Other;
            }
        }

        /// <summary>
        /// Looks through all results of the current setup for the RangeScanResult of the last
        /// started activity. If none matches, the last RangeScanResult in the store's order is
        /// taken instead, and only a setup without any throws.
        /// </summary>
        public void GetScanResult(out ScanResult scanResult)
        {
            scanResult = null;

            if (!m_connected)
                throw new Exception("GetScanResult: not connected");

            var setup = ScanControl.GetCurrentSetup();

            var results = ScanStore.GetResults(setup.ProjectId, setup.Id).ToList();
            scanResult = results.OfType<RangeScanResult>().FirstOrDefault(b => b.ActivityId == m_contextId);

            if (scanResult == null)
            {
                //first try failed -> second try with last RangeScanResult
                scanResult = results.OfType<RangeScanResult>().LastOrDefault();
                if (scanResult == null)
                {
                    throw new Exception("GetScanResult: result not found");
                }
            }    
            // Kept for OpenScanData and GetScanData.
            CurrentScanResult = scanResult;
        }

        /// <summary>
        /// Same lookup and fallback as GetScanResult, but for ImageScanResult; the result feeds
        /// GetImageData.
        /// </summary>
        public void GetImageResult(out ImageScanResult scanResult)
        {
            scanResult = null;

            if (!m_connected)
                throw new Exception("GetScanResult: not connected");

            var setup = ScanControl.GetCurrentSetup();

            var results = ScanStore.GetResults(setup.ProjectId, setup.Id).ToList();
            scanResult = results.OfType<ImageScanResult>().FirstOrDefault(b => b.ActivityId == m_contextId);

            if (scanResult == null)
            {
                scanResult = results.OfType<ImageScanResult>().LastOrDefault();
                if (scanResult == null)
                {
                    throw new Exception("GetScanResult: result not found");
                }
            }
            CurrentImageScanResult = scanResult;
        }

        /// <summary>
        /// Blob handle from OpenScanBlob; Guid.Empty means nothing is open, which GetScanData
        /// rejects and CloseScanData skips.
        /// </summary>
        private Guid m_scanDataId = Guid.Empty;

        /// <summary>
        /// One shared serializer reads the SystemInfo replies in GetScanners.
        /// </summary>
        private static System.Runtime.Serialization.DataContractSerializer s_systemInfoSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(Alrinor.Scanning.Control.SystemInfo));

        /// <summary>
        /// Needs CurrentScanResult set by GetScanResult or by the overload below.
        /// </summary>
        public void OpenScanData ()
        {
            m_scanDataId = ScanStore.OpenScanBlob(CurrentScanResult.ProjectId, CurrentScanResult.Id);
        }

        public void OpenScanData (ScanResult scanResult)
        {
            CurrentScanResult = scanResult;
            this.OpenScanData();
        }


        public void GetScanData (int[] lineNumber, out IDecompressedLine[] decompressedLine)
        {
            decompressedLine = null;
            var scanResult = CurrentScanResult as RangeScanResult;
            if (!m_connected)
            {
                throw new Exception("GetScanData: not connected");
            }
            if (scanResult == null || lineNumber.Length == 0 || Guid.Empty == m_scanDataId)
            {
                throw new Exception("GetScanData: no scan result");
            }
            if (!ScanControl.GetSystemInfo().ProductionModeActive)
            {
                throw new Exception("GetScanData: not allowed");
            }
            decompressedLine = new IDecompressedLine[lineNumber.Length];
            for (int i = 0; i < lineNumber.Length; i++)
            {
                // Each line object is sized from the result's binary type, elevation count and
                // returns per point. It is filled from the line stream, which is disposed before
                // the line is decoded.
                IDecompressedLine decompLine = (IDecompressedLine)Alrinor.Scanning.Measurement.DecompressedLineFactory.Create(scanResult.BinaryType, scanResult.NumEl, scanResult.NumReturns);
                Stream lineStream = ScanStore.GetLineStream(m_scanDataId, lineNumber[i]);
                (decompLine as ILineDecompressor).ReadLine(lineStream);
                lineStream.Dispose();
                (decompLine as ILineDecompressor).DecodeLine(true);
                decompressedLine[i] = decompLine;
            }
        }


        /// <summary>
        /// Decodes a whole target scan after closing any open scan blob. Lines of session 0 fill
        /// the array from index 0, and with two faces the session 1 lines follow, so NumAz 100
        /// gives 200 entries with indices 100 to 199 for the second face.
        /// </summary>
        public void GetTargetScanData (TargetScanResult scanResult, out IDecompressedLine[] decompressedLine)
        {
            this.CloseScanData();
            decompressedLine = null;
            if (!m_connected)
            {
                throw new Exception("GetScanData: not connected");
            }
            if (!ScanControl.GetSystemInfo().ProductionModeActive)
            {
                throw new Exception("GetScanData: not allowed");
            }
            var firstSession = 0;
            // Only the first slice of each session is decoded.
            var rangeScanSlices = scanResult.ScanSlices.Where(b => b.Session == firstSession);
            Stream blobSliceStream = ScanStore.GetBlobSliceStream(scanResult.ProjectId, rangeScanSlices.FirstOrDefault().BlobSliceData.BlobSliceId);
            Alrinor.Scanning.Measurement.IRangeBlobSliceDecoder rangeBlobSliceDecoder = Alrinor.Scanning.Measurement.BlobSliceDecoderFactory.Create<Alrinor.Scanning.Measurement.IRangeBlobSliceDecoder>(blobSliceStream, rangeScanSlices.FirstOrDefault().BlobSliceData.BinaryType);
            decompressedLine = !scanResult.HasTwoFaces ? new IDecompressedLine[scanResult.NumAz] : new IDecompressedLine[2 * scanResult.NumAz];
            int i = 0;
            foreach (var lineStream in rangeBlobSliceDecoder.GetLineStreams())
            {
                Alrinor.Scanning.Measurement.IDecompressedLine decompLine = Alrinor.Scanning.Measurement.DecompressedLineFactory.Create(rangeBlobSliceDecoder.BlobBinaryType, scanResult.NumEl, scanResult.NumReturns);
                var lineDecompressor = decompLine as Alrinor.Scanning.Measurement.ILineDecompressor;

                lineDecompressor.ReadLine(lineStream);
                lineDecompressor.DecodeLine(true);
                decompressedLine[i] = decompLine;
                ++i;
            }
            if (scanResult.HasTwoFaces)
            {
                var secondSession = 1;
                rangeScanSlices = scanResult.ScanSlices.Where(b => b.Session == secondSession);
                blobSliceStream = ScanStore.GetBlobSliceStream(scanResult.ProjectId, rangeScanSlices.FirstOrDefault().BlobSliceData.BlobSliceId);
                rangeBlobSliceDecoder = Alrinor.Scanning.Measurement.BlobSliceDecoderFactory.Create<Alrinor.Scanning.Measurement.IRangeBlobSliceDecoder>(blobSliceStream, rangeScanSlices.FirstOrDefault().BlobSliceData.BinaryType);
                foreach (var lineStream in rangeBlobSliceDecoder.GetLineStreams())
                {
                    Alrinor.Scanning.Measurement.IDecompressedLine decompLine = Alrinor.Scanning.Measurement.DecompressedLineFactory.Create(rangeBlobSliceDecoder.BlobBinaryType, scanResult.NumEl, scanResult.NumReturns);
                    var lineDecompressor = decompLine as Alrinor.Scanning.Measurement.ILineDecompressor;

                    lineDecompressor.ReadLine(lineStream);
                    lineDecompressor.DecodeLine(true);
                    decompressedLine[i] = decompLine;
                    ++i;
                }
            }
        }


        /// <summary>
        /// Decodes one picture of CurrentImageScanResult; imageNumber must be below
        /// Pictures.Length, for example 0 to 3 for four pictures.
        /// </summary>
        public void GetImageData (int imageNumber, out BitmapImage imageBmp)
        {
            imageBmp = null;
            var scanResult = CurrentImageScanResult;
            if (!m_connected)
            {
                throw new Exception("GetScanData: not connected");
            }
            if (scanResult == null || scanResult.Pictures.Length <= imageNumber)
            {
                throw new Exception("GetScanData: no scan result");
            }
            Stream blobSliceStream = ScanStore.GetBlobSliceStream(scanResult.ProjectId, scanResult.Pictures[imageNumber].Blob.BlobSliceId);
            Alrinor.Scanning.Measurement.IImageBlobSliceDecoder imageBlobSliceDecoder = Alrinor.Scanning.Measurement.BlobSliceDecoderFactory.Create<Alrinor.Scanning.Measurement.IImageBlobSliceDecoder>(blobSliceStream, scanResult.Pictures[imageNumber].Blob.BinaryType);
            imageBmp = imageBlobSliceDecoder.Decode();
            blobSliceStream.Close();
        }

        /// <summary>
        /// Copies the decoded picture into [row, column, channel], that is [y, x, c], while
        /// GetPixel takes x first. A 640 × 480 picture gives an array of 480 × 640 × 3 bytes.
        /// </summary>
        public void GetImageBitmapArray (int imageNumber, out byte[,,] byteArray)
        {
            BitmapImage bitmap;
            this.GetImageData(imageNumber, out bitmap);
            byteArray = null;
            byteArray = new byte[bitmap.Height, bitmap.Width, 3];


            int i = 0;
            while (i < bitmap.Width)
            {
                for (int j = 0; j < bitmap.Height; j++)
                {
                    byte channel0;
                    byte channel1;
                    byte channel2;
                    bitmap.GetPixel(i, j, out channel0, out channel1, out channel2);
                    byteArray[j, i, 0] = channel0;
                    byteArray[j, i, 1] = channel1;
                    byteArray[j, i, 2] = channel2;
                }

                i++;
            }

        }

        /// <summary>
        /// Releases the handle from OpenScanData and resets it, so a second call does nothing.
        /// </summary>
        public void CloseScanData ()
        {
            if (Guid.Empty != m_scanDataId)
            {
                ScanStore.CloseScanBlob(m_scanDataId);
                m_scanDataId = Guid.Empty;
            }
        }

        /// <summary>
        /// Opens a local folder as the scan store in place of the scanner's. The thread-safe store
        /// is initialised on that path as internal memory, attached and wrapped in a service, while
        /// ScanControl and the connection state stay unchanged. A missing folder throws.
        /// </summary>
        public void CreateGeoScanStore (string path)
        {
            if (Directory.Exists(path))
            {
                var scanStoreImplThreadSafe = new ScanStoreImplThreadSafe(new ScanStoreImpl(new FileSystemManager()));
                scanStoreImplThreadSafe.InitDataPath(StorageLocation.InternalMemory, path, true);
                scanStoreImplThreadSafe.AttachLocation(StorageLocation.InternalMemory);
                ScanStore = new ScanStoreService(scanStoreImplThreadSafe) as IScanStore;
                GeoScanStore = new GeoScanStore(ScanStore);
                return;
            }
            throw new Exception("Path not valid for ScanStore");
        }

        #region WarmUp

        /// <summary>
        /// Uses the same checks as the range scans except the EDM flag, and the run gets no
        /// ScanStoreConnection.
        /// </summary>
        public void StartWarmUp ()
        {
            if (!m_connected)
            {
                throw new Exception("StartWarmUp: not connected");
            }
            var num = 0L;
            var scanControlState = ScanControl.GetState(out num);
            if (scanControlState.CheckFlag(ScanControlState.Faulted))
            {
                throw new Exception("StartWarmUp: state faulted");
            }
            if (!scanControlState.CheckFlag(ScanControlState.SensorReady))
            {
                throw new Exception("StartWarmUp: sensor not ready");
            }
            var warmUp = new WarmUpActivity();
            var activityGroup = new ActivityGroup("", warmUp);
            bool flag = ScanControl.Run(activityGroup, (ScanStoreConnection)null);


            if (!flag)
            {
                throw new Exception("StartWarmUp: run failed");
            }
            if (activityGroup.LastExecutionContextId == Guid.Empty)
            {
                throw new Exception("StartWarmUp: context empty");
            }
            m_contextId = warmUp.Id;
        }

        /// <summary>
        /// Reads ScanControl's last results rather than the store and accepts only a single entry
        /// that is a WarmUpResult. No entries, several entries or another result type all throw.
        /// </summary>
        public void GetWarmUpResult (out WarmUpResult warmUpResult)
        {
            warmUpResult = null;
            if (!m_connected)
            {
                throw new Exception("GetWarmUpResult: not connected");
            }
            var lastResults = ScanControl.GetLastResults();
            if (lastResults == null || lastResults.Count == 0)
            {
                throw new Exception("GetWarmUpResult: no WarmUp results found");
            }
            if (lastResults.Count > 1)
            {
                throw new Exception("GetWarmUpResult: results do not correspond to a WarmUp Task");
            }
            
            var result = lastResults.Values.Single();
            warmUpResult = result as WarmUpResult;
            if (warmUpResult == null)
            {
                throw new Exception("GetWarmUpResult: result not found");
            }
            CurrentWarmUpResult = warmUpResult;
        }

        /// <summary>
        /// Like GetStatus, but progress is reported whenever SensorBusy is set, without requiring
        /// SensorReady, and there is no Scanning step. A busy state with no TaskEnd stays Running
        /// at 0.
        /// </summary>
        public void GetWarmUpStatus (out Status status, out double warmUpProgress)
        {
            status = Status.Other;
            warmUpProgress = 0.0;
            if (!m_connected)
            {
                throw new Exception("GetStatus: not connected");
            }
            var num = 0L;
            var scanControlState = ScanControl.GetState(out num);
            if (scanControlState.CheckFlag(ScanControlState.SensorBusy))
            {
                status = Status.Running;
                var scanControlProgress = (ScanControlProgress)ScanControl.GetProgress();
                if (scanControlProgress.TaskEnd != null)
                {
                    warmUpProgress = 100.0 * (double)scanControlProgress.TaskProgress / (double)scanControlProgress.TaskEnd;
                    return;
                }
            }
            else
            {
                if (scanControlState.CheckFlag(ScanControlState.Faulted))
                {
                    status = Status.Faulted;
                    return;
                }
                if (scanControlState.CheckFlag(ScanControlState.SensorReady))
                {
                    status = Status.Ready;
                    return;
                }
                status = Status.Other;
            }
        }

        #endregion

        #endregion
    }
}
