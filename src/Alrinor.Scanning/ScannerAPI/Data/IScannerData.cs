using System.Collections.Generic;
using System;
using System.Windows.Media.Imaging;

namespace Alrinor.Scanning.ScannerAPI.Data
{
	/// <summary>
	/// Interface for data from the scanner.
	/// </summary>
	public interface IScannerData
	{
		/// <summary>
		/// Connects the WIM database to a given path
		/// </summary>
		/// <param name="basePath">Path to create the WIM database</param>
		/// <returns>True on success. False on failure.</returns>
		bool Connect(string basePath);

		/// <summary>
		/// Returns a challenge for authentication. 
		/// Call this method before trying to connect a remote data server.
		/// </summary>
		/// <returns>The challenge</returns>
		string GetChallengeForAuthentication();

		/// <summary>
		/// Gets the scan results.
		/// </summary>
		List<IScanResult> GetScanResults(Guid projectId, Guid scanWorldId);

		bool CanColorizePoints(Guid projectId, Guid scanWorldId);

        IEnumerable<IScanLine> GetScanData(Guid projectId, Guid scanWorldId, Guid resultId, IAdvancedConfiguration advancedConfiguration, string responseKey);

		/// <summary>
		/// Gets the target results.
		/// </summary>
		List<ITargetResult> GetTargetResults(Guid projectId, Guid scanWorldId);

		/// <summary>
		/// Gets the target results.
		/// </summary>
		List<ITargetResult> GetTargetResults(Guid projectId, Guid scanWorldId, bool applyScaleFactor);

        SortedList<int, ITargetData> GetTargetData(Guid projectId, Guid scanWorldId, Guid resultId, bool isFaceTwo, string responseKey);

		SortedList<int, ITargetData> GetTargetData(Guid projectId, Guid scanWorldId, Guid resultId, bool isFaceTwo, string responseKey, bool applyScaleFactor);

		/// <summary>
		/// Gets the image results.
		/// </summary>
		List<IImageResult> GetImageResults(Guid projectId, Guid scanWorldId);

        IEnumerable<Data.IImageData> GetImageData(Guid projectId, Guid scanWorldId, Guid resultId);

		/// <summary>
		/// Gets the project info.
		/// </summary>
		List<IProject> GetProjects();

		/// <summary>
		/// Copies the derectory of a project to another location.
		/// </summary>
		bool CopyProject(Guid id, string exportPath, bool overwrite);

		/// <summary>
		/// Deletes a project.
		/// </summary>
		/// <param name="id">Id of the project</param>
		void DeleteProject(Guid id);

		/// <summary>
		/// Gets all stations of a given project.
		/// </summary>
		/// <param name="projectId">Id of the project</param>
		/// <returns>List of stations</returns>
		List<IStation> GetStations(Guid projectId);

		/// <summary>
		/// Gets all setups of a given project.
		/// </summary>
		/// <param name="projectId">Id of the project</param>
		/// <returns>List of setups</returns>
		List<IScanWorld> GetScanWorlds(Guid projectId, Guid stationId);

		/// <summary>
		/// Gets the wim export progress.
		/// </summary>
		int GetProgress();

		/// <summary>
		/// Gets all predefined target types for the connected scanner.
		/// </summary>
		/// <returns>ITargetType</returns>
		List<Data.ITargetType> GetPredefinedTargetTypes(IScannerInfo scannerInfo);

		/// <summary>
		/// Starts a local data server.
		/// </summary>
		bool StartLocalDataServer();

		/// <summary>
		/// Stops the local data server.
		/// </summary>
		void StopLocalDataServer();

		/// <summary>
		/// Returns the distance to object from the given scan at a specified direction.
		/// </summary>
		/// <param name="projectId">ProjectId</param>
		/// <param name="scanWorldId">ScanWorldId</param>
		/// <param name="resultId">ResultId</param>
		/// <param name="az">Azimuth-Angle in radian</param>
		/// <param name="el">Elevation-Angle in radian</param>
		/// <returns>distance in mm</returns>
		double GetDistanceFromScan(Guid projectId, Guid scanWorldId, Guid resultId, double az, double el);
	}
}
