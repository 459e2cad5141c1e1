using System;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface delivering target result data.
    /// </summary>
    public interface ITargetResult
    {
        /// <summary>
        /// Gets the creation date.
        /// </summary>
        DateTime CreationDate { get; }

        /// <summary>
        /// Gets a value whether Face I and II are available.
        /// </summary>
        bool HasTwoFaces { get; }

        /// <summary>
        /// Gets a value whether the compensator has been used when scanning.
        /// </summary>
        bool Compensator { get; }

        /// <summary>
        /// Gets the target type.
        /// </summary>
        string TargetType { get; }

        /// <summary>
        /// Gets the target height.
        /// </summary>
        double TargetHeight { get; }

        /// <summary>
        /// Gets the fit type used when scanning.
        /// </summary>
        FitType TargetFitType { get; }

        /// <summary>
        /// Gets the diameter of the target.
        /// </summary>
        double TargetDiameter { get; }

        /// <summary>
        /// Gets the northing  value of the computed point.
        /// </summary>
        double Northing { get; }

        /// <summary>
        /// Gets the easting value of the computed point.
        /// </summary>
        double Easting { get; }

        /// <summary>
        /// Gets the height value of the computed point.
        /// </summary>
        double Height { get; }

        /// <summary>
        /// Gets the project id.
        /// </summary>
        Guid ProjectId { get; }

        /// <summary>
        /// Gets the setup setup id.
        /// </summary>
        Guid ScanWorldId { get; }

        /// <summary>
        /// Gets the result id.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets the name of the result.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the northing value of the center of Face I.
        /// </summary>
        double NorthingFaceI { get; }

        /// <summary>
        /// Gets the easting value of the center of Face I.
        /// </summary>
        double EastingFaceI { get; }

        /// <summary>
        /// Gets the height value of the center of Face I.
        /// </summary>
        double HeightFaceI { get; }

        /// <summary>
        /// Gets the northing value of the center of Face II.
        /// </summary>
        double NorthingFaceII { get; }

        /// <summary>
        /// Gets the easting value of the center of Face II.
        /// </summary>
        double EastingFaceII { get; }

        /// <summary>
        /// Gets the height value of the center of Face II.
        /// </summary>
        double HeightFaceII { get; }

        /// <summary>
        /// Gets the bool value indicating if the result data has environmental data.
        /// </summary>
        bool HasEnvironmentalCorrection { get; }

        /// <summary>
        /// Gets the atmospheric correction data.
        /// </summary>
        IAtmosphericCorrection AtmosphericCorrection { get;}

        /// <summary>
        /// Gets the geometric correction data.
        /// </summary>
        IGeometricCorrection GeometricCorrection { get; }
    }
}
