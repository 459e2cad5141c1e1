/*
 * Keeps a private list of ExtCamParams that round-trips through DataContractSerializer. Load reads
 * a stream and prunes entries, Save writes the whole object back, and Add drops older entries for
 * the same serial number before appending. Callers change the list only through Add and
 * RemoveCamOriCalib, and read it by enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    [DataContract]
    public class ExtCamParamsCollection : IEnumerable<ExtCamParams>
    {
        /// <summary>
        /// Built once for the type and shared by Load and Save.
        /// </summary>
        private static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(ExtCamParamsCollection));

        /// <summary>
        /// New instances start with an empty list. On Load the list instead comes from the Cameras
        /// element, because DataContractSerializer does not run field initializers.
        /// </summary>
        [DataMember(Name = "Cameras")]
        private List<ExtCamParams> _params = new List<ExtCamParams>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ExtCamParamsCollection Load(Stream stream)
        {
            // After reading, an entry is dropped when the list holds no entry with its serial
            // number and IsCamOriCalib false, so a plain entry always keeps itself. For example, A
            // plain, A calib and B calib leave A plain and A calib.
            var obj = (ExtCamParamsCollection) Serializer.ReadObject(stream);

            // Remove faulty entries with the same serial number and not camera orientation camera
            obj._params.RemoveAll(camParams => !obj._params.Exists(arg => arg.SerialNumber == camParams.SerialNumber && !arg.IsCamOriCalib)); 
            return obj;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(Stream stream)
        {
            Serializer.WriteObject(stream, this);
        }

        /// <summary>
        /// Adding a plain entry removes every entry with that serial number, calib ones included.
        /// Adding an IsCamOriCalib entry removes only calib entries for that serial and keeps the
        /// plain one. Either way the new entry is then the only one of its kind for its serial.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(ExtCamParams newExtCamParams)
        {
            // remove duplicated entries with same serialnumber
            _params.RemoveAll(s => (s.SerialNumber == newExtCamParams.SerialNumber) &&
                                    (s.IsCamOriCalib == newExtCamParams.IsCamOriCalib || !newExtCamParams.IsCamOriCalib));

            // Appended at the end, so enumeration yields it after every older entry that survived.
            _params.Add(newExtCamParams);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveCamOriCalib()
        {
            _params.RemoveAll(s => s.IsCamOriCalib);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<ExtCamParams> GetEnumerator()
        {
            return _params.GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
