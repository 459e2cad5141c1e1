using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.ScannerAPI.Converters;
using Alrinor.Scanning.ScannerAPI.Data;
using Alrinor.Scanning.Measurement;
using Face = Alrinor.Scanning.ScannerAPI.Data.Face;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Create a Target data row.
    /// </summary>
    internal class TargetDataImpl : ITargetData
    {
        #region Fields

        /// <summary>
        /// Results from Server API
        /// </summary>
        private readonly Alrinor.Scanning.Data.TargetScanResult _targetTargetResult;

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets a list of 3D coordinates for each point in the scan.
        /// </summary>
        public SortedList<int, float[]> PointList { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the face state in which the particular point was observed
        /// </summary>
        public Face Face { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }


        #endregion
        #region Constructors

        /// <summary>
        /// Internal Constructor of TargetDataImpl
        /// </summary>
        /// <param name="targetTargetResult">Measurement infos</param>
        /// <param name="decompressedLine">line of point data</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TargetDataImpl(Alrinor.Scanning.Data.TargetScanResult targetTargetResult, IDecompressedLine decompressedLine)
        {
            this._targetTargetResult = targetTargetResult;

            SortedList<int, float[]> pointList = new SortedList<int, float[]>();

            for (int i = 0; i < decompressedLine.NumPointInLine; i++)
            {
                //if the intensity is -1, it is invalid point and strip it
                if (decompressedLine.Intensity[i] >= 0)
                {
                    pointList.Add(i, this.ComputeXYZI(decompressedLine.Az[i], decompressedLine.El[i],
                                        decompressedLine.Range[i], decompressedLine.Intensity[i]));
                }
            }
            Face = EnumConverter.ConvertToApiFace(this._targetTargetResult.Face);
            PointList = pointList;
        }

        /// <summary>
        /// computes x,y,z,intensity 
        /// </summary>
        /// <returns>array of x,y,z,intensity</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private float[] ComputeXYZI(float az, float el,
                                    float range, float intensity)
        {
            float x = range * (float)(Math.Cos((double)el) * Math.Sin((double)az));
            float y = range * (float)(Math.Cos((double)el) * Math.Cos((double)az));
            float z = range * (float)Math.Sin((double)el);
            float i = intensity;

            return new float[]
            {
                x,
                y,
                z,
                i
            };
        }
        #endregion
    }
}
