namespace Alrinor.Scanning.View.Model {
    using IEditAllowType = Alrinor.Scanning.View.Model.IEditAllow;
    using BacksightItem = Alrinor.Scanning.View.Model.BacksightTargetItem;

    /// <summary>
    /// Provides the ability to determine if a backsight target can be edited.
    /// </summary>
    internal interface IBacksightEditCheck {

        /// <summary>
        /// Determines if a target can be edited allong with the associated error as an IEditAllowType.
        /// </summary>
        /// <param name="targetItem"></param>
        /// <returns>an IEditAllowType indicating if the backsight target can be edited.</returns>
        IEditAllowType CanEdit(BacksightItem targetItem);
    }
}
