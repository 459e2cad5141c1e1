namespace Alrinor.Scanning
{
    /// <summary>
    /// Statistical values of color image
    /// </summary>
    public class ColorStatistics
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ColorStatistics"/> class.
        /// </summary>
        /// <param name="redAverage">The red average.</param>
        /// <param name="greenAverage">The green average.</param>
        /// <param name="blueAverage">The blue average.</param>
        public ColorStatistics(double redAverage, double greenAverage, double blueAverage)
        {
            RedAverage = redAverage;
            GreenAverage = greenAverage;
            BlueAverage = blueAverage;
        }

        /// <summary>
        /// Gets or sets the red average.
        /// </summary>
        /// <value>
        /// The red average.
        /// </value>
        public double RedAverage { get; private set; }

        /// <summary>
        /// Gets or sets the green average.
        /// </summary>
        /// <value>
        /// The green average.
        /// </value>
        public double GreenAverage { get; private set; }

        /// <summary>
        /// Gets or sets the blue average.
        /// </summary>
        /// <value>
        /// The blue average.
        /// </value>
        public double BlueAverage { get; private set; }
    }
}
