namespace Alrinor.Scanning.Control
{
    public static class ScanControlStateExtensions
    {
        /// <summary>
        /// True if every flag of <paramref name="flag"/> is set in <paramref name="state"/>.
        /// </summary>
        public static bool CheckFlag(this ScanControlState state, ScanControlState flag)
        {
            return (state & flag) == flag;
        }

        /// <summary>
        /// True if every flag of <paramref name="flag"/> is set and no <see cref="ScanControlState.Error"/> flag is.
        /// </summary>
        public static bool CheckFlagAndNoError(this ScanControlState state, ScanControlState flag)
        {
            return state.CheckFlag(flag) && (state & ScanControlState.Error) == 0;
        }
    }
}
