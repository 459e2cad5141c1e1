/*
 * Wraps native routines that process scanner lines: they decode the raw sensor stream, adjust
 * intensity, apply forward kinematics with tilt correction, convert Cartesian to polar
 * coordinates, filter ranges by trace and by limits, and compress lines in several formats. Each
 * instance holds four native object pointers, one per stage, and each instance method passes the
 * pointer for its stage to the native routine. Decoding and compression are static and use no
 * instance state. Calibration values from the correction parameters and the tilt matrix are
 * narrowed to float and written into the kinematic object. Dispose releases each non-null native
 * object once and clears its pointer.
 */
using System;

using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning;
using System.Security;


namespace Alrinor.Scanning.P20.Kinematic
{
   public partial class RayStreamingKinematic : IDisposable
   {

      /// <summary>
      /// Native object shared by LaserForwardAndTiltCorrection, Cartesian2Polar, UpdateTemperature
      /// and UpdateTilt; the last two write calibration values into it.
      /// </summary>
      private unsafe RayStreamingKinematicImpl* pKinAndTiltCorrectionImpl;
      /// <summary>
      /// Used only by TraceRangeFilter.
      /// </summary>
      private unsafe RangeTraceFilterImpl* pTraceRangeFilterImpl;
      /// <summary>
      /// Used only by LimiterRangeFilter.
      /// </summary>
      private unsafe RangeLimiterFilterImpl* pLimiterRangeFilterImpl;
      /// <summary>
      /// Used only by AdjustIntensity; the static DecodeSensorStreamBody does not touch it.
      /// </summary>
      private unsafe SensorStreamDecoderImpl* pSensorStreamDecoderImpl;
      /// <summary>
      /// Supplies the eight calibration values that UpdateTemperature sends to the kinematic
      /// object.
      /// </summary>
      private KinematicsCorrectionParameters _correctionParameters;
      /// <summary>
      /// Its MatrixB2G supplies the nine rotation entries that UpdateTilt sends.
      /// </summary>
      private RayPointTiltCorrection _tiltCorrection;

      
      public KinematicsCorrectionParameters CorrectionParameters
      {
         get { return _correctionParameters; }
      }

      public RayPointTiltCorrection TiltModule
      {
         get { return _tiltCorrection; }
      }

      /// <summary>
      /// Static and constant: every read returns 65536, whatever the instance.
      /// </summary>
      public static int KinBufferElements
      {
         get { return 65536; }
      }
      
      /// <summary>
      /// Works only on the caller's two buffers, with no instance state, so it can be called
      /// without constructing this class.
      /// </summary>
      public unsafe static void DecodeSensorStreamBody(int numberOfElevations, int numberOfReturns, byte* rawBuffer, float* decodedBuffer)
      {
         RayStreamingKinematicImpl_DecodeSensorStreamBody(numberOfElevations, numberOfReturns, rawBuffer, decodedBuffer);
      }

      public unsafe void AdjustIntensity(int pointsInLine, float* unadjustedIntensity, float* adjustedIntensity)
      {

         // Passes the decoder pointer, which Dispose sets to null.
         RayStreamingKinematicImpl_AdjustIntensity(pSensorStreamDecoderImpl, pointsInLine, unadjustedIntensity, adjustedIntensity);

      }


      /// <summary>
      /// Returns the pointer the native routine returns. Only this variant and
      /// CompressLineBodyLongRange take detailedInvalidPoints; the HighRes variants have no such
      /// flag.
      /// </summary>
      public unsafe static byte* CompressLineBody(int numberOfElevations, int numberOfReturns, bool detailedInvalidPoints,
                                                  float* uncompressedAzimuth, float* uncompressedElevation, float* uncompressedRange,
                                                  float* uncompressedIntensity, uint* pointStatus, uint* pointStatusExt, byte* compressedBuffer)
      {
         return RayStreamingKinematicImpl_CompressLineBody(numberOfElevations, numberOfReturns, detailedInvalidPoints, uncompressedAzimuth, uncompressedElevation, uncompressedRange, uncompressedIntensity, pointStatus, pointStatusExt, compressedBuffer);
      }

