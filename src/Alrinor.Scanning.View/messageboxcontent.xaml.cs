namespace Alrinor.Scanning.View
{
  /// <summary>
  /// Interaction logic for MessageBoxContent.xaml
  /// </summary>
  public partial class MessageBoxContent
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="MessageBoxContent"/> class.
    /// </summary>
    public MessageBoxContent()
    {
      InitializeComponent();
    }
  }
}
