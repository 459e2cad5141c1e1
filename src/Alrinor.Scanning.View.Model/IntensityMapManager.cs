/*
 * Keeps a table of intensity maps by name, combining built-in maps with maps read from .imap files
 * in a folder. It also records which file each file-based map came from, so that map can be
 * deleted. The constructor seeds the default map; Init then sets the scanner-dependent built-in
 * map and loads the files, skipping unreadable files and names already present, so files never
 * replace built-ins. Lookups return null for unknown names, and only maps not flagged as
 * system-defined can be removed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    public class IntensityMapManager
    {
        private static readonly TraceSource Tracer = new TraceSource("VIEW");
        private static readonly NamedIntensityMap PsmDefaultIntensityMap = new NamedIntensityMap("Default", 0.0500f, 0.8000f, 0.1200f, 0.9900f, true);
        private static readonly NamedIntensityMap PsmDefaultIntensityMapC10 = new NamedIntensityMap("ScanStation C10", 0.1072f, 0.9820f, 0.3852f, 1.0056f, true);
        private static readonly NamedIntensityMap PhaseBasedIntensityMapC10 = new NamedIntensityMap("ScanStation C10", 0.0760f, 0.8520f, 0.1512f, 0.9848f, true);

        //always contains the default map
        private readonly Dictionary<string, NamedIntensityMap> mIntensityMaps = new Dictionary<string, NamedIntensityMap>();

        public const string DefaultIntensityMapName = "Default";

        // maps from IntensityMap-Name to full filename including path
        private readonly Dictionary<string, string> intensityMapNameToFullFilenameDictionary = new Dictionary<string, string>();

        public IntensityMapManager()
        {
            // add default intensitymap
            mIntensityMaps.Add(DefaultIntensityMapName, PsmDefaultIntensityMap);
        }

        /// <summary>
        /// The fiber-laser flag from the scanner's feature table chooses which of the two built-in
        /// maps is stored under this name. It overwrites any earlier entry, so a later Init with
        /// another scanner type switches the map.
        /// </summary>
        private void InitC10IntensityMap(ScannerType scannerType)
        {
            var featureTable = FeatureTableHelper.Get(scannerType);
            var hasfiberlaser = featureTable.HasFiberLaser;
        
            mIntensityMaps["ScanStation C10"] = hasfiberlaser ? PsmDefaultIntensityMapC10 : PhaseBasedIntensityMapC10;
        }

        /// <summary>
        /// Returns false when the folder is missing or an unexpected exception occurs. The scanner
        /// map is set before the folder check, so it exists even then. Returns true even when some
        /// files failed to read. A repeated call skips maps whose names are already loaded.
        /// </summary>
        public bool Init(ScannerType scannerType, string imapFilesDirectory)
        {
            try
            {
                InitC10IntensityMap(scannerType);

                if (!Directory.Exists(imapFilesDirectory))
                {
                    return false;
                }

                var imapFiles = Directory.GetFiles(imapFilesDirectory, "*.imap");

                foreach (var imapFile in imapFiles)
                {
                    Tracer.TraceInformation("Reading Intensity Map File: {0}", imapFile);
                    NamedIntensityMap intensityMap;
                    try
                    {
                        intensityMap = NamedIntensityMap.ReadFromFile(imapFile);
                    }
                    catch (Exception e)
                    {
                        Trace.TraceWarning("Failed to read Intensity Map File {0}: {1}", imapFile, e.Message);
                        continue;
                    }

                    // The first file read for a name wins, in the order GetFiles returns, and
                    // built-in names cannot be shadowed. The filename table is filled only for
                    // maps actually added.
                    if (mIntensityMaps.ContainsKey(intensityMap.Name))
                    {
                        Tracer.TraceInformation("Intensity Map {0} in File {1} is already in Table", intensityMap.Name, imapFile);
                        continue;
                    } 
                    
                    mIntensityMaps[intensityMap.Name] = intensityMap;
                    intensityMapNameToFullFilenameDictionary[intensityMap.Name] = imapFile;
                }

                Tracer.TraceInformation("Available Intensity Maps: {0}", string.Join(", ", mIntensityMaps.Keys.ToArray()));
                return true;
            } catch(Exception e)
            {
                Trace.TraceWarning("Failed to load Intensity Maps {0}", e.Message);
                return false;
            }
        }

        public IEnumerable<string> IntensityMapNames
        {
            get { return mIntensityMaps.Keys; }
        }

        /// <summary>
        /// Does nothing for unknown or system-defined names. For a user map, it deletes the
        /// recorded backing file if there is one and then drops the map from both tables. If
        /// File.Delete throws, both entries stay in place.
        /// </summary>
        public void RemoveIntensityMap(string mapName)
        {
            if (!IsUserDefined(mapName))
            {
                // trying to remove system default
                return;
            }

            if (intensityMapNameToFullFilenameDictionary.ContainsKey(mapName)) 
            {
                File.Delete(intensityMapNameToFullFilenameDictionary[mapName]);
            }

            intensityMapNameToFullFilenameDictionary.Remove(mapName);
            mIntensityMaps.Remove(mapName);
        }

        /// <summary>
        /// Returns null for an unknown name; a null name throws ArgumentNullException from the
        /// dictionary.
        /// </summary>
        public NamedIntensityMap GetIntensityMap(string mapName)
        {
            return mIntensityMaps.ContainsKey(mapName) ? mIntensityMaps[mapName] : null;
        }

        /// <summary>
        /// Returns false for unknown names as well as for system-defined maps.
        /// </summary>
        public bool IsUserDefined(string mapName)
        {
            NamedIntensityMap x;
            return mIntensityMaps.TryGetValue(mapName, out x) && !x.IsSystemDefined;
        }
    }
}
