/*
 * Exposes the laser-scanner simulator to remote clients: every operation and property is passed
 * straight to one of two simulator objects given at construction, and nothing is kept or changed
 * on the way. Scene content (replay files, walls, targets, simulated point clouds), the stack of
 * simulated clouds, the per-scan pop and blend switches and real-time simulation all go to the
 * sensor simulator. Only real image generation goes to the camera simulation. The result of each
 * push call is whatever the sensor simulator returns.
 */
using System;
using System.ServiceModel;

namespace Alrinor.Scanning.P20.Simulation
{
    /// <summary>
    /// One service object serves every client, and WCF runs its calls one at a time. So the two
    /// simulators never see concurrent calls through this class, though any other code holding them
    /// can. The object-graph limit is raised to its maximum so that large replies, such as a long
    /// stack of names, can be serialized. Because the constructor takes arguments, the host must be
    /// given a ready-made instance.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, MaxItemsInObjectGraph = Int32.MaxValue)]
    public class SimulatorControlService : ISimulatorControl
    {
        /// <summary>
        /// Handles every operation except RealImage.
        /// </summary>
        private readonly P20SensorSimulator sensorSimImpl;
        /// <summary>
        /// Used only by RealImage.
        /// </summary>
        private readonly VectorCameraSimulation cameraSimImpl;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SimulatorControlService(P20SensorSimulator sensorSimImpl, VectorCameraSimulation cameraSimImpl)
        {
            this.sensorSimImpl = sensorSimImpl;
            this.cameraSimImpl = cameraSimImpl;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool PushReplayFile(string filePath)
        {
            return this.sensorSimImpl.PushReplayFile(filePath);
        }

        /// <summary>
        /// Unset optional arguments reach the simulator as null, and it decides what a missing
        /// normal, tilt, temperature or name means.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool PushWall(OriVector center, Distance width, Distance height, OriVector normal = null, Tilt tilt = null, Temperature? temperature = null, string name = null)
        {
            return this.sensorSimImpl.PushWall(center, width, height, normal, tilt, temperature, name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool PushSimulatedPointCloud(Tilt tilt, Temperature? temperature, string name)
        {
            return this.sensorSimImpl.PushSimulatedPointCloud(tilt, temperature, name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool PushBlackAndWhite6InchTarget(OriVector center, OriVector normal, Tilt tilt, Temperature? temperature, string name)
        {
            return this.sensorSimImpl.PushBlackAndWhite6InchTarget(center, normal, tilt, temperature, name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool PushBlueRing6InchTarget(OriVector center, OriVector normal)
        {
            return this.sensorSimImpl.PushBlueRing6InchTarget(center, normal);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PopAllSimPointClouds()
        {
            // Clears the simulator's whole replay-file collection through its PopAllReplayFiles
            // call.
            this.sensorSimImpl.PopAllReplayFiles();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PopOneSimPointCloud()
        {
            this.sensorSimImpl.PopOneSimPointCloud();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetSimPointCloudStack()
        {
            // Returns the simulator's replay-files stack as an array of strings, so the client
            // sees the stack as it was at the time of the call.
            return this.sensorSimImpl.GetReplayFilesStack();
        }

        /// <summary>
        /// Stored in the sensor simulator, so the setting lasts across calls and clients.
        /// </summary>
        public bool PopSimPointCloudAfterEachScan
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.sensorSimImpl.PopSimPointCloudAfterEachScan;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.sensorSimImpl.PopSimPointCloudAfterEachScan = value;
            }
        }

        public bool PopSimPointCloudBeforeEachScan
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.sensorSimImpl.PopSimPointCloudBeforeEachScan;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.sensorSimImpl.PopSimPointCloudBeforeEachScan = value;
            }
        }

        public bool BlendSimPointClouds
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.sensorSimImpl.BlendSimulatedPointCloud;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.sensorSimImpl.BlendSimulatedPointCloud = value;
            }
        }

        /// <summary>
        /// Switches real-time simulation on the sensor simulator, not on the camera.
        /// </summary>
        public bool RealTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.sensorSimImpl.RealTimeSimulation;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.sensorSimImpl.RealTimeSimulation = value;
            }
        }

        /// <summary>
        /// The only member that reaches the camera simulation.
        /// </summary>
        public bool RealImage
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.cameraSimImpl.RealImageGeneration;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.cameraSimImpl.RealImageGeneration = value;
            }
        }
    }
}
