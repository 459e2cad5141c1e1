/*
 * Shares one static CaAState across the process, starting at Init, its zero value.
 */
namespace Alrinor.Scanning.View.Model
{
    public static class CaAApplication
    {
        public static CaAState CurrentCaAState;
    }
}
