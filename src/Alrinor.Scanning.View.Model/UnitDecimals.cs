/*
 * Decimal place counts from zero to four; each member's value equals its count.
 */
namespace Alrinor.Scanning.View.Model {
    public enum UnitDecimals {
        Zero,
        One,
        Two,
        Three,
        Four
    }
}
