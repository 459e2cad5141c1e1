using System;

namespace Alrinor.Scanning.View.Annotations
{
    /// <summary>
    /// Indicates that the marked method raises <c>INotifyPropertyChanged.PropertyChanged</c>
    /// for the property named by its string parameter
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute { }
}
