using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Util
{
    /// <summary>
    /// A Weighted Moving Average
    /// </summary>
    public class WeightedMovingAverage
    {
        private int _historyLength;
        private List<long> _values;
        private long m_collectiveValue;
        private long m_weightedValue;
        private long m_weightSum;

        /// <summary>
        /// Initializes a new instance of the <see cref="WeightedMovingAverage"/> class.
        /// </summary>
        /// <param name="historylength">The historylength.</param>
        public WeightedMovingAverage(int historylength)
        {
            _historyLength = historylength;
            _values = new List<long>();
            m_collectiveValue = m_weightedValue = m_weightSum = 0;
        }

        /// <summary>
        /// Add a new value to incorporate in the WMA
        /// </summary>
        /// <param name="newvalue"></param>
        public void AddValue(long newvalue)
        {
            // Weights run 1..n from oldest to newest. count is read before the add, so while the
            // window fills the new value gets weight count + 1.
            int count = _values.Count;

            _values.Add(newvalue);
            // the non recursive way to compute the wma
            if (count < _historyLength)
            {
                m_weightedValue += (count + 1) * newvalue;
                m_collectiveValue += newvalue;
                m_weightSum += count + 1;
            }
            else
            {
                // Window full: subtracting the old sum lowers every weight by one, taking the
                // oldest to 0, and the new value takes weight count. The weight sum stays fixed.
                // History 3, values 1,2,3 then 4: 14 + 12 - 6 = 20, average 20 / 6 = 3.
                m_weightedValue += count * newvalue;
                m_weightedValue -= m_collectiveValue;
                // Runs after the subtraction above, which needs the old sum.
                m_collectiveValue += newvalue;
                long first = _values.First();
                m_collectiveValue -= first;
                _values.RemoveAt(0);
            }
        }

        /// <summary>
        /// Get the current average.
        /// </summary>
        /// <returns></returns>
        public long GetAverage()
        {
            // Zero until a value is added, and always when the history length is zero or less.
            if (m_weightSum == 0)
            {
                return 0;
            }
            return m_weightedValue / m_weightSum;
        }
    }
}
