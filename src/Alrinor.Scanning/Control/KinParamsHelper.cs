using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.Control
{
    public static class KinParamsHelper
    {
        /// <summary>
        /// Gets the family of the kinematic parameters this system's kinematic module (P20 kinematics) uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KinParamsFamily GetKinParamsFamily()
        {
            return KinParamsFamily.KinParamsFamilyP20;
        }
    }
}
