using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Measurement.Data;
using Alrinor.Scanning.Measurement.Decoders;

namespace Alrinor.Scanning.ScanControl.ContainerObservers {
  // Handle and model the acquisition of field scan preview information (lwpo).
  internal abstract class LwpoScanLineObserverBase : ILwpoScanLineObserver {
    // We try to keep at least 100 lines in the cache. This way we get along with a relative small number
    // of companion cache misses while keeping the memory consumption in the acceptable range.
    // 100 az lines * 960 elevation points = 96000 points which consume 2.66 MB of memory. An instance of LwpoScanLineObserverBase stores
    // PiCiLookupNumOfLinesCacheMin PLUS PiCiLookupNumOfLinesCacheAdd so it's 2.8 MB.
    protected const int PiCiLookupNumOfLinesCacheMin = 100;
    protected const int PiCiLookupNumOfLinesCacheAdd = 10;

    protected readonly TraceSource Tracer = new TraceSource("SCANCTRL");
    protected int TimeIndexStart;
    protected int TimeIndexLength;

    protected CubeMap IntensityCube;
    protected CubeMap RangeCube;
    protected CubeMap ValidityCube;

    protected Stream PiCiLookupTable;

    /// <summary>
    /// Id of scan result to create lwpo for
    /// </summary>
    protected Guid ResultId;
    protected IControlScanStore ScanStore;
    /// <summary>
    /// Holds all elevation points per time index (second cube dimension)
    /// </summary>
    protected Dictionary<uint, PiCiLookupPoint[]> PiCiLookupPointList;

    protected int ElevationIndexStart;
    /// <summary>
    /// Maps time offsets (second cube dimesion) to offsets in <see cref="PiCiLookupTable"/>.
    /// </summary>
    protected long[] TimeIndexToOffsetLut;
    /// <summary>
    /// Maps time offsets (second cube dimition) to the expected number of corresponding points in 
    /// <see cref="PiCiLookupTable"/>.
    /// </summary>
    protected ushort[] TimeIndexToNumOfPointsLut;

    protected PiCiLookupTableDecoder PiCiLookupTableDecoder;

    protected bool DoubleScan;

    public bool Faulted { get; protected set; }

    public abstract void OnNextLine(IScanLineContainer lineContainer);

    protected LwpoScanLineObserverBase(Guid resultId, IControlScanStore scanStore, bool doubleScan, double startOffsetInAzimuthPositions,
      double numberOfAzimuthPositionsIn360deg, double windowBottomIndex, string piCiLookupTablePath) {
      ResultId = resultId;
      ScanStore = scanStore;
      DoubleScan = doubleScan;

      if (!File.Exists(piCiLookupTablePath)) {
        throw new ArgumentException("Lookup table " + piCiLookupTablePath + " does not exist");
      }

      PiCiLookupTable = new FileStream(piCiLookupTablePath, FileMode.Open, FileAccess.Read);
      try {

      PiCiLookupTableDecoder = new PiCiLookupTableDecoder(PiCiLookupTable);

      PiCiLookupTableHeader piCiLookupTableHeader;
      PiCiLookupTableDecoderExtensions.InitLookupTables(PiCiLookupTableDecoder, out piCiLookupTableHeader, out TimeIndexToOffsetLut, out TimeIndexToNumOfPointsLut);

      ElevationIndexStart = (int)windowBottomIndex;
      TimeIndexStart = 2 * (int)Math.Round(startOffsetInAzimuthPositions);
      TimeIndexLength = 2 * (int)Math.Round(numberOfAzimuthPositionsIn360deg);

      PiCiLookupTableDecoderExtensions.InitDecodingPoints(PiCiLookupTableDecoder, TimeIndexToOffsetLut, TimeIndexStart);

      int numberOfPreDecodedLines = PiCiLookupNumOfLinesCacheMin + PiCiLookupNumOfLinesCacheAdd;
      PiCiLookupPointList = new Dictionary<uint, PiCiLookupPoint[]>(numberOfPreDecodedLines);

      // Read in the original PiCi table to get the elevation points and also 
      // read in the Nyquist information for the datarate indication.
      PiCiLookupTableDecoderExtensions.DecodePoints(PiCiLookupTableDecoder, numberOfPreDecodedLines, PiCiLookupPointList,
        treatResolutionAsNativeDce4: true,
        timeIndexToOffsetLut: TimeIndexToOffsetLut);

      // prepare the cubes
      IntensityCube = new CubeMap((uint)piCiLookupTableHeader.Resolution, PixelFormat.Int32);
      RangeCube = new CubeMap((uint)piCiLookupTableHeader.Resolution, PixelFormat.Float);
      ValidityCube = new CubeMap((uint)piCiLookupTableHeader.Resolution, PixelFormat.Byte);

      Faulted = false;
      } catch {
        PiCiLookupTable.Dispose();
        throw;
      }
    }

    public virtual event EventHandler LwpoGenerationFailed;

    public void OnHeader(byte[] data) { }

    public void OnFooter(byte[] data) { }

    public void OnCompleted() {
      Dispose();

      Tracer.TraceInformation("Store field scan preview images");
      MemoryHelper.CheckMemory(true, 0);
      AddBinaryResult(BinaryType.RangeCube);
      AddBinaryResult(BinaryType.IntensityCube);
      AddBinaryResult(BinaryType.ValidityCube);
    }

