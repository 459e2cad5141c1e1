/*
 * Shows modal error and warning boxes with a single OK button. It maps each storage service result
 * to a translated text, which ShowStorageServiceErrorMessage shows as an error under a translated
 * caption.
 */
using System.Windows;
using Alrinor.Scanning.Data;
using StringTable = Alrinor.Scanning.View.Model.StringTable;

namespace Alrinor.Scanning.View.Managers
{
    /// <summary>
    /// Shows errors and warnings to the user in message boxes.
    /// </summary>
    public static class MessageHandler
    {
        public static void ShowErrorMessage(string message, string caption)
        {
            // MessageBox.Show blocks the calling thread until the user clicks OK.
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void ShowWarning(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static void ShowStorageServiceErrorMessage(StorageServiceError error)
        {
            // Both texts go through StringTable.Translate, so the current culture decides their
            // language.
            ShowErrorMessage(GetStorageServieErrorMessage(error), StringTable.Translate("Connection failed@Simulator"));
        }

        /// <summary>
        /// The text that tells the user what the storage service answered.
        /// </summary>
        public static string GetStorageServieErrorMessage(StorageServiceError error)
        {
            // The full strings, suffix included, are the translation keys, so rewording one
            // changes its key. Any value not listed falls to the default text.
            switch (error)
            {
                case StorageServiceError.Success:
                    return StringTable.Translate("Success@Simulator");
                case StorageServiceError.InvalidPort:
                    return StringTable.Translate("The port is not one of the storage server's ports@Simulator");
                case StorageServiceError.PortAlreadyInUse:
                    return StringTable.Translate("The port is already in use@Simulator");
                case StorageServiceError.StoragePathAlreadyInUse:
                    return StringTable.Translate("The data path is already used by another scanner@Simulator");
                case StorageServiceError.InvalidDataFolder:
                    return StringTable.Translate("The data path is not valid@Simulator");
                default:
                    return StringTable.Translate("The storage server does not answer on the port@Simulator");
            }
        }
    }
}
