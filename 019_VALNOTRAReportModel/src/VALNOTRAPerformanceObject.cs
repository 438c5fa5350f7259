/*
 * Holds one dated row of performance counts for an object Id and derives click-through rate, cost
 * per click, conversion rate and cost per acquisition from them, returning 0 whenever the divisor
 * is zero.
 */
using System;

namespace VALNOTRA.Report.Model
{
    public class VALNOTRAPerformanceObject
    {
        public long Id { get; set; }
        public DateTime Date { get; set; }
        public int Impressions { get; set; }
        public int Clicks { get; set; }
        public float Cost { get; set; }
        public int Conversions { get; set; }
        public float AveragePosition { get; set; }
        /// <summary>
        /// The float conversion keeps the fraction: 3 clicks in 40 impressions gives 0.075.
        /// </summary>
        public float CTR
        {
            get
            {
                if (Impressions > 0)
                {
                    return (Clicks + 0f) / (Impressions + 0f);
                }
                return 0;
            }

        }

        /// <summary>
        /// Uses Cost, so 30 spent over 12 clicks gives 2.5.
        /// </summary>
        public float CPC
        {
            get
            {
                if (Clicks > 0)
                {
                    return Cost / (Clicks + 0f);
                }
                return 0;
            }
        }
        public float ConversionRate
        {
            get
            {
                if (Clicks > 0)
                {
                    return (Conversions + 0f) / (Clicks + 0f);
                }
                return 0;
            }
        }
        /// <summary>
        /// Cost divided by conversions: 30 over 4 conversions gives 7.5.
        /// </summary>
        public float CPA
        {
            get
            {
                if (Conversions > 0)
                {
                    return Cost / (Conversions + 0f);
                }
                return 0;
            }
        }
    }
}
