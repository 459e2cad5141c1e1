using System.ServiceModel;
using System.ServiceModel.Web;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// The read-only part of the scan control that <c>ScanControlServiceHost</c> serves over HTTP (REST, GET) on the scanner.
    /// </summary>
    [ServiceContract]
    public interface IScanControlHttp
    {
        [OperationContract]
        [WebGet(UriTemplate = "SystemInfo")]
        SystemInfo GetSystemInfo();

        [OperationContract]
        [WebGet(UriTemplate = "PowerInfo")]
        PowerInfo GetPowerInfo();

        [OperationContract]
        [WebGet(UriTemplate = "Progress")]
        ScanControlProgress GetProgress();
    }
}
