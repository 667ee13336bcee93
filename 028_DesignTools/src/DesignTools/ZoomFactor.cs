/*
 * Represents a zoom level as an integer fraction, clamped on construction to between 1/100 and
 * 32/1, and converts coordinates, sizes and rectangles between unscaled and zoomed space.
 * Comparisons cross-multiply, so ratios written differently, like 1/2 and 2/4, compare equal. A
 * fixed ascending table of step values drives NextStep and PreviousStep, which pick a neighbouring
 * entry and build the result through FromDouble and Reduce. Steps and StepValues expose that same
 * table. FromOrDefault and the integer Min/Max overloads accept raw pairs that may be zero or
 * negative.
 */
using System;
using System.Drawing;

namespace DesignTools
{
    /// <summary>
    /// represents a fraction of two integers, immutable
    /// </summary>
    public struct ZoomFactor
    {
        readonly int denominator, numerator;
        /// <summary>
        /// Rejects a non-positive denominator and a negative numerator, then clamps into the
        /// MinZoom to MaxZoom range. So new ZoomFactor(64, 1) becomes 32/1, and new ZoomFactor(0,
        /// 5) becomes 1/100 because 0*100 is less than 1*5.
        /// </summary>
        public ZoomFactor(int numerator, int denominator)
        {
            if (denominator <= 0)
                throw new ArgumentOutOfRangeException("denominator", "must be greater than 0");
            if (numerator < 0)
                throw new ArgumentOutOfRangeException("numerator", "must be greater than 0");
            this.numerator = numerator;
            this.denominator = denominator;
            NormalizeMainValues();
        }

        public static readonly ZoomFactor One = new ZoomFactor(1, 1);

        /// <summary>
        /// 1/100, i.e. 1%
        /// </summary>
        public static readonly ZoomFactor MinZoom = new ZoomFactor(1, 100);

        /// <summary>
        /// 32, i.e. 3200%
        /// </summary>
        public static readonly ZoomFactor MaxZoom = new ZoomFactor(32, 1);

        /// <summary>
        /// The zoom levels a zoom list offers, smallest first (25% to 400%).
        /// </summary>
        public static readonly ZoomFactor[] Values = { new ZoomFactor(1, 4), new ZoomFactor(1, 2), new ZoomFactor(3, 4), One, new ZoomFactor(2, 1), new ZoomFactor(4, 1) };

        static string PercentFormatString = "{0}%";

        public int Denominator { get { return denominator; } }

        public int Numerator { get { return numerator; } }

        /// <summary>
        /// The ratio as a double, e.g. 3/4 gives 0.75.
        /// </summary>
        public double Value { get { return (double)numerator / (double)denominator; } }

        /// <summary>
        /// Replaces the whole struct with the limit it crosses. It runs after both fields are set,
        /// because the comparisons read them.
        /// </summary>
        private void NormalizeMainValues()
        {
            if (this > MaxZoom)
                this = MaxZoom;
            else if (this < MinZoom)
                this = MinZoom;
        }

        /// <summary>
        /// returns the specified value if the fraction is 0 or less, otherwise returns a new value
        /// </summary>
        public static ZoomFactor FromOrDefault(int numerator, int denominator, ZoomFactor defaultValue)
        {
            // Zero also goes to the default here, and negative input never reaches the
            // constructor's exceptions.
            if (numerator <= 0 || denominator <= 0)
                return defaultValue;
            else
                return new ZoomFactor(numerator, denominator);
        }

        /// <summary>
        /// returns the smaller of the two fractions, each falling back to the specified value
        /// </summary>
        public static ZoomFactor Min(int x, int yx, int z, int wz, ZoomFactor defaultValue)
        {
            // Each pair falls back on its own, so Min(0, 1, 1, 2, One) compares One with 1/2 and
            // returns 1/2.
            ZoomFactor fraction1 = FromOrDefault(x, yx, defaultValue);
            ZoomFactor fraction2 = FromOrDefault(z, wz, defaultValue);
            return Min(fraction1, fraction2);
        }

        /// <summary>
        /// returns the larger of the two fractions, each falling back to the specified value
        /// </summary>
        public static ZoomFactor Max(int x, int yx, int z, int wz, ZoomFactor defaultValue)
        {
            ZoomFactor fraction1 = FromOrDefault(x, yx, defaultValue);
            ZoomFactor fraction2 = FromOrDefault(z, wz, defaultValue);
            return Max(fraction1, fraction2);
        }

        /// <summary>
        /// returns the smaller fraction
        /// </summary>
        public static ZoomFactor Min(ZoomFactor fractionA, ZoomFactor fractionB)
        {
            // On a tie fractionB is returned, which may be written differently, e.g. 2/4 rather
            // than 1/2.
            if (fractionA < fractionB)
                return fractionA;
            else
                return fractionB;
        }

        /// <summary>
        /// returns the larger fraction
        /// </summary>
        public static ZoomFactor Max(ZoomFactor fractionA, ZoomFactor fractionB)
        {
            if (fractionA > fractionB)
                return fractionA;
            else
                return fractionB;
        }

