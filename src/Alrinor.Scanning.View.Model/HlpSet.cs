/*
 * Converts between the SetupMethod and PreSelectedSetup enums in both directions by matching
 * member names, and folds both backsight methods into one preselected value.
 */
using System;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public static class HlpSet
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PreSelectedSetup Trans(this SetupMethod setupMethod)
        {
            switch (setupMethod)
            {
                case SetupMethod.SetAzimuth:
                case SetupMethod.Traverse:
                    {
                        // Works only if PreSelectedSetup has members with these same names; if
                        // parsing fails, control breaks out to the exception after the switch.
                        if (Enum.TryParse(setupMethod.ToString(), out PreSelectedSetup result))
                        {
                            return result;
                        }
                        break;
                    }
                // Both backsight methods map to KnownBacksight, so converting back cannot recover
                // CheckBacksight.
                case SetupMethod.CheckBacksight:
                case SetupMethod.KnownBacksight:
                    {
                        return PreSelectedSetup.KnownBacksight;
                    }
                default: throw new ArgumentOutOfRangeException(nameof(setupMethod));
            }
            throw new Exception(nameof(setupMethod));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SetupMethod Trans(this PreSelectedSetup setupMethod)
        {
            // A PreSelectedSetup name with no matching SetupMethod name ends in the exception
            // below.
            if (Enum.TryParse(setupMethod.ToString(), out SetupMethod result))
            {
                return result;
            }
            throw new NullReferenceException(nameof(SetupMethod));
        }
    }
}
