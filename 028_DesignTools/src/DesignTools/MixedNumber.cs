/*
 * Holds a whole part, a numerator and a denominator as three independent integers, with no
 * validation or normalisation, and compares, hashes and prints them field by field. Because
 * nothing is reduced, 1 1/2 and 1 2/4 are different values.
 */
namespace DesignTools
{
    /// <summary>
    /// a whole number together with a fraction
    /// </summary>
    public struct MixedNumber
    {
        private int whole;
        private int numerator;
        private int denominator;

        public MixedNumber(int whole, int numerator, int denominator)
        {
            this.whole = whole;
            this.numerator = numerator;
            this.denominator = denominator;
        }
        public int Whole
        {
            get
            {
                return whole;
            }
        }
        public int Numerator
        {
            get
            {
                return numerator;
            }
        }
        public int Denominator
        {
            get
            {
                return denominator;
            }
        }

        /// <summary>
        /// Sums the three field hashes, so values that are equal under Equals hash alike.
        /// Permutations such as (1,2,3) and (3,2,1) give the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return denominator.GetHashCode() + whole.GetHashCode() + numerator.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is MixedNumber)
            {
                MixedNumber other = (MixedNumber)obj;
                // An exact field-by-field match, the same test the == operator applies, so Equals
                // and == always agree.
                return whole == other.whole && numerator == other.numerator && denominator == other.denominator;
            }
            return false;
        }

        public static bool operator ==(MixedNumber a, MixedNumber b)
        {
            return a.whole == b.whole && a.numerator == b.numerator && a.denominator == b.denominator;
        }

        public static bool operator !=(MixedNumber a, MixedNumber b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            // Prints whole 1, numerator 2, denominator 3 as "(1,2):[3]".
            return "(" + whole.ToString() + "," + numerator.ToString() + "):[" + denominator.ToString() + "]";
        }
    }
}
