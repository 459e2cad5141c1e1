namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// The view's link to the scanner and its folders (ViewEnvironment).
    /// </summary>
    public interface IViewEnvironment
    {
        string UsbTransfereFolder { get; }
    }
}
