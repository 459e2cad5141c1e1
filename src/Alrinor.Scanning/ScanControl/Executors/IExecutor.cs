namespace Alrinor.Scanning.ScanControl.Executors
{
    using Alrinor.Scanning.Data;

    /// <summary>
    /// Interface for all scanner executors.
    /// Exectutors have only one operation: execute
    /// </summary>
    public interface IExecutor
    {
        /// <summary>
        /// The result of the execution
        /// </summary>
        Result Result { get; }

        /// <summary>
        /// Execute the action.
        /// </summary>
        ResultState Execute();
    }
}
