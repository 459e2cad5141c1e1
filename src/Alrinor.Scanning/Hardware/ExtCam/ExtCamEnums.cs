namespace Alrinor.Scanning.Hardware.ExtCam
{
    /// <summary>
    /// kind of event reported by the extension camera
    /// </summary>
    public enum ExtCamEvent
    {
        None             = 0,
        NewCam           = 1,
        NewMode          = 2,
        SDKPropertyEvent = 3,
        StateEvent       = 4,
        ObjectEvent      = 5,
        CloseCam         = 6,
        DllAccessErr     = 7
    }

    /// <summary>
    /// supported extension camera models
    /// </summary>
    public enum ExtCameraType
    {
        Unknown  = 0,
        Canon60D = 1,
        Canon70D = 2,
        Canon80D = 3,
        Canon90D = 4
    }
}
