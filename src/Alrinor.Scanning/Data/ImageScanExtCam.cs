/*
 * Describes an imaging activity for the external camera, built either from a window or from a list
 * of image positions from which the window is derived. The second constructor copies the positions
 * and spans a window over them, while the first leaves ImagePositions null. All four properties
 * are serialized by data contract, and Accept passes the activity to a visitor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Takes images with the external camera, either of a window or at given positions.
    /// </summary>
    [DataContract]
    public class ImageScanExtCam : Activity
    {
        public ImageScanExtCam(HxWindow window, TimeSpan integrationTime, bool usePcWizParams)
        {
            this.Window = window;
            this.IntegrationTime = integrationTime;
            this.UsePcWizParams = usePcWizParams;
        }

        public ImageScanExtCam(IEnumerable<Direction> imagePositions, TimeSpan integrationTime, bool usePcWizParams)
        {
            // The positions are copied into a list so the sequence is enumerated once, before the
            // Min and Max calls below.
            this.ImagePositions = imagePositions.ToList();
            this.IntegrationTime = integrationTime;
            this.UsePcWizParams = usePcWizParams;

            // The window spans all image positions.
            double minAz = this.ImagePositions.Min(d => d.Az);
            double maxAz = this.ImagePositions.Max(d => d.Az);
            double minEl = this.ImagePositions.Min(d => d.El);
            double maxEl = this.ImagePositions.Max(d => d.El);
            // The centre is the midpoint of each range and the sizes are the spans: azimuths 10
            // and 30 with elevations 0 and 20 give centre (20, 10), width 20 and height 20. An
            // empty position list makes Min throw.
            this.Window = new HxWindow(new Direction((minAz + maxAz) / 2, (minEl + maxEl) / 2), maxAz - minAz, maxEl - minEl);
        }

        [DataMember]
        public HxWindow Window { get; private set; }

        [DataMember]
        public List<Direction> ImagePositions { get; private set; }

        [DataMember]
        public TimeSpan IntegrationTime { get; private set; }

        [DataMember]
        public bool UsePcWizParams { get; private set; }

        public override void Accept(IActivityVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