    public void OnError(Exception error) {
      Dispose();

      Tracer.TraceInformation("Store incomplete field scan preview images");
      AddBinaryResult(BinaryType.RangeCube);
      AddBinaryResult(BinaryType.IntensityCube);
      AddBinaryResult(BinaryType.ValidityCube);
    }

    public void Dispose() {
      if (PiCiLookupTable != null) {
        PiCiLookupTable.Close();
        PiCiLookupTable.Dispose();
      }
    }

    protected virtual void OnLwpoGenerationFailed() {
      EventHandler handler = LwpoGenerationFailed; 
      if (handler != null) {
        handler(this, EventArgs.Empty);
      }
    }

    private void AddBinaryResult(BinaryType binaryType) {
      CubeMap cubeMap = GetCubeMapByBinaryType(binaryType);

      var binaryData = new BinaryData {
        ResultId = ResultId,
        BinaryType = binaryType,
        Data = CubeMapArchiver.Encode(cubeMap)
      };
      binaryData.Size = (int)binaryData.Data.Length;
      binaryData.Data.Seek(0L, SeekOrigin.Begin);

      ScanStore.WriteBinaryData(binaryData);
    }

    private CubeMap GetCubeMapByBinaryType(BinaryType binaryType) {
      switch (binaryType)
      {
        case BinaryType.IntensityCube:
          return IntensityCube;
        case BinaryType.RangeCube:
          return RangeCube;
        case BinaryType.ValidityCube:
          return ValidityCube;
        default:
          throw new ArgumentOutOfRangeException("binaryType", binaryType, null);
      }
    }

    protected void DrawPixels(float[] intensities, float[] ranges, uint lineTimeIndex) {
      // This whole thing is called for each complete line (2x fast mirror swings).

      // Go over the points in the requested line and pick the right elevation range
      // from the intensities and ranges prameter.

      PiCiLookupPoint[] pointsToDecode;
      var lookupSuccess = PiCiLookupPointList.TryGetValue(lineTimeIndex, out pointsToDecode);
      if (!lookupSuccess) {
        var errorMessage = string.Format("DrawPixels - Invalid Data in LookupTable: Expected {1} Points not found in piCiLookupPointList for line {0}", 
          lineTimeIndex, TimeIndexToNumOfPointsLut[lineTimeIndex]);
        Tracer.TraceEvent(TraceEventType.Error, 0, errorMessage);
        throw new InvalidDataException(errorMessage);
      }

      foreach (PiCiLookupPoint point in pointsToDecode) {
        int idx = point.PointIndex - this.ElevationIndexStart;

        if (idx >= 0 && idx < intensities.Length) {
          var intensityRaw = intensities[idx];
          bool isPointValid = intensityRaw >= 0;
          float range = ranges[idx];

          // set intensity pixel
          if (isPointValid) {
            var intensity = (byte)(Math.Abs(intensityRaw) * 255.0);
            PixelMatrix intensityPixelMatrix = IntensityCube.Face((int) point.Face);
            intensityPixelMatrix.Data[intensityPixelMatrix.CalculatePixelOffsetInBytes((uint)point.Column, (uint)point.Row)] = intensity;
          }

          // set range pixel
          if (isPointValid) {
            PixelMatrix rangePixelMatrix = RangeCube.Face((int)point.Face);
            BitConverter.GetBytes(range).CopyTo(rangePixelMatrix.Data, 
              rangePixelMatrix.CalculatePixelOffsetInBytes((uint)point.Column, (uint)point.Row));
          }

          // set validity pixelz
          {
            PixelMatrix validityPixelMatrix = ValidityCube.Face((int) point.Face);
            uint offsetInBits = validityPixelMatrix.CalculatePixelOffsetInBits((uint) point.Column, (uint) point.Row);
            int bitMask = 1 << ((int) offsetInBits % 8); 
            if (isPointValid) {
              validityPixelMatrix.Data[validityPixelMatrix.CalculatePixelOffsetInBytes((uint)point.Column, (uint)point.Row)] |= (byte)bitMask;
            } else {
              validityPixelMatrix.Data[validityPixelMatrix.CalculatePixelOffsetInBytes((uint)point.Column, (uint)point.Row)] &= (byte)~bitMask;
            }
          }
        }
      }

      // Remove the point entries, because they are not needed anymore.
      PiCiLookupPointList.Remove(lineTimeIndex);

      if (PiCiLookupPointList.Count <= PiCiLookupNumOfLinesCacheMin) {
        var treatResolutionAsNativeDce4 = true;
        var timeIndexToOffsetLut = TimeIndexToOffsetLut;
        PiCiLookupTableDecoderExtensions.DecodePoints(PiCiLookupTableDecoder, PiCiLookupNumOfLinesCacheAdd, PiCiLookupPointList, treatResolutionAsNativeDce4, timeIndexToOffsetLut);
      }
    }

    protected uint GetWrappedLineTimeIndexWithOffsetApplied(int lineTimeIndex) {
      var lineTimeIndexWithOffset = (uint) (lineTimeIndex + TimeIndexStart);
      while (lineTimeIndexWithOffset >= TimeIndexLength) {
        lineTimeIndexWithOffset -= (uint) TimeIndexLength;
      }

      return lineTimeIndexWithOffset;
    }
  }
}
