namespace VALREREL.ZenneLor.Common.Core.Maths.Statistics
{
    /// <summary>
    /// Sum and average of a series of values; CalculateStatistics fills them.
    /// </summary>
    public class DescriptiveStatisticsCalculator
    {
        public double[] Values { get; set; }
        public double Sum { get; set; }
        public double Average { get; set; }

        public DescriptiveStatisticsCalculator(double[] values)
        {
            Values = values;
        }

        /// <summary>
        /// An empty or null series gives a sum and average of zero.
        /// </summary>
        public void CalculateStatistics()
        {
            Sum = 0;
            Average = 0;
            if (Values != null && Values.Length > 0)
            {
                foreach (double value in Values)
                {
                    Sum += value;
                }
                Average = Sum / Values.Length;
            }
        }
    }
}
