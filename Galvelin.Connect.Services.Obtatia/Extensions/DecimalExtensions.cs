/*
 * Converts any object to a decimal rounded to the given number of places, returning null for null
 * input, strings that fail to parse, or values Convert.ToDecimal rejects; those rejections are
 * logged before null is returned.
 */
using System;
using Galvelin.Common.Services;

namespace Galvelin.Connect.Services.Obtatia.Extensions
{

    public static class DecimalExtensions
    {

        public static decimal? ToNullableDecimalWithRounding(this object source, int decimals = 2)
        {

            if (source == null)
            {
                return null;
            }

            try
            {
                decimal value;

                if (source is string)
                {
                    if (!Decimal.TryParse(source.ToString(), out value))
                    {
                        return null;
                    }
                }

                else
                {
                    value = Convert.ToDecimal(source);
                }

                // Math.Round rounds midpoints to the even digit by default, so 2.345 with decimals
                // 2 gives 2.34, not 2.35.
                return Math.Round(value, decimals);
            }

            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());

                return null;
            }
        }

    }

}
