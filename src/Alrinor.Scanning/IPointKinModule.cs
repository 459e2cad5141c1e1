/*
 * Declares the kinematic model that turns raw angle and distance readings into corrected sensor
 * vectors and directions, and maps them back. It also covers the tilt, laser and camera frames,
 * pixel mapping and image correction. Its state is held in the correction parameters, the external
 * camera parameters, temperature and tilt, and it has events for parameter and temperature
 * changes. Forward methods return a Face together with their result, and the matching backward
 * methods take that Face back in.
 */
using System;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning
{
    public interface IPointKinModule
    {
        
        KinParams CorrectionParameters { get; set; }
        ExtCamParamsCollection ExtCamParams { get; set; }
        /// <summary>
        /// Both events are parameterless Actions, so a subscriber has to read CorrectionParameters
        /// or other state itself to see what changed.
        /// </summary>
        event Action KinParamsChanged;
        event Action TemperatureChanged;
        void ChangeTemperature(Temperature temperature);
        void ChangeTilt(Tilt tilt);
       /// <summary>
       /// OriForward starts the forward chain from raw azimuth, elevation and range, while
       /// OriBackward returns three plain doubles rather than typed values.
       /// </summary>
       OriVector OriForward(Angle azRaw, Angle elRaw, Distance rgRaw);
        Tuple<SensorVector, Face> KinLaserForward(OriVector oriVector);
        SensorVector TiltForward(SensorVector sensorVectorBFrame);
        Tuple<SensorDirection, Face> LaserAndTiltForward(OriDirection oriDirection);
        Tuple<SensorDirection, Face> CameraAndTiltForward(OriDirection oriDirection);
        SensorVector TiltBackward(SensorVector sensorVectorGFrame);
        OriVector KinLaserBackward(SensorVector sensorVectorBFrame, Face face);
        OriDirection KinLaserBackward(SensorDirection sensorDirectionBFrame, Face face);
        Tuple<double, double, double> OriBackward(OriVector oriVector, Face face);
        OriDirection LaserAndTiltBackward(SensorDirection directionGFrame, Face face);
        OriDirection CameraAndTiltBackward(SensorDirection directionGFrame, Face face);
        Tilt CorrectTilt(Angle tiltIndexLength, Angle tiltIndexCross, Tilt rawTilt);
        ImagePosition[] GetImagePositions(SensorWindow window);
        Angle DeltaElevation { get; }
        SensorDirection PixelToLaserDirection(SensorDirection imageCenter, Face imageFace,  double imageRotation,  double imageZoom,  double x,  double y);
        /// <summary>
        /// Takes the same image center, face, rotation and zoom as PixelToLaserDirection, but gives
        /// pixel coordinates through out parameters.
        /// </summary>
        void LaserDirectionToPixel(SensorDirection laserDirection, SensorDirection imageCenter, Face imageFace, double imageRotation, double imageZoom, out double x, out double y);
        SensorDirection PixelToCameraDirection(SensorDirection imageCenter, Face imageFace, double imageRotation, double imageZoom, double x, double y);
        Tuple<ExteriorOrientation, InteriorOrientation> CameraPinholeModel(SensorDirection imageCenter, Face imageFace, int imageWidth, int imageHeight);
        ExtCamFisheyeImageOrientation ExtCameraFisheyeModel(OriDirection laserOriDirection, ExtCamParams extCamParams);
       IPointKinModule Clone();
       void ImageDebayeringAndRectification(Texture correctedImage, Texture uncorrectedImage, bool withDistortionCorrection);
       void ImageColorCorrection(Texture correctedImage, Texture uncorrectedImage, Matrix colorCorrection);

       /// <summary>
       /// Gets all PointKin currently technical relevant parameters.
       /// </summary>
       /// <returns>Axis errors, Tilt (Longitudinal, Transversal Axis) and Temperature.</returns>
       Tuple<double, double, double, Tilt, double> GetAllParameters();

        /// <summary>
        /// These overloads repeat the laser and camera conversions for full vectors instead of
        /// directions, with the same pairing of Face between forward and backward.
        /// </summary>
        Tuple<SensorVector, Face> LaserAndTiltForward(OriVector oriVector);
        OriVector LaserAndTiltBackward(SensorVector sensorVector, Face face);
        Tuple<SensorVector, Face> CameraAndTiltForward(OriVector oriVector);
        OriVector CameraAndTiltBackward(SensorVector sensorVector, Face face);
    }
}
