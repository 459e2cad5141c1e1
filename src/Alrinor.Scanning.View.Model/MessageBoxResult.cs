/*
 * Four message box answers; Ok is zero, so it is the default value.
 */
namespace Alrinor.Scanning.View.Model {
    public enum MessageBoxResult {
        Ok,
        Cancel,
        Yes,
        No
    }
}
