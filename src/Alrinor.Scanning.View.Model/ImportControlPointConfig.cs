/*
 * Holds the delimiter and the one-based column positions of point id, northing, easting and height
 * for delimited control point lines, and stores them as XML in a per-user file. Positions come
 * from a fixed list of 1 to 10, where 0 marks a column that is absent, and IsValid rejects any
 * column claimed by more than one field. Load reads the file through a shared serializer and
 * copies the result into the current instance with Assign, so the instance keeps its own file
 * path; Save writes the current values back over the file. Only the folder constructor sets that
 * path, so build instances with it before calling Load or Save.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Configuration class for ImportControlPoint function.
    /// </summary>
    public class ImportControlPointConfig
    {
        /// <summary>
        /// The one-based column numbers a field may take; ValidPositions hands out this same array
        /// instance to every caller.
        /// </summary>
        private static readonly int[] validPositions = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        /// <summary>
        /// One serializer shared by Load and Save; it maps the public read-write instance
        /// properties, so adding such a property changes the file format.
        /// </summary>
        private static readonly XmlSerializer _xmlSerializer = new XmlSerializer(typeof(ImportControlPointConfig));

        /// <summary>
        /// Full path of the settings file; it stays null under the parameterless constructor, which
        /// XmlSerializer uses when it creates the instance it returns during Load.
        /// </summary>
        private readonly string _fileName;

        #region XmlSerialized Properties

        /// <summary>
        /// Gets or sets the delimiter for import control point config.
        /// </summary>
        public DelimiterType Delimiter { get; set; }

        /// <summary>
        /// Gets or sets the pointId position in the import file lines
        /// </summary>
        public int PointIdPos { get; set; }

        /// <summary>
        /// Gets or sets the north position in the import file lines
        /// </summary>
        public int NorthingPos { get; set; }

        /// <summary>
        /// Gets or sets the east position in the import file lines
        /// </summary>
        public int EastingPos { get; set; }

        /// <summary>
        /// Gets or sets the point height position in the import file lines
        /// </summary>
        public int HeightPos { get; set; }
        #endregion

        /// <summary>
        /// Initializes a new instance of the ImportControlPointConfig class.
        /// </summary>
        public ImportControlPointConfig()
        {
            // The defaults give the column order P, E, N, H: point id in column 1, easting in 2,
            // northing in 3, height in 4.
            this.Delimiter = DelimiterType.Comma;
            this.PointIdPos = validPositions[0];
            this.NorthingPos = validPositions[2];
            this.EastingPos = validPositions[1];
            this.HeightPos = validPositions[3];
        }

        /// <summary>
        /// Initializes a new instance of the ImportControlPointConfig class.
        /// </summary>
        /// <param name="userConfigFolder">User configuration folder.</param>
        public ImportControlPointConfig(string userConfigFolder) : this()
        {
            // The file name is fixed, so every instance built for the same folder reads and writes
            // the same file.
            this._fileName = Path.Combine(userConfigFolder, "CtrlPointImport.config");
        }

        /// <summary>
        /// Assign other configuration to current instance.
        /// </summary>
        /// <param name="other">Other configuration.</param>
        public void Assign(ImportControlPointConfig other)
        {
            // Copies only the five serialized values and leaves _fileName as it is, which lets
            // Load take values from a deserialized copy that has no path.
            this.Delimiter = other.Delimiter;
            this.PointIdPos = other.PointIdPos;
            this.NorthingPos = other.NorthingPos;
            this.EastingPos = other.EastingPos;
            this.HeightPos = other.HeightPos;
        }

        /// <summary>
        /// Gets the unicode delimiter character used in import file lines based on the delimiter type.
        /// </summary>
        /// <param name="delimiterType">Delimiter type.</param>
        /// <returns>A system char representing the delimiter character.</returns>
        public static char GetDelimiterCharacter(DelimiterType delimiterType)
        {
            // Any value other than the three listed, including Comma and undefined enum values,
            // maps to a comma.
            switch (delimiterType)
            {
            case DelimiterType.Semicolon:
                return ';';
            case DelimiterType.Space:
                return ' ';
            case DelimiterType.Tab:
                return '\t';
            default:
                return ',';
            }
        }

        /// <summary>
        /// Gets the valid positions of optional numbers in the import file lines.
        /// </summary>
        public static int[] ValidPositions
        {
            get { return validPositions; }
        }

        /// <summary>
        /// Query whether the positions of the optional numbers in import lines are valid.
        /// The valid positive value shall be unique in import file lines. 0 means don't have the optional number.
        /// </summary>
        /// <returns>Returns whether the ImportControlPoint configuation is valid.</returns>
        public static bool IsValid(int pointIdPos, int northingPos, int eastingPos, int heightPos)
        {
            // Counts how many fields claim each listed column and fails at the first column
            // claimed twice. Example: (1, 3, 2, 4) gives counts of 1 everywhere and passes, while
            // (1, 2, 2, 0) counts 2 at column 2 and fails. Values not in the list, such as 0, are
            // never counted, so several fields may be 0 at once.
            foreach (int validPos in ValidPositions)
            {
                int posCheckCount = 0;
                if (validPos == pointIdPos)
                {
                    posCheckCount++;
                }

                if (validPos == northingPos)
                {
                    posCheckCount++;
                }

                if (validPos == eastingPos)
                {
                    posCheckCount++;
                }

                if (validPos == heightPos)
                {
                    posCheckCount++;
                }

                if (posCheckCount > 1)
                {
                    return false;
                }
            }

            return true;
        }

        #region File operations

        /// <summary>
        /// Load config configurations from user configuration file.
        /// </summary>
        public void Load()
        {
            // A missing file leaves the current values, normally the constructor defaults,
            // unchanged.
            if (!File.Exists(_fileName))
            {
                return;
            }

            try
            {
                // The reader detects the UTF-16 encoding that Save writes from its byte order
                // mark; because DTD processing is prohibited, a document containing a DTD throws
                // and ends in the first catch.
                using (FileStream fs = File.Open(_fileName, FileMode.Open))
                using (XmlReader reader = XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    this.Assign((ImportControlPointConfig)_xmlSerializer.Deserialize(reader));
                }
            }
            catch (InvalidOperationException ex)
            {
                // Deserialize reports malformed or unexpected XML as InvalidOperationException;
                // this catch must stay before the SystemException one, because
                // InvalidOperationException derives from SystemException.
                ViewModelBase.Tracer.TraceEvent(TraceEventType.Error, 0, "Failed to deserialize ImportControlPoint config {0}.", _fileName);
            }
            catch (SystemException ex)
            {
                // File system errors such as denied access or a locked file land here; in every
                // failing case Assign is never reached, so the current values are kept.
                ViewModelBase.Tracer.TraceEvent(TraceEventType.Information, 0, "Failed to load ImportControlPoint config file {0}.", _fileName);
            }
        }

        /// <summary>
        /// Saves this configuration to the user configuration file.
        /// </summary>
        public void Save()
        {
            try
            {
                // Passing false overwrites any existing file instead of appending, and the content
                // is written as UTF-16.
                using (var writer = new StreamWriter(_fileName, false, Encoding.Unicode))
                {
                    _xmlSerializer.Serialize(writer, this);
                }
            }
            catch (InvalidOperationException ex)
            {
                ViewModelBase.Tracer.TraceEvent(TraceEventType.Error, 0, "Failed to serialize ImportControlPoint config {0}.", _fileName);
            }
            catch (SystemException ex)
            {
                // Errors are traced and not rethrown, so Save returns normally whether or not the
                // file was written.
                ViewModelBase.Tracer.TraceEvent(TraceEventType.Error, 0, "Failed to save ImportControlPoint config file {0}.", _fileName);
            }
        }
        #endregion
    }
}
