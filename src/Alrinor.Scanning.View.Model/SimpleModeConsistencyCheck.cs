/*
 * Checks and repairs a view configuration's default scan parameter so that its field-of-view type
 * is Usual or Panorama. A configuration without a default scan parameter passes the check and is
 * returned unchanged. The check methods only read, while the correct methods change the very
 * objects they are given and return them.
 */
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model {
  using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
  public class SimpleModeConsistencyCheck : IViewConfigurationChecker
  {
    public bool CheckViewConfiguration(ViewConfiguration viewConfiguration)
    {
      if (viewConfiguration.DefaultScanParameter == null)
      {
        return true;
      }
      else
      {
        return CheckScanParameters(viewConfiguration.DefaultScanParameter);
      }
    }

    public bool CheckScanParameters(ScanParameter scanParameter)
    {
      // Only Usual and Panorama pass; every other field-of-view type makes the configuration fail
      // the check.
      switch (scanParameter.FieldOfViewType)
      {
        case FieldOfViewType.Usual:
        case FieldOfViewType.Panorama:
          return true;
        default:
          return false;
      }
    }

    public ViewConfiguration CorrectViewConfiguration(ViewConfiguration toCorrectViewConfiguration)
    {
      if (toCorrectViewConfiguration.DefaultScanParameter == null)
      {
        return toCorrectViewConfiguration;
      }
      else
      {
        // The result is written back onto the configuration that was passed in, and that same
        // instance is returned.
        toCorrectViewConfiguration.DefaultScanParameter = CorrectScanParameters(toCorrectViewConfiguration.DefaultScanParameter);
        return toCorrectViewConfiguration;
      }
    }

    public ScanParameter CorrectScanParameters(ScanParameter defaultScanParameter)
    {
      switch (defaultScanParameter.FieldOfViewType)
      {
        case FieldOfViewType.Usual:
        case FieldOfViewType.Panorama:
          break;
        default:
          // Any other type is reset to Usual in place, so the returned parameter is the same
          // object that was passed in.
          defaultScanParameter.FieldOfViewType = FieldOfViewType.Usual;
          break;
      }

      return defaultScanParameter;
    }
  }
}
