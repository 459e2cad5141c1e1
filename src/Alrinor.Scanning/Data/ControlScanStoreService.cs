/*
 * Writes task results and their binary data into the scan store. PrepareTaskResult saves a result
 * and registers it in the pending map. WriteBinaryData, called directly or from Execute's data
 * command, appends each chunk to a writer chosen by type and line or session, opening its blob on
 * first use. FinalizeResult closes those writers, attaches the finished slices to the result and
 * saves it. With null it only flushes. One instance serves concurrent calls, so the pending map
 * and every writer are touched only under _sync.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// <see cref="IControlScanStore"/> on an <see cref="IScanStoreImpl"/>: hosted over net.tcp by
    /// <see cref="ScanStoreServiceHost"/> and, for the binary data, over <see cref="BinaryRpcServiceHost"/>.
    /// Binary data of a result goes to blob slices under <c>Results/{resultId}/</c> in the project folder:
    /// one file per picture for image types, else one per binary type and session with a line index beside it.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ControlScanStoreService : IControlScanStore, IBinaryRpcService
    {
        /// <summary>
        /// Marker that closes every binary command frame; ReadSync rejects a frame whose marker
        /// differs, and the finalize command writes the same value back as its reply.
        /// </summary>
        internal const ulong SyncSequence = 4822678189205111ul;
        /// <summary>
        /// Command codes that Execute dispatches on; any other code makes Execute return false.
        /// </summary>
        internal const short CommandPrepare = 3;
        internal const short CommandData = 4;
        internal const short CommandFinalize = 5;

        /// <summary>Space kept free per activity before a task may start.</summary>
        private const ulong ReservePerActivity = 50ul * 1024 * 1024;

        private readonly IScanStoreImpl _impl;
        private readonly TraceSource _trace;
        /// <summary>
        /// Guards _pending and all writers inside it across concurrent calls.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Results open for binary data, by result id, each with its project id and open slice
        /// writers by key.
        /// </summary>
        private readonly Dictionary<Guid, PendingResult> _pending = new Dictionary<Guid, PendingResult>();

        public ControlScanStoreService(IScanStoreImpl scanStoreImpl)
            : this(scanStoreImpl, null)
        {
        }

        /// <param name="debugTrace">Trace for the store's debug output; null uses the "ScanStore" source.</param>
        public ControlScanStoreService(IScanStoreImpl scanStoreImpl, TraceSource debugTrace)
        {
            _impl = scanStoreImpl;
            // Null falls back to a trace source named "ScanStore".
            _trace = debugTrace ?? new TraceSource("ScanStore");
        }

        #region IControlScanStore

        public bool InsertOrUpdate(Setup setup, ActivityGroup activityGroup, bool createSetupThumbnail)
        {
            Project project = _impl.LoadProject(setup.ProjectId);
            // Without a stored project nothing is saved and false is returned.
            if (project == null)
            {
                _trace.TraceEvent(TraceEventType.Warning, 0, "InsertOrUpdate: project {0} does not exist", setup.ProjectId);
                return false;
            }
            // The setup is merged into the project and the counter raised before saving, so the
            // stored project carries both changes.
            ScanStoreService.ReplaceOrAddSetup(project, setup);
            project.ModificationIndex++;
            _impl.SaveProject(project);
            if (setup.StationPoint != null)
            {
                // The station point is also stored on its own, under its id.
                _impl.Save(setup.ProjectId, setup.StationPoint.Id.ToString(), setup.StationPoint);
            }
            if (activityGroup != null)
            {
                // Each activity of the group is stored under its own id.
                foreach (Activity activity in activityGroup.Activities)
                {
                    _impl.Save(setup.ProjectId, activity.Id.ToString(), activity);
                }
            }
            return true;
        }

        public bool HasSufficientDiskSpace(Guid projectId, Activity[] activities)
        {
            ProjectInfo info = _impl.LoadProjectInfo(projectId);
            // Without project info the internal memory is checked.
            DiskInfo disk = _impl.GetDiskInfo(info != null ? info.Location : StorageLocation.InternalMemory);
            // 50 MiB per activity, at least one: three activities need 150 MiB, while null or an
            // empty array still needs 50 MiB.
            ulong needed = ReservePerActivity * (ulong)Math.Max(1, activities == null ? 0 : activities.Length);
            // The disk must be available and writable as well as have the room.
            return disk.Available && disk.CanWrite && disk.BytesFree >= needed;
        }

        public ProjectInfo GetProjectInfo(Guid projectId)
        {
            return _impl.LoadProjectInfo(projectId);
        }

        /// <summary>
        /// Stores the result as started and opens it for binary data. Returns the result's name
        /// (its own, else the kind and running number in its setup).
        /// </summary>
        public string PrepareTaskResult(Result result, params BinaryType[] binaryType)
        {
            if (result == null)
            {
                // Nothing is stored for a null result.
                return string.Empty;
            }
            if (string.IsNullOrEmpty(result.Name))
            {
                // Counts results already stored for the same setup. A TargetScanResult with two
                // such results becomes "TargetScan3", since the suffix "Result" is cut off below.
                int count = _impl.LoadAll<Result>(result.ProjectId).Count(r => r.SetupId == result.SetupId);
                string kind = result.GetType().Name;
                if (kind.EndsWith("Result", StringComparison.Ordinal))
                {
                    kind = kind.Substring(0, kind.Length - "Result".Length);
                }
                result.Name = kind + (count + 1);
            }
            var scanResult = result as ScanResult;
            // Only the first binary type given is recorded.
            if (scanResult != null && binaryType.Length > 0)
            {
                // the format its lines are written in, which the decoders read back by
                scanResult.BinaryType = binaryType[0];
            }
            // Saved as started before it is registered for binary data.
            _impl.Save(result.ProjectId, result.Id.ToString(), result);
            lock (_sync)
            {
                // A result prepared again loses its earlier writers, which are disposed, so later
                // data goes to fresh writers.
                this.CloseWriters(result.Id);
                _pending[result.Id] = new PendingResult(result.ProjectId);
            }
            return result.Name;
        }

        public void WriteBinaryData(BinaryData blob)
        {
            lock (_sync)
            {
                // Throws when no project holds a result with this id.
                PendingResult pending = this.GetPending(blob.ResultId);
                bool isPicture = blob.BinaryType == BinaryType.Image || blob.BinaryType == BinaryType.ExternalCam;
                string key = isPicture
                    ? string.Format("{0}_{1}", blob.BinaryType, blob.LineNumber)
                    : string.Format("{0}_{1}", blob.BinaryType, blob.Session);

                SliceWriter writer;
                if (!pending.Writers.TryGetValue(key, out writer))
                {
                    string path = string.Format("Results/{0}/{1}.bin", blob.ResultId, key);
                    var slice = new BlobSliceData(Guid.NewGuid(), blob.BinaryType, path);
                    // Pictures have no line index, so their index stream is null.
                    writer = new SliceWriter(slice, blob.Session, blob.LineNumber, isPicture,
                        _impl.OpenBlob(pending.ProjectId, path, true, false),
                        isPicture ? null : _impl.OpenBlob(pending.ProjectId, ScanStoreService.LineIndexPath(slice), true, false));
                    pending.Writers[key] = writer;
                    // The slice record is stored when the slice is opened; its length is filled in
                    // at finalize.
                    _impl.Save(pending.ProjectId, slice.BlobSliceId.ToString(), slice);
                }
                writer.Append(blob);
            }
        }

        /// <summary>
        /// Closes the result's binary data and stores the result with its blobs; with null, only flushes
        /// every open blob (the binary protocol's finalize).
        /// </summary>
        public void FinalizeResult(Result result)
        {
            lock (_sync)
            {
                if (result == null)
                {
                    // Flushing leaves every writer open and every result pending.
                    foreach (PendingResult pending in _pending.Values)
                    {
                        foreach (SliceWriter writer in pending.Writers.Values)
                        {
                            writer.Flush();
                        }
                    }
                    return;
                }

                PendingResult done;
                // Only a result with pending writers gets blobs attached; closing first removes it
                // from _pending and flushes and disposes its streams.
                if (_pending.TryGetValue(result.Id, out done))
                {
                    this.CloseWriters(result.Id);
                    this.AttachBlobs(result, done);
                }
                // Saved in any case, so a result without binary data is still stored in its final
                // form.
                _impl.Save(result.ProjectId, result.Id.ToString(), result);
            }
        }

        public string[] GetUri()
        {
            return ScanStoreService.LocalAddresses();
        }

        #endregion

        #region IBinaryRpcService

        /// <summary>
        /// Reads one command frame; every frame ends with the sync marker, and a wrong marker or
        /// short payload throws.
        /// </summary>
        public bool Execute(short command, BinaryReader reader, BinaryWriter writer)
        {
            switch (command)
            {
                case CommandPrepare:
                    ReadSync(reader);
                    return true;

                case CommandData:
                    // Frame layout, little-endian as BinaryReader reads it: 16-byte result id,
                    // type, session, line number, begin and end time stamps, payload size,
                    // payload, marker.
                    var blob = new BinaryData
                    {
                        ResultId = new Guid(reader.ReadBytes(16)),
                        BinaryType = (BinaryType)reader.ReadInt32(),
                        Session = reader.ReadInt32(),
                        LineNumber = reader.ReadInt32(),
                        TimeStampBegin = reader.ReadInt64(),
                        TimeStampEnd = reader.ReadInt64(),
                        Size = reader.ReadInt32()
                    };
                    byte[] payload = reader.ReadBytes(blob.Size);
                    // ReadBytes returns fewer bytes at the end of the stream, which this catches.
                    if (payload.Length != blob.Size)
                    {
                        throw new EndOfStreamException("Binary data frame cut short");
                    }
                    ReadSync(reader);
                    // Wraps the payload read-only for WriteBinaryData, which reads it to its end.
                    blob.Data = new MemoryStream(payload, false);
                    this.WriteBinaryData(blob);
                    return true;

                case CommandFinalize:
                    ReadSync(reader);
                    // Only flushes; results stay open until FinalizeResult is called with them.
                    this.FinalizeResult(null);
                    // The echoed marker acknowledges the finalize to the sender.
                    writer.Write(SyncSequence);
                    writer.Flush();
                    return true;

                default:
                    return false;
            }
        }

        private static void ReadSync(BinaryReader reader)
        {
            if (reader.ReadUInt64() != SyncSequence)
            {
                throw new InvalidDataException("Synch sequence mismatch");
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Returns the registered entry. Otherwise it searches every project for a stored result
        /// with this id, registers the first project that holds one and returns that entry.
        /// </summary>
        private PendingResult GetPending(Guid resultId)
        {
            PendingResult pending;
            if (_pending.TryGetValue(resultId, out pending))
            {
                return pending;
            }
            // binary data for a result prepared by another connection or before a restart
            foreach (Guid projectId in _impl.LoadProjectIds())
            {
                if (_impl.Load<Result>(projectId, resultId.ToString()) != null)
                {
                    pending = new PendingResult(projectId);
                    _pending[resultId] = pending;
                    return pending;
                }
            }
            // Data for a result that no project holds is refused.
            throw new InvalidOperationException(string.Format("Result {0} was not prepared", resultId));
        }

        /// <summary>
        /// Removes the entry before disposing its writers; unknown ids are ignored.
        /// </summary>
        private void CloseWriters(Guid resultId)
        {
            PendingResult pending;
            if (_pending.TryGetValue(resultId, out pending))
            {
                _pending.Remove(resultId);
                foreach (SliceWriter writer in pending.Writers.Values)
                {
                    writer.Dispose();
                }
            }
        }

        private void AttachBlobs(Result result, PendingResult pending)
        {
            // Slices add to any ResultBlobs already stored for the result.
            var resultBlobs = _impl.Load<ResultBlobs>(pending.ProjectId, result.Id.ToString()) ?? new ResultBlobs(result.Id);
            var imageResult = result as ImageScanResult;
            var targetResult = result as TargetScanResult;
            foreach (SliceWriter writer in pending.Writers.Values)
            {
                // The writer's byte count becomes the slice length before the slice is saved
                // again.
                writer.Slice.Length = writer.Length;
                _impl.Save(pending.ProjectId, writer.Slice.BlobSliceId.ToString(), writer.Slice);
                if (writer.IsPicture)
                {
                    if (imageResult != null)
                    {
                        Picture picture;
                        // A missing or null picture for this line is created; an existing one only
                        // gets the new blob.
                        if (!imageResult._Pictures.TryGetValue(writer.LineNumber, out picture) || picture == null)
                        {
                            picture = new Picture(result.Id, writer.LineNumber, writer.Slice);
                            imageResult._Pictures[writer.LineNumber] = picture;
                        }
                        picture.Blob = writer.Slice;
                    }
                    // Picture slices never become scan slices, even when the result holds no
                    // pictures.
                    continue;
                }
                LwpoType? lwpoType = LwpoTypeOf(writer.Slice.BinaryType);
                var rangeResult = result as RangeScanResult;
                // A cube on a result that is not a range scan falls through and becomes a scan
                // slice.
                if (lwpoType.HasValue && rangeResult != null)
                {
                    if (rangeResult.Lwpos == null)
                    {
                        rangeResult.Lwpos = new Dictionary<LwpoType, Lwpo>();
                    }
                    // Stored with the CRC of all bytes written to the slice.
                    rangeResult.Lwpos[lwpoType.Value] = new Lwpo(lwpoType.Value, writer.Slice, writer.Crc32);
                    continue;
                }
                var scanSlice = new ScanSlice(writer.Session, writer.Slice);
                // Scan slices go into ResultBlobs and, for target scan results, into the result
                // too.
                resultBlobs.Slices.Add(scanSlice);
                if (targetResult != null)
                {
                    if (targetResult.ScanSlices == null)
                    {
                        targetResult.ScanSlices = new List<ScanSlice>();
                    }
                    targetResult.ScanSlices.Add(scanSlice);
                }
            }
            // Adds the bytes of every writer, pictures and cubes included.
            result.TotalSize += pending.Writers.Values.Sum(w => w.Length);
            if (resultBlobs.Slices.Count > 0)
            {
                // ResultBlobs is stored only when there is at least one scan slice.
                _impl.Save(pending.ProjectId, result.Id.ToString(), resultBlobs);
            }
        }

        /// <summary>The LWPO cube maps scan control writes as binary data of a range scan.</summary>
        private static LwpoType? LwpoTypeOf(BinaryType binaryType)
        {
            // Matches the binary type by its name; any other name gives null.
            switch (binaryType.ToString())
            {
                case "RangeCube":
                    return LwpoType.Range;
                case "IntensityCube":
                    return LwpoType.Image;
                case "ValidityCube":
                    return LwpoType.Validity;
                default:
                    return null;
            }
        }

        #endregion

        /// <summary>
        /// One result open for binary data: its project and its writers by slice key.
        /// </summary>
        private class PendingResult
        {
            public PendingResult(Guid projectId)
            {
                this.ProjectId = projectId;
                this.Writers = new Dictionary<string, SliceWriter>();
            }

            public Guid ProjectId { get; private set; }
            public Dictionary<string, SliceWriter> Writers { get; private set; }
        }

        /// <summary>
        /// Writes one slice: raw data to its blob and, except for pictures, one index entry per
        /// appended chunk.
        /// </summary>
        private class SliceWriter : IDisposable
        {
            private readonly Stream _data;
            private readonly Stream _index;
            private readonly BinaryWriter _indexWriter;

            public SliceWriter(BlobSliceData slice, int session, int lineNumber, bool isPicture, Stream data, Stream index)
            {
                this.Slice = slice;
                this.Session = session;
                this.LineNumber = lineNumber;
                this.IsPicture = isPicture;
                _data = data;
                _index = index;
                _indexWriter = index == null ? null : new BinaryWriter(index);
            }

            public BlobSliceData Slice { get; private set; }
            public int Session { get; private set; }
            public int LineNumber { get; private set; }
            public bool IsPicture { get; private set; }
            /// <summary>
            /// Bytes appended so far, which is also the offset of the next chunk.
            /// </summary>
            public long Length { get; private set; }

            /// <summary>CRC-32 (IEEE) of all data written.</summary>
            public uint Crc32
            {
                // The final inversion completes the CRC-32 value.
                get { return ~_crc; }
            }

            /// <summary>
            /// CRC-32 starts from all ones.
            /// </summary>
            private uint _crc = 0xFFFFFFFFu;
            private static readonly uint[] CrcTable = CreateCrcTable();

            /// <summary>
            /// Builds the byte table for the reflected CRC-32 polynomial: entry n is n shifted
            /// through eight steps.
            /// </summary>
            private static uint[] CreateCrcTable()
            {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                return table;
            }

            public void Append(BinaryData blob)
            {
                // Offset of this chunk in the slice, taken before writing.
                long offset = this.Length;
                var buffer = new byte[81920];
                long written = 0;
                int read;
                // Copies the chunk in 80 KiB pieces until its stream returns no more bytes,
                // updating the CRC one byte at a time.
                while ((read = blob.Data.Read(buffer, 0, buffer.Length)) > 0)
                {
                    _data.Write(buffer, 0, read);
                    for (int i = 0; i < read; i++)
                    {
                        _crc = CrcTable[(_crc ^ buffer[i]) & 0xFF] ^ (_crc >> 8);
                    }
                    written += read;
                }
                this.Length += written;
                if (_indexWriter != null)
                {
                    // Two chunks of 100 and 60 bytes give entries at offsets 0 and 100 with
                    // lengths 100 and 60.
                    new LineIndexEntry(blob.LineNumber, blob.TimeStampBegin, blob.TimeStampEnd, offset, (int)written).Write(_indexWriter);
                }
            }

            public void Flush()
            {
                _data.Flush();
                if (_indexWriter != null)
                {
                    _indexWriter.Flush();
                }
            }

            public void Dispose()
            {
                // Flushes before disposing so buffered index entries reach the stream.
                this.Flush();
                _data.Dispose();
                if (_index != null)
                {
                    _index.Dispose();
                }
            }
        }
    }
}
