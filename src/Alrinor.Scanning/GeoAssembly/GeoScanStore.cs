/*
 * Wraps an IScanStore and exposes project storage. It covers listing, reading, updating and
 * deleting projects, setups, results and points, plus reading scan data, disk management, and
 * import and clone operations. Every method passes its arguments to the same-named call on the
 * wrapped store and returns that result unchanged, with no caching or checks added here. Scan data
 * is read through a handle: OpenScanBlob returns a Guid, which GetLineStream and CloseScanBlob
 * then take. CloneProject fills two Guid tokens through out parameters, and GetProgress and Cancel
 * each take a Guid token.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using Alrinor.Scanning.Data;


namespace Alrinor.Scanning.GeoAssembly
{
  public class GeoScanStore
  {
    /// <summary>
    /// This field is the class's only state. The constructor assigns it once without a null check,
    /// so a null store fails on the first forwarded call.
    /// </summary>
    private IScanStore scanStore;

    /// <summary>
    /// As in GeoScanControl, every method here is NoInlining, so the JIT never inlines any of them.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GeoScanStore(IScanStore scanStore)
    {
      this.scanStore = scanStore;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<ProjectInfo> GetProjects()
    {
      return scanStore.GetProjects();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ProjectInfo GetProjectInfo(Guid id)
    {
      return scanStore.GetProjectInfo(id);
    }

    /// <summary>
    /// The source is a raw IScanStore, not a GeoScanStore, so any implementation can be passed. The
    /// returned Guid comes straight from the wrapped store.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Guid ImportProject(Guid projectID, IScanStore sourceScanStore)
    {
      return scanStore.ImportProject(projectID, sourceScanStore);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Cancel(Guid token)
    {
      scanStore.Cancel(token);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Project GetProject(Guid id)
    {
      return scanStore.GetProject(id);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result[] GetResults(Guid projectId, Guid setupId)
    {
      return scanStore.GetResults(projectId, setupId);
    }

    /// <summary>
    /// Selects results by int ids, whereas DeleteResult and OpenScanBlob identify a result by Guid.
    /// The array goes to the store as given, including when it is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result[] GetListedResults(Guid projectId, Guid setupId, int[] resultIds)
    {
      return scanStore.GetListedResults(projectId, setupId, resultIds);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetNoOfResults(Guid projectId, Guid setupId)
    {
      return scanStore.GetNoOfResults(projectId, setupId);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Setup GetSetup(Guid projectId, Guid setupId)
    {
      return scanStore.GetSetup(projectId, setupId);
    }

    /// <summary>
    /// The compiler picks among the Update overloads by the argument's static type. A Point[] goes
    /// to the store in one call rather than one call per point.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update(Project project)
    {
      scanStore.Update(project);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update(Point point)
    {
      scanStore.Update(point);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update(Point[] points)
    {
      scanStore.Update(points);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update(Result result)
    {
      scanStore.Update(result);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update(Setup setup)
    {
      scanStore.Update(setup);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Activity GetActivity(Guid projectId, Guid activityId)
    {
      return scanStore.GetActivity (projectId, activityId);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DeleteProject(Guid id)
    {
      scanStore.DeleteProject (id);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DeleteResult(Guid projectId, Guid resultId)
    {
      scanStore.DeleteResult(projectId, resultId);
    }

    /// <summary>
    /// The deleteUnusedCoordinates flag is passed through unchanged, so the store decides what to
    /// do with coordinates that no other point uses.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DeletePoint(Point p, bool deleteUnusedCoordinates)
    {
      scanStore.DeletePoint(p, deleteUnusedCoordinates);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Stream GetBlobSliceStream(Guid projectId, Guid BlobSliceId)
    {
      return (scanStore.GetBlobSliceStream(projectId, BlobSliceId));
    }

    /// <summary>
    /// The returned Guid is the handle that GetLineStream and CloseScanBlob take for this result's
    /// scan data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Guid OpenScanBlob(Guid projectId, Guid resultId)
    {
      return(scanStore.OpenScanBlob(projectId, resultId));
    }

    /// <summary>
    /// Reads one line of an open blob. lineNumber goes to the store as given, with no range check
    /// here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Stream GetLineStream(Guid blobHandle, Int32 lineNumber)
    {
      return(scanStore.GetLineStream(blobHandle, lineNumber));
    }

    /// <summary>
    /// Ends use of a handle from OpenScanBlob. Nothing in this class tracks which handles are open.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CloseScanBlob(Guid blobHandle)
    {
      scanStore.CloseScanBlob(blobHandle);
    }

    /// <summary>
    /// guessDirection goes to the store unchanged, and the store decides which Coordinate to
    /// return.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Coordinate GetScanPoint(Guid projectId, Guid resultId, Direction guessDirection)
    {
      return(scanStore.GetScanPoint(projectId, resultId, guessDirection));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Preview GetPreview(PreviewRequest request)
    {
      return scanStore.GetPreview(request);
    }
      
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Point[] GetPoints(Guid projectId)
    {
      return scanStore.GetPoints(projectId);
    }
      
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Point GetPoint(Guid projectId, Guid pointId)
    {
      return scanStore.GetPoint(projectId, pointId);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DiskInfo GetDiskInfo(StorageLocation location)
    {
      return(scanStore.GetDiskInfo(location));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Format(StorageLocation location)
    {
      scanStore.Format(location);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Progress GetProgress(Guid token)
    {
      return scanStore.GetProgress(token);
    }

    /// <summary>
    /// Both tokens are filled by the wrapped store through out parameters. They are Guids of the
    /// same type that GetProgress and Cancel take.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CloneProject (Guid projectId, StorageLocation destLocation, bool cleanDestination, out Guid progressToken, out Guid subProgressToken)
    {
      scanStore.CloneProject (projectId, destLocation, cleanDestination, out progressToken, out subProgressToken);
    }
  }
}
