namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Marks the project management view model (ManageVM).
    /// </summary>
    public interface IManageViewModel
    {
    }
}
