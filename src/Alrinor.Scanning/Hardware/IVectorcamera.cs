using System;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Hardware
{
    /// <summary>
    /// Type of the Vector Camera Board
    /// </summary>
    public enum VectorCameraType
    {
        /// <summary>
        /// (former: CamBoardPID300Xena)
        /// ISSC, Xena, Minutiae, LiveImage firmware
        /// </summary>
        Pid300Xena,

        /// <summary>
        /// (former: CamBoardPID301Roadrunner)
        /// ISSC Starcore UngerboeckTel firmware
        /// </summary>
        Pid301Roadrunner,

        /// <summary>
        /// new ADV515/512 with 8MB SRAM (initial avilability in TPS300 maybe 700 as well)
        /// </summary>
        Pid302RoadrunnerNewAdv,

        /// <summary>
        /// new ADV515/512 with 8MB SRAM and SDRAM (HDR) (initial availability in TPS500, MS60)
        /// </summary>
        Pid303RoadrunnerNewSdram,

        /// <summary>
        /// camera type the simulation reports
        /// </summary>
        MicroCameraSensors
    }  

    public delegate void VectorCameraTypeAvailableEventHandler(VectorCameraTypeMessage args);

    /// <summary>
    /// access to the vector camera board
    /// </summary>
    public interface IVectorCamera : IDisposable
    {
        void Initialize(bool fittingCameraRight);

        ICameraStates State { get; }

        bool FittingCameraRight { get; }

        void PrepareLiveImageMode();

        void GrabLiveImage(int zoom, double angle, TimeSpan integrationTime, byte[] buffer, long bufferOffset);

        void CancelLiveImageMode();

        TimeSpan GrabRawSnapShotImage(int imgWidth, TimeSpan integrationTime, Texture image);

        TimeSpan GrabRawSnapShotImage(int imgWidth, TimeSpan integrationTime, CameraGains cameraGains, Texture image, TimeSpan? timeout);

        void SetColorGain(float totalredgain, float totalgreengain, float totalbluegain);

        void ConfigureAutoExposure(byte optimalEv, byte hysteresisEv);

        void StartLog(string filePath);

        void StopLog();

        VectorCameraType VectorCameraType { get; }

        event VectorCameraTypeAvailableEventHandler VectorCameraTypeAvailable;

        event EventHandler ImageAcquired;

        event EventHandler StateChanged;
    }
}
