namespace Alrinor.Scanning
{
    /// <summary>
    /// Source that cancels, suspends and resumes the tasks holding its <see cref="Token"/>.
    /// </summary>
    public interface ICancellationTokenSourceEx
    {
        ICancellationTokenEx Token { get; }

        void Cancel();

        void Suspend();

        void Resume();
    }
}
