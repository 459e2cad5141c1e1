/*
 * Picks the ScanSettingsTransformation subclass that matches a ScanSettingType and builds it from
 * the same scan parameter, calculations and distance unit.
 */
using System.ComponentModel;
using Alrinor.Scanning.Measurement;
namespace Alrinor.Scanning.View.Model
{
	using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
	public class ScanSettingsTransformationFactory
	{
		public static ScanSettingsTransformation Create(ScanParameter scanParameter, ScanSettingType scanSettingType, IQualityCalulations calculations, DistanceUnit distanceUnit)
		{
			switch (scanSettingType)
			{
			case ScanSettingType.Standard:
				return new StandardScanSettingTransformation(scanParameter, calculations, distanceUnit);
			case ScanSettingType.Custom:
				return new CustomScanSettingTransformation(scanParameter, calculations, distanceUnit);
			case ScanSettingType.DetailScanSetting:
				return new DetailScanSettingTransformation(scanParameter, calculations, distanceUnit);
			default:
				// Any other value, such as an undefined integer cast to the enum, is rejected
				// rather than mapped to a default transformation.
				throw new InvalidEnumArgumentException("scanSettingType", (int)scanSettingType, typeof(ScanSettingType));
			}
		}
	}
}
