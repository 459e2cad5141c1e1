using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning
{
    /// <summary>
    /// This is a Exception for sensor errors. 
    /// </summary>
    public class SensorException : Exception
    {
        #region private parms

        private int m_ErrorCode = 0;

        #endregion
        #region Properties

        /// <summary>
        /// The error code the sensor returned.
        /// </summary>
        public int ErrorCode
        {
            get { return m_ErrorCode; }
            private set { m_ErrorCode = value; }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorException"/> class.
        /// </summary>
        /// <param name="errorCode">The error code the sensor returned.</param>
        /// <param name="message">The error message.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorException(int errorCode, string message) : base(errorCode.ToString() + " - " + message)
        {
            this.ErrorCode = errorCode;
        }
    }
}
