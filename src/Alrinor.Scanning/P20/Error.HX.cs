namespace Alrinor.Scanning.P20
{
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Shared simple Sensor errors
    /// </summary>
    public static class HXError
    {
        /// <summary>
        /// P20 shared.dll error code to error string mapping
        /// </summary>
        private static readonly Dictionary<int, string> Hx;

        /// <summary>
        /// Initializes static members of the <see cref="HXError" /> class if not yet initialized
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static HXError()
        {
            try
            {
                HXError.Hx = new Dictionary<int, string>();
                using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Alrinor.Scanning.P20.HxError.csv")))
                {
                    while (!sr.EndOfStream)
                    {
                        string[] values = sr.ReadLine().Split(';');
                        int code = int.Parse(values[0]);
                        string message = values[1] + " - " + values[2];

                        HXError.Hx.Add(code, message);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets error text for Hx errors.
        /// </summary>
        /// <param name="hxError">HX error code</param>
        /// <returns>Text for Hx error code.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetText(int hxError)
        {
            string text;
            
            lock (HXError.Hx)
            {
                if (!HXError.Hx.TryGetValue(hxError, out text))
                {
                    text = "Unknown Error";
                }
            }

            return text;
        }
    }
}
