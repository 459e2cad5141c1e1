namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Defines the objects which can be uploaded into the P-device.
    /// </summary>
    public enum UploadObjectType
    {
        /// <summary>
        /// Upload the selected Line Of Dialog File for new firmware version.
        /// </summary>
        LOD_FW = 0,

        /// <summary>
        /// Upload the country specific Line Of Dialog File.
        /// </summary>
        LOD_CNTRY = 1,

        /// <summary>
        /// Upload the language specific Line Of Dialog File.
        /// </summary>
        LOD_LANG = 2
    }
}
