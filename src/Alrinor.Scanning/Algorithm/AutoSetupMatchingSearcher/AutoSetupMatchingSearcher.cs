/*
 * Turns control points and measured points into two semicolon-separated text tables, sends them to
 * a native library as null-terminated character arrays, and parses the text it returns into index
 * pairs. Callers either fill the tables with the Add and Set methods and then call the
 * parameterless FindMatches, or call the overload that takes vector lists, which clears and
 * rebuilds both tables and sets the tolerances first. The two builders and the tolerance fields
 * keep their values between calls, so the parameterless FindMatches uses whatever was last added,
 * set or assigned. At verbose level, the trace source logs the tables that are sent and the
 * matches that are parsed.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
    /// <summary>
    /// Helper class to relay the class interface (IAutoSetupMatchingSearcher) to the CPP Dll.
    /// </summary>
    public class AutoSetupMatchingSearcherCpp : IAutoSetupMatchingSearcher
    {
        /// <summary>
        /// Static, so every instance shares it; its switch level decides whether the verbose table
        /// and match dumps are built at all.
        /// </summary>
        private static readonly TraceSource _trace = new TraceSource("AUTORESECTION");
        private StringBuilder dbPointList = new StringBuilder();
        private StringBuilder measPointList = new StringBuilder();
        /// <summary>
        /// Passed to the native search as its two tolerances; they stay at 0.1 until the
        /// vector-list FindMatches overload overwrites them.
        /// </summary>
        private double _planimetricTolerance = 0.1;
        private double _altimetricTolerance = 0.1;

        /// <summary>
        /// The native side reads both tables as character arrays ending in a zero char and writes
        /// its match text into the byte buffer it is given.
        /// </summary>
        [DllImport("AutoSetupMatchingSearcher.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern int ASMS_FindMeasuredPointsC(
            [MarshalAs(UnmanagedType.LPArray)] char[] DBpoints,
            [MarshalAs(UnmanagedType.LPArray)]char[] measpoints,
            [MarshalAs(UnmanagedType.LPArray)]byte[] retPointsIndx,
            uint numIndx, double dTol, double vTol);

        [DllImport("AutoSetupMatchingSearcher.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern int ASMS_GetVersion(out int pMajorVersion, out int pMinorVersion);

        /// <summary>
        /// Method for ASCII encoding of string into byte array
        /// </summary>
        /// <param name="f">string variable</param>
        /// <returns>byte array</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] EncodeAscii(string f)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();

            return (encoding.GetBytes(f));
        }

        /// <summary>
        /// Method for ASCII decoding byte array into string
        /// </summary>
        /// <param name="f">byte array</param>
        /// <returns>string variable</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string DecodeAscii(byte[] f)
        {
            // ASCIIEncoding turns any byte above 127 into '?', and zero bytes come back as '\0'
            // characters.
            ASCIIEncoding encoding = new ASCIIEncoding();

            return (encoding.GetString(f));
        }

        /// <summary>
        /// Sends the point list to the AutoSetupMatchingSearcher and retrieves the matches.
        /// </summary>
        /// <returns>Match as string</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string _FindMeasuredPoints()
        {
            // Create temporary array
            byte[] retIdx = new byte[512];
            string strMatchText;

            // This check skips formatting possibly large tables when verbose tracing is off.
            if (_trace.Switch.ShouldTrace(TraceEventType.Verbose))
            {
                _trace.TraceEvent(TraceEventType.Verbose, 0, "Sending control points to AutoSetupMatchingSearcher:\n{0}", dbPointList);
                _trace.TraceEvent(TraceEventType.Verbose, 0, "Sending measured points to AutoSetupMatchingSearcher:\n{0}", measPointList);
            }

            //Function to find the model points
            ASMS_FindMeasuredPointsC((dbPointList.ToString() + "\0").ToCharArray(), (measPointList.ToString() + "\0").ToCharArray(), retIdx, 256, _planimetricTolerance, _altimetricTolerance);

            Encoding.UTF8.GetString(retIdx, 0, 512);

            // The whole 512-byte buffer is decoded, so unused space comes back as trailing '\0'
            // characters, which the parser strips.
            strMatchText = DecodeAscii(retIdx);

            return strMatchText;
        }

        /// <summary>
        /// Method to convert match list string into a separated list, skipping empty entries
        /// </summary>
        /// <param name="f">match text string variable</param>
        /// <returns>list of the matches</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IMatch> _ConvertMatchListText2MatchList(string f)
        {
            List<IMatch> s = new List<IMatch>();

            // Strips the NUL padding left over from the fixed-size native buffer.
            f = f.Trim(new[] { '\0' });

            string[] entries = f.Split(';');

            foreach (string v in entries)
            {
                // Skips blank entries, such as the empty piece after a trailing ';'. For example,
                // "3,0;5,2;" gives two matches, (3,0) and (5,2).
                if (v.Trim() != "")
                {
                    string[] indexes = v.Split(',');
                    // An entry with no comma throws IndexOutOfRangeException, and a non-numeric
                    // part throws FormatException.
                    s.Add(new Match(Convert.ToInt32(indexes[0].Trim()), Convert.ToInt32(indexes[1].Trim())));
                }
            }

            if (_trace.Switch.ShouldTrace(TraceEventType.Verbose))
            {
                _trace.TraceEvent(TraceEventType.Verbose, 0, "Found matches with indexes:");
                foreach (var match in s)
                {
                    _trace.TraceEvent(TraceEventType.Verbose, 0, "Measured Index {0} => {1} Control Point", match.Measurement, match.ControlPoint);
                }
            }

            return s;
        }

        /// <summary>
        /// Removes all the control points and measured points.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearPoints()
        {
            // The builders are recreated if null before they are cleared, so later appends never
            // dereference null.
            dbPointList = dbPointList ?? new StringBuilder();
            measPointList = measPointList ?? new StringBuilder();
            dbPointList.Clear();
            measPointList.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddDbPoint(DbPoint newPoint)
        {
            // Row format is name;easting;northing;height ending in CRLF, and Convert.ToString
            // formats the numbers with the current culture.
            dbPointList.Append(newPoint.Name + ";");
            dbPointList.Append(Convert.ToString(newPoint.Easting) + ";");
            dbPointList.Append(Convert.ToString(newPoint.Northing) + ";");
            dbPointList.Append(Convert.ToString(newPoint.Height) + "\r\n");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddMeasPoint(MeasPoint newPoint)
        {
            string data;
            // Row format is name;az;vt;dist;X;Y;Z ending in CRLF.
            data = newPoint.Name + ";";
            data += Convert.ToString(newPoint.az) + ";";
            data += Convert.ToString(newPoint.vt) + ";";
            data += Convert.ToString(newPoint.dist) + ";";
            data += Convert.ToString(newPoint.X) + ";";
            data += Convert.ToString(newPoint.Y) + ";";
            data += Convert.ToString(newPoint.Z) + "\r\n";
            measPointList.Append(data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDbPoints(string pointList)
        {
            // Replaces the whole table with the given text as is, with no check of its format.
            dbPointList = new StringBuilder(pointList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMeasPoints(string pointList)
        {
            measPointList = new StringBuilder(pointList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDbPoints()
        {
            return dbPointList.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetMeasPoints()
        {
            return measPointList.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<IMatch> FindMatches()
        {
            string s = _FindMeasuredPoints();
            return _ConvertMatchListText2MatchList(s);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<IMatch> FindMatches(IList<IVector3D> controlPoints, IList<IVector3D> measuredPoints,
            SearchTolerance searchTolerance)
        {
            // Rows are named by their list index, so the returned index pairs point straight into
            // controlPoints and measuredPoints.
            ClearPoints();
            
            for (int index = 0; index < controlPoints.Count; index++)
            {
                _AddDbPoint(index, controlPoints[index]);
            }

            for (int index = 0; index < measuredPoints.Count; index++)
            {
                _AddMeasPoint(index, measuredPoints[index]);
            }

            // These values stay in the fields, so a later parameterless FindMatches reuses them.
            _planimetricTolerance = searchTolerance.PlanimetricTolerance.Meters;
            _altimetricTolerance = searchTolerance.AltimetricTolerance.Meters;

            return FindMatches();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _AddDbPoint(int i, IVector3D point)
        {
            StringBuilder pointListSb = dbPointList;
            // Control rows get the separator before every row except the first, so the table has
            // no trailing newline. For example, the rows read "0;1.5;2;3" and then "\r\n1;…".
            if (pointListSb.Length > 0)
            {
                pointListSb.AppendLine();
            }
            pointListSb.Append(i);
            pointListSb.Append(";");
            // Invariant culture keeps '.' as the decimal separator, whatever the current culture
            // is.
            pointListSb.Append(point.X.ToString(System.Globalization.CultureInfo.InvariantCulture));
            pointListSb.Append(";");
            pointListSb.Append(point.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            pointListSb.Append(";");
            pointListSb.Append(point.Z.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _AddMeasPoint(int i, IVector3D point)
        {
            StringBuilder pointListSb = measPointList;
            pointListSb.Append(i);
            pointListSb.Append(";");
            // Only coordinates are known here, so the az, vt and dist columns are written as
            // zeros.
            pointListSb.Append("0;0;0;");
            pointListSb.Append(point.X.ToString(System.Globalization.CultureInfo.InvariantCulture));
            pointListSb.Append(";");
            pointListSb.Append(point.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            pointListSb.Append(";");
            pointListSb.Append(point.Z.ToString(System.Globalization.CultureInfo.InvariantCulture));
            pointListSb.Append("\r\n");
        }

        /// <summary>
        /// Gets the version of the AutoSetupMatchingSearcher dynamic link library (DLL).
        /// </summary>
        /// <returns>
        /// Returns the version of the AutoSetupMatchingSearcher DLL.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Version GetVersion()
        {
            int pMajorVersion, pMinorVersion;
            // The native call fills both out integers; a negative value would make the Version
            // constructor throw ArgumentOutOfRangeException.
            ASMS_GetVersion(out pMajorVersion, out pMinorVersion);

            return new Version(pMajorVersion, pMinorVersion);
        }
    }
}
