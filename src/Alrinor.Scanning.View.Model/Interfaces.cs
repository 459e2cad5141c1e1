/*
 * Declares the contracts that view models, the view context and the panel stack expose to one
 * another, with no behaviour of their own. IConfigEnvironmentProvider carries environment,
 * configuration and default scan parameters, and both IViewContext and IViewContextExt extend it.
 * IContextProvider hands out an IViewContext, so a type combining these, such as ICamOriVM,
 * reaches the same settings either directly or through its context. IPanelStack holds
 * IViewModelBase panels, and each IViewModelBase exposes its PanelStack together with push, pop
 * and visibility callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public interface ICamOriTempName
    {
        ICamOriVM GetICamOriVm { get; }
        Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher.INewTempName GetINewTempName { get; }
    }

    /// <summary>
    /// Adds three read-only members to its many bases: two separate CameraSetting values,
    /// CameraSettingInt and CameraSettingExt, and one image white-balance object.
    /// </summary>
    public interface ICamOriVM : IViewModelBaseAll, INotifyPropertyChanged, IViewModelBase, IReturnButton, IViewContextExt, IConfigEnvironmentProvider, IContextProvider
    {
        Alrinor.Scanning.Control.CameraSetting CameraSettingInt { get; }
        Alrinor.Scanning.Control.CameraSetting CameraSettingExt { get; }
        Alrinor.Scanning.Data.ImageWhiteBalance ImageWhiteBalance { get; }
    }

    public interface IConfigEnvironmentProvider
    {
        ViewEnvironment Environment { get; }
        /// <summary>
        /// Environment is read-only, while Configuration and DefaultScanParameters are settable, so
        /// implementers must accept having the whole object replaced.
        /// </summary>
        ViewConfiguration Configuration { get; set; }
        Alrinor.Scanning.Measurement.ScanParameter DefaultScanParameters { get; set; }
    }

    public interface IContextProvider
    {
        IViewContext Context { get; }
    }

    public interface IDefinedScans : IViewModelBase, IReturnButton
    {
        ObservableCollection<DefinedScan> DefinedScans { get; }
        Alrinor.Scanning.Measurement.HxWindow DefinedWindow { get; }
        Alrinor.Scanning.Measurement.TaskType StartScanMode { get; }
        Alrinor.Scanning.Measurement.ScanSettingType ActiveScanSetting { get; }
    }

    public interface IDoCheckExposure
    {
        Alrinor.Scanning.Control.CameraSetting CameraSetting { get; }
        bool ExtCamUsed { get; }
        bool ValidNewExposure { get; }
    }

    public interface IEditAllow
    {
        bool HeightEdit { get; }
        bool TargetTypeEdit { get; }
        bool NameEdit { get; }
        bool AllEdit { get; }
        bool AnnyEdit { get; }
    }

    /// <summary>
    /// Adds editable Name, Height and TargetType to the IEditAllow flags. Changed and Save are
    /// separate members, so a caller can test the flag before saving.
    /// </summary>
    public interface IEditItem : IEditAllow
    {
        string Name { get; set; }
        double Height { get; set; }
        Alrinor.Scanning.Data.TargetType TargetType { get; set; }
        bool Changed { get; }
        void Save();
        string OName { get; }
        Guid Guid { get; }
    }

    /// <summary>
    /// Extends INotifyPropertyChanged, so bindings can follow CurrentPanel and OverlayPanel through
    /// change notifications.
    /// </summary>
    public interface IPanelStack : INotifyPropertyChanged
    {
        int Count { get; }
        IViewModelBase CurrentPanel { get; }
        IViewModelAction CurrentPanelWithAction { get; }
        IViewModelBase OverlayPanel { get; }
        IViewModelAction OverlayPanelWithAction { get; }
        void CommandConditionsChanged();
        /// <summary>
        /// onPopped defaults to null here and in Push, so callers with no follow-up action may omit
        /// it; PushModal takes no such callback.
        /// </summary>
        void SetOverlayPanel(IViewModelBase viewModel, Action onPopped = null);
        /// <summary>
        /// Pop reports its outcome as a bool, which callers such as OnCont are free to ignore.
        /// </summary>
        bool Pop();
        void Push(IViewModelBase viewModel, Action onPopped = null);
        void PushModal(IViewModelBase viewModel);
        void Clear();
        string[] PanelNames { get; }
        event PanelPushedHandler PanelPushed;
    }

    public interface IReturnButton
    {
        bool ReturnButton { get; set; }
        bool QuitButton { get; set; }
    }

    public interface ISelVector
    {
        Vector SelectedVector { get; }
        bool FromScanButton { get; }
    }

    public interface ISetupDefinitonVM : IReturnButton
    {
        Alrinor.Scanning.Data.Setup OldSetup { get; }
        bool SetupSaved { get; }
    }

    public interface ITargetScanViewVM
    {
        BacksightTargetItem GetTargetSelected { get; }
        Alrinor.Scanning.Data.TargetScanResult GetTargetScanResult { get; }
    }

    public interface ITargetScanViewXml
    {
        string NameXaml { get; }
        string TypeName { get; }
        double TargetHeight { get; }
        Alrinor.Scanning.Data.TargetScanResultState MeasuredCenter { get; }
    }

    /// <summary>
    /// Pairs a check and a correct method for both ViewConfiguration and ScanParameter. The correct
    /// methods return an object rather than a flag, so callers should use the returned value.
    /// </summary>
    public interface IViewConfigurationChecker
    {
        bool CheckViewConfiguration(ViewConfiguration viewConfiguration);
        bool CheckScanParameters(Alrinor.Scanning.Measurement.ScanParameter scanParameter);
        ViewConfiguration CorrectViewConfiguration(ViewConfiguration toCorrectViewConfiguration);
        Alrinor.Scanning.Measurement.ScanParameter CorrectScanParameters(Alrinor.Scanning.Measurement.ScanParameter defaultScanParameter);
    }

    public interface IViewContext : IConfigEnvironmentProvider
    {
        ViewConfiguration ReplaceNoConsistentEnvironment(ViewConfiguration locInstance);
        Alrinor.Scanning.Measurement.ScanParameter ReplaceNonConsistentScanParameter(Alrinor.Scanning.Measurement.ScanParameter localScanParameters);
        void SaveConfiguration();
        void LoadOrCreateCurrentProject();
        void UpdateExternalCameraConnection();
        IntensityMapManager IntensityMapManager { get; }
        Alrinor.Scanning.Data.NamedIntensityMap GetCurrentIntensityMap();
        event EventHandler ConfigurationSaved;
        void SaveDefaultScanParameters();
    }

    public interface IViewContextExt : IConfigEnvironmentProvider
    {
        Alrinor.Scanning.Data.IScanStore ScanStore { get; }
        void TraceCommandD(string text, params object[] args);
        Alrinor.Scanning.Control.ScanControlState ScannerState { get; }
        Alrinor.Scanning.Control.IScanControl ScanControl { get; }
    }

    /// <summary>
    /// Wraps a panel as VM together with a pop action and a selected tab index;
    /// CurrentPanelWithAction and OverlayPanelWithAction return this form.
    /// </summary>
    public interface IViewModelAction
    {
        IViewModelBase VM { get; }
        void RunPopAction();
        int SelectedTab { get; set; }
    }

    /// <summary>
    /// IViewModelBase extends only IReturnButton, so it declares the PropertyChanged event itself
    /// rather than inheriting it from INotifyPropertyChanged.
    /// </summary>
    public interface IViewModelBase : IReturnButton
    {
        bool CheckExposureActivated { get; }
        /// <summary>
        /// CheckResults takes a continuation delegate besides the results, so it can both return a
        /// bool and call onContinue.
        /// </summary>
        bool CheckResults(IEnumerable<Alrinor.Scanning.Data.Result> results, Action onContinue);
        Alrinor.Scanning.Data.Project CurrentProject { get; }
        Guid CurrentTargetTypeId { get; set; }
        bool AdvMmiModeSupported { get; }
        void OnPanelTurnedInvisible();
        void OnPanelTurnedVisible();
        /// <summary>
        /// refusePopping is passed by reference, so the panel can set it and the code that started
        /// the pop reads the answer.
        /// </summary>
        void OnPopPanel(ref bool refusePopping);
        void OnPushPanel();
        IPanelStack PanelStack { get; }
        event PropertyChangedEventHandler PropertyChanged;
        bool Show2ndToolbarRow { get; set; }
        string StatusText { get; }
        bool TiltOutOfRange { get; }
        string Title { get; set; }
        int ToolBarNr { get; }
        int ToolBarLevel { get; }
        void UpdateView();
        void OnPropertyChanged(string propName);
        bool PeriodicUpdateCommandConditions { get; }
        bool IsCanceling { get; }
        string TabName { get; set; }
        string Category { get; set; }
        /// <summary>
        /// TabIdToToolbar returns two values through ref parameters; since they are ref, not out,
        /// callers must assign both before the call.
        /// </summary>
        void TabIdToToolbar(int id, ref int toolBar, ref int toolLevel);
        bool ShowBackButton { get; }
        void OnEndKeyboardEdit();
        string PanelName { get; }
    }
}
