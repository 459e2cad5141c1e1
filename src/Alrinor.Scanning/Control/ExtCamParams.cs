/*
 * Holds one camera entry as a data contract: a UserName, a SerialNumber, a VCamera value and an
 * IsCamOriCalib flag, each a plain read-write property over a private field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Only the properties carry DataMember, so DataContractSerializer reads and writes through
    /// their getters and setters rather than through the backing fields.
    /// </summary>
    [DataContract]
    public class ExtCamParams
    {
        private string _userName;
        private string _serialNumber;
        private VCamera _vCamParams;
        private bool _isCamOriCalib;

        [DataMember]
        public string UserName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _userName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _userName = value; }
        }

        [DataMember]
        public string SerialNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _serialNumber; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _serialNumber = value; }
        }

        [DataMember]
        public VCamera VCamParams
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _vCamParams; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _vCamParams = value; }
        }

        /// <summary>
        /// Together with SerialNumber, this flag decides which entries ExtCamParamsCollection drops
        /// in Add and Load, and RemoveCamOriCalib drops every entry where it is true.
        /// </summary>
        [DataMember]
        public bool IsCamOriCalib
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isCamOriCalib; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isCamOriCalib = value; }
        }
    }
}
