/*
 * Wraps another IPointKinModule so that several threads can share one kinematic module, forwarding
 * each member to the wrapped instance. Most forwarded calls run under one ReaderWriterLockSlim.
 * Members that change the module take the write lock: the correction and camera parameter setters,
 * ChangeTemperature, ChangeTilt, and adding or removing event handlers. The transforms, image
 * operations and getters take the read lock, so they can run in parallel with each other but never
 * overlap a change. Clone wraps a copy of the inner module in a new wrapper, which has its own
 * lock.
 */
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Mathematics;
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Alrinor.Scanning.P20.Kinematic
{
  /// <summary>
  /// Calls to this class are thread safe.
  /// Reader calls do not block each other, but each call blocks writer calls.
  /// Writer calls block each other and reader calls as well.
  /// If you have performance problems consider using different approaches, e.g.
  ///   - reference counting using Thread.VolatileRead and Thread.VolatileWrite
  ///   - separate copies of kin modules for any thread using it
  /// </summary>
  public class P20KinModuleThreadSafe : IPointKinModule
  {
    /// <summary>
    /// The wrapped module that does all the real work. The reference is stored as given, so calls
    /// made directly on that same instance elsewhere do not take this wrapper's lock.
    /// </summary>
    private readonly IPointKinModule myParameters;
    /// <summary>
    /// One lock guards every locked member of this wrapper. With recursion support, a thread that
    /// already holds the write lock can enter it again or take the read lock. That matters if a
    /// handler raised during a change calls back into this wrapper on the same thread. A thread
    /// that holds only the read lock still cannot take the write lock.
    /// </summary>
    private readonly ReaderWriterLockSlim myLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public P20KinModuleThreadSafe(IPointKinModule implemenation)
    {
      // No null check is made here; a null module only fails once a member is called.
      myParameters = implemenation;
    }

    /// <summary>
    /// Builds a wrapper around a clone of the other wrapper's module, so the two wrappers share
    /// neither module state nor lock.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private P20KinModuleThreadSafe(P20KinModuleThreadSafe other)
      : this(other.myParameters.Clone())
    {
    }

    /// <summary>
    /// Handlers are stored on the wrapped module, and subscribing changes its delegate list. The
    /// write lock keeps that change from overlapping readers or other writers.
    /// </summary>
    public event Action KinParamsChanged
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      add
      {
        try
        {
          // The lock is entered inside the try, so the finally releases it even if the forwarded
          // call throws.
          myLock.EnterWriteLock();
          myParameters.KinParamsChanged += value;
        }
        finally
        {
          myLock.ExitWriteLock();
        }
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      remove
      {
        try
        {
          myLock.EnterWriteLock();
          myParameters.KinParamsChanged -= value;
        }
        finally
        {
          myLock.ExitWriteLock();
        }
      }
    }

    /// <summary>
    /// The getter returns whatever the wrapped module hands back. After the read lock is released,
    /// the returned object is not protected by this lock.
    /// </summary>
    public KinParams CorrectionParameters
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        try
        {
          myLock.EnterReadLock();
          return myParameters.CorrectionParameters;
        }
        finally
        {
          myLock.ExitReadLock();
        }
      }
      // The write lock waits until every read call in progress has finished. No transform can
      // therefore run while the parameters are half replaced.
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        try
        {
          myLock.EnterWriteLock();
          myParameters.CorrectionParameters = value;
        }
        finally
        {
          myLock.ExitWriteLock();
        }
      }
    }

    /// <summary>
    /// Reads and replaces the camera parameter collection under the same read and write split as
    /// CorrectionParameters.
    /// </summary>
    public ExtCamParamsCollection ExtCamParams
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        try
        {
          myLock.EnterReadLock();
          return myParameters.ExtCamParams;
        }
        finally
        {
          myLock.ExitReadLock();
        }
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        try
        {
          myLock.EnterWriteLock();
          myParameters.ExtCamParams = value;
        }
        finally
        {
          myLock.ExitWriteLock();
        }
      }
    }

    /// <summary>
    /// A temperature change alters the parameters that every transform reads, so it takes the
    /// exclusive write lock. Any handlers the wrapped module raises during this call run while that
    /// lock is held.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ChangeTemperature(Temperature temperature)
    {
      try
      {
        myLock.EnterWriteLock();
        myParameters.ChangeTemperature(temperature);
      }
      finally
      {
        myLock.ExitWriteLock();
      }
    }

    /// <summary>
    /// Subscribing and unsubscribing take the write lock for the same reason as KinParamsChanged.
    /// </summary>
    public event Action TemperatureChanged
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      add
      {
        try
        {
          myLock.EnterWriteLock();
          myParameters.TemperatureChanged += value;
        }
        finally
        {
          myLock.ExitWriteLock();
        }
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      remove
      {
        try
        {
          myLock.EnterWriteLock();
          myParameters.TemperatureChanged -= value;
        }
        finally
        {
          myLock.ExitWriteLock();
        }
      }
    }

    /// <summary>
    /// A tilt change is exclusive in the same way as a temperature change, so readers never see a
    /// mix of old and new tilt state.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ChangeTilt(Tilt tilt)
    {
      try
      {
        myLock.EnterWriteLock();
        myParameters.ChangeTilt(tilt);
      }
      finally
      {
        myLock.ExitWriteLock();
      }
    }

    /// <summary>
    /// Image operations take only the read lock, so several images can be processed at once. A long
    /// image call holds that read lock throughout, and pending writers wait for it to finish.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ImageDebayeringAndRectification(Texture correctedImage, Texture uncorrectedImage, bool withDistortionCorrection)
    {
      try
      {
        myLock.EnterReadLock();
        myParameters.ImageDebayeringAndRectification(correctedImage, uncorrectedImage, withDistortionCorrection);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ImageColorCorrection(Texture correctedImage, Texture uncorrectedImage, Matrix colorCorrection)
    {
      try
      {
        myLock.EnterReadLock();
        myParameters.ImageColorCorrection(correctedImage, uncorrectedImage, colorCorrection);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    /// <summary>
    /// Reads all values in one call under a single read lock, so they all come from the same
    /// parameter state. Separate property reads could straddle a change.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Tuple<double, double, double, Tilt, double> GetAllParameters()
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.GetAllParameters();
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    /// <summary>
    /// Read-only property. It has a getter only, so only the read lock is ever taken here.
    /// </summary>
    public Angle DeltaElevation
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        try
        {
          myLock.EnterReadLock();
          return myParameters.DeltaElevation;
        }
        finally
        {
          myLock.ExitReadLock();
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Tilt CorrectTilt(Angle tiltIndexLength, Angle tiltIndexCross, Tilt rawTilt)
    {
      return myParameters.CorrectTilt(tiltIndexLength, tiltIndexCross, rawTilt);
    }

    /// <summary>
    /// The forward and backward transforms from here on all follow the same pattern: read lock, one
    /// delegated call, release in finally. A chain of them, such as OriForward followed by
    /// KinLaserForward, is not atomic as a whole, so a writer may run between the steps.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public OriVector OriForward(Angle azRaw, Angle elRaw, Distance rgRaw)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.OriForward(azRaw, elRaw, rgRaw);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Tuple<SensorVector, Face> KinLaserForward(OriVector oriVector)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.KinLaserForward(oriVector);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SensorVector TiltForward(SensorVector sensorVectorBFrame)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.TiltForward(sensorVectorBFrame);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SensorVector TiltBackward(SensorVector sensorVectorGFrame)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.TiltBackward(sensorVectorGFrame);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    /// <summary>
    /// Two overloads share this name: one maps a vector, the other a direction. Each holds the read
    /// lock only for its own call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public OriVector KinLaserBackward(SensorVector sensorVectorBFrame, Face face)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.KinLaserBackward(sensorVectorBFrame, face);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public OriDirection KinLaserBackward(SensorDirection sensorDirectionBFrame, Face face)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.KinLaserBackward(sensorDirectionBFrame, face);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Tuple<double, double, double> OriBackward(OriVector oriVector, Face face)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.OriBackward(oriVector, face);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Tuple<SensorDirection, Face> LaserAndTiltForward(OriDirection oriDirection)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.LaserAndTiltForward(oriDirection);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Tuple<SensorVector, Face> LaserAndTiltForward(OriVector oriVector)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.LaserAndTiltForward(oriVector);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public OriDirection LaserAndTiltBackward(SensorDirection direction, Face face)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.LaserAndTiltBackward(direction, face);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public OriVector LaserAndTiltBackward(SensorVector sensorVector, Face face)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.LaserAndTiltBackward(sensorVector, face);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Tuple<SensorDirection, Face> CameraAndTiltForward(OriDirection oriDirection)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.CameraAndTiltForward(oriDirection);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Tuple<SensorVector, Face> CameraAndTiltForward(OriVector oriVector)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.CameraAndTiltForward(oriVector);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public OriDirection CameraAndTiltBackward(SensorDirection direction, Face face)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.CameraAndTiltBackward(direction, face);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public OriVector CameraAndTiltBackward(SensorVector sensorVector, Face face)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.CameraAndTiltBackward(sensorVector, face);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    /// <summary>
    /// The returned array is produced while the read lock is held. Once the method returns, the
    /// lock no longer covers that array.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImagePosition[] GetImagePositions(SensorWindow window)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.GetImagePositions(window);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SensorDirection PixelToCameraDirection(SensorDirection imageCenter, Face imageFace, double imageRotation, double imageZoom, double x, double y)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.PixelToCameraDirection(imageCenter, imageFace, imageRotation, imageZoom, x, y);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SensorDirection PixelToLaserDirection(SensorDirection imageCenter, Face imageFace, double imageRotation, double imageZoom, double x, double y)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.PixelToLaserDirection(imageCenter, imageFace, imageRotation, imageZoom, x, y);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    /// <summary>
    /// Both out values are assigned by the wrapped call while the read lock is held.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LaserDirectionToPixel(SensorDirection laserDirection, SensorDirection imageCenter, Face imageFace, double imageRotation, double imageZoom, out double x, out double y)
    {
      try
      {
        myLock.EnterReadLock();
        myParameters.LaserDirectionToPixel(laserDirection, imageCenter, imageFace, imageRotation, imageZoom, out x, out y);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    /// <summary>
    /// Builds the pinhole orientation for the given image center, face and size from the parameter
    /// state seen under the read lock.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Tuple<ExteriorOrientation, InteriorOrientation> CameraPinholeModel(SensorDirection imageCenter, Face imageFace, int imageWidth, int imageHeight)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.CameraPinholeModel(imageCenter, imageFace, imageWidth, imageHeight);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ExtCamFisheyeImageOrientation ExtCameraFisheyeModel(OriDirection laserOriDirection, ExtCamParams extCamParams)
    {
      try
      {
        myLock.EnterReadLock();
        return myParameters.ExtCameraFisheyeModel(laserOriDirection, extCamParams);
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }

    /// <summary>
    /// The read lock means a copy is never taken while a writer is changing the module. The result
    /// is a new wrapper with its own lock. Threads that each use a separate clone therefore do not
    /// contend with each other.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public IPointKinModule Clone()
    {
      try
      {
        myLock.EnterReadLock();
        return new P20KinModuleThreadSafe(myParameters.Clone());
      }
      finally
      {
        myLock.ExitReadLock();
      }
    }
  }
}
