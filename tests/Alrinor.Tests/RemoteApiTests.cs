/*
 * Drives the scanner's Thrift remote API over one TCP socket per test instance. Each service is
 * reached through a multiplexed protocol named after it, all on the same binary protocol. Each
 * test opens a session and takes store, system or measurement control handles from it, then passes
 * the session and the relevant handle to every call. Transactions, enumerators and streams are
 * further handles, released explicitly before the session. The tests cover handle lifetime,
 * projects written and read in transactions, lookup tables written through streams, system status,
 * change events, and remote measurements read back as streams.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alrinor.Scanning;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement.Decoders;
using Thrift.Protocol;
using Thrift.Rpc;
using Thrift.Transport;
using Xunit;
using StorageLocation = Thrift.Rpc.StorageLocation;

namespace Alrinor.Tests
{
    /// <summary>
    /// The Thrift remote API on 19090 as P20System starts it with <c>RemoteApi</c> on (the shared simulated scanner),
    /// called through the generated clients over TCP.
    /// </summary>
    [Collection("Simulated scanner")]
    public class RemoteApiTests : IDisposable
    {
        /// <summary>
        /// Keeps the shared simulated scanner running and lets tests compare remote answers with
        /// its scan-control proxy.
        /// </summary>
        private readonly SimulatedScannerFixture scanner;
        /// <summary>
        /// One transport per test instance, closed in Dispose; every service client below writes
        /// through it via the same binary protocol.
        /// </summary>
        private readonly TTransport transport;
        private readonly TBinaryProtocol protocol;
        private readonly SessionService.Client sessions;
        private readonly StoreControlService.Client store;
        private readonly TransactionService.Client transactions;

        public RemoteApiTests(SimulatedScannerFixture scanner)
        {
            this.scanner = scanner;
            transport = Connect();
            protocol = new TBinaryProtocol(transport);
            // TMultiplexedProtocol tags each call with the service name, so one socket can reach
            // several services. Each name must match the one the server registered for that
            // service.
            sessions = new SessionService.Client(new TMultiplexedProtocol(protocol, "SessionService"));
            store = new StoreControlService.Client(new TMultiplexedProtocol(protocol, "StoreControlService"));
            transactions = new TransactionService.Client(new TMultiplexedProtocol(protocol, "TransactionService"));
        }

        public void Dispose()
        {
            // Closing the transport cuts off every client built on it. Sessions a failing test
            // left open are not released here.
            transport.Close();
        }

        /// <summary>
        /// Retries every 20 ms while nothing listens yet. Once 5 seconds have passed, the exception
        /// filter stops matching and the TTransportException reaches the test constructor.
        /// </summary>
        private static TTransport Connect()
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                var socket = new TSocket("localhost", 19090);
                try
                {
                    socket.Open();
                    return socket;
                }
                catch (TTransportException) when (watch.Elapsed < TimeSpan.FromSeconds(5))
                {
                    Task.Delay(20).Wait();
                }
            }
        }

        /// <summary>
        /// Creates the named project with a fixed description in a transaction of its own, commits
        /// and releases it, and returns the id. Later transactions in the same session therefore
        /// see a committed project.
        /// </summary>
        private string CreateProject(long session, string name)
        {
            long transaction = store.StoreControl_BeginTransaction(session, sessions.Session_RetrieveStoreControl(session));
            string projectId = transactions.Transaction_CreateNewProject(session, transaction, StorageLocation.Scanner, "BLK360", name);
            transactions.Transaction_SetProjectDescription(session, transaction, projectId, "north wing");
            // Commit reports success as a bool rather than throwing, so the result is asserted
            // before the handle is released.
            Assert.True(transactions.Transaction_Commit(session, transaction));
            transactions.Transaction_Release(session, transaction);
            return projectId;
        }

        /// <summary>The coarsest range scan the remote API starts (always the full dome; 50 mm at 10 m; the simulated type has no quality settings).</summary>
        private static MeasurementParameters CoarseScan(string projectId)
        {
            // A new object is built on each call, so callers can change ScanResolution without
            // affecting one another.
            return new MeasurementParameters
            {
                ProjectId = projectId, SetupName = "S1", TaskType = TaskType.RangeScan, HasRangeModeAndSensitivity = true,
                ScanMode = Thrift.Rpc.ScanMode.Speed, ScanResolution = ScanResolution.Res50mmAt10m, ScanSensitivity = ScanSensitivity.Normal,
                PicResolution = PictureResolution.Res640, WhiteBalance = WhiteBalance.Sunny
            };
        }

        [Fact]
        public void SessionOpensAndAfterReleaseIsRefused()
        {
            long session = sessions.Session_New();
            Assert.NotEqual(HandleConstants.InvalidHandle, sessions.Session_RetrieveStoreControl(session));

            sessions.Session_Release(session);

            // After release the same call is refused with InvalidHandleException, whose Handle
            // carries the released session's value.
            Assert.Equal(session, Assert.Throws<InvalidHandleException>(() => sessions.Session_RetrieveStoreControl(session)).Handle);
        }

        [Fact]
        public void ProjectCreatedInOneTransactionIsReadBackInAnother()
        {
            long session = sessions.Session_New();
            // The project is committed in one transaction and read in a second, so the check
            // covers committed state rather than the writer's own view.
            string projectId = CreateProject(session, "Hall");

            long transaction = store.StoreControl_BeginTransaction(session, sessions.Session_RetrieveStoreControl(session));
            Assert.Equal("Hall", transactions.Transaction_GetProjectName(session, transaction, projectId));
            Assert.Equal("north wing", transactions.Transaction_GetProjectDescription(session, transaction, projectId));
            transactions.Transaction_Release(session, transaction);

            var enumerators = new EnumeratorService.Client(new TMultiplexedProtocol(protocol, "EnumeratorService"));
            // GetAllProjects returns an enumerator handle: MoveNext advances it and Current reads
            // the id at its position, like IEnumerator.
            long projects = store.StoreControl_GetAllProjects(session, sessions.Session_RetrieveStoreControl(session));
            // the class's other tests add projects of their own, in no set order
            var ids = new System.Collections.Generic.List<string>();
            while (enumerators.StringEnumerator_MoveNext(session, projects))
                ids.Add(enumerators.StringEnumerator_Current(session, projects));
            Assert.Contains(projectId, ids);
            // The enumerator is released before the session it was taken from.
            enumerators.StringEnumerator_Release(session, projects);
            sessions.Session_Release(session);
        }

        [Fact]
        public void ACreatorSetIsReadBackAndADeletedProjectIsRefused()
        {
            long session = sessions.Session_New();
            string projectId = CreateProject(session, "Porch");
            long transaction = store.StoreControl_BeginTransaction(session, sessions.Session_RetrieveStoreControl(session));
            Assert.Equal("Porch", transactions.Transaction_GetProjectName(session, transaction, projectId));

            transactions.Transaction_SetProjectCreator(session, transaction, projectId, "Ann");
            Assert.Equal("Ann", transactions.Transaction_GetProjectCreator(session, transaction, projectId));

            // Once the project is deleted in the same transaction, reading its name is refused
            // with InvalidParameterException, not InvalidHandleException.
            transactions.Transaction_DeleteProject(session, transaction, projectId);
            Assert.Throws<InvalidParameterException>(() => transactions.Transaction_GetProjectName(session, transaction, projectId));
            transactions.Transaction_Release(session, transaction);
            sessions.Session_Release(session);
        }

        [Fact]
        public void ALookupTableWrittenRemotelyReplacesTheStoredOne()
        {
            var system = new SystemControlService.Client(new TMultiplexedProtocol(protocol, "SystemControlService"));
            var streams = new StreamService.Client(new TMultiplexedProtocol(protocol, "StreamService"));
            long session = sessions.Session_New();
            long control = sessions.Session_RetrieveSystemControl(session);
            // The name is built from the same resolution, the same two numbers and the calibration
            // temperature as the stream request below, so the stream writes to this very file.
            string table = Path.Combine(ScannerEnvironment.Instance.LookupTablesFolder,
                PiCiLookupTableDecoderExtensions.GetLookupTableName(50, 4, 2, Alrinor.Scanning.Measurement.LookupTableTemperature.Calibration));
            Directory.CreateDirectory(ScannerEnvironment.Instance.LookupTablesFolder);
            // An 8-byte file of zeros exists first. Equality with the 3 written bytes then shows
            // the file was replaced whole, not overwritten at its start.
            File.WriteAllBytes(table, new byte[8]);
            try
            {
                long stream = system.SystemControl_GetLookupTableStream(session, control, ScanResolution.Res50mmAt10m, 4, 2, LookupTableTemperature.Calibration);
                // Stream_Write takes the buffer and the count of bytes to write from it.
                streams.Stream_Write(session, stream, new byte[] { 1, 2, 3 }, 3);
                streams.Stream_Release(session, stream);

                // The file is compared only after the stream has been released.
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(table));
            }
            finally
            {
                // The table is deleted even on failure, so no later test finds it; the session is
                // released with it.
                File.Delete(table);
                sessions.Session_Release(session);
            }
        }

        [Fact]
        public void TheSystemStatusIsReadRemotely()
        {
            var system = new SystemControlService.Client(new TMultiplexedProtocol(protocol, "SystemControlService"));
            long session = sessions.Session_New();
            long control = sessions.Session_RetrieveSystemControl(session);

            // The remote serial number must equal the one the scan-control proxy reports, so both
            // interfaces reach the same scanner.
            Assert.Equal(scanner.ScanControl.GetSystemInfo().SerialNr, system.SystemControl_GetSerialNumber(session, control));
            StorageStatus storage = system.SystemControl_GetStorageStatus(session, control);
            // Used bytes may be zero, but the storage must be attached and have free space.
            Assert.True(storage.Attached && storage.FreeBytes > 0 && storage.UsedBytes >= 0);
            BatteryStatus battery = system.SystemControl_GetBatteryStatus(session, control);
            Assert.NotNull(battery);
            sessions.Session_Release(session);
        }

        [Fact]
        public void CommittedChangeReachesTheSubscriberAsEvent()
        {
            var events = new EventService.Client(new TMultiplexedProtocol(protocol, "EventService"));
            long session = sessions.Session_New();
            // The subscription is made before the project is created, so the commit inside
            // CreateProject raises an event for it. The returned handle is the Sender that event
            // must carry.
            long subscription = store.StoreControl_OnDataChanged(session, sessions.Session_RetrieveStoreControl(session));

            string projectId = CreateProject(session, "Yard");

            Event next = events.Event_GetNext(session);
            // Event_GetNext returns an event with an InvalidHandle sender when none is pending, so
            // it is polled for up to 5 seconds before the assertion decides.
            for (var watch = Stopwatch.StartNew(); next.Sender == HandleConstants.InvalidHandle && watch.Elapsed < TimeSpan.FromSeconds(5);)
                next = events.Event_GetNext(session);
            Assert.Equal(subscription, next.Sender);
            // The payload's first 16 bytes hold the changed project's Guid, in the byte order new
            // Guid(byte[]) expects.
            Assert.Equal(Guid.Parse(projectId), new Guid(next.Payload.Take(16).ToArray()));
            sessions.Session_Release(session);
        }

        [Fact]
        public void UnknownOrReleasedHandlesAreAnsweredWithInvalidHandle()
        {
            // A handle that was never issued is refused with the same exception, carrying the
            // rejected value.
            Assert.Equal(987654, Assert.Throws<InvalidHandleException>(() => sessions.Session_RetrieveStoreControl(987654)).Handle);

            long session = sessions.Session_New();
            long storeControl = sessions.Session_RetrieveStoreControl(session);
            // In a valid session, an unknown store-control handle is reported by its own value,
            // not by the session's.
            Assert.Equal(storeControl + 99, Assert.Throws<InvalidHandleException>(() => store.StoreControl_BeginTransaction(session, storeControl + 99)).Handle);
            long transaction = store.StoreControl_BeginTransaction(session, storeControl);
            transactions.Transaction_Release(session, transaction);
            // Release ends the transaction, so a later Commit on it is refused instead of
            // committing.
            Assert.Equal(transaction, Assert.Throws<InvalidHandleException>(() => transactions.Transaction_Commit(session, transaction)).Handle);
            sessions.Session_Release(session);
        }

        [Fact]
        public void MeasurementStartedRemotelyGivesEstimateAndProgress()
        {
            var measurement = new MeasurementControlService.Client(new TMultiplexedProtocol(protocol, "MeasurementControlService"));
            long session = sessions.Session_New();
            long control = sessions.Session_RetrieveMeasurementControl(session);
            MeasurementParameters parameters = CoarseScan(CreateProject(session, "Progress"));

            // The estimate needs only the parameters and is asked for before the start.
            Assert.True(measurement.MeasurementeControl_EstimatedDuration(session, control, parameters) > 0);
            measurement.MeasurementControl_Start(session, control, parameters);
            try
            {
                // Waits up to 60 seconds for Current to rise above zero; Final is then expected to
                // be 100.
                SimulatedScannerFixture.WaitUntil(() => measurement.MeasurementControl_Progress(session, control).Current > 0, 60);
                Assert.Equal(100, measurement.MeasurementControl_Progress(session, control).Final);
            }
            finally
            {
                // Cancelling in finally and waiting until the scanner is Ready leaves the shared
                // scanner idle for the next test, even after a failed assertion.
                measurement.MeasurementControl_Cancel(session, control);
                SimulatedScannerFixture.WaitUntil(() => measurement.MeasurementControl_ScannerState(session, control) == ScannerState.Ready, 60);
                sessions.Session_Release(session);
            }
        }

        [Fact]
        public void StoredScanIsReadAsStream()
        {
            var measurement = new MeasurementControlService.Client(new TMultiplexedProtocol(protocol, "MeasurementControlService"));
            var enumerators = new EnumeratorService.Client(new TMultiplexedProtocol(protocol, "EnumeratorService"));
            var streams = new StreamService.Client(new TMultiplexedProtocol(protocol, "StreamService"));
            long session = sessions.Session_New();
            long control = sessions.Session_RetrieveMeasurementControl(session);
            string projectId = CreateProject(session, "Stream");
            // the field-preview lookup table for 50 mm at 10 m: cube resolution 4, one point of time index 0 on face 1
            string table = Path.Combine(ScannerEnvironment.Instance.LookupTablesFolder, PiCiLookupTableDecoderExtensions.GetLookupTableName(50, Alrinor.Scanning.Measurement.LookupTableTemperature.Normal));
            Directory.CreateDirectory(ScannerEnvironment.Instance.LookupTablesFolder);
            // File.Create truncates any existing table, so the decoder reads only what is written
            // here; the file is deleted in finally.
            using (var writer = new BinaryWriter(File.Create(table)))
            {
                writer.Write(0x49434950u);
                writer.Write(1);
                writer.Write(System.Text.Encoding.ASCII.GetBytes("1".PadRight(16, '\0')));
                writer.Write(4);
                writer.Write(4);
                writer.Write((ushort)1);
                writer.Write((ushort)0);
                writer.Write((byte)1);
                writer.Write((ushort)2);
                writer.Write((ushort)3);
                writer.Write(new byte[3 * sizeof(ushort)]);
            }

            try
            {
                // After the loop this holds the setup of the last scan, the 50 mm one, whose
                // slices are read below.
                string setupId = null;
                // each scan in a setup of its own, its resolution read back; the 50 mm scan's slices then streamed
                foreach (ScanResolution resolution in new[] { ScanResolution.Res25mmAt10m, ScanResolution.Res50mmAt10m })
                {
                    MeasurementParameters parameters = CoarseScan(projectId);
                    parameters.ScanResolution = resolution;
                    measurement.MeasurementControl_Start(session, control, parameters);
                    // The active setup is read right after Start, while this scan owns it. Waiting
                    // for Ready ensures the result is stored before the read transaction begins.
                    setupId = measurement.MeasurementControl_GetActiveSetup(session, control);
                    SimulatedScannerFixture.WaitUntil(() => measurement.MeasurementControl_ScannerState(session, control) == ScannerState.Ready, 60);

                    long read = store.StoreControl_BeginTransaction(session, sessions.Session_RetrieveStoreControl(session));
                    long scans = transactions.Transaction_GetScanResultsInSetup(session, read, projectId, setupId);
                    Assert.True(enumerators.StringEnumerator_MoveNext(session, scans));
                    // Only the setup's first scan result is checked, and its stored resolution
                    // must equal the requested one.
                    Assert.Equal(resolution, transactions.Transaction_GetScanResolution(session, read, projectId, enumerators.StringEnumerator_Current(session, scans)));
                    transactions.Transaction_Release(session, read);
                }

                long transaction = store.StoreControl_BeginTransaction(session, sessions.Session_RetrieveStoreControl(session));
                // The slice ids come from the 50 mm setup; the first slice's stream must give at
                // least one byte in a read of up to 4096.
                long slices = transactions.Transaction_GetLwpoSliceIds(session, transaction, projectId, setupId);
                Assert.True(enumerators.StringEnumerator_MoveNext(session, slices));
                long stream = transactions.Transaction_GetLwpoSliceStream(session, transaction, projectId, enumerators.StringEnumerator_Current(session, slices));
                Assert.NotEmpty(streams.Stream_Read(session, stream, 4096));
                streams.Stream_Release(session, stream);
                transactions.Transaction_Release(session, transaction);
                sessions.Session_Release(session);
            }
            finally
            {
                // The lookup table is removed even when a scan fails, so no other test decodes it.
                File.Delete(table);
            }
        }
    }
}
