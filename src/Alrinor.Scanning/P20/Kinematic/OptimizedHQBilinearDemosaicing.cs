/*
 * Demosaicing subclass that adds nothing to its base and passes the image distortion straight
 * through.
 */
namespace Alrinor.Scanning.P20.Kinematic
{
   public class OptimizedHQBilinearDemosaicing : HQBilinearDemosaicing
   {
      public OptimizedHQBilinearDemosaicing(ImageDistortion imageDist)
         : base(imageDist)
      { }
   }
}
