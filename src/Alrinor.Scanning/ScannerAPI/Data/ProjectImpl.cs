#region

using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;

#endregion

namespace Alrinor.Scanning.ScannerAPI.Data
{
  /// <summary>
  ///   Defines necessary informations about a project
  /// </summary>
  internal class ProjectImpl : IProject
  {
    // Constructors
    #region ProjectImpl (ProjectInfo, Project)
    /// <summary>
    ///   Initializes a new instance of ProjectImpl class
    /// </summary>
    /// <param name = "projectInfo">Info of the project, providing its size</param>
    /// <param name = "project">The project</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ProjectImpl(ProjectInfo projectInfo, Project project)
    {
      Description = project.Description;
      Creator = project.Creator;
      CreationDate = project.Date;

      // Amount of stations of a project
      NumberOfStations = project.Stations.Count();

      Name = project.Name;
      Id = project.Id;

      Size = projectInfo.Size;
    }
    #endregion

    #region Properties
    /// <summary>
    ///   Description /Comment on the project
    /// </summary>
    public string Description
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    ///   Creator of the project
    /// </summary>
    public string Creator
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    ///   Creation date of the project
    /// </summary>
    public DateTime CreationDate
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    ///   Number of stations of the project
    /// </summary>
    public int NumberOfStations
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    ///   Name of the project
    /// </summary>
    public string Name
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    ///   Guid of the project
    /// </summary>
    public Guid Id
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    ///   Size of complete project in bytes
    /// </summary>
    public long Size
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }
    #endregion
  }
}
