namespace Alrinor.Scanning.View.Model
{
    using System.Runtime.CompilerServices;

    using Alrinor.Scanning.View.Infrastructure;

    /// <summary>
    /// TraverseLineItem describes the graphical representation of
    /// the traverse, and is used to display it on the canvas.
    /// </summary>
    public struct TraverseLineItem
    {
        #region Properties

        public PlotablePoint Station;
        public PlotablePoint Backsight;
        public PlotablePoint Foresight;

        public int StationIndex;

        public int BacksightIndex;


        /// <summary>
        /// Gets the name of a station.
        /// </summary>
        public string StationId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.Station.Name;
            }
        }

        /// <summary>
        /// Gets the name of a backsight, or an empty string
        /// if there is no backsight.
        /// </summary>
        public string BacksightId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!this.Backsight.IsValid)
                {
                    return "";
                }

                return this.Backsight.Name;
            }
        }

        /// <summary>
        /// Gets the name of a foresight, or an empty string
        /// if there is no foresight.
        /// </summary>
        public string ForesightId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!this.Foresight.IsValid)
                {
                    return "";
                }

                return this.Foresight.Name;
            }
        }
        #endregion
    }
}
