namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// Power management of the Marvin platform (P30 class hardware); its base board reports the same
    /// sources and switches as the P20 one.
    /// </summary>
    public class P30PowerManagement : P20PowerManagement
    {
        public P30PowerManagement(IP20BaseBoard baseBoard)
            : base(baseBoard)
        {
        }
    }
}
