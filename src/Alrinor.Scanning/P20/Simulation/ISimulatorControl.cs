/*
 * Defines the WCF contract a client uses to drive a simulator remotely. Push operations add replay
 * files, targets, walls or simulated point clouds, and each reports a bool. Pop operations remove
 * one or all entries, and GetSimPointCloudStack returns the stack as strings.
 */
using System.ServiceModel;
using System.Runtime.CompilerServices;


namespace Alrinor.Scanning.P20.Simulation
{
  [ServiceContract]
  public interface ISimulatorControl
  {
    [OperationContract]
    bool PushReplayFile(string filePath);

    [OperationContract]
    bool PushBlackAndWhite6InchTarget(OriVector center, OriVector normal = null, Tilt tilt = null,
      Temperature? temperature = null, string name = null);

    [OperationContract]
    bool PushWall(OriVector center, Distance width, Distance height, OriVector normal = null, Tilt tilt = null,
      Temperature? temperature = null, string name = null);

    [OperationContract]
    bool PushSimulatedPointCloud(Tilt tilt = null, Temperature? temperature = null, string name = null);

    [OperationContract]
    bool PushBlueRing6InchTarget(OriVector center, OriVector normal = null);

    [OperationContract]
    void PopOneSimPointCloud();

    [OperationContract]
    void PopAllSimPointClouds();

    [OperationContract]
    string[] GetSimPointCloudStack();

    /// <summary>
    /// Putting OperationContract on each accessor exposes the getter and setter as separate remote
    /// operations. Reading a flag and then writing it therefore costs two service calls.
    /// </summary>
    bool PopSimPointCloudAfterEachScan { [OperationContract] get; [OperationContract] set; }

    bool PopSimPointCloudBeforeEachScan { [OperationContract] get; [OperationContract] set; }

    bool BlendSimPointClouds { [OperationContract] get; [OperationContract] set; }

    bool RealTime { [OperationContract] get; [OperationContract] set; }

    bool RealImage { [OperationContract] get; [OperationContract] set; }
  }
}
