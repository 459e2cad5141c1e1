namespace Alrinor.Scanning.Data
{
    public static class TargetFitTypeExtensions
    {
        /// <summary>
        /// Gets the diameter in meters a target of the given fit type has unless the user sets another.
        /// </summary>
        public static double GetDefaultDiameter(this TargetFitType fitType)
        {
            switch (fitType)
            {
                case TargetFitType.Spherical100:
                    return 0.1;
                case TargetFitType.HDS6100:
                case TargetFitType.HDS6100_6th_Gen:
                case TargetFitType.BlackWhite:
                    return 0.1524;
                case TargetFitType.BlackWhite4:
                    return 0.1016;
                case TargetFitType.BlackWhite3:
                    return 0.0762;
                default:
                    return 0.1453;
            }
        }
    }
}
