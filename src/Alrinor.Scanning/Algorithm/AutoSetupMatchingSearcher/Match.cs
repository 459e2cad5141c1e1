/*
 * Pairs a measurement index with a control point index and gives the pair value equality, so
 * matches with equal indices act as one key in hash-based collections.
 */
namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
    public class Match : IMatch
    {
        #region Properties
        public int Measurement { get; private set; }
        public int ControlPoint { get; private set; }
        #endregion

        #region Constructors
        public Match(int meas, int controlP)
        {
            Measurement = meas;
            ControlPoint = controlP;
        }
        #endregion

        #region STD
        public override string ToString()
        {
            return $"{Measurement} -> {ControlPoint}";
        }

        public override bool Equals(object obj)
        {
            // Runtime types must be identical, so a Match never equals a subclass instance holding
            // the same indices.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            var objM = (Match)obj;
            return Measurement == objM.Measurement && ControlPoint == objM.ControlPoint;

        }

        public override int GetHashCode()
        {
            // Measurement shifted left and right by 16 bits is combined and XORed with
            // ControlPoint; for example, Measurement 3 and ControlPoint 5 give 196608 ^ 5 =
            // 196613.
            int a = this.Measurement;
            int b = a;

            a <<= 16;
            b >>= 16;
            return ControlPoint.GetHashCode() ^ (a | b).GetHashCode();
        }
        #endregion
    }
}
