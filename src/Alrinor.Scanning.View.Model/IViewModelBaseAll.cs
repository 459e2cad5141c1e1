using System.ComponentModel;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Everything a view model based on ViewModelBase offers; workers such as DoWorkAbs reach their view model through it.
    /// </summary>
    public interface IViewModelBaseAll : INotifyPropertyChanged, IViewModelBase, IReturnButton, IViewContextExt, IConfigEnvironmentProvider, IContextProvider
    {
    }
}
