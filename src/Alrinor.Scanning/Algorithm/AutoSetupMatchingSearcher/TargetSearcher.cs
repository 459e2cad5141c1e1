using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
  /// <summary>
  /// This class is used by the Professional Resection step in Scan Wizard. It
  /// calculates the corresponding point in the database to its measured point.
  /// It is intended to be a nice wrapper for <see cref="IAutoSetupMatchingSearcher"/> instances
  /// </summary>
  public class TargetSearcher : ITargetSearcher
  {
    #region Fields

    /// <summary>
    /// These traces should be used to analyze the results of the searcher.
    /// </summary>
    private static readonly TraceSource Trace = new TraceSource("AUTORESECTION");
    private readonly IScanStore _store;

    /// <summary>
    /// One or more method for searching targets
    /// </summary>
    private readonly IAutoSetupMatchingSearcher _searcher;

    /// <summary>
    /// Since every <see cref="IPointToFind"/> has a different <see cref="Guid"/> we need to gather
    /// every <see cref="Point"/> from those <see cref="Guid"/>s. This list maintains these points
    /// and maps their indexes to the matches of the searcher.
    /// </summary>
    private IList<Point> controlPoints;

    /// <summary>
    /// The control points as vectors
    /// </summary>
    private IList<IVector3D> measPoints;

    private static int count;
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="TargetSearcher"/> class.
    /// </summary>
    /// <param name="scanStore">The scan store to get coordinates from</param>
    /// <param name="useCpp">If true C++, otherwise managed C# searching algorithms will be used
    /// as a back end.</param>
    public TargetSearcher(IScanStore scanStore, bool useCpp)
    {
      _searcher = useCpp ? new AutoSetupMatchingSearcherCpp() as IAutoSetupMatchingSearcher : new AutoSetupMatchingSearcherCSharp(); 
      _store = scanStore;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TargetSearcher"/> class.
    /// </summary>
    /// <param name="scanStore">The scan store to get coordinates from</param>
    /// <param name="searcher">The target searching algorithm that should be used.</param>
    public TargetSearcher(IScanStore scanStore, IAutoSetupMatchingSearcher searcher)
    {
      _searcher = searcher;
      _store = scanStore;
    }

    #endregion

    #region ITargetSearcher implementation

    /// <summary>
    /// For each given <see cref="IPointToFind"/> a set of <see cref="Point"/>s with matching 
    /// distances are returned.<br/>
    /// Maybe we need one point several times in the 
    /// results, if the measurement has flaws, so the corresponding entry in the database 
    /// will be returned more than once!
    /// </summary>
    /// <param name="measuredTargets">The measured targets.</param>
    /// <returns></returns>
    public ITargetSearchResult FindCorrespondingTargets(IList<IPointToFind> measuredTargets)
    {
      controlPoints = getControlPoints(measuredTargets);

      // Get distance vector concerning the initial guess(es)
      var initialPos = getVectorsOfMeasuredPoints(measuredTargets);
      this.measPoints = getVectorsOfControlPoints(this.controlPoints);

      // Start searching
      IList<IMatch> matches = _searcher.FindMatches(this.measPoints, initialPos, 
                                                    SearchTolerance.Standard);
      
      if (Trace.Switch.ShouldTrace(TraceEventType.Information))
      {
        bool ctrlIdOK, measIdOk;
        if (matches != null && matches.Count > 0)
        {
            // Only trace appropriate information, 
            // the algorithm will throw an exception if we search for NaN or if parameters are wrong!
            ctrlIdOK = matches.Max(_ => _.ControlPoint) < this.measPoints.Count &&
                       matches.Min(_ => _.ControlPoint) >= 0;
            measIdOk = matches.Max(_ => _.Measurement) < initialPos.Count &&
                       matches.Min(_ => _.Measurement) >= 0;
        }
        else
        {
            ctrlIdOK = false;
            measIdOk = false;
        }

        if (!(ctrlIdOK && measIdOk))
        {
          Trace.TraceEvent(TraceEventType.Information, 0,
              "AutoMatchingSearcher did not return expected matches");
          }
        }

        // Now prepared the searched results to follow the defined interface
      return PrepareSearchResult(matches, measuredTargets);
    }

    /// <summary>
    /// Return a new temporary name of the form "Resection_XYZ" where XYZ 
    /// is a number starting from zero.
    /// </summary>
    /// <returns>A guaranteed new temporary name</returns>
    public string GetNewTempName()
    {
      return string.Format("Resection_{0}", count++);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Reformat the result of PointPatternSearching to follow the <see cref="ITargetSearchResult"/> 
    /// interface
    /// </summary>
    /// <param name="searchResult">The searching results</param>
    /// <param name="measuredPoints">The measured points used for this searching</param>
    /// <returns>A new <see cref="ITargetSearchResult"/></returns>
    private ITargetSearchResult PrepareSearchResult(IList<IMatch> searchResult, 
                                                    IList<IPointToFind> measuredPoints)
    {
      ITargetSearchResult result = new TargetSearchResult();

      // Process each individual match
      var measuredArea = searchResult.Select(_ => _.Measurement).Distinct().ToArray();
      foreach (var area in measuredArea)
      {
        var matches = searchResult.Where(_ => _.Measurement == area).Select(_ => _.ControlPoint);
        var finalMatches = matches.Select(_ => (IMatchPoint)new MatchPoint(controlPoints[_], this))
                                  .ToList();
        result.Matches.Add(new TargetSearchMatch(measuredPoints[area], finalMatches));
      }

      return result;
    }

    /// <summary>
    /// Puts all control <see cref="Alrinor.Scanning.Data.Point"/>s into a list using the our store
    /// </summary>
    /// <param name="measuredTargets">The <see cref="IPointToFind"/> interfaces of the src database.</param>
    /// <returns>A list of <see cref="Alrinor.Scanning.Data.Point"/>s that were queried from the database store</returns>
    private IList<Point> getControlPoints(IList<IPointToFind> measuredTargets)
    {
      var controlPoints = new List<Point>();

      foreach (var id in measuredTargets.Select(_ => _.ControlProjectId).Distinct())
      {
          Point[] pts = _store.GetPoints(id);
          if (pts != null)
          {
              controlPoints.AddRange(pts);
          }
      }

      return controlPoints;
    }

    /// <summary>
    /// Transforms the <see cref="Point"/>s to the internal <see cref="IVector3D"/> interface
    /// </summary>
    /// <param name="points">The controlpoints</param>
    /// <returns>A list of <see cref="IVector3D"/> that represent the points.</returns>
    private List<IVector3D> getVectorsOfControlPoints(IEnumerable<Point> points)
    {
      return points.Select(_ => (IVector3D)new Vector3D(_.Easting, _.Northing, _.Height)).ToList();
    }

    /// <summary>
    /// Transforms the <see cref="IPointToFind"/> to the internal <see cref="IVector3D"/> interface
    /// </summary>
    /// <param name="points">The measured points</param>
    /// <returns>A list of <see cref="IVector3D"/> that represent the points.</returns>
    private List<IVector3D> getVectorsOfMeasuredPoints(IEnumerable<IPointToFind> points)
    {
      return points.Select(_ => (IVector3D)new Vector3D(_.CoordsVector.X, _.CoordsVector.Y, _.CoordsVector.Z)).ToList();
    }

    #endregion

    #region Underlying classes are folowed

    /// <summary>
    /// Represents a matching part of the database.
    /// </summary>
    private class MatchPoint : IMatchPoint
    {
      public Alrinor.Scanning.Data.Point Point { get; private set; }

      public TargetSearcher Parent { get; private set; }

      public MatchPoint(Alrinor.Scanning.Data.Point point, TargetSearcher parent)
      {
        Parent = parent;
        Point = point;
      }

      /// <summary>
      /// Getter for the point in the database
      /// </summary>
      public IVector3D AsVector
      {
        get
        {
          var easting = this.Point.Easting;
          var northing = this.Point.Northing;
          var height = this.Point.Height;
          return new Vector3D(easting, northing, height);
        }
      }

      /// <summary>
      /// Name of the controlpoint
      /// </summary>
      public string Name { get { return Point.Name; } }

      // Return the basic point, if conversion is accessed like (Vector3D)this
      public static implicit operator Vector3D(MatchPoint f)
      {
        return (Vector3D)f.AsVector;
      }

    }

    /// <summary>
    /// Represents a database entry.
    /// </summary>
    private class TargetSearchMatch : ITargetSearchMatch
    {
      public IPointToFind TemporaryPoint { get; private set; }

      public IList<IMatchPoint> ControlPoints { get; private set; }

      public TargetSearchMatch(IPointToFind temporaryPoint, IList<IMatchPoint> controlPoints)
      {
        TemporaryPoint = temporaryPoint;
        ControlPoints = controlPoints;
      }

      public void DropFromDb()
      {
        throw new NotImplementedException();
      }

    }
    #endregion
  }
}
