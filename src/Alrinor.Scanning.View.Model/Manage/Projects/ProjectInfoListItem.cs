using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model.Manage.Projects
{
  /// <summary>
  /// List element for displaying quick information on the projects
  /// </summary>
  public class ProjectInfoListItem : IProjectInfo
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="info">other information</param>
    /// <param name="numberOfTargets">optional number of targets</param>
    public ProjectInfoListItem(IProjectInfo info, int numberOfTargets = 0)
    {
      Value = info;
      NumberOfTargets = numberOfTargets;
    }

    /// <summary>
    /// Gets the number of targets contained in this project
    /// </summary>
    public int NumberOfTargets
    {
      get;
      private set;
    }

    #region IProjectInfo Members

    /// <summary>
    /// Gets the value of the instance
    /// </summary>
    public IProjectInfo Value
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the id of the project
    /// </summary>
    public Guid Id
    {
      get { return Value.Id; }
    }

    /// <summary>
    /// Gets the name of the project
    /// </summary>
    public string Name
    {
      get { return Value.Name; }
    }

    /// <summary>
    /// Gets the size of the project
    /// </summary>
    public long Size
    {
      get { return Value.Size; }
    }

    /// <summary>
    /// Gets the number of control points contained in this project
    /// </summary>
    public int NumberOfControlPoints
    {
      get { return Value.NumberOfControlPoints; }
    }

    /// <summary>
    /// Gets the location of the project
    /// </summary>
    public StorageLocation Location
    {
      get { return Value.Location; }
    }

    /// <summary>
    /// Gets the version of the project
    /// </summary>
    public System.Version DataSetVersion
    {
      get { return Value.DataSetVersion; }
    }

    /// <summary>
    /// Gets the scanner type from which the project was created
    /// </summary>
    public ScannerType ScannerType
    {
      get { return Value.ScannerType; }
    }

    /// <summary>
    /// Gets the fast-check modification index
    /// </summary>
    public uint ModificationIndex
    {
      get { return Value.ModificationIndex; }
    }

    #endregion
  }
}
