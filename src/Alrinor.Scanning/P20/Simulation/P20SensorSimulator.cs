/*
 * Simulates a scanner sensor behind the ISensor and ISensorStream contracts by handing almost all
 * state to a shared SimulatedPointCloudCollection, which holds the stacked point clouds, the laser
 * direction, range, tilt and temperature. Push and pop methods change the stack, movement methods
 * change the laser direction, and each of them recomputes the cached tilt and sets a change flag
 * that a periodic timer turns into PropertyChanged events. A scan runs as PrepareScan, then Scan
 * or ResumeInit, then repeated ReadScanLine calls that drain generated lines byte by byte until
 * the last line triggers ScanLeave. The collection object also serves as the lock for its own
 * data, while lockMe guards only the change flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.P20;
using Alrinor.Scanning.Mathematics;
using ISensor = Alrinor.Scanning.Hardware.ISensor;
using Alrinor.Scanning.Measurement;
using ScanStreaming;

namespace Alrinor.Scanning.P20.Simulation
{
    public class P20SensorSimulator : ISensor, ISensorStream, INotifyPropertyChanged
    {
        #region fields
        /// <summary>
        /// Supplied by the caller and disposed by ISensor.Close; most reads and writes of its
        /// state, and of isOpen, are made while holding a lock on this same object.
        /// </summary>
        private readonly SimulatedPointCloudCollection simulatedPointClouds;
        /// <summary>
        /// sensorTrace receives the exception of a faulted velocity task from SetVelocity.
        /// </summary>
        private readonly TraceSource sensorTrace = new TraceSource("SENSOR");
        private readonly TraceSource sensorStreamTrace = new TraceSource("SENSORSTREAM");
        /// <summary>
        /// Held in a field so the periodic callback stays referenced for the life of the simulator;
        /// the callback publishes the batched change flags.
        /// </summary>
        private Timer tmrUpdateGui;
        private bool blendSimulatedPointCloud;
        private bool popSimPointCloudAfterEachScan;
        private bool popSimPointCloudBeforeEachScan;
        /// <summary>
        /// Tilt components at the current laser azimuth, written by ApplyTiltAndTemperature; the
        /// InclLenOri and InclCroOri properties scale them for display rather than returning them
        /// as stored.
        /// </summary>
        private double inclLenOri;
        private double inclCroOri;
        private bool tiltValid;
        /// <summary>
        /// Guards only angleChanged, inclLenCroOriChanged and laserSafetyChanged, which producers
        /// set and tmrUpdateGui_Tick reads and clears.
        /// </summary>
        private readonly object lockMe = new object();
        private AngleRingBoardTypesAvailableEventHandler angleRingBoardTypesAvailable;
        private AngleRingBoardTypes angleRingBoardTypes;
        /// <summary>
        /// Tilt fine indices, changed only by SetTiltSensorFineIndices and handed back unchanged by
        /// the calibrate and get methods.
        /// </summary>
        private double x1Index;
        private double cqIndex;
        private bool ragRaysOriChanged;
        private bool inclLenCroOriChanged;
        private bool laserSafetyChanged;
        private bool realTimeSimulation;
        /// <summary>
        /// Holds the loop started by SetVelocity; null whenever no velocity loop is held.
        /// </summary>
        private Task taskSimulatorVelocity;
        private double azVelocity;
        private double elVelocity;
        /// <summary>
        /// Both elevation speeds are overwritten together by SetMaxElevationSpeed, and MoveToOri
        /// divides the angle to travel by them to get each axis's move time.
        /// </summary>
        private double maxElevationVelocity=50.26548245743669;
        private double currentElevationVelocity = 0.3141592653589793;
        private PropertyChangedEventHandler propertyChanged;
        private bool laserFiring;
        private bool supplyVoltage;
        /// <summary>
        /// Laser-safety geometry written only by SetLaserSafetyAndDesign and announced together
        /// through laserSafetyChanged.
        /// </summary>
        private double laserVerticalThicknessFront;
        private double laserVerticalThicknessBack;
        private double laserHorizontalThicknessBack;
        private double laserFanCenterDegreeBack;
        private double laserFanCenterDegreeFront;
        /// <summary>
        /// Non-null from PrepareScan until ScanLeave; while it is set, the OriAz and OriEl setters
        /// ignore writes, and StopScan, PauseScan and ResumeInit act on it.
        /// </summary>
        private ScanLineStream currentSimPointCloud;
        /// <summary>
        /// Toggled by the explicit ISensor Open and Close methods under the collection lock.
        /// </summary>
        private bool isOpen;
        private double plummetThickness;
        private bool isLaserPointerActive;
        /// <summary>
        /// Only stored and returned by the PPS baud rate methods.
        /// </summary>
        private int ppsBaudRate=4800;

        #endregion

        /// <summary>
        /// Close later disposes the collection passed here, so the caller shares it with this
        /// simulator for its whole life.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public P20SensorSimulator(SimulatedPointCloudCollection simulatedPointClouds)
        {
            // Sets the passive, non-scanning laser-safety values; the method touches only its own
            // fields and lockMe, so it can run before the collection is assigned.
            SetLaserSafetyAndDesign(false);

            this.simulatedPointClouds = simulatedPointClouds;
            var timerPeriod = TimeSpan.FromMilliseconds(211);
            // A zero due time makes the first tick fire at once on a thread-pool thread, and later
            // ticks repeat every 211 milliseconds, so change flags reach listeners with at most
            // that delay.
            this.tmrUpdateGui = new Timer(this.tmrUpdateGui_Tick, null, TimeSpan.FromMilliseconds(0), timerPeriod);
        }

        #region Replay Files

        /// <summary>
        /// Each push method follows the same order: add to the collection under its lock, refresh
        /// the cached tilt outside the lock, then announce the new name list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PushReplayFile(string filePath)
        {
            // Only a non-null path to a missing file is rejected with false; a null path goes on
            // to the ReplayFileSimPointCloud constructor.
            if (filePath != null && !File.Exists(filePath)) return false;

            lock (this.simulatedPointClouds)
            {
                var pointCloud = new ReplayFileSimPointCloud(filePath);
                this.simulatedPointClouds.PushSimulatedPointCloud(pointCloud);
            }

            // The new top of the stack can bring a different tilt, so the cached tilt values and
            // their change flag are refreshed once the lock is released.
            this.ApplyTiltAndTemperature();

            // Raised directly rather than through the timer, so listeners see the new stack names
            // immediately on the calling thread.
            this.OnPropertyChanged("SimulatedPointCloudNames");
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PushSimulatedPointCloud(Tilt tilt, Temperature? temperature, string name)
        {
            lock (this.simulatedPointClouds)
            {
                var pointCloud = new DummySimPointCloud(tilt, temperature);
                // A null name leaves the cloud's Name as its constructor set it.
                if (name != null) pointCloud.Name = name;
                this.simulatedPointClouds.PushSimulatedPointCloud(pointCloud);
            }

            this.ApplyTiltAndTemperature();

            this.OnPropertyChanged("SimulatedPointCloudNames");
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PushBlackAndWhite6InchTarget(OriVector center, OriVector normal, Tilt tilt, Temperature? temperature, string name)
        {
            lock (this.simulatedPointClouds)
            {
                var pointCloud = PatternTargetSimPointCloud.BlackAndWhite6InchTarget(center, normal, tilt, temperature);
                if (name != null) pointCloud.Name = name;
                this.simulatedPointClouds.PushSimulatedPointCloud(pointCloud);
            }

            this.ApplyTiltAndTemperature();

            this.OnPropertyChanged("SimulatedPointCloudNames");
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PushWall(OriVector center, Distance width,Distance height , OriVector normal, Tilt tilt, Temperature? temperature, string name)
        {
            lock (this.simulatedPointClouds)
            {
                var pointCloud = PatternTargetSimPointCloud.Wall(center, width, height, normal, tilt, temperature);
                if (name != null) pointCloud.Name = name;
                this.simulatedPointClouds.PushSimulatedPointCloud(pointCloud);
            }

            this.ApplyTiltAndTemperature();

            this.OnPropertyChanged("SimulatedPointCloudNames");
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PushBlueRing6InchTarget(OriVector center, OriVector normal)
        {
            lock (this.simulatedPointClouds)
            {
                // With a normal the target is built as a pattern target without tilt or
                // temperature; without one a ring target is built from the center alone.
                if (normal != null)
                    this.simulatedPointClouds.PushSimulatedPointCloud(PatternTargetSimPointCloud.Hds6InchTarget(center, normal, null, null));
                else
                    this.simulatedPointClouds.PushSimulatedPointCloud(RingTargetSimPointCloud.Hds6InchTarget(center));
            }

            this.ApplyTiltAndTemperature();

            this.OnPropertyChanged("SimulatedPointCloudNames");
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PopOneSimPointCloud()
        {
            lock (this.simulatedPointClouds)
                this.simulatedPointClouds.PopOneSimulatedPointCloud();

            this.ApplyTiltAndTemperature();

            this.OnPropertyChanged("SimulatedPointCloudNames");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PopAllReplayFiles()
        {
            // Calls PopAllSimulatedPointClouds on the whole collection, so every kind of simulated
            // cloud is removed, not only replay files.
            lock (this.simulatedPointClouds)
                this.simulatedPointClouds.PopAllSimulatedPointClouds();

            this.ApplyTiltAndTemperature();

            this.OnPropertyChanged("SimulatedPointCloudNames");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetReplayFilesStack()
        {
            // Returns a new array copied from the locked snapshot list, so callers cannot disturb
            // the collection through it.
            return this.SimulatedPointCloudNames.ToArray();
        }

        #endregion Replay Files

        #region Properties

        public List<string> SimulatedPointCloudNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                List<string> result;

                lock (this.simulatedPointClouds)
                {
                    // The names are copied into a new list while locked, so the enumeration cannot
                    // overlap a push or pop from another thread.
                    result = this.simulatedPointClouds.SimulatedPointClouds.Select(e => e.Name).ToList();
                }

                return result;
            }
        }

        public bool BlendSimulatedPointCloud
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.blendSimulatedPointCloud; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // An equal value returns early, skipping the collection update, the tilt refresh
                // and the event.
                if (this.blendSimulatedPointCloud == value) return;

                this.blendSimulatedPointCloud = value;

                // Tilt is recomputed after the flag reaches the collection because TiltValid and
                // the azimuth-zero inclinations are read from the collection.
                lock (this.simulatedPointClouds)
                    this.simulatedPointClouds.BlendSimulatedPointClouds = this.blendSimulatedPointCloud;

                this.ApplyTiltAndTemperature();

                this.OnPropertyChanged("BlendSimulatedPointCloud");
            }
        }

        public bool PopSimPointCloudAfterEachScan
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.popSimPointCloudAfterEachScan; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Read by ScanLeave, which pops one cloud after each finished or stopped scan when
                // this is true.
                if (this.popSimPointCloudAfterEachScan == value) return;
                this.popSimPointCloudAfterEachScan = value;
                this.OnPropertyChanged("PopSimPointCloudAfterEachScan");
            }
        }

        public bool PopSimPointCloudBeforeEachScan
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.popSimPointCloudBeforeEachScan; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Read by PrepareScan, which pops one cloud before building the next scan stream
                // when this is true.
                if (this.popSimPointCloudBeforeEachScan == value) return;
                this.popSimPointCloudBeforeEachScan = value;
                this.OnPropertyChanged("PopSimPointCloudBeforeEachScan");
            }
        }

        #endregion

        /// <summary>
        /// Opening only sets the flag; no point clouds are loaded or recreated here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ISensor.Open()
        {
            lock (this.simulatedPointClouds)
            {
                isOpen = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ISensor.Close()
        {
            lock (this.simulatedPointClouds)
            {
                isOpen = false;
                // Open only sets the flag and does not recreate the collection disposed here.
                simulatedPointClouds.Dispose();
            }
        }

        public bool IsOpen { get { return isOpen; } private set { isOpen = value; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPlummet(bool on, int intensity)
        {
            lock (this.simulatedPointClouds)
            {
                // Thickness is 0.1 only when the plummet is on with a positive intensity; for
                // example (true, 0) and (false, 5) both give 0.
                this.PlummetThickness = on && intensity > 0 ? 0.1 : 0;
                this.OnPropertyChanged("PlummetThickness");
            }
        }

        public bool LaserPointerActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isLaserPointerActive; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isLaserPointerActive = value; }
        }

        public bool Validated { [MethodImpl(MethodImplOptions.NoInlining)]get { return true; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SwitchAzMotorOnOff(bool switchOn)
        {
            // Throws NotImplementedException, as do the other unsimulated motor queries below, so
            // callers of the simulator must not reach them.
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetAzMotorState()
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetElMotorVoltage()
        {
            throw new NotImplementedException();
        }

        public double PlummetThickness
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return plummetThickness; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { plummetThickness = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTiltFineIndex()
        {
            // Only takes and releases the collection lock; nothing is changed.
            lock (this.simulatedPointClouds)
            {
            }
        }

        public double InclLenOri
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { var result = AngleFunctions.Rad2Deg(inclLenOri) * 60; return result; }
        }

        public double InclCroOri
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { var result = AngleFunctions.Rad2Deg(inclCroOri) * 60; return result; }
        }

        public bool TiltValid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.tiltValid; }
        }

        public bool RequireTiltRecalibration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAngleFpgaRevision()
        {
            // Fixed text returned in place of a hardware query.
            return "FPGA Revision: Euclid 0x2b (= 43) // Az Aqua CW 0x 435 (= 1077) //  // Az Aqua HW 0x   3 (=    3) //  // El Aqua CW 0x 435 (= 1077) //  // El Aqua HW 0x   3 (=    3) //";
        }

        public event AngleRingBoardTypesAvailableEventHandler AngleRingBoardTypesAvailable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { AngleRingBoardTypesAvailableEventHandler handler = this.angleRingBoardTypesAvailable; AngleRingBoardTypesAvailableEventHandler handler2; do { handler2 = handler; var handler3 = (AngleRingBoardTypesAvailableEventHandler) Delegate.Combine(handler2, value); handler = Interlocked.CompareExchange(ref this.angleRingBoardTypesAvailable, handler3, handler2); } while (handler != handler2); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { AngleRingBoardTypesAvailableEventHandler handler = this.angleRingBoardTypesAvailable; AngleRingBoardTypesAvailableEventHandler handler2; do { handler2 = handler; var handler3 = (AngleRingBoardTypesAvailableEventHandler) Delegate.Remove(handler2, value); handler = Interlocked.CompareExchange(ref this.angleRingBoardTypesAvailable, handler3, handler2); } while (handler != handler2); }
        }

        public AngleRingBoardTypes AngleRingBoardTypes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return angleRingBoardTypes; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                // Every set raises the event synchronously on the setting thread, even when the
                // value is unchanged, with a message built from the stored value.
                this.angleRingBoardTypes = value;
                if (this.angleRingBoardTypesAvailable != null)
                    this.angleRingBoardTypesAvailable(new AngleRingBoardTypesMessage(angleRingBoardTypes));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CalibrateTiltSensorFineIndex(out double lenghtIndex, out double crossIndex)
        {
            // to simulate the calibration/indexing, we move azimuth by pi and then back to the original azimuth
            double oriAzimuth, oriElevation;
            GetOriAngle(out oriAzimuth, out oriElevation);
            // The half turn and return both go through MoveToOri, so with RealTimeSimulation on
            // this call blocks for two timed moves; the indices are then returned as last set, not
            // computed.
            MoveToOri(oriAzimuth + Math.PI, oriElevation, AUT_POSMODE.AUT_NORMAL);
            MoveToOri(oriAzimuth, oriElevation, AUT_POSMODE.AUT_NORMAL);
            lenghtIndex = this.x1Index;
            crossIndex = this.cqIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetTiltSensorFineIndices(out double lenghtIndex, out double crossIndex)
        {
            lenghtIndex = this.x1Index;
            crossIndex = this.cqIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTiltSensorFineIndices(double lenghtIndex, double crossIndex)
        {
            this.x1Index = lenghtIndex;
            this.cqIndex = crossIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetTiltData(TiltMode mode, out double l, out double t, out Tilt.Statuses status)
        {
            lock (this.simulatedPointClouds)
            {

                // Status comes from the collection's validity flag, but the default branch below
                // replaces it with QueryFailed.
                if (simulatedPointClouds.TiltValid)
                    status = Tilt.Statuses.Valid;
                else
                    status = Tilt.Statuses.Invalid;

                switch (mode)
                {
                    // V2PlusAz returns the inclinations as they stand at azimuth zero, with no
                    // rotation.
                    case TiltMode.V2PlusAz:
                        l = simulatedPointClouds.InclLenOriAtAz0;
                        t = simulatedPointClouds.InclCroOriAtAz0;
                        break;
                    case TiltMode.Bubble:
                    case TiltMode.V2PlusGyro:
                        // The same azimuth rotation as ApplyTiltAndTemperature, done here under
                        // the lock from fresh collection values rather than from the cached
                        // fields.
                        var t0 = new Tilt(Tilt.Statuses.Valid, 0L, simulatedPointClouds.InclLenOriAtAz0, simulatedPointClouds.InclCroOriAtAz0, 0);
                        var t1 = t0.RotateToAz(Angle.FromRadian(simulatedPointClouds.LaserAzimuthOri));
                        l = t1.Length;
                        t = t1.Cross;
                        break;
                    default:
                        status = Tilt.Statuses.QueryFailed;
                        l = 0;
                        t = 0;
                        break;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetRawAngle(out double azimuthRaw, out double elevationRaw)
        {
            // The simulation keeps a single angle pair, so raw and ori angles are identical.
            GetOriAngle(out azimuthRaw, out elevationRaw);
        }

        /// <summary>
        /// Timer callback on a thread-pool thread that coalesces change flags set elsewhere into
        /// PropertyChanged events.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tmrUpdateGui_Tick(object state)
        {
            // here we emit events that we can't be sure were raised using all the logic above...

            lock (this.lockMe)
            {
                // Each flag group is raised and cleared while lockMe is held, and producers set
                // flags under the same lock, so a flag set during a tick is either reported now or
                // kept for the next tick.
                if (angleChanged)
                {
                    this.OnPropertyChanged("OriAz");
                    this.OnPropertyChanged("OriEl");
                    angleChanged = false;
                }
                if (inclLenCroOriChanged)
                {
                    this.OnPropertyChanged("InclLenOri");
                    this.OnPropertyChanged("InclCroOri");
                    this.OnPropertyChanged("TiltValid");
                    inclLenCroOriChanged = false;
                }

                if (laserSafetyChanged)
                {
                    OnPropertyChanged("LaserVerticalThicknessFront");
                    OnPropertyChanged("LaserVerticalThicknessBack");
                    OnPropertyChanged("LaserHorizontalThicknessBack");
                    // These names match the LaserFanCenterFront and LaserFanCenterBack properties,
                    // not the backing fields.
                    OnPropertyChanged("LaserFanCenterFront");
                    OnPropertyChanged("LaserFanCenterBack");
                    laserSafetyChanged = false;
                }
            }
        }

        public double OriAz
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                double result;
                lock (this.simulatedPointClouds)
                {
                    result = this.simulatedPointClouds.LaserAzimuthOri;
                }
                return result;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // only allow set while idle
                if (currentSimPointCloud != null) return;
                // Passing null for elevation makes SetLaserDirection keep the current elevation,
                // so only azimuth moves.
                SetLaserDirection(value, null);
            }
        }

        public double OriEl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // While a scan stream is running, elevation reads as 0 instead of the collection
                // value.
                if ((currentSimPointCloud != null) && (currentSimPointCloud.IsStreamRunning)) return 0;
                double result;
                lock (this.simulatedPointClouds)
                {
                    result = this.simulatedPointClouds.LaserElevationOri;
                }
                return result;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // only allow set while idle
                if (currentSimPointCloud != null) return;
                SetLaserDirection(null, value);
            }
        }

        public bool RealTimeSimulation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.realTimeSimulation; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Read once at the start of MoveToOri and on the first read of each scan line in
                // ReadScanLine, so toggling it does not alter a move already in progress.
                if (this.realTimeSimulation == value) return;

                this.realTimeSimulation = value;
                this.OnPropertyChanged("RealTimeSimulation");
            }
        }

        /// <summary>
        /// Starts, updates or ends a background loop that turns the head at the given speeds until
        /// both are zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVelocity(double azVelocity, double elVelocity)
        {
            // Velocities are stored before the task check, so a running loop picks up the new
            // values on its next pass.
            this.azVelocity = azVelocity;
            this.elVelocity = elVelocity;

            if (null != this.taskSimulatorVelocity)
            {
                // With both speeds zero the loop condition turns false, so Wait returns once the
                // current pass and its 100 ms sleep end, and the field is cleared so a later
                // non-zero call starts a new task.
                if (0 == this.azVelocity && 0 == this.elVelocity)
                {
                    this.taskSimulatorVelocity.Wait();
                    this.taskSimulatorVelocity = null;
                }
            }
            else if (0 != this.azVelocity || 0 != this.elVelocity)
            {
                // A new loop is created only when no task is held; with a task already held and
                // non-zero speeds, only the stored speeds change.
                this.taskSimulatorVelocity = new Task(() =>
                    {
                        var timeOfLastIncrement = DateTime.Now;

                        while (0 != this.azVelocity || 0 != this.elVelocity)
                        {
                            double azOri, elOri;
                            lock (this.simulatedPointClouds)
                            {
                                azOri = this.simulatedPointClouds.LaserAzimuthOri;
                                elOri = this.simulatedPointClouds.LaserElevationOri;
                            }

                            // Each pass adds speed times the real elapsed time, so uneven sleeps
                            // still give the right angle; for example 0.5 per second over 0.1 s
                            // adds 0.05 before ConvertToUnsignedRadian wraps it.
                            var timeDiff = DateTime.Now - timeOfLastIncrement;
                            var azDiff = this.azVelocity * timeDiff.TotalSeconds;
                            var elDiff = this.elVelocity * timeDiff.TotalSeconds;
                            this.SetLaserDirection(AngleHelper.ConvertToUnsignedRadian(azOri + azDiff),
                                                   AngleHelper.ConvertToUnsignedRadian(elOri + elDiff));

                            timeOfLastIncrement = DateTime.Now;

                            var sleepTime = TimeSpan.FromMilliseconds(100);
                            Thread.Sleep(sleepTime);
                        }
                    },
                   TaskCreationOptions.LongRunning);

                // Exceptions from the loop are only traced through sensorTrace; they never reach
                // SetVelocity's caller.
                this.taskSimulatorVelocity.ContinueWith(t => this.sensorTrace.TraceException(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
                this.taskSimulatorVelocity.Start();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMaxElevationSpeed(double maxVelocity)
        {
            // Both fields take the same value, and MoveToOri divides by them, so a positive value
            // is expected.
            this.maxElevationVelocity = maxVelocity;
            currentElevationVelocity = maxElevationVelocity;
        }

        #region private helpers

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LookDown()
        {
            double currentOriAzimuth;
            lock (this.simulatedPointClouds)
            {
                currentOriAzimuth = this.simulatedPointClouds.LaserAzimuthOri;
            }
            // Keeps the azimuth and turns elevation to 1.5π; used when a scan is paused or left.
            this.SetLaserDirection(currentOriAzimuth, 1.5 * Math.PI);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetLaserDirection(double? azimuth, double? elevation)
        {
            lock (this.simulatedPointClouds)
            {
                // Missing components are filled from the collection inside the same lock as the
                // write, so the pair stays consistent against concurrent moves.
                if (azimuth == null)
                    azimuth = this.simulatedPointClouds.LaserAzimuthOri;

                if (elevation == null)
                    elevation = this.simulatedPointClouds.LaserElevationOri;

                this.simulatedPointClouds.SetLaserDirection((double)azimuth, (double)elevation);
            }

            // Tilt depends on azimuth, so it is refreshed after every direction change, outside
            // the collection lock.
            this.ApplyTiltAndTemperature();

            lock (this.lockMe)
            {
                this.angleChanged = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyTiltAndTemperature()
        {
            lock (this.simulatedPointClouds)
            {
                this.tiltValid = this.simulatedPointClouds.TiltValid;
                // The collection keeps tilt at azimuth zero and it is rotated here to the current
                // laser azimuth; the Valid status and zero values only build the value to rotate.
                var tiltAtZero = new Tilt(Tilt.Statuses.Valid, 0L, simulatedPointClouds.InclLenOriAtAz0, simulatedPointClouds.InclCroOriAtAz0, 0);
                var tiltAtAzimuth = tiltAtZero.RotateToAz(Angle.FromRadian(simulatedPointClouds.LaserAzimuthOri));
                this.inclLenOri = tiltAtAzimuth.Length;
                this.inclCroOri = tiltAtAzimuth.Cross;
            }

            lock (this.lockMe)
            {
                this.inclLenCroOriChanged = true; // due to possibly new tilt simulation or azimuth?
            }
        }

        #endregion

        #region blocking movements synchronously

        /// <summary>
        /// Blocks the caller until both axes arrive, stepping about every 100 ms when
        /// RealTimeSimulation is on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveToOri(double destinationAzimuthOri, double destinationElevationOri, AUT_POSMODE ePOSMode)
        {
            // Without real-time simulation the move is a single instantaneous direction change.
            if (!RealTimeSimulation)
            {
                SetLaserDirection(destinationAzimuthOri, destinationElevationOri);
                return;
            }

            double initialAzimuthOri, initialElevationOri;
            lock (this.simulatedPointClouds)
            {
                initialAzimuthOri = this.simulatedPointClouds.LaserAzimuthOri;
                initialElevationOri = this.simulatedPointClouds.LaserElevationOri;
            }

            // Of the two ways round, the shorter one is chosen: with a delta of 5.0 the
            // alternative is -(2π - 5.0) ≈ -1.28, so the head turns back by 1.28 instead of
            // forward by 5.0.
            var azimuthDelta = AngleHelper.ConvertToUnsignedRadian(AngleHelper.RadianDiffInPosRotDir(initialAzimuthOri, destinationAzimuthOri));
            var alternazimuthDelta = -(2 * Math.PI - azimuthDelta);
            var azimuthDiff = Math.Abs(azimuthDelta) < Math.Abs(alternazimuthDelta)
                                  ? azimuthDelta
                                  : alternazimuthDelta;

            var elevationDiff = AngleHelper.ConvertToUnsignedRadian(AngleHelper.RadianDiffInPosRotDir(initialElevationOri, destinationElevationOri));

            // Move time per axis is the angle divided by a speed; both axes start together and
            // each finishes on its own schedule.
            var azMoveDurationInSeconds = Math.Abs(azimuthDiff) / currentElevationVelocity;
            var elMoveDurationInSeconds = elevationDiff /  maxElevationVelocity;

            var startTime = DateTime.Now;
            while (true)
            {
                var duration = DateTime.Now - startTime;

                double azProgress;
                // Progress is elapsed time over duration, capped at 1, and a zero duration jumps
                // straight to 1; a 1.0 move taking 2 s is at progress 0.25 after 0.5 s, so the
                // head sits 0.25 from the start.
                if (azMoveDurationInSeconds > 0 && duration.TotalSeconds < azMoveDurationInSeconds)
                    azProgress = duration.TotalSeconds / azMoveDurationInSeconds;
                else
                    azProgress = 1.0;
                var azOri = AngleHelper.ConvertToUnsignedRadian(initialAzimuthOri + azimuthDiff * azProgress);

                double elProgress;
                if (elMoveDurationInSeconds > 0 && duration.TotalSeconds < elMoveDurationInSeconds)
                    elProgress = duration.TotalSeconds / elMoveDurationInSeconds;
                else
                    elProgress = 1.0;
                var elOri = AngleHelper.ConvertToUnsignedRadian(initialElevationOri + elevationDiff * elProgress);

                // Each step goes through SetLaserDirection, so the tilt cache and the timer-driven
                // angle events follow the move as it runs.
                this.SetLaserDirection(azOri, elOri);

                // we're at our destination if durations reach 1.0
                if (1.0 <= azProgress && 1.0 <= elProgress) return;
                
                var waitTime = TimeSpan.FromMilliseconds(100);
                Thread.Sleep(waitTime);
            }
        }

        #endregion Blocking Movements synchronously

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(string propName)
        {
            // Raised synchronously on whichever thread calls it, which can be the timer, the
            // velocity task or an API caller.
            if (this.propertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propName);
                this.propertyChanged(this,e);
            }
        }

        /// <summary>
        /// Set by SetLaserDirection and cleared by the timer tick, both under lockMe.
        /// </summary>
        private bool angleChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { PropertyChangedEventHandler handler = this.propertyChanged; PropertyChangedEventHandler handler2; do { handler2 = handler; var handler3 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value); handler = Interlocked.CompareExchange(ref this.propertyChanged, handler3, handler2); } while (handler != handler2); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { PropertyChangedEventHandler handler = this.propertyChanged; PropertyChangedEventHandler handler2; do { handler2 = handler; var handler3 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value); handler = Interlocked.CompareExchange(ref this.propertyChanged, handler3, handler2); } while (handler != handler2); }
        }

        #region  sim compatibility methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tuple<TimeSpan, double, int, int, int, int> CalculateScanParamters(double scanWindowDeltaAz, double scanWindowDeltaEl, int numAz, 
            int numEl, double elevationSpeed, BinaryType binaryType, ScanMode scanMode, QualityType qualityType)
        {
            // Hands all arguments unchanged to P20SensorSimulatorHelper and returns its tuple.
            return P20SensorSimulatorHelper.CalculateScanParamters(scanWindowDeltaAz, scanWindowDeltaEl, numAz, numEl, elevationSpeed, 
                                                                   binaryType, scanMode, qualityType);
        }

        public bool LaserFiring
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return laserFiring; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { laserFiring = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsLaserReady(out int remainingTime)
        {
            // The simulated laser is always ready, with no remaining wait time.
            remainingTime = 0;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetDistance()
        {
            double result;
            lock (this.simulatedPointClouds)
            {
                // Range is read from the collection under its lock and returned as the collection
                // reports it.
                result = this.simulatedPointClouds.Range;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckNadir()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GeocomCommand(string request, out string reply)
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GeocomCommand(string request, out string reply, int timeoutSec)
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetTemperature(Control.TemperatureSensorTypes sensorTypes)
        {
            // All four supported sensor types report the same collection temperature; Diode and
            // any other type throw NotImplementedException.
            switch (sensorTypes)
            {
                case TemperatureSensorTypes.LaserUnit:
                case TemperatureSensorTypes.TriggerBoard:
                case TemperatureSensorTypes.SensorBoard:
                case TemperatureSensorTypes.Auxiliary:
                    lock (this.simulatedPointClouds)
                        return this.simulatedPointClouds.Temperature;
                case TemperatureSensorTypes.Diode:
                default:
                    throw new NotImplementedException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateKinParameters(double temperature, double elevationOffset, double rangeOffset)
        {
            // no simulation of this at the moment
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TestTriggerAngle(double elTrgAngle, uint numberTrg, double deltaAngle)
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TestTriggerAngle(double elTrgAngle, uint numberTrg, double deltaAngle, uint numberLinesFace1,
                                     uint numberLinesFace2, bool enableUsb)
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetOriAngle(out double azimuthOri, out double elevationOri)
        {
            azimuthOri = this.simulatedPointClouds.LaserAzimuthOri;
            elevationOri = this.simulatedPointClouds.LaserElevationOri;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetSpeed(out double azVelocity, out double elVelocity)
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TestTriggerAngle(double elTrgAngle, uint numberTrg, double deltaAngle, uint numberLinesFace1,
                                     uint numberLinesFace2, bool enableUsb, bool bypassWFD, long modeWFD)
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TestTriggerAngle(double elTrgAngle, uint numberTrg, double deltaAngle, uint numberLinesFace1,
                                     uint numberLinesFace2, bool enableUsb, bool bypassWFD, long modeWFD, bool modeSinCos)
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetElOffset(double elOffset)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetElOffset()
        {
            return 0.0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OverrideParameter(Control.OverrideParams parameter, double value)
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DumpUSB()
        {
            // event logging seams to work...but nothing is dumped
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DumpImage()
        {
            // event logging seams to work...but nothing is dumped
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WaitForVelocity(double expectedElVelocity)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Version GetSWVersionSB2()
        {
            return new Version(0, 0, 0); // simulation
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Version GetSWVersionWFD()
        {
            return new Version(0, 0, 0); // simulation
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ReadWFDLog()
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetADPTempCoeff()
        {
            return 62;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ReadSBLog()
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopScan()
        {
            if (this.currentSimPointCloud == null) return; // scan was already left
            this.ScanLeave();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PauseScan()
        {
            if (this.currentSimPointCloud == null) return; // scan was already left

            // Stops streaming but keeps currentSimPointCloud, unlike ScanLeave, so ResumeInit can
            // restart the same stream later.
            this.currentSimPointCloud.Stop();
            SetLaserSafetyAndDesign(false);
            this.LookDown();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResumeInit(int frontLineNumber)
        {
            if (this.currentSimPointCloud == null) return; // scan was already left

            bool isBackScans;
            // The front line number is converted to the stream's time index before restarting; the
            // back-scan flag it also yields is not needed here.
            var realElevationSpatialIndex = LinePosTransform.LineSpatialIndexToTimeIndex(frontLineNumber, currentSimPointCloud.NumAz, currentSimPointCloud.NumBackScanLines, out isBackScans);
            this.currentSimPointCloud.StartStreaming(realElevationSpatialIndex);
        }

        /// <summary>
        /// Streaming was already restarted by ResumeInit, so nothing is left to do here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResumeScan()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UseFixedRange(out double range)
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVoltageSupply(bool externalSupplyAvailable, bool coldBatteries)
        {
            // Only the external-supply flag is kept; coldBatteries is not stored.
            supplyVoltage = externalSupplyAvailable;
        }

        /// <summary>
        /// Always Ready (the sensor board's idle state), even while a simulated scan is streaming.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorState GetStatus()
        {
            return SensorState.Ready;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorState WaitForState(TimeSpan timeout, params SensorState[] states)
        {
            // Returns at once without waiting: Ready when it is among the requested states,
            // otherwise the first requested state; an empty array makes First throw
            // InvalidOperationException.
            if (states.Contains(SensorState.Ready)) return SensorState.Ready;
            return states.First();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HaltScan()
        {
            throw new NotImplementedException();
        }

        public double LaserVerticalThicknessFront
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.laserVerticalThicknessFront; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value == this.laserVerticalThicknessFront) return;
                this.laserVerticalThicknessFront = value;
            }
        }

        public double LaserVerticalThicknessBack
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.laserVerticalThicknessBack; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value == this.laserVerticalThicknessBack) return;
                this.laserVerticalThicknessBack = value;
            }
        }

        public double LaserHorizontalThicknessBack
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.laserHorizontalThicknessBack; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value == this.laserHorizontalThicknessBack) return;
                this.laserHorizontalThicknessBack = value;
            }
        }

        public double LaserFanCenterFront
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return AngleFunctions.Rad2Deg(laserFanCenterDegreeFront); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                // Stores the raw value; the getter converts it with Rad2Deg on every read.
                if (value == this.laserFanCenterDegreeFront) return;
                this.laserFanCenterDegreeFront = value;
            }
        }

        public double LaserFanCenterBack
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return AngleFunctions.Rad2Deg(laserFanCenterDegreeBack); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                if (value == this.laserFanCenterDegreeBack) return;
                this.laserFanCenterDegreeBack = value;
            }
        }

        /// <summary>
        /// The NaN defaults only fill the passive call, whose branch never reads them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetLaserSafetyAndDesign(bool areBackScansActive, double elevationCenter = double.NaN, double divergence = double.NaN, bool isStretched = false)
        {
            // Passive state: full front thickness, no back fan, fan centers 0 and π.
            if (!areBackScansActive)
            {
                LaserVerticalThicknessFront = 1.0;
                LaserHorizontalThicknessBack = 0;
                LaserVerticalThicknessBack = 0;
                LaserFanCenterFront = 0;
                LaserFanCenterBack = Math.PI;
                lock (this.lockMe)
                {
                    this.laserSafetyChanged = true;
                }

                return;
            }

            // The line length is 100 × tan(half the divergence); a divergence of 0.2 gives 100 ×
            // tan(0.1) ≈ 10.03.
            var trgLineLength = Math.Tan(divergence / 2)*100.0;
            LaserVerticalThicknessFront = trgLineLength;
            // Back values are non-zero only when stretched, and the back fan center mirrors the
            // front as π minus elevationCenter, so a center of 0.3 gives about 2.84.
            LaserHorizontalThicknessBack = isStretched ? 1.0 : 0.0;
            LaserVerticalThicknessBack = isStretched ? trgLineLength : 0.0;
            LaserFanCenterFront = elevationCenter;
            LaserFanCenterBack = Math.PI - elevationCenter;

            lock (this.lockMe)
            {
                this.laserSafetyChanged = true;
            }
        }

        /// <summary>
        /// Stream open and close do nothing; all streaming state lives in currentSimPointCloud.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ISensorStream.Open()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ISensorStream.Close()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetStreamStatistics(out bool isRunning, out double highestBufferUsage, out double currentBufferUsage,
            out bool bufferOverflow, out bool endOfStream)
        {
            // Without a stream every statistic is false or zero.
            if(currentSimPointCloud==null)
            {
                isRunning = false;
                currentBufferUsage = 0;
                highestBufferUsage = 0;
                bufferOverflow = false;
                endOfStream = false;
                return;
            }

            // Buffer figures are always zero, and end of stream simply means the stream exists but
            // has stopped.
            isRunning = currentSimPointCloud.IsStreamRunning;
            currentBufferUsage = 0;
            highestBufferUsage = 0;
            bufferOverflow = false;
            endOfStream = !currentSimPointCloud.IsStreamRunning;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareScan(double scanWindowCenterAzOri, double scanWindowCenterElOri, double scanWindowDeltaAz,
                                double scanWindowDeltaEl, int numAz, int numEl, int numberOfReturns,
                                double elevationRotationTime, BinaryType binaryType, ScanMode scanMode, QualityType qualityType)
        {
            // The pop runs before the stream is built, so the new stream starts from the
            // collection as it is after the pop.
            if (PopSimPointCloudBeforeEachScan) this.PopOneSimPointCloud();

            // scanMode and qualityType are not passed on; the stream receives the shared
            // collection reference and reads the simulated clouds through it.
            currentSimPointCloud = new ScanLineStream(scanWindowCenterAzOri, scanWindowCenterElOri, scanWindowDeltaAz, scanWindowDeltaEl, numAz, numEl, numberOfReturns, elevationRotationTime, binaryType, simulatedPointClouds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Scan(double scanWindowCenterAzOri, double scanWindowCenterElOri, double scanWindowDeltaAz,
                         double scanWindowDeltaEl, int numAz, int numEl, int numberOfReturns, BinaryType binaryType)
        {
            // Only the prepared stream is used: the window arguments here are ignored, streaming
            // starts at time index 0, and PrepareScan must come first or currentSimPointCloud is
            // null.
            currentSimPointCloud.StartStreaming(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FinalizeStream(TimeSpan timeout)
        {
        }

        /// <summary>
        /// Drains the front generated line into pData in caller-sized pieces, doing per-line setup,
        /// real-time pacing and scan completion around the copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ReadScanLine(IntPtr pData, int requestedLengthInBytes, TimeSpan timeout)
        {
            // Peeks rather than takes, so a partly read line stays at the front across calls; its
            // unread byte counter lives on the frame itself.
            var frame = currentSimPointCloud.PeekScanLine();

            // Unread bytes equal to the buffer length mean this is the first read of the line, so
            // the setup below runs once per line.
            if (frame.ScanLine.Buffer.Length == frame.UnreadGeneratedScanLineBytes)
                // we need to get started!
            {
                // Line counts at the start line minus one and at this frame give, by their
                // difference, how many front and back lines have begun since the scan started.
                var currentScanningTimeIndex = currentSimPointCloud.ScanStartLineTimeIndex - 1;
                int numFrontScansStarted, numBackScansStarted;
                LinePosTransform.CalculateNumberOfScannedLines(currentScanningTimeIndex, currentSimPointCloud.NumAz, currentSimPointCloud.NumBackScanLines, out numFrontScansStarted, out numBackScansStarted);
                int numFrontScanLines, numBackScanLines;
                LinePosTransform.CalculateNumberOfScannedLines(frame.LineTimeIndex, currentSimPointCloud.NumAz, currentSimPointCloud.NumBackScanLines, out numFrontScanLines, out numBackScanLines);
                var numFrontScansToStart = numFrontScanLines - numFrontScansStarted;
                var numBackScansToStart = numBackScanLines - numBackScansStarted;
                if (RealTimeSimulation)
                {
                    // Paces to real time: each front line takes 2π over the elevation speed, e.g.
                    // 2 s at π per second, so three lines expect 6 s; if only 4.5 s have passed
                    // since ScanStarted this sleeps 1.5 s, while gaps of 100 ms or less are not
                    // slept.
                    var scanTimePerLine = (2 * Math.PI) / currentSimPointCloud.ScanElevationSpeed;
                    var expectedScanDuration = TimeSpan.FromSeconds(numFrontScansToStart * scanTimePerLine);
                    var actualScanDuration = DateTime.Now - currentSimPointCloud.ScanStarted;

                    var scanHickupTime = expectedScanDuration - actualScanDuration;
                    if (scanHickupTime > TimeSpan.FromMilliseconds(100))
                        Thread.Sleep(scanHickupTime);

                }

                // The active laser state uses the window center as fan center and the window
                // height as divergence, and is stretched while more back lines exist than have
                // begun.
                SetLaserSafetyAndDesign(true, currentSimPointCloud.ScanWindowCenterElOri, currentSimPointCloud.ScanWindowDeltaEl, currentSimPointCloud.NumBackScanLines > numBackScansToStart);
                // Elevation is set to 0 at the current azimuth while lines are delivered, which
                // also refreshes tilt and raises the angle flag.
                this.SetLaserDirection(simulatedPointClouds.LaserAzimuthOri, 0.0);
                this.ApplyTiltAndTemperature();
            }

            // Copies from the first unread byte: with a 1000-byte line, reads of 400 then 600 copy
            // from offsets 0 and 400 and leave 0 unread; a request above the unread count makes
            // Marshal.Copy throw.
            Marshal.Copy(frame.ScanLine.Buffer, frame.ScanLine.Buffer.Length - frame.UnreadGeneratedScanLineBytes, pData, requestedLengthInBytes);
            frame.UnreadGeneratedScanLineBytes -= requestedLengthInBytes;

            // A fully read line is taken off the stream and disposed, and the frame at time index
            // NumAz - 1 ends the scan.
            if (frame.UnreadGeneratedScanLineBytes == 0)
            {
                var disposeMe = currentSimPointCloud.TakeScanLine();
                disposeMe.Dispose();
                if (frame.LineTimeIndex == currentSimPointCloud.NumAz - 1) // currently scanning the last line of processing cycle?
                    this.ScanLeave();
            }

            // Always reports the full request as read; timeout is not used.
            return requestedLengthInBytes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ScanLeave()
        {
            // Order: passive laser state, park looking down, optional pop, then dispose and clear
            // the stream; clearing last re-enables the OriAz and OriEl setters and makes later
            // StopScan, PauseScan and ResumeInit calls return at once.
            SetLaserSafetyAndDesign(false);
            this.LookDown();
            if (PopSimPointCloudAfterEachScan) this.PopOneSimPointCloud();
            currentSimPointCloud.Dispose();
            currentSimPointCloud = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Version GetHWVersion()
        {
            return new Version(2, 0, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Version GetOSVersion()
        {
            return new Version(0, 0, 0); // simulaton
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetSynchState()
        {
            return false; // simulation
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LaserPointer(bool onOff)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateSensorBoardFromKinModule()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPpsBaudrate(int baudrate)
        {
            this.ppsBaudRate = baudrate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetPpsBaudrate()
        {
            return this.ppsBaudRate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetPpsUtcStartDate()
        {
            return "01.01.1970"; // simulation
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetPpsUtcDate()
        {
            // Formatted with the current culture's short date pattern, so the text differs between
            // cultures.
            return DateTime.UtcNow.ToShortDateString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetSynchronisationCounter()
        {
            // Seconds since local midnight; for example 01:00:30 gives 3630.
            return (int)(DateTime.Now - DateTime.Today).TotalSeconds;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLastReceivedNmeaMessage()
        {
            // A $GPZDA sentence whose time field is the synchronisation counter; the remaining
            // fields, the checksum included, are fixed text.
            return string.Format(@"$GPZDA,{0}.00,01,01,2000,-07,00*00", GetSynchronisationCounter());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetNmeaChecksumFailureCounter()
        {
            return 0; // simulation
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetNmeaWithoutPpsCounter()
        {
            return 0; // simulation
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetTotalDriftInNs()
        {
            return 0.0; // simulation
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetDriftInPpm()
        {
            return 0.0; // simulation
        }
        #endregion
    }
}
