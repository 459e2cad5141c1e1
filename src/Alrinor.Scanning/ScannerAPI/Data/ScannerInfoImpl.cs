using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Implementation of the scanner info
    /// </summary>
    internal class ScannerInfoImpl : IScannerInfo
    {
        #region Properties

        /// <summary>
        /// Gets/sets the device instrument type
        /// e.g C10
        /// </summary>
        public string InstrumentType {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get;
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			set;
		}

        /// <summary>
        /// Gets/sets the device serial number.
        /// </summary>
        public string SerialNumber {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get;
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			set;
		}

        /// <summary>
        /// Gets/sets the device firmware version.
        /// </summary>
        public string Firmware {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get;
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			set;
		}

        /// <summary>
        /// Gets/sets the network address of the scanner.
        /// </summary>
        public string Address {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get;
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			set;
		}
        #endregion

        #region Constructors

        /// <summary>
        /// Internal constructor of the Scanner Info with when hardware parameters are read
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal ScannerInfoImpl(SystemInfo systemInfo, string address)
        {
            InstrumentType = systemInfo.InstrumentType;
            SerialNumber = systemInfo.SerialNr;
            Firmware = systemInfo.FirmwareNr;
            Address = address; 
        }

        /// <summary>
        /// Internal constructor of the Scanner Info with measured data
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal ScannerInfoImpl(Setup setup)
        {
            InstrumentType = setup.InstrumentType;
            SerialNumber = setup.InstrumentSerialNr;
            Firmware = setup.InstrumentFirmware;
        }
        #endregion
    }
}
