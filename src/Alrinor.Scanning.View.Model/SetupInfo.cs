using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// This class represents the setup, and the backsights.
    /// </summary>
    public class SetupInfo
    {
        private Setup _setup;
        private Backsight[] _backsights;

        /// <summary>
        /// Setup.
        /// </summary>
        public Setup Setup
        {
            get
            {
                // Return the value.
                return _setup;
            }
            set
            {
                // Store the value.
                _setup = value;
            }
        }

        /// <summary>
        /// Backsights.
        /// </summary>
        public Backsight[] Backsights
        {
            get
            {
                // Return the value.
                return _backsights;
            }

            set
            {
                // Store the value.
                _backsights = value;
            }
        }
    }
}
