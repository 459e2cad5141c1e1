/*
 * Wraps a CaA target scan and a target scan result as target list items for lists built with a
 * ViewConfiguration. On each item, Target reads and writes through to the wrapped scan or result.
 * The result item also passes on the result's name, state, face centres and two-face flag
 * read-only, and the CaA result item adds a typed view of the same result.
 */
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
	public class CaATargetScanListItem : TargetListItem
	{
		public CaATargetScanListItem(ViewConfiguration configuration, CaATargetScan targetScan)
			: base (configuration)
		{
            // A null scan is stored as given, and Target then throws on first use.
            Value = targetScan;
		}

        public CaATargetScan Value { get; private set; }

        public override Target Target
        {
            get { return Value.Target; }
            set { Value.Target = value; }
        }
	}


    public class TargetScanResultListItem : TargetListItem
    {
        public TargetScanResultListItem(ViewConfiguration configuration, TargetScanResult value)
            : base(configuration)
        {
            // Value has a private setter, so the item stays bound to this one result for its whole
            // life.
            Value = value;
        }

        public TargetScanResult Value { get; private set; }

        public override Target Target
        {
            get { return Value.Target; }
            set { Value.Target = value; }
        }

        public string Name
        {
            get { return Value.Name; }
        }

        public TargetScanResultState TargetScanResultState
        {
            get { return Value.TargetScanResultState; }
        }

        public Coordinate Center
        {
            get { return Value.Center; }
        }

        public Coordinate CenterFaceI
        {
            get { return Value.CenterFaceI; }
        }

        public Coordinate CenterFaceII
        {
            get { return Value.CenterFaceII; }
        }

        public bool HasTwoFaces
        {
            get { return Value.HasTwoFaces; }
        }
    }

    public class CaATargetScanResultListItem : TargetScanResultListItem
    {
        public CaATargetScanResultListItem(ViewConfiguration configuration, CaATargetScanResult value)
            : base(configuration, value)
        {
        }

        public CaATargetScanResult CaaTargetScanResult
        {
            // The cast has no check because the only constructor takes a CaATargetScanResult and
            // Value cannot be reassigned from outside.
            get { return (CaATargetScanResult)Value; }
        }
    }
}
