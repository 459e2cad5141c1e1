using System;

namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
  /// <summary>
  /// Point to find corresponding DB entry
  /// </summary>
  public interface IPointToFind
  {
    /// <summary>
    /// Represents a position in space including its accuracy
    /// </summary>
    IVector3D CoordsVector { get; }

    /// <summary>
    /// Temporary name for this target point, which should be different 
    /// from any names known in the db!
    /// </summary>
    string TmpName { get; }

    /// <summary>
    /// ID of the project to search for matching targets
    /// </summary>
    Guid ControlProjectId { get; }

    /// <summary>
    /// If the result of the algorithm contains a corresponding DB point we link it together with 
    /// the result splitted in two files. By this means the user can save both (results and points),
    /// BUT he can only use them together
    /// </summary>
    Guid ResultId { get; }
  }
}
