using System;
using System.Threading;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.AssemblyControl
{
    /// <summary>
    /// The instrument-level commands of the assembly and production tools: identity and licence data
    /// (through the licence manager, whose checks stay in force), the Bluetooth module and the internal
    /// camera. Setting the computer's clock or name belongs to the scanner's system image and fails
    /// here with a message.
    /// </summary>
    public class AssemblyControl
    {
        private readonly ILicenseManager _licenseManager;
        private readonly IBluetoothManager _bluetoothManager;
        private readonly IVectorCamera _camera;

        public AssemblyControl(ILicenseManager licenseManager, IBluetoothManager bluetoothManager, IVectorCamera camera)
        {
            _licenseManager = licenseManager;
            _bluetoothManager = bluetoothManager;
            _camera = camera;
        }

        public string GetUniqueId()
        {
            return _licenseManager.GetUniqueId().ToString();
        }

        public string GetInstrumentType()
        {
            return _licenseManager.ScannerType.ToString();
        }

        public DateTime GetCurrentLicenseDate()
        {
            return _licenseManager.GetCurrentDate();
        }

        public void SetCurrentLicenseDate(DateTime dateTime)
        {
            _licenseManager.SetCurrentDate(dateTime);
        }

        public bool GetProductionFlag()
        {
            return _licenseManager.ProductionModeActive;
        }

        public void SetEquipmentNo(string equipmentNo)
        {
            _licenseManager.SetEquipmentNo(equipmentNo);
        }

        /// <summary>
        /// Unlocks the scanner with an unlocking key; a key that does not verify is refused.
        /// </summary>
        public void SetSecurityKey(string key)
        {
            if (!_licenseManager.ValidateUnlockingKey(key))
            {
                throw new ArgumentException("The security key is not valid for this scanner.", "key");
            }
        }

        /// <summary>
        /// Installs a firmware package; country and language packages are loaded by the scanner's system image.
        /// </summary>
        public void UploadObject(UploadObjectType type, string path)
        {
            if (type != UploadObjectType.LOD_FW)
            {
                throw new NotSupportedException(string.Format("{0} packages are loaded by the scanner's system image.", type));
            }
            if (!_licenseManager.UpdateScanner(path))
            {
                throw new InvalidOperationException(string.Format("The firmware package {0} was refused.", path));
            }
        }

        public DateTime GetCurrentDateTime()
        {
            return DateTime.Now;
        }

        public void SetCurrentDateTime(DateTime dateTime)
        {
            throw new NotSupportedException("The computer's clock is set by the scanner's system image.");
        }

        public void SetComputerName(string computerName)
        {
            throw new NotSupportedException("The computer's name is set by the scanner's system image.");
        }

        public void BluetoothLoopback(bool bEnable)
        {
            _bluetoothManager.BluetoothLoopback(bEnable);
        }

        public string BluetoothProductionTest(string bdAddr, int connectionTimeInSec)
        {
            return _bluetoothManager.BluetoothProductionTest(bdAddr, connectionTimeInSec * 1000);
        }

        public string GetBluetoothDeviceAddress()
        {
            return _bluetoothManager.ReadDeviceAddress();
        }

        public string GetBluetoothVersionInformation()
        {
            return _bluetoothManager.ReadVersionInformation();
        }

        public bool CameraIsInitialized()
        {
            var state = _camera.State;
            return state != ICameraStates.NotInitialized && state != ICameraStates.Initializing
                && state != ICameraStates.Faulted && state != ICameraStates.Disposed;
        }

        public void InitializeCamera()
        {
            ThreadPool.QueueUserWorkItem(_ => _camera.Initialize(false));
        }

        /// <summary>
        /// A square raw (Bayer) image of the internal camera, <paramref name="imageWidth"/> pixels wide,
        /// exposed <paramref name="integrationTime"/> ms.
        /// </summary>
        public byte[] GrabUncompressedSnapShotImage(int imageWidth, int integrationTime)
        {
            var image = new Texture(imageWidth, imageWidth, Texture.Format.R8_G8_B8);
            _camera.GrabRawSnapShotImage(imageWidth, TimeSpan.FromMilliseconds(integrationTime), image);
            return image.PixelStorage;
        }

        public void SetColorGain(float totalredgain, float totalgreengain, float totalbluegain)
        {
            _camera.SetColorGain(totalredgain, totalgreengain, totalbluegain);
        }

        public void ConfigureAutoExposure(byte optimalEV, byte hysteresisEV)
        {
            _camera.ConfigureAutoExposure(optimalEV, hysteresisEV);
        }
    }
}
