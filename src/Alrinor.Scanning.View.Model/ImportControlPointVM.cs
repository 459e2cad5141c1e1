/*
 * Lists the .csv and .txt files in the USB transfer folder and reads the chosen one into points.
 * Column positions and the delimiter come from the stored import configuration. Points are queued
 * and written to the project one at a time. When a point's name already exists among the project's
 * non-deleted points, the loop pauses and shows a rename panel. That panel's close callback stores
 * the renamed point if its name can be saved, then resumes the same queue. A message box reports
 * the count at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Imports control points into a project from a delimited text file in the USB transfer folder, with the
    /// column layout of ImportControlPointConfig. A point id that is already in the project is asked for again
    /// (RenameImportPointVM); a line without a valid id and coordinates, such as a header, is skipped.
    /// </summary>
    public class ImportControlPointVM : ViewModelBase
    {
        private readonly Guid projectId;
        private string selectedFile;

        public ImportControlPointVM(IViewContext context, Guid projectId)
            : base(context)
        {
            this.projectId = projectId;
            Files = new ObservableCollection<string>();
            // A missing folder leaves Files empty, so SelectedFile is null and OnCanImport stays
            // false.
            if (Directory.Exists(Environment.UsbTransfereFolder))
            {
                // The extension match ignores case and files are sorted by full path. Only the
                // file names are kept, so OnImport joins them to the folder again.
                foreach (var file in Directory.GetFiles(Environment.UsbTransfereFolder)
                    .Where(e => e.EndsWith(".csv", StringComparison.OrdinalIgnoreCase) || e.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
                    .OrderBy(e => e))
                    Files.Add(Path.GetFileName(file));
            }
            SelectedFile = Files.FirstOrDefault();
        }

        /// <summary>
        /// Gets the names of the files that can be imported.
        /// </summary>
        public ObservableCollection<string> Files { get; private set; }

        public string SelectedFile
        {
            get { return selectedFile; }
            set
            {
                if (selectedFile == value) return;
                selectedFile = value;
                OnPropertyChanged("SelectedFile");
            }
        }

        /// <summary>
        /// Gets the number of points imported so far.
        /// </summary>
        public int ImportedPoints { get; private set; }

        public void OnConfigure()
        {
            PanelStack.Push(new ImportControlPointConfigVM(Context), null);
        }

        public bool OnCanImport()
        {
            return SelectedFile != null;
        }

        public void OnImport()
        {
            if (!OnCanImport()) return;

            // The configuration is loaded again on every import, so settings changed in the
            // configure panel apply to the next import.
            var config = new ImportControlPointConfig(Environment.UserConfigFolder);
            config.Load();
            // ReadPoints is lazy; building the Queue here reads and parses the whole file at once.
            var points = new Queue<Point>(ReadPoints(Path.Combine(Environment.UsbTransfereFolder, SelectedFile), config));
            ImportedPoints = 0;
            ImportNext(points);
        }

        private IEnumerable<Point> ReadPoints(string fileName, ImportControlPointConfig config)
        {
            char delimiter = ImportControlPointConfig.GetDelimiterCharacter(config.Delimiter);
            foreach (var line in File.ReadAllLines(fileName))
            {
                // With a space delimiter, empty fields from runs of spaces are dropped, so 'A  1
                // 2' gives three fields. Other delimiters keep empty fields, so column positions
                // stay fixed even when a value is blank.
                var fields = line.Split(delimiter).Where(e => delimiter != ' ' || e.Length > 0).Select(e => e.Trim()).ToArray();
                string name = Field(fields, config.PointIdPos);
                double northing, easting, height = 0;
                // Numbers parse with the invariant culture, so '1234.5' is accepted and '1234,5'
                // is not. A HeightPos of 0 means there is no height column, and height stays 0.
                // Any failing field skips the whole line, which is how a header row is dropped.
                if (string.IsNullOrEmpty(name) || !IsValidName(name) ||
                    !double.TryParse(Field(fields, config.NorthingPos), NumberStyles.Float, CultureInfo.InvariantCulture, out northing) ||
                    !double.TryParse(Field(fields, config.EastingPos), NumberStyles.Float, CultureInfo.InvariantCulture, out easting) ||
                    (config.HeightPos != 0 && !double.TryParse(Field(fields, config.HeightPos), NumberStyles.Float, CultureInfo.InvariantCulture, out height)))
                    continue;
                // The Point constructor takes easting before northing.
                yield return new Point(name, projectId, CoordinateType.Expected, easting, northing, height);
            }
        }

        private static string Field(string[] fields, int position)
        {
            // Positions are 1-based. A position of 0, a negative one or one past the last field
            // gives null, which then fails the name check or TryParse.
            return position > 0 && position <= fields.Length ? fields[position - 1] : null;
        }

        private void ImportNext(Queue<Point> points)
        {
            while (points.Count > 0)
            {
                var point = points.Dequeue();
                // Project points are read again for each point, so names stored earlier in the
                // same import count as existing.
                var pointsInProject = ScanStore.GetPoints(projectId).Where(e => !e.IsDeleted).ToList();
                if (pointsInProject.Any(e => e.Name == point.Name))
                {
                    var rename = new RenameImportPointVM(Context, point.Name, pointsInProject);
                    // The callback continues with the same queue. A rename that cannot be saved
                    // drops that point without counting it.
                    PanelStack.Push(rename, () =>
                    {
                        if (rename.OnCanSave())
                            Store(new Point(rename.Name, projectId, CoordinateType.Expected, point.Easting, point.Northing, point.Height));
                        ImportNext(points);
                    });
                    // Returning pauses the loop until the rename panel closes, so the final
                    // message is shown only after the last queued point.
                    return;
                }
                Store(point);
            }

            // Closing the count message pops this import panel as well.
            MessageBoxOk("Import control points", "{0} control points imported.", MessageBoxImage.Information, () => PanelStack.Pop(), ImportedPoints);
        }

        private void Store(Point point)
        {
            ScanStore.Update(point);
            ImportedPoints++;
        }
    }
}
