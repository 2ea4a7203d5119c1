/*
 * An unreduced fraction compared by cross-multiplying, so 8/6 equals 4/3, and 16/9 beats 4/3
 * because 16 times 3 = 48 exceeds 4 times 9 = 36; the order holds only with positive denominators.
 */
using Utils;

namespace GameLogic
{
    public struct RationalNumber : ICompare<RationalNumber>
    {
        public readonly int Numerator;
        public readonly int Denominator;

        public RationalNumber(int numerator, int denominator)
        {
            Numerator = numerator;
            Denominator = denominator;
        }

        public CompareResult Compare(RationalNumber other)
        {
            return CompareHelper.CompareInt(Numerator * other.Denominator, other.Numerator * Denominator);
        }
    }
}
