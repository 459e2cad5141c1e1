/*
 * Holds per-culture translation tables loaded from *.lng files and translates neutral text through
 * the current culture, with English as the fallback. Init clears the tables, then loads the
 * process working directory first and the given directory second. Because an already loaded
 * culture is skipped, working-directory files take precedence for the same culture. In each file
 * the first line names the culture, and each following line is a "neutral|cultured" pair.
 * CurrentCulture selects the dictionary that Translate reads and raises CurrentCultureChanged. All
 * state is static and shared across the process.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;

    public static class StringTable
    {
        /// <summary>
        /// Receives the normalized key, trimmed and with newlines written as a backslash followed
        /// by n.
        /// </summary>
        public delegate void MissingHandler(string neutralText);

        public static event MissingHandler Missing;

        /// <summary>
        /// The return value reflects only the given directory; the result of loading the working
        /// directory is discarded.
        /// </summary>
        public static bool Init(string directory)
        {
            strTable.Clear();

            LoadDirectory(System.Environment.CurrentDirectory);

            return LoadDirectory(directory);
        }

        /// <summary>
        /// Loads the available *.lng files from the specified directory
        /// </summary>
        /// <param name="dir">the directory to search in</param>
        /// <returns>true if the initialization succeeded</returns>
        private static bool LoadDirectory(string dir)
        {
            try
            {
                // A missing directory returns false and leaves the tables as they are.
                if (!Directory.Exists(dir))
                {
                    return false;
                }

                // Initialize the string tables and cultures of all files that are not empty
                foreach (string file in Directory.GetFiles(dir, "*.lng"))
                {
                    traceSource.TraceInformation("Reading Language File: {0}", file);

                    string[] allLines = File.ReadAllLines(file);
                    // Empty files are skipped and register no culture.
                    if (allLines.Length == 0)
                    {
                        continue;
                    }

                    string culture = allLines[0];
                    // The first file seen for a culture since Init wins, both within one directory
                    // and across the two directories.
                    if (strTable.ContainsKey(culture))
                    {
                        traceSource.TraceInformation("Culture {0} in File is already in Table", culture, file);
                        continue;
                    }

                    var table = new Dictionary<string, string>();
                    foreach (string line in allLines.Skip(1))
                    {
                        // Only the first two fields are used, so "Cancel|Abbrechen|x" maps Cancel
                        // to Abbrechen. Lines without a '|' are skipped.
                        string[] strings = line.Split('|');
                        if (strings.Length < 2)
                        {
                            continue;
                        }

                        string neutralText = strings[0];
                        string culturedText = strings[1];
                        // Blank translations are left out, so lookups for them fall back to
                        // English or to the neutral text.
                        if (string.IsNullOrWhiteSpace(culturedText))
                        {
                            continue;
                        }

                        // Within one file, a later duplicate key overwrites an earlier one.
                        table[neutralText] = culturedText;
                    }

                    strTable[culture] = table;
                    lngFiles[culture] = file;
                }

                // Guarantees an English table exists, because Translate indexes it directly
                // without checking.
                if (!strTable.ContainsKey("English"))
                {
                    strTable.Add("English", new Dictionary<string, string>());
                }

                traceSource.TraceInformation("Available Cultures: {0}", string.Join(", ", strTable.Keys.ToArray()));

                // Clearing the field first forces the setter past its equality check. This rebinds
                // currentDictionary to the freshly loaded table and raises CurrentCultureChanged.
                // If that culture no longer exists, the current culture becomes null.
                string language = currentCulture;

                // shortcut: clear current culture and reset
                currentCulture = null;
                CurrentCulture = language;
                return true;
            }
            catch (Exception e)
            {
                // On any exception, tables already read before the failure stay loaded and the
                // method returns false.
                Trace.TraceWarning("Failed to load Stringtable {0}", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Lookup order is the current culture, then English, then the neutral text unchanged. A
        /// key missing from both tables raises Missing twice. With no current culture, the first
        /// step returns null without raising Missing.
        /// </summary>
        public static string Translate(string neutralText)
        {
            string text = GetCulturedText(neutralText, currentDictionary);
            if (text != null)
            {
                return text;
            }

            text = GetCulturedText(neutralText, strTable["English"]);
            if (text != null)
            {
                return text;
            }

            return neutralText;
        }

        private static string GetCulturedText(string neutralText, Dictionary<string, string> table)
        {
            if (neutralText == null || table == null)
            {
                return null;
            }

            // An empty string is returned as itself without raising Missing.
            if (neutralText.Length == 0)
            {
                return neutralText;
            }

            // Each entry occupies one file line, so stored keys spell newlines as a backslash
            // followed by n: "a\nb" is looked up as "a\\nb". The step after a hit reverses this
            // for the result.
            neutralText = neutralText.Trim();
            neutralText = neutralText.Replace("\n", "\\n");

            string culturedText;
            if (!table.TryGetValue(neutralText, out culturedText))
            {
                MissingHandler handler = Missing;
                if (handler != null)
                {
                    handler(neutralText);
                }

                return null;
            }

            culturedText = culturedText.Replace("\\n", "\n");
            return culturedText;
        }

        /// <summary>
        /// Returns the live key collection of the table, not a copy.
        /// </summary>
        public static IEnumerable<string> Cultures => strTable.Keys;

        public static string CurrentCulture
        {
            get
            {
                return currentCulture;
            }

            set
            {
                if (currentCulture == value)
                {
                    return;
                }

                if (value == null)
                {
                    currentDictionary = null;
                    currentCulture = null;
                }
                else if (!strTable.ContainsKey(value))
                {
                    currentDictionary = null;
                    currentCulture = null;
                }
                else
                {
                    currentCulture = value;
                    currentDictionary = strTable[value];
                }

                // Sender is null because the class is static; exceptions from handlers are
                // swallowed.
                try
                {
                    if (CurrentCultureChanged != null)
                    {
                        CurrentCultureChanged(null, EventArgs.Empty);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// This removes a culture from the string table.
        /// <para>it doesn't impact the current culture. if you want to remove the current culture, first select a new current culture
        /// and then remove the old current culture.</para>
        /// </summary>
        /// <param name="culture">the culture to remove</param>
        /// <param name="deleteStringTableFile">true if also the string table file of the removed culture shall be deleted</param>
        public static void RemoveCulture(string culture, bool deleteStringTableFile)
        {
            // Failure to delete the file is ignored, and the culture is removed from both
            // dictionaries either way.
            if (deleteStringTableFile && lngFiles.ContainsKey(culture))
            {
                try
                {
                    File.Delete(lngFiles[culture]);
                }
                catch
                {
                }
            }

            lngFiles.Remove(culture);
            strTable.Remove(culture);
        }

        public static string GetStringTableFile(string culture)
        {
            if (lngFiles.ContainsKey(culture))
            {
                return lngFiles[culture];
            }

            // An empty string means no file is recorded for that culture.
            return string.Empty;
        }

        public static event EventHandler CurrentCultureChanged;

        private static readonly Dictionary<string, Dictionary<string, string>> strTable = new Dictionary<string, Dictionary<string, string>>();
        private static readonly Dictionary<string, string> lngFiles = new Dictionary<string, string>();
        private static readonly TraceSource traceSource = new TraceSource("VIEW");

        private static Dictionary<string, string> currentDictionary = null;
        private static string currentCulture = null;
    }
}
