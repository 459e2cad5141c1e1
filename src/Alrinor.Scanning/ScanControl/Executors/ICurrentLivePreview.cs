using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.ScanControl.Executors
{
    /// <summary>
    /// The live preview that the target scan executors publish to the scan control (its <c>CurrentPreview</c>).
    /// </summary>
    public interface ICurrentLivePreview
    {
        LivePreview CurrentPreview { get; set; }
    }
}
