/*
 * Four image choices for a message box, from information to error.
 */
namespace Alrinor.Scanning.View.Model {
    public enum MessageBoxImage {
        Information,
        Confirmation,
        Warning,
        Error
    }
}
