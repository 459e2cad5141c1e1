using System;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.ScannerAPI.Data
{
	/// <summary>
	/// implements the <see cref="T:Alrinor.Scanning.ScannerAPI.Data.IScanLine" /> interface
	/// </summary>
	/// <seealso cref="T:Alrinor.Scanning.ScannerAPI.Data.IScanLine" />
	public abstract class ScanLineBase : IScanLine
	{
		private bool hasP20Timing;
		private ulong firstPointTimeStamp;
		private ulong lastPointTimeStamp;
		private int numElevations;
		private Face lineFace;
		private float[] x;
		private float[] y;
		private float[] z;
		private DateTime[] time;

		/// <summary>
		/// Returns/sets the measured point number of the first point in the line
		/// </summary>
		public int LineIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set;
		}

		/// <summary>
		/// Gets the number of points in the line
		/// </summary>
		public int NumPoints
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set;
		}

		/// <summary>
		/// Gets/sets the indexes to access the properties of the points loaded in this line
		/// </summary>
		public int[] PointIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set;
		}

		/// <summary>
		/// Gets/sets the azimuth angle of the points loaded in this line
		/// </summary>
		public float[] Az
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set;
		}

		/// <summary>
		/// Gets/sets the elevation angle of the points loaded in this line
		/// </summary>
		public float[] El
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set;
		}

		/// <summary>
		/// Gets/sets the range of the points loaded in this line
		/// </summary>
		public float[] Range
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set;
		}

		/// <summary>
		/// Gets/sets the intensity of the points loaded in this line
		/// </summary>
		public float[] Intensity
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set;
		}

		/// <summary>
		///  Gets/sets the value indicating data from the tilt sensor being valid
		///
		///          This value provides the validity of the inclination compensation TP20 and TPLS30 only
		/// </summary>
		public bool TiltValid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set;
		}

		/// <summary>
		/// Gets/sets the array saying whether the Point is a mixed pixel or not with 2 ranges in 1 point
		/// </summary>
		public bool[] MixedPixel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set;
		}

		/// <summary>
		/// Gets/sets the array saying whether the Point is saturated or not
		/// </summary>
		public bool[] SaturatedPixel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set;
		}

		/// <summary>
		/// true when Red, Green and Blue are available for the points loaded in this line
		/// </summary>
		public bool HasColors
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Gets/sets the red color values of the points loaded in this line
		/// </summary>
		public byte[] Red
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Gets/sets the green color values of the points loaded in this line
		/// </summary>
		public byte[] Green
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Gets/sets the blue color values of the points loaded in this line
		/// </summary>
		public byte[] Blue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// fills P20 specific data into this instance
		/// </summary>
		/// <param name="decompressedLine"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void SetP20Data(IP20DecompressedLine decompressedLine)
		{
			if (decompressedLine != null)
			{
				TiltValid = decompressedLine.TiltValid;
				MixedPixel = decompressedLine.MixedPixelFilterResult;
				SaturatedPixel = decompressedLine.ADCOverflow;
				firstPointTimeStamp = decompressedLine.FirstPointTimeStamp;
				lastPointTimeStamp = decompressedLine.LastPointTimeStamp;
				numElevations = ((IDecompressedLine)decompressedLine).NumElevations;
				lineFace = (Face)((IDecompressedLine)decompressedLine).LineFace;
				hasP20Timing = true;
			}
		}

		/// <summary>
		/// Calculates the X position
		/// </summary>
		public float[] X
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (x == null)
				{
					x = new float[NumPoints];
					for (int i = 0; i < NumPoints; i++)
					{
						x[i] = Range[i] * (float)(Math.Cos(El[i]) * Math.Sin(Az[i]));
					}
				}
				return x;
			}
		}

		/// <summary>
		/// Calculates the Y position
		/// </summary>
		public float[] Y
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (y == null)
				{
					y = new float[NumPoints];
					for (int i = 0; i < NumPoints; i++)
					{
						y[i] = Range[i] * (float)(Math.Cos(El[i]) * Math.Cos(Az[i]));
					}
				}
				return y;
			}
		}

		/// <summary>
		/// Calculates the Z position
		/// </summary>
		public float[] Z
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (z == null)
				{
					z = new float[NumPoints];
					for (int i = 0; i < NumPoints; i++)
					{
						z[i] = Range[i] * (float)Math.Sin(El[i]);
					}
				}
				return z;
			}
		}

		/// <summary>
		/// Returns the P20LineTimestamp corresponding to the first point of the line
		/// </summary>
		public DateTime StartTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return LinePosTransform.P20LineTimestamp(firstPointTimeStamp);
			}
		}

		/// <summary>
		/// Calculates an approximate array of timestamps by interpolating between the first point of the line,
		/// and the last point of the line.
		///
		///          This is not intended to be a very accurate calculation, but rather a rough but stable estimation.
		/// </summary>
		public DateTime[] Time
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (hasP20Timing && time == null)
				{
					time = new DateTime[NumPoints];
					bool flag = lineFace == Face.Face2;
					bool hasPointIndex = PointIndex != null;
					for (int i = 0; i < NumPoints; i++)
					{
						int pos = (hasPointIndex ? PointIndex[i] : i);
						int pos2 = (flag ? (numElevations - 1 - pos) : pos);
						time[i] = LinePosTransform.InterpolateP20PointTimeStamp(firstPointTimeStamp, lastPointTimeStamp, pos2, numElevations);
					}
				}
				return time;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Alrinor.Scanning.ScannerAPI.Data.ScanLineBase" /> class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ScanLineBase()
		{
		}
	}
}
