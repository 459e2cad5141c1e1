namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Marks a setup definition whose backsights come from a chosen project (ResectionDefinitionVM).
    /// </summary>
    public interface IBackSightProject
    {
    }
}
