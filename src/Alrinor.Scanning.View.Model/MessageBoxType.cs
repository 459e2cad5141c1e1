/*
 * Button sets for a message box, including one with no buttons.
 */
namespace Alrinor.Scanning.View.Model {
    public enum MessageBoxType {
        YesNo,
        YesNoCancel,
        Ok,
        NoButtons
    }
}
