/*
 * Builds a lookup table of image points from a native library, then turns the points inside a
 * sensor window into image positions that carry a packed row/column index. The constructor asks
 * the native side for the full list and records where each run of equal azimuth starts; these runs
 * are the rows. GetImagePositions queries the points for a window and converts each one to a
 * direction and a face. It finds each point's row and column by matching it against the stored
 * table within a tolerance. QueryImagePoints does the native call, checks the error code and
 * copies the returned struct array into managed memory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Alrinor.Scanning.P20.Kinematic
{
    using System.Runtime.CompilerServices;

    public class ImagePositions
    {
        /// <summary>
        /// Smallest fence extent in radians; QueryImagePoints clamps window extents to this same
        /// 0.002 value.
        /// </summary>
        public const double MinFenceSizeInRad = 0.002;

        /// <summary>
        /// Both native entry points return an error code, where 0 means success, and hand back a
        /// pointer to a native array of ImagePoint plus its element count.
        /// </summary>
        [DllImport("ImgModule.dll", EntryPoint = "IMG_FindImageList", CallingConvention = CallingConvention.Cdecl)]
        private static extern int FindImageList(ImagePoint[] fence, int numOverlaps, out IntPtr imagePositions, out int numImages);


        /// <summary>
        /// This variant is the one QueryImagePoints calls.
        /// </summary>
        [DllImport("ImgModule.dll", EntryPoint = "IMG_FindImageList290", CallingConvention = CallingConvention.Cdecl)]
        private static extern int FindImageList290(ImagePoint[] fence, int numOverlaps, out IntPtr imagePositions, out int numImages);

        /// <summary>
        /// Full point list from a query with no fence, grouped into rows of equal azimuth;
        /// GetPositionIndex reads it as the reference table.
        /// </summary>
        private readonly ImagePoint[] allImagePoints;

        /// <summary>
        /// Index into allImagePoints where each row begins; row i ends where row i+1 starts, or at
        /// the array end for the last row.
        /// </summary>
        private readonly int[] rowStartIndices;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImagePositions()
        {
            new SensorWindow(0, 0, 2 * Math.PI, 0.5 * Math.PI);
            // A null window sends a null fence, which requests the full list rather than a
            // windowed one.
            this.allImagePoints = this.QueryImagePoints(null);

            List<int> rowStarts = new List<int>();
            // An empty list makes this index throw, so the constructor needs at least one point.
            double currentAz = this.allImagePoints[0].Az;
            rowStarts.Add(0);

            // Rows are contiguous runs of exactly equal azimuth. For azimuths [a,a,b,b,b,c] the
            // starts come out as [0,2,5]. Element 0 matches currentAz, so it is not added twice.
            for (int i = 0; i < this.allImagePoints.Length; i++)
            {
                if (currentAz != this.allImagePoints[i].Az)
                {
                    currentAz = this.allImagePoints[i].Az;
                    rowStarts.Add(i);
                }
            }
            this.rowStartIndices = rowStarts.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImagePosition[] GetImagePositions(SensorWindow window)
        {
            var imagePoints = this.QueryImagePoints(window);


            ImagePosition[] array = new ImagePosition[imagePoints.Length];

            for (int i = 0; i < imagePoints.Length; i++)
            {
                ImagePoint imagePoint = imagePoints[i];

                SensorDirection sensorDirection = new SensorDirection(imagePoint.Az, imagePoint.El);

                // Points with elevation above π/2 get Face1; the rest, including exactly π/2, get
                // Face2.
                Face face = (imagePoint.El > (0.5*Math.PI)) ? Face.Face1 : Face.Face2;

                var positionIndex = GetPositionIndex(imagePoint);
                // Unpacks the value built in GetPositionIndex. For example, 773 (0x305) gives row
                // 3 and column 5. The column is recovered intact only while it is below 256.
                int verticalPositionIndex = positionIndex >> 8;
                int horizontalPositionIndex = positionIndex & 255;
                array[i] = new ImagePosition(sensorDirection, 
                                             verticalPositionIndex, 
                                             horizontalPositionIndex, 
                                             positionIndex, 
                                             face);

            }

            return array;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetPositionIndex(ImagePoint fence)
        {
            // Searches the rows in order and stops at the first row whose starting azimuth lies
            // within 0.005 of the point. Only that row is scanned for elevation. If no column
            // matches there, it throws at once without trying later rows.
            int index = 0;
            int column = 0;
            bool found = false;
           

            for (int i = 0; i < this.rowStartIndices.Length; i++)
            {
                if (Math.Abs(this.allImagePoints[this.rowStartIndices[i]].Az - fence.Az) <= 0.005)
                {
                    index = i;

                    int rowLength;
                    
                    // The last row has no following start index, so its length runs to the end of
                    // the array.
                    if (index == this.rowStartIndices.Length - 1)
                    {
                        rowLength = this.allImagePoints.Length - this.rowStartIndices[index];
                    }
                    else
                    {
                        rowLength = this.rowStartIndices[index + 1] - this.rowStartIndices[index];
                    }

                    for (int j = 0; j < rowLength; j++)
                    {
                        if (Math.Abs(this.allImagePoints[this.rowStartIndices[i] + j].El - fence.El) <= 0.005)
                        {
                            column = j;
                            found = true;
                            break;
                        }
                    }

                    if (found)
                    {
                        // Shift binds tighter than bitwise or, so this is column | (row << 8). Row
                        // 3, column 5 gives 768 | 5 = 773.
                        return column | index << 8;
                    }
                    throw new Exception("CAM_IMAGE_LIST_ERROR");
                }
            }


            throw new Exception("CAM_IMAGE_LIST_ERROR");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ThrowIfError(int hxError)
        {
            // Zero is success. Any other code is wrapped in a KinModuleException with an empty
            // message.
            if (hxError == 0)
            {
                return;
            }

            KinModuleException exception = new KinModuleException(hxError, "");
            throw exception;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ImagePoint[] QueryImagePoints(SensorWindow sensorWindow)
        {
            ImagePoint[] fence = null;

            // A window becomes a two-point fence. The first point is the center; the second holds
            // the azimuth and elevation extents, each raised to at least 0.002.
            if (sensorWindow != null)
            {
                fence = new ImagePoint[]
                {
                    new ImagePoint
                    {
                        Az = (float)sensorWindow.Center.Az,
                        El = (float)sensorWindow.Center.El
                    },
                    new ImagePoint
                    {
                        Az = (float)Math.Max(0.002, sensorWindow.DeltaAz),
                        El = (float)Math.Max(0.002, sensorWindow.DeltaEl)
                    }
                };
            }
            // numOverlaps is passed as 0.
            int hxError = FindImageList290(fence, 0, out IntPtr intPtr, out int count);
            ImagePositions.ThrowIfError(hxError);
            ImagePoint[] array = new ImagePoint[count];
            for (int i = 0; i < count; i++)
            {
                // Steps through the native buffer by the marshaled size of ImagePoint and copies
                // each element into a managed struct.
                IntPtr ptr = intPtr + i * Marshal.SizeOf(typeof(ImagePoint));
                array[i] = (ImagePoint)Marshal.PtrToStructure(ptr, typeof(ImagePoint));
            }

            return array;
        }

        [DebuggerDisplay("Az = {Az}, El = {El}, R = {R}")]
        private struct ImagePoint
        {
            public float Az;

            public float El;

            public float R;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                // Prints elevation before azimuth, the reverse of the field order.
                return string.Format("el: {0} az: {1} r: {2}", this.El, this.Az, this.R);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ToString(string format)
            {
                return string.Format("el: {0} az: {1} r: {2}", this.El.ToString(format), this.Az.ToString(format), this.R.ToString(format));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ToDegreeString()
            {
                // Converts radians to degrees for Az and El; R is printed unchanged.
                double azDegrees = this.Az * 180f / 3.1415926535897931;
                double elDegrees = this.El * 180f / 3.1415926535897931;
                return $"el: {elDegrees} az: {azDegrees} r: {this.R}";
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ToDegreeString(string format)
            {
                double azDegrees = this.Az * 180f / 3.1415926535897931;
                double elDegrees = this.El * 180f / 3.1415926535897931;
                return string.Format("el: {0} az: {1} r: {2}", elDegrees.ToString(format), azDegrees.ToString(format), this.R.ToString(format));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Normalize()
            {
                // Wraps Az and El separately into [-π, π] by repeatedly adding or subtracting 2π,
                // held here as a float.
                while (this.Az > 3.1415926535897931)
                {
                    this.Az -= 6.2831854820251465f;
                }

                while (this.Az < -3.1415926535897931)
                {
                    this.Az += 6.2831854820251465f;
                }

                while (this.El > 3.1415926535897931)
                {
                    this.El -= 6.2831854820251465f;
                }

                while (this.El < -3.1415926535897931)
                {
                    this.El += 6.2831854820251465f;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SensorDirection ToSensorDirection()
            {
                return new SensorDirection(this.Az, this.El);
            }
        }
    }
}
