/*
 * Defines a kinematic module that keeps all of its base behaviour except which sub-modules it
 * builds, plus an empty ColorMapping type; every sub-module is built from the same
 * correctionParams.
 */
namespace Alrinor.Scanning.P20.Kinematic
{
   public class ColorMapping
   {
      public ColorMapping() {}
   }

   public class OptimizedP20KinModule : P20KinModule
   {
      public OptimizedP20KinModule()
         : base()
      {
      }

      // Cloning API 
      protected override IPointKinModule CreateInstance()
      {
         // Creates the derived type rather than the base, so cloned modules also build the
         // sub-modules listed below.
         return new OptimizedP20KinModule();
      }

      protected override void CreateKinSubModules()
      {

         rayKinematics = new RayPointKinematics(correctionParams);
         rayTiltCorrection = new RayPointTiltCorrection(correctionParams);
         // The optical and image distortion objects are held in locals so that one instance feeds
         // both its field and the module that depends on it: cameraKin gets opticalDist, and
         // demosaicing gets imageDist.
         OpticalDistortion opticalDist = new OpticalDistortion(correctionParams);
         opticalDistortion = opticalDist;
         cameraKin = new CameraPointKinematics(correctionParams, opticalDist);
         ImageDistortion imageDist = new ImageDistortion(correctionParams);
         imageDistortion = imageDist;
         demosaicing = new OptimizedHQBilinearDemosaicing(imageDist);
         imagePositions = new ImagePositions();
         cameraPinholeModel = new PinholeCameraProjection(correctionParams);

      }

   }
}
