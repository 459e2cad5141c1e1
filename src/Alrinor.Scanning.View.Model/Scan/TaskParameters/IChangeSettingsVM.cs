namespace Alrinor.Scanning.View.Model.Scan.TaskParameters {
    /// <summary>
    /// Define the behavior to change settings.
    /// </summary>
    public interface IChangeSettingsVM {
        /// <summary>
        /// To change settings in source view model.
        /// </summary>
        /// <param name="tabName">(optional) name of invoking tab.</param>
        void OnChangeSettings(string tabName = null);
    }
}
