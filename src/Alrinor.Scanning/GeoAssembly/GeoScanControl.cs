/*
 * Wraps an IScanControl and exposes the scanner's device operations (state, configuration, motion,
 * live images, activity groups, logs and firmware) through one class. Nearly every method passes
 * its arguments to the same-named or a similarly named call on the wrapped control and returns
 * that result unchanged, so return values and exceptions come from the control. A few methods do
 * extra work. The laser-plummet switch reads the configuration, changes one setting and writes it
 * back. The firmware upload opens the file and packages it. Some calls fix or convert an argument
 * before passing it on. The only state is the wrapped control, which the constructor sets once.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;



namespace Alrinor.Scanning.GeoAssembly
{
  public class GeoScanControl
  {
    /// <summary>
    /// Every call goes through this field, which is assigned once in the constructor and never
    /// replaced. The constructor does not check for null, so passing null only fails later, with a
    /// NullReferenceException on the first forwarded call.
    /// </summary>
    private IScanControl scanControl;

    /// <summary>
    /// Every method in this class is marked NoInlining, so the JIT never inlines it and each method
    /// keeps its own stack frame.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GeoScanControl (IScanControl scanControl)
    {
      this.scanControl = scanControl;
    }

    /// <summary>
    /// The wrapped control writes the out timeStamp, and it comes back to the caller unchanged
    /// along with the returned state.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScanControlState GetState (out Int64 timeStamp)
    {
      return( this.scanControl.GetState(out timeStamp));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Alrinor.Scanning.Control.Features GetFeatures()
    {
      return( this.scanControl.GetFeatures());
    } // end GetFeatures

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScanControlProgress GetProgress ()
    {
      return scanControl.GetProgress ();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Alrinor.Scanning.Control.SystemInfo GetSystemInfo ()
    {
      return scanControl.GetSystemInfo ();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public WifiConfiguration GetWifiConfiguration ()
    {
      return scanControl.GetWifiConfiguration ();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetWifiConfiguration (WifiConfiguration wifiConfiguration)
    {
      scanControl.SetWifiConfiguration (wifiConfiguration);
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public BluetoothConfiguration GetBluetoothConfiguration ()
    {
      return scanControl.GetBluetoothConfiguration ();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetBluetoothConfiguration (BluetoothConfiguration bluetoothConfiguration)
    {
      scanControl.SetBluetoothConfiguration (bluetoothConfiguration);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetBluetoothDeviceAddress()
    {
      return scanControl.GetBluetoothDeviceAddress();
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetBluetoothVersionInformation()
    {
      return scanControl.GetBluetoothVersionInformation();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PowerOptionConfiguration GetPowerOptionConfiguration ()
    {
      return scanControl.GetPowerOptionConfiguration ();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetPowerOptionConfiguration (PowerOptionConfiguration powerOptionConfiguration)
    {
      scanControl.SetPowerOptionConfiguration (powerOptionConfiguration);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PowerInfo GetPowerInfo ()
    {
      return scanControl.GetPowerInfo ();
    }

    /// <summary>
    /// Although the public name differs, this calls GetDetailedFaultedState on the wrapped control.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DetailedFaultedState GetSensorState()
    {
      return scanControl.GetDetailedFaultedState();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScannerConfiguration GetConfiguration ()
    {
      return scanControl.GetConfiguration ();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetConfiguration(ScannerConfiguration configuration)
    {
      scanControl.SetConfiguration(configuration);
    }

    /// <summary>
    /// Builds a new ScannerConfiguration from the current one, changes only LaserPlummetOn, and
    /// writes the whole object back. Every other setting is sent exactly as GetConfiguration
    /// returned it at the start of this call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLevelLaserPlummetViewModelActive (bool activate)
    {
      ScannerConfiguration configuration = new ScannerConfiguration(scanControl.GetConfiguration());
      configuration.LaserPlummetOn = activate;
      scanControl.SetConfiguration(configuration);
    }
      
    [MethodImpl(MethodImplOptions.NoInlining)]
    void  DoNotMPDeleteThis () { }

    /// <summary>
    /// Reads the current laser direction and returns only the Az value of its first tuple element.
    /// The rest of that result is dropped.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public double GetCurrentAz ()
    {
      return scanControl.GetCurrentLaserDirection().Item1.Az;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Tilt GetTilt ()
    {
      return scanControl.GetTilt ();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Direction PixelToLaserDirection(Direction imageCenter, Face imageFace, double imageRotation, double imageZoom, Double x, Double y)
    {
      return(scanControl.PixelToLaserDirection(imageCenter, imageFace, imageRotation, imageZoom, x, y));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Direction PixelToCameraDirection(Direction imageCenter, Face imageFace, double imageRotation, double imageZoom, Double x, Double y)
    {
      return(scanControl.PixelToCameraDirection(imageCenter, imageFace, imageRotation, imageZoom, x, y));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Setup GetCurrentSetup ()
    {
      return scanControl.GetCurrentSetup ();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetCurrentSetup(Setup setup)
    {
      scanControl.SetCurrentSetup(setup);
    }

    /// <summary>
    /// The nullable TimeSpan from the wrapped control is returned as it is, including null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public TimeSpan? GetEstimatedTime(Activity activity)
    {
      return scanControl.GetEstimatedTime(activity);
    }
      
    /// <summary>
    /// Takes the scan store as a string URI, while ExecuteActivityGroup takes a
    /// ScanStoreConnection. In both, the returned Guid comes straight from the control.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Guid DoActivityGroup(ActivityGroup activityGroup, string scanStoreUri) 
    {
      return scanControl.DoActivityGroup(activityGroup, scanStoreUri);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Guid ExecuteActivityGroup(ActivityGroup activityGroup, ScanStoreConnection scanStoreConnection)
    {
      return(scanControl.ExecuteActivityGroup(activityGroup, scanStoreConnection));
    }

    /// <summary>
    /// The dictionary is the control's own return value, keyed by Guid, and is returned without
    /// being copied here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Dictionary<Guid, Result> GetLastResults ()
    {
      return scanControl.GetLastResults();
    }
      
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Cancel ()
    {
      scanControl.Cancel ();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Suspend()
    {
      scanControl.Suspend();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Resume()
    {
      scanControl.Resume();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MoveToHome(Boolean laserFirinOn)
    {
      scanControl.MoveToHome(laserFirinOn);
    }

    /// <summary>
    /// This overload always passes Face.Face1, so a caller cannot choose the face through it. The
    /// (double, Face) overload takes the face explicitly.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MoveCamera(Direction position)
    {
      scanControl.MoveCamera(position, Face.Face1);
    }
      
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MoveCamera(double el, Face face)
    {
      scanControl.MoveCamera(el,face);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Rotate(double azVelocity, double elVelocity)
    {
      scanControl.Rotate(azVelocity, elVelocity);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StopRotate()
    {
      scanControl.StopRotate();
    }

    /// <summary>
    /// zoom is converted with an explicit Int32 cast, which truncates toward zero. For example, 2.7
    /// becomes 2 and 0.9 becomes 0 before the control sees it. The other arguments pass through
    /// unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public LiveImage GetLiveImage (Int64 timeStamp, Int32 exposureTime, double zoom, ImageWhiteBalance whiteBalance)
    {
      return( scanControl.GetLiveImage(timeStamp, exposureTime, (Int32)zoom, whiteBalance));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CalibrateTouch()
    {
      scanControl.CalibrateTouch();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ConfirmTouchCalibration()
    {
    }
      
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShutDown()
    {
      scanControl.ShutDown();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Restart()
    {
      scanControl.Restart();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public String ReadSensorBoardLog()
    {
      return(scanControl.ReadSensorBoardLog());
    }

    /// <summary>
    /// Each LogFileInfo in this read-only collection can be passed to GetLogStream to open that
    /// log.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ReadOnlyCollection<LogFileInfo> GetLogFileInfos()
    {
      return(scanControl.GetLogFileInfos());
    }
      
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Stream GetLogStream(LogFileInfo loginfo)
    {
      return(scanControl.GetLogStream(loginfo));
    }

    /// <summary>
    /// Opens the file read-only with FileMode.Open, so a missing path throws before anything
    /// reaches the control. The using block disposes the stream as soon as the wrapped
    /// UploadFirmwareFile returns, so the control has to finish reading FileByteStream within that
    /// call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UploadFirmwareFile(String _firmwareFilePath)
    {
      using( FileStream fs = new FileStream(_firmwareFilePath, FileMode.Open, FileAccess.Read) )
      {
        UploadFirmwareObject uo = new UploadFirmwareObject();
        // Only the name part of the path goes into FileName. For example, a path of
        // C:\fw\scanner.bin gives scanner.bin. Length is the file's byte count when it was opened.
        uo.FileName = Path.GetFileName(_firmwareFilePath);
        uo.Length = fs.Length;
        uo.FileByteStream = fs;
        scanControl.UploadFirmwareFile(uo);
      }
    }
      
    /// <summary>
    /// Sends only the file-name part of the path, which is the same name UploadFirmwareFile puts
    /// into FileName for that path. Both calls therefore identify the file by name alone. The bool
    /// comes straight from the control.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool UpdateScanner(String _firmwareFilePath)
    {
      return scanControl.UpdateScanner(Path.GetFileName(_firmwareFilePath));
    }
      
    /// <summary>
    /// Calls GetLastGpsPositionEx on the wrapped control, not a method with this class's name.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GpsPosition GetLastGpsPosition()
    {
      return scanControl.GetLastGpsPositionEx();
    }
  }
}
