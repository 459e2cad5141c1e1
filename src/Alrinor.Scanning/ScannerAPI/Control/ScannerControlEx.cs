using System;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.ScannerAPI.Data;
using ScanMode = Alrinor.Scanning.ScannerAPI.Data.ScanMode;

namespace Alrinor.Scanning.ScannerAPI.Control
{
  /// <summary>
  /// Custom ScannerControl implementation. This class only delegates calls to another implementation and intercepts
  /// exceptions thrown by remoting. Remote inner exceptions are checked to be a SocketException, and this exception is
  /// replaced.
  /// </summary>
  public class ScannerControlEx
    : IScannerControl
  {
    private readonly IScannerControl m_implementation;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScannerControlEx(IScannerControl implementation)
    {
      m_implementation = implementation;
    }

    /// <summary>
    /// Establishes connection within a scanner. See <see cref="!:ScannerControl.Connect(string)"/> for more information.
    /// </summary>
    /// <param name="serialNumber"> serial number of the scanner.</param>
    /// <returns>True if connection has been established or if scanner is already connected.</returns>
    /// <exception cref="T:System.Exception">Unable to connect witch specified hardware.</exception>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Connect(string serialNumber)
    {
      try
      {
        return m_implementation.Connect(serialNumber);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Shuts down the hardware. See <see cref="!:ScannerControl.ShutDown()"/> for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShutDown()
    {
      try
      {
        m_implementation.ShutDown();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Gets the scanner data. See <see cref="!:ScannerControl.ScannerData"/> for more information.
    /// </summary>
    public IScannerData ScannerData
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        try
        {
          return m_implementation.ScannerData;
        }
        catch (Exception ex)
        {
          throw OnUnhandledException(ex);
        }
      }
    }

    /// <summary>
    /// Gets the size of a project on CF in Byte. See <see cref="!:ScannerControl.GetProjectSize(string)"/> for more
    /// information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public long GetProjectSize(string projectName)
    {
      try
      {
        return m_implementation.GetProjectSize(projectName);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Gets the free disk space of the CF card in Byte. See <see cref="!:ScannerControl.GetDiskSizeFree()"/> for more
    /// information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public long GetDiskSizeFree()
    {
      try
      {
        return m_implementation.GetDiskSizeFree();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Inits the scanner with a project. See
    /// <see cref="!:ScannerControl.InitProject(Alrinor.Scanning.ScannerAPI.Data.ProjectInfo,Alrinor.Scanning.ScannerAPI.Data.IScannerData)"/> for more information.
    /// </summary>
    /// <param name="projectName">The project name.</param>
    /// <exception cref="T:System.ComponentModel.InvalidEnumArgumentException">Scanner settings do not match to scanner settings.</exception>
    /// <exception cref="T:System.Exception">Project could not be loaded.</exception>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitProject(string projectName)
    {
      try
      {
        m_implementation.InitProject(projectName);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Inits the scanner with a project. See
    /// <see cref="!:ScannerControl.InitProject(Alrinor.Scanning.ScannerAPI.Data.ProjectInfo,Alrinor.Scanning.ScannerAPI.Data.IScannerData)"/> for more information.
    /// </summary>
    /// <param name="projectName">The project name</param>
    /// <param name="scannerData">The scanner data to use.</param>
    /// <exception cref="T:System.Exception">Project could not be loaded.</exception>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitProject(string projectName, IScannerData scannerData)
    {
      try
      {
        m_implementation.InitProject(projectName, scannerData);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Checks the quality setting. See <see cref="!:ScannerControl.CheckQualitySetting(ScanResolution,ScanQuality)"/>
    /// for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScanQuality CheckQualitySetting(ScanResolution scanResolution, ScanQuality scanQuality)
    {
      try
      {
        return m_implementation.CheckQualitySetting(scanResolution, scanQuality);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Checks the resolution setting. See
    /// <see cref="!:ScannerControl.CheckResolutionSetting(ScanMode,ScanResolution)"/> for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScanResolution CheckResolutionSetting(ScanMode scanMode, ScanResolution scanResolution)
    {
      try
      {
        return m_implementation.CheckResolutionSetting(scanMode, scanResolution);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Checks the sensitivity setting. See
    /// <see cref="!:ScannerControl.CheckSensitivitySetting(ScanMode,ScanResolution,ScanSensitivity)"/> for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScanSensitivity CheckSensitivitySetting(ScanMode scanMode, ScanResolution scanResolution, ScanSensitivity scanSensitivity)
    {
      try
      {
        return m_implementation.CheckSensitivitySetting(scanMode, scanResolution, scanSensitivity);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with SmartX. See <see cref="!:ScannerControl.StartScan(double,double,double,double,ScanResolution,ScanQuality)"/>
    /// for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, ScanResolution scanResolution, ScanQuality scanQuality)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, scanResolution, scanQuality);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with SmartX. See
    /// <see cref="!:ScannerControl.StartScan(double,double,double,double,ScanResolution,ScanQuality,string)"/> for more
    /// information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, ScanResolution scanResolution, ScanQuality scanQuality, string scanDataDestination)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, scanResolution, scanQuality, scanDataDestination);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with SmartX. See
    /// <see cref="!:ScannerControl.StartScan(double,double,double,double,ScanResolution,ScanQuality,string,bool)"/> for
    /// more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, ScanResolution scanResolution, ScanQuality scanQuality, string scanDataDestination, bool doubleScan)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, scanResolution, scanQuality, scanDataDestination, doubleScan);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with SmartX. See
    /// <see cref="!:ScannerControl.StartScan(double,double,double,double,bool,double,double,ScanResolution,ScanQuality)"/>
    /// for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, bool applyRangeFilter, double minRange, double maxRange, ScanResolution scanResolution, ScanQuality scanQuality)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, applyRangeFilter, minRange, maxRange, scanResolution, scanQuality);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with SmartX. See
    /// <see cref="!:ScannerControl.StartScan(double,double,double,double,bool,double,double,ScanResolution,ScanQuality,string)"/>
    /// for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, bool applyRangeFilter, double minRange, double maxRange, ScanResolution scanResolution, ScanQuality scanQuality, string scanDataDestination)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, applyRangeFilter, minRange, maxRange, scanResolution, scanQuality, scanDataDestination);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with SmartX. See
    /// <see cref="!:ScannerControl.StartScan(double,double,double,double,bool,double,double,ScanResolution,ScanQuality,string,bool)"/>
    /// for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, bool applyRangeFilter, double minRange, double maxRange, ScanResolution scanResolution, ScanQuality scanQuality, string scanDataDestination, bool doubleScan)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, applyRangeFilter, minRange, maxRange, scanResolution, scanQuality, scanDataDestination, doubleScan);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with expert settings. See
    /// <see cref="!:ScannerControl.StartScan(double,double,double,double,ScanMode,ScanResolution,ScanSensitivity,string,bool)"/>
    /// for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, ScanMode scanMode, ScanResolution scanResolution, ScanSensitivity scanSensitivity, string scanDataDestination, bool doubleScan)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, scanMode, scanResolution, scanSensitivity, scanDataDestination, doubleScan);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with expert settings. See
    /// <see cref="!:ScannerControl.StartScan(double,double,double,double,ScanMode,ScanResolution,ScanSensitivity)"/> for
    /// more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, ScanMode scanMode, ScanResolution scanResolution, ScanSensitivity scanSensitivity)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, scanMode, scanResolution, scanSensitivity);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with expert settings. See
    /// <see cref="!:ScannerControl.StartScan(double,double,double,double,bool,double,double,ScanMode,ScanResolution,ScanSensitivity,string)"/>
    /// for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, bool applyRangeFilter, double minRange, double maxRange, ScanMode scanMode, ScanResolution scanResolution, ScanSensitivity scanSensitivity, string scanDataDestination)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, applyRangeFilter, minRange, maxRange, scanMode, scanResolution, scanSensitivity, scanDataDestination);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with expert settings. See
    /// <see cref="!:ScannerControl.StartScan(double,double,double,double,bool,double,double,ScanMode,ScanResolution,ScanSensitivity,string,bool)"/>
    /// for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, bool applyRangeFilter, double minRange, double maxRange, ScanMode scanMode, ScanResolution scanResolution, ScanSensitivity scanSensitivity, string scanDataDestination, bool doubleScan)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, applyRangeFilter, minRange, maxRange, scanMode, scanResolution, scanSensitivity, scanDataDestination, doubleScan);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with expert settings. See
    /// <see cref="!:ScannerControl.StartScan(double,double,double,double,bool,double,double,ScanMode,ScanResolution,ScanSensitivity)"/>
    /// for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, bool applyRangeFilter, double minRange, double maxRange, ScanMode scanMode, ScanResolution scanResolution, ScanSensitivity scanSensitivity)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, applyRangeFilter, minRange, maxRange, scanMode, scanResolution, scanSensitivity);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with expert settings. See
    /// <see cref="!:ScannerControl.StartScan(double,double,double,double,bool,double,double,double,ScanQuality,string,bool)"/>
    /// for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, bool applyRangeFilter, double minRange, double maxRange, double scanResolutionInMm, ScanQuality scanQuality, string scanDataDestination, bool doubleScan)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, applyRangeFilter, minRange, maxRange, scanResolutionInMm, scanQuality, scanDataDestination, doubleScan);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with expert settings. See
    /// <see cref="!:ScannerControl.StartScan(double,double,double,double,bool,double,double,ScanMode,double,ScanSensitivity,string,bool)"/>
    /// for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, bool applyRangeFilter, double minRange, double maxRange, ScanMode scanMode, double scanResolutionInMm, ScanSensitivity scanSensitivity, string scanDataDestination, bool doubleScan)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, applyRangeFilter, minRange, maxRange, scanMode, scanResolutionInMm, scanSensitivity, scanDataDestination, doubleScan);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Starts a scan with expert settings. See
    /// <see cref="!:ScannerControl.StartScan(double,double,double,double,ScanMode,ScanResolution,ScanSensitivity,string)"/>
    /// for more information.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartScan(double centerAz, double centerEl, double deltaAz, double deltaEl, ScanMode scanMode, ScanResolution scanResolution, ScanSensitivity scanSensitivity, string scanDataDestination)
    {
      try
      {
        m_implementation.StartScan(centerAz, centerEl, deltaAz, deltaEl, scanMode, scanResolution, scanSensitivity, scanDataDestination);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Stops the current scan. See <see cref="!:ScannerControl.Stop()"/> for more information.
    /// </summary>
    /// <exception cref="T:System.Exception">Stop failed.</exception>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Stop()
    {
      try
      {
        m_implementation.Stop();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Pauses the current scan. See <see cref="!:ScannerControl.Pause()"/> for more information.
    /// </summary>
    /// <exception cref="T:System.Exception">Pause failed</exception>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Pause()
    {
      try
      {
        m_implementation.Pause();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Resumes a paused scan. See <see cref="!:ScannerControl.Resume()"/> for more information.
    /// </summary>
    /// <exception cref="T:System.Exception">Resume failed.</exception>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Resume()
    {
      try
      {
        m_implementation.Resume();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Gets the state of the scanner control. See <see cref="!:ScannerControl.GetScannerState()"/> for more
    /// information.
    /// </summary>
    /// <returns>Returns the state of the scanner control</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScannerState GetScannerState()
    {
      try
      {
        return m_implementation.GetScannerState();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    /// <summary>
    /// Gets the last result. See <see cref="!:ScannerControl.GetLastScanResult()"/> for more information.
    /// </summary>
    /// <returns>Returns the last scan result</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public IScanResult GetLastScanResult()
    {
      try
      {
        return m_implementation.GetLastScanResult();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Exception OnUnhandledException(Exception ex)
    {
      Console.WriteLine("OnUnhandledException: {0}", ex.Message);
      
      if (ex is TargetInvocationException)
      {
        ex = ex.InnerException;
      }

      // Check if the inner exception is a socket exception, if it is likely not an actual exception but a connection
      // problem.
      if (ex != null && ex.InnerException is SocketException)
      {
        ex = new Exception("Connection to system lost.");
      }

      return ex;
    }

    /// <summary>
    /// Gets a IScannerInfo. The information will contain
    /// settings of the scanner control.
    /// </summary>
    /// <returns>Returns a IScannerInfo class containing the scanner control settings.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public IScannerInfo GetScannerInfo()
    {
      try
      {
        return m_implementation.GetScannerInfo();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetProgress()
    {
      try
      {
        return m_implementation.GetProgress();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartTargetScan(string targetName, string targetTypeName, FitType fitType, double targetDiameter, Data.Face face, double centerAz, double centerEl, double guessDistance)
    {
      try
      {
        m_implementation.StartTargetScan(targetName, targetTypeName, fitType, targetDiameter, face, centerAz, centerEl, guessDistance);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ITargetResult GetLastTargetResult()
    {
      try
      {
        return m_implementation.GetLastTargetResult();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartImaging(double centerAz, double centerEl, double deltaAz, double deltaEl, PictureResolution resolution, bool autoExposure, TimeSpan integrationTime, WhiteBalance whiteBalance, bool useHdr)
    {
      try
      {
        m_implementation.StartImaging(centerAz, centerEl, deltaAz, deltaEl, resolution, autoExposure, integrationTime, whiteBalance, useHdr);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IImageResult GetLastImageResult()
    {
      try
      {
        return m_implementation.GetLastImageResult();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public double GetCurrentAzimuthAngle()
    {
      try
      {
        return m_implementation.GetCurrentAzimuthAngle();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MoveToAzimuthPosition(double azimuthAngle)
    {
      try
      {
        m_implementation.MoveToAzimuthPosition(azimuthAngle);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IPowerInfo GetPowerInfo()
    {
      try
      {
        return m_implementation.GetPowerInfo();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TiltCompensation GetTiltCompensation()
    {
      try
      {
        return m_implementation.GetTiltCompensation();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetTiltCompensation(TiltCompensation tiltCompensation)
    {
      try
      {
        m_implementation.SetTiltCompensation(tiltCompensation);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool GetCancelScanWhenTiltOutOfRange()
    {
      try
      {
        return m_implementation.GetCancelScanWhenTiltOutOfRange();
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetCancelScanWhenTiltOutOfRange(bool value)
    {
      try
      {
        m_implementation.SetCancelScanWhenTiltOutOfRange(value);
      }
      catch (Exception ex)
      {
        throw OnUnhandledException(ex);
      }
    }
  }
}
