namespace Alrinor.Scanning.View.Model {
    public enum PendingCallPolicy {
        /// <summary>
        /// Any subsequent call will dismiss the call
        /// </summary>
        NoPendingCalls,

        /// <summary>
        /// Subsequent calls will be put on queue
        /// </summary>
        OnePendingCallWithOverwrite,

        /// <summary>
        /// Subsequent calls will be put on queue
        /// </summary>
        QueuePendingCalls
    }
}
