/*
 * Looks up entries in a 1920 by 1920 table of packed UInt32 values held by the correction
 * parameters, and unpacks each into a row and a column, either as whole numbers or with a
 * fraction. It can also build and cache a transposed copy of the table. Both Distort overloads
 * write zeros when there are no parameters or no table.
 */
using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.P20.Kinematic
{
    public class ImageDistortion
    {
        private KinematicsCorrectionParameters correctionParameters;
        private UInt32[] transposedDisplacements;
        #region constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageDistortion(KinematicsCorrectionParameters correctionParameters)
        {
            this.correctionParameters = correctionParameters;
        }

        #endregion constructor

        #region public methods
        /// <summary>
        /// Builds the transposed table on first use under lock(this) and returns the same cached
        /// array afterwards. While the source table is missing it returns null and caches nothing.
        /// </summary>
        public UInt32[] TransposedDisplacements
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (this)
                {
                    if (transposedDisplacements != null)
                    {
                        return transposedDisplacements;
                    }

                    if (correctionParameters.ImageDisplacement == null)
                    {
                        return null;
                    }

                    transposedDisplacements = new UInt32[1920 * 1920];
                    for (int i = 0; i < 1920; ++i)
                    {
                        for (int j = 0; j < 1920; ++j)
                        {
                            transposedDisplacements[i * 1920 + j] = correctionParameters.ImageDisplacement[j * 1920 + i];
                        }
                    }

                    return transposedDisplacements;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Distort(ref int row, ref int column)
        {
            if (correctionParameters == null || correctionParameters.ImageDisplacement == null)
            {
                row = 0;
                column = 0;
            }
            else
            {
                // The table is indexed column * 1920 + row. Each half of an entry holds a value
                // with 5 fractional bits: the top 16 bits give the row and the low 16 bits the
                // column. For 0x00A00140, row is 0xA0 >> 5 = 5 and column is 0x140 >> 5 = 10, with
                // fractions dropped.
                UInt32 vector = correctionParameters.ImageDisplacement[column * 1920 + row];
                row = (int)(vector >> 21);
                column = (int)((vector & 0xFFFF) >> 5);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Distort(ref double row, ref double column)
        {
            if (correctionParameters == null || correctionParameters.ImageDisplacement == null)
            {
                row = 0.0;
                column = 0.0;
            }
            else
            {
                // Input coordinates are truncated to whole numbers to index the table, with no
                // interpolation. Outputs keep the fraction by multiplying by 1/32, so 0x00A00140
                // gives 160 * 0.03125 = 5.0 and 320 * 0.03125 = 10.0.
                UInt32 vector = correctionParameters.ImageDisplacement[((int)column) * 1920 + ((int)row)];
                row = ((vector >> 16)) * 0.03125;
                column = ((vector & 0xFFFF)) * 0.03125;
            }
        }

        #endregion public methods
    }
}
