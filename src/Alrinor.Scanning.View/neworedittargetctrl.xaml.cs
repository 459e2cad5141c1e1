/*
 * Fills the target-type combo box once, on load, with one localized item per distinct fit type,
 * then calls the view model's Init. The types come from the NewOrEditTargetVM data context, or
 * else from the scan-station factory defaults.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.View.Model;

namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for NewOrEditTargetCtrl.xaml
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public partial class NewOrEditTargetCtrl
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="NewOrEditTargetCtrl"/> class.
    /// </summary>
    public NewOrEditTargetCtrl()
    {
      InitializeComponent();
      this.Loaded += OnLoaded;
    }

    private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
    {
      // Unsubscribing first makes the handler run once, so a later reload adds no duplicate items.
      this.Loaded -= OnLoaded;
      IEnumerable<TargetType> availableTargets = TargetType.FactoryDefaults[ScannerType.ScanStation];
      var vm = this.DataContext as NewOrEditTargetVM;
      if (vm != null)
      {
        availableTargets = vm.AvailableTargetTypes;
      }

      // Keeps only the first target type of each fit type; for example, fit types A, A, B give two
      // items.
      var targets = availableTargets.GroupBy(c => c.FitType).Select(c => c.First());
      foreach (var targetType in targets)
      {
        var texts = ((EnumToTextConverter)System.Windows.Application.Current.FindResource("TargetFitTypeTextConverter")).Texts;
        var fitType = targetType.FitType;
        // First throws if the converter has no text entry whose key matches this fit type's name.
        var target = texts.First(c => string.Equals(c.Key, fitType.ToString())).Text;
        var text = new Loc(target);
        var targetTypeItem = new ComboBoxItemEx { Value = fitType, Text = text.Translate() };
        text.RegisterForTranslationChange(targetTypeItem, ComboBoxItemEx.TextProperty);
        this.cbTargetType.Items.Add(targetTypeItem);
      }

      if (vm != null)
      {
        vm.Init();
      }
    }
  }
}