        public static bool operator ==(ZoomFactor fractionA, ZoomFactor fractionB)
        {
            // Both denominators are positive, so multiplying through keeps the ordering. 1/2 ==
            // 2/4 because 1*4 equals 2*2.
            return (fractionA.numerator * fractionB.denominator) == (fractionB.numerator * fractionA.denominator);
        }

        public static bool operator !=(ZoomFactor fractionA, ZoomFactor fractionB)
        {
            return !(fractionA == fractionB);
        }

        public static bool operator <(ZoomFactor fractionA, ZoomFactor fractionB)
        {
            // E.g. 1/2 < 3/4 because 1*4 = 4 is less than 3*2 = 6.
            return (fractionA.numerator * fractionB.denominator) < (fractionB.numerator * fractionA.denominator);
        }

        public static bool operator <=(ZoomFactor fractionA, ZoomFactor fractionB)
        {
            return (fractionA.numerator * fractionB.denominator) <= (fractionB.numerator * fractionA.denominator);
        }

        public static bool operator >(ZoomFactor fractionA, ZoomFactor fractionB)
        {
            return (fractionA.numerator * fractionB.denominator) > (fractionB.numerator * fractionA.denominator);
        }

        public static bool operator >=(ZoomFactor fractionA, ZoomFactor fractionB)
        {
            return (fractionA.numerator * fractionB.denominator) >= (fractionB.numerator * fractionA.denominator);
        }

        public override bool Equals(object obj)
        {
            if (obj is ZoomFactor)
            {
                ZoomFactor fraction = (ZoomFactor)obj;
                return this == fraction;
            }
            else
                return false;
        }

        public override int GetHashCode()
        {
            return numerator.GetHashCode() ^ denominator.GetHashCode();
        }

        public override string ToString()
        {
            // Math.Round's default rounds midpoints to even, so 3/4 prints "75%" and 1/8 (12.5)
            // prints "12%".
            return string.Format(PercentFormatString, Math.Round(Value * 100));
        }

        /// <summary>
        /// linear transformation of given value by this factor
        /// (e.g. 42/100:
        /// 100 --> 42
        ///  50 --> 21)
        /// </summary>
        public int Scale(int value)
        {
            // Widens to long so value * numerator cannot overflow for int input, then divides and
            // truncates toward zero. With 3/4, 10 becomes 30 / 4 = 7.
            return (int)((long)value * numerator / denominator);
        }

        public int InverseScale(int value)
        {
            // Swaps the fraction to undo Scale, but truncation makes round trips drift. With 3/4,
            // 7 becomes 28 / 3 = 9, not 10.
            return (int)((long)value * denominator / numerator);
        }
        public float Scale(float value)
        {
            // Float arithmetic keeps the fraction, so with 3/4, 10 becomes 7.5.
            return value * numerator / denominator;
        }

        public float InverseScale(float value)
        {
            return value * denominator / numerator;
        }
        public double Scale(double value)
        {
            return value * numerator / denominator;
        }

        public double InverseScale(double value)
        {
            return value * denominator / numerator;
        }
        /// <summary>
        /// The Point, Size and Rectangle helpers apply the int overloads per component, and the F
        /// variants use the float overloads. X and Y variants scale one axis and copy the other
        /// unchanged.
        /// </summary>
        public Point ScalePoint(Point point)
        {
            return new Point(Scale(point.X), Scale(point.Y));
        }
        public PointF ScalePointF(PointF point)
        {
            return new PointF(Scale(point.X), Scale(point.Y));
        }

        public PointF ScalePointX(PointF point)
        {
            return new PointF(Scale(point.X), point.Y);
        }

        public PointF ScalePointY(PointF point)
        {
            return new PointF(point.X, Scale(point.Y));
        }

        public PointF InverseScalePointF(PointF point)
        {
            return new PointF(InverseScale(point.X), InverseScale(point.Y));
        }

        public PointF InverseScalePointX(PointF point)
        {
            return new PointF(InverseScale(point.X), point.Y);
        }

        public PointF InverseScalePointY(PointF point)
        {
            return new PointF(point.X, InverseScale(point.Y));
        }

        public Point ScalePointX(Point point)
        {
            return new Point(Scale(point.X), point.Y);
        }
         
        public Point ScalePointY(Point point)
        {
            return new Point(point.X, Scale(point.Y));
        }

        public Point InverseScalePoint(Point point)
        {
            return new Point(InverseScale(point.X), InverseScale(point.Y));
        }

        public Point InverseScalePointX(Point point)
        {
            return new Point(InverseScale(point.X), point.Y);
        }

        public Point InverseScalePointY(Point point)
        {
            return new Point(point.X, InverseScale(point.Y));
        }

        public SizeF ScaleSizeF(SizeF size)
        {
            return new SizeF(Scale(size.Width), Scale(size.Height));
        }

