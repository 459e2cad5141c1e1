/*
 * Copies one decompressed line into ScanLineBase, dropping every point with negative intensity:
 * one pass counts kept points, then arrays are sized and filled, with PointIndex keeping each
 * point's source position for the base Time interpolation.
 */
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.ScannerAPI.Data
{
	internal class ScanLineImpl : ScanLineBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScanLineImpl(IDecompressedLine decompressedLine)
		{
			base.LineIndex = decompressedLine.LineIndex;
			// Counting pass; intensities 0.5, -1, 0.2 give NumPoints 2.
			base.NumPoints = 0;
			for (int i = 0; i < decompressedLine.NumPointInLine; i++)
			{
				if (decompressedLine.Intensity[i] >= 0f)
				{
					base.NumPoints++;
				}
			}
			IP20DecompressedLine p20Line = decompressedLine as IP20DecompressedLine;
			// The MixedPixel and SaturatedPixel arrays set here for P20 lines are replaced below
			// by filtered copies.
			SetP20Data(p20Line);
			base.Az = new float[base.NumPoints];
			base.El = new float[base.NumPoints];
			base.Range = new float[base.NumPoints];
			base.Intensity = new float[base.NumPoints];
			base.PointIndex = new int[base.NumPoints];
			base.MixedPixel = new bool[base.NumPoints];
			base.SaturatedPixel = new bool[base.NumPoints];
			int num = 0;
			for (int j = 0; j < decompressedLine.NumPointInLine; j++)
			{
				if (decompressedLine.Intensity[j] >= 0f)
				{
					base.Az[num] = decompressedLine.Az[j];
					base.El[num] = decompressedLine.El[j];
					base.Range[num] = decompressedLine.Range[j];
					base.Intensity[num] = decompressedLine.Intensity[j];
					// Source index, so the example above gives PointIndex 0, 2.
					base.PointIndex[num] = j;
					// Points from non-P20 lines are marked neither mixed nor saturated.
					base.MixedPixel[num] = p20Line != null && p20Line.MixedPixelFilterResult[j];
					base.SaturatedPixel[num] = p20Line != null && p20Line.ADCOverflow[j];
					num++;
				}
			}
		}
	}
}
