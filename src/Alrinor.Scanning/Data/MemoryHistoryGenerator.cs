using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Draws the memory history diagram of one boot from the scanner's log: the working set over time that the
    /// memory traces give ("... working set 123.4 MB ..."). Log lines start with their time of day
    /// (HH:mm:ss.fff, the trace listener's format) on the day the log was last written; a "START BLOCK" line
    /// starts a boot.
    /// </summary>
    public class MemoryHistoryGenerator
    {
        private const string WorkingSet = "working set ";

        public MemoryHistory CreateMemoryHistoryBitmap(MemoryHistoryRequest request, FileStream logfile)
        {
            var boots = new List<List<Tuple<DateTime, double>>> { new List<Tuple<DateTime, double>>() };
            DateTime day = File.GetLastWriteTime(logfile.Name).Date;
            using (var reader = new StreamReader(logfile))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    TimeSpan time;
                    int at = line.IndexOf(WorkingSet, StringComparison.Ordinal);
                    if (line.StartsWith("START BLOCK", StringComparison.Ordinal) && boots.Last().Count > 0)
                    {
                        boots.Add(new List<Tuple<DateTime, double>>());
                    }
                    else if (at > 0 && line.Length >= 12 && TimeSpan.TryParseExact(line.Substring(0, 12), @"hh\:mm\:ss\.fff", CultureInfo.InvariantCulture, out time))
                    {
                        string number = new string(line.Skip(at + WorkingSet.Length).TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
                        boots.Last().Add(Tuple.Create(day + time, double.Parse(number, CultureInfo.InvariantCulture)));
                    }
                }
            }

            int index = Math.Max(0, boots.Count - 1 - request.PageShift);
            var samples = boots[index];
            var history = new MemoryHistory { BootCount = boots.Count };
            if (samples.Count == 0)
            {
                return history;
            }

            // the whole boot at zoom 1; a smaller zoom shows a part, shifted by whole pixels
            DateTime first = samples[0].Item1, last = samples[samples.Count - 1].Item1;
            double seconds = Math.Max(1.0, (last - first).TotalSeconds) * Math.Min(1.0, Math.Max(request.ZoomFactor, 1e-6));
            double secondsPerPixel = seconds / Math.Max(1, request.Width);
            DateTime from = first.AddSeconds(request.PixelShift * secondsPerPixel);
            DateTime to = from.AddSeconds(seconds);
            history.BootTime = first;
            history.FromTime = from;
            history.ToTime = to;
            history.IsCurrent = index == boots.Count - 1 && to >= last;

            double top = samples.Max(s => s.Item2) * 1.1;
            using (var bitmap = new Bitmap(Math.Max(1, request.Width), Math.Max(1, request.Height)))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                var points = samples.Select(s => new PointF(
                    (float)((s.Item1 - from).TotalSeconds / secondsPerPixel),
                    (float)(bitmap.Height - 1 - s.Item2 / top * (bitmap.Height - 1)))).ToArray();
                if (points.Length > 1)
                {
                    graphics.DrawLines(Pens.Blue, points);
                }

                bitmap.Save(stream, ImageFormat.Png);
                history.Data = stream.ToArray();
            }

            return history;
        }
    }
}
