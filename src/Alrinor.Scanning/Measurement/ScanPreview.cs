using System;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement.Data;
using Alrinor.Scanning.Measurement.Decoders;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// Previews of stored scans drawn from their LWPO slices.
    /// </summary>
    public static class ScanPreview
    {
        /// <summary>
        /// The intensity cube of <paramref name="result"/> unfolded into a bitmap of the request's size (<see cref="BitmapImage"/>):
        /// the six faces side by side in two rows of three, each scaled into its cell.
        /// </summary>
        public static Preview CreateRangeScanPreview(IScanStoreTransaction transaction, PreviewRequest request, Setup setup, RangeScanResult result, Face face)
        {
            CubeMap cube;
            using (var stream = transaction.GetBlobSliceStream(result.ProjectId, result.Lwpos[LwpoType.Image].BlobSliceData.BlobSliceId, true))
            {
                cube = CubeMapArchiver.Decode(stream);
            }

            int width = request.MaxWidth, height = request.MaxHeight;
            int cellWidth = Math.Max(1, width / 3), cellHeight = Math.Max(1, height / 2);
            var bitmap = new BitmapImage(width, height);
            for (int y = 0; y < height; ++y)
            {
                for (int x = 0; x < width; ++x)
                {
                    int faceIndex = Math.Min(y / cellHeight, 1) * 3 + Math.Min(x / cellWidth, 2);
                    PixelMatrix matrix = cube.Face(faceIndex);
                    uint column = (uint)((long)(x % cellWidth) * cube.Resolution / cellWidth);
                    uint row = (uint)((long)(y % cellHeight) * cube.Resolution / cellHeight);
                    byte level = matrix.Data[matrix.CalculatePixelOffsetInBytes(column, row)];
                    bitmap.DrawPixel(x, y, ImageUtils.IntensityMapRed[level], ImageUtils.IntensityMapGreen[level], ImageUtils.IntensityMapBlue[level]);
                }
            }
            return new Preview(bitmap.BitmapArray, width, height, setup.Transform(result.Window), request.Zoom > 0 ? request.Zoom : 1.0);
        }
    }
}