      public unsafe static byte* CompressLineBodyHighRes(int numberOfElevations, int numberOfReturns,
                                                         float* uncompressedAzimuth, float* uncompressedElevation, float* uncompressedRange,
                                                         float* uncompressedIntensity, uint* pointStatus, uint* pointStatusExt, byte* compressedBuffer)
      {
         return RayStreamingKinematicImpl_CompressLineBodyHighRes(numberOfElevations, numberOfReturns, uncompressedAzimuth, uncompressedElevation, uncompressedRange, uncompressedIntensity, pointStatus, pointStatusExt, compressedBuffer);
      }

      public unsafe void LaserForwardAndTiltCorrection(int pointsInLine, float* uncorrectedBuffer, float* correctedBuffer)
      {
         RayStreamingKinematicImpl_LaserForwardAndTiltCorrection(pKinAndTiltCorrectionImpl, pointsInLine, uncorrectedBuffer, correctedBuffer);
      }

      public unsafe void Cartesian2Polar(int pointsInLine, float* correctedBuffer)
      {
         // The same buffer is passed as both input and output, so the polar values overwrite the
         // Cartesian ones in place.
         RayStreamingKinematicImpl_Cartesian2Polar(pKinAndTiltCorrectionImpl, pointsInLine, correctedBuffer, correctedBuffer);
      }

      public unsafe void TraceRangeFilter(int pointsInLine, QualityType qualityType, float* rawLineAbove, float* rawLineAt,
                                          float* rawLineBelow, float* filteredLineAt)
      {
         // Index of the threshold profile the native filter uses, from 0 to 11.
         int conditionalTable;

         // Modes with the same suffix share a profile, e.g. Combi500L19, Stack500L19, ShortRange25
         // and Surveying25 all map to 7, and Volcano50 maps to 11.
         switch (qualityType)
         {
            case QualityType.Standard:
               conditionalTable = 0;
               break;
            case QualityType.Macro:
               conditionalTable = 1;
               break;
            case QualityType.Wide:
               conditionalTable = 2;
               break;
            case QualityType.Fog:
               conditionalTable = 3;
               break;
            case QualityType.Reflective:
               conditionalTable = 4;
               break;
            case QualityType.ShT:
               conditionalTable = 5;
               break;
            case QualityType.Stack500L11:
            case QualityType.Combi500L11:
            case QualityType.ShortRange20:
            case QualityType.Surveying20:
               conditionalTable = 6;
               break;
            case QualityType.Stack500L19:
            case QualityType.Combi500L19:
            case QualityType.ShortRange25:
            case QualityType.Surveying25:
               conditionalTable = 7;
               break;
            case QualityType.Stack500L28:
            case QualityType.Combi500L28:
            case QualityType.ShortRange50:
            case QualityType.Surveying50:
               conditionalTable = 8;
               break;
            case QualityType.Stack300L11:
            case QualityType.Combi300L11:
            case QualityType.LongRange20:
            case QualityType.Volcano20:
               conditionalTable = 9;
               break;
            case QualityType.Stack300L19:
            case QualityType.Combi300L19:
            case QualityType.LongRange25:
            case QualityType.Volcano25:
               conditionalTable = 10;
               break;
            case QualityType.Stack300L28:
            case QualityType.Combi300L28:
            case QualityType.LongRange50:
            case QualityType.Volcano50:
               conditionalTable = 11;
               break;
            default:
               // Modes not listed throw here, before any native call, so the filter never sees an
               // index outside 0 to 11.
               throw new Exception("No range trace filter threshold profile for this WFD mode");
         }

         // The three neighbouring raw lines are read and only filteredLineAt is written.
         RayStreamingKinematicImpl_RangeTraceFilter(pTraceRangeFilterImpl, pointsInLine, conditionalTable, rawLineAbove, rawLineAt, rawLineBelow, filteredLineAt);

      }

      public unsafe void LimiterRangeFilter(int pointsInLine, float* range, float* intensity, float minRange, float maxRange)
      {
         // The bounds are passed straight through; no check is made here that minRange is below
         // maxRange.
         RayStreamingKinematicImpl_LimiterRangeFilter(pLimiterRangeFilterImpl, pointsInLine, range, intensity, minRange, maxRange);
      }

