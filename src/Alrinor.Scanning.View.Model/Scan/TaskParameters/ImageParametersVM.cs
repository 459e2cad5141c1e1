/*
 * Backs an imaging-parameters panel: it exposes one ScanParameter's camera, exposure,
 * white-balance and resolution settings as bindable properties, and stores edits straight into
 * that object. A ConnectedExternalCamera in Environment decides on each access whether reads and
 * writes go to the external or the internal CameraSetting. The constructor subscribes to
 * Context.ConfigurationSaved and OnPopPanel unsubscribes, so those two calls must stay paired.
 * Setters that replace a camera setting funnel through OnPropertyChangedImagingTab, which
 * refreshes every dependent binding at once. The exposure check and the white-balance panel write
 * their results back through the same properties, and the exposure check also saves them as the
 * defaults.
 */
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Alrinor.Scanning.View.Model.Scan.TaskParameters
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    #region Class ImageParametersVM


    /// <summary>
    /// Base for panels that edit one ScanParameter; derived classes decide whether the estimated
    /// imaging time is shown.
    /// </summary>
    public abstract class ImageParametersVM : ViewModelBase
    {
        public abstract bool ShowImgEstimatedTime {get;}

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ImageParametersVM(IViewContext context, ScanParameter scanParameter)
            : base(context)
        {
            // The given object is held and edited in place rather than copied here, so the caller
            // sees every change.
            LocalScanParameter = scanParameter;
            Context.ConfigurationSaved += OnConfigurationSaved;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            // Pairs with the subscription in the constructor; without it the context keeps this
            // panel alive and keeps replacing its parameters after it is gone.
            Context.ConfigurationSaved -= OnConfigurationSaved;
        }

        #region Properties - Imaging

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnConfigurationSaved(object sender, EventArgs e)
        {
            // Replaces the edited object with DefaultScanParameters.CloneT(); no change
            // notifications are raised here, so bindings keep their old values until another
            // refresh.
            LocalScanParameter = DefaultScanParameters.CloneT();
        }

        public ScanParameter LocalScanParameter { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public ImageExposureType ImageExposureType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ActiveCameraSetting.ExposureType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (!UseExtCamera)
                {
                    // With an external camera the type is not written at all; only the
                    // notifications below fire, which resets the bound control to the unchanged
                    // value.
                    CameraSettingInternal = CameraSettingInternal.SetType(value);
                    // Runs after SetType so the rebuilt setting keeps Manual. The getter truncates
                    // to whole milliseconds, so 0.6 ms reads as 0 and is raised to 1 ms by the
                    // clamping setter.
                    if (value == ImageExposureType.Manual && ExposureTimeInMilliSeconds < 1) ExposureTimeInMilliSeconds = 1;
                }

                OnPropertyChanged(nameof(ImageExposureType));
                OnPropertyChanged(nameof(ManualExposure));
            }
        }

        public bool ManualExposure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ImageExposureType == ImageExposureType.Manual; }
        }

        public ImagingMode HDRImaging
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (UseExtCamera ? CameraSettingExternal : CameraSettingInternal).ImagingMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (UseExtCamera)
                {
                    CameraSettingExternal = CameraSettingExternal.SetImagingMode(value);
                }
                else
                {
                    CameraSettingInternal = CameraSettingInternal.SetImagingMode(value);
                }
                // Switching modes can leave a 1920 resolution that is no longer offered, so it
                // falls back to 960.
                if (ImageResolution == ImageResolution.ImageResolution1920 && !HasImageResolution1920)
                {
                    ImageResolution = ImageResolution.ImageResolution960;
                }

                OnPropertyChanged(nameof(HDRImaging));
                OnPropertyChanged(nameof(HasImageResolution1920));
            }
        }

        public CameraSetting CameraSettingExternal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return LocalScanParameter.CameraSettingExternal; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Equality check keeps repeated writes of the same setting from re-raising the
                // whole tab's notifications.
                if (!LocalScanParameter.CameraSettingExternal.Equals(value))
                {
                    LocalScanParameter.CameraSettingExternal = value;
                    OnPropertyChangedImagingTab();
                }

            }
        }

        public CameraSetting CameraSettingInternal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return LocalScanParameter.CameraSettingInternal; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (!LocalScanParameter.CameraSettingInternal.Equals(value))
                {
                    LocalScanParameter.CameraSettingInternal = value;
                    OnPropertyChangedImagingTab();
                }
            }
        }

        public bool UseExtCamera
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Environment.ConnectedExternalCamera != null ; }
        }

        public CameraSetting ActiveCameraSetting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return UseExtCamera ? CameraSettingExternal : CameraSettingInternal; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Routed through the specific setters so their equality check and notifications
                // apply.
                if (UseExtCamera)
                {
                    CameraSettingExternal = value;
                }
                else
                {
                    CameraSettingInternal = value;
                }
            }
        }

        public float ExposureTimeInMilliSeconds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (int)ActiveCameraSetting.ExposureTime.TotalMilliseconds; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Zero or negative means automatic exposure with zero time. A positive value keeps
                // the current exposure type and is clamped by Check: 0.4 turns into 1 ms, and
                // anything above the active camera's maximum turns into that maximum. Imaging mode
                // and face are carried over unchanged.
                ActiveCameraSetting = value <= 0 ? new CameraSetting(TimeSpan.Zero, ImageExposureType.Automatic, ActiveCameraSetting.ImagingMode, ActiveCameraSetting.Face)
                    : new CameraSetting(Check(TimeSpan.FromMilliseconds(value), UseExtCamera), ActiveCameraSetting.ExposureType, ActiveCameraSetting.ImagingMode, ActiveCameraSetting.Face);
            }
        }

        public ImageWhiteBalance ImageWhiteBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return LocalScanParameter.ImageWhiteBalance; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Early return avoids a notification when nothing changed.
                if (LocalScanParameter.ImageWhiteBalance == value) return;
                LocalScanParameter.ImageWhiteBalance = value;
                OnPropertyChanged(nameof(ImageWhiteBalance));
            }
        }

        public bool HasImageResolution1920
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        public ImageResolution ImageResolution
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return LocalScanParameter.ImageResolution; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Same no-change guard as white balance, so the fallback in HDRImaging only
                // notifies when it actually changes the value.
                if (LocalScanParameter.ImageResolution == value) return;
                LocalScanParameter.ImageResolution = value; 
                OnPropertyChanged(nameof(ImageResolution));
            }
        }

        /// <summary>
        /// Read-only views of the two settings, regardless of which camera is active.
        /// </summary>
        public CameraSetting CameraSettingInt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return LocalScanParameter.CameraSettingInternal; }
        }

        public CameraSetting CameraSettingExt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return LocalScanParameter.CameraSettingExternal; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanCheckExposure()
        {
            // Allowed with the internal camera, or with an external camera set to manual exposure,
            // and only while the scanner reports SensorReady with no error.
            return (!UseExtCamera || ManualExposure) && ScannerState.CheckFlagAndNoError(ScanControlState.SensorReady);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCheckExposure()
        {
            // Re-checks the guard because the method can be invoked without going through
            // OnCanCheckExposure.
            if (!OnCanCheckExposure()) return;

            DoCheckExposure x = new DoCheckExposure(this);
            // The callback writes the result to the camera the check reports it used, not to the
            // one active now, then stores a clone of the edited parameters as the new defaults.
            x.DoCheck(LocalScanParameter, e =>
            {
                if (e.ValidNewExposure)
                {
                    if (e.ExtCamUsed)
                        CameraSettingExternal = e.CameraSetting;
                    else
                        CameraSettingInternal = e.CameraSetting;
                    SaveConfig(LocalScanParameter.CloneT());
                }
            }, !UseExtCamera);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanSetWhiteBalance()
        {
            // Only the internal camera supports white balance, on top of the exposure-check
            // conditions.
            return OnCanCheckExposure() && !UseExtCamera;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSetWhiteBalance()
        {
            if (!OnCanSetWhiteBalance()) return;
            
            SetWhiteBalanceVM wb = new SetWhiteBalanceVM(Context);
            // The callback passed with the pushed panel switches the white balance to Custom.
            PanelStack.Push(wb,()=>
                {
                    ImageWhiteBalance = ImageWhiteBalance.Custom;
                });
        }

        #endregion Properties - Imaging

        #region Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void UpdateCameraType()
        {
            // Derived purely from whether an external camera is connected right now.
            LocalScanParameter.CameraType = Environment.ConnectedExternalCamera == null ? CameraType.Internal : CameraType.External;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void UpdateCameraSettingExternal()
        {
            // Leaves the stored external setting untouched when no camera is connected.
            if (Environment.ConnectedExternalCamera == null) return;

            // Exposure type follows the connected camera's own manual flag. The stored time is
            // clamped to the external limits, and imaging mode and face are fixed to GlowRemoval
            // and Face1. No notifications are raised, so callers refresh bindings themselves.
            ImageExposureType exposureType = Environment.ConnectedExternalCamera.ManualExposure
                ? ImageExposureType.Manual
                : ImageExposureType.Automatic;
            TimeSpan exposureTime = Check(LocalScanParameter.CameraSettingExternal.ExposureTime, true);
            LocalScanParameter.CameraSettingExternal = new CameraSetting(exposureTime, exposureType, ImagingMode.GlowRemoval, Face.Face1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool UsableExternalCamera()
        {
            // Needs both the feature flag and a connected camera; either one alone is not enough.
            return Environment.Features.IsExtCameraSupported && Environment.ConnectedExternalCamera != null;
        }
        #endregion Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void SaveConfig(ScanParameter toSave)
        {
            // Overridable so derived panels can change how the defaults are stored.
            Context.DefaultScanParameters = toSave;
        }
        #region Internals
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChangedImagingTab()
        {
            // Refreshes every property that derives from the camera settings, since replacing one
            // setting can change all of them.
            OnPropertyChanged(nameof(UseExtCamera));
            OnPropertyChanged(nameof(ImageExposureType));
            OnPropertyChanged(nameof(ExposureTimeInMilliSeconds));
            OnPropertyChanged(nameof(ManualExposure));
            OnPropertyChanged(nameof(ImageWhiteBalance));
            OnPropertyChanged(nameof(HasImageResolution1920));
            OnPropertyChanged(nameof(ImageResolution));
            OnPropertyChanged(nameof(HDRImaging));
            // Passed as a literal because this class declares no member of that name.
            OnPropertyChanged("EstimatedTimeImaging");
            OnPropertyChanged(nameof(UseExtCamera));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TimeSpan Check(TimeSpan timeSpan, bool external)
        {
            TimeSpan max = external ? LiveImageVM.ExternalCameraMaxExposureTime : LiveImageVM.InternalCameraMaxExposureTime;
            // Clamps to the range from 1 ms to the camera's maximum, in ticks. For example, 0.3 ms
            // turns into 1 ms, and any value over the limit turns into the limit.
            return TimeSpan.FromTicks(Math.Max(TimeSpan.FromMilliseconds(1).Ticks, Math.Min(timeSpan.Ticks, max.Ticks)));
        }

        #endregion Internals
    }

    #endregion Class ImageParametersVM
}
