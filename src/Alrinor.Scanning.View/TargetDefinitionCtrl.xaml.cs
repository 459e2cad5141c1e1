/*
 * Fills the target-type combo box after the control loads, taking types from the bound view model
 * or, when no DataContext is set, from the factory defaults for ScannerType.Unknown. Stationary
 * types show translated text that follows language changes, while other types show their raw name.
 * When the target id box loses focus, the view model is asked to refresh the target name.
 */
namespace Alrinor.Scanning.View
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.View.Infrastructure;
    using Alrinor.Scanning.View.Model;

    /// <summary>
    /// Interaction logic for TargetDefinitionCtrl.xaml
    /// </summary>
    public partial class TargetDefinitionCtrl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TargetDefinitionCtrl" /> class.
        /// </summary>
        public TargetDefinitionCtrl()
        {
            this.InitializeComponent();
            this.Loaded += this.TargetDefinitionCtrl_Loaded;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1120:CommentsMustContainText", Justification = "Reviewed. Suppression is OK here.")]
        private void TargetDefinitionCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once, so this check stops the items from being added a
            // second time.
            if (this.cbTargetType.Items.Count > 0)
            {
                return;
            }

            // A DataContext of any other type than TargetDefinitionVM makes this cast throw.
            IEnumerable<TargetTypeH> tt = this.DataContext != null
                                              ? ((TargetDefinitionVM)this.DataContext).TargetTypes
                                               : TargetType.FactoryDefaults[ScannerType.Unknown].Select(
                                                   c => new TargetTypeH(c));
            foreach (TargetTypeH target in tt)
            {
                if (target.Class == TargetClass.Stationary)
                {
                    // For a type named "Prism", the key becomes "Prism@TargetType".
                    string key = target.Name + @"@TargetType";
                    var loc = new Loc(key);
                    var item = new ComboBoxItemEx { Value = target, Text = loc.Translate() };
                    // This keeps the item text in step with later changes of language.
                    loc.RegisterForTranslationChange(item, ComboBoxItemEx.TextProperty);
                    this.cbTargetType.Items.Add(item);
                }
                else
                {
                    this.cbTargetType.Items.Add(new ComboBoxItemEx { Value = target, Text = target.Name });
                }
            }
        }

        private void TargetIdComboBox_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext as TargetDefinitionVM;
            // Nothing happens when the DataContext is not a TargetDefinitionVM.
            vm?.UpdateTargetName();
        }
    }
}
