using System;
using System.Collections.Generic;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// Works in place on scan and preview images held as Windows bitmap files (24 or 32 bits a pixel, rows
  /// bottom-up for a positive height, top-down for a negative one). Coordinates count from the image's top
  /// left pixel. Intensities are shown in pseudo colours: intensity i (0-255) has the colour
  /// (<see cref="IntensityMapRed"/>[i], <see cref="IntensityMapGreen"/>[i], <see cref="IntensityMapBlue"/>[i]),
  /// running from blue through cyan, green and yellow to red.
  /// </summary>
  public static class ImageUtils
  {
    public static readonly byte[] IntensityMapRed = new byte[256];
    public static readonly byte[] IntensityMapGreen = new byte[256];
    public static readonly byte[] IntensityMapBlue = new byte[256];

    /// <summary>
    /// Pseudo colour (as 0xRRGGBB) to intensity.
    /// </summary>
    private static readonly Dictionary<int, byte> intensityOfColor = new Dictionary<int, byte>();

    static ImageUtils()
    {
      for (int i = 0; i < 256; i++)
      {
        int step = 4 * (i % 64);
        switch (i / 64)
        {
          case 0: IntensityMapGreen[i] = (byte)step; IntensityMapBlue[i] = 255; break;
          case 1: IntensityMapGreen[i] = 255; IntensityMapBlue[i] = (byte)(255 - step); break;
          case 2: IntensityMapRed[i] = (byte)step; IntensityMapGreen[i] = 255; break;
          default: IntensityMapRed[i] = 255; IntensityMapGreen[i] = (byte)(255 - step); break;
        }
        intensityOfColor[(IntensityMapRed[i] << 16) | (IntensityMapGreen[i] << 8) | IntensityMapBlue[i]] = (byte)i;
      }
    }

    public static int GetImageWidth(byte[] bitmap)
    {
      return BitConverter.ToInt32(bitmap, 18);
    }

    /// <summary>
    /// The height as the file holds it: negative for an image stored top-down.
    /// </summary>
    public static int GetImageHeigth(byte[] bitmap)
    {
      return BitConverter.ToInt32(bitmap, 22);
    }

    /// <summary>
    /// Turns the pseudo colours into grey; other colours stay.
    /// </summary>
    public static void PseudoColorsToScale(byte[] bitmap)
    {
      PseudoColorsToScaleLookup(bitmap, IntensityColorMap.Grey);
    }

    /// <summary>
    /// Looks each pixel's colour up in the pseudo-colour map and gives it the colour of its intensity in
    /// <paramref name="map"/>; colours that are no pseudo colour (markings, the background) stay.
    /// </summary>
    public static void PseudoColorsToScaleLookup(byte[] bitmap, IntensityColorMap map = IntensityColorMap.Grey)
    {
      int width = GetImageWidth(bitmap), height = Math.Abs(GetImageHeigth(bitmap));
      for (int y = 0; y < height; y++)
      {
        for (int x = 0; x < width; x++)
        {
          int p = PixelIndex(bitmap, x, y);
          byte intensity;
          if (intensityOfColor.TryGetValue((bitmap[p + 2] << 16) | (bitmap[p + 1] << 8) | bitmap[p], out intensity))
          {
            bitmap[p] = bitmap[p + 1] = bitmap[p + 2] = intensity;
          }
        }
      }
    }

    /// <summary>
    /// Inverts the colours of the rectangle, clipped to the image.
    /// </summary>
    public static void InvertRectangle(byte[] bitmap, int x, int y, int width, int height)
    {
      ForEachPixel(bitmap, x, y, width, height, p =>
      {
        for (int c = 0; c < 3; c++)
          bitmap[p + c] = (byte)(255 - bitmap[p + c]);
      });
    }

    /// <summary>
    /// Draws the rectangle's outline, <paramref name="borderWidth"/> pixels wide inside it, clipped to the image.
    /// </summary>
    public static void DrawRectangleBorder(byte[] bitmap, int x, int y, int width, int height, int borderWidth, System.Drawing.Color color)
    {
      Action<int> paint = p =>
      {
        bitmap[p] = color.B;
        bitmap[p + 1] = color.G;
        bitmap[p + 2] = color.R;
      };
      ForEachPixel(bitmap, x, y, width, borderWidth, paint);
      ForEachPixel(bitmap, x, y + height - borderWidth, width, borderWidth, paint);
      ForEachPixel(bitmap, x, y, borderWidth, height, paint);
      ForEachPixel(bitmap, x + width - borderWidth, y, borderWidth, height, paint);
    }

    /// <summary>
    /// A new bitmap of <paramref name="width"/> x <paramref name="height"/> pixels that shows the image turned by
    /// <paramref name="angle"/> (radians) about its centre and scaled by <paramref name="zoom"/>, centred; pixels
    /// that fall outside the image are black.
    /// </summary>
    public static byte[] RotateBitmap(byte[] bitmap, int width, int height, double angle, double zoom)
    {
      int bitsPerPixel = BitConverter.ToInt16(bitmap, 28);
      int sourceWidth = GetImageWidth(bitmap), sourceHeight = Math.Abs(GetImageHeigth(bitmap));
      byte[] result = NewBitmap(bitmap, width, height);

      double cos = Math.Cos(angle) / zoom, sin = Math.Sin(angle) / zoom;
      for (int y = 0; y < height; y++)
      {
        for (int x = 0; x < width; x++)
        {
          double dx = x - width / 2.0, dy = y - height / 2.0;
          int sx = (int)Math.Floor(sourceWidth / 2.0 + cos * dx + sin * dy);
          int sy = (int)Math.Floor(sourceHeight / 2.0 - sin * dx + cos * dy);
          if (sx >= 0 && sx < sourceWidth && sy >= 0 && sy < sourceHeight)
            Array.Copy(bitmap, PixelIndex(bitmap, sx, sy), result, PixelIndex(result, x, y), bitsPerPixel / 8);
        }
      }
      return result;
    }

    /// <summary>
    /// A new black bitmap of <paramref name="canvasWidth"/> x <paramref name="canvasHeight"/> pixels with the image drawn
    /// with its top left pixel at (<paramref name="x"/>, <paramref name="y"/>). With <paramref name="wrapAround"/> the columns
    /// that leave the canvas on one side come in on the other (a full turn of azimuth across the canvas). The top
    /// <paramref name="topMargin"/> and bottom <paramref name="bottomMargin"/> rows stay black.
    /// </summary>
    public static byte[] MergeImageInCanvas(byte[] bitmap, int x, int y, int canvasWidth, int canvasHeight, bool wrapAround, int topMargin, int bottomMargin)
    {
      int bytesPerPixel = BitConverter.ToInt16(bitmap, 28) / 8;
      int width = GetImageWidth(bitmap), height = Math.Abs(GetImageHeigth(bitmap));
      byte[] result = NewBitmap(bitmap, canvasWidth, canvasHeight);
      for (int sy = 0; sy < height; sy++)
      {
        int cy = y + sy;
        if (cy < topMargin || cy >= canvasHeight - bottomMargin)
          continue;
        for (int sx = 0; sx < width; sx++)
        {
          int cx = x + sx;
          if (wrapAround)
            cx = ((cx % canvasWidth) + canvasWidth) % canvasWidth;
          if (cx >= 0 && cx < canvasWidth)
            Array.Copy(bitmap, PixelIndex(bitmap, sx, sy), result, PixelIndex(result, cx, cy), bytesPerPixel);
        }
      }
      return result;
    }

    /// <summary>
    /// A black bitmap of the given size in the format (header, bits a pixel, row order) of <paramref name="like"/>.
    /// </summary>
    private static byte[] NewBitmap(byte[] like, int width, int height)
    {
      int offset = BitConverter.ToInt32(like, 10);
      int imageSize = Stride(width, BitConverter.ToInt16(like, 28)) * height;
      byte[] result = new byte[offset + imageSize];
      Array.Copy(like, result, offset);
      BitConverter.GetBytes(result.Length).CopyTo(result, 2);
      BitConverter.GetBytes(width).CopyTo(result, 18);
      BitConverter.GetBytes(GetImageHeigth(like) < 0 ? -height : height).CopyTo(result, 22);
      BitConverter.GetBytes(imageSize).CopyTo(result, 34);
      return result;
    }

    private static int Stride(int width, int bitsPerPixel)
    {
      return (width * bitsPerPixel + 31) / 32 * 4;
    }

    private static int PixelIndex(byte[] bitmap, int x, int y)
    {
      int height = GetImageHeigth(bitmap);
      int bitsPerPixel = BitConverter.ToInt16(bitmap, 28);
      int row = height > 0 ? height - 1 - y : y;
      return BitConverter.ToInt32(bitmap, 10) + row * Stride(GetImageWidth(bitmap), bitsPerPixel) + x * bitsPerPixel / 8;
    }

    private static void ForEachPixel(byte[] bitmap, int x, int y, int width, int height, Action<int> action)
    {
      int x0 = Math.Max(x, 0), y0 = Math.Max(y, 0);
      int x1 = Math.Min(x + width, GetImageWidth(bitmap)), y1 = Math.Min(y + height, Math.Abs(GetImageHeigth(bitmap)));
      for (int py = y0; py < y1; py++)
        for (int px = x0; px < x1; px++)
          action(PixelIndex(bitmap, px, py));
    }
  }
}
