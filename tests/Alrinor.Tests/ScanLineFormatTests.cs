/*
 * Tests that build P20 sensor-stream scan lines byte by byte and follow them through the scanning
 * stack. WriteLine lays out a line in memory, and each test either decodes it at once through a
 * scan-line container or decompressor, or pushes it through Forward into an observer that writes
 * into a temporary scan store, which is then read back. Decoded directions, ranges, intensities,
 * faces and pixel flags are compared with the values the line was written from, so WriteLine's
 * layout must match SensorStreamFormat.CalculateRawLineSize and the decoders. Each store test
 * builds its own store in a fresh temporary directory through NewStore, so the tests share no
 * state.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.P20;
using Alrinor.Scanning.ScanControl.ContainerObservers;
using Xunit;

namespace Alrinor.Tests
{
    public class ScanLineFormatTests
    {
        /// <summary>
        /// Every line in these tests has five elevations with two returns each; WriteLine, Forward
        /// and the decoders are all built with these counts, so a line written with other counts
        /// would not fit the containers.
        /// </summary>
        private const int NumEl = 5;
        private const int NumReturns = 2;

        // Writes one line as the simulator's ScanLineStream does (005, not yet in the build): marker,
        // header (its WriteLineHeader), per elevation the direction and the returns (its WriteMeasurement),
        // the trailer left as it is, marker. A point of range -1 has no return.
        private static unsafe byte[] WriteLine(BinaryType type, int lineTimeIndex, bool backLine, double[] az, double[] el, double[] range, double[] intensity, int[] status = null)
        {
            // Sized from the same counts the header declares; the assertion at the end checks that
            // the hand-computed offsets land exactly on this length.
            var line = new byte[SensorStreamFormat.CalculateRawLineSize(NumEl, NumReturns)];
            fixed (byte* start = line)
            {
                byte* p = start;
                SensorStreamFormat.WriteSyncMarker(p);
                p += SensorStreamFormat.SyncMarkerSize;
                var header = (SensorStreamFormat.P20ScanLineHeader*)p;
                header->LineTimeIndex = lineTimeIndex;
                header->NumElevations = NumEl;
                header->NumReturns = NumReturns;
                // Back-line marks the second face, which decodes as Face2. Tilt is always marked
                // valid, and the trigonometric flag is set only for P20V2, whose directions are
                // written as sines and cosines instead of angles.
                header->Flags = (backLine ? SensorStreamFormat.FlagBackLine : 0) | SensorStreamFormat.FlagTiltValid
                    | (type == BinaryType.P20V2 ? SensorStreamFormat.FlagTrigonometricData : 0);
                header->Temperature = 21.5;
                p += sizeof(SensorStreamFormat.P20ScanLineHeader);
                for (int i = 0; i < NumEl; ++i)
                {
                    var direction = (SensorStreamFormat.P20ScanPointDirection*)p;
                    if (type == BinaryType.P20V1)
                    {
                        // P20V1 stores each angle as a fraction of a full turn in 32 bits: 0.1 rad
                        // × 2^32 / 2π ≈ 68,356,527. The angle and its duplicate field get the same
                        // value.
                        direction->Azimuth = direction->AzimuthDuplicate = (uint)(az[i] * ((long)1 << 32) / 2.0 / Math.PI);
                        direction->Elevation = direction->ElevationDuplicate = (uint)(el[i] * ((long)1 << 32) / 2.0 / Math.PI);
                    }
                    else
                    {
                        // P20V2 stores cosine and sine scaled to the full int range, so cos 0.1 ≈
                        // 0.995 becomes about 2,136,755,000.
                        direction->CosAzOri = (int)(Math.Cos(az[i]) * 0x7fffffff);
                        direction->SinAzOri = (int)(Math.Sin(az[i]) * 0x7fffffff);
                        direction->CosElOri = (int)(Math.Cos(el[i]) * 0x7fffffff);
                        direction->SinElOri = (int)(Math.Sin(el[i]) * 0x7fffffff);
                    }
                    // Returns start after the 16-byte direction block, and each return is 12
                    // bytes, which the step at the end of the elevation loop relies on.
                    var ret = (SensorStreamFormat.P20ScanPointReturn*)(p + 16);
                    for (int r = 0; r < NumReturns; ++r, ++ret)
                    {
                        // Both returns of an elevation are written with identical values, so the
                        // second return's range vector repeats the first.
                        bool empty = range[i] == -1d;
                        // Range is fixed point with 20 fractional bits, so 1.5 becomes 1.5 × 2^20
                        // = 1,572,864. Intensity scales 0..1 onto the ushort range, so 0.5 becomes
                        // 32,767.
                        ret->Range = empty ? 0 : (int)(range[i] * (1 << 20));
                        ret->Intensity = empty ? (ushort)0 : (ushort)(intensity[i] * ushort.MaxValue);
                        // The conditional binds looser than the ORs, so an empty point gets status
                        // 19 alone, and the per-elevation status bits are ORed only into points
                        // that have a return.
                        ret->Status = (short)(empty ? 19 : 7 | (2 << 12) | (status == null ? 0 : status[i]));
                    }
                    // Each elevation takes 16 + 2 × 12 = 40 bytes, which is 200 for the five
                    // elevations.
                    p += 16 + NumReturns * 12;
                }
                // The 132 trailer bytes are skipped unwritten; a new byte array is zero-filled, so
                // they stay zero.
                p += 12 + 120;
                SensorStreamFormat.WriteSyncMarker(p);
                // Marker, header, 200 body bytes, 132 trailer bytes and the closing marker must
                // add up to CalculateRawLineSize, so a change in the format's layout fails here
                // first.
                Assert.Equal(line.Length, (int)(p + SensorStreamFormat.SyncMarkerSize - start));
            }
            return line;
        }

        /// <summary>
        /// Builds a thread-safe store over a new GUID-named temporary directory. It exposes the
        /// store through both the read service and the control service used for writing, and
        /// creates project "Hall" with setup "S1", whose Setup supplies the ids and the transform
        /// used by the tests.
        /// </summary>
        private static Setup NewStore(out ScanStoreService store, out IControlScanStore control)
        {
            var impl = new ScanStoreImplThreadSafe(new ScanStoreImpl(new FileSystemManager()));
            impl.InitDataPath(StorageLocation.InternalMemory, Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N")), true);
            store = new ScanStoreService(impl);
            control = new ControlScanStoreService(impl);
            return store.InitProject("Hall", "", "S1", new SystemInfo { SerialNr = "1", InstrumentType = "P20" }, null);
        }

        /// <summary>
        /// Feeds one byte line to an observer: the bytes are copied into a raw container, its
        /// header is decoded and the spatial line index is set, and then the container goes to
        /// OnNextLine. The container is disposed as soon as the call returns, so an observer must
        /// not hold on to it afterwards.
        /// </summary>
        private static void Forward(IScanLineObserver observer, byte[] line, int lineSpatialIndex)
        {
            using (var container = new P20RawScanLineContainer(NumEl, NumReturns))
            {
                line.CopyTo(container.UnalignedBuffer.Buffer, 0);
                container.DecodeSensorStreamHeader();
                container.SetLineSpatialData(lineSpatialIndex, false, false, false);
                observer.OnNextLine(container);
            }
        }

        [Theory]
        [InlineData(BinaryType.P20V1)]
        [InlineData(BinaryType.P20V2)]
        public unsafe void SensorStreamLineDecodesToItsDirectionsRangesAndIntensities(BinaryType type)
        {
            // Azimuths 0.1 to 0.1003 differ by 1e-4, within the five-decimal precision of the
            // asserts. 6.2 lies just below 2π and elevation 3.0 lies past π/2. The fourth point
            // has range -1 and is expected back as -1 in both range and intensity.
            double[] az = { 0.1, 0.1001, 0.1002, 0.1003, 6.2 };
            double[] el = { 1.0, 1.2, 1.4, 1.6, 3.0 };
            double[] range = { 1.5, 2.25, 10.0, -1, 0.75 };
            double[] intensity = { 0.5, 0.25, 1.0, -1, 0.125 };
            byte[] bytes = WriteLine(type, 7, true, az, el, range, intensity);

            // P20V1 lines go through the raw container and P20V2 lines through the corrected one,
            // which also gets DecodeTrigonometry after its body is decoded.
            P20ScanLineContainerBase container = type == BinaryType.P20V1
                ? (P20ScanLineContainerBase)new P20RawScanLineContainer(NumEl, NumReturns)
                : new P20CorrectedScanLineContainer(NumEl, NumReturns);
            using (container)
            {
                bytes.CopyTo(container.UnalignedBuffer.Buffer, 0);
                // The sync check runs on the bytes as copied, before any decoding; the decode
                // steps then follow in the order header, footer, body.
                Assert.True(container.CheckSensorStreamSynchron());
                container.DecodeSensorStreamHeader();
                container.DecodeSensorStreamFooter();
                container.DecodeSensorStreamBody();
                if (type == BinaryType.P20V2)
                {
                    ((P20CorrectedScanLineContainer)container).DecodeTrigonometry();
                }
                Assert.Equal(7, container.LineTimeIndex);
                Assert.Equal(NumEl, container.NumElevationsFromHeader);
                Assert.Equal(NumReturns, container.NumOfReturnsFromHeader);
                Assert.True(container.BackLine);
                Assert.True(container.TiltValid);
                Assert.Equal(type == BinaryType.P20V2, container.TrigonometricData);
                // WriteLine sets only the back-line, tilt-valid and trigonometric flags, so
                // LastLineInTime must read false.
                Assert.False(container.LastLineInTime);
                Assert.Equal(21.5, container.Temperature.Celsius);

                // The aligned buffer holds one float vector per quantity. The range vector holds
                // the first return's NumEl values followed by the second return's, which are
                // checked at NumEl + i.
                var vectorAz = (float*)container.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Azimuth);
                var vectorEl = (float*)container.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Elevation);
                var vectorRange = (float*)container.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Range);
                var vectorIntensity = (float*)container.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Intensity);

                // The stored line (ProcessedDataStream) read back through the decoder of its binary type.
                var stored = DecompressedLineFactory.Create(type, NumEl, NumReturns);
                ((ILineDecompressor)stored).ReadLine(container.ProcessedDataStream);
                ((ILineDecompressor)stored).DecodeLine(true);

                // The preview line and the line decoded from the stored stream must agree on point
                // count, line index, face and tilt flag.
                foreach (IDecompressedLine line in new[] { container.PreviewScanLine, stored })
                {
                    Assert.Equal(NumEl, line.NumPointInLine);
                    Assert.Equal(7, line.LineIndex);
                    Assert.Equal(Alrinor.Scanning.Face.Face2, line.LineFace);
                    Assert.True(((IP20DecompressedLine)line).TiltValid);
                }

                for (int i = 0; i < NumEl; ++i)
                {
                    foreach (IDecompressedLine line in new[] { container.PreviewScanLine, stored })
                    {
                        // xUnit rounds both values to the given number of decimal places.
                        // Intensity gets four because the written 32,767 is 0.499992 of 65,535,
                        // which rounds to 0.5 only at four places.
                        Assert.Equal(az[i], line.Az[i], 5);
                        Assert.Equal(el[i], line.El[i], 5);
                        Assert.Equal(range[i], line.Range[i], 5);
                        Assert.Equal(intensity[i], line.Intensity[i], 4);
                    }
                    Assert.Equal(az[i], vectorAz[i], 5);
                    Assert.Equal(el[i], vectorEl[i], 5);
                    Assert.Equal(range[i], vectorRange[i], 5);
                    Assert.Equal(intensity[i], vectorIntensity[i], 4);
                    Assert.Equal(range[i], vectorRange[NumEl + i], 5);
                }
            }
        }

        /// <summary>The scanner API's scan line keeps the mixed and saturated pixel flags of the points it takes from a decoded line.</summary>
        [Fact]
        public void ScannerApiLineKeepsThePixelFlagsOfItsPoints()
        {
            // Point 1 is empty, so the decoded line holds four points and the flags shift down:
            // the mixed pixel on point 2 lands at index 1, and the ADC overflow on point 3 lands
            // at index 2 and is reported as saturated.
            int[] status = { 0, 0, SensorStreamFormat.StatusMixedPixel, SensorStreamFormat.StatusAdcOverflow, 0 };
            byte[] bytes = WriteLine(BinaryType.P20V1, 0, false, new double[NumEl], new double[NumEl], new double[] { 1, -1, 2, 3, 4 }, new[] { 0.5, -1, 0.5, 0.5, 0.5 }, status);
            // Decoded straight from the byte stream, without a container.
            var line = DecompressedLineFactory.Create(BinaryType.P20V1, NumEl, NumReturns);
            ((ILineDecompressor)line).ReadLine(new MemoryStream(bytes));
            ((ILineDecompressor)line).DecodeLine(true);

            var scanLine = new Alrinor.Scanning.ScannerAPI.Data.ScanLineImpl(line);
            Assert.Equal(new[] { false, true, false, false }, scanLine.MixedPixel);
            Assert.Equal(new[] { false, false, true, false }, scanLine.SaturatedPixel);
        }

        [Fact]
        public void LineOutOfSyncIsRefused()
        {
            byte[] bytes = WriteLine(BinaryType.P20V1, 0, false, new double[NumEl], new double[NumEl], new double[NumEl], new double[NumEl]);
            // XOR with 0xff changes the third byte from the end whatever its value, and that
            // corruption at the line's tail must fail both the container's sync check and
            // DecodeLine.
            bytes[bytes.Length - 3] ^= 0xff;
            var container = new P20RawScanLineContainer(NumEl, NumReturns);
            bytes.CopyTo(container.UnalignedBuffer.Buffer, 0);
            Assert.False(container.CheckSensorStreamSynchron());

            // ReadLine must take the corrupt bytes without throwing; the refusal has to come from
            // DecodeLine as an InvalidDataException.
            var line = (ILineDecompressor)DecompressedLineFactory.Create(BinaryType.P20V1, NumEl, NumReturns);
            line.ReadLine(new MemoryStream(bytes));
            Assert.Throws<InvalidDataException>(() => line.DecodeLine(true));
        }

        /// <summary>
        /// Lines forwarded to the store as a range scan records them, read back decoded through the store's extensions.
        /// </summary>
        [Fact]
        public void StoredRangeScanIsReadBackAsDecodedLines()
        {
            ScanStoreService store;
            IControlScanStore control;
            Setup setup = NewStore(out store, out control);
            // NumAz 2 matches the two lines forwarded below.
            var result = new RangeScanResult(Guid.NewGuid(), Guid.NewGuid(), setup.ProjectId, setup.Id, Guid.NewGuid(), DateTime.Now)
            {
                NumAz = 2, NumEl = NumEl, NumReturns = NumReturns, BinaryType = BinaryType.P20V1
            };
            // The result is prepared before any line is forwarded and finalized only after the
            // forwarder's OnCompleted; the name returned by PrepareTaskResult becomes the result's
            // name.
            result.Name = control.PrepareTaskResult(result, BinaryType.P20V1);
            IScanLineObserver forwarder = new ScanLineDatabaseForwarderObserver(result, control, 0, 0, BinaryType.P20V1);
            double[] el = { 0.1, 0.15, 0.2, 0.25, 0.3 };
            for (int lineIndex = 0; lineIndex < 2; ++lineIndex)
            {
                double[] az = Enumerable.Repeat(0.5 + 0.01 * lineIndex, NumEl).ToArray();
                double[] range = { 4, 5 + lineIndex, -1, 7, 100 };
                Forward(forwarder, WriteLine(BinaryType.P20V1, lineIndex, false, az, el, range, new[] { 0.5, 0.5, -1, 0.5, 0.5 }), lineIndex);
            }
            forwarder.OnCompleted();
            control.FinalizeResult(result);

            // Lines must come back in index order, with -1 still marking the point without a
            // return and the 100 at the top elevation kept.
            var lines = store.GetLines(result, new FilterConfiguration(false).GetTuple(), null, false, false).ToList();
            Assert.Equal(new[] { 0, 1 }, lines.Select(l => l.LineIndex));
            Assert.Equal(new float[] { 4, 6, -1, 7, 100 }, lines[1].Range);
            Assert.Equal(0.51, lines[1].Az[0], 5);

            // The valid points of the first four elevations of both lines: 4, 5, 7 and 4, 6, 7.
            HxWindow window = setup.Transform(new SensorWindow(0.505, 0.175, 0.1, 0.2));
            // Sorted, the six values are 4, 4, 5, 6, 7, 7, so the median is (5 + 6) / 2 = 5.5; the
            // -1 point and the range 100 at elevation 0.3 must both stay out of it.
            Assert.Equal(5.5, store.GetMedianDistanceToWindow(setup.ProjectId, result.Id, window).Value, 5);

            // The preview: one column per line, the top row the highest elevation (intensity 0.5), the point
            // without a return (third from the bottom) black.
            Preview preview = store.GetPreview(new PreviewRequest(result, null, 640, 480));
            Assert.Equal(2, preview.Width);
            Assert.Equal(NumEl, preview.Height);
            // Each row of two pixels takes 6 BGR bytes, padded to 8, and the pixel data starts
            // after the image header.
            int first = BitmapImage.CalculateImageHeaderSize(), rowBytes = 8;
            // The first pixel of the first row is expected as colour-map entry 127, written in
            // blue, green, red order.
            Assert.Equal(new[] { ImageUtils.IntensityMapBlue[127], ImageUtils.IntensityMapGreen[127], ImageUtils.IntensityMapRed[127] },
                preview.Data.Skip(first).Take(3));
            // Two rows down is the third of five rows, which is the empty point counted from
            // either end.
            Assert.Equal(new byte[3], preview.Data.Skip(first + 2 * rowBytes).Take(3));
        }

        /// <summary>
        /// The field scan preview of a range scan: the observer maps each line's points through the lookup table onto
        /// the cube faces and stores the range, intensity and validity cubes with the result.
        /// </summary>
        [Fact]
        public void FieldScanPreviewCubesAreStoredThroughTheLookupTable()
        {
            // Lookup table: cube resolution 4, four line time indices; time index 0 maps elevation 0 to face 1,
            // column 2, row 3 and elevation 2 to face 0, column 0, row 0.
            string table = Path.Combine(Path.GetTempPath(), "pici-" + Guid.NewGuid().ToString("N") + ".lut");
            using (var writer = new BinaryWriter(File.Create(table)))
            {
                // The leading uint and version 1 are what CheckLookupTable is asserted to accept,
                // and the 16-byte field holds the ASCII text "1" padded with zero bytes.
                writer.Write(0x49434950u);
                writer.Write(1);
                writer.Write(Encoding.ASCII.GetBytes("1".PadRight(16, '\0')));
                // Cube resolution 4 and four line time indices, followed by the point count 2 for
                // time index 0.
                writer.Write(4);
                writer.Write(4);
                writer.Write((ushort)2);
                // Each entry is written as elevation, face, column and row, which takes 2 + 1 + 2
                // + 2 = 7 bytes.
                foreach (int[] point in new[] { new[] { 0, 1, 2, 3 }, new[] { 2, 0, 0, 0 } })
                {
                    writer.Write((ushort)point[0]);
                    writer.Write((byte)point[1]);
                    writer.Write((ushort)point[2]);
                    writer.Write((ushort)point[3]);
                }
                // Three zero ushorts give the remaining three time indices no points.
                writer.Write(new byte[3 * sizeof(ushort)]);
            }
            Assert.True(Alrinor.Scanning.Measurement.Decoders.PiCiLookupTableDecoder.CheckLookupTable(table));

            ScanStoreService store;
            IControlScanStore control;
            Setup setup = NewStore(out store, out control);
            var result = new RangeScanResult(Guid.NewGuid(), Guid.NewGuid(), setup.ProjectId, setup.Id, Guid.NewGuid(), DateTime.Now);
            result.Name = control.PrepareTaskResult(result, BinaryType.P20V1);

            var observer = new LwpoScanLineObserverTargetAll(result.Id, control, false, 0, 2, 0, table);
            // Elevation 2 is the empty point, so its cube pixel must stay invalid, while elevation
            // 0 carries range 4 and intensity 0.5.
            byte[] bytes = WriteLine(BinaryType.P20V1, 0, false, new double[NumEl], new double[NumEl],
                new double[] { 4, 5, -1, 7, 8 }, new[] { 0.5, 0.5, -1, 0.5, 0.5 });
            Forward(observer, bytes, 0);
            observer.OnCompleted();
            control.FinalizeResult(result);
            // Faulted must be false, which shows that the observer handled the line and its
            // completion without error.
            Assert.False(observer.Faulted);

            // Reads one stored cube: the resolution 4 and a second int are read past, and the rest
            // of the blob is deflate data holding the faces one after another.
            Func<LwpoType, byte[]> cube = type =>
            {
                using (Stream blob = store.GetBlobSliceStream(setup.ProjectId, result.Lwpos[type].BlobSliceData.BlobSliceId))
                using (var reader = new BinaryReader(blob))
                {
                    Assert.Equal(4, reader.ReadInt32());
                    reader.ReadInt32();
                    var faces = new MemoryStream();
                    new DeflateStream(blob, CompressionMode.Decompress).CopyTo(faces);
                    return faces.ToArray();
                }
            };
            // Row 3, column 2 of a 4 × 4 face is pixel 14, at offset 56 with 4 bytes per pixel.
            // Face 1 starts after face 0's 16 × 4 = 64 bytes, so range 4 sits at 64 + 56 = 120.
            int pixel = (3 * 4 + 2) * 4;
            Assert.Equal(4f, BitConverter.ToSingle(cube(LwpoType.Range), 64 + pixel));
            // The image cube uses the same 4-byte pixel stride, and the first byte for intensity
            // 0.5 is expected to be 127.
            Assert.Equal(127, cube(LwpoType.Image)[64 + pixel]);
            byte[] validity = cube(LwpoType.Validity);
            // Validity has one byte per pixel, so face 1 starts at 16 and the pixel sits at 16 +
            // 14 = 30. validity[0] is face 0's origin, where elevation 2, which has no return,
            // maps.
            Assert.Equal(1, validity[16 + 3 * 4 + 2]);
            Assert.Equal(0, validity[0]);
        }

        /// <summary>
        /// A target scan's two faces are stored as two sessions, each a blob of the scan's header chunk and its lines;
        /// the lines of one face come back from its blob.
        /// </summary>
        [Fact]
        public void TargetScanFaceIsReadBackFromItsSession()
        {
            ScanStoreService store;
            IControlScanStore control;
            Setup setup = NewStore(out store, out control);
            // Face Both is written as two sessions, 0 and 1, each through its own forwarder.
            var result = new TargetScanResult(Guid.NewGuid(), Guid.NewGuid(), setup.ProjectId, setup.Id, Guid.NewGuid(), DateTime.Now)
            {
                NumAz = 2, NumEl = NumEl, NumReturns = NumReturns, BinaryType = BinaryType.P20V1, Face = Alrinor.Scanning.Face.Both
            };
            result.Name = control.PrepareTaskResult(result, BinaryType.P20V1);
            for (int session = 0; session < 2; ++session)
            {
                IScanLineObserver forwarder = new ScanLineDatabaseForwarderObserver(result, control, session, 0, BinaryType.P20V1);
                // The same header bytes go to both sessions, ahead of their lines.
                forwarder.OnHeader(new byte[] { 0x00, 0x11, 0x22, 9, 9 });
                for (int line = 0; line < 2; ++line)
                {
                    // The ranges encode session and line: session 0 writes 1 and 2, and session 1
                    // writes 11 and 12 as back lines.
                    double[] range = Enumerable.Repeat(10.0 * session + line + 1, NumEl).ToArray();
                    Forward(forwarder, WriteLine(BinaryType.P20V1, line, session == 1, new double[NumEl], new double[NumEl], range, new[] { 0.5, 0.5, 0.5, 0.5, 0.5 }), line);
                }
            }
            control.FinalizeResult(result);

            // Reading session 1 alone must give 11 and 12 with none of session 0's values, each
            // line as Face2.
            var lines = store.GetLines(result, 1, new FilterConfiguration(true).GetTuple(), null, false).ToList();
            Assert.Equal(new[] { 11f, 12f }, lines.Select(l => l.Range[0]));
            Assert.All(lines, l => Assert.Equal(Alrinor.Scanning.Face.Face2, l.LineFace));
        }
    }
}
