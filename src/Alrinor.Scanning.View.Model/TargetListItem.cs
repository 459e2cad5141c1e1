/*
 * Base for list entries that wrap a Target, which subclasses supply. The entry's displayed type
 * name is translated through an optional view configuration.
 */
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
  public abstract class TargetListItem
  {
    #region Protected fields

    protected readonly ViewConfiguration _configuration;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="TargetListItem"/> class.
    /// </summary>
    /// <param name="configuration">
    /// The configuration.
    /// </param>
    protected TargetListItem(ViewConfiguration configuration)
    {
      _configuration = configuration;
    }

    #endregion

    #region Public Properties

    public abstract Target Target { get; set; }

    public string TargetTypeName
    {
      get
      {
        // Without a configuration, the target's raw TypeName is returned untranslated.
        return _configuration == null ? Target.TypeName : _configuration.GetTranslatedTargetTypeName(Target);
      }
    }

    #endregion
  }
}
