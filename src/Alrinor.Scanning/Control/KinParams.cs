/*
 * Holds a scanner's calibration values in a mutable struct and moves them between memory, a
 * fixed-layout binary file and generated C# text. GenerateDefaultKinParams builds the starting
 * values, and KinParamsFamily selects only one range offset. ReadParamsFromFile starts from those
 * defaults and overwrites them field by field from the file, keeping whatever it read before any
 * failure. WriteParamsToFile writes the same fields in the same order. Before writing, it pulls
 * the large displacement table back from the existing file when the caller's copy is absent or not
 * marked ValidCal, so saving scalar changes does not wipe a stored table. DumpToCSharp renders
 * every property as an assignment statement and leaves the table out.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.Control
{
  /// <summary>
  /// Most calibrated quantities are triples of doubles, each group followed by a KinParamsState
  /// flag. The remaining camera values are single doubles. Declaration order differs from file
  /// order in places, so the read and write methods, not this layout, define the file format.
  /// </summary>
  [Serializable]
  public struct KinParams
  {
    // If these ever change you need to edit the below code.
    public const int CCDResolutionRow = 1920;
    public const int CCDResolutionColumn = 1920;
    /// <summary>
    /// Reference temperature of 20 °C, built through Temperature.FromCelsius. It is static and not
    /// readonly, so one assignment anywhere changes it for every caller in the process.
    /// </summary>
    public static Temperature BaseTemperature = Temperature.FromCelsius(20.0);

    /// <summary>
    /// Saves kinParams to kinFile, replacing any existing file. The argument is a copy, so the
    /// table handling below changes only this local copy, never the caller's struct. The layout is
    /// 83 doubles and 6 int flags (688 bytes), then the 29,491,200-byte table, then its int flag
    /// and three white-balance doubles: 29,491,916 bytes in all.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void WriteParamsToFile(KinParams kinParams, string kinFile)
    {
      // A table that is missing or not marked ValidCal is replaced by whatever the file currently
      // holds, so a save that changes only scalar values keeps the previously stored table and its
      // flag.
      if (kinParams.ImageDisplacementVectors == null || kinParams.ImageDisplacementVectorsValid != KinParamsState.ValidCal)
      {
        // This read must happen before File.Create below, which truncates the file; reading
        // afterwards would find it empty. A missing file yields defaults with a null table. A file
        // that fails part-way yields a null table if it stopped before the table, or a partly
        // filled one if it stopped inside it.
        var diskParams = ReadParamsFromFile(kinFile);
        kinParams.ImageDisplacementVectors = diskParams.ImageDisplacementVectors;
        kinParams.ImageDisplacementVectorsValid = diskParams.ImageDisplacementVectorsValid;
        // With nothing usable on disk either, an all-zero table of full size is written, so the
        // table section still has its full length and the reader's offsets line up.
        if (kinParams.ImageDisplacementVectors == null)
          kinParams.ImageDisplacementVectors = new uint[CCDResolutionRow * CCDResolutionColumn * 2];
      }
      // File.Create creates or truncates the file with a 512 KiB buffer. The using block disposes
      // the writer, closing the file, even when a write throws.
      using (var kf = new BinaryWriter(File.Create(kinFile, 1024 * 512)))
      {
        // Fields are written in a fixed order with no header or version marker, and
        // ReadParamsFromFile reads them back purely by position. Adding, removing or reordering a
        // write here without the same change there shifts every later value. BinaryWriter stores
        // each double as 8 bytes and each int as 4, little-endian.
        kf.Write(kinParams.lam1AtBaseTemperature);
        kf.Write(kinParams.lam1UserAtBaseTemperature);
        kf.Write(kinParams.lam1DeltaP);
        kf.Write(kinParams.lam2AtBaseTemperature);
        kf.Write(kinParams.lam2UserAtBaseTemperature);
        kf.Write(kinParams.lam2DeltaP);
        kf.Write(kinParams.muAtBaseTemperature);
        kf.Write(kinParams.muUserAtBaseTemperature);
        kf.Write(kinParams.muDeltaP);
        kf.Write(kinParams.epsAtBaseTemperature);
        kf.Write(kinParams.epsUserAtBaseTemperature);
        kf.Write(kinParams.epsDeltaP);
        kf.Write(kinParams.delElAtBaseTemperature);
        kf.Write(kinParams.delElUserAtBaseTemperature);
        kf.Write(kinParams.delElDeltaP);
        // Validity flags are stored as their int value, 4 bytes, after their group of doubles;
        // this one closes the 15 angular doubles.
        kf.Write((int)kinParams.kinAngValid);
        kf.Write(kinParams.soyAtBaseTemperature);
        kf.Write(kinParams.soyUserAtBaseTemperature);
        kf.Write(kinParams.soyDeltaP);
        kf.Write(kinParams.moxAtBaseTemperature);
        kf.Write(kinParams.moxUserAtBaseTemperature);
        kf.Write(kinParams.moxDeltaP);
        kf.Write(kinParams.ls2AtBaseTemperature);
        kf.Write(kinParams.ls2UserAtBaseTemperature);
        kf.Write(kinParams.ls2DeltaP);
        kf.Write(kinParams.ls3AtBaseTemperature);
        kf.Write(kinParams.ls3UserAtBaseTemperature);
        kf.Write(kinParams.ls3DeltaP);
        kf.Write((int)kinParams.kinOffValid);
        kf.Write(kinParams.rngOffAtBaseTemperature);
        kf.Write(kinParams.rngOffUserAtBaseTemperature);
        kf.Write(kinParams.rngOffDeltaP);
        kf.Write(kinParams.rngSclAtBaseTemperature);
        kf.Write(kinParams.rngSclUserAtBaseTemperature);
        kf.Write(kinParams.rngSclDeltaP);
        kf.Write((int)kinParams.rangeValid);
        kf.Write(kinParams.lenIdxAtBaseTemperature);
        kf.Write(kinParams.lenIdxUserAtBaseTemperature);
        kf.Write(kinParams.lenIdxDeltaP);
        kf.Write(kinParams.croIdxAtBaseTemperature);
        kf.Write(kinParams.croIdxUserAtBaseTemperature);
        kf.Write(kinParams.croIdxDeltaP);
        kf.Write((int)kinParams.incValid);
        // From here the values are single doubles rather than triples: 25 doubles from Xi1 to b2,
        // closed by camValid.
        kf.Write(kinParams.Xi1);
        kf.Write(kinParams.Xi2);
        kf.Write(kinParams.EXS11);
        kf.Write(kinParams.EXS12);
        kf.Write(kinParams.EXS13);
        kf.Write(kinParams.EXS21);
        kf.Write(kinParams.EXS22);
        kf.Write(kinParams.EXS23);
        kf.Write(kinParams.EXS31);
        kf.Write(kinParams.EXS32);
        kf.Write(kinParams.EXS33);
        kf.Write(kinParams.z_1);
        kf.Write(kinParams.z_2);
        kf.Write(kinParams.z_3);
        kf.Write(kinParams.c_);
        kf.Write(kinParams.rX1);
        kf.Write(kinParams.rX2);
        kf.Write(kinParams.cP1);
        kf.Write(kinParams.cP2);
        kf.Write(kinParams.cQ1);
        kf.Write(kinParams.cQ2);
        kf.Write(kinParams.a1);
        kf.Write(kinParams.a2);
        kf.Write(kinParams.b1);
        kf.Write(kinParams.b2);
        kf.Write((int)kinParams.camValid);
        kf.Write(kinParams.ZsM_1);
        kf.Write(kinParams.ZsM_2);
        kf.Write(kinParams.ZsM_3);
        kf.Write(kinParams.EhPI11);
        kf.Write(kinParams.EhPI12);
        kf.Write(kinParams.EhPI21);
        kf.Write(kinParams.EhPI22);
        kf.Write(kinParams.RP1);
        kf.Write(kinParams.RP2);
        kf.Write(kinParams.OP1);
        kf.Write(kinParams.OP2);
        kf.Write(kinParams.Sig_Cam);
        kf.Write((int)kinParams.pinholeCamProjectionValid);
        kf.Write(kinParams.PI11);
        kf.Write(kinParams.PI12);
        kf.Write(kinParams.PI21);
        kf.Write(kinParams.PI22);
        kf.Write(kinParams.FocLen);
        kf.Write(kinParams.PixelSizeX);
        kf.Write(kinParams.PixelSizeY);
        // The table's validity flag and the three white-balance values are written only inside
        // this branch, after the table.
        if (kinParams.ImageDisplacementVectors != null)
        {
          unsafe
          {
            // Pinning stops the garbage collector from moving the array while its raw address is
            // read. The copy length comes from the constants, not from the array, so the array
            // must hold at least 7,372,800 elements.
            fixed (uint* dvp = kinParams.ImageDisplacementVectors)
            {
              // A second buffer of 29,491,200 bytes receives a byte copy of the table for the
              // write.
              var bytes = new byte[CCDResolutionRow * CCDResolutionColumn * 2 * sizeof(uint)];
              Marshal.Copy((IntPtr)dvp, bytes, 0, bytes.Length);
              // Write(byte[]) emits the raw bytes with no length prefix, starting at byte offset
              // 688 of the file. Each uint keeps the machine's native byte order, as laid out in
              // memory.
              kf.Write(bytes);
            }
            // Because this comes after the table, the reader reaches this flag and the
            // white-balance values only once the whole table has been read.
            kf.Write((int)kinParams.ImageDisplacementVectorsValid);
            kf.Write(kinParams.WBCustomRed);
            kf.Write(kinParams.WBCustomGreen);
            kf.Write(kinParams.WBCustomBlue);
          }
        }
        // Pushes buffered data to the file before disposal; disposing the writer would flush it
        // too.
        kf.Flush();
      }
    }

    /// <summary>
    /// Defaults for the family reported by KinParamsHelper.GetKinParamsFamily. ReadParamsFromFile
    /// uses this overload, so fields it does not read come from that family's defaults.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static KinParams GenerateDefaultKinParams()
    {
      return GenerateDefaultKinParams(KinParamsHelper.GetKinParamsFamily());
    }

    /// <summary>
    /// Builds a fresh struct with every validity flag at NoCal and no displacement table; the
    /// family affects only rngOffAtBaseTemperature.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static KinParams GenerateDefaultKinParams(KinParamsFamily kinParamsFamily)
    {
      // Sample derived defaults: muAtBaseTemperature = π × 0.25 ≈ 0.785398, epsAtBaseTemperature =
      // π × 0.5 ≈ 1.570796, Xi1 = 0.75π ≈ 2.356194, and z_3 = −14.5 × 0.001 = −0.0145.
      // rngOffAtBaseTemperature is 0.0 for KinParamsFamilyP40 and 10.21 × −1.0 = −10.21 for any
      // other family. Every UserAtBaseTemperature and DeltaP value starts at 0.0.
      return new KinParams
      {
        lam1AtBaseTemperature = Math.PI,
        lam1UserAtBaseTemperature = 0.0,
        lam1DeltaP = 0.0,
        lam2AtBaseTemperature = 0.0,
        lam2UserAtBaseTemperature = 0.0,
        lam2DeltaP = 0.0,
        muAtBaseTemperature = Math.PI * (0.25),
        muUserAtBaseTemperature = 0.0,
        muDeltaP = 0.0,
        epsAtBaseTemperature = Math.PI * (0.5),
        epsUserAtBaseTemperature = 0.0,
        epsDeltaP = 0.0,
        delElAtBaseTemperature = -1.925,
        delElUserAtBaseTemperature = 0.0,
        delElDeltaP = 0.0,
        kinAngValid = KinParamsState.NoCal,
        soyAtBaseTemperature = 0.0,
        soyUserAtBaseTemperature = 0.0,
        soyDeltaP = 0.0,
        moxAtBaseTemperature = 0.0,
        moxUserAtBaseTemperature = 0.0,
        moxDeltaP = 0.0,
        ls2AtBaseTemperature = 0.0,
        ls2UserAtBaseTemperature = 0.0,
        ls2DeltaP = 0.0,
        ls3AtBaseTemperature = 0.0,
        ls3UserAtBaseTemperature = 0.0,
        ls3DeltaP = 0.0,
        kinOffValid = KinParamsState.NoCal,
        rngOffAtBaseTemperature = kinParamsFamily == KinParamsFamily.KinParamsFamilyP40 ? 0.00 : 10.21 * -1.0,
        rngOffUserAtBaseTemperature = 0.0,
        rngOffDeltaP = 0.0,
        rngSclAtBaseTemperature = 1.0,
        rngSclUserAtBaseTemperature = 0.0,
        rngSclDeltaP = 0.0,
        rangeValid = KinParamsState.NoCal,
        lenIdxAtBaseTemperature = 0.0,
        lenIdxUserAtBaseTemperature = 0.0,
        lenIdxDeltaP = 0.0,
        croIdxAtBaseTemperature = 0.0,
        croIdxUserAtBaseTemperature = 0.0,
        croIdxDeltaP = 0.0,
        incValid = KinParamsState.NoCal,
        Xi1 = 0.75 * Math.PI,
        Xi2 = 0.0,
        EXS11 = 0.0,
        EXS12 = -1.0,
        EXS13 = 0.0,
        EXS21 = 0.0,
        EXS22 = 0.0,
        EXS23 = 1.0,
        EXS31 = -1.0,
        EXS32 = 0.0,
        EXS33 = 0.0,
        z_1 = 0,
        z_2 = 0,
        z_3 = -14.5 * 0.001,
        c_ = -64.5 * 0.001,
        rX1 = 2.112 * 0.001,
        rX2 = 2.112 * 0.001,
        cP1 = 5.9e-3,
        cP2 = -5.2e-3,
        cQ1 = 0.1983,
        cQ2 = 0.027,
        a1 = 0,
        a2 = 0,
        b1 = 0,
        b2 = 0,
        camValid = KinParamsState.NoCal,
        ZsM_1 = -2.11e-05,
        ZsM_2 = -0.036849,
        ZsM_3 = 0.0369899,
        EhPI11 = 0.0219,
        EhPI12 = -0.9998,
        EhPI21 = 0.9998,
        EhPI22 = 0.0219,
        RP1 = 45.6253,
        RP2 = -8.543,
        OP1 = 971.4451,
        OP2 = 905.0239,
        Sig_Cam = 1,
        PI11 = -1,
        PI12 = 0,
        PI21 = 0,
        PI22 = -1,
        FocLen = -0.0145,
        PixelSizeX = 2.2e-06,
        PixelSizeY = 2.2e-06,
        pinholeCamProjectionValid = KinParamsState.NoCal,
        ImageDisplacementVectors = null,
        ImageDisplacementVectorsValid = KinParamsState.NoCal,

        WBCustomRed = 1.0,
        WBCustomGreen = 1.1,
        WBCustomBlue = 1.8,
      };
    }

    /// <summary>
    /// Returns C# source text that recreates kinParams. The text starts from
    /// GenerateDefaultKinParams() and then assigns every property, one per line, so none of the
    /// defaults of the machine running it survive. String.Format is called without a format
    /// provider, so numbers use the current culture's decimal separator.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string DumpToCSharp(KinParams kinParams)
    {
      var sb = new StringBuilder();
      sb.AppendLine("var kinParams = KinParams.GenerateDefaultKinParams();");
      sb.AppendLine("// Check and Adjust");
      // The first block prints each value with F9, a fixed nine decimals. For example, π prints as
      // 3.141592654 and −1.925 as −1.925000000, and anything smaller than 5e−10 in magnitude
      // prints as zero.
      sb.AppendLine(String.Format("kinParams.lam1AtBaseTemperature = {0:F9};", kinParams.lam1AtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.lam1UserAtBaseTemperature = {0:F9};", kinParams.lam1UserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.lam1DeltaP = {0:F9};", kinParams.lam1DeltaP));
      sb.AppendLine(String.Format("kinParams.lam2AtBaseTemperature = {0:F9};", kinParams.lam2AtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.lam2UserAtBaseTemperature = {0:F9};", kinParams.lam2UserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.lam2DeltaP = {0:F9};", kinParams.lam2DeltaP));
      sb.AppendLine(String.Format("kinParams.muAtBaseTemperature = {0:F9};", kinParams.muAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.muUserAtBaseTemperature = {0:F9};", kinParams.muUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.muDeltaP = {0:F9};", kinParams.muDeltaP));
      sb.AppendLine(String.Format("kinParams.epsAtBaseTemperature = {0:F9};", kinParams.epsAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.epsUserAtBaseTemperature = {0:F9};", kinParams.epsUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.epsDeltaP = {0:F9};", kinParams.epsDeltaP));
      sb.AppendLine(String.Format("kinParams.delElAtBaseTemperature = {0:F9};", kinParams.delElAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.delElUserAtBaseTemperature = {0:F9};", kinParams.delElUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.delElDeltaP = {0:F9};", kinParams.delElDeltaP));
      sb.AppendLine(String.Format("kinParams.soyAtBaseTemperature = {0:F9};", kinParams.soyAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.soyUserAtBaseTemperature = {0:F9};", kinParams.soyUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.soyDeltaP = {0:F9};", kinParams.soyDeltaP));
      sb.AppendLine(String.Format("kinParams.moxAtBaseTemperature = {0:F9};", kinParams.moxAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.moxUserAtBaseTemperature = {0:F9};", kinParams.moxUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.moxDeltaP = {0:F9};", kinParams.moxDeltaP));
      sb.AppendLine(String.Format("kinParams.ls2AtBaseTemperature = {0:F9};", kinParams.ls2AtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.ls2UserAtBaseTemperature = {0:F9};", kinParams.ls2UserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.ls2DeltaP = {0:F9};", kinParams.ls2DeltaP));
      sb.AppendLine(String.Format("kinParams.ls3AtBaseTemperature = {0:F9};", kinParams.ls3AtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.ls3UserAtBaseTemperature = {0:F9};", kinParams.ls3UserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.ls3DeltaP = {0:F9};", kinParams.ls3DeltaP));
      sb.AppendLine(String.Format("kinParams.rngOffAtBaseTemperature = {0:F9};", kinParams.rngOffAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.rngOffUserAtBaseTemperature = {0:F9};", kinParams.rngOffUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.rngOffDeltaP = {0:F9};", kinParams.rngOffDeltaP));
      sb.AppendLine(String.Format("kinParams.rngSclAtBaseTemperature = {0:F9};", kinParams.rngSclAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.rngSclUserAtBaseTemperature = {0:F9};", kinParams.rngSclUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.rngSclDeltaP = {0:F9};", kinParams.rngSclDeltaP));
      // Every property of the first block is assigned again below with the default double format.
      // When the emitted code runs, the later assignment wins, so the values that take effect are
      // the unrounded ones, not the F9 ones.
      sb.AppendLine("// Angular parameters");
      sb.AppendLine(String.Format("kinParams.delElAtBaseTemperature = {0};", kinParams.delElAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.delElDeltaP = {0};", kinParams.delElDeltaP));
      sb.AppendLine(String.Format("kinParams.delElUserAtBaseTemperature = {0};", kinParams.delElUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.epsAtBaseTemperature = {0};", kinParams.epsAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.epsDeltaP = {0};", kinParams.epsDeltaP));
      sb.AppendLine(String.Format("kinParams.epsUserAtBaseTemperature = {0};", kinParams.epsUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.lam1AtBaseTemperature = {0};", kinParams.lam1AtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.lam1DeltaP = {0};", kinParams.lam1DeltaP));
      sb.AppendLine(String.Format("kinParams.lam1UserAtBaseTemperature = {0};", kinParams.lam1UserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.lam2AtBaseTemperature = {0};", kinParams.lam2AtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.lam2DeltaP = {0};", kinParams.lam2DeltaP));
      sb.AppendLine(String.Format("kinParams.lam2UserAtBaseTemperature = {0};", kinParams.lam2UserAtBaseTemperature));
      // Enum values print by name, giving text such as KinParamsState.NoCal.
      sb.AppendLine(String.Format("kinParams.kinAngValid = KinParamsState.{0};", kinParams.kinAngValid));
      sb.AppendLine("// Offset parameters");
      sb.AppendLine(String.Format("kinParams.ls2AtBaseTemperature = {0};", kinParams.ls2AtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.ls2DeltaP = {0};", kinParams.ls2DeltaP));
      sb.AppendLine(String.Format("kinParams.ls2UserAtBaseTemperature = {0};", kinParams.ls2UserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.ls3AtBaseTemperature = {0};", kinParams.ls3AtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.ls3DeltaP = {0};", kinParams.ls3DeltaP));
      sb.AppendLine(String.Format("kinParams.ls3UserAtBaseTemperature = {0};", kinParams.ls3UserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.moxAtBaseTemperature = {0};", kinParams.moxAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.moxDeltaP = {0};", kinParams.moxDeltaP));
      sb.AppendLine(String.Format("kinParams.moxUserAtBaseTemperature = {0};", kinParams.moxUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.soyAtBaseTemperature = {0};", kinParams.soyAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.soyDeltaP = {0};", kinParams.soyDeltaP));
      sb.AppendLine(String.Format("kinParams.soyUserAtBaseTemperature = {0};", kinParams.soyUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.kinOffValid = KinParamsState.{0};", kinParams.kinOffValid));
      sb.AppendLine("// Range parameters");
      sb.AppendLine(String.Format("kinParams.rngOffAtBaseTemperature = {0};", kinParams.rngOffAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.rngOffDeltaP = {0};", kinParams.rngOffDeltaP));
      sb.AppendLine(String.Format("kinParams.rngOffUserAtBaseTemperature = {0};", kinParams.rngOffUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.rngSclAtBaseTemperature = {0};", kinParams.rngSclAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.rngSclDeltaP = {0};", kinParams.rngSclDeltaP));
      sb.AppendLine(String.Format("kinParams.rngSclUserAtBaseTemperature = {0};", kinParams.rngSclUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.rangeValid = KinParamsState.{0};", kinParams.rangeValid));
      sb.AppendLine("// Tilt parameters");
      sb.AppendLine(String.Format("kinParams.lenIdxAtBaseTemperature = {0};", kinParams.lenIdxAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.lenIdxDeltaP = {0};", kinParams.lenIdxDeltaP));
      sb.AppendLine(String.Format("kinParams.lenIdxUserAtBaseTemperature = {0};", kinParams.lenIdxUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.croIdxAtBaseTemperature = {0};", kinParams.croIdxAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.croIdxDeltaP = {0};", kinParams.croIdxDeltaP));
      sb.AppendLine(String.Format("kinParams.croIdxUserAtBaseTemperature = {0};", kinParams.croIdxUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.incValid = KinParamsState.{0};", kinParams.incValid));

      // Camera parameters
      sb.AppendLine("// Camera parameters");
      // This section lists the camera values roughly alphabetically rather than in file order. It
      // also carries the mu triple, which the angular section above leaves out.
      sb.AppendLine(String.Format("kinParams.a1 = {0};", kinParams.a1));
      sb.AppendLine(String.Format("kinParams.a2 = {0};", kinParams.a2));
      sb.AppendLine(String.Format("kinParams.b1 = {0};", kinParams.b1));
      sb.AppendLine(String.Format("kinParams.b2 = {0};", kinParams.b2));
      sb.AppendLine(String.Format("kinParams.c_ = {0};", kinParams.c_));
      sb.AppendLine(String.Format("kinParams.cP1 = {0};", kinParams.cP1));
      sb.AppendLine(String.Format("kinParams.cP2 = {0};", kinParams.cP2));
      sb.AppendLine(String.Format("kinParams.cQ1 = {0};", kinParams.cQ1));
      sb.AppendLine(String.Format("kinParams.cQ2 = {0};", kinParams.cQ2));
      sb.AppendLine(String.Format("kinParams.EhPI11 = {0};", kinParams.EhPI11));
      sb.AppendLine(String.Format("kinParams.EhPI12 = {0};", kinParams.EhPI12));
      sb.AppendLine(String.Format("kinParams.EhPI21 = {0};", kinParams.EhPI21));
      sb.AppendLine(String.Format("kinParams.EhPI22 = {0};", kinParams.EhPI22));
      sb.AppendLine(String.Format("kinParams.EXS11 = {0};", kinParams.EXS11));
      sb.AppendLine(String.Format("kinParams.EXS12 = {0};", kinParams.EXS12));
      sb.AppendLine(String.Format("kinParams.EXS13 = {0};", kinParams.EXS13));
      sb.AppendLine(String.Format("kinParams.EXS21 = {0};", kinParams.EXS21));
      sb.AppendLine(String.Format("kinParams.EXS22 = {0};", kinParams.EXS22));
      sb.AppendLine(String.Format("kinParams.EXS23 = {0};", kinParams.EXS23));
      sb.AppendLine(String.Format("kinParams.EXS31 = {0};", kinParams.EXS31));
      sb.AppendLine(String.Format("kinParams.EXS32 = {0};", kinParams.EXS32));
      sb.AppendLine(String.Format("kinParams.EXS33 = {0};", kinParams.EXS33));
      sb.AppendLine(String.Format("kinParams.FocLen = {0};", kinParams.FocLen));
      // The table is not emitted; the generated code sets it to null with NoCal whatever kinParams
      // holds, so a recreated struct needs its table loaded separately. The empty argument arrays
      // leave the text unchanged because it has no placeholders.
      sb.AppendLine(String.Format("kinParams.ImageDisplacementVectors = null;", new object[0]));
      sb.AppendLine(String.Format("kinParams.ImageDisplacementVectorsValid = KinParamsState.NoCal;", new object[0]));
      sb.AppendLine(String.Format("kinParams.muAtBaseTemperature = {0};", kinParams.muAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.muDeltaP = {0};", kinParams.muDeltaP));
      sb.AppendLine(String.Format("kinParams.muUserAtBaseTemperature = {0};", kinParams.muUserAtBaseTemperature));
      sb.AppendLine(String.Format("kinParams.OP1 = {0};", kinParams.OP1));
      sb.AppendLine(String.Format("kinParams.OP2 = {0};", kinParams.OP2));
      sb.AppendLine(String.Format("kinParams.PI11 = {0};", kinParams.PI11));
      sb.AppendLine(String.Format("kinParams.PI12 = {0};", kinParams.PI12));
      sb.AppendLine(String.Format("kinParams.PI21 = {0};", kinParams.PI21));
      sb.AppendLine(String.Format("kinParams.PI22 = {0};", kinParams.PI22));
      sb.AppendLine(String.Format("kinParams.pinholeCamProjectionValid = KinParamsState.{0};", kinParams.pinholeCamProjectionValid));
      sb.AppendLine(String.Format("kinParams.PixelSizeX = {0};", kinParams.PixelSizeX));
      sb.AppendLine(String.Format("kinParams.PixelSizeY = {0};", kinParams.PixelSizeY));
      sb.AppendLine(String.Format("kinParams.RP1 = {0};", kinParams.RP1));
      sb.AppendLine(String.Format("kinParams.RP2 = {0};", kinParams.RP2));
      sb.AppendLine(String.Format("kinParams.rX1 = {0};", kinParams.rX1));
      sb.AppendLine(String.Format("kinParams.rX2 = {0};", kinParams.rX2));
      sb.AppendLine(String.Format("kinParams.Sig_Cam = {0};", kinParams.Sig_Cam));
      sb.AppendLine(String.Format("kinParams.WBCustomBlue = {0};", kinParams.WBCustomBlue));
      sb.AppendLine(String.Format("kinParams.WBCustomGreen = {0};", kinParams.WBCustomGreen));
      sb.AppendLine(String.Format("kinParams.WBCustomRed = {0};", kinParams.WBCustomRed));
      sb.AppendLine(String.Format("kinParams.Xi1 = {0};", kinParams.Xi1));
      sb.AppendLine(String.Format("kinParams.Xi2 = {0};", kinParams.Xi2));
      sb.AppendLine(String.Format("kinParams.z_1 = {0};", kinParams.z_1));
      sb.AppendLine(String.Format("kinParams.z_2 = {0};", kinParams.z_2));
      sb.AppendLine(String.Format("kinParams.z_3 = {0};", kinParams.z_3));
      sb.AppendLine(String.Format("kinParams.ZsM_1 = {0};", kinParams.ZsM_1));
      sb.AppendLine(String.Format("kinParams.ZsM_2 = {0};", kinParams.ZsM_2));
      sb.AppendLine(String.Format("kinParams.ZsM_3 = {0};", kinParams.ZsM_3));
      sb.AppendLine(String.Format("kinParams.camValid = KinParamsState.{0};", kinParams.camValid));
      return sb.ToString();
    }

    /// <summary>
    /// Returns defaults when kinFile does not exist; otherwise returns defaults overwritten by the
    /// file's values in write order. Errors are not reported: any exception stops the reading, the
    /// fields read so far are kept, and the rest stay at their defaults. Callers therefore cannot
    /// tell a complete read from a partial one.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static KinParams ReadParamsFromFile(string kinFile)
    {
      // Starting from defaults is what gives every unread field a value on the early-return and
      // failure paths.
      var kp = GenerateDefaultKinParams();
      if (File.Exists(kinFile) == false)
      {
        return kp;
      }
      try
      {
        // FileShare.Read lets others open the file for reading at the same time but not for
        // writing. A failure to open lands in the catch and yields pure defaults.
        using (var kf = new BinaryReader(File.Open(kinFile, FileMode.Open, FileAccess.Read, FileShare.Read)))
        {
          // Reads mirror WriteParamsToFile position by position. A file that ends early throws
          // EndOfStreamException at the first ReadDouble or ReadInt32 past its end.
          kp.lam1AtBaseTemperature = kf.ReadDouble();
          kp.lam1UserAtBaseTemperature = kf.ReadDouble();
          kp.lam1DeltaP = kf.ReadDouble();
          kp.lam2AtBaseTemperature = kf.ReadDouble();
          kp.lam2UserAtBaseTemperature = kf.ReadDouble();
          kp.lam2DeltaP = kf.ReadDouble();
          kp.muAtBaseTemperature = kf.ReadDouble();
          kp.muUserAtBaseTemperature = kf.ReadDouble();
          kp.muDeltaP = kf.ReadDouble();
          kp.epsAtBaseTemperature = kf.ReadDouble();
          kp.epsUserAtBaseTemperature = kf.ReadDouble();
          kp.epsDeltaP = kf.ReadDouble();
          kp.delElAtBaseTemperature = kf.ReadDouble();
          kp.delElUserAtBaseTemperature = kf.ReadDouble();
          kp.delElDeltaP = kf.ReadDouble();
          // The cast accepts any int, so the flag holds whatever number the file stored, whether
          // or not it names a defined member.
          kp.kinAngValid = (KinParamsState)kf.ReadInt32();
          kp.soyAtBaseTemperature = kf.ReadDouble();
          kp.soyUserAtBaseTemperature = kf.ReadDouble();
          kp.soyDeltaP = kf.ReadDouble();
          kp.moxAtBaseTemperature = kf.ReadDouble();
          kp.moxUserAtBaseTemperature = kf.ReadDouble();
          kp.moxDeltaP = kf.ReadDouble();
          kp.ls2AtBaseTemperature = kf.ReadDouble();
          kp.ls2UserAtBaseTemperature = kf.ReadDouble();
          kp.ls2DeltaP = kf.ReadDouble();
          kp.ls3AtBaseTemperature = kf.ReadDouble();
          kp.ls3UserAtBaseTemperature = kf.ReadDouble();
          kp.ls3DeltaP = kf.ReadDouble();
          kp.kinOffValid = (KinParamsState)kf.ReadInt32();
          kp.rngOffAtBaseTemperature = kf.ReadDouble();
          kp.rngOffUserAtBaseTemperature = kf.ReadDouble();
          kp.rngOffDeltaP = kf.ReadDouble();
          kp.rngSclAtBaseTemperature = kf.ReadDouble();
          kp.rngSclUserAtBaseTemperature = kf.ReadDouble();
          kp.rngSclDeltaP = kf.ReadDouble();
          kp.rangeValid = (KinParamsState)kf.ReadInt32();
          kp.lenIdxAtBaseTemperature = kf.ReadDouble();
          kp.lenIdxUserAtBaseTemperature = kf.ReadDouble();
          kp.lenIdxDeltaP = kf.ReadDouble();
          kp.croIdxAtBaseTemperature = kf.ReadDouble();
          kp.croIdxUserAtBaseTemperature = kf.ReadDouble();
          kp.croIdxDeltaP = kf.ReadDouble();
          kp.incValid = (KinParamsState)kf.ReadInt32();
          kp.Xi1 = kf.ReadDouble();
          kp.Xi2 = kf.ReadDouble();
          kp.EXS11 = kf.ReadDouble();
          kp.EXS12 = kf.ReadDouble();
          kp.EXS13 = kf.ReadDouble();
          kp.EXS21 = kf.ReadDouble();
          kp.EXS22 = kf.ReadDouble();
          kp.EXS23 = kf.ReadDouble();
          kp.EXS31 = kf.ReadDouble();
          kp.EXS32 = kf.ReadDouble();
          kp.EXS33 = kf.ReadDouble();
          kp.z_1 = kf.ReadDouble();
          kp.z_2 = kf.ReadDouble();
          kp.z_3 = kf.ReadDouble();
          kp.c_ = kf.ReadDouble();
          kp.rX1 = kf.ReadDouble();
          kp.rX2 = kf.ReadDouble();
          kp.cP1 = kf.ReadDouble();
          kp.cP2 = kf.ReadDouble();
          kp.cQ1 = kf.ReadDouble();
          kp.cQ2 = kf.ReadDouble();
          kp.a1 = kf.ReadDouble();
          kp.a2 = kf.ReadDouble();
          kp.b1 = kf.ReadDouble();
          kp.b2 = kf.ReadDouble();
          kp.camValid = (KinParamsState)kf.ReadInt32();
          kp.ZsM_1 = kf.ReadDouble();
          kp.ZsM_2 = kf.ReadDouble();
          kp.ZsM_3 = kf.ReadDouble();
          kp.EhPI11 = kf.ReadDouble();
          kp.EhPI12 = kf.ReadDouble();
          kp.EhPI21 = kf.ReadDouble();
          kp.EhPI22 = kf.ReadDouble();
          kp.RP1 = kf.ReadDouble();
          kp.RP2 = kf.ReadDouble();
          kp.OP1 = kf.ReadDouble();
          kp.OP2 = kf.ReadDouble();
          kp.Sig_Cam = kf.ReadDouble();
          kp.pinholeCamProjectionValid = (KinParamsState)kf.ReadInt32();
          kp.PI11 = kf.ReadDouble();
          kp.PI12 = kf.ReadDouble();
          kp.PI21 = kf.ReadDouble();
          kp.PI22 = kf.ReadDouble();
          kp.FocLen = kf.ReadDouble();
          kp.PixelSizeX = kf.ReadDouble();
          kp.PixelSizeY = kf.ReadDouble();
          // Set to NoCal before the table is read, so if reading stops anywhere after this point,
          // the table is not reported as calibrated.
          kp.ImageDisplacementVectorsValid = KinParamsState.NoCal;
          // Once the scalar header has been read, this array is allocated even if the table turns
          // out to be absent, so a short file gives a zero-filled table rather than null.
          kp.ImageDisplacementVectors = new uint[1920 * 1920 * 2];
          unsafe
          {
            fixed (uint* dvp = kp.ImageDisplacementVectors)
            {
              // When the file ends early, ReadBytes returns fewer bytes without throwing, and only
              // that many are copied; the rest of the table stays zero. For example, a file cut
              // 1,000 bytes into the table fills the first 250 uints, then the ReadInt32 below
              // throws and the flag stays NoCal.
              var bytes = kf.ReadBytes(CCDResolutionRow * CCDResolutionColumn * 2 * sizeof(uint));
              Marshal.Copy(bytes, 0, (IntPtr)dvp, bytes.Length);
            }
            // The trailer after the table is the flag, then the red, green and blue white-balance
            // factors, matching the write order.
            kp.ImageDisplacementVectorsValid = (KinParamsState)kf.ReadInt32();
            kp.WBCustomRed = kf.ReadDouble();
            kp.WBCustomGreen = kf.ReadDouble();
            kp.WBCustomBlue = kf.ReadDouble();
          }
        }
        // Normal exit after a full read; the using block has already closed the file.
        return kp;
      }
      catch
      {
        // best effort.
      }
      // Reached only after an exception. kp is a local struct, so the assignments made before the
      // failure remain in it.
      return kp;
    }

    #region Angular

    /// <summary>
    /// Each calibrated quantity follows this pattern: a value at base temperature, a user value at
    /// base temperature and a DeltaP value, stored together and written in that order. The
    /// accessors are auto-implemented; NoInlining stops the JIT from inlining them, so each get and
    /// set stays a real call.
    /// </summary>
    public double lam1AtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double lam1UserAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double lam1DeltaP
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double lam2AtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double lam2UserAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double lam2DeltaP
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double muAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double muUserAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double muDeltaP
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double epsAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double epsUserAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double epsDeltaP
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double delElAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double delElUserAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double delElDeltaP
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Validity of the 15 angular values above. It defaults to NoCal and is stored as an int right
    /// after delElDeltaP.
    /// </summary>
    public KinParamsState kinAngValid
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    #endregion

    #region Orthogonal Error Correction.

    /// <summary>
    /// First of four triples (soy, mox, ls2, ls3) that share one flag, kinOffValid; all of them
    /// default to 0.0.
    /// </summary>
    public double soyAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double soyUserAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double soyDeltaP
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double moxAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double moxUserAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double moxDeltaP
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double ls2AtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double ls2UserAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double ls2DeltaP
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double ls3AtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double ls3UserAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double ls3DeltaP
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Covers the 12 values of this region and is stored after ls3DeltaP.
    /// </summary>
    public KinParamsState kinOffValid
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    #endregion

    #region Range Parameters

    /// <summary>
    /// Range offset triple. Its base value is the only default that depends on KinParamsFamily (0.0
    /// or −10.21).
    /// </summary>
    public double rngOffAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double rngOffUserAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double rngOffDeltaP
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double rngSclAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double rngSclUserAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double rngSclDeltaP
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Covers both range triples. rngSclAtBaseTemperature defaults to 1.0, and the rest of the
    /// region to 0.0.
    /// </summary>
    public KinParamsState rangeValid
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    #endregion

    #region Incident Light Parameters

    /// <summary>
    /// The lenIdx and croIdx triples share incValid, and all six default to 0.0.
    /// </summary>
    public double lenIdxAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double lenIdxUserAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double lenIdxDeltaP
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double croIdxAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double croIdxUserAtBaseTemperature
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double croIdxDeltaP
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Closes the last triple-based group; after it, the file holds single doubles up to camValid.
    /// </summary>
    public KinParamsState incValid
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    // Angular misalignment of incident 
    public double Xi1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double Xi2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    // external alignment
    public double EXS11
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Together with EXS11, the nine EXS values are stored row by row (11, 12, 13, 21 … 33) in both
    /// the file and the defaults. The default matrix has rows (0, −1, 0), (0, 0, 1) and (−1, 0, 0).
    /// </summary>
    public double EXS12
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double EXS13
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double EXS21
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double EXS22
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double EXS23
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double EXS31
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double EXS32
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double EXS33
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    // Offsets
    public double z_1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double z_2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double z_3
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Written right after z_3; defaults to −64.5 × 0.001 = −0.0645.
    /// </summary>
    public double c_
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    #endregion

    #region Camera

    // pixel pitch of the photo diode array
    public double rX1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Both rX1 and rX2 default to 2.112 × 0.001 = 0.002112.
    /// </summary>
    public double rX2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// cP1, cP2, cQ1 and cQ2 are stored as two pairs, in that order.
    /// </summary>
    public double cP1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double cP2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double cQ1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double cQ2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    // manipulator for autosetting

    public double a1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// a1, a2, b1 and b2 all default to 0.0 and are the last doubles before camValid in the file.
    /// </summary>
    public double a2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double b1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double b2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Covers the 25 values from Xi1 to b2, as written, and is stored as an int between b2 and
    /// ZsM_1.
    /// </summary>
    public KinParamsState camValid
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    // microscope axis on sample plane
    public double ZsM_1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double ZsM_2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double ZsM_3
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// EhPI11 to EhPI22 form a 2×2 matrix stored row by row. The default rows (0.0219, −0.9998) and
    /// (0.9998, 0.0219) follow the pattern [c, −s; s, c].
    /// </summary>
    public double EhPI11
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double EhPI12
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double EhPI21
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double EhPI22
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double RP1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double RP2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    // offset vector of the camera axix on the sample plane
    public double OP1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double OP2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Last value before pinholeCamProjectionValid in the file layout; defaults to 1.
    /// </summary>
    public double Sig_Cam
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double PI11
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double PI12
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double PI21
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double PI22
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Defaults to −0.0145, the same number as the default z_3.
    /// </summary>
    public double FocLen
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double PixelSizeX
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double PixelSizeY
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Written right after Sig_Cam and before the PI matrix, even though it is declared here after
    /// PixelSizeY.
    /// </summary>
    public KinParamsState pinholeCamProjectionValid
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Two uint entries per pixel, 1920 × 1920 × 2 = 7,372,800 in all when set, and null in the
    /// defaults. Because an array is a reference inside this struct, copies of the struct share it,
    /// so a write into it through any copy affects all of them.
    /// </summary>
    public uint[] ImageDisplacementVectors
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// WriteParamsToFile keeps the caller's table only when this flag equals ValidCal; otherwise it
    /// reuses the table on disk.
    /// </summary>
    public KinParamsState ImageDisplacementVectorsValid
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// White-balance factors, defaulting to red 1.0, green 1.1 and blue 1.8. They are written after
    /// the table flag, so a file holds them only if the whole table precedes them.
    /// </summary>
    public double WBCustomRed
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double WBCustomGreen
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    public double WBCustomBlue
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    #endregion
  }
}