        public SizeF InverseScaleSizeF(SizeF size)
        {
            return new SizeF(InverseScale(size.Width), InverseScale(size.Height));
        }

        public Size ScaleSize(Size size)
        {
            return new Size(Scale(size.Width), Scale(size.Height));
        }

        public Size InverseScaleSize(Size size)
        {
            return new Size(InverseScale(size.Width), InverseScale(size.Height));
        }

        public RectangleF ScaleRectangleF(RectangleF rectangle)
        {
            // Location and size are scaled separately, so both the origin and the extent follow
            // the zoom.
            return new RectangleF(ScalePointF(rectangle.Location), ScaleSizeF(rectangle.Size));
        }

        public RectangleF InverseScaleRectangleF(RectangleF rectangle)
        {
            return new RectangleF(InverseScalePointF(rectangle.Location), InverseScaleSizeF(rectangle.Size));
        }

        public Rectangle ScaleRectangle(Rectangle rectangle)
        {
            // Truncation hits location and size independently, so the scaled right edge may differ
            // from the scaled original right edge.
            return new Rectangle(ScalePoint(rectangle.Location), ScaleSize(rectangle.Size));
        }

        public Rectangle InverseScaleRectangle(Rectangle rectangle)
        {
            return new Rectangle(InverseScalePoint(rectangle.Location), InverseScaleSize(rectangle.Size));
        }

        /// <summary>
        /// Must stay in ascending order, because NextStep and PreviousStep take the first entry
        /// Array.FindIndex matches.
        /// </summary>
        static readonly double[] _possibleValues = new double[] { 0.01, 0.02, 0.03, 0.04, 0.05, 0.06, 0.08, 0.12, 0.16, 0.25, 0.33, 0.50, 0.66, 1, 2, 3, 4, 5, 6, 7, 8, 12, 16, 24, 32 };
        public static double[] StepValues
        {
            get
            {
                // Returns a copy so callers cannot alter the private table.
                double[] result = new double[_possibleValues.Length];
                _possibleValues.CopyTo(result, 0);
                return result;
            }
        }

        public static ZoomFactor[] Steps
        {
            get
            {
                ZoomFactor[] result = new ZoomFactor[_possibleValues.Length];
                for (int i = 0; i < _possibleValues.Length; i++)
                {
                    // Rebuilt through FromDouble on every access.
                    result[i] = FromDouble(_possibleValues[i]);
                }
                return result;
            }
        }

        public ZoomFactor NextStep()
        {
            double currentValue = this.Value;
            // so that a delta of 0.005 isn't close enough to floating point error to return itself
            Predicate<double> predicate = delegate (double currentStep) { return currentValue + 0.005 <= currentStep; };
            // First step at least 0.005 above the current value; from 1 this is 2. The margin
            // keeps a value that already equals a step from matching itself.
            int outputIndex = Array.FindIndex(_possibleValues, predicate);
            if (outputIndex == -1)
                outputIndex = _possibleValues.Length;
            // When no step is larger, as at 32, the index becomes the last one and 32 is returned
            // again.
            outputIndex = Math.Min(outputIndex, _possibleValues.Length - 1);
            return FromDouble(_possibleValues[outputIndex]);


        }

        public ZoomFactor PreviousStep()
        {
            // so that a delta of 0.005 isn't close enough to floating point error to return itself
            double currentValue = this.Value;
            // Matches the first step no more than 0.005 below the current value, then takes the
            // entry before it. From 1 the match is 1 at index 13, so the result is 0.66. From 1.5
            // the match is 2, so the result is 1.
            Predicate<double> predicate = delegate (double currentStep) { return currentValue - 0.005 <= currentStep; };
            int outputIndex = Array.FindIndex(_possibleValues, predicate);
            outputIndex--;
            if (outputIndex == -1)
                outputIndex = 0;
            // At the bottom, e.g. 0.01, the match is index 0 and the result stays 0.01. This also
            // lifts -2, from no match, to 0.
            outputIndex = Math.Max(outputIndex, 0);
            return FromDouble(_possibleValues[outputIndex]);
        }






        /// <summary>
        /// Divides out each factor i shared by both values, repeating while i still divides both
        /// and stopping once i reaches either value. It only divides, so the ratio is unchanged.
        /// </summary>
        private static ZoomFactor Reduce(int numerator, int denominator)
        {
            int i = 2;
            while (i < denominator && i < numerator)
            {
                if (numerator % i == 0 && denominator % i == 0)
                {
                    numerator /= i;
                    denominator /= i;
                }
                else
                {
                    i++;
                }
            }
            return new ZoomFactor(numerator, denominator);
        }

        public static ZoomFactor FromDouble(double value)
        {
            // Works in thousandths with floor, so finer detail is dropped. For example, 0.75 gives
            // 750/1000, which Reduce brings to 3/4.
            int numerator = (int)Math.Floor(value * 1000);
            int denominator = 1000;
            return Reduce(numerator, denominator);
        }
    }
}
