namespace Alrinor.Scanning.View.Infrastructure
{
    /// <summary>
    /// The suggested soft keyboard types.
    /// </summary>
    public enum InputType
    {
        /// <summary>
        /// A numeric soft keyboard.
        /// </summary>
        Numeric,

        /// <summary>
        /// An alphanumeric soft keyboard.
        /// </summary>
        Alphanumeric,

        /// <summary>
        /// A code soft keyboard.
        /// </summary>
        Code
    }
}
