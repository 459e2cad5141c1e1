/*
 * Wraps an ImageResultImpl built from a scan result and its scan activity, and forwards the shared
 * image properties to it. It adds four values that the constructor copies from the activity: auto
 * exposure, the white balance converted through EnumConverter, and the azimuth and elevation of
 * the scan window's center. Those four live in this object's own fields, so setting them leaves
 * the wrapped result untouched. Setting any forwarded property writes straight into the wrapped
 * result.
 */
using System;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.ScannerAPI.Converters;
using Alrinor.Scanning.ScannerAPI.Data;

namespace Alrinor.Scanning.BackendAdapter
{
    public class ImageResultExImpl : IImageResultEx
    {
        /// <summary>
        /// Receives every forwarded get and set; it is created once in the constructor and never
        /// replaced.
        /// </summary>
        readonly ImageResultImpl _resultImpl;
        bool _autoExposure;
        WhiteBalance _whiteBalance;
        double _centerAz;
        double _centerEl;

        public int NoOfFiles { get { return _resultImpl.NoOfFiles; } set { _resultImpl.NoOfFiles = value; } }

        public DateTime CreationDate { get { return _resultImpl.CreationDate; } set { _resultImpl.CreationDate = value; } }

        public bool Compensator { get { return _resultImpl.Compensator; } set { _resultImpl.Compensator = value; } }

        public double DeltaAz { get { return _resultImpl.DeltaAz; } set { _resultImpl.DeltaAz = value; } }

        public double DeltaEl { get { return _resultImpl.DeltaEl; } set { _resultImpl.DeltaEl = value; } }

        public string Name { get { return _resultImpl.Name; } set { _resultImpl.Name = value; } }

        public Guid ProjectId { get { return _resultImpl.ProjectId; } set { _resultImpl.ProjectId = value; } }

        public Guid ScanWorldId { get { return _resultImpl.ScanWorldId; } set { _resultImpl.ScanWorldId = value; } }

        public Guid Id { get { return _resultImpl.Id; } set { _resultImpl.Id = value; } }

        public int PictureWidth { get { return _resultImpl.PictureWidth; } set { _resultImpl.PictureWidth = value; } }

        public int PictureHeight { get { return _resultImpl.PictureHeight; } set { _resultImpl.PictureHeight = value; } }

        public TimeSpan ExposureTime { get { return _resultImpl.ExposureTime; } set { _resultImpl.ExposureTime = value; } }

        public bool HdrImaging { get { return _resultImpl.HdrImaging; } set { _resultImpl.HdrImaging = value; } }

        /// <summary>
        /// Unlike the other forwarded properties this one has no setter, so its value always comes
        /// from the wrapped result.
        /// </summary>
        public bool ExtCamera { get { return _resultImpl.ExtCamera; } }
        public bool AutoExposure { get { return _autoExposure; } set { _autoExposure = value; } }

        public WhiteBalance WhiteBalance { get { return _whiteBalance; } set { _whiteBalance = value; } }

        public double CenterAz { get { return _centerAz; } set { _centerAz = value; } }

        public double CenterEl { get { return _centerEl; } set { _centerEl = value; } }

        public ImageResultExImpl(ImageScanResult imageResult, ImageScan activity)
        {
            // The wrapped result is built before the extra fields are filled; activity is then
            // read directly, so a null activity fails here at the latest.
            _resultImpl = new ImageResultImpl(imageResult, activity);
            this.AutoExposure = activity.AutoExposure;
            // The activity's white balance is mapped into this API's WhiteBalance type rather than
            // stored as it is.
            this.WhiteBalance = EnumConverter.ConvertToWhiteBalance(activity.WhiteBalance);
            this.CenterAz = activity.Window.Center.Az;
            this.CenterEl = activity.Window.Center.El;
        }
    }
}
