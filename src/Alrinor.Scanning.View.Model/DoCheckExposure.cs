/*
 * Runs the camera exposure check dialog and reports its outcome through a callback. DoCheck picks
 * the external or internal camera setting. For an external camera it starts a background thread
 * that polls live images every half second while the dialog is open. Slider changes are coalesced
 * by SetSlider and ThreadMethod, which share the latest exposure value under lockobj and send it
 * at most every quarter second. When the dialog panel closes, polling is stopped and joined, the
 * dialog's results are copied out, the live stream is switched off on a separate thread, and
 * onReturn is invoked. The provider members forward to the parent's context.
 */
namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    using System;
    using System.Threading;
    using System.Runtime.CompilerServices;
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Measurement;

    public class DoCheckExposure : IDoCheckExposure, IConfigEnvironmentProvider
    {
        private readonly ViewModelBase m_Parent;
        private readonly object lockobj = new object();
        /// <summary>
        /// Loop flag for the live-image thread; it is set before that thread starts and cleared in
        /// the close callback.
        /// </summary>
        private bool _exposureConditionRunning;
        private Thread _exposureConditionThread;
        /// <summary>
        /// Non-null while a worker is sending exposure values; the worker clears it itself under
        /// lockobj.
        /// </summary>
        private Thread _exposureValueSetThread;
        private TimeSpan _exposureTimeValue;
        private CameraSetting m_CameraSetting;
        private bool m_ValidNewExposure;
        private bool m_ExtCamUsed;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vmb">Viewmodel of MainView</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public DoCheckExposure(ViewModelBase vmb)
        {
            m_Parent = vmb;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void DoCheck(ScanParameter scanParameter, Action<IDoCheckExposure> onReturn, bool forceInternal = false)
        {
            // The external camera is used only when one is connected and the caller did not force
            // internal. The choice is kept in ExtCamUsed so the close callback can act on it.
            ExtCamUsed = !forceInternal && m_Parent.Environment.ConnectedExternalCamera != null;
            CameraSetting camSetting = ExtCamUsed ? scanParameter.CameraSettingExternal : scanParameter.CameraSettingInternal;
            ImageViewerSettings ivSettings = new ImageViewerSettings { ExternalCamera = ExtCamUsed, UpdateLiveImage = !ExtCamUsed };

            var dlg = new CheckExposureVM(Context, camSetting, scanParameter.ImageWhiteBalance, ivSettings);
            if (ExtCamUsed)
            {
                dlg.RotDeg = -90;

                dlg.SliderChanged = SetSlider;
                _exposureConditionThread = new Thread(() =>
                                    {
                                        m_Parent.ScanControl.SetCamExtLiveStream(true);
                                        // Once the stream is on, the current external exposure is
                                        // sent through SetSlider before polling begins.
                                        SetSlider(scanParameter.CameraSettingExternal.ExposureTime);
                                        while (_exposureConditionRunning)
                                        {
                                            dlg.SetLiveData(m_Parent.ScanControl.GetLastExtLiveImage());
                                            Thread.Sleep(TimeSpan.FromSeconds(0.5));
                                        }
                                    }) { Name = "Switch Live View on", IsBackground = true };
                
                // The flag is set before Start so the thread's loop does not read false and exit
                // immediately.
                _exposureConditionRunning = true;
                _exposureConditionThread.Start();
            }
            m_Parent.PanelStack.Push(dlg,
                        () =>
                        {
                            // Clearing the flag and then joining waits for the polling thread to
                            // finish its current sleep, up to half a second, so polling has
                            // stopped before the results are taken.
                            _exposureConditionRunning = false;
                            var thrd = _exposureConditionThread;
                            _exposureConditionThread = null;
                            if (thrd != null)
                            {
                                thrd.Join();
                            }
                            ValidNewExposure = dlg.ValidNewExposure;
                            CameraSetting = dlg.CameraSetting;
                            var ret = onReturn;
                            if (ExtCamUsed)
                            {
                                // Detaching the slider handler stops further exposure sends; the
                                // stream is switched off on its own thread so this callback does
                                // not wait for it.
                                dlg.SliderChanged = null;
                                new Thread(() => m_Parent.ScanControl.SetCamExtLiveStream(false)) { Name="Switch Live View off"}.Start();
                            }
                            if (ret != null)
                            {
                                ret(this);
                            }
                        });
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SetSlider(TimeSpan exposureTime)
        {
            // Only the newest value is kept, and a worker starts only when none is running, so a
            // burst of slider moves starts a single thread.
            lock (lockobj)
            {
                _exposureTimeValue = exposureTime;
                if (_exposureValueSetThread == null)
                {
                    _exposureValueSetThread = new Thread(ThreadMethod) { Name="SetSlider", IsBackground = true};
                    _exposureValueSetThread.Start();
                }
            }
        }

        public CameraSetting CameraSetting
        { 
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return m_CameraSetting;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            private set
            {
                m_CameraSetting = value;
            }
        }

        public bool ValidNewExposure
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return m_ValidNewExposure;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]   
            private set
            {
                m_ValidNewExposure = value;
            }
        }
        public bool ExtCamUsed
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return m_ExtCamUsed;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            private set
            {
                m_ExtCamUsed = value;
            }     
        }

        #region IConfigEnvironmentProvider Members
        public IViewContext Context
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return m_Parent.Context;
            }
        }

        public ViewEnvironment Environment
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return Context.Environment;
            }
        }

        public ViewConfiguration Configuration
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return Context.Configuration;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                Context.Configuration = value;
            }
        }

        public ScanParameter DefaultScanParameters
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return Context.DefaultScanParameters;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                Context.DefaultScanParameters = value;
            }
        }
        #endregion

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ThreadMethod()
        {
            // Starting at MinValue makes the first comparison differ, so at least one value is
            // sent. For example, if 10, 12 and 15 ms arrive quickly, the worker sends 10, sleeps,
            // sends 15, sleeps, finds 15 unchanged and exits.
            TimeSpan exposureTme = TimeSpan.MinValue;
            while (true)
            {
                lock (lockobj)
                {
                    // The reference is cleared inside the lock that SetSlider uses, so a value
                    // arriving after this check starts a new worker instead of being dropped.
                    if (exposureTme == _exposureTimeValue)
                    {
                        _exposureValueSetThread = null;
                        break;
                    }
                }
                exposureTme = _exposureTimeValue;
                m_Parent.ScanControl.SetExternalCameraExposure(exposureTme);
                Thread.Sleep(TimeSpan.FromSeconds(0.25));
            }
        }
    }
}
