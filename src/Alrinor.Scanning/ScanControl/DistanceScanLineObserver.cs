/*
 * Turns each decoded scan line into sensor vectors and gathers them in one list across lines.
 * OnNextLine decodes the line's processed data stream as full-distance data for the given
 * elevation and return counts. Each point's azimuth, elevation and range becomes a vector, and
 * SensorVectors hands out a copy of all vectors gathered so far.
 */
using System;
using System.Collections.Generic;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.ScanControl
{
	/// <summary>
	/// Collect Distance and elevations and azimuth angles in one Container
	/// </summary>
	class DistanceScanLineObserver: IScanLineObserver
	{
		/// <summary>
		/// Range stored for a point whose Ambiguity flag is set, so such points keep their place in
		/// the list but carry a negative distance.
		/// </summary>
		public const double InvalidDistDueToAmbiguity = -2.0;

		#region Constructors
		public DistanceScanLineObserver(int numEl, int numReturns)
		{
			mNumEl = numEl;
			mNumReturns = numReturns;

			mSensorVectorList = new List<SensorVector>();
		}
		#endregion

		#region IScanLineObserver
		public void OnHeader(byte[] data)
		{
		}

		public void OnFooter(byte[] data)
		{
		}

		public void OnError(Exception error)
		{
		}

		public void OnNextLine(IScanLineContainer line)
		{
			var decompressedLine = DecompressedLineFactory.Create(BinaryType.FullDistIntDevCode, mNumEl , mNumReturns);
			var d = (ILineDecompressor)decompressedLine;
			d.ReadLine(line.ProcessedDataStream);
			d.DecodeLine(true);

			var dline = (P20DecompressedLine)decompressedLine;
			for (int ii = 0; ii < dline.NumPointInLine; ii++)
			{
				double dist = dline.Range[ii];
				if (dline.Ambiguity[ii])
				{
					dist = InvalidDistDueToAmbiguity;
				}

				var sensorVector = SensorVector.FromAzElDist(dline.Az[ii], dline.El[ii], dist);
				if (mSensorVectorList != null)
				{
					mSensorVectorList.Add(sensorVector);
				}
			}
		}

		public void OnCompleted()
		{
		}
		#endregion

		#region public methods

		/// <summary>
		/// Returns null rather than an empty array when no line has yet yielded a point.
		/// </summary>
		public SensorVector[] SensorVectors()
		{
			if (mSensorVectorList != null && mSensorVectorList.Count > 0)
			{
				return mSensorVectorList.ToArray();
			}
			return null;
		}

		#endregion

		#region private
		private readonly int mNumEl = 0;
		private readonly int mNumReturns = 0;
		private readonly List<SensorVector> mSensorVectorList;
		#endregion
	}
}