      public unsafe static byte* CompressLineBodyLongRange(int numberOfElevations, int numberOfReturns, bool detailedInvalidPoints,
                                                           float* uncompressedAzimuth, float* uncompressedElevation, float* uncompressedRange,
                                                           float* uncompressedIntensity, uint* pointStatus, uint* pointStatusExt, byte* compressedBuffer)
      {
         return RayStreamingKinematicImpl_CompressLineBodyLongRange(numberOfElevations, numberOfReturns, detailedInvalidPoints,
                                                           uncompressedAzimuth, uncompressedElevation, uncompressedRange,
                                                           uncompressedIntensity, pointStatus, pointStatusExt, compressedBuffer);
      }

      public unsafe static byte* CompressLineBodyHighResLongRange(int numberOfElevations, int numberOfReturns,
                                                                  float* uncompressedAzimuth, float* uncompressedElevation, float* uncompressedRange,
                                                                  float* uncompressedIntensity, uint* pointStatus, uint* pointStatusExt, byte* compressedBuffer)
      {
         return RayStreamingKinematicImpl_CompressLineBodyHighResLongRange(numberOfElevations, numberOfReturns,
                                                                           uncompressedAzimuth, uncompressedElevation, uncompressedRange,
                                                                           uncompressedIntensity, pointStatus, pointStatusExt, compressedBuffer);
      }

      private unsafe void UpdateTemperature()
      {
         // May cause loss of precision!
         RayStreamingKinematicImpl_UpdateTemperature(pKinAndTiltCorrectionImpl, (float)_correctionParameters.Lam1, (float)_correctionParameters.Lam2,
                                              (float)_correctionParameters.Mu, (float)_correctionParameters.Eps, (float)_correctionParameters.Soy,
                                              (float)_correctionParameters.Mox, (float)_correctionParameters.LS2, (float)_correctionParameters.LS3);
      }

      private unsafe void UpdateTilt()
      {

         

         // All nine entries come from this one read of MatrixB2G. Indices run 1 to 3 and are sent
         // row by row, from [1,1] to [3,3].
         Matrix matrix_tilt = _tiltCorrection.MatrixB2G;
         // May cause loss of precision!

         RayStreamingKinematicImpl_UpdateTilt(pKinAndTiltCorrectionImpl, (float)matrix_tilt[1, 1], (float)matrix_tilt[1, 2],
                                              (float)matrix_tilt[1, 3], (float)matrix_tilt[2, 1], (float)matrix_tilt[2, 2],
                                              (float)matrix_tilt[2, 3], (float)matrix_tilt[3, 1], (float)matrix_tilt[3, 2],
                                              (float)matrix_tilt[3, 3]);
      }

      /// <summary>
      /// Native objects are released only when the argument is true; with false the method does
      /// nothing.
      /// </summary>
      protected virtual unsafe void Dispose(bool disposeManagedResources)
      {

         if (disposeManagedResources == true)
         {
            if (pKinAndTiltCorrectionImpl != null)
            {
               // The native destructor runs before delete, so the object is torn down while its
               // memory still exists.
               RayStreamingKinematicImpl_Destructor(pKinAndTiltCorrectionImpl);
               delete(pKinAndTiltCorrectionImpl);
            }
            // The pointer is cleared whether or not it was set, so a second Dispose finds null and
            // skips this object.
            pKinAndTiltCorrectionImpl = null;

            if (pTraceRangeFilterImpl != null)
            {
               RayStreamingKinematicImpl_TraceRangeDestructor(pTraceRangeFilterImpl);
               delete(pTraceRangeFilterImpl);
            }
            pTraceRangeFilterImpl = null;

            if (pLimiterRangeFilterImpl != null)
            {
               RayStreamingKinematicImpl_LimiterRangeDestructor(pLimiterRangeFilterImpl);
               delete(pLimiterRangeFilterImpl);
            }
            pLimiterRangeFilterImpl = null;

            if (pSensorStreamDecoderImpl != null)
            {
               RayStreamingKinematicImpl_SensorStreamDecoderDestructor(pSensorStreamDecoderImpl);
               delete(pSensorStreamDecoderImpl);
            }
            pSensorStreamDecoderImpl = null;
         }

      }

      public void Dispose()
      {
         Dispose(true);
         // Cleanup has already run here, so the finalizer is not needed.
         GC.SuppressFinalize(this);
      }


   }
}
