namespace Alrinor.Scanning.Data
{
    public static class CaAKinematicParameterTypeExtensions
    {
        /// <summary>
        /// Gets whether the parameter is one of the five angular parameters that the angular check and adjust estimates.
        /// </summary>
        public static bool IsAngular(this CaAKinematicParameter.ParameterType type)
        {
            switch (type)
            {
                case CaAKinematicParameter.ParameterType.Lam1UserAtBaseTemperature:
                case CaAKinematicParameter.ParameterType.Lam2UserAtBaseTemperature:
                case CaAKinematicParameter.ParameterType.MuUserAtBaseTemperature:
                case CaAKinematicParameter.ParameterType.EpsUserAtBaseTemperature:
                case CaAKinematicParameter.ParameterType.DelElUserAtBaseTemperature:
                    return true;
                default:
                    return false;
            }
        }
    }
}
