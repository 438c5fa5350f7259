namespace VALNOTRA.Common
{
    /// <summary>
    /// Price conversions between devices.
    /// </summary>
    public static class PriceConversion
    {
        /// <summary>
        /// The mobile bid for a PC bid and the plan's mobile factor, kept within the platform's
        /// bid range 0.01-999.99 (a zero or negative result is returned as it is).
        /// </summary>
        public static float PCToMobile(float price, float factor)
        {
            float mobile = price * factor;
            if (mobile > 999.99f)
                return 999.99f;
            if (mobile < 0.01f && mobile > 0)
                return 0.01f;
            return mobile;
        }
    }
}
