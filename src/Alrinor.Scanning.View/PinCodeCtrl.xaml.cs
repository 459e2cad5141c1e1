namespace Alrinor.Scanning.View
{
   using System.Globalization;
   using System.Windows;
   using System.Windows.Controls;
   using System.Windows.Input;

   /// <summary>
   /// Interaction logic for PinCodeCtrl.xaml
   /// </summary>
   public partial class PinCodeCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="PinCodeCtrl" /> class.
      /// </summary>
      public PinCodeCtrl()
      {
         this.InitializeComponent();
      }

      #endregion

      #region Methods

      /// <summary>
      /// Eventhandler for keyboard button click
      /// </summary>
      /// <param name="sender">
      /// Sender object
      /// </param>
      /// <param name="e">
      /// eventargs
      /// </param>
      private void OnButtonClick(object sender, RoutedEventArgs e)
      {
         var b = e.Source as FrameworkElement;

         if (b != null)
         {
            string content = b.Uid;

            switch (content)
            {
               case "bBackSpace":
                  this.RaiseKeyPress((char)8);
                  break;
               default:
                  this.RaiseKeyPress(content[0]);
                  break;
            }
         }

         e.Handled = false;
      }

      /// <summary>
      /// Raises the key press.
      /// </summary>
      /// <param name="keyValue">The key value.</param>
      private void RaiseKeyPress(char keyValue)
      {
         // set focus to the passowrd box
         this.PinCodeTextBox.Focus();
         
         switch (keyValue)
         {
            case '\b':
               this.PinCodeTextBox.Focus();
               var keyArgsBackspace = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Back)
               {
                  RoutedEvent = Keyboard.KeyDownEvent
               };
               InputManager.Current.ProcessInput(keyArgsBackspace);
               break;
            default:
               {
                  var s = keyValue.ToString(CultureInfo.InvariantCulture);
                  var eArgs = new TextCompositionEventArgs(
                  Keyboard.PrimaryDevice,
                  new TextComposition(InputManager.Current, Keyboard.FocusedElement, s)) { RoutedEvent = TextCompositionManager.TextInputEvent };
                  InputManager.Current.ProcessInput(eArgs);
               }

               break;
         }
      }

      #endregion
   }
}
