namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// Defines a method for the view model to support the editing of
    /// a scale factor.
    /// </summary>
    internal interface IScaleFactorDefiner {

        /// <summary>
        /// Determines whether a control can defined the scale factor.
        /// </summary>
        /// <returns>true if a scale factor can be defined; false otherwise</returns>
        bool OnCanDefineScaleFactor();

        /// <summary>
        /// Defines the scale factor.
        /// </summary>
        void OnDefineScaleFactor();
    }
}
