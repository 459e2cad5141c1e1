/*
 * An activity that takes images of a window with the internal camera. The constructor fixes the
 * window, field of view, picture size, compression, exposure and white balance. The properties
 * have private setters, so outside the class they are read-only after construction, and the
 * DataContract serializer fills them on load. The exposure time is kept as milliseconds in a
 * double and turned back into a TimeSpan by ExposureTime. Accept hands the activity to the
 * ImageScan overload of the visitor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Takes images of a window with the internal camera.
    /// </summary>
    [DataContract]
    public class ImageScan : Activity
    {
        public ImageScan(HxWindow window, FieldOfViewType fieldOfViewType, int pictureHeight, int pictureWidth, bool compressImage, bool autoExposure, TimeSpan integrationTime, ImageWhiteBalance whiteBalance, ImagingMode imagingMode = ImagingMode.Standard)
        {
            this.Window = window;
            this.FieldOfViewType = fieldOfViewType;
            this.PictureHeight = pictureHeight;
            this.PictureWidth = pictureWidth;
            this.CompressImage = compressImage;
            this.AutoExposure = autoExposure;
            // Stored as a double of milliseconds for serialization; a 2.5 ms TimeSpan becomes 2.5.
            this.IntegrationTime = integrationTime.TotalMilliseconds;
            this.WhiteBalance = whiteBalance;
            this.ImagingMode = imagingMode;
        }

        [DataMember]
        public HxWindow Window { get; private set; }

        [DataMember]
        public FieldOfViewType FieldOfViewType { get; private set; }

        [DataMember]
        public int PictureHeight { get; private set; }

        [DataMember]
        public int PictureWidth { get; private set; }

        [DataMember]
        public bool CompressImage { get; private set; }

        [DataMember]
        public bool AutoExposure { get; private set; }

        /// <summary>
        /// Gets the integration (exposure) time in milliseconds.
        /// </summary>
        [DataMember]
        public double IntegrationTime { get; private set; }

        [DataMember]
        public ImageWhiteBalance WhiteBalance { get; private set; }

        [DataMember]
        public ImagingMode ImagingMode { get; private set; }

        /// <summary>
        /// Computed from IntegrationTime and not a DataMember, so it is not serialized on its own.
        /// </summary>
        public TimeSpan ExposureTime => TimeSpan.FromMilliseconds(this.IntegrationTime);

        public override void Accept(IActivityVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
