using System;
using System.Runtime.CompilerServices;
using Alrinor.Scanning;

namespace Alrinor.Scanning.Hardware
{
    /// <summary>
    /// This class holds relevant data for the VectorCameraTypeChanged event.
    /// </summary>
    public class VectorCameraTypeMessage : EventArgs
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="VectorCameraTypeMessage"/> class.
        /// </summary>
        /// <param name="vectorCameraType">Type of the vector camera.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VectorCameraTypeMessage(VectorCameraType vectorCameraType)
        {
            this.VectorCameraType = vectorCameraType;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the type of the vector camera.
        /// </summary>
        /// <value>The type of the vector camera.</value>
        public VectorCameraType VectorCameraType { get; private set; }
        #endregion

    }
}
