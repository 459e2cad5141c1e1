/*
 * Writes points as a CSV file into the environment's USB transfer folder. Export appends the
 * extension and has BuildCsvContent produce a translated header followed by one line per point.
 * WriteToUsb then checks free space on the target drive, creates the folder and asks before
 * overwriting an existing file. When the space check fails, the export ends without a write and
 * without an exception reaching the caller.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    using Alrinor.Scanning.View.Infrastructure;

    public class PointsExporter
    {
        #region Data members

        private readonly IViewContext context;

        #endregion

        #region Properties: Private

        /// <summary>
        /// Both shortcuts read through the context on every access instead of caching the
        /// environment.
        /// </summary>
        private IPanelStack PanelStack => context.Environment.PanelStack;
        private IViewEnvironment Environment => context.Environment;

        #endregion

        #region Methods: Public

        public PointsExporter(IViewContext context)
        {
            this.context = context;
        }

        public void Export(string fileName, IEnumerable<PlotablePoint> points)
        {
            // The extension is appended unconditionally, so "survey.csv" becomes "survey.csv.csv".
            fileName += ".csv";
            var content = BuildCsvContent(points);
            WriteToUsb(content, fileName);
        }

        #endregion


        #region Methods: Private

        private string BuildCsvContent(IEnumerable<PlotablePoint> points)
        {
            var result = new StringBuilder();

            var header = string.Format("{0}, {1}, {2}, {3}",
                               StringTable.Translate("Point ID"),
                               StringTable.Translate("Northing"),
                               StringTable.Translate("Easting"),
                               StringTable.Translate("Height"));

            result.AppendLine(header);

            foreach (var point in points)
            {
                // Coordinates are written with four decimals, e.g. a northing of 1234.5 is written
                // as 1234.5000.
                var line = string.Format("{0}, {1:0.0000}, {2:0.0000}, {3:0.0000}", point.Name, point.Northing, point.Easting, point.Height);
                result.AppendLine(line);
            }

            return result.ToString();
        }

        private void WriteToUsb(string text, string fileName)
        {
            // Size is measured with the same BOM-less UTF-8 encoding that is used for writing, so
            // the count matches the bytes written.
            var textBytes = new UTF8Encoding(false).GetByteCount(text);
            if (!HasEnoughFreeSpace(textBytes))
                return;

            // CreateDirectory does nothing if the folder already exists, so this step is safe to
            // repeat.
            Directory.CreateDirectory(Environment.UsbTransfereFolder);

            var filePath = Path.Combine(Environment.UsbTransfereFolder, fileName);
            if (File.Exists(filePath))
            {
                // Writing happens only in the yes callback; answering no leaves the existing file
                // untouched.
                MessageBoxVM.ShowYesNo
                    (
                        "File already exists",
                        "A File with the same name already exists in the target Directory.\n Do you want to overwrite it?",
                        context,
                        PanelStack,
                        null,
                        MessageBoxImage.Warning,
                        () =>
                        {
                            File.WriteAllText(filePath, text, new UTF8Encoding(false));
                        },
                        null);
            }
            else
            {
                File.WriteAllText(filePath, text, new UTF8Encoding(false));
            }
        }

        private bool HasEnoughFreeSpace(int textBytes)
        {
            // The drive is matched only by the first character of the root, e.g. E:\ selects the
            // ready drive whose name starts with E. If no root or no ready drive is found, the
            // method returns false without a message.
            var pathRoot = Path.GetPathRoot(Environment.UsbTransfereFolder);
            if (pathRoot == null)
                return false;

            var drivesInfo = DriveInfo.GetDrives().Where(x => x.IsReady && x.Name[0] == pathRoot[0]).ToArray();
            if (drivesInfo.Length == 0)
                return false;

            // Only the first matching drive is used.
            var freeSpace = drivesInfo[0].TotalFreeSpace;

            if (freeSpace < textBytes)
            {
                // Sizes are shown in kB rounded to three decimals, e.g. 2048 required bytes are
                // shown as 2.
                MessageBoxVM.ShowOk("Warning",
                                    "Not enough space on destination drive!\nRequired = {0} kB\nFound = {1} kB",
                                    context,
                                    PanelStack,
                                    null,
                                    MessageBoxImage.Error,
                                    null,
                                    new object[] { Math.Round(textBytes / 1024.0, 3), Math.Round(freeSpace / 1024.0, 3) });
                return false;
            }

            return true;
        }
        #endregion
    }
}
