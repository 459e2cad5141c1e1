using System;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.ScannerAPI.Converters;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Implementation of ITargetResult
    /// </summary>
    internal class TargetResultImpl : ITargetResult
    {
        #region Fields

        /// <summary>
        /// Results from Server API
        /// </summary>
        private readonly Alrinor.Scanning.Data.TargetScanResult _targetResult;

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the creation date when this result has been measured.
        /// </summary>
        public DateTime CreationDate { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets if the result has two faces.
        /// Face I and Face II
        /// </summary>
        public Boolean HasTwoFaces { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets if the compensator state was ON during 
        /// the measurement
        /// </summary>
        public Boolean Compensator { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets target type
        /// </summary>
        public string TargetType { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets target height.
        /// </summary>
        public double TargetHeight { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets the fit type which have been used to 
        /// fit the target actual center.
        /// </summary>
        public FitType TargetFitType { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets target diameter.
        /// </summary>
        public double TargetDiameter { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the target northing if the result is valid
        /// </summary>
        public double Northing { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the target easting if the result is valid
        /// </summary>
        public double Easting { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the target height if the result is valid
        /// </summary>
        public double Height { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets ID of the project where the result is from.
        /// </summary>
        public Guid ProjectId { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the setup Id where this result is from.
        /// </summary>
        public Guid ScanWorldId { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the target Id
        /// </summary>
        public Guid Id { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the target name
        /// </summary>
        public string Name { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the target northing face I
        /// </summary>
        public double NorthingFaceI { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the target easting face I
        /// </summary>
        public double EastingFaceI { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the target height face I
        /// </summary>
        public double HeightFaceI { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the target northing face II
        /// </summary>
        public double NorthingFaceII { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the target easting face II
        /// </summary>
        public double EastingFaceII { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the target height face II
        /// </summary>
        public double HeightFaceII { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets if the dataset contains atmospheric correction and geometric correction
        /// </summary>
        public bool HasEnvironmentalCorrection { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// Gets/sets the atmospheric correction.
        /// </summary>
        public IAtmosphericCorrection AtmosphericCorrection { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// Gets/sets the Geometric correction.
        /// </summary>
        public IGeometricCorrection GeometricCorrection { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] private set; }


        #endregion
        #region Constructors

        /// <summary>
        /// Internal Constructor of TargetResultImpl
        /// </summary>
        /// <param name="targetResult">Scan Results</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TargetResultImpl(Alrinor.Scanning.Data.TargetScanResult targetResult)
        {
            //Store measurement informations
            this._targetResult = targetResult;

            //Assign all read Properties
            CreationDate = _targetResult.Begin;
            HasTwoFaces = _targetResult.HasTwoFaces;
            Compensator = _targetResult.CompensatorState;
            TargetType = _targetResult.Target.TypeName;
            TargetHeight = _targetResult.Target.Height;
            TargetFitType = EnumConverter.ConvertToFitType(_targetResult.Target.FitType);
            TargetDiameter = _targetResult.Target.Diameter;

            Coordinate center = _targetResult.Center;
            if (center != null)
            {
                Northing = center.Northing;
                Easting = center.Easting;
                Height = center.Height;
            }

            if (_targetResult.HasTwoFaces) // if TwoFaces then face I and face II parameters can be filled in
            {
                center = _targetResult.CenterFaceI;
                if (center != null)
                {
                    NorthingFaceI = center.Northing;
                    EastingFaceI = center.Easting;
                    HeightFaceI = center.Height;
                }

                center = _targetResult.CenterFaceII;
                if (center != null)
                {
                    NorthingFaceII = center.Northing;
                    EastingFaceII = center.Easting;
                    HeightFaceII = center.Height;
                }
            }

            ProjectId = _targetResult.ProjectId;
            ScanWorldId = _targetResult.SetupId;
            Id = _targetResult.Id;
            Name = _targetResult.Name;

            if (_targetResult.EnvironmentalCorrection != null)
            {
                HasEnvironmentalCorrection = _targetResult.EnvironmentalCorrection.IsSignificant;
                AtmosphericCorrection = new AtmosphericCorrectionImpl(_targetResult);
                GeometricCorrection = new GeometricCorrectionImpl(_targetResult);
            }
        }
        #endregion
    }
}
