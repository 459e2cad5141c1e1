/*
 * Flattens an image scan result and the activity that produced it into the scanner API's
 * IImageResult. One constructor handles internal-camera scans and the other external-camera scans,
 * and ExtCamera records which one was used. The two read the same result fields but take picture
 * size and exposure from different places.
 */
using System;
using System.Linq;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    internal class ImageResultImpl : IImageResult
    {
        public int NoOfFiles { get; set; }
        public DateTime CreationDate { get; set; }
        public bool Compensator { get; set; }
        public double DeltaAz { get; set; }
        public double DeltaEl { get; set; }
        public string Name { get; set; }
        public Guid ProjectId { get; set; }
        public Guid ScanWorldId { get; set; }
        public Guid Id { get; set; }
        public int PictureWidth { get; set; }
        public int PictureHeight { get; set; }
        public TimeSpan ExposureTime { get; set; }
        public bool HdrImaging { get; set; }
        public bool ExtCamera { get; private set; }

        public ImageResultImpl(Scanning.Data.ImageScanResult imageResult, Scanning.Data.ImageScan activity)
        {
            NoOfFiles = imageResult.NoOfFiles;
            CreationDate = imageResult.Begin;
            Compensator = imageResult.CompensatorState;
            // Any exception while reading the window sets both deltas to 0, including DeltaAz when
            // only DeltaEl fails.
            try
            {
                // Delta are not available if setup was not performed
                DeltaAz = imageResult.Window.DeltaAz;
                DeltaEl = imageResult.Window.DeltaEl;
            }
            catch (Exception)
            {
                DeltaAz = 0;
                DeltaEl = 0;
            }
            // For internal-camera scans, size and exposure come from the activity, not from the
            // pictures.
            PictureWidth = activity.PictureWidth;
            PictureHeight = activity.PictureHeight;
            ExposureTime = activity.ExposureTime;
            Name = imageResult.Name;
            ProjectId = imageResult.ProjectId;
            ScanWorldId = imageResult.SetupId;
            Id = imageResult.Id; 
            // HDR is judged from the first picture alone; a null or empty picture list leaves
            // HdrImaging at its default of false.
            if (imageResult.Pictures != null && imageResult.Pictures.Any() && imageResult.Pictures[0].IsHdr) HdrImaging = true;
            ExtCamera = false;
        }

        public ImageResultImpl(Scanning.Data.ImageScanExtCamResult imageResult, Scanning.Data.ImageScanExtCam activity)
        {
            NoOfFiles = imageResult.NoOfFiles;
            CreationDate = imageResult.Begin;
            Compensator = imageResult.CompensatorState;
            // Same fallback as the other constructor: any failure reading the window gives zero
            // deltas.
            try
            {
                // Delta are not available if setup was not performed
                DeltaAz = imageResult.Window.DeltaAz;
                DeltaEl = imageResult.Window.DeltaEl;
            }
            catch (Exception)
            {
                DeltaAz = 0;
                DeltaEl = 0;
            }
            // Size comes from the first picture, so an empty picture list makes First throw
            // InvalidOperationException; HdrImaging is never set here and stays false.
            PictureWidth = imageResult.Pictures.First().Width;
            PictureHeight = imageResult.Pictures.First().Height;
            // Exposure comes from the activity's integration time.
            ExposureTime = activity.IntegrationTime;
            Name = imageResult.Name;
            ProjectId = imageResult.ProjectId;
            ScanWorldId = imageResult.SetupId;
            Id = imageResult.Id;
            ExtCamera = true;
        }
    }
}
