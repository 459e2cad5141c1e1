/*
 * Holds a user control for editing top, bottom, left and right limits, with two lock flags and a
 * custom flag, all exposed as dependency properties. The static constructor asks for two-way
 * binding by default, so bindings without a stated mode write edits back. Two buttons write preset
 * top and bottom limits in radians. A change of the custom flag reapplies the enabled and visible
 * state of the inner inputs.
 */
using System.Windows;
using System.Windows.Controls;

namespace Alrinor.Scanning.View.Infrastructure
{
    /// <summary>
    /// DiamondPara.xaml 的交互逻辑
    /// </summary>
    public partial class DiamondPara : UserControl
    {
        public static DependencyProperty TopProperty = DependencyProperty.Register("Top", typeof (double), typeof (DiamondPara));
        public static DependencyProperty BottomProperty = DependencyProperty.Register("Bottom", typeof (double), typeof (DiamondPara));
        public static readonly DependencyProperty LeftProperty = DependencyProperty.Register("Left", typeof (double),typeof (DiamondPara));
        public static readonly DependencyProperty RightProperty = DependencyProperty.Register("Right", typeof (double), typeof (DiamondPara));
        public static readonly DependencyProperty LockLeftProperty = DependencyProperty.Register("LockLeft", typeof(bool), typeof(DiamondPara));
        public static readonly DependencyProperty LockRightProperty = DependencyProperty.Register("LockRight", typeof(bool), typeof(DiamondPara));
        public static readonly DependencyProperty IsCustomProperty =  DependencyProperty.Register("IsCustom", typeof (bool), typeof (DiamondPara));

        
        static DiamondPara()
        {
            // All seven properties get the same override; a property left out of this array would
            // need an explicit TwoWay mode in each binding.
            DependencyProperty[] properties = {TopProperty,LeftProperty,LockLeftProperty,
                            RightProperty,LockRightProperty,BottomProperty,IsCustomProperty};

            foreach (var property in properties)
            {
                property.OverrideMetadata(typeof(DiamondPara), new FrameworkPropertyMetadata { BindsTwoWayByDefault = true });
            }
        }

        public DiamondPara()
        {
            InitializeComponent();
            InitProperty();
        }

        /// <summary>
        /// Enables both text boxes and shows both buttons only while IsCustom is true, so calling
        /// it again applies the current value.
        /// </summary>
        private void InitProperty()
        {
            NtextTop.IsEnabled = IsCustom;
            NtextBottom.IsEnabled = IsCustom;
            NMaxTop.Visibility = IsCustom ? Visibility.Visible : Visibility.Collapsed;
            NMinBottom.Visibility = IsCustom ? Visibility.Visible : Visibility.Collapsed;

        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The inner inputs are updated before the base class processes the change.
            if (Equals(e.Property, IsCustomProperty))
                InitProperty();
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Each wrapper reads and writes only through its dependency property, so values set by
        /// bindings, styles or code all land in the same place.
        /// </summary>
        public double Top
        {
            get { return (double)GetValue(TopProperty); }
            set { SetValue(TopProperty, value); }
        }
        public double Bottom
        {
            get { return (double)GetValue(BottomProperty); }
            set { SetValue(BottomProperty, value); }
        }
        public double Left
        {
            get { return (double)GetValue(LeftProperty); }
            set { SetValue(LeftProperty, value); }
        }
        public double Right
        {
            get { return (double)GetValue(RightProperty); }
            set { SetValue(RightProperty, value); }
        }
        public bool LockLeft
        {
            get { return (bool)GetValue(LockLeftProperty); }
            set { SetValue(LockLeftProperty, value); }
        }
        public bool LockRight
        {
            get { return (bool)GetValue(LockRightProperty); }
            set { SetValue(LockRightProperty, value); }
        }

        public bool IsCustom
        {
            get { return (bool)GetValue(IsCustomProperty); }
            set { SetValue(IsCustomProperty, value);}
        }

        private void BtnMaxTop_OnClick(object sender, RoutedEventArgs e)
        {
            // Writes the upper preset in radians, π/2, and the two-way default pushes it back to a
            // bound source.
            Top = 1.5707963267948966; //90度
        }

        private void BtnMinBottom_OnClick(object sender, RoutedEventArgs e)
        {
            // Writes the lower preset in radians, −55 × π/180, through the same two-way property.
            Bottom = -0.9599310885968813; //-55度
        }
    }
}
